/*
 * Handles the "new project" command. It first offers to save unsaved work. It then resets the LCD
 * design to an empty state: it removes every numbered LCD button and its temporary folder,
 * restores the time display to the default images from datapath\time1 and composites its preview
 * over the background, and replaces the background with plain white. The contorl object holds the
 * stored button, time and background records and is kept in step with the panel's controls and
 * list_LCD_time. The file also opens the about form and disposes designer components.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using LCDpingbianji;

namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The save prompt appears only when needsavexml is set. If the opened XML file still
        /// exists, Yes saves it in place. Otherwise Yes saves to a new file, and that prompt
        /// appears only when panel_LCD holds more than one control. Cancel at either prompt aborts
        /// the whole reset, and No continues without saving.
        /// </summary>
        private void newToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            string txtMessage = "";
            var title = "";
            if (needsavexml)
            {
                if (File.Exists(openedxml))
                {
                    // Languages 1 and 2 share one prompt here, while 0 and any unknown value fall
                    // back to English.
                    switch (cureentlanguage)
                    {
                        case 1:
                            {
                                txtMessage = "是否保存修改？";
                                title = "提示";
                                break;
                            }
                        case 2:
                            {
                                txtMessage = "是否保存修改？";
                                title = "提示";
                                break;
                            }
                        case 0:
                            {
                                txtMessage = "Save the changes?";
                                title = "Message";
                                break;
                            }
                        default:
                            {
                                txtMessage = "Save the changes?";
                                title = "Message";
                                break;
                            }
                    }

                    // The box is disposed as soon as ShowDialog returns, so only the captured
                    // result is used afterwards.
                    var mb = new selfmessagebox(txtMessage, title, selfmessagebox.mesbuttontype.YesNoCancel);
                    var dialogResult = mb.ShowDialog();
                    mb.Dispose();

                    if (DialogResult.Yes == dialogResult)
                    {
                        保存ToolStripMenuItem_Click(new object(), new EventArgs());
                    }
                    else if (DialogResult.Cancel == dialogResult)
                    {
                        return;
                    }
                }

                else if (panel_LCD.Controls.Count > 1)
                {

                    // Unlike the first prompt, language 2 gets its own wording here.
                    switch (cureentlanguage)
                    {
                        case 1:
                            {
                                txtMessage = "是否保存当前方案？";
                                title = "提示";
                                break;
                            }
                        case 2:
                            {
                                txtMessage = "是否保存當前方案？";
                                title = "提示";
                                break;
                            }
                        case 0:
                            {
                                txtMessage = "Save the project?";
                                title = "Message";
                                break;
                            }
                        default:
                            {
                                txtMessage = "Save the project?";
                                title = "Message";
                                break;
                            }
                    }

                    var mb = new selfmessagebox(txtMessage, title, selfmessagebox.mesbuttontype.YesNoCancel);
                    var dialogResult = mb.ShowDialog();
                    mb.Dispose();

                    if (DialogResult.Yes == dialogResult)
                    {
                        // There is no existing file to write back to, so the project is saved as a
                        // new file.
                        saveasxml();
                    }
                    else if (DialogResult.Cancel == dialogResult)
                    {
                        return;
                    }
                }
            }
            // The count is read before the stored buttons are deleted so the loop still knows how
            // many to tear down; for example, a count of 3 removes lcdbuttonname followed by 1, 2
            // and 3.
            var count = contorl.countlcdbutton();
            contorl.deletealllcdbutton();
           
            for (var i = 1; i <= count; ++i)
            {
                // The control must still be in the panel while its TabIndex frees its slot in
                // arrbuttonindex, so this runs before the removal.
                arrbuttonindex[panel_LCD.Controls[lcdbuttonname + i.ToString()].TabIndex] = false;
                panel_LCD.Controls.Remove(panel_LCD.Controls[lcdbuttonname + i.ToString()]);
                if (Directory.Exists(tempsavefloder + "\\lcdbutton" + i.ToString()))
                    Directory.Delete(tempsavefloder + "\\lcdbutton" + i.ToString(), true);
            }
            var tempviod = lcdtime1;
            var tempname = lcdtime1.Name;
            // The time record is taken out of list_LCD_time while it is edited, then rewritten
            // through contorl and added back.
            var temp = contorl.readlcdtime(tempname);
            list_LCD_time.Remove(temp);
            temp.backcolor = backcolor;
            temp.backcolorpath = "";
            temp.backcolorindex = -1;
            // Deleting and recreating the folder empties it before the default images are copied
            // in.
            if (Directory.Exists(tempsavefloder + "\\" + temp.name))
            {
                Directory.Delete(tempsavefloder + "\\" + temp.name, true);
            }
            Directory.CreateDirectory(tempsavefloder + "\\" + temp.name);
            var files = Directory.GetFiles(datapath + "\\time1", "*.*", SearchOption.TopDirectoryOnly);
            for (var i = 0; i < files.Count(); i++)
            {
                var file = files[i];
                // The destination keeps only the last name segment after splitting on either
                // slash, so datapath\time1\a.png becomes the time folder's a.png, overwriting any
                // existing file.
                File.Copy(file, tempsavefloder + "\\" + temp.name + "\\" + files[i].Split('\\', '/')[files[i].Split('\\', '/').Count() - 1], true);
            }
            temp.folder_path = "\\" + temp.name;
            // image_path is relative to the time folder and is appended to it when the image is
            // opened below.
            temp.image_path = pictimegroup(temp.size, tempsavefloder + "\\" + temp.name, false, false);
            contorl.deletelcdtime(tempname);
            contorl.writelcdtime(temp);
            list_LCD_time.Add(temp);
            // The image is copied into a new Bitmap so that the stream and the first bitmap can be
            // released without affecting the copy.
            var srup = new FileStream(tempsavefloder + "\\" + temp.name + temp.image_path, FileMode.Open);
            var bsfile = new Bitmap(srup);
            var bsup = new Bitmap(bsfile);
            bsfile.Dispose();
            srup.Close();
            // Cuts out the part of the background under the time display, at the display's size
            // and location, so the preview matches what lies behind it.
            var brbac = GetPart(brackgroudimage, 0, 0, temp.size.Width, temp.size.Height, temp.location.X, temp.location.Y);
            bsup = new Bitmap(bsup, temp.size);
            // A backcolor that is not fully transparent is laid under the image first, and the cut
            // background goes under both.
            if (backcolor.A != 0)
            {
                var bcourent = new Bitmap(temp.size.Width, temp.size.Height);
                var graph = Graphics.FromImage(bcourent);
                graph.Clear(backcolor);
                bsup = hechengtupian(bcourent, bsup, temp.size, temp.size, new Point(0, 0));
                graph.Dispose();
                bcourent.Dispose();
            }
            bsup = hechengtupian(brbac, bsup, temp.size, temp.size, new Point(0, 0));
            brbac.Dispose();
            tempviod.BackgroundImage = bsup;
            // The panel receives its own copy of the new white background, so brackgroudimage
            // stays separate for later cuts.
            contorl.deletelcdback();
            BackgroundImagepath = "";
            brackgroudimage = new Bitmap(panel_LCD.Size.Width, panel_LCD.Size.Height);
            var gra = Graphics.FromImage(brackgroudimage);
            gra.Clear(Color.FromArgb(255, 255, 255, 255));
            gra.Dispose();
            panel_LCD.BackgroundImage = new Bitmap(brackgroudimage, brackgroudimage.Size);
            bordercolorchange(bordercolor);
            list_LCD_time.Clear();
            refreshlcdtime();
            // Removes any remaining control named lcdbuttonname plus an integer. The name check
            // rejects suffixes that parse but do not rebuild the same name, such as "02". The
            // decrement keeps i on the control that slid into the removed slot.
            for (var i = 0; i < panel_LCD.Controls.Count; i++)
                if (int.TryParse(panel_LCD.Controls[i].Name.Replace(lcdbuttonname,""), out var result))
                    if (panel_LCD.Controls[i].Name == lcdbuttonname+result)
                {
                    panel_LCD.Controls.Remove(panel_LCD.Controls[panel_LCD.Controls[i].Name]);
                        i--;
                }
            refreshlcdbutton();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The about form opens modelessly and is not disposed here.
            Form f = new about();
            f.Show();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Designer components are released only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
