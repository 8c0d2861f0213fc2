/*
 * Runs the editor's panel jobs end to end. Each test points LCDHID_DIR at its own temporary device
 * folder, starts a Python device process there with StartPanel or StartFake, opens the editor with
 * Editor.Start and works its menus and dialogs. It then checks what reached the device, either
 * through State (the JSON file the panel script keeps) or through the requests file the fake
 * appends to. Messages are answered and their texts collected by Boxes, and dialogs by
 * Editor.Answer set before the click that opens them. The constructor and Dispose bracket every
 * test, so the device, the folder and the environment variable never carry over from one test to
 * the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using CalriNia;
using LCDpingbianji;
using Xunit;

namespace LCDpingbianji.Tests
{
    /// <summary>
    /// The jobs that talk to the panel, run against the panel stand-in (stubs/panel/panel.py)
    /// started by the test in its own device folder, and the frame rules they rest on, run
    /// against a tiny fake device that answers every request with one given reply.
    /// </summary>
    public class PanelTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test instance, so no two tests share device links, requests or
        /// panel-state.json.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "paneltests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so that Dispose can put the variable back as it was; a null here means it was
        /// unset, and setting null removes it again.
        /// </summary>
        readonly string oldDir = Environment.GetEnvironmentVariable("LCDHID_DIR");
        /// <summary>
        /// The device process last started, or null when none runs; StopDevice ends it and sets it
        /// back to null.
        /// </summary>
        Process device;

        public PanelTests()
        {
            Editor.Fresh();
            // The folder has to exist before a device script puts its link and state file in it.
            Directory.CreateDirectory(dir);
            // The Windows-layer stand-in reads the device folder at every search.
            Environment.SetEnvironmentVariable("LCDHID_DIR", dir);
        }

        public void Dispose()
        {
            // The device is stopped before the folder is deleted, because a running process could
            // still be writing into it.
            StopDevice();
            Environment.SetEnvironmentVariable("LCDHID_DIR", oldDir);
            Directory.Delete(dir, true);
        }

        // ---------------------------------------------------------------- the jobs

        [Fact]
        public void ConnectsAtStartAndAtTheNextCommand()
        {
            // No device has been started yet, so the search at start finds nothing.
            var form = Editor.Start();
            Assert.Equal("not found", Status(form));
            Editor.Stop(form);

            StartPanel();
            form = Editor.Start();
            Assert.Equal("detected", Status(form));
            Editor.Stop(form);

            StopDevice();
            form = Editor.Start();
            Assert.Equal("not found", Status(form));
            StartPanel();
            // The settings dialog is only cancelled. Opening it is enough of a command to make the
            // editor search again and find the panel that came back after the start.
            Editor.Answer<LCDsetting>(d => Editor.Press(d, "button_Cancel"));
            Editor.Click(form, "lCDSettingToolStripMenuItem");
            Assert.Equal("detected", Status(form));
            Editor.Stop(form);
        }

        [Fact]
        public void SynchronizationLcdSendsTheWholeLayout()
        {
            StartPanel();
            var form = Editor.Start();
            Panel b1 = PlaceButton(form, new Point(10, 10), 1);
            Panel b2 = PlaceButton(form, new Point(150, 210), 2);
            int progress = 0;
            // Records the highest percentage reported, which shows the sync runs through the
            // progress worker and reports at least once.
            Editor.Get<BackgroundWorker>(form, "backgroundWorker_jingdu").ProgressChanged += (s, e) => progress = Math.Max(progress, e.ProgressPercentage);
            using (var boxes = new Boxes())
            {
                // Runs inside Boxes, so the one message the sync shows is answered and its text
                // collected.
                Editor.Click(form, "同步ToolStripMenuItem");
                Assert.Equal(new[] { "Successful" }, boxes.Texts);
            }
            Assert.True(progress > 0);

            // State is read once after the sync, and every check below works on this snapshot.
            XElement st = State();
            XElement bg = At(st, "slots", "0");
            Assert.Equal(new[] { 0, 0, 272, 480 }, Box(bg));
            // Slot 0 covers the whole 272x480 screen at two bytes a pixel, so 272*480*2 = 261120
            // bytes, each of them 0xFF.
            Assert.True(Image(bg).Length == 272 * 480 * 2 && Image(bg).All(b => b == 0xFF));  // the white background
            foreach (Panel b in new[] { b1, b2 })
            {
                // Each button takes two edit numbers starting at 2: TabIndex 0 uses 2 and 3, and
                // TabIndex 1 uses 4 and 5. Both slots of a pair get the button's box and an image
                // of its own size.
                int e = b.TabIndex * 2 + 2;
                foreach (int n in new[] { e, e + 1 })
                {
                    XElement slot = At(st, "slots", n.ToString());
                    Assert.Equal(new[] { b.Left, b.Top, b.Width, b.Height }, Box(slot));
                    Assert.Equal(b.Width * b.Height * 2, Image(slot).Length);
                    // At least one byte differs from 0xFF, so the slot holds a drawn button and
                    // not plain white.
                    Assert.Contains(Image(slot), x => x != 0xFF);
                }
                // Only the first edit number of the pair carries the enable flag and the command.
                // The command is the one PlaceButton stored, written as lowercase hex.
                Assert.Equal("1", At(st, "buttons", e.ToString(), "enabled").Value);
                Assert.Equal(Hex(Command(b.TabIndex)), At(st, "buttons", e.ToString(), "command").Value);
            }
            // Every other button slot is disabled; the clock has its 16 members and 3 icons.
            Assert.Equal(40, At(st, "buttons").Elements().Count());
            Assert.Equal(38, At(st, "buttons").Elements().Count(x => x.Element("enabled").Value == "2"));
            Assert.Equal(16, At(st, "clock").Elements().Count());
            // Clock member 60 is a strip 272 wide and 84 high at y 396, ending at 396 + 84 = 480,
            // the bottom of the screen. Its data is that strip at two bytes a pixel.
            Assert.Equal(new[] { 0, 396, 272, 84 }, Box(At(st, "clock", "60")));
            Assert.Equal(272 * 84 * 2, Convert.FromBase64String(At(st, "clock", "60", "data").Value).Length);
            foreach (string icon in new[] { "128", "129", "130" })
                Assert.NotEmpty(Image(At(st, "slots", icon)));
            Editor.Stop(form);
        }

        [Fact]
        public void SynchronizationOfBackgroundButtonAndClock()
        {
            StartPanel();
            var form = Editor.Start();
            Panel b = PlaceButton(form, new Point(80, 80), 1);
            // The clock is taken from panel_LCD by its name, lcdtime1.
            Control clock = Editor.Get<Panel>(form, "panel_LCD").Controls["lcdtime1"];
            // The same pair rule as in the full sync: e = TabIndex * 2 + 2.
            int e = b.TabIndex * 2 + 2;
            using (var boxes = new Boxes())
            {
                // Syncing the button alone leaves the background slot empty and the clock
                // untouched. State is read again after each step because each menu command changes
                // the file.
                Editor.Menu(form, "contextMenuStrip_LCD_按键", b, "同步至LCDToolStripMenuItem");
                Assert.Empty(Image(At(State(), "slots", "0")));
                Assert.Equal(new[] { b.Left, b.Top, b.Width, b.Height }, Box(At(State(), "slots", (e + 1).ToString())));
                Assert.Equal("1", At(State(), "buttons", e.ToString(), "enabled").Value);
                Assert.Empty(At(State(), "clock").Elements());

                // The clock sync fills all 16 clock members, while slot 0 still stays empty.
                Editor.Menu(form, "contextMenuStrip_LCD_时间", clock, "同步至LCD屏ToolStripMenuItem");
                Assert.Equal(16, At(State(), "clock").Elements().Count());
                Assert.Equal(0, Image(At(State(), "slots", "0")).Length);

                // Only the background command fills slot 0. The three Successful texts, one for
                // each command, show that each sync ended well.
                Editor.Menu(form, "contextMenuStrip_LCD", Editor.Get<Panel>(form, "panel_LCD"), "同步至LCD屏ToolStripMenuItem1");
                Assert.Equal(272 * 480 * 2, Image(At(State(), "slots", "0")).Length);
                Assert.Equal(new[] { "Successful", "Successful", "Successful" }, boxes.Texts);
            }
            Editor.Stop(form);
        }

        [Fact]
        public void DeleteAndDeleteAllOnThePanelDisableTheButtonsThere()
        {
            // The panel holds the two buttons that the editor places below (edit numbers 2 and 4).
            WriteState(new Dictionary<int, byte[]>(), new Dictionary<int, int> { { 2, 1 }, { 4, 1 } });
            // The state file is written before the device script starts, because the script starts
            // from what the file holds.
            StartPanel();
            var form = Editor.Start();
            Panel lcd = Editor.Get<Panel>(form, "panel_LCD");
            Panel b1 = PlaceButton(form, new Point(10, 10), 1);
            Panel b2 = PlaceButton(form, new Point(150, 210), 2);
            // The order of placing sets TabIndex: b1 gets 0 (edit numbers 2/3) and b2 gets 1
            // (4/5), which matches the state written above.
            Assert.Equal(new[] { 0, 1 }, new[] { b1.TabIndex, b2.TabIndex });

            // Questions that contain Remove are answered yes; every other message is answered with
            // OK.
            using (var boxes = new Boxes(text => text.Contains("Remove") ? "button_yes" : "button_ok"))
            {
                // Deleting b1 disables edit number 2 on the panel, leaves 4 enabled and takes b1
                // off the canvas.
                Editor.Menu(form, "contextMenuStrip_LCD_按键", b1, "toolStripMenuItem1");
                Assert.Equal("2", At(State(), "buttons", "2", "enabled").Value);
                Assert.Equal("1", At(State(), "buttons", "4", "enabled").Value);
                Assert.False(lcd.Controls.Contains(b1));
                // The editor keeps the other button, renamed to the first, in its store too.
                Assert.Equal(1, contorl.countlcdbutton());
                Assert.Equal(b2.Location, contorl.readlcdbutton("lcdbutton1").location);
                Assert.Equal("lcdbutton1", b2.Name);

                // Delete all disables what is left on the panel (edit number 4) and empties both
                // the canvas and contorl's store.
                Editor.Menu(form, "contextMenuStrip_LCD", lcd, "删除全部ToolStripMenuItem");
                Assert.Equal("2", At(State(), "buttons", "4", "enabled").Value);
                Assert.False(lcd.Controls.Contains(b2));
                Assert.Equal(0, contorl.countlcdbutton());
                Assert.Equal(new[] { " Remove buttons of LCD?", "Successful!", " Remove the button of LCD?", "Successful!" }, boxes.Texts);
            }
            Editor.Stop(form);
        }

        [Fact]
        public void GetLcdItemShowsThePanelsBackgroundAndButtonsInTheEditor()
        {
            // The panel holds a background, button 1 (edit numbers 4/5) enabled with a command,
            // and button 0 (2/3) disabled. The background is a small one to keep the read short.
            var images = new Dictionary<int, byte[]> { { 0, Solid(34, 60, 0x1234) }, { 4, Solid(65, 62, 0xF800) } };
            // Edit number 2 (button 0) is written with "2" and 4 (button 1) with "1". WriteState
            // places button 1 at (69*1, 66*1) = (69, 66).
            WriteState(images, new Dictionary<int, int> { { 2, 2 }, { 4, 1 } });
            StartPanel();
            var form = Editor.Start();
            Panel lcd = Editor.Get<Panel>(form, "panel_LCD");
            // A button placed before the read, to show that the read replaces the editor's layout
            // instead of adding to it.
            Panel old = PlaceButton(form, new Point(150, 210), 1);

            // The replace question is answered yes and the result message OK.
            using (var boxes = new Boxes(text => text.Contains("Replace") ? "button_yes" : "button_ok"))
            {
                Editor.Menu(form, "contextMenuStrip_LCD", lcd, "读取LCD屏方案ToolStripMenuItem");
                Assert.Equal(new[] { "Replace the editor's layout with the LCD's?", "Successful" }, boxes.Texts);
            }
            // The button read from the panel replaces the one placed before.
            Assert.False(lcd.Controls.Contains(old));
            Assert.Equal(1, contorl.countlcdbutton());
            var read = contorl.readlcdbutton("lcdbutton1");
            // Location, size, index and command all come from what WriteState put at edit number
            // 4: (69, 66), 65x62, button index 4/2 - 1 = 1, and Command(1).
            Assert.Equal(new Point(69, 66), read.location);
            Assert.Equal(new Size(65, 62), read.size);
            Assert.Equal(1, read.buttonindex);
            Assert.Equal(Command(1), read.com);
            Control shown = lcd.Controls["lcdbutton1"];
            Assert.Equal(new Rectangle(69, 66, 65, 62), shown.Bounds);
            Assert.Equal(1, shown.TabIndex);
            // The button image is saved under /tempsave in a folder named after the button. Its
            // stored path uses backslashes, which are turned into slashes here. The red pixel is
            // 0xF800 turned into a colour: red 31 of 31 gives 255, and green and blue give 0.
            using (var image = new Bitmap("/tempsave/lcdbutton1" + read.image_path_back.Replace('\\', '/')))
                Assert.Equal(Color.FromArgb(255, 255, 0, 0), image.GetPixel(30, 30));
            // The background is stored relative to the working folder, as the editor keeps it.
            Assert.Equal("\\272480", contorl.readlcdback());
            // The background written is a single colour, so one pixel stands for all of it.
            // Through Rgb, 0x1234 yields red 2*255/31 = 16, green 17*255/63 = 68 and blue
            // 20*255/31 = 164.
            Color bgColor = ((Bitmap)lcd.BackgroundImage).GetPixel(136, 300);
            Assert.Equal(Rgb(0x1234), bgColor);
            Editor.Stop(form);
        }

        [Fact]
        public void PasswordSettingWritesThePasswordAndReadsItBack()
        {
            StartPanel();
            var form = Editor.Start();
            string shown = null;
            using (var boxes = new Boxes())
            {
                // The handler runs while the settings dialog is open. It records what the password
                // box showed, turns the password on, types six digits and confirms.
                Editor.Answer<LCDsetting>(d =>
                {
                    shown = Editor.Get<TextBox>(d, "textBox_password").Text;
                    Editor.Get<CheckBox>(d, "checkBox_password").Checked = true;
                    Editor.Get<TextBox>(d, "textBox_password").Text = "135790";
                    Editor.Press(d, "button_OK");
                });
                Editor.Click(form, "lCDSettingToolStripMenuItem");
                Assert.Equal(new[] { "Successful!" }, boxes.Texts);
            }
            Assert.Equal("", shown);
            // The panel keeps the flag apart from the digits, one digit per entry, so "135790"
            // becomes 1,3,5,7,9,0.
            Assert.Equal("1", At(State(), "password", "flag").Value);
            Assert.Equal("1,3,5,7,9,0", string.Join(",", At(State(), "password", "digits").Elements().Select(x => x.Value)));

            bool on = false;
            // The second opening shows what the editor reads back from the panel: the typed digits
            // and a checked box. Cancel leaves the panel as it is.
            Editor.Answer<LCDsetting>(d =>
            {
                shown = Editor.Get<TextBox>(d, "textBox_password").Text;
                on = Editor.Get<CheckBox>(d, "checkBox_password").Checked;
                Editor.Press(d, "button_Cancel");
            });
            Editor.Click(form, "lCDSettingToolStripMenuItem");
            Assert.Equal("135790", shown);
            Assert.True(on);
            Editor.Stop(form);
        }

        [Fact]
        public void PortSetsTheIdsThatTheSearchLooksFor()
        {
            StartPanel();
            var form = Editor.Start();
            Assert.Equal("detected", Status(form));
            // With a vendor id that no device link in the folder carries, the search finds
            // nothing.
            SetPort(form, "1234", "0802");
            Assert.Equal("not found", Status(form));
            // Setting the ids back to 04CC/0802 finds the panel again, so new ids take effect
            // without restarting the editor.
            SetPort(form, "04CC", "0802");
            Assert.Equal("detected", Status(form));
            Editor.Stop(form);
        }

        [Fact]
        public void WithoutThePanelASyncAsksToTryAgainAndNoEndsIt()
        {
            var form = Editor.Start();
            int question = 0;
            // question counts the try-again questions. The first is answered yes and every later
            // one no; all other messages are answered with OK.
            using (var boxes = new Boxes(text => text.EndsWith("Try again?") ? (question++ == 0 ? "button_yes" : "button_no") : "button_ok"))
            {
                Editor.Click(form, "同步ToolStripMenuItem");
                // Yes leads to a second try and a second question. No ends the sync with the
                // connection error and then the sync's failure message.
                Assert.Equal(new[] { "No connection to DALI LCD,Try again?", "No connection to DALI LCD,Try again?",
                    "No connection to DALI LCD, please try again.(Error code: 56)", "Failure!(Error code: 28)" }, boxes.Texts);
            }
            Assert.Equal("not found", Status(form));
            Editor.Stop(form);
        }

        [Fact]
        public void ThePanelGoingAndComingIsSeenWithoutACommand()
        {
            StartPanel();
            var form = Editor.Start();
            Assert.Equal("detected", Status(form));
            StopDevice();
            // Pumps messages for two seconds so the editor can notice on its own that the device
            // is gone, with no command run.
            Editor.Pump(2000);
            Assert.Equal("not found", Status(form));
            // Every box is answered no, so the single try-again question ends the sync at once.
            using (var boxes = new Boxes(text => "button_no"))
            {
                Editor.Click(form, "同步ToolStripMenuItem");
                Assert.Equal(new[] { "No connection to DALI LCD,Try again?", "No connection to DALI LCD, please try again.(Error code: 56)",
                    "Failure!(Error code: 28)" }, boxes.Texts);
            }
            StartPanel();
            Editor.Pump(2000);
            Assert.Equal("detected", Status(form));
            Editor.Stop(form);
        }

        [Fact]
        public void SynchronizationButtonOverAButtonEnabledOnThePanelDisablesItOnYes()
        {
            // The panel holds button 1 (edit numbers 4/5) enabled at (69,66); the editor places
            // its button 0 (2/3) there.
            WriteState(new Dictionary<int, byte[]> { { 4, Solid(65, 62, 0xF800) } }, new Dictionary<int, int> { { 4, 1 } });
            StartPanel();
            var form = Editor.Start();
            // Dropped at (69, 66), the editor's button 0 (edit numbers 2/3) covers button 1, which
            // is enabled on the panel.
            Panel b = PlaceButton(form, new Point(69, 66), 1);
            // Try-again questions get no and every other question yes, so the overlap question is
            // accepted.
            using (var boxes = new Boxes(text => text.EndsWith("Try again?") ? "button_no" : "button_yes"))
            {
                Editor.Menu(form, "contextMenuStrip_LCD_按键", b, "同步至LCDToolStripMenuItem");
                Assert.Equal(new[] { "An item on the LCD overlaps this one. Disable that item and continue?", "Successful" }, boxes.Texts);
            }
            XElement st = State();
            // Yes disabled the covered edit number 4 and enabled 2. Slot 3, the second of the new
            // button's pair, takes its box.
            Assert.Equal("2", At(st, "buttons", "4", "enabled").Value);
            Assert.Equal("1", At(st, "buttons", "2", "enabled").Value);
            Assert.Equal(new[] { 69, 66, 65, 62 }, Box(At(st, "slots", "3")));
            Editor.Stop(form);
        }

        // ---------------------------------------------------------------- the frame rules

        [Fact]
        public void SendFramesTheRequestAndTakesThePayloadOfAReplySplitOverReports()
        {
            // 100 payload bytes: a 108-byte reply in two reports, the second starting with a 0.
            byte[] payload = Enumerable.Range(0, 100).Select(i => (byte)(i == 59 ? 0 : i + 1)).ToArray();
            // Frame(0x03, payload) is 2 + 3 + 100 + 3 = 108 bytes, which the fake sends as two
            // 64-byte reports. The first report holds the header, command, two length bytes and
            // payload indexes 0 to 58, so index 59, set to 0, opens the second report. The
            // checksum is 3 + 0 + 108 + (5050 - 60) = 5101 = 0x13ED.
            StartFake(Frame(0x03, payload));
            var form = Editor.Start();
            Form1.value v;
            // Any message that comes is answered no, so the call cannot wait on a question.
            using (var boxes = new Boxes(text => "button_no"))
                v = (Form1.value)Editor.Call(form, "Send", Form1.cmd.seteditnum, new byte[] { 2 }, (byte)3);
            Assert.Equal(Form1.chenggong, v.restate);
            Assert.Equal(payload, v.revalue);
            // Header, command, length 9, payload, checksum 02+00+09+02 = 0x0D, tail.
            Assert.Equal(new[] { "56ab02000902000dcf" }, File.ReadAllLines(Path.Combine(dir, "requests")));
            Editor.Stop(form);
        }

        [Theory]
        [InlineData("56ab0300090100 0e cf", "checksum")]
        [InlineData("56ab0500090100 0f cf", "command is not the request's + 1")]
        [InlineData("56ab0300090100 0d 00", "tail")]
        public void AReplyThatFailsItsCheckIsTriedAgainThenAsked(string reply, string fault)
        {
            // Spaces only set off the checksum in the inline data; they are removed before the hex
            // is read two characters at a time.
            reply = reply.Replace(" ", "");
            // Each reply has the header, command 03 or 05, length 0009 and payload 01, so the
            // right checksum is 03 + 00 + 09 + 01 = 0x0D. The 0e case fails the sum. Command 05
            // with 0f passes the sum but is not the request's 02 + 1. The 0d case with tail 00
            // fails only the tail.
            StartFake(Enumerable.Range(0, reply.Length / 2).Select(i => Convert.ToByte(reply.Substring(2 * i, 2), 16)).ToArray());
            var form = Editor.Start();
            Form1.value v;
            using (var boxes = new Boxes(text => "button_no"))
            {
                v = (Form1.value)Editor.Call(form, "Send", Form1.cmd.seteditnum, new byte[] { 1 }, (byte)3);
                // Once the tries run out, the one try-again question is answered no, so Send gives
                // back the failure text and no payload.
                Assert.Equal(new[] { "Failure to receive,Try again?" }, boxes.Texts);
            }
            Assert.Equal("Failure to receive", v.restate);
            Assert.Null(v.revalue);
            Assert.True(File.ReadAllLines(Path.Combine(dir, "requests")).Length == 4, fault);  // TryTimes 3: 1 + 3 tries
            Editor.Stop(form);
        }

        // ---------------------------------------------------------------- helpers

        static string Status(Form1 form)
        {
            // The tests compare this status strip label's text with "detected" and "not found".
            return Editor.Get<ToolStripItem>(form, "toolStripStatusLabel_连接状态").Text;
        }

        /// <summary>The 15-byte command the tests give the button with this TabIndex.</summary>
        static byte[] Command(int tabIndex)
        {
            // Bytes 1 to 15, shifted by 16 for each TabIndex: TabIndex 0 gives 1..15 and TabIndex
            // 1 gives 17..31. Each button's command is distinct, so its hex can be matched in the
            // panel state.
            return Enumerable.Range(1, 15).Select(i => (byte)(i + 16 * tabIndex)).ToArray();
        }

        static string Hex(byte[] bytes)
        {
            // Two lowercase hex digits per byte with no separator, the form the panel state and
            // the requests file use.
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Drags the first button template onto the LCD at point (the drop snaps it to the grid)
        /// the way the mouse does, and gives it its command the way the Command dialog stores it.
        /// </summary>
        static Panel PlaceButton(Form1 form, Point point, int number)
        {
            // Drops the first template of panel_按键 on panel_LCD. The new control is then found by
            // name, so number has to be the number the editor gives the next button (1 for the
            // first one placed).
            Editor.Drop(form, Editor.Get<Panel>(form, "panel_按键").Controls[0], point);
            Panel button = (Panel)Editor.Get<Panel>(form, "panel_LCD").Controls["lcdbutton" + number];
            var stored = contorl.readlcdbutton(button.Name);
            // The command is stored through contorl so the sync reads it like one set in the
            // Command dialog. It depends on the TabIndex the drop assigned.
            stored.com = Command(button.TabIndex);
            contorl.writelcdbutton(stored);
            return button;
        }

        static void SetPort(Form1 form, string vendor, string product)
        {
            Editor.Answer<PortSetting>(d =>
            {
                Editor.Get<TextBox>(d, "textBox_vendor").Text = vendor;
                Editor.Get<TextBox>(d, "textBox_product").Text = product;
                Editor.Press(d, "button_OK");
            });
            // The PortSetting handler is set before the click because the dialog opens during the
            // click.
            Editor.Click(form, "发送接口ToolStripMenuItem");
        }

        static string Script(string name)
        {
            // Walks up from the test binaries' folder until a folder holds stubs/panel/panel.py.
            // TrimEnd drops a closing slash; without it, GetDirectoryName would give back the same
            // folder and the loop would not move up.
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "stubs", "panel", "panel.py")))
                d = Path.GetDirectoryName(d.TrimEnd('/'));
            return Path.Combine(d, "stubs", "panel", name);
        }

        /// <summary>Starts the panel stand-in in this test's device folder.</summary>
        void StartPanel()
        {
            // Both paths are quoted so that a folder with spaces reaches the script as one
            // argument.
            StartDevice("\"" + Script("panel.py") + "\" --dir \"" + dir + "\"");
        }

        /// <summary>
        /// Starts a tiny fake device in this test's device folder: it answers every request frame
        /// with reply (in 65-byte reports) and appends each request, in hex, to the file requests.
        /// </summary>
        void StartFake(byte[] reply)
        {
            // The script opens a pseudo-terminal, sets it raw and links its device end into the
            // folder under a hid# name. It reads 65-byte reports and drops each one's first byte.
            // Once the bytes gathered reach the length held in bytes 3 and 4, it logs that many
            // bytes as one request (00 09 logs 9 bytes) and writes the whole reply back in 64-byte
            // pieces, each behind a 0 byte and padded with zeros.
            const string fake = @"
import os, sys, tty
d, reply = sys.argv[1], bytes.fromhex(sys.argv[2])
m, s = os.openpty(); tty.setraw(s)
os.symlink(os.ttyname(s), d + '/hid#vid_04cc&pid_0802#fake')
buf = frame = b''
while True:
    buf += os.read(m, 4096)
    while len(buf) >= 65:
        frame, buf = frame + buf[1:65], buf[65:]
        if len(frame) >= frame[3] * 256 + frame[4]:
            open(d + '/requests', 'a').write(frame[:frame[3] * 256 + frame[4]].hex() + '\n')
            frame = b''
            for i in range(0, len(reply), 64):
                os.write(m, b'\0' + reply[i:i + 64].ljust(64, b'\0'))
";
            // Written into this test's own folder, so Dispose removes it together with the folder.
            File.WriteAllText(Path.Combine(dir, "fake.py"), fake);
            // The reply travels as a single hex argument, which the script turns back into bytes
            // with bytes.fromhex.
            StartDevice("\"" + Path.Combine(dir, "fake.py") + "\" \"" + dir + "\" " + Hex(reply));
        }

        void StartDevice(string arguments)
        {
            // Standard error is redirected and read into an empty handler, so the script never
            // stalls on a full pipe and its output stays out of the test log.
            device = new Process { StartInfo = new ProcessStartInfo("python3", arguments) { UseShellExecute = false, RedirectStandardError = true } };
            device.ErrorDataReceived += (s, e) => { };
            device.Start();
            device.BeginErrorReadLine();
            // Waits up to ten seconds, in 20 ms steps, for a hid# entry to appear in the folder.
            // After ten seconds it goes on even without one.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!Directory.GetFileSystemEntries(dir, "hid#*").Any() && DateTime.Now < end)
                System.Threading.Thread.Sleep(20);
        }

        void StopDevice()
        {
            if (device == null) return;
            // Kill, then wait, so the process has ended before its links are removed.
            device.Kill();
            device.WaitForExit();
            device.Dispose();
            device = null;
            // Any hid# links still there are deleted. The next search then finds no device, and
            // the next StartDevice does not stop waiting at once on an old entry.
            foreach (string link in Directory.GetFileSystemEntries(dir, "hid#*"))
                File.Delete(link);
        }

        /// <summary>A reply frame: header, cmd, length, payload, checksum, tail.</summary>
        static byte[] Frame(byte cmd, byte[] payload)
        {
            // n is the whole frame length as the length field counts it: the payload plus 2
            // header, 1 command, 2 length, 2 checksum and 1 tail bytes, which is payload + 8.
            int n = payload.Length + 8;
            byte[] body = new byte[] { cmd, (byte)(n >> 8), (byte)n }.Concat(payload).ToArray();
            // The checksum adds the command, length and payload bytes but not the header or tail,
            // keeps 16 bits and is written high byte first.
            int sum = body.Sum(b => b) & 0xFFFF;
            return new byte[] { 0x56, 0xAB }.Concat(body).Concat(new byte[] { (byte)(sum >> 8), (byte)sum, 0xCF }).ToArray();
        }

        /// <summary>What the stand-in holds (panel-state.json), as XML.</summary>
        XElement State()
        {
            byte[] json = File.ReadAllBytes(Path.Combine(dir, "panel-state.json"));
            // JsonReaderWriterFactory maps the JSON to XML: object keys become element names, and
            // keys that are not valid XML names, such as numbers, become item elements holding the
            // key in an item attribute. Quotas.Max lets the large base64 images through.
            using (var reader = JsonReaderWriterFactory.CreateJsonReader(json, XmlDictionaryReaderQuotas.Max))
                return XElement.Load(reader);
        }

        /// <summary>Follows JSON keys (also keys that are numbers).</summary>
        static XElement At(XElement e, params string[] keys)
        {
            foreach (string key in keys)
                e = e.Elements().First(x => ((string)x.Attribute("item") ?? x.Name.LocalName) == key);
            return e;
        }

        static int[] Box(XElement e)
        {
            // Reads a slot's x, y, w and h in that order, to match a control's Left, Top, Width
            // and Height.
            return new[] { "x", "y", "w", "h" }.Select(k => int.Parse(e.Element(k).Value)).ToArray();
        }

        static byte[] Image(XElement slot)
        {
            return Convert.FromBase64String(slot.Element("image").Value);
        }

        /// <summary>RGB565 image data of one colour.</summary>
        static byte[] Solid(int w, int h, int rgb565)
        {
            // Two bytes a pixel, high byte first, so 0xF800 gives F8 00 repeated w * h times.
            return Enumerable.Range(0, w * h * 2).Select(i => (byte)(i % 2 == 0 ? rgb565 >> 8 : rgb565)).ToArray();
        }

        /// <summary>A colour as the editor turns RGB565 into one (byte565toimage).</summary>
        static Color Rgb(int v)
        {
            // Scales five bits of red, six of green and five of blue to 0..255 with integer
            // division; 0xF800 gives (255, 0, 0).
            return Color.FromArgb(255, (v >> 11) * 255 / 31, ((v >> 5) & 63) * 255 / 63, (v & 31) * 255 / 31);
        }

        /// <summary>
        /// Writes the state the stand-in starts from: images by edit number (slot 0 gets the size
        /// of the given background, else the whole screen; buttons 65x62 at their grid place),
        /// enable flags by edit number.
        /// </summary>
        void WriteState(Dictionary<int, byte[]> images, Dictionary<int, int> enabled)
        {
            var slots = new List<string>();
            // When no background is given, slot 0 still gets a full-screen box with an empty
            // image, so the state holds a slot 0 in both cases.
            if (!images.ContainsKey(0))
                slots.Add("\"0\": {\"x\": 0, \"y\": 0, \"w\": 272, \"h\": 480, \"quantity\": 0, \"baglen\": 1024, \"image\": \"\"}");
            foreach (var pair in images)
            {
                // Slot 0 takes the 34x60 background the tests give; every other slot takes a 65x62
                // button.
                int w = pair.Key == 0 ? 34 : 65, h = pair.Key == 0 ? 60 : 62;
                // Edit number n belongs to button k = n/2 - 1, placed at (69k, 66k): 4 gives k = 1
                // at (69, 66), and 2 gives k = 0 at (0, 0).
                int k = pair.Key / 2 - 1, x = pair.Key == 0 ? 0 : 69 * k, y = pair.Key == 0 ? 0 : 66 * k;
                // quantity holds the image's byte count, and the image goes in as base64, the form
                // State and Image read back.
                slots.Add(string.Format("\"{0}\": {{\"x\": {1}, \"y\": {2}, \"w\": {3}, \"h\": {4}, \"quantity\": {5}, \"baglen\": 1024, \"image\": \"{6}\"}}",
                    pair.Key, x, y, w, h, pair.Value.Length, Convert.ToBase64String(pair.Value)));
            }
            // Each entry carries the command the tests give button n/2 - 1, so edit number 4 gets
            // Command(1).
            var buttons = enabled.Select(p => string.Format("\"{0}\": {{\"enabled\": {1}, \"command\": \"{2}\"}}", p.Key, p.Value, Hex(Command(p.Key / 2 - 1))));
            // The JSON is written by hand. The clock starts empty and the password starts off with
            // six zero digits, which the sync and password tests check against.
            File.WriteAllText(Path.Combine(dir, "panel-state.json"), "{\"cur\": 0, \"slots\": {" + string.Join(", ", slots) + "}, \"buttons\": {"
                + string.Join(", ", buttons) + "}, \"clock\": {}, \"password\": {\"flag\": 0, \"digits\": [0, 0, 0, 0, 0, 0]}}");
        }
    }
}
