/*
 * Checks the editor's start-up against its data folder under /CalriNia: a first start must seed
 * the config, the templates and a marker file, a later start must read the same state back, and a
 * chosen language must last across a restart. Each test begins with Editor.Fresh and closes every
 * form from Editor.Start with Editor.Stop before starting another.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LCDpingbianji.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartSeedsTheDataAndASecondStartReadsItBack()
        {
            Editor.Fresh();
            // Two passes with identical assertions: the first start seeds the data, and the second
            // must show the same panels from what was written.
            for (int start = 0; start < 2; start++)
            {
                var form = Editor.Start();
                Assert.True(File.Exists("/CalriNia/app1.exe.config"));
                // 3 shipped button images and the generated blank button2 template; 2 clock templates.
                Assert.Equal(3, Editor.Get<Control>(form, "panel_按键").Controls.Count);
                Assert.Equal(1, Editor.Get<Control>(form, "panel_按键2").Controls.Count);
                Assert.Equal(2, Editor.Get<Control>(form, "panel_时间").Controls.Count);
                Panel lcd = Editor.Get<Panel>(form, "panel_LCD");
                // The LCD canvas is 272 by 480, and the clock control spans its full width at 84
                // high.
                Assert.Equal(new Size(272, 480), lcd.Size);
                Assert.NotNull(lcd.BackgroundImage);
                Assert.Equal(new Size(272, 84), lcd.Controls["lcdtime1"].Size);
                Assert.NotNull(lcd.Controls["lcdtime1"].BackgroundImage);
                Assert.Equal("not found", Editor.Get<ToolStripItem>(form, "toolStripStatusLabel_连接状态").Text);
                Editor.Stop(form);
            }

            // An empty marker file, as an interrupted write leaves it, seeds the data again.
            File.WriteAllText("/CalriNia/data.txt", "");
            // One start and stop suffices; the marker must then hold non-blank text again.
            Editor.Stop(Editor.Start());
            Assert.NotEmpty(File.ReadAllText("/CalriNia/data.txt").Trim());
        }

        [Fact]
        public void LanguageChangesTheCaptionsAndIsKeptForTheNextStart()
        {
            Editor.Fresh();
            var form = Editor.Start();
            Editor.Click(form, "Simplified_ChineseToolStripMenuItem");
            Assert.Equal("项目", Editor.Get<ToolStripItem>(form, "文件ToolStripMenuItem").Text);
            Assert.Equal("时钟模板", Editor.Get<Control>(form, "button_时间").Text);
            // Traditional Chinese is the last choice before Stop, so it is the one the next start
            // must show.
            Editor.Click(form, "chineseTraditionalToolStripMenuItem");
            Assert.Equal("項目", Editor.Get<ToolStripItem>(form, "文件ToolStripMenuItem").Text);
            Editor.Stop(form);

            form = Editor.Start();
            Assert.Equal("項目", Editor.Get<ToolStripItem>(form, "文件ToolStripMenuItem").Text);
            // English is checked after a restart, so each of the three languages is applied at
            // least once.
            Editor.Click(form, "englishToolStripMenuItem");
            Assert.Equal("Project", Editor.Get<ToolStripItem>(form, "文件ToolStripMenuItem").Text);
            Assert.Equal("Clock Modules", Editor.Get<Control>(form, "button_时间").Text);
            Editor.Stop(form);
        }
    }
}
