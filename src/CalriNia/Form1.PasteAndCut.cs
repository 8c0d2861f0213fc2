/*
 * Moves LCD buttons between the layout panel (panel_LCD) and the cache strip
 * (flowLayoutPanel_cache), and also handles several context-menu Opening events, a command check
 * and a settings exchange with the device. Cut copies a button's record and image files from its
 * folder under tempsavefloder into a numbered cache folder under temparea. It then deletes the LCD
 * record and folder and shifts the higher-numbered lcdbutton folders down by one. Paste takes the
 * cache entry named in cachebuttonnamecopytopaste, places a new Panel where the menu was opened,
 * checks it against existing controls and starts threadbt to render it. It then copies the files
 * back, writes the LCD record, and removes and renumbers the cache entry. The shared field
 * cachebuttonnamecopytopaste links these steps: single cut sets it, paste and multi-cut clear it,
 * and the LCD menu enables Paste only while it is non-empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Pastes the cache entry named by cachebuttonnamecopytopaste as a new LCD button. The
        /// empty-record and overlap checks return before any record or folder is written. Only
        /// after the record and files exist is the cache entry deleted, so a rejected paste leaves
        /// the cache intact.
        /// </summary>
        private void 黏贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clicked item's Owner is the context menu strip, and its Location is a screen
            // point; it becomes the drop point for the new button.
            Point choose_location_point = ((ToolStripMenuItem)sender).Owner.Location;         
            // An empty name in the returned record is treated as "no such cache entry", which
            // happens when the pending name no longer matches a stored record.
            struct_LCD_button copystructbutton = contorl.readcachebutton(cachebuttonnamecopytopaste);   //获取暂存区中复制按键的属性
            if (copystructbutton.name == "")
            {
                // Clearing the pending name makes contextMenuStrip_LCD_Opening disable Paste the
                // next time the menu opens, so the failed entry cannot be retried.
                cachebuttonnamecopytopaste = "";
                string why;
                // cureentlanguage 1 and 2 select the simplified and traditional Chinese texts; 0
                // and any other value fall back to English. The same pattern repeats for every
                // message below.
                switch (cureentlanguage)
                {
                    case 1:
                        {
                            why = "生成按键时出错。";
                            break;
                        }
                    case 2:
                        {
                            why = "生成按鍵時出錯。";
                            break;
                        }
                    case 0:
                        {
                            why = "Errors occurred during creation of the \u00A0button.";
                            break;
                        }
                    default:
                        {
                            why = "Errors occurred during creation of the \u00A0button.";
                            break;
                        }
                }
                // The modal box shows the localized reason, then errorstr, then a numeric code
                // closed by ")", and is disposed once the user closes it.
                LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr +"201)");
                mymessage.ShowDialog();
                mymessage.Dispose();
                return;
            }                                           //如果暂存区为空则返回报错
            // From here on, structbutton receives the new name, size, location and index. Source
            // paths in the cache folder are still built from copystructbutton.name.
            struct_LCD_button structbutton = copystructbutton;       //变量按键属性
            Panel bt = new Panel();
            // The new name is lcdbuttonname plus the record count plus one; with three LCD button
            // records the suffix is 4. This relies on numbers staying contiguous, which cut keeps
            // for the folders by shifting higher numbers down.
            bt.Name = lcdbuttonname + (contorl.countlcdbutton() + 1).ToString();
            bt.BorderStyle = BorderStyle.Fixed3D;
            bt.Size = structbutton.size;                        //定义指针对象尺寸

            // Converts the screen point to panel_LCD client coordinates by subtracting the panel's
            // screen origin. A menu at screen (500,300) over a panel whose origin is at (420,250)
            // gives (80,50).
            bt.Location = new Point(choose_location_point.X - panel_LCD.PointToScreen(new Point(0, 0)).X, choose_location_point.Y - panel_LCD.PointToScreen(new Point(0, 0)).Y);
            {
                Size outsize;
                Point outpoint;
                // startpointandsize receives the raw location, staticlcdtime1location, the size
                // and the panel size, and returns a location and size that replace the raw ones.
                // The braces only scope the two out variables.
                startpointandsize(bt.Location, staticlcdtime1location, bt.Size, this.panel_LCD.Size, out outsize, out outpoint);
                bt.Location = outpoint;
                bt.Size = outsize;                     //将指针对象位置调整至范围内
            }

            // bt has no parent yet, so it is not in panel_LCD.Controls and is never compared with
            // itself. The first overlap found disposes bt and aborts before any record or folder
            // exists.
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                if (findoverlap(bt.Location, panel_LCD.Controls[i].Location, bt.Size, panel_LCD.Controls[i].Size))
                {
                    bt.Dispose();
                    string why;
                    switch (cureentlanguage)
                    {
                        case 1:
                            {
                                why = "该区域已存在按键（该按键背景色可能是透明、接近透明或与LCD背景色相近）。";
                                break;
                            }
                        case 2:
                            {
                                why = "該區域已存在按鍵（該按鍵背景色可能是透明、接近透明的或與LCD背景色相近）。";
                                break;
                            }
                        case 0:
                            {
                                why = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD). ";
                                break;
                            }
                        default:
                            {
                                why = "The area has already a button (the button background color may be transparent, close to transparent or similar to the background color of the LCD).  ";
                                break;
                            }
                    }
                    LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why+ errorstr +"13)");
                    mymessage.ShowDialog();
                    mymessage.Dispose();
                    return;
                }
            }                 //判断输出的指针对象是否与当前按键有重叠则返回，提示信息

            // The record now carries the new name and the adjusted geometry instead of the values
            // stored with the cache entry.
            structbutton.name = bt.Name;
            structbutton.size = bt.Size;
            structbutton.location = bt.Location;                   //写入指针对象属性

            #region 
            // btpar carries everything threadbt needs. The images are handed over as newly
            // constructed Bitmaps, so the worker thread does not draw from objects the UI thread
            // keeps using.
            Form1.btpar buttonparameter = new Form1.btpar();
            buttonparameter.panelname = bt.Name;                       //绑定按键名称至参数类
            buttonparameter.brackimage = new Bitmap(Form1.brackgroudimage);   //绑定背景至参数类
            buttonparameter.backc = copystructbutton.backcolor;        //绑定背景颜色至参数类

            // The background image must exist in the cache folder; FileStream with FileMode.Open
            // throws if it is missing. The stream is closed once the picture is copied.
            FileStream backPicstream = new FileStream(tempsavefloder + temparea+ "\\" + copystructbutton.name + copystructbutton.image_path_back, FileMode.Open);
            // A GDI+ bitmap built from a stream needs that stream kept open. Copying it into a
            // second Bitmap lets the first bitmap and the file stream be released immediately.
            Bitmap backPic = new Bitmap(backPicstream);
            buttonparameter.back = new Bitmap(backPic);
            backPic.Dispose();
            backPicstream.Close();                                 //绑定按键背景图片至参数类

            buttonparameter.back_size = bt.Size;
            buttonparameter.back_location = bt.Location;               //绑定按键背景图片的位置及尺寸至参数类

            // The foreground picture is optional: when its file is absent from the cache folder,
            // enter is set to null and no stream is opened.
            buttonparameter.enter_path = tempsavefloder + temparea + "\\" + copystructbutton.name + copystructbutton.tubiaopath;         //绑定按键前景图片路径至参数类
            if (File.Exists(buttonparameter.enter_path))
            {
                FileStream enterPicstream = new FileStream(buttonparameter.enter_path, FileMode.Open);
                Bitmap enterPic = new Bitmap(enterPicstream);
                buttonparameter.enter = new Bitmap(enterPic);
                enterPic.Dispose();
                enterPicstream.Close();
            }
            else
            {
                buttonparameter.enter = null;
            }

            buttonparameter.selected_enter = true;                   //绑定按键状态至参数类
            buttonparameter.xishu = copystructbutton.xishu;

            buttonparameter.text = copystructbutton.text;
            buttonparameter.textcolor = copystructbutton.text_color;       //绑定按键文字及文字颜色至参数类
            buttonparameter.tubiaotext = copystructbutton.text_Enter;
            buttonparameter.tubiaotext_color = copystructbutton.text_Enter_color;//绑定按键小图标文字及文字颜色至参数类

            // The stored size value is cast to the labelTEXTsize enum that btpar expects.
            buttonparameter.label2size = (Form1.labelTEXTsize)copystructbutton.label2size;//绑定长短按标志的大小

            // threadbt runs on its own thread with buttonparameter as its argument; this method
            // continues at once and does not wait for it.
            Thread buttonthread = new Thread(new ParameterizedThreadStart(threadbt));
            buttonthread.Start(buttonparameter);                  //开启子线程生成按键
            #endregion
            bt.BackgroundImageLayout = ImageLayout.Zoom;         //指针画笔中加载背景图片的形式为Zoom

            // getnewbuttonindex returns the slot number for the new button; only 0 to 39 are
            // accepted, matching the forty-button limit in the message.
            byte index = getnewbuttonindex();       //获取生成新按键时该按键属于几号按键
            if(index < 0 || index > 39)
            {
                string why;
                switch (cureentlanguage)
                {
                    case 1:
                        {
                            why = "按键数量不能超出40个。";
                            break;
                        }
                    case 2:
                        {
                            why = "按鍵數量不能超出40個。";
                            break;
                        }
                    case 0:
                        {
                            why = "Button number cannot exceed 40.";
                            break;
                        }
                    default:
                        {
                            why = "Button number cannot exceed 40.";
                            break;
                        }
                }
                LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "167)");
                mymessage.ShowDialog();
                mymessage.Dispose();
                return;
            }
            // The slot is kept in two places: in TabIndex, which cut reads to free the slot again,
            // and in the record. arrbuttonindex marks the slot as taken.
            bt.TabIndex = index;                      //指针画笔中加入记录该按键是几号按键的参数
            structbutton.buttonindex = index;
            arrbuttonindex[index] = true;       //将对应该按键号码的布尔值置true
            structbutton.select = false;

            #region 复制按键
            // 复制相应按键的文件夹及其中的图片

            if (Directory.Exists(tempsavefloder + "\\" + structbutton.name)) { Directory.Delete(tempsavefloder + "\\" + structbutton.name, true);}
            // Any folder already using the new button's name is removed just before this, so the
            // folder starts empty. The back image is copied unconditionally, so it must exist in
            // the cache folder; the two icon files are copied only when present.
            Directory.CreateDirectory(tempsavefloder + "\\" + structbutton.name);
            File.Copy(tempsavefloder + temparea + "\\" + copystructbutton.name + copystructbutton.image_path_back, tempsavefloder + "\\" + structbutton.name + structbutton.image_path_back, true);
            // The icon path uses copystructbutton for the source and structbutton for the
            // destination, joined to each button's own folder name.
            if (File.Exists(tempsavefloder + temparea + "\\" + copystructbutton.name + copystructbutton.tubiaopath))
            {
                File.Copy(tempsavefloder + temparea + "\\" + copystructbutton.name + copystructbutton.tubiaopath, tempsavefloder + "\\" + structbutton.name + structbutton.tubiaopath, true);
            }
            if (File.Exists(tempsavefloder + temparea + "\\" + copystructbutton.name + copystructbutton.tubiaopathsecond))
            {
                File.Copy(tempsavefloder + temparea + "\\" + copystructbutton.name + copystructbutton.tubiaopathsecond, tempsavefloder + "\\" + structbutton.name + structbutton.tubiaopathsecond, true);
            }
            #endregion
            // The button gets the LCD button menu, so right-clicking it offers Cut and the other
            // LCD actions.
            bt.ContextMenuStrip = contextMenuStrip_LCD_按键;      //加入右键菜单

            // Setting Parent puts bt into panel_LCD.Controls before the record is written, so
            // later scans of the panel, such as check_instruction, find it.
            bt.Parent = panel_LCD;                       //将指针添加进LCD界面容器
            contorl.writelcdbutton(structbutton);  //将该按键写入配置文件

            // Called with panel_LCD once the new button is part of it.
            dra.creatinitProperty(panel_LCD);
            bt.SizeChanged += new EventHandler(LCD_panel_SizeChanged);
            bt.MouseDown += new MouseEventHandler(lcd_MyMouseDown);
            bt.MouseMove += new MouseEventHandler(lcd_MyMouseMove);
            bt.MouseUp += new MouseEventHandler(lcd_MyMouseUp);
            // LocationChanged gets two handlers, and they run in the order they are attached here.
            bt.LocationChanged += new EventHandler(LCD_panel_LocationChanged);
            bt.LocationChanged += new EventHandler(lcdbuttonsizechange2);
            bt.MouseClick += new MouseEventHandler(selectpanel);           //给指针增加事件
            // A synthetic single left click at (0,0) is passed to selectpanel, so the new button
            // ends up selected as if the user had clicked it.
            MouseEventArgs myMouseEvent = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            selectpanel(bt, myMouseEvent);                             //选择该指针对象，并加入容器

            #region
            // The pending name is saved and the field cleared, so Paste is disabled until another
            // single cut sets a new entry.
            string name = cachebuttonnamecopytopaste;
            cachebuttonnamecopytopaste = "";
            // The count is read before deletecachebutton, so it still includes the removed entry
            // and equals the highest cache folder number.
            int countnumber = contorl.countcachebutton();
            // The number after the cachebuttonname prefix picks where renumbering starts. With
            // name suffix 3 and a count of 5, folders 4 and 5 are moved to 3 and 4.
            int i2 = int.Parse(name.Substring(cachebuttonname.Length));
            contorl.deletecachebutton(name);                //删除暂存区中用于复制的按键的配置文件
            if (Directory.Exists(tempsavefloder + temparea + "\\" + name))
                Directory.Delete(tempsavefloder + temparea + "\\" + name, true);
            for (; i2 < countnumber; i2++)
            {
                Directory.Move(tempsavefloder + temparea + "\\cachebutton" + (i2 + 1).ToString(), tempsavefloder + temparea + "\\cachebutton" + i2.ToString());
            }                                             //删除用于复制按键的文件夹及其中内容，并将编号在被删除编号之后的文件夹中内容顺延重命名至之前的编号
            // Removes the tile of the pasted entry from the cache strip, so the strip matches the
            // renumbered folders.
            deletepanel(flowLayoutPanel_cache, name);                //删除暂存区中显示复制按键的指针对象
            #endregion
            // Reapplies the current border colour after the panel's controls have changed.
            bordercolorchange(bordercolor);
        }

        /// <summary>
        /// Paste is enabled only while a single cut has left a pending cache entry name; any other
        /// state disables it.
        /// </summary>
        private void contextMenuStrip_LCD_Opening(object sender, CancelEventArgs e)
        {
            if (cachebuttonnamecopytopaste == "")
            {
                黏贴ToolStripMenuItem.Enabled = false;
            }
            else
            {
                黏贴ToolStripMenuItem.Enabled = true;
            }
        }

        private void toolStripProgressBar_发送进度_MouseEnter(object sender, EventArgs e)
        {
        }

        private void toolStripProgressBar_发送进度_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Decides whether Delete and Sync to LCD are shown for the right-clicked control. In
        /// size-change mode both are always shown. Otherwise, if the control belongs to the
        /// multi-selection in list_beijingse, they are shown only when it is the sole selected
        /// control. If it is not in the selection, the selection is cancelled and both are shown.
        /// With an empty list the loop never runs and both items keep their previous visibility.
        /// </summary>
        private void contextMenuStrip_LCD_时间_Opening(object sender, CancelEventArgs e)
        {
            if (!changesizeenable)
            {
                // SourceControl is the control the menu was opened on; its name is compared with
                // the selected names.
                string str = ((ContextMenuStrip)sender).SourceControl.Name;
                for (int i = 0; i < list_beijingse.Count; i++)
                {
                    if ((string)list_beijingse[i] == str)
                    {
                        if (list_beijingse.Count == 1)
                        {
                            删除toolStripMenuItem2.Visible = true;
                            同步至LCD屏ToolStripMenuItem.Visible = true;
                        }
                        else
                        {
                            删除toolStripMenuItem2.Visible = false;
                            同步至LCD屏ToolStripMenuItem.Visible = false;
                        }
                        break;
                    }
                    // Reaching the last index without breaking means the name matched no entry,
                    // because every earlier match would have ended the loop.
                    if (i == list_beijingse.Count - 1)
                    {
                        object tempobj = null;
                        EventArgs tempev = null;
                        // CANCEL_SELECT is called with null for both its sender and its event
                        // arguments.
                        CANCEL_SELECT(tempobj, tempev);
                        删除toolStripMenuItem2.Visible = true;
                        同步至LCD屏ToolStripMenuItem.Visible = true;
                    }
                } 
            }
            else
            {
                删除toolStripMenuItem2.Visible = true;
                同步至LCD屏ToolStripMenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Hides Clear cache while the right-clicked tile belongs to the cache multi-selection.
        /// Right-clicking a tile outside the selection ends select mode: each listed tile still in
        /// the strip loses its "cb" marker control, the list is cleared and the item is shown
        /// again.
        /// </summary>
        private void contextMenuStrip_cachebutton_Opening(object sender, CancelEventArgs e)
        {
            Control buttonpanel = ((ContextMenuStrip)sender).SourceControl;
            if (cacheselectenable)
            {
                for(int i = 0; i < cacheselectlist.Count; i++)
                {
                    if (buttonpanel.Name == (string)cacheselectlist[i])
                    {
                        清空暂存区ToolStripMenuItem.Visible = false;
                        break;
                    }
                    // As in the LCD menu handler, the last index is reached only when no earlier
                    // entry matched the clicked tile.
                    if(i==cacheselectlist.Count - 1)
                    {
                        cacheselectenable = false;
                        for (int i2 = 0; i2 < cacheselectlist.Count; i2++)
                        {
                            // Tiles listed in the selection may already be gone from the strip, so
                            // both the tile and its "cb" child are looked up before removal.
                            if (this.flowLayoutPanel_cache.Controls.ContainsKey((string)cacheselectlist[i2]))
                            {
                                if (this.flowLayoutPanel_cache.Controls[(string)cacheselectlist[i2]].Controls.ContainsKey("cb"))
                                {
                                    this.flowLayoutPanel_cache.Controls[(string)cacheselectlist[i2]].Controls.RemoveByKey("cb");
                                }
                            }
                        }
                        cacheselectlist.Clear();
                        清空暂存区ToolStripMenuItem.Visible = true;
                    }
                }
            }
            else { 清空暂存区ToolStripMenuItem.Visible = true; }

        }

        /// <summary>
        /// Runs check_instruction and shows either the list of button positions without a command
        /// or a confirmation. Only the missing-command message carries errorstr and a code.
        /// </summary>
        private void commandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fault;
            if (check_instruction(out fault))
            {
                string why;
                switch (cureentlanguage)
                {
                    case 1:
                        {
                            // fault holds "(row,column);" entries from check_instruction and goes
                            // on a new line under the heading.
                            why = "以下按键未设置指令：" +'\n'+ fault;
                            break;
                        }
                    case 2:
                        {
                            why = "以下按鍵未設置指令：" + '\n' + fault;
                            break;
                        }
                    case 0:
                        {
                            why = "The following buttons have no command：" + '\n' + fault;
                            break;
                        }
                    default:
                        {
                            why = "The following buttons have no command：" + '\n' + fault;
                            break;
                        }
                }
                LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + '\n' + errorstr + "207)");
                mymessage.ShowDialog();
                mymessage.Dispose();
            }
            else
            {
                string why;
                switch (cureentlanguage)
                {
                    case 1:
                        {
                            why = "所有按键均已设置指令。";
                            break;
                        }
                    case 2:
                        {
                            why = "所有按鍵均已設置指令。";
                            break;
                        }
                    case 0:
                        {
                            why = "Commands for all buttons have been set.";
                            break;
                        }
                    default:
                        {
                            why = "Commands for all buttons have been set.";
                            break;
                        }
                }
                LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why);
                mymessage.ShowDialog();
                mymessage.Dispose();
            }
        }

        /// <summary>
        /// Collects a grid position for each LCD button whose stored command is not exactly 15
        /// bytes, and returns true when at least one was found. A position is the location divided
        /// by the cell pitch (lcdbuttonsize plus 4) plus one. With lcdbuttonsize 100x60 and
        /// location (208,64), the column is 208/104+1=3 and the row is 64/64+1=2, giving "(2,3);".
        /// </summary>
        private bool check_instruction(out string mes)
        {
            mes = "";
            for (int count_panel = 0; count_panel < panel_LCD.Controls.Count; count_panel++)
            {
                // Replace changes the name only if lcdbuttonname occurs in it, so this selects LCD
                // buttons and skips other controls such as the time panels.
                if (panel_LCD.Controls[count_panel].Name.Replace(lcdbuttonname, "") != panel_LCD.Controls[count_panel].Name)         //判断为界面按键
                {
                    struct_LCD_button lcdstruct = contorl.readlcdbutton(panel_LCD.Controls[count_panel].Name);
                    byte[] reccommand = lcdstruct.com;
                    // A null command and one of any length other than 15 are both reported as
                    // missing.
                    if(reccommand == null || reccommand.Count() != 15)
                    {
                        int positionX = lcdstruct.location.X / (lcdbuttonsize.Width + 4) + 1;
                        int positionY = lcdstruct.location.Y / (lcdbuttonsize.Height + 4) + 1;

                        mes += "(" + positionY.ToString() + "," + positionX.ToString() + ");";
                    }
                }
            }
            // An empty mes means every LCD button had a 15-byte command, including the case of no
            // LCD buttons at all.
            if (mes.Length > 0)
                return true;
            else
                return false;
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Bitmap bit = new Bitmap(0, 0);
            bit.Save("C:\\Users\\user\\Desktop\\DALI LCD editor\\bt.png", System.Drawing.Imaging.ImageFormat.Png);
        }

        /// <summary>
        /// Moves LCD buttons into the cache strip. With a multi-selection in list_beijingse, every
        /// selected LCD button is cut and no Paste target is set. Otherwise only the panel the menu
        /// was opened on is cut, and it becomes the Paste target.
        /// </summary>
        private void 剪切ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (list_beijingse.Count > 0)
            {
                // Several cache entries may be created here, so no single one is offered for
                // Paste.
                cachebuttonnamecopytopaste = "";//到暂存区的剪切功能生效后则将复制的按键状态置空
                int i_panel = 0;
                // After each cut, list_beijingse is rebuilt from the panel and scanning restarts
                // at 0. Entries not on panel_LCD, or whose names contain lcdtimename, are passed
                // over by advancing i_panel. The loop ends once every remaining entry is passed
                // over.
                while (i_panel < list_beijingse.Count)
                {
                    if (panel_LCD.Controls.ContainsKey((string)list_beijingse[i_panel]) && ((string)list_beijingse[i_panel]).Replace(lcdtimename, "") == (string)list_beijingse[i_panel])
                    {
                        Panel old_panel = (Panel)panel_LCD.Controls[(string)list_beijingse[i_panel]];
                        Panel bt = new Panel();
                        // The cache tile is named cachebuttonname plus the current cache count
                        // plus one, and its size is fixed at cachebuttonsize.
                        bt.Name = cachebuttonname + (contorl.countcachebutton() + 1).ToString();
                        bt.Size = cachebuttonsize;                        //定义指针对象尺寸


                        struct_LCD_button structbuttonold = contorl.readlcdbutton(old_panel.Name);
                        struct_LCD_button copy_structbuttonold = structbuttonold;
                        // The cache record keeps the original location, size and other fields;
                        // only the selection flag and the name change.
                        copy_structbuttonold.select = false;                   //复制原按键属性及原指针对象位置至暂存区应在的位置
                        copy_structbuttonold.name = bt.Name;

                        // The tile shows a copy of the LCD panel's image, centred if it fits the
                        // tile and zoomed otherwise. A 40x40 image in a 60x60 tile is centred; an
                        // 80x40 one is zoomed.
                        bt.BackgroundImage = new Bitmap(old_panel.BackgroundImage);
                        if (bt.BackgroundImage.Width <= bt.Width && bt.BackgroundImage.Height <= bt.Height)
                        {
                            bt.BackgroundImageLayout = ImageLayout.Center;
                        }
                        else
                        {
                            bt.BackgroundImageLayout = ImageLayout.Zoom;
                        }           //判断背景图片尺寸来决定加载背景图片的形式

                        // A folder left under the new cache name is removed, the cache area is
                        // created if missing, and an empty folder for this entry is made before
                        // the files are copied.
                        if (Directory.Exists(tempsavefloder +temparea+ "\\" + copy_structbuttonold.name))
                        {
                            Directory.Delete(tempsavefloder + temparea + "\\" + copy_structbuttonold.name, true);
                        }                                            //如果暂存区中存有与本次剪切按键同名的文件夹，则删除

                        if(!Directory.Exists(tempsavefloder + temparea))
                        {
                            Directory.CreateDirectory(tempsavefloder + temparea);
                        }
                        Directory.CreateDirectory(tempsavefloder + temparea + "\\" + copy_structbuttonold.name);               //创建新的按键文件夹，将原按键的图片转移至暂存区相应的路径中
                        // The back image must exist in the LCD button's folder; the two icon files
                        // are copied only when present.
                        File.Copy(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.image_path_back, tempsavefloder + temparea + "\\" + copy_structbuttonold.name + copy_structbuttonold.image_path_back, true);
                        if (File.Exists(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopath))
                        {
                            File.Copy(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopath, tempsavefloder + temparea + "\\" + copy_structbuttonold.name + copy_structbuttonold.tubiaopath, true);
                        }
                        if (File.Exists(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopathsecond))
                        {
                            File.Copy(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopathsecond, tempsavefloder + temparea + "\\" + copy_structbuttonold.name + copy_structbuttonold.tubiaopathsecond, true);
                        }

                        bt.ContextMenuStrip = contextMenuStrip_cachebutton;
                        bt.MouseDown += new MouseEventHandler(cache_MyMouseDown);
                        bt.MouseMove += new MouseEventHandler(cache_MyMouseMove);
                        bt.MouseUp += new MouseEventHandler(cache_MyMouseUp);
                        // The cache record is written before the tile is added to the strip.
                        contorl.writecachebutton(copy_structbuttonold);      //为指针增加事件                          

                        bt.Parent = flowLayoutPanel_cache;                   //将该指针移入暂存区指针对象的容器

                        // The count is read before the record is deleted, so it is the highest
                        // lcdbutton folder number. Cutting suffix 2 of 4 moves folders 3 and 4 to
                        // 2 and 3.
                        int countnumber = contorl.countlcdbutton();
                        int i2 = int.Parse(old_panel.Name.Substring(lcdbuttonname.Length));
                        contorl.deletelcdbutton(old_panel.Name);
                        if (Directory.Exists(tempsavefloder + "\\" + old_panel.Name))
                        {
                            Directory.Delete(tempsavefloder + "\\" + old_panel.Name, true);
                        }                                                       //复制原界面按键属性后删除原界面按键的配置文件并删除相应的文件夹  
                        for (; i2 < countnumber; i2++)
                        {
                            Directory.Move(tempsavefloder + "\\lcdbutton" + (i2 + 1).ToString(), tempsavefloder + "\\lcdbutton" + i2.ToString());
                        }
                        // deletepanel removes the LCD panel, and its TabIndex then frees the slot
                        // taken at paste.
                        deletepanel(panel_LCD, old_panel.Name);                     //将原界面按键对应的指针删除 将对应按键号码的布尔值置false 清空容器中的列表
                        arrbuttonindex[old_panel.TabIndex] = false;
                        // Only panels that still have a "cb" marker child are treated as selected,
                        // so the removed panel drops out of the new list.
                        list_beijingse.Clear();
                        for (int i2_panel = 0; i2_panel < panel_LCD.Controls.Count; i2_panel++)
                        {
                            if (panel_LCD.Controls[i2_panel].Controls.Find("cb", false).Count() > 0)
                            {
                                list_beijingse.Add(panel_LCD.Controls[i2_panel].Name);
                            }
                        }
                        // Restarts the scan, because the rebuilt list no longer matches the old
                        // indexes.
                        i_panel = 0;
                    }
                    else
                    {
                        i_panel++;
                    }
                }
            }
            else
            {
                // The clicked item's Owner is the context menu, whose SourceControl is the LCD
                // panel that was right-clicked.
                Panel old_panel = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                Panel bt = new Panel();
                bt.Name = cachebuttonname + (contorl.countcachebutton() + 1).ToString();
                bt.Size = cachebuttonsize;                        //定义指针对象尺寸


                struct_LCD_button structbuttonold = contorl.readlcdbutton(old_panel.Name);
                struct_LCD_button copy_structbuttonold = structbuttonold;
                copy_structbuttonold.select = false;                   //复制原按键属性及原指针对象位置至暂存区应在的位置
                copy_structbuttonold.name = bt.Name;


                // Same Center or Zoom choice as in the multi-selection branch, based on whether
                // the image fits cachebuttonsize.
                bt.BackgroundImage = new Bitmap(old_panel.BackgroundImage);
                if (bt.BackgroundImage.Width <= bt.Width && bt.BackgroundImage.Height <= bt.Height)
                {
                    bt.BackgroundImageLayout = ImageLayout.Center;
                }
                else
                {
                    bt.BackgroundImageLayout = ImageLayout.Zoom;
                }           //判断背景图片尺寸来决定加载背景图片的形式

                // The same folder preparation and file copies as in the multi-selection branch.
                if (Directory.Exists(tempsavefloder + temparea + "\\" + copy_structbuttonold.name))
                {
                    Directory.Delete(tempsavefloder + temparea + "\\" + copy_structbuttonold.name, true);
                }                                            //如果暂存区中存有与本次剪切按键同名的文件夹，则删除

                if (!Directory.Exists(tempsavefloder + temparea))
                {
                    Directory.CreateDirectory(tempsavefloder + temparea);
                }
                Directory.CreateDirectory(tempsavefloder + temparea + "\\" + copy_structbuttonold.name);               //创建新的按键文件夹，将原按键的图片转移至暂存区相应的路径中
                File.Copy(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.image_path_back, tempsavefloder + temparea + "\\" + copy_structbuttonold.name + copy_structbuttonold.image_path_back, true);
                if (File.Exists(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopath))
                {
                    File.Copy(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopath, tempsavefloder + temparea + "\\" + copy_structbuttonold.name + copy_structbuttonold.tubiaopath, true);
                }
                if (File.Exists(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopathsecond))
                {
                    File.Copy(tempsavefloder + "\\" + structbuttonold.name + structbuttonold.tubiaopathsecond, tempsavefloder + temparea + "\\" + copy_structbuttonold.name + copy_structbuttonold.tubiaopathsecond, true);
                }

                bt.ContextMenuStrip = contextMenuStrip_cachebutton;
                bt.MouseDown += new MouseEventHandler(cache_MyMouseDown);
                bt.MouseMove += new MouseEventHandler(cache_MyMouseMove);
                bt.MouseUp += new MouseEventHandler(cache_MyMouseUp);
                contorl.writecachebutton(copy_structbuttonold);      //为指针增加事件                          
                
                bt.Parent = flowLayoutPanel_cache;                   //将该指针移入暂存区指针对象的容器

                // Only this single-button branch sets the pending name, so the tile just created
                // is what Paste will place.
                cachebuttonnamecopytopaste = bt.Name;

                // The count is taken before the record is deleted and is then used to shift
                // higher-numbered lcdbutton folders down by one, as in the loop above.
                int countnumber = contorl.countlcdbutton();
                int i2 = int.Parse(old_panel.Name.Substring(lcdbuttonname.Length));
                contorl.deletelcdbutton(old_panel.Name);
                deletepanel(panel_LCD, old_panel.Name);                     //将原界面按键对应的指针删除 将对应按键号码的布尔值置false
                arrbuttonindex[old_panel.TabIndex] = false;
                bordercolorchange(bordercolor);
                if (Directory.Exists(tempsavefloder + "\\" + old_panel.Name))
                {
                    Directory.Delete(tempsavefloder + "\\" + old_panel.Name, true);
                }                                                       //删除原界面按键相应的文件夹  
                for (; i2 < countnumber; i2++)
                {
                    Directory.Move(tempsavefloder + "\\lcdbutton" + (i2 + 1).ToString(), tempsavefloder + "\\lcdbutton" + i2.ToString());
                }
            }
            // Runs after either branch; in the single-button branch this is the second call.
            bordercolorchange(bordercolor);
        }
       
        /// <summary>
        /// Reads the device's current settings, lets the user edit them, and writes them back. Send
        /// with cmd.getcode and an empty payload must succeed and return 7 bytes. A first byte of 0
        /// passes a single zero byte to the dialog. A first byte of 1 requires the other six bytes
        /// to be 0 to 9 and passes those six. Any other reply shows an error but still opens the
        /// dialog with an empty array. If Send does not succeed, the method returns with no
        /// message.
        /// </summary>
        private void lCDSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte[] num = new byte[0];
            value Result_Recvalue = Send(cmd.getcode, num,TryTimes);
            byte[] Lcdsetting_old = new byte[0];
           
            if (Result_Recvalue.restate == chenggong)
            {
                if (Result_Recvalue.revalue.Count() == 7)
                {
                    if (Result_Recvalue.revalue[0] == 0)
                    {
                        Lcdsetting_old = new byte[1];
                        Lcdsetting_old[0] = 0;
                    }
                    else if (Result_Recvalue.revalue[0] == 1)
                    {
                        for (int i = 1; i < Result_Recvalue.revalue.Count(); i++)
                        {
                            // The first byte outside 0 to 9 shows an error, resets the array to
                            // empty and leaves the loop, so the copy below never runs.
                            if (Result_Recvalue.revalue[i] > 9 || Result_Recvalue.revalue[i] < 0)
                            {
                                string why;
                                switch (cureentlanguage)
                                {
                                    case 1:
                                        {
                                            why = "收到错误的数据。";
                                            break;
                                        }
                                    case 2:
                                        {
                                            why = "收到錯誤的數據。";
                                            break;
                                        }
                                    case 0:
                                        {
                                            why = "Receive the wrong data.";
                                            break;
                                        }
                                    default:
                                        {
                                            why = "Receive the wrong data.";
                                            break;
                                        }
                                }
                                LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "235)");
                                mymessage.ShowDialog();
                                mymessage.Dispose();
                                Lcdsetting_old = new byte[0];
                                break;
                            }
                            // The copy runs only once the last byte has passed the check; the
                            // reply {1,1,2,3,4,5,6} gives {1,2,3,4,5,6}.
                            if (i == Result_Recvalue.revalue.Count() - 1)
                            {
                                Lcdsetting_old = new byte[Result_Recvalue.revalue.Count() - 1];
                                for (int i2 = 0; i2 < Lcdsetting_old.Count(); i2++)
                                    Lcdsetting_old[i2] = Result_Recvalue.revalue[i2 + 1];
                            }
                        }
                    }
                    else
                    {
                        string why;
                        switch (cureentlanguage)
                        {
                            case 1:
                                {
                                    why = "收到错误的数据。";
                                    break;
                                }
                            case 2:
                                {
                                    why = "收到錯誤的數據。";
                                    break;
                                }
                            case 0:
                                {
                                    why = "Receive the wrong data.";
                                    break;
                                }
                            default:
                                {
                                    why = "Receive the wrong data.";
                                    break;
                                }
                        }
                        LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "234)");
                        mymessage.ShowDialog();
                        mymessage.Dispose();
                    }
                }
                else
                {
                    string why;
                    switch (cureentlanguage)
                    {
                        case 1:
                            {
                                why = "接收到错误数据长度，请重试。";
                                break;
                            }
                        case 2:
                            {
                                why = "接收到錯誤數據長度，請重試。";
                                break;
                            }
                        case 0:
                            {
                                why = "Data length error, please try again.";
                                break;
                            }
                        default:
                            {
                                why = "Data length error, please try again.";
                                break;
                            }
                    }
                    LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "233)");
                    mymessage.ShowDialog();
                    mymessage.Dispose();
                }
            }
            else
            {
                return;
            }


            // LCDsetting receives an empty array, a single zero or six digits. Only an OK result
            // sends its revalue with cmd.setcode.
            LCDpingbianji.LCDsetting setting = new LCDpingbianji.LCDsetting(Lcdsetting_old);
            if (setting.ShowDialog() == DialogResult.OK)
            {
                value Result_Recvalue2 = Send(cmd.setcode, setting.revalue,TryTimes);
                if (Result_Recvalue2.restate == chenggong)
                {
                    // The reply must be one byte: 1 means success, 2 a password length error, 3 a
                    // non-numeric password and 4 a failed setting. Any other value is reported as
                    // wrong data.
                    if (Result_Recvalue2.revalue.Count() == 1)
                    {
                        if (Result_Recvalue2.revalue[0] == 1)
                        {
                            string why;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    {
                                        why = "设置成功。";
                                        break;
                                    }
                                case 2:
                                    {
                                        why = "設置成功。";
                                        break;
                                    }
                                case 0:
                                    {
                                        why = "Successful!";
                                        break;
                                    }
                                default:
                                    {
                                        why = "Successful!";
                                        break;
                                    }
                            }
                            LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why);
                            mymessage.ShowDialog();
                            mymessage.Dispose();
                        }
                        else if (Result_Recvalue2.revalue[0] == 2)
                        {
                            string why;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    {
                                        why = "密码长度不符合要求。";
                                        break;
                                    }
                                case 2:
                                    {
                                        why = "密碼長度不符合要求。";
                                        break;
                                    }
                                case 0:
                                    {
                                        why = "Password length does not meet the requirements.";
                                        break;
                                    }
                                default:
                                    {
                                        why = "Password length does not meet the requirements.";
                                        break;
                                    }
                            }
                            LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "220)");
                            mymessage.ShowDialog();
                            mymessage.Dispose();
                        }
                        else if (Result_Recvalue2.revalue[0] == 3)
                        {
                            string why;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    {
                                        why = "密码需由数字组成。";
                                        break;
                                    }
                                case 2:
                                    {
                                        why = "密碼需由數字組成。";
                                        break;
                                    }
                                case 0:
                                    {
                                        why = "Passwords can only be made of numbers.";
                                        break;
                                    }
                                default:
                                    {
                                        why = "Passwords can only be made of numbers.";
                                        break;
                                    }
                            }
                            LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "221)");
                            mymessage.ShowDialog();
                            mymessage.Dispose();
                        }
                        else if (Result_Recvalue2.revalue[0] == 4)
                        {
                            string why;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    {
                                        why = "设置失败，请重试";
                                        break;
                                    }
                                case 2:
                                    {
                                        why = "設置失敗，請重試。";
                                        break;
                                    }
                                case 0:
                                    {
                                        why = "Failed, please try again.";
                                        break;
                                    }
                                default:
                                    {
                                        why = "Failed, please try again.";
                                        break;
                                    }
                            }
                            LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "222)");
                            mymessage.ShowDialog();
                            mymessage.Dispose();
                        }
                        else
                        {
                            string why;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    {
                                        why = "收到错误的数据。";
                                        break;
                                    }
                                case 2:
                                    {
                                        why = "收到錯誤的數據。";
                                        break;
                                    }
                                case 0:
                                    {
                                        why = "Receive the wrong data.";
                                        break;
                                    }
                                default:
                                    {
                                        why = "Receive the wrong data.";
                                        break;
                                    }
                            }
                            LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "223)");
                            mymessage.ShowDialog();
                            mymessage.Dispose();
                        }
                    }
                    else
                    {
                        // A reply longer or shorter than one byte gets the length message, with
                        // code 224.
                        string why;
                        switch (cureentlanguage)
                        {
                            case 1:
                                {
                                    why = "接收到错误数据长度，请重试。";
                                    break;
                                }
                            case 2:
                                {
                                    why = "接收到錯誤數據長度，請重試。";
                                    break;
                                }
                            case 0:
                                {
                                    why = "Data length error, please try again.";
                                    break;
                                }
                            default:
                                {
                                    why = "Data length error, please try again.";
                                    break;
                                }
                        }
                        LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "224)");
                        mymessage.ShowDialog();
                        mymessage.Dispose();
                    }
                }
                else
                {
                    // When Send itself fails, restate is concatenated into the message ahead of
                    // the retry text.
                    string why;
                    switch (cureentlanguage)
                    {
                        case 1:
                            {
                                why = Result_Recvalue2.restate + "，请重试。";
                                break;
                            }
                        case 2:
                            {
                                why = Result_Recvalue2.restate + "，請重試。";
                                break;
                            }
                        case 0:
                            {
                                why = Result_Recvalue2.restate + ", please try again.";
                                break;
                            }
                        default:
                            {
                                why = Result_Recvalue2.restate + ", please try again.";
                                break;
                            }
                    }
                    LCDpingbianji.selfmessagebox mymessage = new LCDpingbianji.selfmessagebox(why + errorstr + "225)");
                    mymessage.ShowDialog();
                    mymessage.Dispose();
                }
            }
        }
    }
}
