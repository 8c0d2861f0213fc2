/*
 * Drives Form1 and the dialogs it opens through the Editor helpers, then checks the button and
 * clock template libraries, the icon libraries, the palettes and a button placed on the LCD. Each
 * test starts with Editor.Fresh and Editor.Start. It registers the answer for every dialog, with
 * Editor.Answer or AnswerFileDialog, before the click, press or ShowDialog that shows that dialog.
 * It then asserts on the panels, on the records read through contorl, and on the files under
 * /CalriNia and /tempsave. The pictures fed in are made by Picture under the class-wide temp
 * folder, which Dispose removes after each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalriNia;
using Xunit;

namespace LCDpingbianji.Tests
{
    /// <summary>
    /// The button and clock template libraries, and the menu of a button placed on the LCD, with
    /// the dialogs they open (AddButtonTemplate, dulitubiao, Icon_set, select_time, tubiaoxishu,
    /// tianjiawenben, zhilingshezhi, BEIJIANSEXUANZE).
    /// </summary>
    public class LibraryTests : IDisposable
    {
        // The pictures and folders that a test makes lie under this one, removed after each test.
        static readonly string temp = Path.Combine(Path.GetTempPath(), "librarytests" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so this runs once
        /// per test; temp is static, so every test of the run shares one path, and Folder creates
        /// it again with CreateDirectory when needed.
        /// </summary>
        public void Dispose()
        {
            // The check is needed because a test that made no picture never created the folder;
            // the delete is recursive, since each picture lies in a subfolder of its own.
            if (Directory.Exists(temp)) Directory.Delete(temp, true);
        }

        [Fact]
        public void ButtonTemplateIsAddedWithANewIconLibraryDeletedAndTheDefaultsComeBack()
        {
            Editor.Fresh();
            string image = Picture("red.png", Color.Red, 120, 60);
            string icon = Picture("star.png", Color.Yellow, 40, 40);
            Form1 form = Editor.Start();
            Control library = Editor.Get<Control>(form, "panel_按键");
            // This is the count before adding: the add must raise it to four, and each later
            // delete must bring it back to three.
            Assert.Equal(3, library.Controls.Count);

            // Add: the image from the file dialog, then "..." for the icon, whose picker makes
            // the library "Mine" and adds an icon to it. Another program has both pictures open
            // for reading meanwhile.
            FileStream imageOpen = new FileStream(image, FileMode.Open, FileAccess.Read, FileShare.Read);
            // FileShare.Read lets the program open both files for reading while these streams hold
            // them. The streams are disposed only after the menu click has run the whole add.
            FileStream iconOpen = new FileStream(icon, FileMode.Open, FileAccess.Read, FileShare.Read);
            // AddButtonTemplate opens the file dialog from its Load, so its answer is registered
            // as next, while the file dialog is up and before Open is pressed. Inside it,
            // button_tubiaoshow shows the dulitubiao answered below, and OK follows once that
            // dialog has closed.
            AnswerFileDialog(image, () => Editor.Answer<AddButtonTemplate>(f =>
            {
                Editor.Press(f, "button_tubiaoshow");
                Editor.Press(f, "button_新增按键_确定");
            }));
            // radioButton_image is chosen before button_selectfirsticon, which shows the Icon_set
            // answered next.
            Editor.Answer<dulitubiao>(d =>
            {
                Editor.Get<RadioButton>(d, "radioButton_image").Checked = true;
                Editor.Press(d, "button_selectfirsticon");
                Editor.Press(d, "button_OK");
            });
            // Inside Icon_set the order matters. The tianjiatubiaoku answer is registered before
            // button_newlist makes the library Mine. The file-dialog and icon_label answers are
            // registered before button_addicon, which shows both.
            Editor.Answer<Icon_set>(s =>
            {
                Editor.Answer<tianjiatubiaoku>(t =>
                {
                    Editor.Get<TextBox>(t, "textBox_name").Text = "Mine";
                    Editor.Press(t, "button_OK");
                });
                Editor.Press(s, "button_newlist");
                AnswerFileDialog(icon);
                Editor.Answer<icon_label>(l => Editor.Press(l, "button_OK"));
                Editor.Press(s, "button_addicon");
                ListView icons = Editor.Get<ListView>(s, "listView_icons");
                // The list shows file names. The first item is the icon just added, and it is
                // selected so that OK hands it back to dulitubiao.
                Assert.Equal("star.png", icons.Items[0].Text);
                icons.Items[0].Selected = true;
                Editor.Press(s, "button_OK");
            });
            // The whole chain of dialogs registered above runs inside this one call.
            Editor.Menu(form, "contextMenuStrip_按键_son", library.Controls[0], "添加ToolStripMenuItem");
            imageOpen.Dispose();
            iconOpen.Dispose();

            Assert.Equal(4, library.Controls.Count);
            // The new template is the fifth record. After its deletion four records remain while
            // the library panel shows three.
            Form1.struct_pic_button added = contorl.readpicbutton("picbutton5");
            // The stored name joins the picture name, the icon name and the scale 0.7 with
            // underscores. red.png, star.png, two empty fields and 0.7 give
            // red.png_star.png___0.7. A template with no icon has four underscores, as in
            // blue.png____0.7 in the next test.
            Assert.Equal("\\CalriNia\\anjian\\red.png_star.png___0.7", added.image_path);
            Assert.True(File.Exists(added.image_path));
            Assert.Equal("\\CalriNia\\tubiao\\Mine\\star.png", added.tubiaopath);
            Assert.Equal("Mine", added.tubiaoname);
            // icon_label's OK wrote the only line of the new library's label.txt: the icon's file
            // name, a comma and a number.
            Assert.Equal("star.png,16", File.ReadAllText("/CalriNia/tubiao/Mine/label.txt").Trim());
            Editor.Stop(form);

            // Kept for the next start; the shipped templates stay undeletable.
            form = Editor.Start();
            library = Editor.Get<Control>(form, "panel_按键");
            Assert.Equal(4, library.Controls.Count);
            // The delete item is disabled for a shipped template, while the added picbutton5 can
            // be deleted next.
            Assert.False(Editor.MenuItem(form, "contextMenuStrip_按键_son", library.Controls["picbutton1"], "删除ToolStripMenuItem").Enabled);

            // Deleting an added template removes its panel and its picture under /CalriNia/anjian,
            // but four records remain.
            Editor.Menu(form, "contextMenuStrip_按键_son", library.Controls["picbutton5"], "删除ToolStripMenuItem");
            Assert.Equal(3, library.Controls.Count);
            Assert.Equal(4, contorl.countpicbutton());
            Assert.False(File.Exists("/CalriNia/anjian/red.png_star.png___0.7"));

            // 删除全部1ToolStripMenuItem brings back the shipped set: three templates, a single
            // control in panel_按键2, and picbutton1 pointing again at the shipped button1.png.
            Editor.Menu(form, "contextMenuStrip_按键_son", library.Controls["picbutton1"], "删除全部1ToolStripMenuItem");
            Assert.Equal(3, library.Controls.Count);
            Assert.Single(Editor.Get<Control>(form, "panel_按键2").Controls.Cast<Control>());
            Assert.Equal("\\CalriNia\\anjian\\button1.png", contorl.readpicbutton("picbutton1").image_path);
            Editor.Stop(form);
        }

        [Fact]
        public void ButtonTemplateWithAnUnderscoreOrTwiceIsRefused()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            Control library = Editor.Get<Control>(form, "panel_按键");
            // This is set by the message answer, which runs while the refusal box is shown.
            string message = null;

            // The underscore in my_pic.png is refused with code 177. The add dialog stays open
            // after the refusal, so Cancel closes it, and the library keeps three templates.
            AnswerFileDialog(Picture("my_pic.png", Color.Red, 60, 60), () => Editor.Answer<AddButtonTemplate>(f =>
            {
                // This is registered before OK, because OK shows the box and waits for it.
                Editor.Answer<LCDpingbianji.selfmessagebox>(m => { message = Text(m); Editor.Press(m, "button_ok"); });
                Editor.Press(f, "button_新增按键_确定");
                Editor.Press(f, "button_新增按键_取消");
            }));
            Editor.Menu(form, "contextMenuStrip_按键_son", library.Controls[0], "添加ToolStripMenuItem");
            Assert.Contains("177)", message);
            Assert.Equal(3, library.Controls.Count);

            // One picture is added twice. The first add succeeds; the second is refused with code
            // 174 and leaves four templates.
            string image = Picture("blue.png", Color.Blue, 60, 60);
            AnswerFileDialog(image, () => Editor.Answer<AddButtonTemplate>(f => Editor.Press(f, "button_新增按键_确定")));
            Editor.Menu(form, "contextMenuStrip_按键_son", library.Controls[0], "添加ToolStripMenuItem");
            AnswerFileDialog(image, () => Editor.Answer<AddButtonTemplate>(f =>
            {
                Editor.Answer<LCDpingbianji.selfmessagebox>(m => { message = Text(m); Editor.Press(m, "button_ok"); });
                Editor.Press(f, "button_新增按键_确定");
                Editor.Press(f, "button_新增按键_取消");
            }));
            Editor.Menu(form, "contextMenuStrip_按键_son", library.Controls[0], "添加ToolStripMenuItem");
            Assert.Contains("174)", message);
            Assert.Equal(4, library.Controls.Count);
            // With no icon chosen, the stored name has four underscores before the scale.
            Assert.True(File.Exists("/CalriNia/anjian/blue.png____0.7"));
            Editor.Stop(form);
        }

        [Fact]
        public void IconPickerOpensOnTheLibraryAndIconOfTheButton()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            // This icon library is made by hand: a folder under /CalriNia/tubiao holding the
            // picture, and a label.txt line for it in the form icon_label writes.
            Directory.CreateDirectory("/CalriNia/tubiao/Mine");
            string star = Picture("star.png", Color.Yellow, 40, 40);
            File.Copy(star, "/CalriNia/tubiao/Mine/star.png");
            File.WriteAllText("/CalriNia/tubiao/Mine/label.txt", "star.png,1\r\n");
            string library = null, icon = null, message = null;

            // dulitubiao's button_selectfirsticon shows this Icon_set, and the ShowDialog below
            // shows dulitubiao. Both answers are registered first so that they run when those
            // dialogs appear.
            Editor.Answer<Icon_set>(s =>
            {
                // These are read on opening: the library selected, and the selected icon by its
                // Tag, which holds the stored path.
                library = (string)Editor.Get<ComboBox>(s, "comboBox_iconlist").SelectedItem;
                icon = Editor.Get<ListView>(s, "listView_icons").SelectedItems.Cast<ListViewItem>().Select(i => (string)i.Tag).FirstOrDefault();
                // An icon of the same name is refused.
                AnswerFileDialog(star, () => Editor.Answer<LCDpingbianji.selfmessagebox>(m => { message = Text(m); Editor.Press(m, "button_ok"); }));
                // star.png is already in Mine, so adding it again is refused with code 238, and
                // Cancel then leaves the picker.
                Editor.Press(s, "button_addicon");
                Editor.Press(s, "button_Cancel");
            });
            Editor.Answer<dulitubiao>(d =>
            {
                Editor.Press(d, "button_selectfirsticon");
                Editor.Press(d, "button_Cancel");
            });
            var black = new LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct { color = Color.Black, name = "", index = -1 };
            // dulitubiao is opened directly with Mine and the icon's path among its arguments; the
            // picker must open on these.
            new dulitubiao(0.7f, black, black, "", "", "Mine", "\\CalriNia\\tubiao\\Mine\\star.png", "", "", null, null).ShowDialog();

            Assert.Equal("Mine", library);
            Assert.Equal("\\CalriNia\\tubiao\\Mine\\star.png", icon);
            Assert.Contains("238)", message);
            Editor.Stop(form);
        }

        [Fact]
        public void IconLibraryOfANameInAnotherCaseOrAnIconHiddenByTheFilterIsRefused()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            // The text is kept to show that the refused add writes nothing to Default's label.txt.
            string labels = File.ReadAllText("/CalriNia/tubiao/Default/label.txt");
            string hidden = Picture("onoff.png", Color.Red, 40, 40);
            string[] listed = null;

            Editor.Answer<Icon_set>(s =>
            {
                Editor.Answer<tianjiatubiaoku>(t =>
                {
                    // default differs from the existing Default only in case. It is refused with
                    // code 237, so the combo box still lists Default alone.
                    Editor.Get<TextBox>(t, "textBox_name").Text = "default";
                    Editor.Press(t, "button_OK");
                });
                Editor.Press(s, "button_newlist");
                listed = Editor.Get<ComboBox>(s, "comboBox_iconlist").Items.Cast<string>().ToArray();
                // On/Off icons are not shown, so onoff.png is not listed.
                Editor.Get<CheckBox>(s, "checkBox_onoff").Checked = false;
                // onoff.png matches an icon already in Default, which the unchecked filter hides
                // from the list. The add is refused with code 238 all the same.
                AnswerFileDialog(hidden);
                Editor.Press(s, "button_addicon");
                Editor.Press(s, "button_Cancel");
            });
            // The messages are answered; one more than the two expected ends the dialog with it.
            List<string> texts = new List<string>();
            // A timer is used rather than Editor.Answer, because one dialog shows two boxes and a
            // third must fail the test.
            Timer boxes = new Timer { Interval = 50 };
            boxes.Tick += (o, e) =>
            {
                foreach (LCDpingbianji.selfmessagebox box in Application.OpenForms.OfType<LCDpingbianji.selfmessagebox>().Where(f => f.Visible).ToList())
                {
                    if (texts.Count == 2) throw new InvalidOperationException(Text(box));
                    texts.Add(Text(box));
                    // The text is kept before the press, and the pressed box is no longer visible,
                    // so a later tick does not read it again.
                    Editor.Press(box, "button_ok");
                }
            };
            boxes.Start();
            try
            {
                // Icon_set is opened directly with Default as its second argument; the answer
                // registered above runs when it shows.
                new Icon_set("", "Default").ShowDialog();
            }
            finally
            {
                // The timer is disposed in finally, so a thrown third message does not leave it
                // firing.
                boxes.Dispose();
            }
            Assert.Equal(new[] { "The name has already been used! (Error code: 237)", "The icon name has already been used! (Error code: 238)" }, texts);
            Assert.Equal(new[] { "Default" }, listed);
            Assert.Equal(labels, File.ReadAllText("/CalriNia/tubiao/Default/label.txt"));
            Editor.Stop(form);
        }

        [Fact]
        public void IconPickerWithNoLibraryFiltersAndAddsNothing()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            // With the Default folder deleted, no icon library is left.
            Directory.Delete("/CalriNia/tubiao/Default", true);
            bool asked = false;
            Timer files = new Timer { Interval = 50 };
            files.Tick += (s, e) =>
            {
                // Any visible form whose type comes from the Windows Forms assembly is taken as
                // Mono's file dialog, as in AnswerFileDialog. It is cancelled and noted in asked.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Assembly == typeof(Form).Assembly);
                if (dialog == null) return;
                asked = true;
                All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Cancel").PerformClick();
            };

            Editor.Answer<Icon_set>(s =>
            {
                Editor.Get<CheckBox>(s, "checkBox_onoff").Checked = false;
                files.Start();
                Editor.Press(s, "button_addicon");
                // This gives the timer about 300 ms of ticks to catch a file dialog that
                // button_addicon might show.
                Editor.Pump(300);
                files.Dispose();
                Editor.Press(s, "button_Cancel");
            });
            new Icon_set("", "").ShowDialog();

            // No file dialog was shown: with no library, the add asks for nothing.
            Assert.False(asked);
            Editor.Stop(form);
        }

        [Fact]
        public void ClockTemplateIsAddedDeletedAndTheDefaultsComeBack()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            Control library = Editor.Get<Control>(form, "panel_时间");
            // There are two shipped clock templates at start.
            Assert.Equal(2, library.Controls.Count);
            // A template folder the user put into the template list.
            CopyTemplate("/CalriNia/timelist/Blue", "/CalriNia/timelist/Green");

            // Each template is listed as a tile holding one Label. select_parent_Click is called
            // on the Green tile as a click would call it, and OK then adds it.
            Editor.Answer<select_time>(d =>
            {
                Control tile = Editor.Get<Control>(d, "flowLayoutPanel_timelist").Controls.Cast<Control>()
                    .Single(t => t.Controls.OfType<Label>().Single().Text == "Green");
                Editor.Call(d, "select_parent_Click", tile, EventArgs.Empty);
                Editor.Press(d, "button_OK");
            });
            Editor.Menu(form, "contextMenuStrip_时间_son", library.Controls[0], "添加ToolStripMenuItem1");
            Assert.Equal(3, library.Controls.Count);
            // The added template becomes pictime3, with its folder copied under /CalriNia/time.
            Assert.Equal("\\CalriNia\\time\\Green", contorl.readpictime("pictime3").folder_path);
            // CopyTemplate left out the timeall files, so this file exists only if adding made it.
            Assert.True(File.Exists("/CalriNia/time/Green/timeall0.png"));

            // The folder dialog of More... gives a '/' path.
            string other = Path.Combine(Folder(), "Red");
            // Red lies outside the template list, in a temp folder.
            CopyTemplate("/CalriNia/timelist/Blue", other);
            Editor.Answer<select_time>(d =>
            {
                // createtime is called with the '/' path as More... would pass it. Setting
                // DialogResult closes the dialog with OK.
                Assert.True((bool)Editor.Call(d, "createtime", other));
                d.DialogResult = DialogResult.OK;
            });
            Editor.Menu(form, "contextMenuStrip_时间_son", library.Controls[0], "添加ToolStripMenuItem1");
            Assert.Equal(4, library.Controls.Count);
            // The path is stored with backslashes under /CalriNia/time, though the path given used
            // '/'.
            Assert.Equal("\\CalriNia\\time\\Red", contorl.readpictime("pictime4").folder_path);
            Editor.Stop(form);

            form = Editor.Start();
            library = Editor.Get<Control>(form, "panel_时间");
            Assert.Equal(4, library.Controls.Count);
            // A shipped clock template cannot be deleted. The added Red one can, and deleting it
            // removes its folder.
            Assert.False(Editor.MenuItem(form, "contextMenuStrip_时间_son", library.Controls["pictime1"], "toolStripMenuItem_删除时间").Enabled);
            Editor.Menu(form, "contextMenuStrip_时间_son", library.Controls["pictime4"], "toolStripMenuItem_删除时间");
            Assert.Equal(3, library.Controls.Count);
            Assert.False(Directory.Exists("/CalriNia/time/Red"));

            Editor.Menu(form, "contextMenuStrip_时间_son", library.Controls["pictime1"], "删除全部ToolStripMenuItem1");
            // Green is in the template list now, so it comes back with the shipped ones.
            Assert.Equal(3, library.Controls.Count);
            Assert.Equal(3, contorl.countpictime());
            Editor.Stop(form);
        }

        [Fact]
        public void ClockTemplateThatIsThereOrNotChosenIsRefused()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            // This dialog is never shown; createtime is called on it directly.
            var dialog = new select_time("pictime3");
            string message = null;

            Editor.Answer<LCDpingbianji.selfmessagebox>(m => { message = Text(m); Editor.Press(m, "button_ok"); });
            // Blue is already a template, so it is refused with code 15.
            Assert.False((bool)Editor.Call(dialog, "createtime", "\\CalriNia\\timelist\\Blue"));
            Assert.Contains("15)", message);

            Editor.Answer<LCDpingbianji.selfmessagebox>(m => { message = Text(m); Editor.Press(m, "button_ok"); });
            // An empty path, as when nothing was chosen, is refused with code 205.
            Assert.False((bool)Editor.Call(dialog, "createtime", ""));
            Assert.Contains("205)", message);
            // Neither refusal added a clock record.
            Assert.Equal(2, contorl.countpictime());
            Editor.Stop(form);
        }

        [Fact]
        public void ButtonOnTheLcdGetsIconScaleLabelCommandAndColourKeptForTheNextStart()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            // The fixed-picture template picbutton1 and the editable one from panel_按键2 are
            // dropped side by side on the LCD.
            Panel button = Editor.Drop(form, Editor.Get<Control>(form, "panel_按键").Controls["picbutton1"], new Point(10, 10));
            Panel editable = Editor.Drop(form, Editor.Get<Control>(form, "panel_按键2").Controls[0], new Point(120, 10));

            // 属性ToolStripMenuItem shows dulitubiao. The Icon_set answer is registered inside it,
            // before button_selectfirsticon shows the picker where onoff.png is chosen.
            Editor.Answer<dulitubiao>(d =>
            {
                Editor.Get<RadioButton>(d, "radioButton_image").Checked = true;
                Editor.Answer<Icon_set>(s =>
                {
                    Editor.Get<ListView>(s, "listView_icons").Items.Cast<ListViewItem>().Single(i => i.Text == "onoff.png").Selected = true;
                    Editor.Press(s, "button_OK");
                });
                Editor.Press(d, "button_selectfirsticon");
                Editor.Press(d, "button_OK");
            });
            Editor.Menu(form, "contextMenuStrip_LCD_按键", button, "属性ToolStripMenuItem");

            Editor.Answer<tubiaoxishu>(d =>
            {
                // The scale chosen here is read back as 0.5f after the restart.
                Editor.Get<ComboBox>(d, "comboBox_系数").SelectedItem = "0.5";
                Editor.Press(d, "button_OK");
            });
            Editor.Menu(form, "contextMenuStrip_LCD_按键", button, "图标系数ToolStripMenuItem");

            Editor.Answer<tianjiawenben>(d =>
            {
                Editor.Get<TextBox>(d, "textBox_text").Text = "Lamp";
                Editor.Press(d, "button_确定");
            });
            Editor.Menu(form, "contextMenuStrip_LCD_按键", button, "文本ToolStripMenuItem");

            Editor.Answer<zhilingshezhi>(d =>
            {
                // Both COM fields get values, and the stored com bytes are compared whole after
                // the restart.
                Editor.Get<ComboBox>(d, "comboBox_COMA").SelectedItem = "INTENSITY";
                Editor.Get<RadioButton>(d, "radioButton_GroupA").Checked = true;
                Editor.Get<ComboBox>(d, "comboBox_groupa").SelectedIndex = 2;
                Editor.Get<ComboBox>(d, "comboBox_操作码A").SelectedItem = "050";
                // COM B gets its value, then its list is opened and closed with no new choice.
                ComboBox comB = Editor.Get<ComboBox>(d, "comboBox_COMB");
                comB.SelectedItem = "INTENSITY";
                Editor.Get<ComboBox>(d, "comboBox_操作码B").SelectedItem = "050";
                // The private handlers are called directly, as opening and closing COM B's list
                // would call them; the com bytes checked after the restart must still match.
                Editor.Call(d, "comboBox_COMB_DropDown", comB, EventArgs.Empty);
                Editor.Call(d, "comboBox_COMB_DropDownClosed", comB, EventArgs.Empty);
                Editor.Press(d, "button_确定");
            });
            Editor.Menu(form, "contextMenuStrip_LCD_按键", button, "指令ToolStripMenuItem1");

            // The fixed-picture button has no colour; the editable one takes the blue swatch of
            // the editor palette at 25 % transparency (its own colour was put in front of the
            // palette).
            Assert.False(Editor.MenuItem(form, "contextMenuStrip_LCD_按键", button, "按键背景ToolStripMenuItem").Enabled);
            string swatch = null;
            Editor.Answer<LCDpingbianji.BEIJIANSEXUANZE>(d =>
            {
                Assert.Equal("editor", Editor.Get<ComboBox>(d, "comboBox_selectcolor").SelectedItem);
                // The swatch is found by its colour, not by its name, and its name is kept to
                // compare with the stored index.
                Control blue = Editor.Get<Control>(d, "flowLayoutPanel1").Controls.Cast<Control>().First(c => c.BackColor.ToArgb() == Color.Blue.ToArgb());
                swatch = blue.Name;
                Editor.Call(d, "panel_MouseClick", blue);
                Editor.Press(d, "button_25");
                Editor.Press(d, "button_确定");
            });
            Editor.Menu(form, "contextMenuStrip_LCD_按键", editable, "按键背景ToolStripMenuItem");

            string message = null;
            // This is registered before the menu click, whose box shows the result of the check.
            Editor.Answer<LCDpingbianji.selfmessagebox>(m => { message = Text(m); Editor.Press(m, "button_ok"); });
            Editor.Menu(form, "contextMenuStrip_LCD_按键", button, "检查重叠ToolStripMenuItem1");
            Assert.Equal("No overlap.", message);
            Editor.Pump(500);
            Editor.Stop(form);

            form = Editor.Start();
            Assert.NotNull(Editor.Get<Panel>(form, "panel_LCD").Controls[button.Name]);
            Form1.struct_LCD_button stored = contorl.readlcdbutton(button.Name);
            // The icon path is stored relative to the button's own folder under /tempsave, and a
            // copy of onoff.png lies there.
            Assert.Equal("\\onoff.png", stored.tubiaopath);
            Assert.Equal("Default", stored.tubiaoname);
            Assert.True(File.Exists("/tempsave/" + button.Name + "/onoff.png"));
            Assert.Equal(0.5f, stored.xishu);
            Assert.Equal("Lamp", stored.text);
            Assert.Equal(new byte[] { 1, 0, 0, 0, 2, 3, 0, 0, 0, 7, 3, 0, 0, 0, 7 }, stored.com);
            Form1.struct_LCD_button coloured = contorl.readlcdbutton(editable.Name);
            // Alpha 191 is 255 × 0.75 = 191.25 without its fraction, over pure blue.
            Assert.Equal(Color.FromArgb(191, 0, 0, 255).ToArgb(), coloured.backcolor.ToArgb());
            Assert.Equal("editor", coloured.backcolorpath);
            // The stored index is the swatch's number: its panel name without the panel prefix.
            Assert.Equal(swatch, "panel" + coloured.backcolorindex);
            Editor.Stop(form);
        }

        [Fact]
        public void PalettesAreListedByNameSavedAsANewPaletteAndDeleted()
        {
            Editor.Fresh();
            Form1 form = Editor.Start();
            // This palette file has fifteen lines, one r,g,b swatch each, with green going from 0
            // to 140 in steps of 10.
            File.WriteAllLines("/CalriNia/color/Greens.color", Enumerable.Range(0, 15).Select(i => "0," + (i * 10) + ",0"));
            string[] listed = null, afterSave = null, afterDelete = null;
            string swatch = null, transparency = null;

            Editor.Answer<LCDpingbianji.BEIJIANSEXUANZE>(d =>
            {
                ComboBox palettes = Editor.Get<ComboBox>(d, "comboBox_selectcolor");
                listed = palettes.Items.Cast<string>().ToArray();
                // The swatch holding checkBox_selected is the marked one; the colour passed below
                // names it as index 7.
                swatch = Editor.Get<CheckBox>(d, "checkBox_selected").Parent.Name;
                // The colour's alpha of 191 is shown as 25 % transparency.
                transparency = Editor.Get<TextBox>(d, "textBox_X").Text;
                Editor.Answer<secaiming>(s =>
                {
                    Editor.Get<TextBox>(s, "textBox_name").Text = "Blues";
                    Editor.Press(s, "button_OK");
                });
                // button_新建 asks for a name through secaiming, answered before the press, and the
                // list then holds Blues and its file exists.
                Editor.Press(d, "button_新建");
                afterSave = palettes.Items.Cast<string>().ToArray();
                palettes.SelectedItem = "Greens";
                // The delete is confirmed through a box. Greens then leaves the list and its file
                // is removed.
                Editor.Answer<LCDpingbianji.selfmessagebox>(m => Editor.Press(m, "button_ok"));
                Editor.Press(d, "button_删除");
                afterDelete = palettes.Items.Cast<string>().ToArray();
                Editor.Press(d, "button_取消");
            });
            // The colour passed in names the editor palette and swatch 7; the answer registered
            // above runs while this dialog is shown.
            new LCDpingbianji.BEIJIANSEXUANZE(new LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct { color = Color.FromArgb(191, 0, 0, 255), name = "editor", index = 7 }).ShowDialog();

            Assert.Equal(new[] { "Greens", "editor" }, listed);
            Assert.Equal("panel7", swatch);
            Assert.Equal("25", transparency);
            Assert.Contains("Blues", afterSave);
            Assert.True(File.Exists("/CalriNia/color/Blues.color"));
            Assert.DoesNotContain("Greens", afterDelete);
            Assert.False(File.Exists("/CalriNia/color/Greens.color"));
            Editor.Stop(form);
        }

        /// <summary>
        /// Answers the next file dialog (Mono's own form) by typing path as its file name and
        /// pressing Open; then runs next (e.g. to answer the form that opened the dialog in its
        /// Load and is already Visible while the dialog is shown).
        /// </summary>
        static void AnswerFileDialog(string path, Action next = null)
        {
            // The timer polls every 50 ms, because the caller is blocked while the file dialog is
            // shown, and the timer's ticks still run during that time.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Mono's file dialog is found as a visible form whose type comes from the Windows
                // Forms assembly, not from the program.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Assembly == typeof(Form).Assembly);
                if (dialog == null) return;
                // The timer is stopped and disposed first, so the pump below cannot run this
                // handler again for the same dialog.
                timer.Stop();
                timer.Dispose();
                // The dialog's list makes picture thumbnails on a thread that fails when the
                // dialog is already gone.
                Editor.Pump(1000);
                Control[] all = All(dialog).ToArray();
                // The file-name box is the plain ComboBox with the editable DropDown style.
                all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // next runs before Open is pressed, so the answers it registers are in place when
                // closing the dialog lets the caller go on.
                next?.Invoke();
                all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Yields every descendant of parent, depth first, with each control before its children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child)) yield return grandchild;
            }
        }

        /// <summary>
        /// Returns the text of a selfmessagebox, from its label_wenben label.
        /// </summary>
        static string Text(Form message)
        {
            return Editor.Get<Label>(message, "label_wenben").Text;
        }

        /// <summary>
        /// Makes a new empty folder on each call, so pictures of the same name made in one test do
        /// not collide.
        /// </summary>
        static string Folder()
        {
            string folder = Path.Combine(temp, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes a PNG of one colour and the given size into a folder of its own under temp.
        /// </summary>
        static string Picture(string name, Color color, int width, int height)
        {
            string path = Path.Combine(Folder(), name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Copies only the top-level files and skips those whose names start with timeall, so that
        /// a test can see them made again.
        /// </summary>
        static void CopyTemplate(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                if (!Path.GetFileName(file).StartsWith("timeall"))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }
    }
}
