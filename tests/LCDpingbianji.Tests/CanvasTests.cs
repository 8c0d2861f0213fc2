/*
 * Drives the LCD canvas editor through Form1's private handlers and checks the results twice: on
 * the live controls, and in the records and files that the static contorl store keeps under
 * /tempsave. Each test builds its items by dropping templates, replays gestures and menu clicks,
 * and then asserts both sides. Gestures go through the Drag, Event, CacheDrag, Frame and
 * CacheFrame helpers. These set the cursor, pump messages, and call the drag component's and
 * Form1's handlers by reflection, in the order the events would arrive. Form1's static fields,
 * such as arrbuttonindex, changesizeenable, cacheselectenable and startsize, are shared with the
 * tests, which set them directly to reach states that would otherwise take many gestures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalriNia;
using LCDpingbianji;
using Xunit;

namespace LCDpingbianji.Tests
{
    /// <summary>
    /// The canvas jobs (place, select/move/resize, the button, LCD and clock menus, background,
    /// colours and resolution, the temporary storage, the checks), each from a first start and
    /// checked again after a restart, then the snapping, overlap, renumbering and storage rules
    /// they rest on. Mouse gestures call the handlers in the order the events reach them, with
    /// the pointer put where the gesture ends (the handlers read Control.MousePosition).
    /// </summary>
    public class CanvasTests
    {
        /// <summary>
        /// The start of the message shown whenever a drop or a move is refused because it would
        /// land on another item; tests match it with StartsWith because the text goes on past it.
        /// </summary>
        const string Overlap = "The area has already a button";

        // ---------------------------------------------------------------- the jobs

        [Fact]
        public void PlacesButtonsAndTheClockAndRefusesOverlapsAndAFortyFirstButton()
        {
            // Every test follows this pattern: Fresh, then Start, then the steps, then Stop. Many
            // start the form a second time, and everything asserted after that restart comes from
            // what was stored, not from the old controls.
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            // Templates are looked up by position inside a library panel, so the first argument
            // names the library and the number picks its child control.
            Control editable = Template(form, "panel_按键2", 0);
            Control clock = Template(form, "panel_时间", 1);
            using (var boxes = new Boxes())
            {
                // Dropped at (10,12), this button snaps to the first grid cell at (0,0). The drop
                // at (80,40) lands in the cell one step right and one row down, at (69,66). The
                // grid pitch is therefore 69 across and 66 down for a 65×62 button.
                Editor.Drop(form, editable, new Point(10, 12));
                Editor.Drop(form, Template(form, "panel_按键", 1), new Point(80, 40));
                Assert.Equal(new Rectangle(0, 0, 65, 62), lcd.Controls["lcdbutton1"].Bounds);
                Assert.Equal(new Rectangle(69, 66, 65, 62), lcd.Controls["lcdbutton2"].Bounds);
                Assert.NotNull(lcd.Controls["lcdbutton2"].BackgroundImage);
                // A dropped button gets its own folder under /tempsave, named after the control,
                // holding a copy of the template's picture.
                Assert.True(File.Exists("/tempsave/lcdbutton2/button2.png"));
                Assert.Equal(new Point(69, 66), contorl.readlcdbutton("lcdbutton2").location);

                // (20,20) snaps back to (0,0), which lcdbutton1 already holds. The drop is
                // refused, exactly one message box appears, and the stored count stays at two.
                Editor.Drop(form, editable, new Point(20, 20));
                Assert.StartsWith(Overlap, boxes.Texts.Single());
                Assert.Equal(2, contorl.countlcdbutton());

                // The clock takes the template dropped on it and stays where it is.
                Editor.Drop(form, clock, new Point(0, 380));
                Assert.Equal(new Point(0, 396), lcd.Controls["lcdtime1"].Location);
                // The template's folder_path is joined with a backslash, the same way the editor
                // joins it, so the bytes compare the template's own 0.png with the copy the clock
                // took.
                string folder = contorl.readpictime(clock.Name).folder_path;
                Assert.Equal(File.ReadAllBytes(folder + "\\0.png"), File.ReadAllBytes("/tempsave/lcdtime1/0.png"));
                // The template dropped on the clock differs from the default clock picture, so the
                // previous line proves the copy really replaced the default.
                Assert.NotEqual(File.ReadAllBytes("/CalriNia/time1/0.png"), File.ReadAllBytes("/tempsave/lcdtime1/0.png"));
                Editor.Drop(form, clock, new Point(0, 30));
                // Dropping the clock template anywhere other than on the clock is refused with
                // this error code, and the stored clock location stays at (0,396).
                Assert.EndsWith("(Error code: 32)", boxes.Texts.Last());
                Assert.Equal(new Point(0, 396), contorl.readlcdtime("lcdtime1").location);

                // Forty buttons take every index; the next drop is refused and leaves nothing.
                bool[] index = (bool[])typeof(Form1).GetField("arrbuttonindex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                for (int i = 0; i < index.Length; i++) index[i] = true;
                Editor.Drop(form, editable, new Point(150, 200));
                Assert.StartsWith("Button number cannot exceed 40.", boxes.Texts.Last());
                // Two buttons plus the clock; the refused drop added no control.
                Assert.Equal(3, lcd.Controls.Count);
                // The refusal happens before any folder is created for the would-be third button.
                Assert.False(Directory.Exists("/tempsave/lcdbutton3"));
            }
            Editor.Stop(form);

            // A new form reloads from storage; the button's bounds and the control count must
            // match what was there before Stop.
            form = Editor.Start();
            lcd = Lcd(form);
            Assert.Equal(new Rectangle(69, 66, 65, 62), lcd.Controls["lcdbutton2"].Bounds);
            Assert.Equal(3, lcd.Controls.Count);
            Editor.Stop(form);
        }

        [Fact]
        public void AClickFillsThePropertiesAFrameSelectsSeveralAndDragsMoveAndResize()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control template = Template(form, "panel_按键2", 0);
            Editor.Drop(form, template, new Point(0, 0));
            Editor.Drop(form, template, new Point(69, 0));
            Editor.Drop(form, template, new Point(138, 132));
            Panel b1 = (Panel)lcd.Controls["lcdbutton1"], b2 = (Panel)lcd.Controls["lcdbutton2"], b3 = (Panel)lcd.Controls["lcdbutton3"];
            // The record is edited directly in the store, so the properties shown after the click
            // must come from the stored record, not from the control.
            var record = contorl.readlcdbutton("lcdbutton2");
            record.text = "Hall";
            record.label2 = "On";
            // A 15-byte command; only com[5] and com[10] are read back here, through the two combo
            // boxes.
            record.com = new byte[] { 1, 6, 0, 0, 0, 3, 0, 0, 0, 0, 7, 0, 0, 0, 0 };
            contorl.writelcdbutton(record);

            // A left click at (5,5) on b2 fills the property boxes: width 65, height 62, location
            // (69,0), and the stored text and label2.
            Editor.Call(form, "selectpanel", b2, Editor.Left(5, 5));
            Assert.Equal(new[] { "65", "62", "69", "0", "Hall", "On" }, new[] { "textBox_lcdbutton_w", "textBox_lcdbutton_h", "textBox_lcdbutton_x", "textBox_lcdbutton_y", "textBox_lcdbutton_text", "textBox_lcdbutton_label2" }.Select(t => Editor.Get<TextBox>(form, t).Text));
            // The names of the Command dialog's lists, whose indexes com[5] and com[10] hold.
            Assert.Equal("INTENSITY", Editor.Get<ComboBox>(form, "comboBox_lcdbutton_指令A").SelectedItem);
            Assert.Equal("ONTOSETUP", Editor.Get<ComboBox>(form, "comboBox_lcdbutton_指令B").SelectedItem);
            // The selected item is marked by its Fixed3D border; a click on the empty canvas
            // resets it to None.
            Assert.Equal(BorderStyle.Fixed3D, b2.BorderStyle);

            // A click on the empty canvas clears that; a frame drawn with Ctrl from b1 over b2
            // selects both, not b3.
            Editor.Call(form, "CANCEL_SELECT", lcd, EventArgs.Empty);
            Assert.Equal(BorderStyle.None, b2.BorderStyle);
            // The frame is the screen-space union of b1 and b2, so it reaches into both and stops
            // short of b3 at (138,132).
            Frame(form, b1, Rectangle.Union(b1.RectangleToScreen(b1.ClientRectangle), b2.RectangleToScreen(b2.ClientRectangle)));
            Assert.Equal(new[] { "lcdbutton1", "lcdbutton2" }, Selected(form));
            // Every selected item gets a child control named "cb"; b3, outside the frame, has
            // none.
            Assert.True(b1.Controls.ContainsKey("cb") && b2.Controls.ContainsKey("cb") && !b3.Controls.ContainsKey("cb"));
            // A plain mouse-down on an item, without the Ctrl frame, empties the multi-selection
            // list.
            Editor.Call(form, "lcd_MyMouseDown", b3, Editor.Left(5, 5));
            Assert.Empty(Selected(form));

            using (var boxes = new Boxes())
            {
                // A move snaps to the grid; a move onto b3 goes back.
                Drag(form, b1, new Point(30, 30), lcd.PointToScreen(new Point(30 + 10, 30 + 200)));
                Assert.Equal(new Point(0, 198), b1.Location);
                Assert.Equal(new Point(0, 198), contorl.readlcdbutton("lcdbutton1").location);
                // The release point makes b2's top-left exactly (138,132), which is b3's cell. The
                // move is refused, and both the control and the record go back to (69,0).
                Drag(form, b2, new Point(30, 30), lcd.PointToScreen(new Point(138 + 30, 132 + 30)));
                Assert.Equal(new Point(69, 0), b2.Location);
                Assert.Equal(new Point(69, 0), contorl.readlcdbutton("lcdbutton2").location);
                Assert.StartsWith(Overlap, boxes.Texts.First());

                // The right edge pulled 100 pixels: b2 takes one more block.
                Drag(form, b2, new Point(b2.ClientSize.Width - 2, 20), b2.PointToScreen(new Point(b2.ClientSize.Width - 2 + 100, 20)));
                Assert.Equal(new Size(134, 62), b2.Size);
                Assert.Equal(new Size(134, 62), contorl.readlcdbutton("lcdbutton2").size);

                // A move and a resize that end exactly on the grid: b3 one row down, then its
                // bottom edge one row down.
                Drag(form, b3, new Point(30, 30), lcd.PointToScreen(new Point(138 + 30, 198 + 30)));
                Drag(form, b3, new Point(30, b3.ClientSize.Height - 2), b3.PointToScreen(new Point(30, b3.ClientSize.Height - 2 + 66)));
                // The clock moved exactly onto b1 goes back.
                Control clock = lcd.Controls["lcdtime1"];
                // Grabbed at (100,40) and lifted 198, the clock's top-left would be (0,198), which
                // is b1's new cell. The move is refused and the clock stays at (0,396).
                Drag(form, clock, new Point(100, 40), clock.PointToScreen(new Point(100, 40 - 198)));
                Assert.Equal(new Point(0, 396), clock.Location);
                // Each refusal is said once.
                Assert.Equal(new[] { "202)", "203)" }, boxes.Texts.Select(t => t.Substring(t.Length - 4)));
            }
            Editor.Stop(form);

            form = Editor.Start();
            // After the restart, b2 keeps its widened size, b1 its moved row, and b3 both its new
            // row and its doubled height.
            Assert.Equal(new Rectangle(69, 0, 134, 62), Lcd(form).Controls["lcdbutton2"].Bounds);
            Assert.Equal(new Point(0, 198), Lcd(form).Controls["lcdbutton1"].Location);
            Assert.Equal(new Rectangle(138, 198, 65, 128), Lcd(form).Controls["lcdbutton3"].Bounds);
            Editor.Stop(form);
        }

        [Fact]
        public void DeleteRenumbersTheRestDeleteAllClearsAndCheckOverlapReports()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control template = Template(form, "panel_按键", 2);
            Editor.Drop(form, template, new Point(0, 0));
            Editor.Drop(form, Template(form, "panel_按键", 1), new Point(69, 0));
            Editor.Drop(form, template, new Point(138, 0));
            // Boxes collects every message box text for this block. Here it is constructed with an
            // answer function, and the texts asserted below show the deletions going ahead.
            using (var boxes = new Boxes(text => "button_no"))
            {
                // The overlap check from a button's own context menu; with three buttons side by
                // side on row 0 it reports none.
                Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton1"], "检查重叠ToolStripMenuItem1");
                Assert.Equal("No overlap.", boxes.Texts.Last());
                // An overlap that no gesture allows, made without the handlers' checks.
                Quietly(lcd.Controls["lcdbutton3"], new Point(100, 20));
                Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton3"], "检查重叠ToolStripMenuItem1");
                Assert.StartsWith("Overlap.", boxes.Texts.Last());
                // b3 goes back to its cell before the deletion below, so the renumbering is
                // checked from a clean layout.
                Quietly(lcd.Controls["lcdbutton3"], new Point(138, 0));

                Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton2"], "toolStripMenuItem1");
                // The first two texts come from the two overlap checks, so the delete's
                // confirmation and its success message follow them.
                Assert.Equal(new[] { " Remove buttons of LCD?", "Successful!" }, boxes.Texts.Skip(2));
                Assert.Equal(2, contorl.countlcdbutton());
                // Deleting lcdbutton2 renames the old lcdbutton3 to lcdbutton2 in both the store
                // and the canvas, keeping its location (138,0).
                Assert.Equal(new Point(138, 0), contorl.readlcdbutton("lcdbutton2").location);
                Assert.Equal(new Point(138, 0), lcd.Controls["lcdbutton2"].Location);
                // The renamed button's folder is moved too, so the folder lcdbutton2 now holds
                // button3.png and the lcdbutton3 folder is gone.
                Assert.True(File.Exists("/tempsave/lcdbutton2/button3.png"));
                Assert.False(Directory.Exists("/tempsave/lcdbutton3"));
                Editor.Stop(form);

                form = Editor.Start();
                lcd = Lcd(form);
                Assert.Equal(new Point(138, 0), lcd.Controls["lcdbutton2"].Location);
                // The canvas menu's delete-all removes every button but not the clock, and removes
                // the button folders as well.
                Editor.Menu(form, "contextMenuStrip_LCD", lcd, "删除全部ToolStripMenuItem");
                Assert.Equal(new[] { " Remove the button of LCD?", "Successful!" }, boxes.Texts.Skip(4));
                Assert.Equal(0, contorl.countlcdbutton());
                Assert.Equal(new[] { "lcdtime1" }, lcd.Controls.Cast<Control>().Select(c => c.Name));
                Assert.False(Directory.Exists("/tempsave/lcdbutton1"));
            }
            Editor.Stop(form);

            // Only the clock is reloaded, so the delete-all was stored, not just applied to the
            // controls.
            form = Editor.Start();
            Assert.Equal(1, Lcd(form).Controls.Count);
            Editor.Stop(form);
        }

        [Fact]
        public void DeletingSeveralSelectedButtonsSaysSuccessfulOnce()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control template = Template(form, "panel_按键2", 0);
            Editor.Drop(form, template, new Point(0, 0));
            Editor.Drop(form, template, new Point(69, 0));
            Editor.Drop(form, template, new Point(138, 0));
            Control b1 = lcd.Controls["lcdbutton1"], b2 = lcd.Controls["lcdbutton2"], b3 = lcd.Controls["lcdbutton3"];
            Editor.Call(form, "CANCEL_SELECT", lcd, EventArgs.Empty);
            // With two of the three selected, the delete from b1's menu removes both and shows one
            // confirmation and one success text, not one pair per button.
            Frame(form, b1, Rectangle.Union(b1.RectangleToScreen(b1.ClientRectangle), b2.RectangleToScreen(b2.ClientRectangle)));
            Assert.Equal(new[] { "lcdbutton1", "lcdbutton2" }, Selected(form));
            using (var boxes = new Boxes(text => "button_no"))
            {
                Editor.Menu(form, "contextMenuStrip_LCD_按键", b1, "toolStripMenuItem1");
                Assert.Equal(new[] { " Remove buttons of LCD?", "Successful!" }, boxes.Texts);
            }
            Assert.Equal(1, contorl.countlcdbutton());
            // The surviving control object is renamed in place to lcdbutton1, and its record moves
            // to that name with its location (138,0) unchanged.
            Assert.Equal("lcdbutton1", b3.Name);
            Assert.Equal(new Point(138, 0), contorl.readlcdbutton("lcdbutton1").location);
            Editor.Stop(form);
        }

        [Fact]
        public void ClockMenuSetsItsColourTakesTheDefaultTemplateBackAndChecksOverlap()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control clock = lcd.Controls["lcdtime1"];
            // The template is dropped onto the clock's own location, so the clock starts with a
            // non-default picture and the menu below can be seen to restore the default.
            Editor.Drop(form, Template(form, "panel_时间", 1), new Point(0, 396));
            // The names of the default clock files, sorted, for the subset check after the
            // restore.
            string[] shipped = Directory.GetFiles("/CalriNia/time1").Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.NotEqual(File.ReadAllBytes("/CalriNia/time1/0.png"), File.ReadAllBytes("/tempsave/lcdtime1/0.png"));

            Color chosen = Color.Empty;
            // Editor.Answer registers what to do with the next dialog of this type. Here it
            // confirms the colour dialog and reads back the colour it returns, so the test knows
            // which colour the menu should have stored.
            Editor.Answer<BEIJIANSEXUANZE>(d => { Editor.Press(d, "button_确定"); chosen = d.returncolor().color; });
            Editor.Menu(form, "contextMenuStrip_LCD_时间", clock, "背景颜色ToolStripMenuItem");
            Assert.NotEqual(Color.Empty, chosen);
            Assert.Equal(chosen.ToArgb(), contorl.readlcdtime("lcdtime1").backcolor.ToArgb());

            Editor.Menu(form, "contextMenuStrip_LCD_时间", clock, "删除toolStripMenuItem2");
            // Subset's first argument is the superset, so every default file must be back in the
            // clock's folder; other files may remain.
            Assert.Equal(File.ReadAllBytes("/CalriNia/time1/0.png"), File.ReadAllBytes("/tempsave/lcdtime1/0.png"));
            Assert.Subset(new HashSet<string>(Directory.GetFiles("/tempsave/lcdtime1").Select(Path.GetFileName)), new HashSet<string>(shipped));

            using (var boxes = new Boxes())
            {
                Editor.Menu(form, "contextMenuStrip_LCD_时间", clock, "检查重叠ToolStripMenuItem2");
                // The clock sits alone in its row, so its overlap check reports none and shows
                // exactly one box.
                Assert.Equal(new[] { "No overlap." }, boxes.Texts);
            }
            Editor.Stop(form);

            form = Editor.Start();
            // The restored default picture and the clock's location both survive the restart.
            Assert.Equal(File.ReadAllBytes("/CalriNia/time1/0.png"), File.ReadAllBytes("/tempsave/lcdtime1/0.png"));
            Assert.Equal(new Point(0, 396), Lcd(form).Controls["lcdtime1"].Location);
            Editor.Stop(form);
        }

        [Fact]
        public void BackgroundBorderAndButtonColoursAndResolution()
        {
            Editor.Fresh();
            // Two plain 272×480 images, the canvas size, so a pixel read anywhere on the canvas
            // shows which background is in use.
            string red = Image(Color.Red), blue = Image(Color.Blue);
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control template = Template(form, "panel_按键2", 0);
            Editor.Drop(form, template, new Point(0, 0));
            Editor.Drop(form, template, new Point(69, 0));
            Editor.Drop(form, template, new Point(138, 0));

            // AnswerFile must be armed before the menu opens the modal dialog, because its timer
            // types the path while that dialog's loop is running.
            AnswerFile(form, red);
            Editor.Menu(form, "contextMenuStrip_LCD", lcd, "背景ToolStripMenuItem");
            // The stored background is the file name prefixed with a backslash, relative to the
            // temp storage; the canvas then shows red at (200,300), clear of the three buttons on
            // row 0.
            Assert.Equal("\\" + Path.GetFileName(red), contorl.readlcdback());
            Assert.Equal(Color.Red.ToArgb(), Pixel(lcd, 200, 300));
            // Setting the background leaves the three buttons and the clock on the canvas.
            Assert.Equal(4, lcd.Controls.Count);
            AnswerFile(form, blue);
            Editor.Click(form, "lCD背景图ToolStripMenuItem");
            Assert.Equal("\\" + Path.GetFileName(blue), contorl.readlcdback());
            // Choosing a second background removes the first image's copy from /tempsave.
            Assert.False(File.Exists("/tempsave/" + Path.GetFileName(red)));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(lcd, 200, 300));

            // Border colour: a frame around every item, kept for the next start.
            Color border = Color.Empty;
            // The opacity track bar is set to 0 before confirming, and the colour actually
            // returned is what the stored border colour must match.
            Editor.Answer<BEIJIANSEXUANZE>(d => { Editor.Get<TrackBar>(d, "trackBar_透明度").Value = 0; Editor.Press(d, "button_确定"); border = d.returncolor().color; });
            Editor.Click(form, "背景填充色ToolStripMenuItem");
            Assert.Equal(border.ToArgb(), contorl.readlcdbordercolor().color.ToArgb());
            // x 65 is just past b1's right edge, in the 4-pixel gap between b1 and b2. Once the
            // border is drawn around the items, that pixel is no longer the blue background.
            Assert.NotEqual(Color.Blue.ToArgb(), Pixel(lcd, 65, 30));

            // Button colour: pick b1 and b2 with a Ctrl frame while the picker is open, then a colour.
            Editor.Click(form, "按键背景填充色ToolStripMenuItem");
            // The picker form is opened without blocking, so this pump lets it appear before the
            // frame selects the buttons.
            Editor.Pump(500);   // the picker waits while the user reaches for the buttons
            Control b1 = lcd.Controls["lcdbutton1"], b2 = lcd.Controls["lcdbutton2"];
            Frame(form, b1, Rectangle.Union(b1.RectangleToScreen(b1.ClientRectangle), b2.RectangleToScreen(b2.ClientRectangle)));
            Color fill = Color.Empty;
            Editor.Answer<BEIJIANSEXUANZE>(d => { Editor.Press(d, "button_确定"); fill = d.returncolor().color; });
            // The picker is an owned form of the editor; confirming it starts the colour dialog
            // answered just above.
            Editor.Press(form.OwnedForms.OfType<select_anjian>().Single(), "button_确定");
            Editor.Pump(500);
            // b1 and b2, inside the frame, take the chosen colour; b3 keeps the semi-transparent
            // grey ARGB it was dropped with.
            Assert.Equal(new[] { fill.ToArgb(), fill.ToArgb(), Color.FromArgb(100, 127, 127, 127).ToArgb() }, new[] { 1, 2, 3 }.Select(i => contorl.readlcdbutton("lcdbutton" + i).backcolor.ToArgb()));
            // Applying the colour ends the multi-selection.
            Assert.Empty(Selected(form));

            Editor.Menu(form, "contextMenuStrip_LCD", lcd, "删除背景ToolStripMenuItem");
            // Removing the background stores an empty path, and the canvas turns white at the same
            // pixel.
            Assert.Equal("", contorl.readlcdback());
            Assert.Equal(Color.White.ToArgb(), Pixel(lcd, 200, 300));

            // The resolution dialog is answered with 480×272, and the canvas takes that size at
            // once.
            Editor.Answer<ResolutionSetting>(d => Resolution(d, 480, 272));
            Editor.Menu(form, "contextMenuStrip_LCD", lcd, "分辨率ToolStripMenuItem");
            Assert.Equal(new Size(480, 272), lcd.Size);
            Editor.Answer<ResolutionSetting>(d => Resolution(d, 320, 480));
            // The same dialog from the main menu item; the last size chosen is the one that
            // survives the restart below.
            Editor.Click(form, "lCD分辨率ToolStripMenuItem");
            Assert.Equal(new Size(320, 480), lcd.Size);
            Editor.Stop(form);

            form = Editor.Start();
            Assert.Equal(new Size(320, 480), Lcd(form).Size);
            // The border colour is reloaded into Form1's bordercolor field on start, not just kept
            // in the store.
            Assert.Equal(border.ToArgb(), Editor.Get<Color>(form, "bordercolor").ToArgb());
            Assert.Equal(fill.ToArgb(), contorl.readlcdbutton("lcdbutton2").backcolor.ToArgb());
            Editor.Stop(form);
        }

        [Fact]
        public void TemporaryStorageTakesDragsCopiesCutsPastesAndDeletes()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control cache = Editor.Get<Control>(form, "flowLayoutPanel_cache");
            Editor.Drop(form, Template(form, "panel_按键", 0), new Point(0, 0));
            Editor.Drop(form, Template(form, "panel_按键", 1), new Point(69, 0));
            Editor.Drop(form, Template(form, "panel_按键", 2), new Point(138, 0));

            // b2 dragged into the storage: b3 becomes lcdbutton2 and keeps its place and picture.
            Control b3 = lcd.Controls["lcdbutton3"];
            int picture = ((Bitmap)b3.BackgroundImage).GetPixel(30, 30).ToArgb();
            // Releasing over the storage panel moves the button off the canvas. It becomes
            // cachebutton1, with its picture copied into /tempsave/temparea.
            Drag(form, lcd.Controls["lcdbutton2"], new Point(30, 30), cache.PointToScreen(new Point(300, 200)));
            // The old lcdbutton3 is renamed lcdbutton2 in place, and its picture, location (138,0)
            // and folder contents stay the same.
            Assert.Same(b3, lcd.Controls["lcdbutton2"]);
            Assert.Equal(picture, ((Bitmap)b3.BackgroundImage).GetPixel(30, 30).ToArgb());
            Assert.Equal("\\button2.png", contorl.readcachebutton("cachebutton1").image_path_back);
            Assert.True(File.Exists("/tempsave/temparea/cachebutton1/button2.png"));
            Assert.Equal(new Point(138, 0), contorl.readlcdbutton("lcdbutton2").location);
            Assert.True(File.Exists("/tempsave/lcdbutton2/button3.png"));
            Assert.Equal(2, contorl.countlcdbutton());

            // Copy adds a tile and leaves the button on the canvas; cut adds a tile and removes
            // the button, so the canvas count falls to 1.
            Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton1"], "复制ToolStripMenuItem");
            Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton2"], "剪切ToolStripMenuItem");
            // Tiles are numbered in the order they were added: the dragged b2, the copied
            // lcdbutton1, then the cut button, which holds button3.png.
            Assert.Equal(new[] { "\\button2.png", "\\button1.png", "\\button3.png" }, new[] { 1, 2, 3 }.Select(i => contorl.readcachebutton("cachebutton" + i).image_path_back));
            Assert.Equal(picture, ((Bitmap)cache.Controls["cachebutton3"].BackgroundImage).GetPixel(30, 30).ToArgb());
            Assert.Equal(1, contorl.countlcdbutton());

            // Paste puts the cut one back on the canvas and takes it out of the storage.
            var menu = Editor.Get<ContextMenuStrip>(form, "contextMenuStrip_LCD");
            // Paste is taken from the canvas menu shown at (150,250), so the menu must really be
            // open at that point when the item is clicked.
            menu.Show(lcd, new Point(150, 250));
            Editor.Pump(50);
            Editor.Get<ToolStripItem>(form, "黏贴ToolStripMenuItem").PerformClick();
            menu.Close();
            Editor.Pump(200);
            // The pasted button comes back as lcdbutton2 with button3.png, and its tile is
            // removed, leaving two.
            Assert.Equal("\\button3.png", contorl.readlcdbutton("lcdbutton2").image_path_back);
            Assert.Equal(2, contorl.countcachebutton());
            Editor.Stop(form);

            form = Editor.Start();
            lcd = Lcd(form);
            cache = Editor.Get<Control>(form, "flowLayoutPanel_cache");
            // After the restart the storage holds its title tile first, then the two tiles, all
            // reloaded from the store.
            Assert.Equal(new[] { "button_biaoti", "cachebutton1", "cachebutton2" }, cache.Controls.Cast<Control>().Select(c => c.Name));
            // The first tile dragged back onto the canvas; the second moves up to cachebutton1.
            CacheDrag(form, cache.Controls["cachebutton1"], lcd.PointToScreen(new Point(70, 200)));
            Assert.Equal("\\button2.png", contorl.readlcdbutton("lcdbutton3").image_path_back);
            Assert.Equal(new Point(69, 198), lcd.Controls["lcdbutton3"].Location);
            // The remaining tile moves up to cachebutton1, together with its folder, and the
            // cachebutton2 folder is removed.
            Assert.Equal("\\button1.png", contorl.readcachebutton("cachebutton1").image_path_back);
            Assert.True(File.Exists("/tempsave/temparea/cachebutton1/button1.png"));
            Assert.False(Directory.Exists("/tempsave/temparea/cachebutton2"));

            // Three copies of lcdbutton3 fill cachebutton2 to cachebutton4 with the same
            // button2.png.
            for (int i = 0; i < 3; i++)
                Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton3"], "复制ToolStripMenuItem");
            // A Ctrl frame over the title tile and the first tile selects that tile only; Delete
            // then removes the selection and the rest move up.
            Control title = cache.Controls["button_biaoti"], first = cache.Controls["cachebutton1"];
            // The frame covers the title tile as well, but only real tiles are selectable, so the
            // selection list holds cachebutton1 alone.
            CacheFrame(form, first, Rectangle.Union(title.RectangleToScreen(title.ClientRectangle), first.RectangleToScreen(first.ClientRectangle)));
            Assert.Equal(new[] { "cachebutton1" }, Editor.Get<System.Collections.ArrayList>(form, "cacheselectlist").Cast<string>());
            Editor.Menu(form, "contextMenuStrip_cachebutton", first, "删除ToolStripMenuItem1");
            // Deleting cachebutton1 shifts the three copies up to slots 1 to 3 and removes the
            // cachebutton4 folder.
            Assert.Equal(new[] { "\\button2.png", "\\button2.png", "\\button2.png" }, new[] { 1, 2, 3 }.Select(i => contorl.readcachebutton("cachebutton" + i).image_path_back));
            Assert.False(Directory.Exists("/tempsave/temparea/cachebutton4"));
            Editor.Menu(form, "contextMenuStrip_cachebutton", cache.Controls["cachebutton2"], "删除ToolStripMenuItem1");
            Assert.Equal(2, contorl.countcachebutton());
            // Deleting one tile from its own menu renumbers the controls too, so the names stay
            // contiguous after the title tile.
            Assert.Equal(new[] { "button_biaoti", "cachebutton1", "cachebutton2" }, cache.Controls.Cast<Control>().Select(c => c.Name));
            // Clearing the storage removes every tile and every folder under temparea, leaving
            // only the title tile.
            Editor.Menu(form, "contextMenuStrip_cachebutton", cache.Controls["cachebutton2"], "清空暂存区ToolStripMenuItem");
            Assert.Equal(0, contorl.countcachebutton());
            Assert.Equal(new[] { "button_biaoti" }, cache.Controls.Cast<Control>().Select(c => c.Name));
            Assert.Empty(Directory.GetDirectories("/tempsave/temparea"));
            Editor.Stop(form);
        }

        [Fact]
        public void CheckReportsOverlapsAndButtonsWithoutCommand()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control template = Template(form, "panel_按键2", 0);
            Editor.Drop(form, template, new Point(0, 0));
            // (0,0) and (138,132) are grid column and row 1 and 3, counted from 1 (0/69 and
            // 138/69, 0/66 and 132/66, plus one). This is why the no-command report lists
            // "(1,1);(3,3);".
            Editor.Drop(form, template, new Point(138, 132));
            using (var boxes = new Boxes())
            {
                Editor.Click(form, "检查重叠ToolStripMenuItem");
                Editor.Click(form, "commandToolStripMenuItem");
                for (int i = 1; i <= 2; i++)
                {
                    var record = contorl.readlcdbutton("lcdbutton" + i);
                    // Writing a 15-byte command array to each button is what turns the second
                    // command check into the all-set message.
                    record.com = new byte[15];
                    contorl.writelcdbutton(record);
                }
                Editor.Click(form, "commandToolStripMenuItem");
                // Moving lcdbutton2 to (40,30) without the checks makes it overlap lcdbutton1. The
                // canvas-wide check then reports one overlap, named by lcdbutton1's column and
                // row, counted from 0.
                Quietly(lcd.Controls["lcdbutton2"], new Point(40, 30));
                Editor.Click(form, "检查重叠ToolStripMenuItem");
                Assert.Equal(new[] { "No overlap buttons.", "The following buttons have no command：\n(1,1);(3,3);\n(Error code: 207)",
                    "Commands for all buttons have been set.", "Overlap(0，0).(Error code: 20)" }, boxes.Texts);
            }
            Editor.Stop(form);
        }

        // ---------------------------------------------------------------- the rules

        [Fact]
        public void ButtonsSnapToTheGridAroundTheClockAndStayOnTheCanvas()
        {
            // startsize is static and is read by startpointandsize, so it must hold the button
            // size before the method is called directly.
            Form1.startsize = new Size(65, 62);
            // (location, size) -> snapped (location, size); the clock is at 0,396 on 272x480.
            var cases = new[]
            {
                new[] { new Rectangle(33, 33, 65, 62), new Rectangle(0, 0, 65, 62) },        // under half a pitch: down
                new[] { new Rectangle(35, 34, 65, 62), new Rectangle(69, 66, 65, 62) },      // over half a pitch: up
                new[] { new Rectangle(-20, -5, 65, 62), new Rectangle(0, 0, 65, 62) },
                new[] { new Rectangle(250, 90, 65, 62), new Rectangle(207, 66, 65, 62) },    // pulled back inside the right edge
                new[] { new Rectangle(0, 400, 65, 62), new Rectangle(0, 396, 65, 62) },      // upper half of the clock row
                new[] { new Rectangle(0, 450, 65, 62), new Rectangle(0, 396, 65, 62) },      // lower half: the row under it, pulled back
                new[] { new Rectangle(0, 0, 100, 62), new Rectangle(0, 0, 134, 62) },        // over half a block more: two blocks
                new[] { new Rectangle(0, 0, 99, 62), new Rectangle(0, 0, 65, 62) },
                new[] { new Rectangle(0, 0, 400, 62), new Rectangle(0, 0, 272, 62) },        // never wider than the canvas grid
                new[] { new Rectangle(0, 0, 272, 200), new Rectangle(0, 0, 203, 128) },      // at most 32768 pixels, whole blocks
            };
            foreach (var c in cases)
            {
                // The last two slots are out parameters. Reflection writes them back into args,
                // with the size at index 4 and the location at index 5.
                object[] args = { c[0].Location, new Point(0, 396), c[0].Size, new Size(272, 480), null, null };
                typeof(Form1).GetMethod("startpointandsize", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
                Assert.Equal(c[1], new Rectangle((Point)args[5], (Size)args[4]));
            }
            // The clock: always at x 0, its row snapped to the button rows and kept on the canvas.
            MethodInfo clock = typeof(Form1).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Single(m => m.Name == "startpoint" && m.GetParameters().Length == 3);
            // 230 is 32 past row 198, under half of 66, so the clock goes down to 198. x is always
            // forced to 0.
            Assert.Equal(new Point(0, 198), clock.Invoke(null, new object[] { new Point(40, 230), new Size(272, 84), new Size(272, 480) }));
            // 232 is 34 past row 198, over half, so it goes up to 264.
            Assert.Equal(new Point(0, 264), clock.Invoke(null, new object[] { new Point(0, 232), new Size(272, 84), new Size(272, 480) }));
            // 470 snaps to row 462, but an 84-high clock would end past 480. It is pulled back to
            // 396, which ends exactly at 480.
            Assert.Equal(new Point(0, 396), clock.Invoke(null, new object[] { new Point(0, 470), new Size(272, 84), new Size(272, 480) }));
        }

        [Fact]
        public void ItemsOverlapWhenTheyTouchButAFrameMustReachIntoThem()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Func<Rectangle, Rectangle, bool> overlap = (a, b) => (bool)Editor.Call(form, "findoverlap", a.Location, b.Location, a.Size, b.Size);
            // Edges that meet count as overlap: 0+10 equals 10. A one-pixel gap at 11 does not.
            Assert.True(overlap(new Rectangle(0, 0, 10, 10), new Rectangle(10, 0, 10, 10)));
            Assert.False(overlap(new Rectangle(0, 0, 10, 10), new Rectangle(11, 0, 10, 10)));
            // Grid neighbours keep a 4-pixel gap (65 against 69, 62 against 66), so diagonal
            // neighbours never overlap.
            Assert.False(overlap(new Rectangle(0, 0, 65, 62), new Rectangle(69, 66, 65, 62)));
            Assert.True(overlap(new Rectangle(0, 0, 65, 62), new Rectangle(64, 61, 65, 62)));
            Assert.True(overlap(new Rectangle(0, 0, 272, 84), new Rectangle(100, 20, 10, 10)));
            // The point argument is the frame's centre and the size its full size, matched against
            // one item's location and size.
            Func<Rectangle, Point, Size, bool> inside = (item, centre, size) => (bool)Editor.Call(form, "isselectpanel", item.Location, item.Size, centre, size);
            // The item spans 10 to 31 across. Moving the frame's centre from 40 to 39 turns false
            // into true, so the frame must reach past that edge by a pixel.
            Assert.False(inside(new Rectangle(10, 10, 21, 21), new Point(40, 20), new Size(20, 20)));
            Assert.True(inside(new Rectangle(10, 10, 21, 21), new Point(39, 20), new Size(20, 20)));
            // Centred at (20,41), below the item, the frame does not reach in enough.
            Assert.False(inside(new Rectangle(10, 10, 21, 21), new Point(20, 41), new Size(20, 20)));
            Editor.Stop(form);
        }

        [Fact]
        public void DeletingInTheMiddleRenumbersTheStoredButtonsAndTemplates()
        {
            Editor.Fresh();
            var form = Editor.Start();
            // The lcdbutton0 record serves as the template for these direct writes; its font is
            // set before the records are written.
            var record = contorl.readlcdbutton("lcdbutton0");
            record.text_font = form.Font;
            for (int i = 1; i <= 4; i++)
            {
                record.name = "lcdbutton" + i;
                record.text = "b" + i;
                contorl.writelcdbutton(record);
                record.name = "cachebutton" + i;
                contorl.writecachebutton(record);
            }
            contorl.deletelcdbutton("lcdbutton2");
            contorl.deletecachebutton("cachebutton1");
            Assert.Equal(new[] { "b1", "b3", "b4" }, new[] { 1, 2, 3 }.Select(i => contorl.readlcdbutton("lcdbutton" + i).text));
            // After the shift, the fourth slot reads back with an empty name rather than a stale
            // copy.
            Assert.Equal("", contorl.readlcdbutton("lcdbutton4").name);
            Assert.Equal(new[] { "b2", "b3", "b4" }, new[] { 1, 2, 3 }.Select(i => contorl.readcachebutton("cachebutton" + i).text));
            Assert.Equal(3, contorl.countcachebutton());
            contorl.deletelcdbutton("lcdbutton3");
            // A second deletion renumbers again: b4, then lcdbutton3, goes and b3 stays as
            // lcdbutton2.
            Assert.Equal(new[] { "b1", "b3" }, new[] { 1, 2 }.Select(i => contorl.readlcdbutton("lcdbutton" + i).text));
            Editor.Stop(form);
        }

        [Fact]
        public void StorageDropsAreRefusedOnAnItemAndPastFortyButtonsAndAMoveFreesTheIndex()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Panel lcd = Lcd(form);
            Control cache = Editor.Get<Control>(form, "flowLayoutPanel_cache");
            Editor.Drop(form, Template(form, "panel_按键", 0), new Point(0, 0));
            Editor.Drop(form, Template(form, "panel_按键", 1), new Point(69, 0));
            Editor.Menu(form, "contextMenuStrip_LCD_按键", lcd.Controls["lcdbutton2"], "复制ToolStripMenuItem");
            bool[] index = (bool[])typeof(Form1).GetField("arrbuttonindex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Two drops take indexes 0 and 1; the copy into the storage takes none.
            Assert.Equal(new[] { true, true, false }, index.Take(3));
            using (var boxes = new Boxes())
            {
                // (10,10) falls in lcdbutton1's cell, so the tile's drop is refused with this code
                // and no button is added.
                CacheDrag(form, cache.Controls["cachebutton1"], lcd.PointToScreen(new Point(10, 10)));
                Assert.EndsWith("(Error code: 43)", boxes.Texts.Single());
                for (int i = 2; i < index.Length; i++) index[i] = true;
                // With every index taken, a drop on a free cell is refused by the forty-button
                // rule instead.
                CacheDrag(form, cache.Controls["cachebutton1"], lcd.PointToScreen(new Point(10, 200)));
                Assert.StartsWith("Button number cannot exceed 40.", boxes.Texts.Last());
            }
            Assert.Equal(2, contorl.countlcdbutton());
            Assert.Equal(1, contorl.countcachebutton());

            // Moving lcdbutton1 (index 0) into the storage frees index 0 for the next button.
            for (int i = 2; i < index.Length; i++) index[i] = false;
            Drag(form, lcd.Controls["lcdbutton1"], new Point(30, 30), cache.PointToScreen(new Point(300, 200)));
            Assert.False(index[0]);
            // The tile dropped on a free cell takes the lowest free index, 0, both as its stored
            // buttonindex and as its TabIndex.
            CacheDrag(form, cache.Controls["cachebutton2"], lcd.PointToScreen(new Point(10, 200)));
            Assert.Equal(0, contorl.readlcdbutton("lcdbutton2").buttonindex);
            Assert.Equal(0, lcd.Controls["lcdbutton2"].TabIndex);
            Editor.Stop(form);
        }

        // ---------------------------------------------------------------- helpers

        static Panel Lcd(Form1 form) => Editor.Get<Panel>(form, "panel_LCD");

        /// <summary>
        /// The template's position among the library panel's children, not its name, picks it.
        /// </summary>
        static Control Template(Form1 form, string library, int i) => Editor.Get<Control>(form, library).Controls[i];

        /// <summary>
        /// list_beijingse holds the names of the multi-selected canvas items.
        /// </summary>
        static string[] Selected(Form1 form) => Editor.Get<System.Collections.ArrayList>(form, "list_beijingse").Cast<string>().ToArray();

        /// <summary>Moves an item without the handlers' snapping and overlap checks (as during a drag).</summary>
        static void Quietly(Control item, Point location)
        {
            // lCtrlmoving is a static flag of the drag component; while it is true, setting
            // Location skips the snapping and overlap handling.
            DragComponent.lCtrlmoving = true;
            item.Location = location;
            DragComponent.lCtrlmoving = false;
        }

        static int Pixel(Panel lcd, int x, int y) => ((Bitmap)lcd.BackgroundImage).GetPixel(x, y).ToArgb();

        /// <summary>
        /// Drags an item of the canvas from a point of its client area to a screen point: the
        /// move/resize component gets each event first, then Form1's handlers, and a release over
        /// the item is a click.
        /// </summary>
        static void Drag(Form1 form, Control item, Point grab, Point to)
        {
            // The form's drag component, read from its "dra" field.
            DragComponent dra = Editor.Get<DragComponent>(form, "dra");
            Point from = item.PointToScreen(grab);
            Event(form, dra, item, "MouseDown", from);
            // One move halfway before the final one, so the handlers see a motion in progress and
            // not only the end point.
            Event(form, dra, item, "MouseMove", new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Event(form, dra, item, "MouseMove", to);
            Event(form, dra, item, "MouseUp", to);
            // Pumping lets anything the handlers queued on the message loop finish before the
            // click check.
            Editor.Pump(300);
            // When the release point is still inside the item, the gesture also counts as a click;
            // a move refused back under the pointer is selected too.
            if (item.Parent != null && item.ClientRectangle.Contains(item.PointToClient(to)))
                Editor.Call(form, "selectpanel", item, Editor.Left(1, 1));
            Editor.Pump(300);
        }

        static void Event(Form1 form, DragComponent dra, Control item, string name, Point screen)
        {
            // The cursor is placed at the event's point first, and the pump lets that position
            // take effect before the handlers read it.
            Cursor.Position = screen;
            Editor.Pump(20);
            Point p = item.PointToClient(screen);
            // Both handlers get client coordinates of the item, with the drag component's handler
            // first.
            Editor.Call(dra, "control_" + name, item, Editor.Left(p.X, p.Y));
            Editor.Call(form, "lcd_My" + name, item, Editor.Left(p.X, p.Y));
        }

        /// <summary>Drags a storage tile to a screen point.</summary>
        static void CacheDrag(Form1 form, Control tile, Point to)
        {
            // The storage handlers are called in the order mouse-down, move, up. The cursor sits
            // at the target before the move, so the handlers find the drop point there.
            Editor.Call(form, "cache_MyMouseDown", tile, Editor.Left(5, 5));
            Cursor.Position = to;
            Editor.Pump(50);
            Point p = tile.PointToClient(to);
            Editor.Call(form, "cache_MyMouseMove", tile, Editor.Left(p.X, p.Y));
            Editor.Call(form, "cache_MyMouseUp", tile, Editor.Left(p.X, p.Y));
            Editor.Pump(300);
        }

        /// <summary>
        /// A frame drawn with Ctrl held from the item `start` over the screen rectangle: the
        /// Ctrl press turns move and resize off (what the mouse-down does when it reads Ctrl),
        /// and the mouse-up selects what the frame reaches.
        /// </summary>
        static void Frame(Form1 form, Control start, Rectangle frame)
        {
            // Turning changesizeenable off is what a Ctrl mouse-down would do; the frame is then
            // set directly, as if it had been drawn.
            typeof(Form1).GetField("changesizeenable", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, false);
            typeof(Form1).GetField("selectRectangle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, frame);
            // The mouse-up is the step that reads selectRectangle and selects what it reaches.
            Editor.Call(form, "lcd_MyMouseUp", start, Editor.Left(1, 1));
            Editor.Pump(50);
        }

        /// <summary>The same Ctrl frame in the temporary storage, started on a tile.</summary>
        static void CacheFrame(Form1 form, Control start, Rectangle frame)
        {
            // cacheselectenable is the storage's counterpart to the canvas's changesizeenable
            // switch.
            typeof(Form1).GetField("cacheselectenable", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            typeof(Form1).GetField("selectRectangle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, frame);
            Editor.Call(form, "cache_MyMouseUp", start, Editor.Left(1, 1));
            Editor.Pump(50);
        }

        static void Resolution(ResolutionSetting dialog, int width, int height)
        {
            Editor.Get<NumericUpDown>(dialog, "numericUpDown_width").Value = width;
            Editor.Get<NumericUpDown>(dialog, "numericUpDown_height").Value = height;
            // The dialog applies the values only when OK is pressed; setting the numeric boxes
            // alone changes nothing.
            Editor.Press(dialog, "button_OK");
        }

        /// <summary>Answers the next background-image file dialog with a path, as typed and opened.</summary>
        static void AnswerFile(Form1 form, string path)
        {
            FileDialog dialog = Editor.Get<FileDialog>(form, "openFileDialog_背景");
            // The folder the code opens the dialog in; without it Mono's dialog opens the last
            // folder used, and its thumbnail thread can hold up a quick Open there.
            Directory.CreateDirectory("/CalriNia/backimage/272480");
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            // A WinForms Timer ticks on the UI thread, so it keeps running while the modal file
            // dialog runs its own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog);
                // It polls every 50 ms until Mono's dialog has built and shown its file name box;
                // earlier ticks just return.
                if (name == null || !name.Visible) return;
                // It is stopped and disposed on the first tick that acts, so a later dialog is
                // never answered twice.
                timer.Stop();
                timer.Dispose();
                // A folder selected in the list would be opened instead of the typed name.
                ((ListView)typeof(FileDialog).GetField("mwfFileView", Private).GetValue(dialog)).SelectedItems.Clear();
                name.Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
            };
            timer.Start();
        }

        /// <summary>A one-colour 272×480 image in the temp folder.</summary>
        static string Image(Color color)
        {
            // The file is named after the colour, so the red and blue images never overwrite each
            // other.
            string path = Path.Combine(Path.GetTempPath(), "canvastests-" + color.Name + ".png");
            using (var bitmap = new Bitmap(272, 480))
            {
                using (var g = Graphics.FromImage(bitmap)) g.Clear(color);
                bitmap.Save(path);
            }
            return path;
        }
    }
}
