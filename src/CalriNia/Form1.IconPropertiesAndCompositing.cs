/*
 * Edits and renders the LCD button panels of the form. The icon-properties command copies the
 * chosen icon files into each button's temp folder, saves the edited settings through contorl and
 * starts a new render on a worker thread. The compositing helpers build that render by blending a
 * fill colour, the cropped page background, a scaled icon and text into one bitmap with per-pixel
 * "over" alpha blending. Device-change messages refresh the detected flag and the connection
 * labels. Selection helpers clear borders, "cb" markers and the property editors, and when the
 * time panel sits at its snapped position and size, moves realign the button panels around it with
 * some handlers briefly unhooked.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Microsoft.VisualBasic;
using GenericHid;
using LCDpingbianji;


namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Context-menu command for a button panel: the panel comes from the menu's SourceControl
        /// and its stored struct is looked up by panel name. The dialog is seeded with the current
        /// settings and any temp copies of both icons. On OK the icon files, set names, texts,
        /// colours and scale are written back and a new render is started.
        /// </summary>
        private void 属性ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Panel p = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            string name = p.Name;
            struct_LCD_button slb = contorl.readlcdbutton(name);
            // The dialog takes colour, name and index bundled together, so each text colour is
            // repacked from three separate struct fields.
            BEIJIANSEXUANZE.Colorandstruct entercolor;
            entercolor.color = slb.text_Enter_color;
            entercolor.name = slb.text_Enter_color_path;
            entercolor.index = slb.text_Enter_color_index;
            BEIJIANSEXUANZE.Colorandstruct outcolor;
            outcolor.color = slb.text_out_color;
            outcolor.name = slb.text_out_color_path;
            outcolor.index = slb.text_out_color_index;
            Bitmap bt1;
            Bitmap bt2;
            FileStream fs;

            float xishu = slb.xishu;
            BEIJIANSEXUANZE.Colorandstruct text_Enter_color = entercolor;
            BEIJIANSEXUANZE.Colorandstruct text_out_color = outcolor;
            string text_Enter = slb.text_Enter;
            string text_out = slb.text_out;
            string tubiaoname = slb.tubiaoname;
            // Library path of an icon is the icon root, then the set name, then the stored file
            // name. The second icon's stored name has "LCDEDII2." in place of each dot, so it is
            // turned back first: a stored "\starLCDEDII2.png" maps to "\star.png" in set
            // tubiaonamesecond.
            string tubiaotupian = Icon_set.tubiaopath + "\\" + slb.tubiaoname + "\\" + slb.tubiaopath;
            string tubiaotupiansecond = Icon_set.tubiaopath + "\\" + slb.tubiaonamesecond + "\\" + slb.tubiaopathsecond.Replace("LCDEDII2.",".");


            dulitubiao tup;
            if (File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopath))
            {
                fs = new FileStream(tempsavefloder + @"\" + slb.name + slb.tubiaopath, FileMode.Open);
                bt1 = new Bitmap(fs);
                fs.Close();
            }
            else
            {
                bt1 = null;
            }
            if (File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond))
            {
                fs = new FileStream(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond, FileMode.Open);
                bt2 = new Bitmap(fs);
                fs.Close();
            }
            else
            {
                bt2 = null;
            }

            tup = new dulitubiao(xishu, text_Enter_color, text_out_color, text_Enter, text_out, tubiaoname, tubiaotupian, slb.tubiaonamesecond, tubiaotupiansecond, bt1, bt2);
            if (tup.ShowDialog() == DialogResult.OK)
            {
                dulitubiao.revalue rev;
                // Each icon path in rev is either an existing file to import, blank to clear the
                // icon, or a non-file value.
                rev = tup.returnselsectpath();

                // The second icon is handled before the first because its last branch copies the
                // current temp first icon, which the first-icon handling below may delete or
                // replace.
                if (System.IO.File.Exists(rev.pathsecond))
                {
                    if (System.IO.File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond))
                    {
                        System.IO.File.Delete(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond);
                    }
                    // The imported second icon has every dot of its file name replaced with
                    // "LCDEDII2.", so it cannot collide with the first icon's copy in the same
                    // folder. "...\set\star.png" is copied as "starLCDEDII2.png" and stored as
                    // "\starLCDEDII2.png".
                    System.IO.File.Copy(rev.pathsecond, tempsavefloder + @"\" + slb.name + @"\" + rev.pathsecond.Split('\\')[rev.pathsecond.Split('\\').Count() - 1].Replace(".", "LCDEDII2."), true);
                    slb.tubiaopathsecond = @"\" + rev.pathsecond.Split('\\')[rev.pathsecond.Split('\\').Count() - 1].Replace(".", "LCDEDII2.");
                }
                else if (string.IsNullOrWhiteSpace(rev.pathsecond))
                {
                    if (System.IO.File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond))
                    {
                        System.IO.File.Delete(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond);
                    }
                    slb.tubiaopathsecond = ("");
                }
                else
                {
                    // A non-file value that differs from the current second icon's library path
                    // but equals the first icon's library path means the first icon was picked as
                    // the second too. Its temp copy is then duplicated under the renamed form. Any
                    // other non-file value leaves the second icon unchanged.
                    if (rev.pathsecond != Icon_set.tubiaopath + "\\" + slb.tubiaonamesecond + "\\" + slb.tubiaopathsecond.Replace("LCDEDII2.", "."))
                    {
                        if ((rev.pathsecond == Icon_set.tubiaopath + "\\" + slb.tubiaoname + "\\" + slb.tubiaopath) && File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopath))
                        {
                            if (System.IO.File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond))
                            {
                                System.IO.File.Delete(tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond);
                            }
                            slb.tubiaopathsecond = slb.tubiaopath.Replace(".", "LCDEDII2.");
                            System.IO.File.Copy(tempsavefloder + @"\" + slb.name + slb.tubiaopath, tempsavefloder + @"\" + slb.name + slb.tubiaopathsecond, true);
                        }
                    }
                }
                // The first icon keeps its original file name. It follows the same import-or-clear
                // rule, and any other value changes nothing.
                if (System.IO.File.Exists(rev.pathfirst))
                {
                    if (System.IO.File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopath))
                    {
                        System.IO.File.Delete(tempsavefloder + @"\" + slb.name + slb.tubiaopath);
                    }
                    System.IO.File.Copy(rev.pathfirst, tempsavefloder + @"\" + slb.name + @"\" + rev.pathfirst.Split('\\')[rev.pathfirst.Split('\\').Count() - 1], true);
                    slb.tubiaopath = @"\" + rev.pathfirst.Split('\\')[rev.pathfirst.Split('\\').Count() - 1];
                }
                else if (String.IsNullOrWhiteSpace(rev.pathfirst))
                {
                    if (System.IO.File.Exists(tempsavefloder + @"\" + slb.name + slb.tubiaopath))
                    {
                        System.IO.File.Delete(tempsavefloder + @"\" + slb.name + slb.tubiaopath);
                    }
                    slb.tubiaopath = ("");
                }
                else
                {
                }


                // Blank set names are stored as empty strings, so a null from the dialog never
                // reaches the struct.
                if (string.IsNullOrWhiteSpace(rev.namefirst))
                {
                    slb.tubiaoname = "";
                }
                else
                {
                    slb.tubiaoname = rev.namefirst;

                }
                if (String.IsNullOrWhiteSpace(rev.namesecond))
                {
                    slb.tubiaonamesecond = "";
                }
                else
                {

                    slb.tubiaonamesecond = rev.namesecond;

                }

                slb.text_Enter = rev.text_enter;
                slb.text_out = rev.text_out;
                slb.text_Enter_color = rev.text_enter_color.color;
                slb.text_Enter_color_path = rev.text_enter_color.name;
                slb.text_Enter_color_index = rev.text_enter_color.index;
                slb.text_out_color = rev.text_out_color.color;
                slb.text_out_color_path = rev.text_out_color.name;
                slb.text_out_color_index = rev.text_out_color.index;
                slb.xishu = rev.xishu;
                // The fields of par mirror the parameters of bitmapandtexthechengwp. The page
                // background is copied with new Bitmap, so the worker thread gets its own bitmap
                // rather than the shared field.
                btpar par = new btpar();
                par.panelname = p.Name;
                par.brackimage = new Bitmap(brackgroudimage);
                par.backc = slb.backcolor;
                // Precondition: the button's back image must exist in its temp folder, or
                // FileMode.Open throws FileNotFoundException here. The image is read at its stored
                // size and scaled to back_size during the render.
                fs = new FileStream(tempsavefloder + @"\" + slb.name + slb.image_path_back, FileMode.Open);
                par.back = new Bitmap(fs);
                fs.Close();
                par.back_size = p.Size;
                par.back_location = p.Location;
                par.enter_path = tempsavefloder + @"\" + slb.name + slb.tubiaopath;
                if (File.Exists(par.enter_path))
                {
                    fs = new FileStream(par.enter_path, FileMode.Open);
                    par.enter = new Bitmap(fs);
                    fs.Close();
                }
                else
                {
                    par.enter = null;
                }

                // selected_enter true asks for the icon state, drawn from the bitmap loaded into
                // par.enter.
                par.selected_enter = true;
                par.xishu = slb.xishu;
                par.text = slb.text;
                par.textcolor = slb.text_color;
                par.tubiaotext = slb.text_Enter;
                par.tubiaotext_color = slb.text_Enter_color;
                par.label2size = (labelTEXTsize)slb.label2size;
                // Rendering runs on a new thread. The struct is saved right after the thread
                // starts, without waiting for it.
                Thread thread1 = new Thread(new ParameterizedThreadStart(threadbt));
                thread1.Start(par);
                contorl.writelcdbutton(slb);


            }
            // A synthetic single left click at (0,0) re-runs the normal selection path for the
            // panel, after OK and after cancel alike.
            MouseEventArgs e1 = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            selectpanel(p, e1);
        }

       
        /// <summary>
        /// Updates the two connection labels only for notifications whose device path matches
        /// myDevicePathName. Arrival sets the attached text. Complete removal sets the removed text
        /// and also clears myDeviceDetected.
        /// </summary>
        internal void OnDeviceChange(System.Windows.Forms.Message m)
        {
            try
            {
                if (m.WParam.ToInt32() == DeviceManagement.DBT_DEVICEARRIVAL)
                {
                    if (MyDeviceManagement.DeviceNameMatch(m, myDevicePathName))
                    {
                        toolStripStatusLabel_连接状态.Text = devicestate.attached;
                        label_连接状态.Text = devicestate.attached;
                    }


                }
                if (m.WParam.ToInt32() == DeviceManagement.DBT_DEVICEREMOVECOMPLETE)
                {
                    if (MyDeviceManagement.DeviceNameMatch(m, myDevicePathName))
                    {
                        toolStripStatusLabel_连接状态.Text = devicestate.removed;
                        label_连接状态.Text = Form1.devicestate.removed;
                        myDeviceDetected = false;

                    }


                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each WM_DEVICECHANGE message triggers a fresh FindTheHid search whose result replaces
        /// myDeviceDetected, before the message goes on to the base handler. Other messages pass
        /// straight through.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                if (m.Msg == DeviceManagement.WM_DEVICECHANGE)
                {
                    myDeviceDetected = FindTheHid();


                }
                // Let the base form handle the message.
                base.WndProc(ref m);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Composites bt1 over bt0 after resizing copies of both, with bt1's top-left placed at
        /// start. Precondition: start plus bt1size must lie inside bt0size, or GetPixel/SetPixel
        /// throw. Returns a new bitmap; bt0 and bt1 are unchanged, and the resized copy of bt1 is
        /// disposed.
        /// </summary>
        private static Bitmap hechengtupian(Bitmap bt0, Bitmap bt1, Size bt0size,Size bt1size,Point start)
        {
            Bitmap bt0new = new Bitmap(bt0, bt0size);
            Bitmap bt1new = new Bitmap(bt1, bt1size);
            for (int i = 0; i < bt1size.Width; i++)
            {
                for (int j = 0; j < bt1size.Height; j++)
                {
                    // alpha is the resulting opacity scaled by 255 twice: 255·(a0+a1) − a0·a1.
                    // With a0=255 and a1=128 this is 383·255 − 32640 = 65025, so the pixel's A
                    // becomes 65025/255 = 255. The largest products stay near 33 million, well
                    // inside int range.
                    int alpha = (bt0new.GetPixel(i + start.X, j + start.Y).A + bt1new.GetPixel(i, j).A) * 255 - bt0new.GetPixel(i + start.X, j + start.Y).A * bt1new.GetPixel(i, j).A;
                    if (alpha != 0)
                    {
                        // Each channel is the opacity-weighted mix of both pixels divided by
                        // alpha. With a0=255, a1=128, R0=0 and R1=255, the result is (0 +
                        // 255·128·255)/65025 = 128.
                        int r = (bt0new.GetPixel(i + start.X, j + start.Y).A * bt0new.GetPixel(i + start.X, j + start.Y).R * (255 - bt1new.GetPixel(i, j).A) + bt1new.GetPixel(i, j).R * bt1new.GetPixel(i, j).A * 255) / alpha;
                        int g = (bt0new.GetPixel(i + start.X, j + start.Y).A * bt0new.GetPixel(i + start.X, j + start.Y).G * (255 - bt1new.GetPixel(i, j).A) + bt1new.GetPixel(i, j).G * bt1new.GetPixel(i, j).A * 255) / alpha;
                        int b = (bt0new.GetPixel(i + start.X, j + start.Y).A * bt0new.GetPixel(i + start.X, j + start.Y).B * (255 - bt1new.GetPixel(i, j).A) + bt1new.GetPixel(i, j).B * bt1new.GetPixel(i, j).A * 255) / alpha;
                        bt0new.SetPixel(i + start.X, j + start.Y, Color.FromArgb(alpha / 255, r, g, b));

                    }
                    else
                    {
                        // When both pixels are fully transparent, alpha is 0 and the pixel becomes
                        // transparent black, which also avoids dividing by zero.
                        bt0new.SetPixel(i + start.X, j + start.Y, Color.FromArgb(0, 0, 0, 0));
                    }
                }

            }
            bt1new.Dispose();
            return bt0new;
        }
        /// <summary>
        /// Builds one button image in layers: an optional fill colour under the back image, then
        /// the matching crop of the page background under that, then the icon and/or icon text, and
        /// last the caption below the icon. textheight reserves room for the caption when the icon
        /// is placed.
        /// </summary>
        private static Bitmap bitmapandtexthechengwp(Bitmap brackimage,Color backc,Bitmap back_path, Size back_size, Point back_location, string enter_path, Bitmap enter, bool selected_enter, float xishu, string text, Color textcolor,string tubiaotext,Color tubiaotext_color,labelTEXTsize label2sizetype)
        {
            int textheight;
            int enter_height = 0;
            if (String.IsNullOrWhiteSpace(text))
            {
                textheight = 0;
            }
                
            else
            {
                Font thisFont1;
                // These are integer divisions, so both quotients exceed 1 only when the button is
                // at least twice lcdbuttonsize in each dimension. If lcdbuttonsize.Width were 80,
                // a width of 159 gives 1 (10/13 px fonts) and 160 gives 2 (15/20 px fonts).
                if ((back_size.Width / lcdbuttonsize.Width > 1) && (back_size.Height / lcdbuttonsize.Height > 1))
                {

                    if (label2sizetype == labelTEXTsize.small)
                        thisFont1 = new Font(thisFont.FontFamily, 15, thisFont.Style, GraphicsUnit.Pixel);
                    else
                        thisFont1 = new Font(thisFont.FontFamily, 20, thisFont.Style, GraphicsUnit.Pixel);

                }
                else
                {

                    if (label2sizetype == labelTEXTsize.small)

                        thisFont1 = new Font(thisFont.FontFamily, 10, thisFont.Style, GraphicsUnit.Pixel);
                    else

                        thisFont1 = new Font(thisFont.FontFamily, 13, thisFont.Style, GraphicsUnit.Pixel);
                }
                // Only the height of the measured caption is kept; it drives the vertical
                // placement of the icon.
                textheight = (fonttosize(text, (int)thisFont1.Size, thisFont1)).Height;
            }

            Bitmap bt = new Bitmap(back_path, back_size);

            Bitmap tempbt = new Bitmap(back_size.Width, back_size.Height);
            Graphics g = Graphics.FromImage(tempbt);
            // A fully transparent fill colour skips the fill layer. Otherwise the unselected state
            // darkens each channel by backcolorxishu with banker's rounding, keeping alpha, and
            // the back image is composited over the fill.
            if (backc.A != 0)
            {
                if (selected_enter == true)
                {
                    g.Clear(backc);
                }
                else
                {
                    g.Clear(Color.FromArgb(backc.A, (int)Math.Round((backc.R * backcolorxishu), 0, MidpointRounding.ToEven), (int)Math.Round((backc.G * backcolorxishu), 0, MidpointRounding.ToEven), (int)Math.Round((backc.B * backcolorxishu), 0, MidpointRounding.ToEven)));
                }

                bt = hechengtupian(tempbt, bt, back_size, back_size, new Point(0, 0));
            }

            g.Dispose();
            tempbt.Dispose();
            // The page background is cropped at the button's location and size, so the button
            // blends with whatever lies beneath it.
            Bitmap bttemp = GetPart(brackimage, 0, 0, back_size.Width, back_size.Height, back_location.X, back_location.Y);
            bt = hechengtupian(bttemp, bt, back_size, back_size, new Point(0, 0));
            bttemp.Dispose();


            if (selected_enter == true)
            {
                if (enter != null)
                {
                    // A cross-multiplied aspect test: if the icon is relatively wider than the
                    // button, its width becomes xishu of the button width, otherwise its height
                    // becomes xishu of the button height, and the other side keeps the ratio. For
                    // a 100×50 button, a 200×50 icon and xishu 0.8: 10000 > 5000, so the icon is
                    // 80×20.
                    if ((enter.Width * bt.Height) > (enter.Height * bt.Width))
                    {
                        enter = new Bitmap(enter, new Size((int)(bt.Width * xishu), (int)(bt.Width * xishu * enter.Height / enter.Width)));
                    }
                    else
                    {
                        enter = new Bitmap(enter, new Size((int)(bt.Height * xishu * enter.Width / enter.Height), (int)(xishu * bt.Height)));
                    }
                    Point per;
                    // The icon is centred horizontally, and vertically within the height left
                    // after the caption; if no height is left, it is pinned to the top. Continuing
                    // the example with textheight 14: (50−20−14)/2 = 8, so per = (10,8) and
                    // enter_height = 28.
                    if (((bt.Height - enter.Height - textheight) > 0))
                        per = new Point((bt.Width - enter.Width) / 2, (bt.Height - enter.Height - textheight) / 2);
                    else
                        per = new Point((bt.Width - enter.Width) / 2, 0);
                    bt = hechengtupian(bt, enter, back_size, enter.Size, per);
                    enter_height = enter.Size.Height + per.Y;
                }

                // In the selected state the icon text is drawn even when an icon was drawn.
                // lcdtexttoback then replaces enter_height through its out parameter.
                if (!String.IsNullOrWhiteSpace(tubiaotext))
                {
                    bt = lcdtexttoback(tubiaotext, tubiaotext_color, bt, back_size, xishu, textheight, out enter_height);
                }


            }
            else
            {
                // The unselected state tests the file at enter_path rather than the enter bitmap,
                // so enter must be that file's loaded bitmap whenever the file exists. Icon text
                // is drawn only when no such file exists.
                if (File.Exists(enter_path))
                {
                    if ((enter.Width * bt.Height) > (enter.Height * bt.Width))
                    {
                        enter = new Bitmap(enter, new Size((int)(bt.Width * xishu), (int)(bt.Width * xishu * enter.Height / enter.Width)));
                    }
                    else
                    {
                        enter = new Bitmap(enter, new Size((int)(bt.Height * xishu * enter.Width / enter.Height), (int)(xishu * bt.Height)));
                    }
                    Point per;
                    if (((bt.Height - enter.Height - textheight) > 0))
                        per = new Point((bt.Width - enter.Width) / 2, (bt.Height - enter.Height - textheight) / 2);
                    else
                        per = new Point((bt.Width - enter.Width) / 2, 0);
                    bt = hechengtupian(bt, enter, back_size, enter.Size, per);
                    enter_height = enter.Size.Height + per.Y;
                }
                else if(!String.IsNullOrWhiteSpace(tubiaotext))
                {
                    bt = lcdtexttoback(tubiaotext, tubiaotext_color, bt, back_size, xishu, textheight, out enter_height);
                }
            }
            // The caption goes last, placed using enter_height, which stays 0 when neither icon
            // nor icon text was drawn.
            bt = texthecheng(bt, bt.Size, text, textcolor, enter_height, label2sizetype);
            return bt;




        }
        /// <summary>
        /// Scales a copy of the back image, loads the icon from enterbtpath if the file exists, and
        /// hands everything to bitmapandtexthechengwp. The icon bitmap it loaded is disposed here,
        /// while the caller keeps its back bitmap.
        /// </summary>
        private Bitmap sendhechengtupian(Bitmap brackimage,Color backc, Bitmap backbtpath, string enterbtpath, Size backbtsize, Point backbtlocation, bool selected_enter, float xishu, string text, Color textcolor, string text_Enter, Color text_Enter_color, labelTEXTsize label2sizetype)
        {
            Bitmap btout = new Bitmap(backbtpath, backbtsize);
            Bitmap btenter;
            if (File.Exists(enterbtpath))
            {
                FileStream fs = new FileStream(enterbtpath, FileMode.Open);
                btenter = new Bitmap(fs);
                fs.Close();
            }
            else
            {
                btenter = null;

            }
            btout = bitmapandtexthechengwp(brackimage,backc,btout, backbtsize, backbtlocation, enterbtpath, btenter, selected_enter, xishu, text, textcolor,text_Enter,text_Enter_color,label2sizetype);
            if (btenter != null)
                btenter.Dispose();
            return btout;
        }

        /// <summary>
        /// Casts every child of panel_LCD to Panel to clear its border, then empties the property
        /// editors. Unlike CANCEL_SELECT, it leaves handlers, "cb" markers and selection state
        /// untouched.
        /// </summary>
        private void sender_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                ((Panel)panel_LCD.Controls[i]).BorderStyle= System.Windows.Forms.BorderStyle.None;
            }
            textBox_lcdbutton_h.Text = "";
            textBox_lcdbutton_text.Text = "";
            textBox_lcdbutton_w.Text = "";
            textBox_lcdbutton_x.Text = "";
            textBox_lcdbutton_y.Text = "";
            if (panel_lcdbutton_enter.BackgroundImage!=null)
            {
                panel_lcdbutton_enter.BackgroundImage = null;
            }
            if (panel_lcdbutton_out.BackgroundImage!=null)
            {
                panel_lcdbutton_out.BackgroundImage = null;
            }
            comboBox_lcdbutton_指令A.SelectedIndex = -1;
            comboBox_lcdbutton_指令B.SelectedIndex = -1;
        }
        private void CANCEL_SELECT(object sender, EventArgs e)
        {
            // Deselects everything. Bordered panels lose their border and their "cb" child, the
            // selection name and background-colour list are cleared, resizing is re-enabled, the
            // editors are emptied, and cached items lose their "cb" markers.
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                // Handlers are detached before the border change and reattached afterwards, so
                // none of them runs for this change. Each ends up subscribed once if it was
                // subscribed at most once before.
                if (((Panel)panel_LCD.Controls[i]).BorderStyle != System.Windows.Forms.BorderStyle.None)
                {
                    ((Panel)panel_LCD.Controls[i]).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                    ((Panel)panel_LCD.Controls[i]).SizeChanged -= new EventHandler(lcdbuttonsizechange);
                    ((Panel)panel_LCD.Controls[i]).LocationChanged -= new EventHandler(lcdbuttonsizechange);
                    ((Panel)panel_LCD.Controls[i]).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                    ((Panel)panel_LCD.Controls[i]).LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                    ((Panel)panel_LCD.Controls[i]).BorderStyle = System.Windows.Forms.BorderStyle.None;
                    if (((Panel)panel_LCD.Controls[i]).Controls.Find("cb", false).Count() > 0)
                    {
                        ((Panel)panel_LCD.Controls[i]).Controls.RemoveByKey("cb");
                    }
                    ((Panel)panel_LCD.Controls[i]).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                    ((Panel)panel_LCD.Controls[i]).SizeChanged += new EventHandler(lcdbuttonsizechange);
                    ((Panel)panel_LCD.Controls[i]).LocationChanged += new EventHandler(lcdbuttonsizechange);
                    ((Panel)panel_LCD.Controls[i]).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                    ((Panel)panel_LCD.Controls[i]).LocationChanged += new EventHandler(lcdbuttonsizechange2);
                }
            }
            list_beijingse.Clear();
            select_panel_name = "";
            changesizeenable = true;

            textBox_lcdbutton_h.Text = "";
            textBox_lcdbutton_text.Text = "";
            textBox_lcdbutton_w.Text = "";
            textBox_lcdbutton_x.Text = "";
            textBox_lcdbutton_y.Text = "";
            panel_lcdbutton_enter.BackgroundImage = null;
            panel_lcdbutton_out.BackgroundImage = null;
            comboBox_lcdbutton_指令A.SelectedIndex = -1;
            comboBox_lcdbutton_指令B.SelectedIndex = -1;
            // Only names still present in flowLayoutPanel_cache are touched. Stale names are
            // skipped, and the list is cleared regardless.
            if (cacheselectlist.Count > 0)
            {
                for (int i = 0; i < cacheselectlist.Count; i++)
                {
                    if (flowLayoutPanel_cache.Controls.ContainsKey((string)cacheselectlist[i]))
                    {
                        if (flowLayoutPanel_cache.Controls[(string)cacheselectlist[i]].Controls.ContainsKey("cb"))
                        {
                            flowLayoutPanel_cache.Controls[(string)cacheselectlist[i]].Controls.RemoveByKey("cb");
                        }
                    }
                }
            }
            cacheselectlist.Clear();
            cacheselectenable = false;

        }
        /// <summary>
        /// Recursively subscribes CANCEL_SELECT to clicks on panels, forms, split containers and
        /// menu strips, so a click on empty space deselects. Other control types are neither
        /// subscribed nor searched. The listed working areas get the handler themselves, but their
        /// children are not visited.
        /// </summary>
        private void Click1(object ob)
        {
            if (ob is Panel || ob is Form || ob is SplitContainer || ob is MenuStrip)
            {
                ((Control)ob).Click += new EventHandler(CANCEL_SELECT);
                if (!(((Control)ob).Name == panel_LCD.Name || ((Control)ob).Name == panel_按键2.Name || ((Control)ob).Name == panel_按键.Name || ((Control)ob).Name == panel_时间.Name || ((Control)ob).Name == panel_属性.Name||((Control)ob).Name==flowLayoutPanel_cache.Name))
                {
                    for (int i = 0; i < ((Control)ob).Controls.Count; i++)
                        Click1(((Control)ob).Controls[i]);
                }
            }
        }

        /// <summary>
        /// Location handler that is ignored while a drag is in progress. It acts only for a time
        /// panel sitting exactly at its snapped position with lcdtimesize, realigning each button
        /// panel around it, saving the new geometry and starting a re-render.
        /// </summary>
        public void lcdbuttonsizechange2(object sender, EventArgs e)
        {
            if (DragComponent.lCtrlmoving)
                return;
            Control sd = (sender as Panel);



            // Name-based type test: the inner Replace strips both known prefixes and leaves the
            // suffix, and the outer Replace strips that suffix and leaves the prefix. For
            // lcdtimename followed by "3", the inner gives "3" and the outer gives lcdtimename.
            if ((sd).Name.Replace((sd).Name.Replace(lcdtimename, "").Replace(lcdbuttonname, ""), "") == lcdtimename)
            {
                Size newsize = lcdtimesize;
                // Here the snap position is computed against staticpanel_LCDSize rather than the
                // live panel size.
                Point newpoint = startpoint(sd.Location, sd.Size, staticpanel_LCDSize);
                bool changeenable = false;


                if ((sd).Location == newpoint && (sd).Size == newsize)
                {
                    for (int i = 0; i < (sd).Parent.Controls.Count; i++)
                    {
                        if ((sd).Parent.Controls[i].Name.Replace((sd).Parent.Controls[i].Name.Replace(lcdtimename, "").Replace(lcdbuttonname, ""), "") == lcdbuttonname)
                        {
                            // startpointandsize derives the button panel's new position and size
                            // from its current geometry, the time panel's location and the parent
                            // size.
                            startpointandsize((sd).Parent.Controls[i].Location, (sd).Location, (sd).Parent.Controls[i].Size, (sd).Parent.Size, out newsize, out newpoint);
                            // Only LCD_panel_LocationChanged and this handler are detached during
                            // the move, so lcdbuttonsizechange still runs for the button.
                            if ((sd).Parent.Controls[i].Location != newpoint)
                            {
                                changeenable = true;
                                (sd).Parent.Controls[i].LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                                (sd).Parent.Controls[i].LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                                (sd).Parent.Controls[i].Location = newpoint;
                                (sd).Parent.Controls[i].LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                                (sd).Parent.Controls[i].LocationChanged += new EventHandler(lcdbuttonsizechange2);
                            }
                            // The resize detaches only LCD_panel_SizeChanged, so the other
                            // SizeChanged handlers still run.
                            if ((sd).Parent.Controls[i].Size != newsize)
                            {
                                changeenable = true;
                                (sd).Parent.Controls[i].SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                                (sd).Parent.Controls[i].Size = newsize;
                                (sd).Parent.Controls[i].SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                            }
                            if (changeenable)
                            {
                                // The new geometry is saved, then the back image is read from the
                                // temp folder, scaled to the new size, and sent to threadbt the
                                // same way the icon-properties command does. Border colours are
                                // refreshed afterwards.
                                struct_LCD_button slb = contorl.readlcdbutton((sd).Parent.Controls[i].Name);
                                slb.size = newsize;
                                slb.location = newpoint;
                                contorl.writelcdbutton(slb);
                                FileStream fs = new FileStream(Form1.tempsavefloder + @"\" + slb.name + slb.image_path_back, FileMode.Open);
                                Bitmap btout = new Bitmap(fs);
                                fs.Close();

                                btpar par = new btpar();
                                par.panelname = (sd).Parent.Controls[i].Name;
                                par.brackimage = new Bitmap(brackgroudimage);
                                par.backc = slb.backcolor;
                                par.back = new Bitmap(btout, slb.size);
                                btout.Dispose();
                                par.back_size = slb.size;
                                par.back_location = slb.location;
                                par.enter_path = Form1.tempsavefloder + @"\" + slb.name + slb.tubiaopath;
                                if (File.Exists(par.enter_path))
                                {
                                    fs = new FileStream(par.enter_path, FileMode.Open);
                                    par.enter = new Bitmap(fs);
                                    fs.Close();
                                }
                                else
                                {
                                    par.enter = null;
                                }

                                par.selected_enter = true;
                                par.xishu = slb.xishu;
                                par.text = slb.text;
                                par.textcolor = slb.text_color;
                                par.tubiaotext = slb.text_Enter;
                                par.tubiaotext_color = slb.text_Enter_color;
                                par.label2size = (labelTEXTsize)slb.label2size;
                                Thread thread1 = new Thread(new ParameterizedThreadStart(threadbt));
                                thread1.Start(par);
                                bordercolorchange(bordercolor); 
                            }



                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a time panel's size and location into the four editor boxes. When the panel is at
        /// its snapped position (against panel_LCD.Size) and has lcdtimesize, border colours are
        /// refreshed. Other panels are ignored.
        /// </summary>
        private void lcdbuttonsizechange(object sender, EventArgs e)
        {
            Control sd = (sender as Control);
            if ((sd).Name.Replace((sd).Name.Replace(lcdtimename, "").Replace(lcdbuttonname, ""), "") == lcdtimename)
            {
                textBox_lcdbutton_h.Text = sd.Height.ToString();
                textBox_lcdbutton_w.Text = sd.Width.ToString();
                textBox_lcdbutton_x.Text = sd.Location.X.ToString();
                textBox_lcdbutton_y.Text = sd.Location.Y.ToString();

                if ((sd).Location == startpoint((sd).Location, (sd).Size, panel_LCD.Size) && (sd).Size == lcdtimesize)
                {

                    bordercolorchange(bordercolor);
                }
            }

        }
    }
}
