/*
 * Handles selecting and editing panels in the editor, draws text onto key images, sets up the key
 * context menu, edits time records and LCD time backgrounds, and converts images to and from
 * two-byte pixels. A left or middle click in resize mode selects a panel, rewires its size and
 * location handlers, and copies its size, position, text, command indexes and two icons into the
 * edit controls. Both lcdtexttoback overloads return a new bitmap with text drawn over a scaled
 * background; the second also fits the font height and reports where a label line may go. The
 * delete handlers read folder paths before removing records, list entries and panels. The 565
 * converters pack and unpack pixels, and the two Send wrappers turn a device reply into true or a
 * shown error message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;

namespace CalriNia
{
    public partial class Form1 : Form
    {
        #region 选中panel
        /// <summary>
        /// Mouse handler that makes a panel the current selection and fills the edit fields from
        /// it. The selectpaneling flag stops a second call while one is running. It is cleared only
        /// at the very end, so the body must finish for later clicks to work.
        /// </summary>
        private void selectpanel(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) { return; }
            // Nothing happens unless resize mode (changesizeenable) is on.
            if (!changesizeenable) { return; }

            if (!selectpaneling)
            {
                selectpaneling = true;
            }
            else
            {
                return;
            }

            // CANCEL_SELECT is called before select_panel_name is replaced below.
            CANCEL_SELECT(sender, e); 
            
            // Each handler is removed before it is added. Removing a delegate that is not
            // subscribed does nothing, so each pair leaves exactly one subscription however often
            // the panel is selected. A repeat click therefore does not make a size or location
            // change fire the handlers twice.
            select_panel_name = ((Panel)sender).Name;

            ((Panel)sender).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
            ((Panel)sender).SizeChanged -= new EventHandler(lcdbuttonsizechange);
            ((Panel)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange);
            ((Panel)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
            ((Panel)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange2);

            ((Panel)sender).BorderStyle = BorderStyle.Fixed3D;

            ((Panel)sender).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
            ((Panel)sender).SizeChanged += new EventHandler(lcdbuttonsizechange);
            ((Panel)sender).LocationChanged += new EventHandler(lcdbuttonsizechange);
            ((Panel)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
            ((Panel)sender).LocationChanged += new EventHandler(lcdbuttonsizechange2);

            // The four text boxes show the size and position as plain integers; a 120x40 panel at
            // (10, 200) gives "40", "120", "10" and "200".
            textBox_lcdbutton_h.Text = ((Panel)sender).Height.ToString();
            textBox_lcdbutton_w.Text = ((Panel)sender).Width.ToString();
            textBox_lcdbutton_x.Text = ((Panel)sender).Location.X.ToString();
            textBox_lcdbutton_y.Text = ((Panel)sender).Location.Y.ToString();
            // Strips both prefixes to get the leftover suffix, then removes that suffix from the
            // full name; the test passes when what remains is lcdbuttonname. With prefix P and
            // name P7, the suffix is "7" and removing it leaves P, so the stored button data is
            // loaded. A name built on lcdtimename leaves that prefix instead and skips the block.
            if ((select_panel_name.Replace(select_panel_name.Replace(lcdbuttonname, "").Replace(lcdtimename, ""), "")) == lcdbuttonname)
            {
                Form1.struct_LCD_button data = contorl.readlcdbutton(select_panel_name);
                textBox_lcdbutton_text.Text = data.text;
                textBox_lcdbutton_label2.Text = data.label2;

                // Command bytes are used only when the array has exactly TextPixsmall_largeicon
                // entries; otherwise both command boxes are set to -1, which shows no selection.
                if (data.com != null && data.com.Count() == TextPixsmall_largeicon)
                {
                    // Byte 5 picks command A and byte TextPixsmall_smallicon picks command B. Each
                    // byte is used as a combo index only when it does not exceed
                    // TextPixbig_smallicon; otherwise that box shows no selection.
                    byte t1 = data.com[5];
                    byte t2 = data.com[TextPixsmall_smallicon];
                    if (t1 <= TextPixbig_smallicon && t1 >= 0)
                    {
                        comboBox_lcdbutton_指令A.SelectedIndex = t1;
                    }
                    else
                    {
                        comboBox_lcdbutton_指令A.SelectedIndex = -1;
                    }
                    if (t2 <= TextPixbig_smallicon && t2 >= 0)
                    {
                        comboBox_lcdbutton_指令B.SelectedIndex = t2;
                    }
                    else
                    {
                        comboBox_lcdbutton_指令B.SelectedIndex = -1;
                    }
                }
                else
                {
                    comboBox_lcdbutton_指令A.SelectedIndex = -1;
                    comboBox_lcdbutton_指令B.SelectedIndex = -1;
                }

                // The icon path is tempsavefloder, a backslash, the button name and tubiaopath
                // joined. When no file exists, the enter panel's background is set to null.
                if (File.Exists(tempsavefloder + "\\" + data.name + data.tubiaopath))
                {
                    FileStream fs_icon;
                    Image image_icon;
                    fs_icon = new FileStream(tempsavefloder + "\\" + data.name + data.tubiaopath, FileMode.Open);
                    image_icon = Image.FromStream(fs_icon);
                    fs_icon.Close();
                    // Compares aspect ratios. When the panel is relatively wider than the icon,
                    // the icon is rescaled to the panel height with its proportions kept; a 200x50
                    // panel and a 100x100 icon give 50x50. Otherwise the icon keeps its own size.
                    if (panel_lcdbutton_enter.Width * 1.0 / panel_lcdbutton_enter.Height > image_icon.Width * 1.0 / image_icon.Height)
                    {
                        image_icon = new Bitmap(image_icon, new Size(panel_lcdbutton_enter.Height * image_icon.Width / image_icon.Height, panel_lcdbutton_enter.Height));
                    }
                    // The old background is disposed before the new one is set, which releases its
                    // GDI+ resources.
                    if (panel_lcdbutton_enter.BackgroundImage != null)
                    {
                        panel_lcdbutton_enter.BackgroundImage.Dispose();
                    }
                    panel_lcdbutton_enter.BackgroundImage = image_icon;

                }
                else
                {
                    if (panel_lcdbutton_enter.BackgroundImage != null)
                    {
                        panel_lcdbutton_enter.BackgroundImage = null;
                    }
                }



                // Same steps for the second icon path (tubiaopathsecond) on the out panel.
                if (File.Exists(tempsavefloder + "\\" + data.name + data.tubiaopathsecond))
                {
                    FileStream fs_icon;
                    Image image_icon;
                    fs_icon = new FileStream(tempsavefloder + "\\" + data.name + data.tubiaopathsecond, FileMode.Open);
                    image_icon = Image.FromStream(fs_icon);
                    fs_icon.Close();
                    if (panel_lcdbutton_out.Width * 1.0 / panel_lcdbutton_out.Height > image_icon.Width * 1.0 / image_icon.Height)
                    {
                        image_icon = new Bitmap(image_icon, new Size(panel_lcdbutton_out.Height * image_icon.Width / image_icon.Height, panel_lcdbutton_out.Height));
                    }
                    if (panel_lcdbutton_out.BackgroundImage != null)
                    {
                        panel_lcdbutton_out.BackgroundImage.Dispose();
                    }
                    panel_lcdbutton_out.BackgroundImage = image_icon;

                }
                else
                {
                    if (panel_lcdbutton_out.BackgroundImage != null)
                    {
                        panel_lcdbutton_out.BackgroundImage = null;
                    }
                }
            }
            selectpaneling = false;
        }
        #endregion

        #region PIC转背景+图标

        /// <summary>
        /// Returns a new bitmap made from back scaled to back_size, with text drawn near the bottom
        /// in a pixel-sized copy of thisFont; back itself is not drawn on. Text that fits the width
        /// is centered. Wider text starts at the left edge and runs past the right side.
        /// </summary>
        public static Bitmap lcdtexttoback(string text, int fontpix, Color fontcolor, Bitmap back, Size back_size,int textlocheight)
        {
            Font font = new Font(thisFont.FontFamily, fontpix, thisFont.Style, GraphicsUnit.Pixel);
            Bitmap bitmap;
            bitmap = new Bitmap(back, back_size);

            Graphics graphics = Graphics.FromImage(bitmap);
            StringFormat strformat = new StringFormat(StringFormatFlags.NoClip);
            Point p;
            // fonttosize gives the measured text size used for both the width test and the bottom
            // placement.
            Size temp = fonttosize(text, (int)font.Size, font);
            if (temp.Width <= back_size.Width)
            {
                // With Center alignment the X value is the middle of the text. A 100x40 back with
                // 60x12 text gives (50, 28), so the text ends at the bottom edge.
                p = new Point((int)Math.Ceiling(back_size.Width / 2.0), back_size.Height - temp.Height);
                strformat.LineAlignment = StringAlignment.Near;
                strformat.Alignment = StringAlignment.Center;
            }
            else
            {
                p = new Point(0, back_size.Height - temp.Height);
                strformat.LineAlignment = StringAlignment.Near;
                strformat.Alignment = StringAlignment.Near;
            }
            // Only Y is replaced. Zero keeps the bottom-aligned position, so a text top of exactly
            // 0 cannot be requested.
            if (textlocheight != 0)
                p = new Point(p.X, textlocheight);
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            graphics.DrawString(text, font, new SolidBrush(fontcolor), new Point(p.X, p.Y), strformat);

            graphics.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Overload that picks the font size itself. The text height is fitted to back_size.Height
        /// * xishu, and the text is drawn into a piece at its final offset. That piece is merged
        /// back with hechengtupian. labeltextlocheight returns the Y just below the drawn text, or
        /// the full height when the text is taller than the background. icontolabeltextsizeheight
        /// reserves room under the text when it is centered vertically.
        /// </summary>
        public static Bitmap lcdtexttoback(string text, Color fontcolor, Bitmap back, Size back_size,
               float xishu, int icontolabeltextsizeheight,out int labeltextlocheight)
        {

            Bitmap bitmap;
            bitmap = new Bitmap(back, back_size);

            StringFormat strformat = new StringFormat(StringFormatFlags.NoClip);
            strformat.LineAlignment = StringAlignment.Near;
            strformat.Alignment = StringAlignment.Near;

            Size temp;
            int fontsize;
            // This font is used only for measuring; a new font at fontsize is made for each draw
            // below.
            Font font = new Font(thisFont.FontFamily, TextPixsmall_smallicon, FontStyle.Regular, GraphicsUnit.Pixel);
            // The starting size is the target height in pixels; height 50 and xishu 0.4 give 20.
            fontsize = (int)(back_size.Height * xishu);
            temp = fonttosize(text, fontsize, font);
            double xishunum = 1;

            // i limits the shrink loop to TextPixsmall_smallicon passes.
            int i = TextPixsmall_smallicon;

            // Each pass scales fontsize by target over measured height, then measures again. A
            // target of 20 and a measured 24 turn 20 into (int)(0.833 * 20) = 16.
            while (temp.Height > (int)(back_size.Height * xishu))
            {
                // When the limit is reached, the measured size is replaced by the target box
                // (width and height times xishu). The font then falls back to
                // TextPixsmall_smallicon pixels.
                if (i == 0)
                {
                    temp = new Size((int)(back_size.Width * xishu), (int)(back_size.Height * xishu));
                    fontsize = TextPixsmall_smallicon;
                    break;
                }
                i--;

                xishunum = back_size.Height * xishu / temp.Height;
                fontsize = (int)(xishunum * fontsize);
                temp = fonttosize(text, fontsize, font);
            }
            Bitmap bitmap_temp;
            Graphics graphics;

            // Four cases, split by whether the measured text fits the width and the height. Each
            // takes a piece sized to the overlap, draws the text at its top-left, and merges it
            // back at the same offset.
            if ((back_size.Width >= temp.Width) && (back_size.Height >= temp.Height))
            {
                // The vertical offset is half of the free height, with icontolabeltextsizeheight
                // taken off first when room remains. Height 50, text 20 and reserve 10 give
                // (50-20-10)/2 = 10. A reserve of 40 would go negative, so (50-20)/2 = 15 is used.
                // The horizontal offset centers the text the same way.
                bitmap_temp = GetPart(bitmap, 0, 0, temp.Width, temp.Height, (back_size.Width - temp.Width) / 2, ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2);
                graphics = Graphics.FromImage(bitmap_temp);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                font = new Font(thisFont.FontFamily, fontsize, FontStyle.Regular, GraphicsUnit.Pixel);
                // Alpha is forced to 255, so a translucent fontcolor draws opaque.
                graphics.DrawString(text, font, new SolidBrush(Color.FromArgb(255, fontcolor.R, fontcolor.G, fontcolor.B)), new Point(0, 0), strformat);

                // hechengtupian's result replaces bitmap. The piece and its Graphics are disposed
                // after the merge.
                bitmap = hechengtupian(bitmap, bitmap_temp, back_size, bitmap_temp.Size, new Point((back_size.Width - temp.Width) / 2, ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2));
                bitmap_temp.Dispose();
                graphics.Dispose();
                // Both arms give the bottom of the text, the offset plus the text height: 10 + 20
                // = 30 in the example above.
                if (icontolabeltextsizeheight > 0)
                    labeltextlocheight = temp.Height + ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2;
                else
                    labeltextlocheight = temp.Height + ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2;
            }
            else if ((back_size.Width >= temp.Width) && (back_size.Height < temp.Height))
            {
                // Text is taller than the background. The piece spans the full height from Y 0 and
                // is centered only horizontally.
                bitmap_temp = GetPart(bitmap, 0, 0, temp.Width, back_size.Height, (back_size.Width - temp.Width) / 2, 0);
                graphics = Graphics.FromImage(bitmap_temp);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                font = new Font(thisFont.FontFamily, fontsize, FontStyle.Regular, GraphicsUnit.Pixel);
                graphics.DrawString(text, font, new SolidBrush(Color.FromArgb(255, fontcolor.R, fontcolor.G, fontcolor.B)), new Point(0, 0), strformat);

                bitmap = hechengtupian(bitmap, bitmap_temp, back_size, bitmap_temp.Size, new Point((back_size.Width - temp.Width) / 2, 0));
                bitmap_temp.Dispose();
                graphics.Dispose();
                // With no room below the text, the label position is the full background height.
                if (icontolabeltextsizeheight > 0)
                    labeltextlocheight = back_size.Height;
                else
                    labeltextlocheight = back_size.Height;
            }
            else if ((back_size.Width < temp.Width) && back_size.Height >= temp.Height)
            {
                // Text is wider than the background. The piece spans the full width from X 0 and
                // is centered only vertically.
                bitmap_temp = GetPart(bitmap, 0, 0, back_size.Width, temp.Height, 0, ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2);
                graphics = Graphics.FromImage(bitmap_temp);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                font = new Font(thisFont.FontFamily, fontsize, FontStyle.Regular, GraphicsUnit.Pixel);
                graphics.DrawString(text, font, new SolidBrush(Color.FromArgb(255, fontcolor.R, fontcolor.G, fontcolor.B)), new Point(0, 0), strformat);

                bitmap = hechengtupian(bitmap, bitmap_temp, back_size, bitmap_temp.Size, new Point(0, ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2));
                bitmap_temp.Dispose();
                graphics.Dispose();
                if (icontolabeltextsizeheight > 0)
                    labeltextlocheight = temp.Height + ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2;
                else
                    labeltextlocheight = temp.Height + ((back_size.Height - temp.Height - icontolabeltextsizeheight > 0) ? back_size.Height - temp.Height - icontolabeltextsizeheight : back_size.Height - temp.Height) / 2;
            }
            else
            {
                // Text is larger both ways. The piece is the whole background and the text starts
                // at (0, 0).
                bitmap_temp = GetPart(bitmap, 0, 0, back_size.Width, back_size.Height, 0, 0);
                graphics = Graphics.FromImage(bitmap_temp);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                font = new Font(thisFont.FontFamily, fontsize, FontStyle.Regular, GraphicsUnit.Pixel);
                graphics.DrawString(text, font, new SolidBrush(Color.FromArgb(255, fontcolor.R, fontcolor.G, fontcolor.B)), new Point(0, 0), strformat);

                bitmap = hechengtupian(bitmap, bitmap_temp, back_size, bitmap_temp.Size, new Point(0, 0));
                bitmap_temp.Dispose();
                graphics.Dispose();
                if (icontolabeltextsizeheight > 0)
                    labeltextlocheight = back_size.Height;
                else
                    labeltextlocheight = back_size.Height;
            }

            return bitmap;
        }

        #endregion

        /// <summary>
        /// Sets which menu items show for the panel the menu opened on. Outside resize mode, a
        /// panel listed in list_beijingse makes the menu apply to the whole listed group. An
        /// unlisted panel calls CANCEL_SELECT and shows every item. In resize mode every item
        /// shows, and only the background item depends on the panel's own enablebackcolor.
        /// </summary>
        private void contextMenuStrip_LCD_按键_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (!changesizeenable)
            {
                string name;
                name = ((ContextMenuStrip)sender).SourceControl.Name;
                for(int i = 0 ; i < (list_beijingse.Count) ; i ++)
                {
                    // When the source panel is listed, any listed name containing lcdtimename
                    // hides all eight items. Only if the scan reaches the last entry without one
                    // do copy, cut and toolStripMenuItem1 show, while the other five stay hidden.
                    if((string)list_beijingse[i] == name)
                    {
                        for(int j = 0 ; j < (list_beijingse.Count) ; j ++)
                        {
                            if(((string)list_beijingse[j]).Replace(lcdtimename,"") != (string)list_beijingse[j])
                            {
                                复制ToolStripMenuItem.Visible = false;
                                剪切ToolStripMenuItem.Visible = false;
                                toolStripMenuItem1.Visible = false;
                                图标系数ToolStripMenuItem.Visible = false;
                                属性ToolStripMenuItem.Visible = false;
                                指令ToolStripMenuItem1.Visible = false;
                                文本ToolStripMenuItem.Visible = false;
                                同步至LCDToolStripMenuItem.Visible = false;
                                break;
                            }
                            else
                            {
                                if (j == (list_beijingse.Count - 1))
                                {
                                    复制ToolStripMenuItem.Visible = true;
                                    剪切ToolStripMenuItem.Visible = true;
                                    toolStripMenuItem1.Visible = true;
                                    图标系数ToolStripMenuItem.Visible = false;
                                    属性ToolStripMenuItem.Visible = false;
                                    指令ToolStripMenuItem1.Visible = false;
                                    文本ToolStripMenuItem.Visible = false;
                                    同步至LCDToolStripMenuItem.Visible = false;
                                }
                            }
                        }

                        // 按键背景ToolStripMenuItem stays enabled only if every listed entry's stored
                        // enablebackcolor is true; the first false one disables it.
                        按键背景ToolStripMenuItem.Enabled = true;
                        for (int j = 0; j < (list_beijingse.Count); j++)
                        {
                            if (!contorl.readlcdbutton((string)list_beijingse[j]).enablebackcolor)
                            {
                                按键背景ToolStripMenuItem.Enabled = false;
                                break;
                            }
                        }

                        break;
                    }
                    else
                    {
                        // The panel counts as unlisted only when the last entry is checked without
                        // a match. With an empty list neither branch runs, so the items keep their
                        // previous state.
                        if(i == (list_beijingse.Count - 1))
                        {
                            //取消panel选择
                            object sender1 = null;
                            EventArgs e1 = null;
                            // CANCEL_SELECT is called with a null sender and null arguments; then
                            // every item is shown and the background item is enabled.
                            CANCEL_SELECT(sender1, e1);
                            复制ToolStripMenuItem.Visible = true;
                            剪切ToolStripMenuItem.Visible = true;
                            toolStripMenuItem1.Visible = true;
                            图标系数ToolStripMenuItem.Visible = true;
                            属性ToolStripMenuItem.Visible = true;
                            指令ToolStripMenuItem1.Visible = true;
                            文本ToolStripMenuItem.Visible = true;
                            同步至LCDToolStripMenuItem.Visible = true;
                            按键背景ToolStripMenuItem.Enabled = true;
                        }
                    }
                }
            }
            else
            {
                // The menu's source control is cast to Panel and its stored button data is looked
                // up by name.
                Panel panel_temp = (Panel)((ContextMenuStrip)sender).SourceControl;
                if (contorl.readlcdbutton(panel_temp.Name).enablebackcolor)
                {
                    按键背景ToolStripMenuItem.Enabled = true;
                }
                else
                {
                    按键背景ToolStripMenuItem.Enabled = false;
                }

                复制ToolStripMenuItem.Visible = true;
                剪切ToolStripMenuItem.Visible = true;
                toolStripMenuItem1.Visible = true;
                图标系数ToolStripMenuItem.Visible = true;
                属性ToolStripMenuItem.Visible = true;
                指令ToolStripMenuItem1.Visible = true;
                文本ToolStripMenuItem.Visible = true;
                同步至LCDToolStripMenuItem.Visible = true;

            }

        }

        #region 时间编辑事件

        /// <summary>
        /// The name is pictimename plus one more than the number of panels in panel_时间, so three
        /// panels give suffix 4. The record is added only when the select_time dialog returns OK.
        /// </summary>
        private void 添加ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string name = Form1.pictimename + (panel_时间.Controls.Count + 1).ToString();
            LCDpingbianji.select_time selecttime1 = new LCDpingbianji.select_time(name);
            if(selecttime1.ShowDialog() == DialogResult.OK)
            {
                addpictime(name);
            }

        }

        /// <summary>
        /// Removes every time record and its folder, then calls morenshijian and refreshpictime.
        /// The loop expects the records to be named pictimename1 through pictimename plus count.
        /// </summary>
        private void 删除ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            int count = contorl.countpictime();
            string[] folder = new string[count];

            struct_pic_time data;

            // Folder paths are collected before deleteallpictime, because the records are gone
            // afterwards.
            for(int i = 1 ; i <= count ; i ++)
            {
                data = contorl.readpictime(pictimename + i.ToString());
                folder[i-1] = data.folder_path;
            }
            
            
            contorl.deleteallpictime();
            list_pic_time.Clear();
            panel_时间.Controls.Clear();

            // Folders are deleted with their contents, and only if they exist, so a missing one is
            // skipped.
            for(int i = 0 ; i < count ; i ++)
            {
                if(Directory.Exists(folder[i]))
                    Directory.Delete(folder[i],true);
            }
            morenshijian();
            refreshpictime();
        }

        /// <summary>
        /// Deletes the time record behind the panel the menu opened on. The record is read first,
        /// so its folder path is still known after the record, list entry and panel are removed.
        /// </summary>
        private void toolStripMenuItem_删除时间_Click(object sender, EventArgs e)
        {
            // The clicked item's Owner is the ContextMenuStrip, and its SourceControl is the panel
            // the menu was opened on.
            string name = ((Panel)(((ContextMenuStrip)((ToolStripMenuItem)sender).Owner)).SourceControl).Name;
            struct_pic_time temp = contorl.readpictime(name);
            contorl.deletepictime(name);
            deleteonelist(list_pic_time, name);
            deletepanel(panel_时间,name);
            if (Directory.Exists(temp.folder_path))
                Directory.Delete(temp.folder_path, true);
        }

        #endregion

        #region LCD时间背景编辑事件

        /// <summary>
        /// Resets an LCD time panel's background. The record's color fields are reset and its temp
        /// folder is rebuilt from the files in datapath\time1. pictimegroup supplies a new image
        /// path, the stored record is replaced, and the panel gets a newly composed image.
        /// </summary>
        private void 删除toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Panel panel_lcdtimebackground = (Panel)(((ContextMenuStrip)((ToolStripMenuItem)sender).Owner)).SourceControl;
            string name = ((Panel)(((ContextMenuStrip)((ToolStripMenuItem)sender).Owner)).SourceControl).Name;
            Form1.struct_LCD_time LCD_time = contorl.readlcdtime(name);
            // The struct is taken out of list_LCD_time before its fields change. The changed copy
            // is added back only after the record is rewritten.
            list_LCD_time.Remove(LCD_time);

            // The form-level backcolor replaces the panel's own color, and an empty path with
            // index -1 is stored.
            LCD_time.backcolor = backcolor;
            LCD_time.backcolorpath = "";
            LCD_time.backcolorindex = -1;

            // The existing folder is deleted with its contents first, so no old file survives.
            // Then each top-level file of datapath\time1 is copied in, overwriting by name.
            if (Directory.Exists(tempsavefloder + "\\" + LCD_time.name))
            {
                Directory.Delete(tempsavefloder + "\\" + LCD_time.name, true);
            }

            Directory.CreateDirectory(tempsavefloder + "\\" + LCD_time.name);
            string[] filepath = Directory.GetFiles(datapath + "\\time1", "*.*", SearchOption.TopDirectoryOnly);

            for (int i = 0; i < filepath.Count(); i++)
            {
                // The target file name is the last segment of the source path split on either
                // slash; a\b\3.png gives 3.png.
                File.Copy(filepath[i], tempsavefloder + "\\" + LCD_time.name + "\\" + (filepath[i].Split('\\', '/')[filepath[i].Split('\\', '/').Count() - 1]), true);
            }

            // folder_path is stored relative to tempsavefloder and starts with a backslash.
            LCD_time.folder_path = "\\" + LCD_time.name;
            LCD_time.image_path = pictimegroup(LCD_time.size, tempsavefloder + "\\" + LCD_time.name, false, false);

            // Deleting and then writing replaces the stored record under the same name.
            contorl.deletelcdtime(name);
            contorl.writelcdtime(LCD_time);

            list_LCD_time.Add(LCD_time);

            FileStream fs_lcdtime;
            Bitmap image_lcdtime;
            Bitmap image_back;
            Bitmap image_backcolor;
            Graphics graphics;

            fs_lcdtime = new FileStream(tempsavefloder + "\\" + LCD_time.name + LCD_time.image_path, FileMode.Open);
            image_lcdtime = new Bitmap(fs_lcdtime);
            fs_lcdtime.Close();

            // Layers from bottom to top are the part of brackgroudimage under the panel, an
            // optional fill of backcolor, and the time image scaled to the panel size. The fill is
            // skipped when backcolor is fully transparent.
            image_back = GetPart(brackgroudimage, 0, 0, LCD_time.size.Width, LCD_time.size.Height, LCD_time.location.X, LCD_time.location.Y);
            image_lcdtime = new Bitmap(image_lcdtime, LCD_time.size);
            if (backcolor.A != 0)
            {
                image_backcolor = new Bitmap(LCD_time.size.Width, LCD_time.size.Height);
                graphics = Graphics.FromImage(image_backcolor);
                graphics.Clear(backcolor);
                image_lcdtime = hechengtupian(image_backcolor, image_lcdtime, LCD_time.size,LCD_time.size, new Point(0, 0));
                graphics.Dispose();
                image_backcolor.Dispose();
            }

            image_lcdtime = hechengtupian(image_back, image_lcdtime, LCD_time.size, LCD_time.size, new Point(0, 0));
            image_back.Dispose();
            panel_lcdtimebackground.BackgroundImage = image_lcdtime;

        }

        #endregion

        #region 串口传送图片

        /// <summary>
        /// Packs a bitmap into RGB565, two bytes per pixel, row by row with the high byte first, so
        /// a W x H image gives W*H*2 bytes. Each channel is first blended over white by alpha and
        /// then scaled: red and blue by 63/511 (0..255 to 0..31), green by 127/511 (0..255 to
        /// 0..63), truncated.
        /// </summary>
        private byte[] imageto565byte(Bitmap bt)
        {
            byte[] bytearray = new byte[bt.Width * bt.Height * 2];

            for (int h = 0; h < bt.Height; h++)
            {
                for (int w = 0; w < bt.Width; w++)
                {
                    UInt16 bytetemp = 0;
                    // Opaque red 255 gives 255 * 63 / 511 = 31.4, truncated to 31 and shifted to
                    // 0xF800. A fully transparent pixel of any color blends to white and packs to
                    // 0xFFFF.
                    bytetemp += (UInt16)((byte)((255 - (255 - bt.GetPixel(w, h).R) * bt.GetPixel(w, h).A / 255) * (Math.Pow(2, 6) - 1) / (Math.Pow(2, 9) - 1)) << 11);
                    bytetemp += (UInt16)((byte)((255 - (255 - bt.GetPixel(w, h).G) * bt.GetPixel(w, h).A / 255) * (Math.Pow(2, 7) - 1) / (Math.Pow(2, 9) - 1)) << 5);
                    bytetemp += (byte)((255 - (255 - bt.GetPixel(w, h).B) * bt.GetPixel(w, h).A / 255) * (Math.Pow(2, 6) - 1) / (Math.Pow(2, 9) - 1));

                    // The high byte is stored first, so 0xF800 becomes 0xF8 then 0x00.
                    bytearray[(bt.Width * h + w) * 2] = (byte)(bytetemp >> 8);
                    bytearray[(bt.Width * h + w) * 2 + 1] = (byte)(bytetemp);

                    bytetemp = 0;
                }
            }

            return bytearray;
        }

        /// <summary>
        /// Reverses the packing. Bits 15-11 give red, 10-5 green and 4-0 blue, each scaled back to
        /// 0..255, and alpha is always 255. data must hold at least Width*Height*2 bytes in the
        /// same high-byte-first order.
        /// </summary>
        private Bitmap byte565toimage(Size size, byte[] data)
        {
            Bitmap bt = new Bitmap(size.Width, size.Height);

            for (int h = 0; h < bt.Height; h++)
            {
                for (int w = 0; w < bt.Width; w++)
                {
                    int r, g, b;
                    Color c;
                    // A first byte of 0xF8 gives 31 * 255 / 31 = 255 red.
                    r = (data[(bt.Width * h + w) * 2] >> 3) * 255 / ((int)Math.Pow(2, 5) - 1);
                    // Green spans both bytes. The low three bits of the first byte are its top
                    // three bits, and the top three bits of the second byte follow; 0x07 then 0xE0
                    // gives 63, which maps to 255.
                    g = (((data[(bt.Width * h + w) * 2] & 7) << 3) + (data[(bt.Width * h + w) * 2 + 1] >> 5)) * 255 / ((int)Math.Pow(2, 6) - 1);
                    b = (data[(bt.Width * h + w) * 2 + 1] & ((int)Math.Pow(2, 5) - 1)) * 255 / ((int)Math.Pow(2, 5) - 1);
                    c = Color.FromArgb(255, r, g, b);
                    bt.SetPixel(w, h, c);
                }
            }

            return bt;
        }

        /// <summary>
        /// Sends getstate with an empty payload and TryTimes. A successful reply whose first value
        /// is 1 returns true. A value of 2 reports busy, any other value a receive error, and a
        /// failed send shows the restate text. Each failure shows a modal message in the language
        /// set by cureentlanguage (1, 2, or else English), disposes it and returns false.
        /// </summary>
        private bool usbgetstate()
        {
            LCDpingbianji.selfmessagebox selfmessagebox1;
            byte[] picbyte = new byte[0];
            Form1.value value1 = Send(Form1.cmd.getstate, picbyte, TryTimes);

            string errorstr;
            // revalue[0] is read only after the send succeeded.
            if (value1.restate == chenggong)
            {
                if (value1.revalue[0] == 1)
                {
                    return true;
                }
                else if (value1.revalue[0] == 2)
                {
                    switch (Form1.cureentlanguage)
                    {
                        case 1: errorstr = "LCD通信繁忙，请稍后重试。";
                            break;
                        case 2: errorstr = "LCD通信繁忙，請稍後重試。";
                            break;
                        default: errorstr = "Communication is busy, please try again later.";
                            break;
                    }
                    // Each message ends with Form1.errorstr and its own code (54, 55 and 56 here),
                    // so each failure branch can be told apart.
                    selfmessagebox1 = new LCDpingbianji.selfmessagebox(errorstr + Form1.errorstr +"54)");
                    selfmessagebox1.ShowDialog();
                    selfmessagebox1.Dispose();
                    return false;
                }
                else
                {
                    switch (Form1.cureentlanguage)
                    {
                        case 1: errorstr = "接收错误，请重试。";
                            break;
                        case 2: errorstr = "接收錯誤，請重試。";
                            break;
                        default: errorstr = "Receive error, please try again.";
                            break;
                    }
                    selfmessagebox1 = new LCDpingbianji.selfmessagebox(errorstr + Form1.errorstr + "55)");
                    selfmessagebox1.ShowDialog();
                    selfmessagebox1.Dispose();
                    return false;
                }
            }
            else
            {
                switch (Form1.cureentlanguage)
                {
                    case 1: errorstr = value1.restate + "，请重试。";
                        break;
                    case 2: errorstr = value1.restate + "，請重試。";
                        break;
                    default: errorstr = value1.restate + ", please try again.";
                        break;
                }
                selfmessagebox1 = new LCDpingbianji.selfmessagebox(errorstr + Form1.errorstr + "56)");
                selfmessagebox1.ShowDialog();
                selfmessagebox1.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Same pattern as usbgetstate, for seteditnum with anjianindex as the one-byte payload. A
        /// reply value of 2 means a location error and any other value a receive error; codes 57,
        /// 58 and 59 mark the three failures.
        /// </summary>
        private bool usbseteditnum(byte anjianindex)
        {
            LCDpingbianji.selfmessagebox selfmessagebox1;
            byte[] picbyte = new byte[1];
            picbyte[0] = anjianindex;
            Form1.value value1 = Send(Form1.cmd.seteditnum, picbyte, TryTimes);

            string errorstr;
            if (value1.restate == chenggong)
            {
                if (value1.revalue[0] == 1)
                {
                    return true;
                }
                else if (value1.revalue[0] == 2)
                {
                    switch (Form1.cureentlanguage)
                    {
                        case 1: errorstr = "按键位置错误。";
                            break;
                        case 2: errorstr = "按鍵位置錯誤。";
                            break;
                        default: errorstr = "Location error";
                            break;
                    }
                    selfmessagebox1 = new LCDpingbianji.selfmessagebox(errorstr + Form1.errorstr + "57)");
                    selfmessagebox1.ShowDialog();
                    selfmessagebox1.Dispose();
                    return false;
                }
                else
                {
                    switch (Form1.cureentlanguage)
                    {
                        case 1: errorstr = "接收错误，请重试。";
                            break;
                        case 2: errorstr = "接收錯誤，請重試。";
                            break;
                        default: errorstr = "Receive error, please try again.";
                            break;
                    }
                    selfmessagebox1 = new LCDpingbianji.selfmessagebox(errorstr + Form1.errorstr + "58)");
                    selfmessagebox1.ShowDialog();
                    selfmessagebox1.Dispose();
                    return false;
                }
            }
            else
            {
                switch (Form1.cureentlanguage)
                {
                    case 1: errorstr = value1.restate + "，请重试。";
                        break;
                    case 2: errorstr = value1.restate + "，請重試。";
                        break;
                    default: errorstr = value1.restate + ", please try again.";
                        break;
                }
                selfmessagebox1 = new LCDpingbianji.selfmessagebox(errorstr + Form1.errorstr + "59)");
                selfmessagebox1.ShowDialog();
                selfmessagebox1.Dispose();
                return false;
            }
        }

        #endregion
    }
}
