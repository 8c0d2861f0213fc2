/*
 * Handles the mouse-up that ends a drag from one of the palette panels (panel_按键, panel_按键2 or
 * panel_时间) onto the LCD design surface panel_LCD. A right-button release only clears the select
 * flag in the palette list. A left release inside panel_LCD either builds a new button Panel or
 * places the single clock Panel. Each placement checks for overlap, copies the chosen image files
 * into a per-control folder under tempsavefloder, records the control through contorl, wires its
 * event handlers and selects it. The drag state lastRectangle, downRectangle and presslocation is
 * read here but never set here, so it must already hold the current drag when this runs.
 */
using Microsoft.VisualBasic.Devices;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime;
using System.Security.Cryptography;
using LCDpingbianji;
namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The sender is the palette picture that was dragged, and its Parent's Name decides the
        /// path: panel_按键 or panel_按键2 means a button image, panel_时间 means a clock image, and any
        /// other parent falls into the clock-list cleanup paths.
        /// </summary>
        private void PIC_MyMouseUp(object sender, MouseEventArgs e)
        {
            //鼠标左键松开说明拖动结束
            if (e.Button != MouseButtons.Left)
            {
                //这里可以处理鼠标右键，清除选中标志
                if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                {
                    // Each selected entry is taken out, its select flag cleared, and put back at
                    // the same index, so the list order stays the same and the stored entry
                    // carries the cleared flag. The same pattern recurs below for both lists.
                    for (int i = 0; i < list_pic_button.Count; i++)
                        if (((struct_pic_button)list_pic_button[i]).select == true)
                        {
                            struct_pic_button temspbu = ((struct_pic_button)list_pic_button[i]);
                            temspbu.select = false;
                            list_pic_button.RemoveAt(i);
                            list_pic_button.Insert(i, (temspbu));
                        }
                }
                else
                {
                    // Any sender whose parent is not a button palette clears flags in
                    // list_pic_time, so a right click on the clock palette lands here.
                    for (int i = 0; i < list_pic_time.Count; i++)
                        if (((struct_pic_time)list_pic_time[i]).select == true)
                        {
                            struct_pic_time templt = ((struct_pic_time)list_pic_time[i]);
                            templt.select = false;
                            list_pic_time.RemoveAt(i);
                            list_pic_time.Insert(i, (templt));
                        }
                }
                // A right-button release ends here; nothing is erased or placed, so the dashed
                // frame is left as drawn.
                return;
            }
            // Screen coordinates are used rather than e.Location, because e is relative to the
            // palette control while the drop point has to be compared with panel_LCD's position on
            // screen.
            Point p = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            //画虚线框
            ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Dashed);
            //获取LCD显示区在屏幕上得位置
            Point lineScreenPoint = panel_LCD.PointToScreen(new Point(0, 0));
            //鼠标现在的位置如果在LCD显示框 里的话，就可以把用户需要的图片放进去了
            if (p.X <= lineScreenPoint.X + panel_LCD.Width && p.X >= lineScreenPoint.X && p.Y <= lineScreenPoint.Y + panel_LCD.Height && p.Y >= lineScreenPoint.Y)
            {
                // Only a drop inside panel_LCD reaches this test; a drop outside it skips straight
                // to the final flag cleanup at the end of the method.
                if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                {
                    //普通按钮是不能拖拉LCD区的，在这里只能创建panel了
                    Panel pl = new Panel();
                    //判断当前按钮的名字，如果存在就自动生成相应的名字
                    pl.Name = lcdbuttonname + (contorl.countlcdbutton() + 1);
                    // The new panel takes the size of downRectangle, the rectangle captured when
                    // the drag started, so the button first matches the size of the dragged
                    // outline.
                    pl.BorderStyle = BorderStyle.Fixed3D;
                    pl.Width = this.downRectangle.Width;
                    pl.Height = this.downRectangle.Height;
                    //鼠标放开的位置，减去鼠标拖动的位置得到图片放开位置
                    pl.Location = new Point(p.X - panel_LCD.PointToScreen(new Point(0, 0)).X - this.presslocation.X, p.Y - panel_LCD.PointToScreen(new Point(0, 0)).Y - this.presslocation.Y);
                    // The dropped location and size, together with staticlcdtime1location and the
                    // LCD size, go to startpointandsize, and its out values replace the panel's
                    // location and size before the overlap check runs.
                    startpointandsize(pl.Location, staticlcdtime1location, pl.Size, panel_LCD.Size, out Size tempsize, out Point temppoint);
                    pl.Location = temppoint;
                    pl.Size = tempsize;
                    // Every existing child of panel_LCD is tested, the clock panel included, so a
                    // button cannot be dropped over the clock or over another button.
                    for (int i = 0; i < panel_LCD.Controls.Count; i++)
                    {
                        if (findoverlap(pl.Location, panel_LCD.Controls[i].Location, pl.Size, panel_LCD.Controls[i].Size) == true)
                        {
                            // The panel was never given a parent, so disposing it here is all that
                            // is needed to discard it.
                            pl.Dispose();
                            string error;
                            // cureentlanguage picks the message text: 1 gives simplified Chinese,
                            // 2 traditional Chinese, and 0 or any other value English.
                            switch (cureentlanguage)
                            {
                                case 1:
                                    error = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                    break;
                                case 2:
                                    error = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                    break;
                                case 0:
                                    error = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                    break;
                                default:
                                    error = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  ";
                                    break;
                            }
                            // Each failure dialog appends errorstr and a short code to the
                            // message; the code differs for each check in this method, so the
                            // dialog shows which check failed.
                            selfmessagebox mayi = new selfmessagebox(error + errorstr + "200)");
                            mayi.ShowDialog();
                            mayi.Dispose();
                            // Inside the button branch this parent test always holds, so only the
                            // button-list loop runs here.
                            if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                            {
                                for (int jj = 0; jj < list_pic_button.Count; jj++)
                                    if (((struct_pic_button)list_pic_button[jj]).select == true)
                                    {
                                        struct_pic_button temspbu = ((struct_pic_button)list_pic_button[jj]);
                                        temspbu.select = false;
                                        list_pic_button.RemoveAt(jj);
                                        list_pic_button.Insert(jj, (temspbu));
                                    }
                            }
                            else
                            {
                                for (int jj = 0; jj < list_pic_time.Count; jj++)
                                    if (((struct_pic_time)list_pic_time[jj]).select == true)
                                    {
                                        struct_pic_time templt = ((struct_pic_time)list_pic_time[jj]);
                                        templt.select = false;
                                        list_pic_time.RemoveAt(jj);
                                        list_pic_time.Insert(jj, (templt));
                                    }
                            }

                            // Returning here leaves nothing written to contorl and no panel added
                            // to panel_LCD.
                            return;//退出
                        }
                    }
                    // strubutton starts from the defaults of struct_LCD_buttoninit; if no palette
                    // entry is selected, the loop below never fills it and the panel is still
                    // recorded with these defaults and text_color set to TextColor.
                    struct_LCD_button strubutton;
                    strubutton = struct_LCD_buttoninit();
                    strubutton.text_color = TextColor;
                    // Only the first selected palette entry is used; the break at the end of this
                    // block stops the search after it.
                    for (int i = 0; i < list_pic_button.Count; i++)
                    {
                        if (((struct_pic_button)list_pic_button[i]).select == true)
                        {
                            struct_pic_button temspbu = (struct_pic_button)list_pic_button[i];

                            //创建一个btpar类型的变量
                            btpar v = new btpar();
                            //初始化btpar的数据
                            v.panelname = pl.Name;
                            // v is handed to another thread below, so it gets its own copy of the
                            // background image instead of sharing brackgroudimage.
                            v.brackimage = new Bitmap(brackgroudimage);
                            // button2 chooses between the form's backcolor and a fully transparent
                            // white (alpha 0) for the button background.
                            if (temspbu.button2)
                            {
                                v.backc = backcolor;
                            }
                            else
                            {
                                v.backc = Color.FromArgb(0, 255, 255, 255);
                            }
                            FileStream fs = new FileStream(temspbu.image_path, FileMode.Open);
                            v.back = new Bitmap(fs);
                            fs.Close();
                            v.back_size = pl.Size;
                            v.back_location = pl.Location;


                            v.enter_path = temspbu.tubiaopath;
                            // The icon is optional; when tubiaopath names no existing file,
                            // v.enter is null and the thread receives no icon image.
                            if (System.IO.File.Exists(v.enter_path))
                            {
                                FileStream gs = new FileStream(v.enter_path, FileMode.Open);
                                v.enter = new Bitmap(gs);
                                gs.Close();
                            }
                            else
                            {
                                v.enter = null;
                            }
                            v.selected_enter = true;
                            v.xishu = temspbu.xishu;
                            v.text = "";
                            v.textcolor = strubutton.text_color;



                            v.tubiaotext = temspbu.text_enter;
                            v.tubiaotext_color = temspbu.text_enter_color;

                            // The label text size always starts at small for a newly dropped
                            // button.
                            v.label2size = labelTEXTsize.small;

                            //创建一个线程加入这个按钮的数据吧
                            Thread t = new Thread(new ParameterizedThreadStart(threadbt));
                            t.Start(v);
                            pl.BackgroundImageLayout = ImageLayout.Zoom;
                            // The index is taken after the thread has started; any index of 40 or
                            // more is rejected here, so accepted indices fit 0 to 39.
                            byte buttonindex = getnewbuttonindex();
                            if (buttonindex >= 40 || buttonindex < 0)
                            {
                                string error;
                                switch (cureentlanguage)
                                {
                                    case 1:
                                        error = "按键数量不能超出40个。";
                                        break;
                                    case 2:
                                        error = "按鍵數量不能超出40個。";
                                        break;
                                    case 0:
                                        error = "Button number cannot exceed 40.";
                                        break;
                                    default:
                                        error = "Button number cannot exceed 40.";
                                        break;
                                }
                                selfmessagebox mayi = new selfmessagebox(error + errorstr + "33)");
                                mayi.ShowDialog();
                                mayi.Dispose();
                                // The parent test holds in this branch, so only the button-list
                                // loop runs before returning.
                                if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                                {
                                    for (int jj = 0; jj < list_pic_button.Count; jj++)
                                        if (((struct_pic_button)list_pic_button[jj]).select == true)
                                        {
                                            struct_pic_button temspbu2 = ((struct_pic_button)list_pic_button[jj]);
                                            temspbu2.select = false;
                                            list_pic_button.RemoveAt(jj);
                                            list_pic_button.Insert(jj, (temspbu2));
                                        }
                                }
                                else
                                {
                                    for (int jj = 0; jj < list_pic_time.Count; jj++)
                                        if (((struct_pic_time)list_pic_time[jj]).select == true)
                                        {
                                            struct_pic_time templt = ((struct_pic_time)list_pic_time[jj]);
                                            templt.select = false;
                                            list_pic_time.RemoveAt(jj);
                                            list_pic_time.Insert(jj, (templt));
                                        }
                                }
                                return;
                            }
                            // The same index is used as TabIndex, stored in the record, and marked
                            // as taken in arrbuttonindex.
                            pl.TabIndex = buttonindex;
                            strubutton.buttonindex = buttonindex;
                            arrbuttonindex[buttonindex] = true;
                            // The flag is cleared now, on this path, so the cleanup at the end of
                            // the method finds nothing still selected for this entry.
                            temspbu.select = false;
                            list_pic_button.RemoveAt(i);
                            list_pic_button.Insert(i, temspbu);

                            strubutton.text_Enter = temspbu.text_enter;
                            strubutton.text_out = temspbu.text_out;
                            strubutton.xishu = temspbu.xishu;
                            // The plain text colour is reset to black with no path and index -1,
                            // overriding the TextColor set earlier, while the enter and out
                            // colours are taken from the palette entry.
                            strubutton.text_color = Color.Black;
                            strubutton.text_color_path = "";
                            strubutton.text_color_index = -1;
                            strubutton.text_Enter_color = temspbu.text_enter_color;
                            strubutton.text_Enter_color_path = temspbu.text_enter_color_path;
                            strubutton.text_Enter_color_index = temspbu.text_enter_color_index;
                            strubutton.text_out_color = temspbu.text_out_color;
                            strubutton.text_out_color_path = temspbu.text_out_color_path;
                            strubutton.text_out_color_index = temspbu.text_out_color_index;
                            strubutton.name = pl.Name;
                            // The folder named after the button is deleted with its contents and
                            // created again empty, so no files left by an earlier control of the
                            // same name stay in it.
                            if (System.IO.Directory.Exists(tempsavefloder + "\\" + strubutton.name))
                            {
                                System.IO.Directory.Delete(tempsavefloder + "\\" + strubutton.name, true);
                            }
                            System.IO.Directory.CreateDirectory(tempsavefloder + "\\" + strubutton.name);
                            String sourceName;
                            String destName;
                            sourceName = temspbu.image_path;
                            // Only the last backslash-separated part of the path is kept; a source
                            // path ending in "\b.png" is copied to tempsavefloder\<button
                            // name>\b.png.
                            destName = tempsavefloder + "\\" + strubutton.name + "\\" + temspbu.image_path.Split('\\')[temspbu.image_path.Split('\\').Count() - 1];
                            File.Copy(sourceName, destName, true);
                            // The record stores the path relative to the button folder with a
                            // leading backslash, for example "\b.png" for the copy above.
                            strubutton.image_path_back = "\\" + temspbu.image_path.Split('\\')[temspbu.image_path.Split('\\').Count() - 1];
                            // The first icon is copied only when it exists; otherwise the record's
                            // tubiaopath is the empty string.
                            if (System.IO.File.Exists(temspbu.tubiaopath))
                            {
                                sourceName = temspbu.tubiaopath;
                                destName = tempsavefloder + "\\" + strubutton.name + "\\" + temspbu.tubiaopath.Split('\\')[temspbu.tubiaopath.Split('\\').Count() - 1];
                                File.Copy(sourceName, destName, true);
                                strubutton.tubiaopath = "\\" + temspbu.tubiaopath.Split('\\')[temspbu.tubiaopath.Split('\\').Count() - 1];
                            }
                            else
                            {
                                strubutton.tubiaopath = "";
                            }
                            if (System.IO.File.Exists(temspbu.tubiaopathsecond))
                            {
                                sourceName = temspbu.tubiaopathsecond;
                                // Every dot in the second icon's file name gets "LCDEDII2"
                                // inserted before it, so "icon.png" becomes "iconLCDEDII2.png",
                                // which keeps it apart from a first icon of the same name in the
                                // same folder.
                                destName = tempsavefloder + "\\" + strubutton.name + "\\" + temspbu.tubiaopathsecond.Split('\\')[temspbu.tubiaopathsecond.Split('\\').Count() - 1].Replace(".", "LCDEDII2.");
                                File.Copy(sourceName, destName, true);

                                strubutton.tubiaopathsecond = "\\" + temspbu.tubiaopathsecond.Split('\\')[temspbu.tubiaopathsecond.Split('\\').Count() - 1].Replace(".", "LCDEDII2.");
                            }
                            else
                            {
                                strubutton.tubiaopathsecond = "";
                            }
                            // Null, empty and whitespace-only names are all stored as the empty
                            // string, so the record never holds null here.
                            if (string.IsNullOrWhiteSpace(temspbu.tubiaoname))
                            {
                                strubutton.tubiaoname = "";
                            }
                            else
                            {
                                strubutton.tubiaoname = temspbu.tubiaoname;
                            }
                            if (string.IsNullOrWhiteSpace(temspbu.tubiaonamesecond))
                            {
                                strubutton.tubiaonamesecond = "";
                            }
                            else
                            {
                                strubutton.tubiaonamesecond = temspbu.tubiaonamesecond;
                            }
                            strubutton.percent = temspbu.percent;
                            strubutton.enablebackcolor = temspbu.button2;
                            // The same button2 rule as for v.backc is applied to the stored
                            // record, so what is drawn and what is saved use the same background
                            // colour.
                            if (temspbu.button2)
                            {
                                strubutton.backcolor = backcolor;
                            }
                            else
                            {
                                strubutton.backcolor = Color.FromArgb(0, 255, 255, 255);
                            }
                            //break不能丢掉
                            break;
                        }
                    }
                    // This runs whether or not a palette entry was selected, so every dropped
                    // button panel gets the LCD button context menu.
                    pl.ContextMenuStrip = this.contextMenuStrip_LCD_按键;

                    // Location and size are read from the panel after startpointandsize has
                    // adjusted them, so the record matches what is shown.
                    strubutton.location = pl.Location;
                    strubutton.size = pl.Size;
                    //把生成的对象添加进主窗口
                    pl.Parent = this.panel_LCD;
                    // The background colour path is empty and its index is -1 for a newly dropped
                    // button.
                    strubutton.backcolorpath = "";
                    strubutton.backcolorindex = -1;
                    // The record is written only after the panel has been attached to panel_LCD
                    // and all its fields are set.
                    contorl.writelcdbutton(strubutton);

                    //给拖拉后生成的按钮加上尺寸变化，拖动变化事件
                    pl.SizeChanged += new EventHandler(LCD_panel_SizeChanged);
                    // creatinitProperty is called on panel_LCD after the new panel has joined it.
                    dra.creatinitProperty(panel_LCD);
                    // The three mouse handlers let the placed panel be dragged inside the LCD area
                    // in the same way the palette items are dragged onto it.
                    pl.MouseDown += new MouseEventHandler(lcd_MyMouseDown);
                    pl.MouseMove += new MouseEventHandler(lcd_MyMouseMove);
                    pl.MouseUp += new MouseEventHandler(lcd_MyMouseUp);
                    // Two LocationChanged handlers are attached, LCD_panel_LocationChanged first
                    // and lcdbuttonsizechange2 second, and they run in that order.
                    pl.LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                    
                    //控件上移动后改变按钮位置
                    pl.LocationChanged += new EventHandler(lcdbuttonsizechange2);
                    pl.MouseClick += new MouseEventHandler(selectpanel);
                    // A synthetic single left click at (0,0) is passed to selectpanel so the new
                    // panel is selected as if the user had clicked it.
                    MouseEventArgs r = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    selectpanel(pl, r);
                    //回到初始化
                    bordercolorchange(bordercolor);
                }
                else if (((Control)sender).Parent.Name == panel_时间.Name)
                {
                    // The drop point in panel_LCD coordinates is the screen point minus the
                    // panel's screen origin minus the grab offset: a release at screen X 500 over
                    // an LCD starting at 300 with presslocation.X of 20 gives X 180.
                    Point tmepoint = new Point(p.X - panel_LCD.PointToScreen(new Point(0, 0)).X - this.presslocation.X, p.Y - panel_LCD.PointToScreen(new Point(0, 0)).Y - this.presslocation.Y);
                    // startpoint receives the point, the size of downRectangle and the LCD size,
                    // and its result replaces the point before any overlap test.
                    tmepoint = CalriNia.Form1.startpoint(tmepoint, downRectangle.Size, panel_LCD.Size);
                    for (int i = 0; i < panel_LCD.Controls.Count; i++)
                    {
                        // Both prefixes are stripped to leave the suffix, and stripping the suffix
                        // leaves the prefix: for a control named lcdtimename followed by 1,
                        // afterName is "1" and prefix is lcdtimename.
                        var afterName = panel_LCD.Controls[i].Name.Replace(lcdtimename, "").Replace(lcdbuttonname, "");
                        var prefix = panel_LCD.Controls[i].Name.Replace(afterName, "");
                        // Clock controls are skipped, so dropping a clock over the existing clock
                        // is allowed and only moves or replaces it.
                        if (prefix == lcdtimename)//说明是时钟控件，略过时钟的检查
                        {
                            continue;
                        }
                        // The test uses lcdtimesize rather than the dragged rectangle's size, so
                        // the clock's footprint is taken from that field.
                        if (findoverlap(tmepoint, panel_LCD.Controls[i].Location, lcdtimesize, panel_LCD.Controls[i].Size) == true)
                        {
                            string error;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    error = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                    break;
                                case 2:
                                    error = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                    break;
                                case 0:
                                    error = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                    break;
                                default:
                                    error = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  ";
                                    break;
                            }
                            selfmessagebox mayi = new selfmessagebox(error + errorstr + "32)");
                            mayi.ShowDialog();
                            mayi.Dispose();
                            // In the clock branch this parent test is false, so only the
                            // clock-list loop runs before returning.
                            if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                            {
                                for (int jj = 0; jj < list_pic_button.Count; jj++)
                                    if (((struct_pic_button)list_pic_button[jj]).select == true)
                                    {
                                        struct_pic_button temspbu2 = ((struct_pic_button)list_pic_button[jj]);
                                        temspbu2.select = false;
                                        list_pic_button.RemoveAt(jj);
                                        list_pic_button.Insert(jj, (temspbu2));
                                    }
                            }
                            else
                            {
                                for (int jj = 0; jj < list_pic_time.Count; jj++)
                                    if (((struct_pic_time)list_pic_time[jj]).select == true)
                                    {
                                        struct_pic_time templt = ((struct_pic_time)list_pic_time[jj]);
                                        templt.select = false;
                                        list_pic_time.RemoveAt(jj);
                                        list_pic_time.Insert(jj, (templt));
                                    }
                            }
                            return;
                        }
                    }
                    // This new panel is used only when no clock exists yet; when one exists it is
                    // replaced below by the panel already on the LCD.
                    Panel pl = new Panel();
                    // At most one clock is kept; a list holding more than one entry is refused
                    // with an error.
                    if (list_LCD_time.Count > 1)
                    {
                        string error;
                        switch (cureentlanguage)
                        {
                            case 1:
                                error = "时钟不能多于1个。";
                                break;
                            case 2:
                                error = "時鐘不能多於1個。";
                                break;
                            case 0:
                                error = "Clock can't more than one.";
                                break;
                            default:
                                error = "Clock can't more than one.";
                                break;
                        }
                        selfmessagebox mayi = new selfmessagebox(error + errorstr + "34)");
                        mayi.ShowDialog();
                        mayi.Dispose();
                        if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                        {
                            for (int jj = 0; jj < list_pic_button.Count; jj++)
                                if (((struct_pic_button)list_pic_button[jj]).select == true)
                                {
                                    struct_pic_button temspbu2 = ((struct_pic_button)list_pic_button[jj]);
                                    temspbu2.select = false;
                                    list_pic_button.RemoveAt(jj);
                                    list_pic_button.Insert(jj, (temspbu2));
                                }
                        }
                        else
                        {
                            for (int jj = 0; jj < list_pic_time.Count; jj++)
                                if (((struct_pic_time)list_pic_time[jj]).select == true)
                                {
                                    struct_pic_time templt = ((struct_pic_time)list_pic_time[jj]);
                                    templt.select = false;
                                    list_pic_time.RemoveAt(jj);
                                    list_pic_time.Insert(jj, (templt));
                                }
                        }
                        return;
                    }
                    else if (list_LCD_time.Count == 1)
                    {
                        // With one recorded clock, its panel is looked up on panel_LCD by name and
                        // reused, so the drop moves and redraws the existing clock.
                        for (int i = 0; i < panel_LCD.Controls.Count; i++)
                        {
                            if (panel_LCD.Controls[i].Name == ((struct_LCD_time)list_LCD_time[0]).name)
                            {
                                pl = (Panel)panel_LCD.Controls[i];
                                break;
                            }
                            // Reaching the last child without a name match means the recorded
                            // clock has no panel on the LCD, and the drop is refused.
                            if (i >= panel_LCD.Controls.Count - 1)
                            {
                                string error;
                                switch (cureentlanguage)
                                {
                                    case 1:
                                        error = "指定时钟不存在。";
                                        break;
                                    case 2:
                                        error = "指定時鐘不存在。";
                                        break;
                                    case 0:
                                        error = " The clock does not exist.";
                                        break;
                                    default:
                                        error = " The clock does not exist.";
                                        break;
                                }
                                selfmessagebox mayi = new selfmessagebox(error + errorstr + "35)");
                                mayi.ShowDialog();
                                mayi.Dispose();
                                if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
                                {
                                    for (int jj = 0; jj < list_pic_button.Count; jj++)
                                        if (((struct_pic_button)list_pic_button[jj]).select == true)
                                        {
                                            struct_pic_button temspbu2 = ((struct_pic_button)list_pic_button[jj]);
                                            temspbu2.select = false;
                                            list_pic_button.RemoveAt(jj);
                                            list_pic_button.Insert(jj, (temspbu2));
                                        }
                                }
                                else
                                {
                                    for (int jj = 0; jj < list_pic_time.Count; jj++)
                                        if (((struct_pic_time)list_pic_time[jj]).select == true)
                                        {
                                            struct_pic_time templt = ((struct_pic_time)list_pic_time[jj]);
                                            templt.select = false;
                                            list_pic_time.RemoveAt(jj);
                                            list_pic_time.Insert(jj, (templt));
                                        }
                                }
                                return;
                            }
                        }
                    }
                    else
                    {
                        // The first clock is always named "lcdtime1".
                        pl.Name = "lcdtime1";
                    }
                    // The panel, new or reused, takes the dragged rectangle's size before its
                    // location is computed and adjusted.
                    pl.BorderStyle = BorderStyle.Fixed3D;
                    pl.Width = this.downRectangle.Width;
                    pl.Height = this.downRectangle.Height;
                    // The three LocationChanged handlers are taken off lcdtime1 while the location
                    // is set and put back afterwards; a handler that was not attached is
                    // unaffected by -= and gets added by +=, so each ends up attached at least
                    // once.
                    lcdtime1.LocationChanged -= new EventHandler(LCD_panel_LocationChanged);
                    lcdtime1.LocationChanged -= new EventHandler(lcdbuttonsizechange);
                    lcdtime1.LocationChanged -= new EventHandler(lcdbuttonsizechange2);
                    //鼠标放开的位置，减去鼠标拖动的位置得到图片放开位置
                    pl.Location = new Point(p.X - panel_LCD.PointToScreen(new Point(0, 0)).X - this.presslocation.X, p.Y - panel_LCD.PointToScreen(new Point(0, 0)).Y - this.presslocation.Y);
                    // startpoint gets the panel's current size, which was just set from
                    // downRectangle.
                    pl.Location = CalriNia.Form1.startpoint(pl.Location,pl.Size,panel_LCD.Size);
                    lcdtime1.LocationChanged += new EventHandler(LCD_panel_LocationChanged);
                    lcdtime1.LocationChanged += new EventHandler(lcdbuttonsizechange);
                    lcdtime1.LocationChanged += new EventHandler(lcdbuttonsizechange2);
                    // strut starts from the defaults of struct_LCD_timeinit and carries the
                    // panel's name, whether new or reused.
                    struct_LCD_time strut = struct_LCD_timeinit();
                    strut.name = pl.Name;
                    // Only the first selected clock entry in the palette is used; the break below
                    // stops the search after it.
                    for (int i = 0; i < list_pic_time.Count; i++)
                    {
                        if (((struct_pic_time)list_pic_time[i]).select == true)
                        {
                            struct_pic_time temspbu = ((struct_pic_time)list_pic_time[i]);
                            temspbu.select = false;
                            list_pic_time.RemoveAt(i);
                            list_pic_time.Insert(i, (temspbu));
                            // As with buttons, the clock's folder is emptied by deleting and
                            // re-creating it before the files are copied in.
                            if (System.IO.Directory.Exists(tempsavefloder + "\\" + strut.name))
                            {
                                System.IO.Directory.Delete(tempsavefloder + "\\" + strut.name, true);
                            }
                            System.IO.Directory.CreateDirectory(tempsavefloder + "\\" + strut.name);
                            // Every top-level file of the palette entry's folder is copied; names
                            // are split on both slash kinds, so "x/y\clock.png" is copied as
                            // clock.png.
                            string[] files = Directory.GetFiles(temspbu.folder_path, "*.*", SearchOption.TopDirectoryOnly);
                            for (int jj = 0; jj < files.Count(); jj++)
                            {
                                String sourceName;
                                String destName;
                                sourceName = files[jj];
                                destName = tempsavefloder + "\\" + strut.name + "\\" + files[jj].Split('\\', '/')[files[jj].Split('\\', '/').Count() - 1];
                                File.Copy(sourceName, destName, true);
                            }
                            // The folder is stored relative to tempsavefloder, as a backslash
                            // followed by the clock name.
                            strut.folder_path = "\\" + strut.name;
                            // pictimegroup builds the clock image from the copied folder at the
                            // panel's size, and its result is joined straight onto the folder path
                            // on the next line with no separator added.
                            strut.image_path = pictimegroup(pl.Size, tempsavefloder + "\\" + strut.name, false, false) ;
                            FileStream fs = new FileStream(tempsavefloder + "\\" + strut.name + strut.image_path, FileMode.Open);
                            // a is the part of brackgroudimage under the panel, cut at the panel's
                            // location and size, so the clock is drawn over the matching piece of
                            // the LCD background.
                            Bitmap a = CalriNia.Form1.GetPart(Form1.brackgroudimage, 0, 0, pl.Size.Width, pl.Size.Height, pl.Location.X, pl.Location.Y);
                            Bitmap b = new Bitmap(fs);
                            fs.Close();
                            // The loaded image is rescaled to the panel size before it is
                            // combined.
                            b = new Bitmap(b, pl.Size);
                            // When backcolor is not fully transparent, a solid fill of it is
                            // combined with the background piece first, so the clock sits on the
                            // chosen colour.
                            if (backcolor.A != 0)
                            {
                                Bitmap temp = new Bitmap(pl.Size.Width, pl.Size.Height);
                                Graphics g;
                                g = Graphics.FromImage(temp);
                                g.Clear(backcolor);
                                a = hechengtupian(a, (Bitmap)temp, pl.Size, pl.Size, new Point(0, 0));
                                g.Dispose();
                                temp.Dispose();
                            }
                            // hechengtupian combines the clock image with the prepared background,
                            // and the result becomes the panel's background image.
                            b = hechengtupian(a, (Bitmap)b, pl.Size, pl.Size, new Point(0, 0));
                            a.Dispose();
                            pl.BackgroundImage = b;
                            break;

                        }
                    }
                    // Location, size and colour are read from the panel and the form after
                    // placement, with an empty colour path and index -1.
                    strut.location = pl.Location;
                    strut.size = pl.Size;
                    strut.backcolor = backcolor;
                    strut.backcolorpath = "";
                    strut.backcolorindex = -1;

                    // The in-memory list and the stored records are both emptied before the new
                    // record is added, so each keeps exactly one clock.
                    list_LCD_time.Clear();
                    list_LCD_time.Add(strut);
                    contorl.deletealllcdtime();
                    contorl.writelcdtime(strut);
                    //给拖拉后生成的按钮加上尺寸变化，拖动变化事件
                    pl.SizeChanged += new EventHandler(lcdbuttonsizechange);
                    pl.LocationChanged += new EventHandler(lcdbuttonsizechange);
                    // As for buttons, a synthetic left click selects the clock panel after it has
                    // been placed.
                    MouseEventArgs r = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    selectpanel(pl, r);
                    //回到初始化
                    bordercolorchange(bordercolor);
                }
            }
            // This cleanup runs after every left release that did not return early, including
            // drops outside panel_LCD, so no palette entry stays selected once the drag ends.
            if (((Control)sender).Parent.Name == panel_按键.Name || ((Control)sender).Parent.Name == panel_按键2.Name)
            {
                for (int i = 0; i < list_pic_button.Count; i++)
                    if (((struct_pic_button)list_pic_button[i]).select == true)
                    {
                        struct_pic_button temspbu = ((struct_pic_button)list_pic_button[i]);
                        temspbu.select = false;
                        list_pic_button.RemoveAt(i);
                        list_pic_button.Insert(i, (temspbu));
                    }
            }
            else
            {
                for (int i = 0; i < list_pic_time.Count; i++)
                    if (((struct_pic_time)list_pic_time[i]).select == true)
                    {
                        struct_pic_time templt = ((struct_pic_time)list_pic_time[i]);
                        templt.select = false;
                        list_pic_time.RemoveAt(i);
                        list_pic_time.Insert(i, (templt));
                    }
            }
        }
    }
}
