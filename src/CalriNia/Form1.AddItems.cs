/*
 * Turns stored button and clock definitions, read through contorl, into panels on the editor's
 * surfaces: LCD buttons on panel_LCD, cache tiles in flowLayoutPanel_cache, picture buttons in
 * panel_按键 or panel_按键2, and the clock in panel_时间. Dropping a cache tile inside the LCD area
 * makes a new LCD button: its files move from the temp area into its own folder and the tile's
 * folder is removed. LCD and cache button images are rendered on worker threads: each call packs
 * its inputs into a btpar, and threadbt hands the finished bitmap to m_comm_MessageEvent. The
 * clock image is composed by pictimegroup. That method writes the shared static pictimemembersize
 * and pictimememberstart before it uses them.
 */
namespace CalriNia {
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.IO;
  using System.Threading;
  using System.Windows.Forms;
  using System.Linq;
  using LCDpingbianji;

  public partial class Form1 : Form {
    /// <summary>
    /// Ends a press on a cache tile. In selection mode it toggles the tiles under the rubber band.
    /// Otherwise a drop inside the LCD area turns the tile into a new LCD button. Button slots, the
    /// LCD entry, its folder and the cache folders are all updated here.
    /// </summary>
    private void cache_MyMouseUp(object sender, MouseEventArgs e)
    {
      // The flag is set for the whole handler, so a second MouseUp that arrives while this one
      // runs returns at once. Each normal exit path below clears it again. An exception leaves it
      // set.
      if (cache_MyMouseUping)
        return;
      cache_MyMouseUping = true;
      if (e.Button == MouseButtons.Left)
      {
        if (cacheselectenable)
        {
          // Drawing the same reversible frame a second time inverts it back, which erases the
          // dashed selection outline left on screen by the move handler.
          ControlPaint.DrawReversibleFrame(selectRectangle, Color.Transparent, FrameStyle.Dashed);
          // Center of the selection rectangle. For example, X=10, Y=20, Width=101, Height=51 gives
          // (10+50, 20+25) = (60,45). isselectpanel receives this center and the size, not the
          // corner.
          Point point1 = new Point(selectRectangle.X + (selectRectangle.Width - 1) / 2, selectRectangle.Y + (selectRectangle.Height - 1) / 2);
          Size size = selectRectangle.Size;
          // Child 0 is the title tile button_biaoti, a Button and not a cache panel.
          for (int index = 1; index < flowLayoutPanel_cache.Controls.Count; ++index)
            {
              // Each tile's screen origin and size are compared with the selection. Index 0 is
              // skipped as the loop starts at 1.
              if (isselectpanel(flowLayoutPanel_cache.Controls[index].PointToScreen(new Point(0, 0)), flowLayoutPanel_cache.Controls[index].Size, point1, size))
              {
                  // A tile that already carries a "cb" check box is deselected: its name leaves
                  // cacheselectlist and the box is removed. Otherwise the tile is added to
                  // cacheselectlist and a ticked box is placed in its corner, so each pass toggles
                  // each hit tile.
                  if (((Panel)flowLayoutPanel_cache.Controls[index]).Controls.Find("cb", false).Count() > 0)
                  {
                      cacheselectlist.Remove(flowLayoutPanel_cache.Controls[index].Name);
                      ((Panel)flowLayoutPanel_cache.Controls[index]).Controls.RemoveByKey("cb");
                  }
                  else
                  {
                      cacheselectlist.Add(flowLayoutPanel_cache.Controls[index].Name);
                      CheckBox checkBox = new CheckBox();
                      checkBox.Name = "cb";
                      checkBox.Parent = flowLayoutPanel_cache.Controls[index];
                      // With AutoCheck off, clicking the box does not clear the tick by itself.
                      // Selection state is held in cacheselectlist and the presence of the
                      // control, and clicks go to cb_cache_MouseClick.
                      checkBox.AutoCheck = false;
                      checkBox.AutoSize = false;
                      checkBox.Text = "";
                      checkBox.Checked = true;
                      checkBox.Location = new Point(0, -2);
                      checkBox.Size = new Size(16, 16);
                      checkBox.MouseClick += new MouseEventHandler(cb_cache_MouseClick);
                  }
              }
            }
        }
        else
        {
          Point mousephyplace = new Point(Control.MousePosition.X, Control.MousePosition.Y);
          // Erases the drag frame at its last drawn position, which the move handler keeps in
          // cachelastRectangle.
          ControlPaint.DrawReversibleFrame(cachelastRectangle, Color.Transparent, FrameStyle.Dashed);
          Point point2 = panel_LCD.PointToScreen(new Point(0, 0));
          // Inclusive screen-coordinate test of the cursor against panel_LCD's bounds. A drop
          // anywhere else ends without changes.
          if (mousephyplace.X <= point2.X + panel_LCD.Width && mousephyplace.X >= point2.X && (mousephyplace.Y <= point2.Y + panel_LCD.Height && mousephyplace.Y >= point2.Y))
          {
            if (((Control) sender).Parent.Name == flowLayoutPanel_cache.Name)
            {
              Panel panel = new Panel();
              // The new LCD button is numbered one past the current LCD button count, for example
              // lcdbuttonname + "4" when three exist.
              panel.Name = lcdbuttonname + (contorl.countlcdbutton() + 1).ToString();
              panel.BorderStyle = BorderStyle.Fixed3D;
              panel.Width = cachedownRectangle.Width;
              panel.Height = cachedownRectangle.Height;
              // Converts the cursor to panel_LCD client coordinates and subtracts the offset at
              // which the tile was grabbed, so that point stays under the cursor. With the LCD
              // origin at screen (100,200), the cursor at (250,300) and a grab offset of (10,5),
              // the result is (140,95).
              panel.Location = new Point(mousephyplace.X - panel_LCD.PointToScreen(new Point(0, 0)).X - cachepresslocation.X, mousephyplace.Y - panel_LCD.PointToScreen(new Point(0, 0)).Y - cachepresslocation.Y);
              Size size;
              Point location2;
              // startpointandsize returns the location and size that replace the proposed ones,
              // given the LCD size and staticlcdtime1location.
              startpointandsize(panel.Location, staticlcdtime1location, panel.Size, panel_LCD.Size, out size, out location2);
              panel.Location = location2;
              panel.Size = size;
              // The new panel has no parent yet, so it is checked only against the controls
              // already on the LCD. Any overlap cancels the drop.
              for (int index = 0; index < panel_LCD.Controls.Count; ++index)
              {
                if (findoverlap(panel.Location, panel_LCD.Controls[index].Location, panel.Size, panel_LCD.Controls[index].Size))
                      {
                          // The unattached panel is disposed before the message, so nothing is
                          // left behind when the handler returns.
                          panel.Dispose();
                          string str;
                          switch (cureentlanguage)
                          {
                              case 1:
                                  str = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                  break;
                              case 2:
                                  str = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                  break;
                              case 0:
                                  str = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                  break;
                              default:
                                  str = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  ";
                                  break;
                          }
                          selfmessagebox selfmessagebox = new selfmessagebox(str + errorstr + "43)");
                          selfmessagebox.ShowDialog();
                          selfmessagebox.Dispose();
                          cache_MyMouseUping = false;
                          return;
                      }
              }

              // The cache entry of the dragged tile supplies the button's look. Its name, size and
              // location are then replaced with the new LCD values, while source paths below are
              // built from r_struct_LCD_button.name.
              struct_LCD_button r_struct_LCD_button = contorl.readcachebutton(((Control) sender).Name);
              struct_LCD_button struct_LCD_button = r_struct_LCD_button;
              struct_LCD_button.name = panel.Name;
              struct_LCD_button.size = panel.Size;
              struct_LCD_button.location = panel.Location;

              btpar btpar = new btpar();
              btpar.panelname = panel.Name;
              // The worker thread disposes brackimage, back and enter when done, so it gets its
              // own copy of the shared background.
              btpar.brackimage = new Bitmap(brackgroudimage);
              btpar.backc = r_struct_LCD_button.backcolor;
              FileStream fileStream1 = new FileStream(tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.image_path_back, FileMode.Open);
              btpar.back = new Bitmap(fileStream1);
              fileStream1.Close();
              btpar.back_size = panel.Size;
              btpar.back_location = panel.Location;
              btpar.enter_path = tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.tubiaopath;
              // The icon file is optional; without it the renderer gets a null icon.
              if (File.Exists(btpar.enter_path))
              {
                FileStream fileStream2 = new FileStream(btpar.enter_path, FileMode.Open);
                btpar.enter = new Bitmap(fileStream2);
                fileStream2.Close();
              }
              else
                btpar.enter = null;
              btpar.selected_enter = true;
              btpar.xishu = r_struct_LCD_button.xishu;
              btpar.text = r_struct_LCD_button.text;
              btpar.textcolor = r_struct_LCD_button.text_color;
              btpar.tubiaotext = r_struct_LCD_button.text_Enter;
              btpar.tubiaotext_color = r_struct_LCD_button.text_Enter_color;
              btpar.label2size = (labelTEXTsize)r_struct_LCD_button.label2size;
              // Rendering runs on a separate thread and does not block the UI; the finished bitmap
              // arrives later through m_comm_MessageEvent keyed by panel name.
              new Thread(threadbt).Start(btpar);
              panel.BackgroundImageLayout = ImageLayout.Zoom;
              // Slots 0 to 39 are the only accepted ones, which caps the LCD at 40 buttons.
              byte newbuttonindex = getnewbuttonindex();
              if (newbuttonindex < 0 || newbuttonindex > 39)
              {
                        string str;
                        switch (cureentlanguage)
                        {
                            case 1:
                                str = "按键数量不能超出40个。";
                                break;
                            case 2:
                                str = "按鍵數量不能超出40個。";
                                break;
                            case 0:
                                str = "Button number cannot exceed 40.";
                                break;
                            default:
                                str = "Button number cannot exceed 40.";
                                break;

                        }
                        selfmessagebox selfmessagebox = new selfmessagebox(str + errorstr + "36)");
                selfmessagebox.ShowDialog();
                selfmessagebox.Dispose();
                cache_MyMouseUping = false;
                return;
              }
              // The slot number is stored both as the panel's TabIndex and in the entry, and is
              // marked used in arrbuttonindex.
              panel.TabIndex = newbuttonindex;
              struct_LCD_button.buttonindex = newbuttonindex;
              arrbuttonindex[newbuttonindex] = true;
              struct_LCD_button.select = false;

              // The button's folder is deleted and recreated, so files left by an earlier button
              // of the same name cannot mix with the copied ones.
              if (Directory.Exists(tempsavefloder + "\\" + struct_LCD_button.name))
                Directory.Delete(tempsavefloder + "\\" + struct_LCD_button.name, true);
              Directory.CreateDirectory(tempsavefloder + "\\" + struct_LCD_button.name);
              // The background image is copied from the tile's temp-area folder; the icon and
              // second icon are copied only when they exist. Existing targets are overwritten.
              File.Copy(tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.image_path_back, tempsavefloder + "\\" + struct_LCD_button.name + struct_LCD_button.image_path_back, true);
              if (File.Exists(tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.tubiaopath))
                File.Copy(tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.tubiaopath, tempsavefloder + "\\" + struct_LCD_button.name + struct_LCD_button.tubiaopath, true);
              if (File.Exists(tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.tubiaopathsecond))
                File.Copy(tempsavefloder + temparea + "\\" + r_struct_LCD_button.name + r_struct_LCD_button.tubiaopathsecond, tempsavefloder + "\\" + struct_LCD_button.name + struct_LCD_button.tubiaopathsecond, true);

              panel.ContextMenuStrip = this.contextMenuStrip_LCD_按键;
              panel.Parent = this.panel_LCD;
              // The new entry is written before handlers are attached and the panel is selected.
              contorl.writelcdbutton(struct_LCD_button);
              dra.creatinitProperty(panel_LCD);
              panel.SizeChanged += new EventHandler(this.LCD_panel_SizeChanged);
              panel.MouseDown += new MouseEventHandler(lcd_MyMouseDown);
              panel.MouseMove += new MouseEventHandler(lcd_MyMouseMove);
              panel.MouseUp += new MouseEventHandler(lcd_MyMouseUp);
              panel.LocationChanged += new EventHandler(this.LCD_panel_LocationChanged);
              panel.LocationChanged += new EventHandler(lcdbuttonsizechange2);
              panel.MouseClick += new MouseEventHandler(selectpanel);
              // A synthetic left click selects the new button exactly as a user click would.
              MouseEventArgs e1 = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0);
              selectpanel(panel, e1);
              bordercolorchange(bordercolor);
              Control control = (Control) sender;
              String cache = control.Name; //被移除按键名
              // If the dragged tile was the pending copy source, that reference is cleared because
              // the tile is about to disappear.
              if (cachebuttonnamecopytopaste == cache)
              {
                  cachebuttonnamecopytopaste = "";
              }
              // num1 is the cache count before deletion. num2 is the numeric suffix of the tile
              // name after cachebuttonname.
              int num1 = contorl.countcachebutton();
              int num2 = int.Parse(cache.Substring(cachebuttonname.Length));
                contorl.deletecachebutton(cache);
                if (Directory.Exists(tempsavefloder + temparea + "\\" + cache))
                  Directory.Delete(tempsavefloder + temparea + "\\" + cache, true);
                // Renumbers the remaining cache folders so the numbers stay contiguous. With 5
                // tiles and cachebutton2 removed, folders 3, 4 and 5 move to 2, 3 and 4.
                for (; num2 < num1; ++num2)
                    Directory.Move(tempsavefloder + temparea + "\\cachebutton" + (num2 + 1).ToString(), tempsavefloder + temparea + "\\cachebutton" + num2.ToString());
                deletepanel(flowLayoutPanel_cache, cache);
            }
          }
        }
        cache_MyMouseUping = false;
      }
      else
        cache_MyMouseUping = false;
    }
    /// <summary>
    /// The new picture button name counts the controls in both picture-button panels. With 3 and 2
    /// present, the name ends in "6". The entry is loaded only if the template dialog returns OK.
    /// </summary>
    private void 添加ToolStripMenuItem_Click(object sender, EventArgs e) {
      string name = picbuttonname + (panel_按键.Controls.Count + panel_按键2.Controls.Count + 1).ToString();
      AddButtonTemplate addButtonTemplate = new AddButtonTemplate(name);
      if (addButtonTemplate.ShowDialog() == DialogResult.OK)
        addpicbutton(name);
    }
    /// <summary>
    /// Sizes and start points of the 18 clock members in the order of showtimecmd: hour 1-2,
    /// colon, minute 1-2, year 1-4, month 1-2, slash, day 1-2, weekday, then the alarm, sensor
    /// and WIFI icons. Layout 1 is the 272x84 clock on the LCD; layout 0 the 132x42 thumbnail,
    /// at half the size.
    /// </summary>
    public static void setpictimemembersizeabdloc(int layout, out Size[] size, out Point[] start)
    {
      // Each row holds x, y, width and height at full size, in the member order given above.
      int[,] member = {
        { 8, 6, 32, 48 }, { 42, 6, 32, 48 }, { 76, 6, 12, 48 }, { 90, 6, 32, 48 }, { 124, 6, 32, 48 },
        { 8, 60, 14, 20 }, { 22, 60, 14, 20 }, { 36, 60, 14, 20 }, { 50, 60, 14, 20 },
        { 70, 60, 14, 20 }, { 84, 60, 14, 20 }, { 98, 60, 10, 20 }, { 110, 60, 14, 20 }, { 124, 60, 14, 20 },
        { 146, 60, 40, 20 }, { 160, 12, 30, 30 }, { 196, 12, 30, 30 }, { 232, 12, 30, 30 } };
      // Any layout other than 1 divides by 2 with integer truncation. For example, {98, 60, 10,
      // 20} becomes start (49,30) and size (5,10).
      int scale = layout == 1 ? 1 : 2;
      size = new Size[18];
      start = new Point[18];
      for (int index = 0; index < 18; ++index)
      {
        start[index] = new Point(member[index, 0] / scale, member[index, 1] / scale);
        size[index] = new Size(member[index, 2] / scale, member[index, 3] / scale);
      }
    }

    /// <summary>
    /// Composes the clock image for size s0 from the member images in folder path and saves it as a
    /// PNG. It returns the full path when ispic is true, the file name alone otherwise, and "" when
    /// the size, folder or files do not fit. nomes suppresses the size, format and path messages.
    /// </summary>
    public static string pictimegroup(Size s0, string path, bool ispic, bool nomes)
    {
      int index;
      // Only the two exact sizes are accepted: "272,84" selects layout 1 and "132,42" selects
      // layout 0; any other size returns "".
      switch (s0.Width.ToString() + "," + s0.Height.ToString())
      {
        case "272,84":
          index = 1;
          break;
        case "132,42":
          index = 0;
          break;
        default:
          if (!nomes)
          {
            selfmessagebox selfmessagebox = new selfmessagebox((cureentlanguage == 1 ? "时间不符合标准尺寸。" : (cureentlanguage == 2 ? "時間不符合標準尺寸。" : (cureentlanguage == 0 ? "The size of the time are not up to the standard." : "The size of the time are not up to the standard."))) + errorstr + "37)");
            selfmessagebox.ShowDialog();
            selfmessagebox.Dispose();
          }
          return "";
      }
      // Fills the static member tables used by the loop below.
      setpictimemembersizeabdloc(index, out pictimemembersize, out pictimememberstart);
      if (Directory.Exists(path))
      {
        // Every listed member file must exist, except entry 19, which is the optional background.
        for (int index1 = 0; index1 < timememberpath.Count<string>(); ++index1)
        {
          if (!File.Exists(path + "\\" + timememberpath[index1]) && index1 != 19)
          {
            if (!nomes)
            {
              selfmessagebox selfmessagebox = new selfmessagebox((cureentlanguage == 1 ? "所指定的时间不符合格式，请检查。" : (cureentlanguage == 2 ? "所指定的時間不符合格式，請檢查。" : (cureentlanguage == 0 ? "Specified time is not in conformity with the format, please check" : "Specified time is not in conformity with the format, please check"))) + errorstr + "38)");
              selfmessagebox.ShowDialog();
              selfmessagebox.Dispose();
            }
            return "";
          }
        }
      }
      else
      {
        if (!nomes)
        {
          selfmessagebox selfmessagebox = new selfmessagebox((cureentlanguage == 1 ? "所指定的路径不存在，请检查" : (cureentlanguage == 2 ? "所指定的路徑不存在，請檢查。" : (cureentlanguage == 0 ? "Path does not exist" : "Path does not exist"))) + errorstr + "39)");
          selfmessagebox.ShowDialog();
          selfmessagebox.Dispose();
        }
        return "";
      }
      Bitmap bitmap1;
      // The background is loaded and stretched to s0. Without it, a new blank bitmap of s0 is
      // used.
      if (File.Exists(path + "\\" + timememberpath[19]))
      {
        if (!IsImage(path + "\\" + timememberpath[19]))
        {
          selfmessagebox selfmessagebox = new selfmessagebox((cureentlanguage == 1 ? "选择的文件无效，请重新选择" : (cureentlanguage == 2 ? "選擇的文件無效，請重新選擇" : (cureentlanguage == 0 ? "The file path is invalid!" : "The file path is invalid!"))) + errorstr + "210)");
          selfmessagebox.ShowDialog();
          selfmessagebox.Dispose();
        }
        FileStream fileStream = new FileStream(path + "\\" + timememberpath[19], FileMode.Open);
        bitmap1 = new Bitmap(fileStream);
        fileStream.Close();
        bitmap1 = new Bitmap(bitmap1, s0);
      }
      else
        bitmap1 = new Bitmap(s0.Width, s0.Height);
      // The table has 18 members, and each is drawn from a fixed entry of timememberpath. Members
      // 15 to 17 take entries 20 to 22.
      for (int index1 = 0; index1 < pictimememberstart.Count<Point>(); ++index1)
      {
        if (!IsImage(path + "\\" + timememberpath[index1]))
        {
          selfmessagebox selfmessagebox = new selfmessagebox((cureentlanguage == 1 ? "选择的文件无效，请重新选择" : (cureentlanguage == 2 ? "選擇的文件無效，請重新選擇" : (cureentlanguage == 0 ? "The file path is invalid!" : "The file path is invalid!"))) + errorstr + "211)");
          selfmessagebox.ShowDialog();
          selfmessagebox.Dispose();
        }
        FileStream fileStream;
        if (index1 == 0)
          fileStream = new FileStream(path + "\\" + timememberpath[1], FileMode.Open);
        else if (index1 == 1)
          fileStream = new FileStream(path + "\\" + timememberpath[8], FileMode.Open);
        else if (index1 == 2)
          fileStream = new FileStream(path + "\\" + timememberpath[17], FileMode.Open);
        else if (index1 == 3)
          fileStream = new FileStream(path + "\\" + timememberpath[5], FileMode.Open);
        else if (index1 == 4)
          fileStream = new FileStream(path + "\\" + timememberpath[9], FileMode.Open);
        else if (index1 == 5)
          fileStream = new FileStream(path + "\\" + timememberpath[2], FileMode.Open);
        else if (index1 == 6)
          fileStream = new FileStream(path + "\\" + timememberpath[0], FileMode.Open);
        else if (index1 == 7)
          fileStream = new FileStream(path + "\\" + timememberpath[1], FileMode.Open);
        else if (index1 == 8)
          fileStream = new FileStream(path + "\\" + timememberpath[5], FileMode.Open);
        else if (index1 == 9)
          fileStream = new FileStream(path + "\\" + timememberpath[1], FileMode.Open);
        else if (index1 == TextPixsmall_smallicon)
          fileStream = new FileStream(path + "\\" + timememberpath[2], FileMode.Open);
        else if (index1 == 11)
          fileStream = new FileStream(path + "\\" + timememberpath[WITHgd], FileMode.Open);
        else if (index1 == 12)
          fileStream = new FileStream(path + "\\" + timememberpath[3], FileMode.Open);
        else if (index1 == TextPixbig_smallicon)
          fileStream = new FileStream(path + "\\" + timememberpath[0], FileMode.Open);
        else if (index1 != 15 && index1 != 16 && index1 != 17)
          fileStream = new FileStream(path + "\\" + timememberpath[TextPixbig_smallicon], FileMode.Open);
        else
          fileStream = new FileStream(path + "\\" + timememberpath[index1 + 5], FileMode.Open);
        Bitmap bitmap2 = new Bitmap(fileStream);
        fileStream.Close();
        // The member image is stretched to its table size and merged onto the running composite at
        // its start point. The merged result replaces bitmap1 for the next member.
        Bitmap bitmap3 = new Bitmap(bitmap2, pictimemembersize[index1]);
        Bitmap pic = bitmap1;
        Bitmap pic1 = bitmap3;
        Size size1 = bitmap1.Size;
        Size size2 = bitmap3.Size;
        Point point = pictimememberstart[index1];
        bitmap1 = hechengtupian(pic, pic1, size1, size2, point);
        bitmap3.Dispose();
      }
      // Backslashes are turned into forward slashes before saving. The name ends in the layout
      // index, for example imagegroupname + "1.png" for the full-size clock.
      bitmap1.Save((path + imagegroupname + index.ToString() + ".png").Replace('\\', '/'), ImageFormat.Png);
      bitmap1.Dispose();
      // ispic chooses between the full path and the bare file name.
      if (ispic)
        return path + imagegroupname + index.ToString() + ".png";
      else
        return imagegroupname + index.ToString() + ".png";

    }


    /// <summary>
    /// Builds the clock panel from a stored clock entry. The image is composed at pictimesize with
    /// messages on, and the panel is added to panel_时间 and list_pic_time.
    /// </summary>
    private void addpictime(string name) {
      struct_pic_time struct_pic_time = contorl.readpictime(name);
      Panel panel = new Panel();
      panel.Size = pictimesize;

      // When the entry's folder does not exist, message 40 is shown and nothing is added.
      if (!Directory.Exists(struct_pic_time.folder_path))
      {
        string str;
        switch (cureentlanguage)
        {
          case 1:
            str = "时钟不能多于1个。";
            break;
          case 2:
            str = "時鐘不能多於1個。";
            break;
          case 0:
            str = "Clock can't more than one.";
            break;
          default:
            str = "Clock can't more than one.";
            break;
        }
        selfmessagebox selfmessagebox = new selfmessagebox(str + errorstr + "40)");
        selfmessagebox.ShowDialog();
        selfmessagebox.Dispose();
      }
      else
      {
                // The composed file's path is stored in the entry. A failed composition returns
                // "", which File.Exists rejects, so the method stops with no panel attached.
                struct_pic_time.image_path = pictimegroup(pictimesize, struct_pic_time.folder_path, true, false);
                if (!File.Exists(struct_pic_time.image_path)) return;
                FileStream fileStream = new FileStream(struct_pic_time.image_path,FileMode.Open);
                panel.BackgroundImage = Image.FromStream((Stream)fileStream);
                fileStream.Close();
                panel.BackgroundImageLayout = ImageLayout.Zoom;
        panel.BorderStyle = BorderStyle.FixedSingle;
        panel.Name = struct_pic_time.name;
        // Fully transparent back color, so only the composed image shows.
        panel.BackColor = Color.FromArgb(0, 0, 0, 0);
        panel.Parent = (Control) panel_时间;
        panel.MouseDown += new MouseEventHandler(this.PIC_MyMouseDown);
        panel.MouseMove += new MouseEventHandler(this.PIC_MyMouseMove);
        panel.MouseUp += new MouseEventHandler(this.PIC_MyMouseUp);
        panel.ContextMenuStrip = this.contextMenuStrip_时间_son;
        list_pic_time.Add(struct_pic_time);
      }
    }


    /// <summary>
    /// Builds a picture-button panel from a stored entry: the image fitted to picbottonsize, an
    /// icon or text on top, then a frame.
    /// </summary>
    private void addpicbutton(string name) {
      struct_pic_button struct_pic_button = contorl.readpicbutton(name);
      Panel panel = new Panel();
      panel.Size = picbottonsize;
      FileStream fileStream = new FileStream(struct_pic_button.image_path, FileMode.Open);
      Bitmap btimage1 = new Bitmap(fileStream);
      fileStream.Close();
      // Fits the image inside picbottonsize while keeping its aspect ratio. With a 100x50 box, a
      // 300x100 image (ratio 3 > 2) becomes 100x33, and a 100x100 image becomes 50x50.
      if ((double) btimage1.Width*1.0/(double) btimage1.Height > (double) picbottonsize.Width*1.0/(double) picbottonsize.Height)
        btimage1 = new Bitmap(btimage1, new Size(picbottonsize.Width, btimage1.Height*picbottonsize.Width/btimage1.Width));
      else
        btimage1 = new Bitmap(btimage1, new Size(picbottonsize.Height*btimage1.Width/btimage1.Height, picbottonsize.Height));
      if (!string.IsNullOrWhiteSpace(struct_pic_button.tubiaopath) && File.Exists(struct_pic_button.tubiaopath))
      {
        FileStream fileStream1 = new FileStream(struct_pic_button.tubiaopath, FileMode.Open);
        Bitmap bitmap = new Bitmap(fileStream1);
        fileStream1.Close();
        Bitmap btimage2;
        // Cross-multiplied ratio test. A relatively wider icon is scaled to xishu times the button
        // width, otherwise to xishu times its height. A 200x50 icon on a 100x33 button with xishu
        // 0.5 becomes 50x12.
        if (bitmap.Width*btimage1.Height > bitmap.Height*btimage1.Width)
                    btimage2 = new Bitmap(bitmap, new Size((int)(btimage1.Width*struct_pic_button.xishu), (int)(btimage1.Width * struct_pic_button.xishu * bitmap.Height / bitmap.Width)));
                else
                    btimage2 = new Bitmap(bitmap, new Size((int)(btimage1.Height * struct_pic_button.xishu * bitmap.Width / bitmap.Height),(int)( struct_pic_button.xishu * btimage1.Height)));
        Bitmap p = btimage1;
        Bitmap btimage3 = btimage2;
        // Centers the icon. In the 50x12 on 100x33 case the offset is (25,10).
        Point point = new Point((btimage1.Width - btimage2.Width)/2, (btimage1.Height - btimage2.Height)/2);
        btimage1 = hechengtupian(p, btimage3, btimage1.Size, btimage2.Size, point);
        btimage2.Dispose();
      }
      else if (!string.IsNullOrWhiteSpace(struct_pic_button.text_enter))
      {
        int topadding;
        // Without an icon, non-blank text_enter is drawn onto the image instead. The returned
        // padding is not used.
        btimage1 = lcdtexttoback(struct_pic_button.text_enter, struct_pic_button.text_enter_color, btimage1, btimage1.Size, struct_pic_button.xishu, 0, out topadding);
      }
      if (panel.BackgroundImage != null)
        panel.BackgroundImage.Dispose();
      // The panel shows this same bitmap, so the drawing below on btimage1 changes what the panel
      // displays.
      panel.BackgroundImage = (Image) btimage1;

      // Keeps a copy of the composed picture before the bitmap is cleared and redrawn.
      Bitmap bitmap1 = new Bitmap((Image) btimage1);
      Graphics graphics = Graphics.FromImage((Image)btimage1);
      // button2 entries go to panel_按键2 with a white panel and backcolor fill. Others go to
      // panel_按键 with a context menu, a transparent panel and a white fill.
      if (struct_pic_button.button2)
      {
        panel.Parent = (Control) panel_按键2;
        panel.BackColor = Color.FromArgb(255, 255, 255, 255);
        graphics.Clear(backcolor);
      }
      else
      {
        panel.Parent = (Control) panel_按键;
        panel.ContextMenuStrip = this.contextMenuStrip_按键_son;
        panel.BackColor = Color.FromArgb(0,0,0,0);
        graphics.Clear(Color.FromArgb(255, 255, 255, 255));
      }
      // 2-pixel black frame along the bitmap's edges.
      graphics.DrawRectangle(new Pen(Color.Black, 2f), 0, 0, btimage1.Width, btimage1.Height);
      // Redraws the saved picture shrunk into a 4-pixel inset, so it sits inside the frame.
      graphics.DrawImage((Image) bitmap1, new Rectangle(4, 4, btimage1.Width - 8, btimage1.Height - 8), new Rectangle(0, 0, btimage1.Width, btimage1.Height), GraphicsUnit.Pixel);
      bitmap1.Dispose();
      graphics.Dispose();
      
      panel.BackgroundImageLayout = ImageLayout.Zoom;
      panel.BorderStyle = BorderStyle.None;
      panel.Name = struct_pic_button.name;
      panel.MouseDown += new MouseEventHandler(this.PIC_MyMouseDown);
      panel.MouseMove += new MouseEventHandler(this.PIC_MyMouseMove);
      panel.MouseUp += new MouseEventHandler(this.PIC_MyMouseUp);
      list_pic_button.Add(struct_pic_button);

    }
    /// <summary>
    /// Rebuilds an LCD button panel from its stored entry, using the stored size, location and
    /// slot. Its files come from tempsavefloder plus the button name, and no overlap check or write
    /// is made.
    /// </summary>
    private void addlcdbutton(string name) {
            try
            {
                struct_LCD_button struct_backgroud = contorl.readlcdbutton(name);
                Panel panel = new Panel();
                panel.Size = struct_backgroud.size;
                panel.TabIndex = struct_backgroud.buttonindex;
                // Marks the stored slot as taken, so getnewbuttonindex will not hand it out again.
                arrbuttonindex[(int)struct_backgroud.buttonindex] = true;
                if (panel.BackgroundImage != null)
                    panel.BackgroundImage.Dispose();
                panel.BackgroundImageLayout = ImageLayout.Zoom;
                panel.Name = struct_backgroud.name;
                panel.Parent = panel_LCD;
                panel.Location = struct_backgroud.location;
                panel.ContextMenuStrip = this.contextMenuStrip_LCD_按键;
                FileStream fileStream = new FileStream(tempsavefloder + "\\" + struct_backgroud.name + struct_backgroud.image_path_back, FileMode.Open);
                Bitmap back = new Bitmap((Stream)fileStream);
                fileStream.Close();
                btpar btpar = new btpar();
                btpar.panelname = panel.Name;
                btpar.brackimage = new Bitmap(brackgroudimage);
                btpar.backc = struct_backgroud.backcolor;
                btpar.back = back;
                btpar.back_size = panel.Size;
                btpar.back_location = panel.Location;
                btpar.enter_path = tempsavefloder + "\\" + struct_backgroud.name + struct_backgroud.tubiaopath;
                if (File.Exists(btpar.enter_path))
                {
                    fileStream = new FileStream(btpar.enter_path, FileMode.Open);
                    btpar.enter = new Bitmap(fileStream);
                    fileStream.Close();
                }
                else
                    btpar.enter = null;
                btpar.selected_enter = true;
                btpar.xishu = struct_backgroud.xishu;
                btpar.text = struct_backgroud.text;
                btpar.textcolor = struct_backgroud.text_color;
                btpar.tubiaotext = struct_backgroud.text_Enter;
                btpar.tubiaotext_color = struct_backgroud.text_Enter_color;
                btpar.label2size = (labelTEXTsize)struct_backgroud.label2size;
                // Same worker rendering as for a dropped button; the result is matched back to the
                // panel by name.
                Thread thread = new Thread(new ParameterizedThreadStart(threadbt));
                thread.Start(btpar);
                panel.SizeChanged += new EventHandler(this.LCD_panel_SizeChanged);
                panel.LocationChanged += new EventHandler(this.LCD_panel_LocationChanged);
                panel.LocationChanged += new EventHandler(lcdbuttonsizechange2);
                panel.MouseClick += new MouseEventHandler(this.selectpanel);
                dra.creatinitProperty(panel_LCD);
                panel.MouseDown += new MouseEventHandler(lcd_MyMouseDown);
                panel.MouseMove += new MouseEventHandler(lcd_MyMouseMove);
                panel.MouseUp += new MouseEventHandler(lcd_MyMouseUp);
                MouseEventArgs mEventArgs = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0);
                // A synthetic left click selects the rebuilt button.
                selectpanel(panel, mEventArgs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
    }
    /// <summary>
    /// Rebuilds a cache tile from its entry in the temp area. The tile has the fixed
    /// cachebuttonsize and is rendered by threadbt_cache.
    /// </summary>
    private void addcachebutton(string name)
    {
      try
      {
        struct_LCD_button struct_backgroud = contorl.readcachebutton(name);
        Panel panel = new Panel();
        panel.Size = cachebuttonsize;
        if (panel.BackgroundImage != null)
          panel.BackgroundImage.Dispose();
        // Buttons that fit the tile are centered at their own size; larger ones are zoomed down to
        // fit.
        if (struct_backgroud.size.Width <= panel.Width && struct_backgroud.size.Height <= panel.Height)
          panel.BackgroundImageLayout = ImageLayout.Center;
        else
          panel.BackgroundImageLayout = ImageLayout.Zoom;
        panel.Name = struct_backgroud.name;
        panel.Parent = (Control)this.flowLayoutPanel_cache;
        panel.ContextMenuStrip = this.contextMenuStrip_cachebutton;
        FileStream fileStream = new FileStream(tempsavefloder + temparea + "\\" + struct_backgroud.name + struct_backgroud.image_path_back, FileMode.Open);
        Bitmap back = new Bitmap((Stream)fileStream);
        fileStream.Close();
        btpar btpar = new btpar();
        btpar.panelname = panel.Name;
        btpar.brackimage = new Bitmap(brackgroudimage);
        btpar.backc = struct_backgroud.backcolor;
        btpar.back = back;
        // The renderer gets the button's stored size and location, not the tile's size.
        btpar.back_size = struct_backgroud.size;
        btpar.back_location = struct_backgroud.location;

        btpar.enter_path = tempsavefloder + temparea + "\\" + struct_backgroud.name + struct_backgroud.tubiaopath;
        if (File.Exists(btpar.enter_path))
        {
          fileStream = new FileStream(btpar.enter_path, FileMode.Open);
          btpar.enter = new Bitmap((Stream)fileStream);
          fileStream.Close();
        }
        else
          btpar.enter = null;
        btpar.selected_enter = true;
        btpar.xishu = struct_backgroud.xishu;
        btpar.text = struct_backgroud.text;
        btpar.textcolor = struct_backgroud.text_color;
        btpar.tubiaotext = struct_backgroud.text_Enter;
        btpar.tubiaotext_color = struct_backgroud.text_Enter_color;
        btpar.label2size = (labelTEXTsize)struct_backgroud.label2size;
        Thread thread = new Thread(new ParameterizedThreadStart(threadbt_cache));
        thread.Start((object)btpar);
        panel.MouseDown += new MouseEventHandler(cache_MyMouseDown);
        panel.MouseMove += new MouseEventHandler(cache_MyMouseMove);
        panel.MouseUp += new MouseEventHandler(cache_MyMouseUp);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    /// <summary>
    /// Worker-thread body for LCD buttons: composes background, back color, image, icon and texts
    /// from the btpar fields.
    /// </summary>
    public void threadbt(object ob)
    {
      btpar btpar = (btpar) ob;
      Bitmap btimage = bitmapandtexthechengwp(btpar.brackimage, btpar.backc, btpar.back, btpar.back_size, btpar.back_location, btpar.enter_path, btpar.enter, btpar.selected_enter, btpar.xishu, btpar.text, btpar.textcolor, btpar.tubiaotext, btpar.tubiaotext_color, btpar.label2size);
      // The bitmaps in btpar were made for this call, so the worker disposes them once the
      // composite exists.
      btpar.back.Dispose();
      if (btpar.enter != null)
        btpar.enter.Dispose();
      btpar.brackimage.Dispose();
      // Hands the result to m_comm_MessageEvent with the panel name and location, which identify
      // the panel it belongs to.
      m_comm_MessageEvent(btpar.panelname, btimage, btpar.back_location);
    }
  }
}
