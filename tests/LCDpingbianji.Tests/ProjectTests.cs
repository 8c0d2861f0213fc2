/*
 * Drives Form1's project menu (Save as, Save, Open through the yulan browser, New) and the
 * questions on closing, then checks the canvas, the stored records and the .dat zip files under
 * /CalriNia/Project. The helpers answer what each action shows. AnswerFile fills Mono's file
 * dialog through its private fields, and Messages presses the program's message boxes in turn;
 * both must be set up before the click that opens them. State turns the project into one string,
 * including hashes of its pictures, so that a saved project and the one reopened can be compared
 * whole.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalriNia;
using Xunit;

namespace LCDpingbianji.Tests
{
    /// <summary>
    /// Project files: Save as, Save, Open (through the yulan browser), New, and the questions on
    /// closing, driven through Form1's menus and the dialogs they open.
    /// </summary>
    public class ProjectTests
    {
        /// <summary>
        /// Covers every instance and static member, public or not, so the private fields of Form1
        /// and of Mono's dialogs can be read.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        const string Project = "/CalriNia/Project";

        /// <summary>
        /// Answers the next showing of a file dialog with path, as typing it and pressing
        /// Open/Save; then presses OK on Mono's own message boxes (its overwrite question).
        /// </summary>
        static void AnswerFile(FileDialog dialog, string path)
        {
            // Mono's CommonDialog keeps the form it shows in a private field named form. Its
            // visibility tells when the dialog is up and when it has closed.
            Form shown = (Form)typeof(CommonDialog).GetField("form", All).GetValue(dialog);
            Timer timer = new Timer { Interval = 100 };
            // Ticks are counted only while the dialog is visible, because the check below
            // short-circuits before ++ticks when the dialog is hidden.
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                // This is checked on every tick, also after the name is typed, so Mono's own
                // message box, such as the overwrite question, gets OK.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    box.DialogResult = DialogResult.OK;
                    return;
                }
                // Pressed once the dialog has been up for a while, as a person would.
                if (!shown.Visible || ++ticks < 3) return;
                // Only the third visible tick types the name and presses the button; later ticks
                // only answer boxes.
                if (ticks == 3)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", All).GetValue(dialog)).Text = path;
                    // After this tick, so that the timer can answer what the button opens.
                    Button button = (Button)typeof(FileDialog).GetField("openSaveButton", All).GetValue(dialog);
                    shown.BeginInvoke(new Action(button.PerformClick));
                }
            };
            timer.Start();
            // Disposing the timer with the dialog ends the polling however the dialog closes.
            dialog.Disposed += (s, e) => timer.Dispose();
            shown.VisibleChanged += (s, e) =>
            {
                // Being hidden after the press means the dialog has closed, and the timer stops. A
                // hide before the third tick does not stop it.
                if (!shown.Visible && ticks >= 3) timer.Stop();
            };
        }

        /// <summary>
        /// Answers the program's next messages in turn, pressing the given buttons; gives back
        /// their texts.
        /// </summary>
        static Func<string[]> Messages(params string[] buttons)
        {
            // Holds the texts in the order shown; the returned function reads them once the action
            // has run.
            List<string> texts = new List<string>();
            List<selfmessagebox> answered = new List<selfmessagebox>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Each box is taken once: answered remembers it, so a box still visible while
                // closing is not pressed twice.
                selfmessagebox box = Application.OpenForms.OfType<selfmessagebox>().FirstOrDefault(f => f.Visible && !answered.Contains(f));
                if (box == null) return;
                answered.Add(box);
                texts.Add(Editor.Get<Label>(box, "label_wenben").Text);
                // The timer stops with the last expected box. If fewer boxes come, it keeps
                // polling.
                if (texts.Count == buttons.Length)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                // The n-th box gets the n-th button. Messages("button_no", "button_ok") presses No
                // on the first box and OK on the second.
                Editor.Press(box, buttons[texts.Count - 1]);
            };
            timer.Start();
            return () => texts.ToArray();
        }

        /// <summary>Project → Save as with the given file; gives the messages shown.</summary>
        static string[] SaveAs(Form1 form, string dat)
        {
            // Both answers are set up first, because the menu click returns only after the dialog
            // and the message have been shown.
            AnswerFile(Editor.Get<SaveFileDialog>(form, "saveFileDialog_xml"), dat);
            Func<string[]> messages = Messages("button_ok");
            Editor.Click(form, "另存为ToolStripMenuItem");
            return messages();
        }

        /// <summary>
        /// Project → Open, picking name in the browser (Cancel when it is not listed); gives the
        /// folder the browser showed and the names it listed.
        /// </summary>
        static string[] Open(Form1 form, string name)
        {
            // The first element is the browser's currentPath; the rest are the names it listed.
            List<string> shown = new List<string>();
            Editor.Answer<yulan>(d =>
            {
                shown.Add(Editor.Get<string>(d, "currentPath"));
                ListView list = Editor.Get<ListView>(d, "listView1");
                shown.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.Text));
                ListViewItem item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == name);
                // When name is not listed the browser is cancelled, so a test can check that a
                // file is left out.
                if (item == null)
                {
                    Editor.Press(d, "button_Cancel");
                    return;
                }
                item.Selected = true;
                Editor.Press(d, "button_OK");
            });
            Editor.Click(form, "打开ToolStripMenuItem");
            // Pumps for 300 ms after the click so that the timers answering the messages get their
            // ticks.
            Editor.Pump(300);
            return shown.ToArray();
        }

        /// <summary>Two buttons from different templates, with their own commands and labels.</summary>
        static void TwoButtons(Form1 form)
        {
            Control.ControlCollection templates = Editor.Get<Control>(form, "panel_按键").Controls;
            Editor.Drop(form, templates[0], new Point(10, 10));
            Editor.Drop(form, templates[1], new Point(150, 200));
            // The first button gets COMA index 1 and the second index 5, and the saved com of each
            // shows these numbers.
            int command = 1;
            foreach (string button in new[] { "lcdbutton1", "lcdbutton2" })
            {
                // A copy is made for the lambda so it keeps this pass's value rather than the
                // variable changed at the end of the loop.
                int index = command;
                Editor.Answer<zhilingshezhi>(d =>
                {
                    Editor.Get<ComboBox>(d, "comboBox_COMA").SelectedIndex = index;
                    Editor.Press(d, "button_确定");
                });
                // Dropping the two templates named them lcdbutton1 and lcdbutton2, in that order.
                Editor.Menu(form, "contextMenuStrip_LCD_按键", Editor.Get<Panel>(form, "panel_LCD").Controls[button], "指令ToolStripMenuItem1");
                Editor.Answer<tianjiawenben>(d =>
                {
                    Editor.Get<TextBox>(d, "textBox_text").Text = "Label " + button;
                    Editor.Get<TextBox>(d, "textBox_label2").Text = "Second " + button;
                    Editor.Press(d, "button_确定");
                });
                Editor.Menu(form, "contextMenuStrip_LCD_按键", Editor.Get<Panel>(form, "panel_LCD").Controls[button], "文本ToolStripMenuItem");
                command += 4;
            }
        }

        /// <summary>Setting → Background Image with a new one-colour image of the LCD size.</summary>
        static string Background(Form1 form, Color color)
        {
            // Makes a picture exactly the size of panel_LCD, filled with one colour, in the system
            // temp folder.
            string file = Path.Combine(Path.GetTempPath(), "projecttests-" + Guid.NewGuid().ToString("N") + ".png");
            Size size = Editor.Get<Panel>(form, "panel_LCD").Size;
            using (Bitmap bitmap = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
                bitmap.Save(file);
            }
            AnswerFile(Editor.Get<OpenFileDialog>(form, "openFileDialog_背景"), file);
            Editor.Click(form, "lCD背景图ToolStripMenuItem");
            Editor.Pump(500);
            // The file is deleted at once; the program keeps its own copy, which State hashes
            // under /tempsave.
            File.Delete(file);
            // The path is returned in the form the program stores it: a backslash and the file
            // name.
            return "\\" + Path.GetFileName(file);
        }

        static T Static<T>(string name)
        {
            // GetValue(null) reads a static field of Form1.
            return (T)typeof(Form1).GetField(name, All).GetValue(null);
        }

        static string[] OnLcd(Form1 form)
        {
            // Names are sorted in ordinal order, so the result does not depend on the order of the
            // panel's controls.
            return Editor.Get<Panel>(form, "panel_LCD").Controls.Cast<Control>().Select(c => c.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>What the project consists of, as the program holds and shows it.</summary>
        static string State(Form1 form)
        {
            Panel lcd = Editor.Get<Panel>(form, "panel_LCD");
            string background = Static<string>("BackgroundImagepath");
            // The string holds the size, the border colour, the background with its picture hash,
            // and what lies on the LCD, then each button and the clock; any change gives a
            // different string.
            string state = "size " + lcd.Size + "; border " + Static<Color>("bordercolor").ToArgb()
                + "; background " + background + " " + Hash("/tempsave" + background) + "; on LCD " + string.Join(",", OnLcd(form));
            // Buttons are read as lcdbutton1 up to the stored count.
            for (int i = 1; i <= contorl.countlcdbutton(); i++)
            {
                Form1.struct_LCD_button b = contorl.readlcdbutton("lcdbutton" + i);
                state += "; " + b.name + " " + b.location + " " + b.size + " " + b.text + "/" + b.label2
                    + " com " + string.Join(",", b.com) + " image " + b.image_path_back + " " + Hash("/tempsave/" + b.name + b.image_path_back);
            }
            // Only lcdtime1 is read, the clock that New leaves on the LCD.
            Form1.struct_LCD_time t = contorl.readlcdtime("lcdtime1");
            return state + "; clock " + t.location + " " + t.size;
        }

        static string Hash(string file)
        {
            // Stored paths use backslashes, which are turned into '/' before the file is read.
            file = file.Replace('\\', '/');
            // missing marks an absent file; SaveAsThenOpenBringsTheProjectBack asserts that it
            // does not appear.
            return File.Exists(file) ? Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(File.ReadAllBytes(file))) : "missing";
        }

        [Fact]
        public void SaveAsThenOpenBringsTheProjectBack()
        {
            Editor.Fresh();
            var form = Editor.Start();
            // The width is set to 300; the height stays 480, as the size check shows.
            Editor.Answer<ResolutionSetting>(d =>
            {
                Editor.Get<NumericUpDown>(d, "numericUpDown_width").Value = 300;
                Editor.Press(d, "button_OK");
            });
            Editor.Click(form, "分辨率ToolStripMenuItem");
            TwoButtons(form);
            string background = Background(form, Color.FromArgb(255, 20, 120, 200));
            Editor.Answer<BEIJIANSEXUANZE>(d =>
            {
                // A swatch given its own colour, as the palette's Editor button does.
                Panel swatch = (Panel)Editor.Get<FlowLayoutPanel>(d, "flowLayoutPanel1").Controls["panel5"];
                Editor.Call(d, "panel_MouseClick", swatch);
                swatch.BackColor = Color.FromArgb(200, 30, 40);
                Editor.Press(d, "button_确定");
            });
            // 背景填充色ToolStripMenuItem shows the palette answered above, after which the border
            // colour must be non-zero.
            Editor.Click(form, "背景填充色ToolStripMenuItem");
            string saved = State(form);
            Assert.Contains("size {Width=300, Height=480}", saved);
            Assert.Contains("background " + background, saved);
            Assert.Contains("on LCD lcdbutton1,lcdbutton2,lcdtime1", saved);
            Assert.Contains("Label lcdbutton1/Second lcdbutton1 com 0,0,0,0,0,1,", saved);
            Assert.Contains("Label lcdbutton2/Second lcdbutton2 com 0,0,0,0,0,5,", saved);
            Assert.Contains("image \\button1.png", saved);
            Assert.Contains("image \\button2.png", saved);
            Assert.DoesNotContain("missing", saved);
            Assert.NotEqual(0, Static<Color>("bordercolor").ToArgb());

            // Save as writes a single zip and leaves no unpacked round folder beside it.
            Assert.Equal(new[] { "Successful" }, SaveAs(form, Project + "/round.dat"));
            Assert.EndsWith(" - round.dat", form.Text);
            Assert.False(Directory.Exists(Project + "/round"));
            using (ZipArchive zip = ZipFile.OpenRead(Project + "/round.dat"))
            {
                // The top-level entries are configured.xml, the preview yulan.png, one folder for
                // each LCD item, and the background picture under its file name without the
                // leading backslash.
                Assert.Equal(new[] { "configured.xml", "lcdbutton1", "lcdbutton2", "lcdtime1", background.Substring(1), "yulan.png" }.OrderBy(n => n, StringComparer.Ordinal),
                    zip.Entries.Select(en => en.FullName.Split('/')[0]).Distinct().OrderBy(n => n, StringComparer.Ordinal));
                Assert.NotNull(zip.GetEntry("lcdbutton1/button1.png"));
                Assert.NotNull(zip.GetEntry("lcdbutton2/button2.png"));
            }

            // Another project in between, so that Open has everything to bring back; its changes
            // are not saved.
            Editor.Click(form, "newToolStripMenuItem");
            // Nothing changed since Save as, so New asks nothing and leaves only the clock.
            Assert.Equal(new[] { "lcdtime1" }, OnLcd(form));
            // Open asks to save the changes New made, answered No, then reports Successful.
            Func<string[]> messages = Messages("button_no", "button_ok");
            // The browser's path ends with a backslash, and round.dat is the only project listed.
            Assert.Equal(new[] { "/CalriNia/Project\\", "round.dat" }, Open(form, "round.dat"));
            Assert.Equal(new[] { "Save the changes?", "Successful" }, messages());
            // The reopened project matches the saved one field by field, with pictures compared by
            // hash.
            Assert.Equal(saved, State(form));
            Assert.EndsWith(" - round.dat", form.Text);
            Assert.False(Directory.Exists(Project + "/round"));
            Editor.Stop(form);
        }

        [Fact]
        public void SaveWritesTheSameFileAgainAndSaveAsRefusesAnExistingName()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Control.ControlCollection templates = Editor.Get<Control>(form, "panel_按键").Controls;
            Editor.Drop(form, templates[0], new Point(10, 10));
            Assert.Equal(new[] { "Successful" }, SaveAs(form, Project + "/same.dat"));

            Editor.Drop(form, templates[2], new Point(150, 200));
            // Dropping another button marks the project as needing a save; Save clears the flag.
            Assert.True(Form1.needsavexml);
            Func<string[]> messages = Messages("button_ok");
            Editor.Click(form, "保存ToolStripMenuItem");
            Assert.Equal(new[] { "Successful" }, messages());
            Assert.False(Form1.needsavexml);
            Assert.EndsWith(" - same.dat", form.Text);
            // Save writes over same.dat and makes no other file or folder in the project folder.
            Assert.Equal(new[] { "readme.txt", "same.dat" }, Directory.GetFileSystemEntries(Project).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            using (ZipArchive zip = ZipFile.OpenRead(Project + "/same.dat"))
            {
                Assert.NotNull(zip.GetEntry("lcdbutton2/button3.png"));
                Assert.NotNull(zip.GetEntry("yulan.png"));
                // The new button appears in the saved XML as an element named after it.
                Assert.Contains("<lcdbutton2 name=\"lcdbutton2\"", new StreamReader(zip.GetEntry("configured.xml").Open()).ReadToEnd());
            }

            byte[] before = File.ReadAllBytes(Project + "/same.dat");
            // AnswerFile answers Mono's overwrite question with OK, yet the program refuses with
            // code 166 and leaves the file unchanged byte for byte.
            Assert.Equal(new[] { "Failure,the file name already exists.(Error code: 166)" }, SaveAs(form, Project + "/same.dat"));
            Assert.Equal(before, File.ReadAllBytes(Project + "/same.dat"));
            Assert.False(Directory.Exists(Project + "/same"));
            Editor.Stop(form);
        }

        [Fact]
        public void OpenListsOnlyProjectsAndKeepsTheCanvasWhenTheFileIsNoProject()
        {
            Editor.Fresh();
            var form = Editor.Start();
            // Three files are put where the browser looks: plain text, a zip with no preview, and
            // a zip with a preview and cut-off XML. Only the last is listed.
            File.WriteAllText(Project + "/text.dat", "not a project");
            using (ZipArchive zip = ZipFile.Open(Project + "/nopreview.dat", ZipArchiveMode.Create))
                zip.CreateEntry("configured.xml");
            using (ZipArchive zip = ZipFile.Open(Project + "/broken.dat", ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile("/CalriNia/selectback.png", "yulan.png");
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("configured.xml").Open())) w.Write("<lcdsave><lcd");
            }
            // This change makes Open ask first whether to save.
            Editor.Drop(form, Editor.Get<Control>(form, "panel_按键").Controls[0], new Point(10, 10));
            string title = form.Text;

            Func<string[]> messages = Messages("button_no", "button_ok");
            Assert.Equal(new[] { "/CalriNia/Project\\", "broken.dat" }, Open(form, "broken.dat"));
            // Saving is answered No, and the cut-off XML fails with code 161.
            Assert.Equal(new[] { "Save the project?", "Failure(Error code: 161)" }, messages());
            // The canvas, the record count, the title and the needs-save flag stay as they were
            // before the failed open, and no broken folder is left.
            Assert.Equal(new[] { "lcdbutton1", "lcdtime1" }, OnLcd(form));
            Assert.Equal(1, contorl.countlcdbutton());
            Assert.Equal(title, form.Text);
            Assert.False(Directory.Exists(Project + "/broken"));
            Assert.True(Form1.needsavexml);

            // A project whose configured.xml is damaged inside the zip, so that unpacking fails.
            using (ZipArchive zip = ZipFile.Open(Project + "/damaged.dat", ZipArchiveMode.Create))
            {
                // Five hundred 'x' characters give a stored stream with compressed bytes to spoil.
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("configured.xml").Open())) w.Write(new string('x', 500));
                zip.CreateEntryFromFile("/CalriNia/selectback.png", "yulan.png");
            }
            // Its compressed data starts after the 30-byte header, the name and the extra field.
            byte[] damaged = File.ReadAllBytes(Project + "/damaged.dat");
            // configured.xml is the first entry, so its header starts at offset 0, and damaged[28]
            // is the low byte of the extra field length. With an empty extra field, the byte at 30
            // + 14 = 44 is overwritten.
            damaged[30 + "configured.xml".Length + damaged[28]] = 0xFF;
            File.WriteAllBytes(Project + "/damaged.dat", damaged);
            messages = Messages("button_no", "button_ok");
            Open(form, "damaged.dat");
            // This gives the same question and the same failure as the cut-off XML.
            Assert.Equal(new[] { "Save the project?", "Failure(Error code: 161)" }, messages());
            Assert.Equal(new[] { "lcdbutton1", "lcdtime1" }, OnLcd(form));
            Assert.False(Directory.Exists(Project + "/damaged"));
            Assert.True(Form1.needsavexml);
            Editor.Stop(form);
        }

        [Fact]
        public void SaveAfterAFailedOpenWritesTheProjectStillShown()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Control.ControlCollection templates = Editor.Get<Control>(form, "panel_按键").Controls;
            Editor.Drop(form, templates[0], new Point(10, 10));
            Assert.Equal(new[] { "Successful" }, SaveAs(form, Project + "/p1.dat"));
            // A zip with a preview but no configured.xml.
            using (ZipArchive zip = ZipFile.Open(Project + "/y.dat", ZipArchiveMode.Create))
                zip.CreateEntryFromFile("/CalriNia/selectback.png", "yulan.png");
            // The bytes are kept to show that Save does not write to the file that failed to open.
            byte[] broken = File.ReadAllBytes(Project + "/y.dat");

            // Only one box comes: nothing changed since Save as, so Open asks nothing before
            // failing with 161.
            Func<string[]> messages = Messages("button_ok");
            Open(form, "y.dat");
            Assert.Equal(new[] { "Failure(Error code: 161)" }, messages());
            // This change comes after the failed open, and Save must write it to p1.dat.
            Editor.Drop(form, templates[1], new Point(150, 200));
            messages = Messages("button_ok");
            Editor.Click(form, "保存ToolStripMenuItem");
            Assert.Equal(new[] { "Successful" }, messages());
            // y.dat is exactly as made, while p1.dat now holds the second button.
            Assert.Equal(broken, File.ReadAllBytes(Project + "/y.dat"));
            using (ZipArchive zip = ZipFile.OpenRead(Project + "/p1.dat"))
                Assert.NotNull(zip.GetEntry("lcdbutton2/button2.png"));
            Editor.Stop(form);
        }

        [Fact]
        public void NewAsksFirstThenClearsToTheDefaultClockOnWhite()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Editor.Get<Panel>(form, "panel_LCD");
            Editor.Drop(form, Editor.Get<Control>(form, "panel_按键").Controls[0], new Point(10, 10));
            Background(form, Color.FromArgb(255, 20, 120, 200));

            // Cancel on the question leaves the button and the background in place.
            Func<string[]> messages = Messages("button_cancel");
            Editor.Click(form, "newToolStripMenuItem");
            Assert.Equal(new[] { "Save the project?" }, messages());
            Assert.Equal(new[] { "lcdbutton1", "lcdtime1" }, OnLcd(form));
            Assert.NotEqual("", Static<string>("BackgroundImagepath"));

            // No on the question clears the project without saving it.
            messages = Messages("button_no");
            Editor.Click(form, "newToolStripMenuItem");
            Assert.Equal(new[] { "Save the project?" }, messages());
            Assert.Equal(new[] { "lcdtime1" }, OnLcd(form));
            Assert.Equal(0, contorl.countlcdbutton());
            Assert.Equal("", Static<string>("BackgroundImagepath"));
            // The stored background is emptied as well as the static field.
            Assert.Equal("", contorl.readlcdback());
            Assert.False(Directory.Exists("/tempsave/lcdbutton1"));
            // The panel's picture is white after New, checked at one pixel.
            using (Bitmap shown = new Bitmap(lcd.BackgroundImage))
                Assert.Equal(Color.White.ToArgb(), shown.GetPixel(100, 100).ToArgb());
            Editor.Stop(form);

            // What New left is what the next start finds.
            form = Editor.Start();
            Assert.Equal(new[] { "lcdtime1" }, OnLcd(form));
            Editor.Stop(form);
        }

        [Fact]
        public void ClosingAsksAndTheAnswersHoldAtTheNextStart()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Editor.Drop(form, Editor.Get<Control>(form, "panel_按键").Controls[0], new Point(10, 10));
            // Closing asks to save, answered No, then asks whether to load this project at the
            // next start, answered Yes.
            Func<string[]> messages = Messages("button_no", "button_yes");
            form.Close();
            Editor.Pump(300);
            Assert.Equal(new[] { "Save the project?", "Software starts next time, loading the current project?" }, messages());
            Editor.Stop(form);

            form = Editor.Start();
            // Yes brought the button back at this start.
            Assert.Equal(new[] { "lcdbutton1", "lcdtime1" }, OnLcd(form));
            // Nothing changed since the start, so only the second question comes.
            messages = Messages("button_no");
            form.Close();
            Editor.Pump(300);
            Assert.Equal(new[] { "Software starts next time, loading the current project?" }, messages());
            Editor.Stop(form);

            form = Editor.Start();
            // The No answer leaves the next start with only the clock and no button records.
            Assert.Equal(new[] { "lcdtime1" }, OnLcd(form));
            Assert.Equal(0, contorl.countlcdbutton());
            Editor.Stop(form);
        }
    }
}
