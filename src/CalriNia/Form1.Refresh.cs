/*
 * Rebuilds the LCD editor's panels from the records held in contorl and keeps them in step when
 * items are moved, resized or deleted. Items are named by a prefix and a number counted from 1,
 * and deletes shift later names down so the refresh loops can walk 1 to N. Moved or resized LCD
 * buttons and the clock are kept inside the LCD area, tested for overlap, saved and redrawn over
 * their part of brackgroudimage. Button images are drawn on new threads and set back on the panels
 * through Invoke. The static startloc and startsize are the place and size an overlapping change
 * is put back to.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Name prefixes for each kind of item. An item's name is its prefix followed by a number
        /// counted from 1, as picbutton1 and picbutton2, and the refresh, delete and event code
        /// split names back into prefix and number.
        /// </summary>
        public const string picbuttonname = "picbutton";
        public const string pictimename = "pictime";
        public const string lcdbuttonname = "lcdbutton";
        public const string cachebuttonname = "cachebutton";
        public const string lcdtimename = "lcdtime";
        /// <summary>
        /// Place and size that a dragged LCD button or clock is put back to when its new area
        /// overlaps another control on panel_LCD.
        /// </summary>
        public static Point startloc;
        public static Size startsize;
        /// <summary>
        /// The whole LCD background as one bitmap. Each panel image is composed over the part of it
        /// that lies under the panel, cut out with GetPart at the panel's location, so a panel
        /// image has to be redrawn whenever the panel moves.
        /// </summary>
        public static Bitmap brackgroudimage;
        /// <summary>
        /// Selects the message text: 1 and 2 pick the two Chinese texts, and 0 or any other value
        /// picks the English one.
        /// </summary>
        public static int cureentlanguage;
        /// <summary>
        /// Put between a message and its code number, which is followed by ')'. The codes used here
        /// are 41, 42, 202, 203 and 204.
        /// </summary>
        public static string errorstr;

        private Panel panel_LCD;
        private TextBox textBox_lcdbutton_y;
        private TextBox textBox_lcdbutton_x;
        private TextBox textBox_lcdbutton_h;
        private TextBox textBox_lcdbutton_w;
        private FlowLayoutPanel panel_按键;
        private Panel lcdtime1;

        private FlowLayoutPanel flowLayoutPanel_cache;
        private FlowLayoutPanel panel_按键2;
        private ArrayList list_pic_button;
        private ArrayList list_pic_time;

        /// <summary>
        /// Worker-thread body for a cache panel image. It composes the picture from the btpar
        /// fields, disposes the input bitmaps it was handed, and passes the result to
        /// m_comm_MessageEvent_cache, which moves it to the UI thread. The caller must hand over
        /// bitmaps it no longer uses, because they are disposed here.
        /// </summary>
        public void threadbt_cache(object ob)
        {
            btpar canshu = (btpar)ob;
            Bitmap newimage;

            newimage = bitmapandtexthechengwp(canshu.brackimage, canshu.backc, canshu.back, canshu.back_size, canshu.back_location, canshu.enter_path, canshu.enter, canshu.selected_enter, canshu.xishu, canshu.text, canshu.textcolor, canshu.tubiaotext, canshu.tubiaotext_color, canshu.label2size);

            // The inputs are disposed only after composition is done. back and brackimage are
            // disposed without a check, while enter is checked for null first.
            canshu.back.Dispose();
            if (canshu.enter != null) canshu.enter.Dispose();
            canshu.brackimage.Dispose();
            m_comm_MessageEvent_cache(canshu.panelname, newimage);
        }

        private void m_comm_MessageEvent(string name, Bitmap bt, Point location)
        {
            // The panel may have been removed or renamed while the worker was drawing; in that
            // case the image, drawn for the place of the panel that had the name, is dropped.
            if (panel_LCD.Controls.Count > 1 && panel_LCD.Controls.ContainsKey(name))
            {
                // A call from another thread re-enters this same method through Invoke on the
                // panel's thread. On the UI thread the image is set only while the panel still
                // sits at the location it was drawn for, so a result drawn for an earlier position
                // is dropped.
                if (((Panel)panel_LCD.Controls[name]).InvokeRequired)
                {
                    ((Panel)panel_LCD.Controls[name]).Invoke(new Action<string, Bitmap, Point>(m_comm_MessageEvent), name, bt, location);
                }
                else if (panel_LCD.Controls[name].Location == location)
                {
                    ((Panel)panel_LCD.Controls[name]).BackgroundImage = bt;
                }
            }
        }

        /// <summary>
        /// Same hand-off as m_comm_MessageEvent, but for the cache panel and without the location
        /// check. Nothing is set when the named panel is gone or when the cache panel holds one
        /// control or fewer.
        /// </summary>
        private void m_comm_MessageEvent_cache(string name, Bitmap bt)
        {
            if (flowLayoutPanel_cache.Controls.Count > 1 && flowLayoutPanel_cache.Controls.ContainsKey(name))
            {
                if (((Panel)flowLayoutPanel_cache.Controls[name]).InvokeRequired)
                {
                    ((Panel)flowLayoutPanel_cache.Controls[name]).Invoke(new InvokeCallback(m_comm_MessageEvent_cache), name, bt);
                }
                else
                {
                    ((Panel)flowLayoutPanel_cache.Controls[name]).BackgroundImage = bt;
                }
            }
        }

        /// <summary>
        /// Shows the named clock on the LCD panel. When one clock is stored it reuses the control
        /// called lcdtime1, rebuilds the clock image from its folder and lays it over the
        /// background part under it. It then stores the record as the only entry of list_LCD_time
        /// and selects the panel. When more than one clock is stored, it only brings up message 41.
        /// </summary>
        private void addlcdtime(string name)
        {
            // Used as it is when no clock is stored yet; otherwise it is replaced by the existing
            // lcdtime1 control found below.
            Panel timepanel = new Panel();

            struct_LCD_time LCD_time = contorl.readlcdtime(name);
            if (contorl.countlcdtime() > 1)
            {
                string tishistr; LCDpingbianji.selfmessagebox pingbimessagebox;
                switch (cureentlanguage)
                {
                    case 1:
                        tishistr = "时钟不能多于1个。";
                        break;
                    case 2:
                        tishistr = "時鐘不能多於1個。";
                        break;
                    case 0:
                        tishistr = "Clock can't more than one.";
                        break;
                    default:
                        tishistr = "Clock can't more than one.";
                        break;
                }
                // The dialog is modal, so the method waits until it is closed and then frees it.
                pingbimessagebox = new LCDpingbianji.selfmessagebox(tishistr + errorstr + "41)");
                  (pingbimessagebox as Form).ShowDialog();
                (pingbimessagebox as Form).Dispose();
            }
            else
            {
                if (contorl.countlcdtime() == 1)
                {
                    // Searches panel_LCD for lcdtime1 by name. When the last index is reached
                    // without a match, message 42 is shown and the method returns before changing
                    // anything. With an empty panel_LCD the loop does not run and the new Panel is
                    // kept.
                    for (int i = 0; i < panel_LCD.Controls.Count; i++)
                    {
                        if (panel_LCD.Controls[i].Name == "lcdtime1")
                        {
                            timepanel = ((Panel)panel_LCD.Controls[i]); break;
                        }
                        if (i >= panel_LCD.Controls.Count - 1)
                        {
                            string tishistr; LCDpingbianji.selfmessagebox pingbimessagebox;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    tishistr = "指定时钟不存在。";
                                    break;
                                case 2:
                                    tishistr = "指定時鐘不存在。";
                                    break;
                                case 0:
                                    tishistr = " The clock does not exist.";
                                    break;
                                default:
                                    tishistr = " The clock does not exist.";
                                    break;
                            }
                            pingbimessagebox = new LCDpingbianji.selfmessagebox(tishistr + errorstr + "42)");
                            (pingbimessagebox as Form).ShowDialog();
                            (pingbimessagebox as Form).Dispose();
                            return;
                        }
                    }
                }
          

                timepanel.Size = LCD_time.size;
                timepanel.SizeChanged += new EventHandler(this.lcdbuttonsizechange);
                timepanel.Name = LCD_time.name;
                timepanel.Location = LCD_time.location;
                // The shared clock location is also read by the button handlers through
                // startpointandsize, and by refreshlcdtime when it places a new clock.
                staticlcdtime1location = LCD_time.location;
                // pictimegroup returns the image path relative to the clock's folder, and the next
                // line joins it to that folder to open the file.
                LCD_time.image_path = pictimegroup(LCD_time.size, tempsavefloder + "\\" + LCD_time.name, false, false);
                FileStream fs = new FileStream(tempsavefloder + "\\" + LCD_time.name + LCD_time.image_path, FileMode.Open);
                Bitmap bitmap;
                // GetPart cuts from the shared background the area at the clock's location with
                // the clock's size; this is the base the clock image is laid on.
                Bitmap zongjiemianclone = GetPart(brackgroudimage, 0, 0, LCD_time.size.Width, LCD_time.size.Height, LCD_time.location.X, LCD_time.location.Y);
                // The stream is closed before the image is scaled to the clock size into a second
                // bitmap, and that second bitmap is the one kept.
                bitmap = new Bitmap(fs);
                fs.Close();
                bitmap = new Bitmap(bitmap, LCD_time.size);


                // A backcolor with alpha 0 adds no layer. Otherwise a bitmap filled with that
                // colour is composed over the background part first, so the layers go background,
                // fill colour, clock image.
                if (LCD_time.backcolor.A != 0)
                {
                    Bitmap tmpbitmap = new Bitmap(LCD_time.size.Width, LCD_time.size.Height);
                    Graphics g = Graphics.FromImage(tmpbitmap);
                    g.Clear(LCD_time.backcolor);
                    zongjiemianclone = hechengtupian(zongjiemianclone, tmpbitmap, LCD_time.size, LCD_time.size, new Point(0, 0));
                    g.Dispose(); tmpbitmap.Dispose();
                }
                bitmap = hechengtupian(zongjiemianclone, bitmap, LCD_time.size, LCD_time.size, new Point(0, 0));
                zongjiemianclone.Dispose();

                timepanel.BackgroundImage = bitmap;
                // Only one clock exists, so the list is reset to this record. This keeps
                // list_LCD_time in step with what deleteonelist and the location handler search.
                list_LCD_time.Clear();
                list_LCD_time.Add(LCD_time);
                // A synthetic left click at (0,0) makes selectpanel treat the clock as the
                // selected control.
                MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                selectpanel(timepanel, me);
            }
        }

       


        /// <summary>
        /// Adds every stored picture button by name, from picbutton1 to picbuttonN, with N taken
        /// from contorl. This depends on names being numbered without gaps, which the delete code
        /// keeps by renaming; a count of 0 adds nothing.
        /// </summary>
        private void refreshpicbutton()
        {
            int j = contorl.countpicbutton();
            for (int i = 1; i < j + 1; i++)
            {
                addpicbutton(picbuttonname + i.ToString());
            }
        }
        /// <summary>
        /// Same numbered walk for clock pictures, from pictime1 to pictimeN.
        /// </summary>
        private void refreshpictime()
        {
            int j = contorl.countpictime();
            for (int i = 1; i < j + 1; i++)
            {
                addpictime(pictimename + i.ToString());
            }
        }
        /// <summary>
        /// Same numbered walk for LCD buttons, from lcdbutton1 to lcdbuttonN.
        /// </summary>
        private void refreshlcdbutton()
        {
            int j = contorl.countlcdbutton();
            for (int i = 1; i < j + 1; i++)
            {
                addlcdbutton(lcdbuttonname + i.ToString());
            }
        }

        /// <summary>
        /// Same numbered walk for cache buttons, from cachebutton1 to cachebuttonN.
        /// </summary>
        private void refreshcachebutton()
        {
            int j = contorl.countcachebutton();
            for (int i = 1; i < j + 1; i++)
            {
                addcachebutton(cachebuttonname + i.ToString());
            }
        }

        /// <summary>
        /// Restores the stored background into BackgroundImagepath, brackgroudimage and the LCD
        /// panel; without a stored background file the panel is white.
        /// </summary>
        private void refreshlcdback()
        {
            // The stored path is joined to tempsavefloder with no separator added, so it has to
            // carry its own leading separator.
            BackgroundImagepath = contorl.readlcdback();
            if (!string.IsNullOrEmpty(BackgroundImagepath) && File.Exists(tempsavefloder + BackgroundImagepath))
            {
                brackgroudimage = shengchengbrackgroudimage(tempsavefloder + BackgroundImagepath);
            }
            else
            {
                BackgroundImagepath = "";
                // The fallback is an opaque white bitmap the size of panel_LCD.
                brackgroudimage = new Bitmap(panel_LCD.Size.Width, panel_LCD.Size.Height);
                Graphics gr = Graphics.FromImage(brackgroudimage);
                gr.Clear(Color.FromArgb(255, 255, 255, 255));
                gr.Dispose();
            }
            // The panel gets its own copy, so brackgroudimage stays a separate bitmap for GetPart
            // and for the copies handed to worker threads.
            panel_LCD.BackgroundImage = new Bitmap(brackgroudimage, brackgroudimage.Size);
        }

        /// <summary>
        /// A new LCD button record with the defaults that contorl.readlcdbutton starts from
        /// (names are numbered from 1, so number 0 is never stored).
        /// </summary>
        private struct_LCD_button struct_LCD_buttoninit()
        {
            // Reading number 0 gives the default record, whose font is then replaced by the form's
            // thisFont.
            struct_LCD_button lcdbutton = contorl.readlcdbutton(lcdbuttonname + "0");
            lcdbutton.text_font = thisFont;
            return lcdbutton;
        }

        /// <summary>
        /// A new LCD clock record with the defaults that contorl.readlcdtime starts from.
        /// </summary>
        private struct_LCD_time struct_LCD_timeinit()
        {
            return contorl.readlcdtime(lcdtimename + "0");
        }

        /// <summary>
        /// Makes sure a clock exists and then shows each stored clock. When none is stored,
        /// lcdtime1 is first built from the template files in datapath and written to contorl.
        /// </summary>
        private void refreshlcdtime()
        {
            int j = contorl.countlcdtime();
            if (j == 0)
            {
                Form1.struct_LCD_time tem = new struct_LCD_time();
                tem.name = "lcdtime1";

                tem.size = lcdtimesize;
                // Any old lcdtime1 folder is deleted together with its content, so the template
                // files are copied into a fresh folder.
                if (Directory.Exists(tempsavefloder + "\\" + tem.name))
                    Directory.Delete(tempsavefloder + "\\" + tem.name, true);
                Directory.CreateDirectory(tempsavefloder + "\\" + tem.name);
                string[] fileName = Directory.GetFiles(Form1.datapath + "\\" + "time1", "*.*", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < fileName.Count(); i++)
                {
                    // The target file name is the part after the last '\' or '/', so each template
                    // file keeps its own name inside the new folder.
                    File.Copy(fileName[i], tempsavefloder + "\\" + tem.name + "\\" + fileName[i].Split('\\', '/')[fileName[i].Split('\\', '/').Count() - 1], true);
                }
                // Stored relative to tempsavefloder with a leading separator, in the same form
                // that the image path is joined to elsewhere.
                tem.folder_path = "\\" + tem.name;
                tem.image_path = pictimegroup(tem.size, tempsavefloder + "\\" + tem.name, false, false);
                tem.backcolor = backcolor;
                tem.backcolorpath ="";
                tem.backcolorindex = -1;
                // The new clock is placed at the shared staticlcdtime1location.
                tem.location = staticlcdtime1location;
                contorl.writelcdtime(tem);
                // Counted again so that the loop below includes the clock just written.
                j = contorl.countlcdtime();
            }
            for (int i = 1; i < j + 1; i++)
            {
                addlcdtime(lcdtimename + i.ToString());
            }
        }

        /// <summary>
        /// Removes the record called name from whichever of list_pic_button, list_pic_time or
        /// list_LCD_time ob is. The list is found by comparing ob's first element with each list's
        /// first element, so ob must hold at least one element. Each record after the removed one
        /// takes the name of the record before it, which keeps names numbered without gaps, as
        /// deletepanel does for the panels.
        /// </summary>
        private void deleteonelist(ArrayList ob, string name)
        {
            int i = 0;
            // Equals on the boxed records compares their values, so the branch is chosen by
            // content; the first list whose first record equals ob[0] is the one changed.
            if (list_pic_button.Count > 0 && ob[0].Equals((Form1.struct_pic_button)list_pic_button[0]))
            {
                for (i = 0; i < list_pic_button.Count; i++)
                {
                    if (((Form1.struct_pic_button)list_pic_button[i]).name == name)
                    {
                        // Shift example: with a1, a2, a3 and name a2, the a3 record is renamed a2
                        // and put at index 1. The loop then stops at i = 2 and the last slot is
                        // removed, leaving a1 and the old a3 record, now named a2.
                        if (i + 1 < list_pic_button.Count)
                            for (; i + 1 < list_pic_button.Count; i++)
                            {
                                // The records are structs boxed in the ArrayList, so the changed
                                // copy has to be put back with RemoveAt and Insert.
                                Form1.struct_pic_button tem = ((Form1.struct_pic_button)list_pic_button[i + 1]);
                                tem.name = ((Form1.struct_pic_button)list_pic_button[i]).name;
                                list_pic_button.RemoveAt(i);
                                list_pic_button.Insert(i, tem);
                            }
                        // Also reached directly when the match is the last element.
                        list_pic_button.RemoveAt(i);
                    }
                }
            }
            else if (list_pic_time.Count > 0 && ob[0].Equals((Form1.struct_pic_time)list_pic_time[0]))
            {
                for (i = 0; i < list_pic_time.Count; i++)
                {
                    if (((Form1.struct_pic_time)list_pic_time[i]).name == name)
                    {
                        if (i + 1 < list_pic_time.Count)
                            for (; i + 1 < list_pic_time.Count; i++)
                            {
                                Form1.struct_pic_time tem = ((Form1.struct_pic_time)list_pic_time[i + 1]);
                                tem.name = ((Form1.struct_pic_time)list_pic_time[i]).name;
                                list_pic_time.RemoveAt(i);
                                list_pic_time.Insert(i, tem);
                            }
                        list_pic_time.RemoveAt(i);
                    }
                }
            }
            else if (list_LCD_time.Count > 0 && ob[0].Equals((Form1.struct_LCD_time)list_LCD_time[0]))
            {
                for (i = 0; i < list_LCD_time.Count; i++)
                {
                    if (((Form1.struct_LCD_time)list_LCD_time[i]).name == name)
                    {
                        if (i + 1 < list_LCD_time.Count)
                            for (; i + 1 < list_LCD_time.Count; i++)
                            {
                                Form1.struct_LCD_time tem = ((Form1.struct_LCD_time)list_LCD_time[i + 1]);
                                tem.name = ((Form1.struct_LCD_time)list_LCD_time[i]).name;
                                list_LCD_time.RemoveAt(i);
                                list_LCD_time.Insert(i, tem);
                            }
                        list_LCD_time.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Context-menu delete for a picture button. The panel that opened the menu gives the name;
        /// its image file and stored record are deleted, its list entry is removed, and the panels
        /// after it are renumbered.
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           string name= ((Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl).Name;
           struct_pic_button bt = contorl.readpicbutton(name);
           string path = bt.image_path;
           // image_path is used as stored, without tempsavefloder in front.
           File.Delete(path);
           contorl.deletepicbutton(name);
           deleteonelist(list_pic_button,name);

           deletepanel(panel_按键, name);
        }

        /// <summary>
        /// Removes the control called name from ob and renames later controls with the same prefix
        /// one number down. For example, deleting picbutton2 from picbutton1 to picbutton4 renames
        /// picbutton3 to picbutton2 and picbutton4 to picbutton3. name must be one of the five
        /// prefixes followed by a number, or int.Parse throws after the control is already removed.
        /// </summary>
        private void deletepanel(Panel ob,string name)
        {
            ob.Controls.Remove(ob.Controls[name]);
            // Removing every known prefix leaves only the number, so picbutton12 gives 12.
            int size = int.Parse(name.Replace(picbuttonname, "").Replace(pictimename, "").Replace(lcdbuttonname, "").Replace(cachebuttonname, "").Replace(lcdtimename, "").Trim());
            // Removing that number from the name leaves the prefix, so picbutton12 gives
            // picbutton.
            string 原始开头 = name.Replace(size.ToString(), "");
            for (int i = 0; i < ob.Controls.Count; i++)
            {
                int tmpsize;
                // Controls whose name without the prefix is not a number are skipped. For example,
                // lcdbutton3 does not parse after picbutton is removed, so other kinds of items
                // are never renamed.
                if (int.TryParse(ob.Controls[i].Name.Replace(原始开头, ""), out tmpsize))
                {
                    string headname = ob.Controls[i].Name.Replace(tmpsize.ToString(), "");
                    if (原始开头 == headname && tmpsize > size)
                    {
                        ob.Controls[i].Name = headname + (tmpsize - 1).ToString();
                    }
                }
            }
        }
                
        /// <summary>
        /// Removes all picture buttons: both button panels, the stored records and the list are
        /// cleared. The template folder is deleted and made again empty before morenpicbutton runs
        /// and refreshpicbutton rebuilds the panels from contorl.
        /// </summary>
        private void 删除全部1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panel_按键.Controls.Clear();
            panel_按键2.Controls.Clear();

            contorl.deleteallpicbutton();
            list_pic_button.Clear();
            if (Directory.Exists(AddButtonTemplate.anjianpath))
                Directory.Delete(AddButtonTemplate.anjianpath, true);
            Directory.CreateDirectory(AddButtonTemplate.anjianpath);

            morenpicbutton();
            refreshpicbutton();

        }


        /// <summary>
        /// Handles a size change of an LCD item. A clock is forced back to lcdtimesize. An LCD
        /// button is given the place and size from startpointandsize, checked for overlap, and,
        /// when changed, saved and redrawn on a new thread. During a drag
        /// (DragComponent.lCtrlmoving) only the four text boxes are updated.
        /// </summary>
        public void LCD_panel_SizeChanged(object sender, EventArgs e)
        {
            
            textBox_lcdbutton_h.Text = ((Control)sender).Height.ToString();
            textBox_lcdbutton_w.Text = ((Control)sender).Width.ToString();
            textBox_lcdbutton_x.Text = ((Control)sender).Location.X.ToString();
            textBox_lcdbutton_y.Text = ((Control)sender).Location.Y.ToString();
            if (DragComponent.lCtrlmoving) return;
            string name = ((Control)sender).Name;
            // Removing the prefixes leaves the number, and removing that number from the name
            // leaves the prefix, so lcdbutton12 gives 12 and then lcdbutton. A name with neither
            // prefix is removed whole, gives an empty string and matches neither branch.
            string ispure = name.Replace(name.Replace(lcdbuttonname, "").Replace(lcdtimename,""), "");
            if (ispure == lcdtimename)
            {
                for (int i = 0; i < list_LCD_time.Count; i++)
                {
                    // The handler is taken off while the size is reset, so the assignment does not
                    // run this method again.
                    if (((Form1.struct_LCD_time)list_LCD_time[i]).name == name)
                    {
                        ((Control)sender).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                        ((Control)sender).Size=lcdtimesize;
                        ((Control)sender).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                    }
                }
            }
            else if (ispure == lcdbuttonname)
            {
                // A place or size that differs from the stored one is a change, also one that is
                // already on the grid.
                struct_LCD_button stored = contorl.readlcdbutton(name);
                bool ischange = ((Control)sender).Location != stored.location || ((Control)sender).Size != stored.size;
                Size size1; Point location1;
                // startpointandsize gives the place and size the button may have, worked out from
                // its own place and size, the clock location and the LCD size. Where these differ
                // from the current ones, the control is moved or resized to them.
                startpointandsize(((Control)sender).Location, staticlcdtime1location, ((Control)sender).Size, staticpanel_LCDSize, out size1, out location1);
                if (((Control)sender).Location != location1)
                {
                    // Both location handlers are detached while the place is set, so neither one
                    // fires for this change.
                    ischange = true;
                    ((Control)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                    ((Control)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                    ((Control)sender).Location=location1;
                    ((Control)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                    ((Control)sender).LocationChanged += new EventHandler(lcdbuttonsizechange2);
                    textBox_lcdbutton_x.Text = ((Control)sender).Location.X.ToString();
                    textBox_lcdbutton_y.Text = ((Control)sender).Location.Y.ToString();

                }
                if (((Control)sender).Size != size1)
                {
                    ischange = true;
                    ((Control)sender).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                    ((Control)sender).Size=size1;
                    ((Control)sender).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                    textBox_lcdbutton_h.Text = ((Control)sender).Height.ToString();
                    textBox_lcdbutton_w.Text = ((Control)sender).Width.ToString();
                }
                // Every other control on panel_LCD is tested with findoverlap. The first overlap
                // puts the button back to startloc and startsize with the handlers detached,
                // cancels the save and shows message 204.
                for (int i = 0; i < panel_LCD.Controls.Count; i++)
                {
                    //重叠性检测
                    if ((Control)(sender) == (Control)panel_LCD.Controls[i])
                    { }
                    else if (findoverlap(((Control)sender).Location, (panel_LCD.Controls[i]).Location, ((Control)sender).Size, (panel_LCD.Controls[i]).Size))
                    {
                        ((Control)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                        ((Control)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                        ((Control)sender).Location = startloc;
                        ((Control)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                        ((Control)sender).LocationChanged += new EventHandler(lcdbuttonsizechange2);
                        ((Control)sender).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                        ((Control)sender).Size = startsize;
                        ((Control)sender).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                        ischange = false;
                        string tishistr; LCDpingbianji.selfmessagebox pingbimessagebox;
                        switch (cureentlanguage)
                        {
                            case 1:
                                tishistr = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                break;
                            case 2:
                                tishistr = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                break;
                            case 0:
                                tishistr = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                break;
                            default:
                                tishistr = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  "; 
                                break;
                        }
                        pingbimessagebox = new LCDpingbianji.selfmessagebox(tishistr + errorstr + "204)");
                        (pingbimessagebox as Form).ShowDialog();
                        (pingbimessagebox as Form).Dispose();
                        break;
                    }
                }
                // The redraw uses the stored record with the new size and place put in;
                // writelcdbutton saves that record after the thread is started.
                if (ischange)
                {
                    struct_LCD_button temp;
                    temp = contorl.readlcdbutton(name);
                    temp.size = (((Control)sender)).Size;
                    temp.location = (((Control)sender)).Location;

                    btpar canshu = new btpar();
                    canshu.panelname = (((Control)sender)).Name;
                    // The worker gets a copy of the shared background, not brackgroudimage itself.
                    canshu.brackimage = new Bitmap(brackgroudimage);
                    canshu.backc = temp.backcolor;
                    // The back image is read from the button's folder at its stored pixel size,
                    // while the location handler scales it to temp.size first.
                    FileStream fs = new FileStream(tempsavefloder + "\\" + temp.name + temp.image_path_back, FileMode.Open);
                    canshu.back = new Bitmap(fs); fs.Close();
                    canshu.back_size = temp.size;
                    canshu.back_location = temp.location;
                    canshu.enter_path = tempsavefloder + "\\" + temp.name + temp.tubiaopath;
                    // The icon file is optional; without it, enter is null.
                    if (File.Exists(canshu.enter_path))
                    {
                        FileStream fs2 = new FileStream(canshu.enter_path, FileMode.Open);
                        canshu.enter = new Bitmap(fs2); fs2.Close();
                       
                    }
                    else  canshu.enter = null;
                    canshu.selected_enter = true;
                    canshu.xishu = temp.xishu;
                    canshu.text = temp.text;
                    canshu.textcolor = temp.text_color;
                    canshu.tubiaotext = temp.text_Enter;
                    canshu.tubiaotext_color = temp.text_Enter_color;
                    canshu.label2size = (labelTEXTsize)temp.label2size;
                    // threadbt draws on a new thread, so this handler returns without waiting for
                    // the image.
                    Thread thr = new Thread(new ParameterizedThreadStart(threadbt));
                    thr.Start(canshu);


                    bordercolorchange(bordercolor);
                    contorl.writelcdbutton(temp);
                }
            }       
            textBox_lcdbutton_x.Text = ((Control)sender).Location.X.ToString();
            textBox_lcdbutton_y.Text = ((Control)sender).Location.Y.ToString();
            textBox_lcdbutton_h.Text = ((Control)sender).Height.ToString();
            textBox_lcdbutton_w.Text = ((Control)sender).Width.ToString();
            
        }


        /// <summary>
        /// Handles a move of an LCD item. A clock is kept inside the LCD, checked for overlap, then
        /// saved and redrawn at once on the UI thread. An LCD button is placed by
        /// startpointandsize, checked for overlap, and, when changed, saved and redrawn on a new
        /// thread. During a drag only the text boxes are updated.
        /// </summary>
        public void LCD_panel_LocationChanged(object sender, EventArgs e)
        {
            textBox_lcdbutton_h.Text = ((Control)sender).Height.ToString();
            textBox_lcdbutton_w.Text = ((Control)sender).Width.ToString();
            textBox_lcdbutton_x.Text = ((Control)sender).Location.X.ToString();
            textBox_lcdbutton_y.Text = ((Control)sender).Location.Y.ToString();
            if (DragComponent.lCtrlmoving) return;
            Control c = sender as Control;
            string name = ((Control)sender).Name;
            string ispure = name.Replace(name.Replace(lcdbuttonname, "").Replace(lcdtimename, ""), "");
            if (ispure == lcdtimename)
            {
                //检测该类型UI元集合是否全部在Panel_LCD内，在直接绘制，不在将UI元移动至最近位置再绘制。
                Point location1;
                location1 = startpoint(((Control)sender).Location, ((Control)sender).Size, staticpanel_LCDSize);

                // A clock at its stored place and fully inside the LCD is left as it is; one moved
                // elsewhere is checked for overlap, saved and redrawn.
                if (((Control)sender).Location != location1 || ((Control)sender).Location != contorl.readlcdtime(name).location)
                {
                    ((Control)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                    ((Control)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange2);

                    ((Control)sender).Location=location1;
                    ((Control)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                    ((Control)sender).LocationChanged += new EventHandler(lcdbuttonsizechange2);
                    // Overlap is tested after the clock has been moved into the LCD. An overlap
                    // puts back only the place, since a move does not change the size, and shows
                    // message 203.
                    bool ischange = true;
                    for (int i = 0; i < panel_LCD.Controls.Count; i++)
                    {
                        //重叠性检测
                        if (((Control)(sender)) == panel_LCD.Controls[i])
                        { }
                        else if (findoverlap(((Control)sender).Location, (panel_LCD.Controls[i]).Location, ((Control)sender).Size, (panel_LCD.Controls[i]).Size))
                        {
                            ((Control)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                            ((Control)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                            ((Control)sender).Location = startloc;
                            ((Control)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                            ((Control)sender).LocationChanged += new EventHandler(lcdbuttonsizechange2);
                            ischange = false;

                            string tishistr; LCDpingbianji.selfmessagebox pingbimessagebox;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    tishistr = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                    break;
                                case 2:
                                    tishistr = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                    break;
                                case 0:
                                    tishistr = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                    break;
                                default:
                                    tishistr = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  ";
                                    break;
                            }
                            pingbimessagebox = new LCDpingbianji.selfmessagebox(tishistr + errorstr + "203)");
                            (pingbimessagebox as Form).ShowDialog();
                            (pingbimessagebox as Form).Dispose();
                            break;
                        }
                    }
                   
                    
                    if (ischange)
                    {
                        // The record is a boxed struct, so the changed copy replaces the list
                        // entry through RemoveAt and Insert. The new place also becomes
                        // staticlcdtime1location for the button handlers.
                        for (int i = 0; i < list_LCD_time.Count; i++)
                        {
                            if (((Form1.struct_LCD_time)list_LCD_time[i]).name == name)
                            {
                                Form1.struct_LCD_time temp = ((Form1.struct_LCD_time)list_LCD_time[i]);
                                temp.location = ((Control)sender).Location;
                                staticlcdtime1location = temp.location;
                                list_LCD_time.RemoveAt(i);
                                list_LCD_time.Insert(i, temp);
                                contorl.writelcdtime(temp);
                                FileStream fs = new FileStream(tempsavefloder + "\\" + temp.name + temp.image_path, FileMode.Open);
                                Bitmap bitmap;
                                bitmap = new Bitmap(fs);
                                fs.Close();
                                bitmap = new Bitmap(bitmap, temp.size);
                                // Here the fill colour is composed with the clock image before the
                                // background part at the new place is added, the reverse of the
                                // argument order used in addlcdtime.
                                if (temp.backcolor.A != 0)
                                {
                                    Bitmap tmpbitmap = new Bitmap(temp.size.Width, temp.size.Height);
                                    Graphics g = Graphics.FromImage(tmpbitmap);
                                    g.Clear(temp.backcolor);
                                    bitmap = hechengtupian(tmpbitmap, bitmap, temp.size, temp.size, new Point(0, 0));
                                    g.Dispose(); tmpbitmap.Dispose();
                                }
                                // The background part is cut again, because the area under the
                                // clock depends on its location.
                                Bitmap zongjiemianclone = GetPart(brackgroudimage, 0, 0, temp.size.Width, temp.size.Height, temp.location.X, temp.location.Y);
                                bitmap = hechengtupian(zongjiemianclone, bitmap, temp.size, temp.size, new Point(0, 0));
                                zongjiemianclone.Dispose();

                                ((Panel)sender).BackgroundImage = bitmap;
                                bordercolorchange(bordercolor);
                            }
                        }
                    }
                }
            }
            else
            {
                //图片按钮在一个范围内移动
                Point mousepoint = Control.MousePosition;
                // The pointer position was taken on entry, in screen coordinates, for the cache
                // panel test below. A record with an empty name stops the handler before the final
                // text box update.
                struct_LCD_button stored = contorl.readlcdbutton(name);
                if (stored.name == "") return;
                // A place that differs from the stored one is a change, also one already on the grid.
                bool ischange = ((Control)sender).Location != stored.location;
                Size size1; Point location1;
                startpointandsize(((Control)sender).Location, staticlcdtime1location, ((Control)sender).Size, staticpanel_LCDSize, out size1, out location1);
                // Only LCD_panel_LocationChanged is detached here, so lcdbuttonsizechange2 stays
                // attached during this move.
                if (((Control)sender).Location != location1)
                {
                    ischange = true;

                    ((Control)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                    ((Control)sender).Location=location1;
                    ((Control)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);

                }
                if (((Control)sender).Size != size1)
                {
                    ischange = true;
                    ((Control)sender).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                    ((Control)sender).Size=size1;
                    ((Control)sender).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                }
                for (int i = 0; i < panel_LCD.Controls.Count; i++)
                {
                    //重叠检测
                    if ((Control)(sender) == (Control)panel_LCD.Controls[i])
                    { }
                    else if (findoverlap(((Control)sender).Location, (panel_LCD.Controls[i]).Location, ((Control)sender).Size, (panel_LCD.Controls[i]).Size))
                    {
                        ((Control)sender).LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                        ((Control)sender).LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                        ((Control)sender).Location = startloc;
                        ((Control)sender).LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                        ((Control)sender).LocationChanged += new EventHandler(lcdbuttonsizechange2);
                        ((Control)sender).SizeChanged -= new EventHandler(LCD_panel_SizeChanged);
                        ((Control)sender).Size = startsize;
                        ((Control)sender).SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                        ischange = false;
                        // The message is shown and the loop left only when the pointer is outside
                        // the cache panel's screen rectangle. Over the cache panel the button is
                        // put back silently and the loop goes on testing the remaining controls.
                        if (!(mousepoint.X < flowLayoutPanel_cache.PointToScreen(new Point(0, 0)).X + flowLayoutPanel_cache.Width 
                            && mousepoint.X > flowLayoutPanel_cache.PointToScreen(new Point(0, 0)).X
                              && mousepoint.Y < flowLayoutPanel_cache.PointToScreen(new Point(0, 0)).Y + flowLayoutPanel_cache.Height
                            && mousepoint.Y > flowLayoutPanel_cache.PointToScreen(new Point(0, 0)).Y))
                        {
                            string tishistr; LCDpingbianji.selfmessagebox pingbimessagebox;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    tishistr = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                    break;
                                case 2:
                                    tishistr = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                    break;
                                case 0:
                                    tishistr = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                    break;
                                default:
                                    tishistr = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  ";
                                    break;
                            }
                            pingbimessagebox = new LCDpingbianji.selfmessagebox(tishistr + errorstr + "202)");
                            (pingbimessagebox as Form).ShowDialog();
                            (pingbimessagebox as Form).Dispose();
                            break;
                        }
                    }
                }
                if (ischange)
                {
                    struct_LCD_button temp;
                    temp = contorl.readlcdbutton(name);
                    temp.location = ((Control)sender).Location;
                    temp.size = ((Control)sender).Size;
                    contorl.name123 = name;
                    contorl.temp123 = temp;



                    // Saved before the redraw starts, unlike in the size handler, where the write
                    // follows the thread start.
                    contorl.writelcdbutton(temp);
                    FileStream fs = new FileStream(tempsavefloder + "\\" + temp.name + temp.image_path_back, FileMode.Open);
                    Bitmap bitmap = new Bitmap(fs); fs.Close();


                    btpar canshu = new btpar();
                    canshu.panelname = (((Control)sender)).Name;
                    canshu.brackimage = new Bitmap(brackgroudimage);
                    canshu.backc = temp.backcolor;
                    // The back image is scaled to the new size, and the bitmap loaded from the
                    // file is freed.
                    canshu.back = new Bitmap(bitmap, temp.size); bitmap.Dispose();
                    canshu.back_size = temp.size;
                    canshu.back_location = temp.location;
                    canshu.enter_path = tempsavefloder + "\\" + temp.name + temp.tubiaopath;
                    if (File.Exists(canshu.enter_path))
                    {
                        FileStream fs2 = new FileStream(canshu.enter_path, FileMode.Open);
                        canshu.enter = new Bitmap(fs2); fs2.Close();
                    }
                    else canshu.enter = null;
                    canshu.selected_enter = true;
                    canshu.xishu = temp.xishu;
                    canshu.text = temp.text;
                    canshu.textcolor = temp.text_color;
                    canshu.tubiaotext = temp.text_Enter;
                    canshu.tubiaotext_color = temp.text_Enter_color;
                    canshu.label2size = (labelTEXTsize)temp.label2size; 
                    Thread thr = new Thread(new ParameterizedThreadStart(threadbt));
                    thr.Start(canshu);
                    bordercolorchange(bordercolor);
                }
            }
            // The text boxes end with the final place and size, after any snapping or putting
            // back.
            textBox_lcdbutton_h.Text = ((Control)sender).Height.ToString();
            textBox_lcdbutton_w.Text = ((Control)sender).Width.ToString();
            textBox_lcdbutton_x.Text = ((Control)sender).Location.X.ToString();
            textBox_lcdbutton_y.Text = ((Control)sender).Location.Y.ToString();
        }
   
    
        /// <summary>
        /// Rebuilds the command table: the rows are cleared and command.Initialization runs. Then
        /// each stored command, taken by index from 0 to count minus 1, is read by its name and
        /// passed to refresshcommand.
        /// </summary>
        private void refreshcommand()
        {
            command.commandtable.Rows.Clear();
            command.Initialization();
            int num = contorl.countcommand();
            for (int i = 0; i < num; i++)
            {
                string name = contorl.indextonamecommand(i);
                string temp = contorl.readcommand(name);
                command.refresshcommand(name, temp);
            }
        }
    }
}
