/*
 * Context-menu and status-bar handlers for the LCD layout editor in Form1. Each menu handler finds
 * the Panel the menu was opened on, reads its record through contorl, edits it in a dialog, writes
 * it back and redraws it. Buttons are redrawn by filling a btpar with copied images and settings
 * and starting threadbt on a new thread; clock items from list_LCD_time are composited on the UI
 * thread. A non-empty list_beijingse makes the two background-color handlers apply one color to
 * every listed panel. Device ids come from TabIndex n: 2n+2 for the enable state and 2n+3 for the
 * command.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Text;

using System.IO.Compression;
using System.Xml;//使用XML时需要

using Microsoft.Win32;


namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Walks device ids 2, 4, ... 80 (i = 0 gives 2, i = 39 gives 80), the same even ids the
        /// menu handlers derive from TabIndex. Each id needs a live connection and a successful
        /// enable query, and only enabled ids are read into temppath by readbutton. The first lost
        /// connection, failed query or failed read returns false at once and leaves the ids already
        /// read in place. True means all 40 ids were checked.
        /// </summary>
        private bool readallbutton(string temppath)
        {
            
            byte dongliang1;
            bool baocunqiyong;
            for (int i = 0; i < 40; i++)
            {
                // The connection is checked before every id, so losing it ends the read at the
                // next id.
                if (usbgetstate())
                {
                }
                else
                {
                    return false;
                }
                dongliang1 = (byte)(2 * (i + 1));


                // A failed query ends the whole read. A successful query that reports the id as
                // disabled only skips this id.
                if (usbgetbuttonenable(dongliang1, out baocunqiyong))
                {
                    if (baocunqiyong)
                    {
                        if (readbutton(dongliang1, temppath))
                        {
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the clicked button's command bytes to the device, at the odd id right after the
        /// button's even id. For example, TabIndex 3 gives 3*2+2 = 8, so the bytes go to id 9.
        /// Anything other than exactly 15 bytes, null included, shows the set-the-command message
        /// tagged with errorstr and 11) and sends nothing. With no connection, or when selecting
        /// the edit id fails, nothing is sent and no message appears, and the send result is not
        /// reported.
        /// </summary>
        private void 同步指令ToolStripMenuItem_Click(object sender, EventArgs e)
        {



            Panel tempont = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取操作按钮
            byte dongliang1;


            // This is the same mapping as readallbutton's loop: TabIndex n is device id 2n+2.
            dongliang1 = (byte)(tempont.TabIndex * 2 + 2);

            byte[] buhuochulizhihuang = new byte[] { };

            buhuochulizhihuang = contorl.readlcdbutton(tempont.Name).com;

            // The null test has to come first, because Count() on a null array throws.
            if (buhuochulizhihuang == null || buhuochulizhihuang.Count() != 15)
            {
                string s = "";
                // The message text follows cureentlanguage: 1 and 2 pick the two Chinese texts,
                // and 0 or any other value picks the English one.
                switch (cureentlanguage)
                {
                    case 1:
                        s = "请设置指令。";
                        break;
                    case 2:
                        s = "請設置指令。";
                        break;
                    case 0:
                        s = "Set the command .";
                        break;
                    default:
                        s = "Set the command .";
                        break;
                }

                LCDpingbianji.selfmessagebox mymessagebox = new LCDpingbianji.selfmessagebox(s + errorstr + "11)");//指令为空
                mymessagebox.ShowDialog();
                mymessagebox.Dispose();
            }
            else if (buhuochulizhihuang.Count() == 0)
            {
                string s = "";
                switch (cureentlanguage)
                {
                    case 1:
                        s = "请设置指令。";
                        break;
                    case 2:
                        s = "請設置指令。";
                        break;
                    case 0:
                        s = "Set the command .";
                        break;
                    default:
                        s = "Set the command .";
                        break;
                }

                LCDpingbianji.selfmessagebox mymessagebox = new LCDpingbianji.selfmessagebox(s + errorstr + "12)");//指令为空
                mymessagebox.ShowDialog();
                mymessagebox.Dispose();
            }
            else
            {
                if (usbgetstate())
                {
                    // The edit id is selected before the data is written, and each step runs only
                    // if the one before it succeeded.
                    if (usbseteditnum((byte)(dongliang1 + 1)))
                    {
                        if (usbsetsenddata((byte)(dongliang1+1), buhuochulizhihuang))
                        {

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the clicked button enabled on the device. With a connection, its even id
        /// (TabIndex*2+2) is made the edit id and is then set enabled. A failure at any step is
        /// silent, and the editor's own record is not changed.
        /// </summary>
        private void 同步启用ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Panel tempont = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取操作按钮
            byte dongliang1;


            dongliang1 = (byte)(tempont.TabIndex * 2 + 2);
            if (usbgetstate())
            {
                if (usbseteditnum(dongliang1))
                {
                    if (usbsetbuttonenable(dongliang1, true))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Edits a button's text, second label, label size and text color in the tianjiawenben
        /// dialog, then saves and redraws it. Blank strings become "", and an unset text color is
        /// shown as white. A color path keeps its index only when the index lies in 1..15;
        /// otherwise the index becomes -1, and the values returned by the dialog get the same
        /// treatment. Cancel leaves the record and the panel as they were.
        /// </summary>
        private void 文本ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Panel mybutton = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取操作按钮

            struct_LCD_button mybuttonstruct = contorl.readlcdbutton(mybutton.Name);

            LCDpingbianji.tianjiawenben.revalue input = new LCDpingbianji.tianjiawenben.revalue();

            if (!string.IsNullOrWhiteSpace(mybuttonstruct.text))
            {
                input.text = mybuttonstruct.text;
            }
            else
            {
                input.text = "";
            }

            if (!string.IsNullOrWhiteSpace(mybuttonstruct.label2))
            {
                input.label2 = mybuttonstruct.label2;
            }
            else
            {
                input.label2 = "";

            }
            // Color.Empty is the unset state; the dialog is given white in its place.
            if (mybuttonstruct.text_color.IsEmpty)
            {
                input.colorstruct.color = Color.White;
            }
            else
            {
                input.colorstruct.color = mybuttonstruct.text_color;
            }
            if (string.IsNullOrWhiteSpace(mybuttonstruct.text_color_path))
            {
                input.colorstruct.name = "";
                input.colorstruct.index = -1;
            }
            else
            {
                input.colorstruct.name = mybuttonstruct.text_color_path;
                // Indexes 1..15 are kept. 0, negative values and 16 or more become -1, the same
                // value used when there is no path. For example, 15 stays 15 and 16 becomes -1.
                if (mybuttonstruct.text_color_index > 0 && mybuttonstruct.text_color_index < 16)
                {
                    input.colorstruct.index = mybuttonstruct.text_color_index;
                }
                else
                {
                    input.colorstruct.index = -1;
                }
            }
            input.label2size = mybuttonstruct.label2size;
            LCDpingbianji.tianjiawenben myfrm = new LCDpingbianji.tianjiawenben(input);

            btpar mybt = new btpar();

            // mybt is filled only on OK. value() is read again for each field, after the dialog
            // has closed.
            if (myfrm.ShowDialog() == DialogResult.OK)
            {
                //修改数据
                mybuttonstruct.text = myfrm.value().text;
                mybuttonstruct.label2 = myfrm.value().label2;
                mybuttonstruct.label2size = myfrm.value().label2size;

                mybuttonstruct.text_color = myfrm.value().colorstruct.color;
                if (string.IsNullOrWhiteSpace(myfrm.value().colorstruct.name))
                {
                    mybuttonstruct.text_color_path = "";
                    mybuttonstruct.text_color_index = -1;
                }
                else
                {
                    mybuttonstruct.text_color_path = myfrm.value().colorstruct.name;
                    if (myfrm.value().colorstruct.index > 0 && myfrm.value().colorstruct.index < 16)
                    {
                        mybuttonstruct.text_color_index = myfrm.value().colorstruct.index;
                    }
                    else
                    {
                        mybuttonstruct.text_color_index = -1;
                    }
                }
                // The record is saved through contorl first, and the redraw below is built from
                // the same updated struct.
                contorl.writelcdbutton(mybuttonstruct);


                //更新界面
                mybt.panelname = mybutton.Name;
                // The shared background is copied, so the drawing thread works on a bitmap of its
                // own.
                mybt.brackimage = new Bitmap(brackgroudimage);
                mybt.backc = mybuttonstruct.backcolor;
                FileStream fstream = new FileStream(tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.image_path_back, FileMode.Open);
                // The picture is copied into a bitmap of its own before the stream is closed, so
                // the drawing thread does not need the stream.
                Bitmap backimage = new Bitmap(fstream);
                mybt.back = new Bitmap(backimage);
                backimage.Dispose();
                fstream.Close();
                // Here back keeps the file's own pixel size and back_size comes from the live
                // panel. The color handlers below scale back to the stored size and take size and
                // location from the record.
                mybt.back_size = mybutton.Size;
                mybt.back_location = mybutton.Location;

                // The icon is optional: if its file does not exist, enter is null. When it exists,
                // it is copied and the loaded bitmap is disposed before the stream closes, the
                // same way as the background.
                mybt.enter_path = tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.tubiaopath;
                if (File.Exists(mybt.enter_path))
                {
                    fstream = new FileStream(mybt.enter_path, FileMode.Open);
                    Bitmap enterimage = new Bitmap(fstream);
                    mybt.enter = new Bitmap(enterimage);
                    enterimage.Dispose();
                    fstream.Close();
                }
                else
                {
                    mybt.enter = null;
                }

                mybt.selected_enter = true;
                mybt.xishu = mybuttonstruct.xishu;

                mybt.text = mybuttonstruct.text;
                mybt.textcolor = mybuttonstruct.text_color;
                mybt.tubiaotext = mybuttonstruct.text_Enter;
                mybt.tubiaotext_color = mybuttonstruct.text_Enter_color;
                mybt.label2size = (labelTEXTsize)mybuttonstruct.label2size;



                // Each redraw gets its own thread and its own btpar, and nothing here waits for
                // the thread to finish.
                Thread mythread = new Thread(threadbt);
                mythread.Start(mybt);
            }
        }

        
        /// <summary>
        /// Starts picking panels for a shared fill color. The earlier pick list is emptied, any
        /// current selection is cancelled through CANCEL_SELECT, resizing is switched off and the
        /// selected panel name is cleared. select_anjian is shown modeless and owned by this form,
        /// focus returns to this form, and timer_selectanjian starts. The color handlers below then
        /// treat a non-empty list_beijingse as the set of panels to change.
        /// </summary>
        private void 按键背景填充色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //右键
            LCDpingbianji.select_anjian myfrm = new LCDpingbianji.select_anjian();
            list_beijingse.Clear();//已选择按键列表清零
            //选择
            CANCEL_SELECT(sender, e);
            changesizeenable = false;
            select_panel_name = "";

            myfrm.Show(this);

            this.Activate();//获取窗口焦点
            timer_selectanjian.Enabled = true;
        }
        /// <summary>
        /// Sets a background color. With names in list_beijingse, it asks once for a color with no
        /// initial value and applies it to each listed panel still on panel_LCD: buttons are
        /// redrawn through threadbt, and clock items are composited in place. With an empty list,
        /// it edits only the clicked panel's button record and opens the dialog on its current
        /// color. Cancel changes nothing in either branch.
        /// </summary>
        private void 按键背景ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Panel mybutton = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取操作按钮
            // These are read before the branch; in the bulk branch both variables are reassigned
            // for each listed name.
            struct_LCD_button mybuttonstruct = contorl.readlcdbutton(mybutton.Name);
            LCDpingbianji.BEIJIANSEXUANZE mybeijintieselecte;


            if (list_beijingse.Count > 0)
            {

                mybeijintieselecte = new LCDpingbianji.BEIJIANSEXUANZE();
                if (mybeijintieselecte.ShowDialog() == DialogResult.OK)
                {

                    for (int i = 0; i < list_beijingse.Count; i++)
                    {
                        // Listed names that are no longer on the panel are skipped.
                        if (panel_LCD.Controls.ContainsKey((string)list_beijingse[i]))
                        {
                            // Replace leaves the name unchanged only when it does not contain
                            // lcdtimename. Such names are handled as buttons, and names containing
                            // lcdtimename anywhere are handled as clock items.
                            if (((string)list_beijingse[i]).Replace(lcdtimename, "") == (string)list_beijingse[i])
                            {
                                    mybutton = (Panel)panel_LCD.Controls[(string)list_beijingse[i]];
                                    mybuttonstruct = contorl.readlcdbutton(mybutton.Name);
                                    mybuttonstruct.backcolor = mybeijintieselecte.returncolor().color;
                                    mybuttonstruct.backcolorpath = mybeijintieselecte.returncolor().name;
                                    mybuttonstruct.backcolorindex = mybeijintieselecte.returncolor().index;
                                    contorl.writelcdbutton(mybuttonstruct);

                                    // The stored background picture is found under tempsavefloder
                                    // plus the button name and its relative path. It is loaded and
                                    // then scaled to the stored size for the thread.
                                    FileStream fstream = new FileStream(tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.image_path_back, FileMode.Open);
                                    Bitmap image = new Bitmap(fstream);
                                    fstream.Close();


                                    //显示到按键

                                    btpar mybt = new btpar();
                                    mybt.brackimage = new Bitmap(brackgroudimage);
                                    mybt.panelname = mybutton.Name;
                                    // Bitmap(image, size) makes a scaled copy, so the loaded image
                                    // can be disposed right after it.
                                    mybt.back = new Bitmap(image, mybuttonstruct.size);
                                    image.Dispose();
                                    mybt.backc = mybuttonstruct.backcolor;
                                    mybt.back_size = mybuttonstruct.size;
                                    mybt.back_location = mybuttonstruct.location;

                                    mybt.enter_path = tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.tubiaopath;
                                    if (File.Exists(mybt.enter_path))
                                    {
                                        fstream = new FileStream(mybt.enter_path, FileMode.Open);
                                        mybt.enter = new Bitmap(fstream);
                                        fstream.Close();
                                    }
                                    else
                                    {
                                        mybt.enter = null;
                                    }


                                    mybt.selected_enter = true;
                                    mybt.xishu = mybuttonstruct.xishu;
                                    mybt.text = mybuttonstruct.text;
                                    mybt.textcolor = mybuttonstruct.text_color;
                                    mybt.tubiaotext = mybuttonstruct.text_Enter;
                                    mybt.tubiaotext_color = mybuttonstruct.text_Enter_color;
                                    mybt.label2size = (labelTEXTsize)mybuttonstruct.label2size;


                                    Thread mythread = new Thread(threadbt);
                                    mythread.Start(mybt);
                            }
                            else
                            {
                                    mybutton = (Panel)panel_LCD.Controls[(string)list_beijingse[i]];
                                    // Clock items are matched by name in list_LCD_time, and each
                                    // match is edited and redrawn.
                                    for (int j = 0; j < list_LCD_time.Count; j++)
                                    {
                                        if (((struct_LCD_time)list_LCD_time[j]).name == mybutton.Name)
                                        {
                                            struct_LCD_time lcdtimestruct = (struct_LCD_time)list_LCD_time[j];
                                            lcdtimestruct.backcolor = mybeijintieselecte.returncolor().color;
                                            lcdtimestruct.backcolorpath = mybeijintieselecte.returncolor().name;
                                            lcdtimestruct.backcolorindex = mybeijintieselecte.returncolor().index;

                                            // The edited copy replaces the entry at the same
                                            // index, which keeps the list order for the rest of
                                            // the loop.
                                            list_LCD_time.RemoveAt(j);
                                            list_LCD_time.Insert(j, (object)lcdtimestruct);

                                            contorl.writelcdtime(lcdtimestruct);
                                            // The clock image is rebuilt on the UI thread. It is
                                            // scaled to the stored size, and when the chosen color
                                            // is not fully transparent, it is combined with a fill
                                            // of that color by hechengtupian. The result is then
                                            // combined with the GetPart cut of brackgroudimage for
                                            // the item's size and location, and assigned as the
                                            // panel's BackgroundImage.
                                            FileStream fstream = new FileStream(tempsavefloder + "\\" + lcdtimestruct.name + lcdtimestruct.image_path, FileMode.Open);
                                            Bitmap image = new Bitmap(fstream);
                                            fstream.Close();

                                            image = new Bitmap(image, lcdtimestruct.size);
                                            // Alpha 0 means no fill, so the image goes straight
                                            // onto the background cut.
                                            if (lcdtimestruct.backcolor.A != 0)
                                            {
                                                Bitmap backpicter = new Bitmap(lcdtimestruct.size.Width, lcdtimestruct.size.Height);
                                                Graphics gback = Graphics.FromImage(backpicter);
                                                gback.Clear(lcdtimestruct.backcolor);
                                                image = hechengtupian(backpicter, image, lcdtimestruct.size, lcdtimestruct.size, new Point(0, 0));
                                                gback.Dispose();
                                                backpicter.Dispose();
                                            }
                                            Bitmap panelpicter = GetPart(brackgroudimage, 0, 0, lcdtimestruct.size.Width, lcdtimestruct.size.Height, lcdtimestruct.location.X, lcdtimestruct.location.Y);
                                            image = hechengtupian(panelpicter, image, lcdtimestruct.size, lcdtimestruct.size, new Point(0, 0));
                                            panelpicter.Dispose();
                                            mybutton.BackgroundImage = image;

                                            // Refresh repaints the panel at once instead of
                                            // waiting for the next paint message.
                                            mybutton.Refresh();

                                        }
                                    }
                            }
                        }
                    }
                }
            }
            else
            {
                // This is the initial dialog value. An unset color becomes fully transparent with
                // no path. A stored path is kept, and its index is kept only when it is in 1..15.
                LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct myde;
                if (mybuttonstruct.backcolor.IsEmpty)
                {
                    myde.color = Color.FromArgb(0, 0, 0, 0);
                    myde.name = "";
                    myde.index = -1;
                }
                else
                {
                    myde.color = mybuttonstruct.backcolor;
                    if (string.IsNullOrWhiteSpace(mybuttonstruct.backcolorpath))
                    {
                        myde.name = "";
                        myde.index = -1;
                    }
                    else
                    {
                        myde.name = mybuttonstruct.backcolorpath;
                        if (mybuttonstruct.backcolorindex > 0 && mybuttonstruct.backcolorindex < 16)
                        {
                            myde.index = mybuttonstruct.backcolorindex;

                        }
                        else
                        {
                            myde.index = -1;
                        }
                    }
                }
                // On OK, the fields of returncolor() replace the stored ones as given, without the
                // 1..15 check used for the initial value.
                mybeijintieselecte = new LCDpingbianji.BEIJIANSEXUANZE(myde);
                if (mybeijintieselecte.ShowDialog() == DialogResult.OK)
                {
                    //修改数据
                    mybuttonstruct.backcolor = mybeijintieselecte.returncolor().color;
                    mybuttonstruct.backcolorpath = mybeijintieselecte.returncolor().name;
                    mybuttonstruct.backcolorindex = mybeijintieselecte.returncolor().index;

                    contorl.writelcdbutton(mybuttonstruct);



                    FileStream fstream = new FileStream(tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.image_path_back, FileMode.Open);
                    Bitmap image = new Bitmap(fstream);
                    fstream.Close();


                    //显示到按键

                    btpar mybt = new btpar();
                    mybt.brackimage = new Bitmap(brackgroudimage);
                    mybt.panelname = mybutton.Name;
                    // back, back_size and back_location come from the stored record, not from the
                    // live panel.
                    mybt.back = new Bitmap(image, mybuttonstruct.size);
                    image.Dispose();
                    mybt.backc = mybuttonstruct.backcolor;
                    mybt.back_size = mybuttonstruct.size;
                    mybt.back_location = mybuttonstruct.location;

                    mybt.enter_path = tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.tubiaopath;
                    if (File.Exists(mybt.enter_path))
                    {
                        fstream = new FileStream(mybt.enter_path, FileMode.Open);
                        mybt.enter = new Bitmap(fstream);
                        fstream.Close();
                    }
                    else
                    {
                        mybt.enter = null;
                    }


                    mybt.selected_enter = true;
                    mybt.xishu = mybuttonstruct.xishu;
                    mybt.text = mybuttonstruct.text;
                    mybt.textcolor = mybuttonstruct.text_color;
                    mybt.tubiaotext = mybuttonstruct.text_Enter;
                    mybt.tubiaotext_color = mybuttonstruct.text_Enter_color;
                    mybt.label2size = (labelTEXTsize)mybuttonstruct.label2size;


                    Thread mythread = new Thread(threadbt);
                    mythread.Start(mybt);
                }
            }
        }

        /// <summary>
        /// Sets the background color of clock items. Without picks, the clicked panel is looked up
        /// in list_LCD_time, and the first match opens the dialog on its current color. The loop
        /// stops after that match whether or not OK was pressed. A clicked panel that is not in
        /// list_LCD_time gets no dialog.
        /// </summary>
        private void 背景颜色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //背景图片
            Panel mybutton;
            struct_LCD_button mybuttonstruct;

            LCDpingbianji.BEIJIANSEXUANZE mybeijintieselecte;

            Panel changepanel;
            int j;
            // The bulk branch works like the one in 按键背景ToolStripMenuItem_Click: one color goes to
            // every listed button and clock item.
            if (list_beijingse.Count > 0)
            {



                mybeijintieselecte = new LCDpingbianji.BEIJIANSEXUANZE();
                if (mybeijintieselecte.ShowDialog() == DialogResult.OK)
                {

                    for (int i = 0; i < list_beijingse.Count; i++)
                    {
                        if (panel_LCD.Controls.ContainsKey((string)list_beijingse[i]))
                        {
                            if (((string)list_beijingse[i]).Replace(lcdtimename, "") == (string)list_beijingse[i])
                            {
                                    mybutton = (Panel)panel_LCD.Controls[(string)list_beijingse[i]];
                                    mybuttonstruct = contorl.readlcdbutton(mybutton.Name);
                                    mybuttonstruct.backcolor = mybeijintieselecte.returncolor().color;
                                    mybuttonstruct.backcolorpath = mybeijintieselecte.returncolor().name;
                                    mybuttonstruct.backcolorindex = mybeijintieselecte.returncolor().index;
                                    contorl.writelcdbutton(mybuttonstruct);

                                    FileStream fstream = new FileStream(tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.image_path_back, FileMode.Open);
                                    Bitmap image = new Bitmap(fstream);
                                    fstream.Close();


                                    //显示到按键

                                    btpar mybt = new btpar();
                                    mybt.brackimage = new Bitmap(brackgroudimage);
                                    mybt.panelname = mybutton.Name;
                                    mybt.back = new Bitmap(image, mybuttonstruct.size);
                                    image.Dispose();
                                    mybt.backc = mybuttonstruct.backcolor;
                                    mybt.back_size = mybuttonstruct.size;
                                    mybt.back_location = mybuttonstruct.location;

                                    mybt.enter_path = tempsavefloder + "\\" + mybuttonstruct.name + mybuttonstruct.tubiaopath;
                                    if (File.Exists(mybt.enter_path))
                                    {
                                        fstream = new FileStream(mybt.enter_path, FileMode.Open);
                                        mybt.enter = new Bitmap(fstream);
                                        fstream.Close();
                                    }
                                    else
                                    {
                                        mybt.enter = null;
                                    }


                                    mybt.selected_enter = true;
                                    mybt.xishu = mybuttonstruct.xishu;
                                    mybt.text = mybuttonstruct.text;
                                    mybt.textcolor = mybuttonstruct.text_color;
                                    mybt.tubiaotext = mybuttonstruct.text_Enter;
                                    mybt.tubiaotext_color = mybuttonstruct.text_Enter_color;
                                    mybt.label2size = (labelTEXTsize)mybuttonstruct.label2size;


                                    Thread mythread = new Thread(threadbt);
                                    mythread.Start(mybt);
                            }
                            else
                            {
                                    mybutton = (Panel)panel_LCD.Controls[(string)list_beijingse[i]];
                                    for (int u = 0; u < list_LCD_time.Count; u++)
                                    {
                                        if (((struct_LCD_time)list_LCD_time[u]).name == mybutton.Name)
                                        {
                                            struct_LCD_time lcdtimestruct = (struct_LCD_time)list_LCD_time[u];
                                            lcdtimestruct.backcolor = mybeijintieselecte.returncolor().color;
                                            lcdtimestruct.backcolorpath = mybeijintieselecte.returncolor().name;
                                            lcdtimestruct.backcolorindex = mybeijintieselecte.returncolor().index;
                                            list_LCD_time.RemoveAt(u);
                                            list_LCD_time.Insert(u, (object)lcdtimestruct);

                                            contorl.writelcdtime(lcdtimestruct);
                                            FileStream fstream = new FileStream(tempsavefloder + "\\" + lcdtimestruct.name + lcdtimestruct.image_path, FileMode.Open);
                                            Bitmap image = new Bitmap(fstream);
                                            fstream.Close();

                                            image = new Bitmap(image, lcdtimestruct.size);
                                            if (lcdtimestruct.backcolor.A != 0)
                                            {
                                                Bitmap backpicter = new Bitmap(lcdtimestruct.size.Width, lcdtimestruct.size.Height);
                                                Graphics gback = Graphics.FromImage(backpicter);
                                                gback.Clear(lcdtimestruct.backcolor);
                                                image = hechengtupian(backpicter, image, lcdtimestruct.size, lcdtimestruct.size, new Point(0, 0));
                                                gback.Dispose();
                                                backpicter.Dispose();
                                            }
                                            Bitmap panelpicter = GetPart(brackgroudimage, 0, 0, lcdtimestruct.size.Width, lcdtimestruct.size.Height, lcdtimestruct.location.X, lcdtimestruct.location.Y);
                                            image = hechengtupian(panelpicter, image, lcdtimestruct.size, lcdtimestruct.size, new Point(0, 0));
                                            panelpicter.Dispose();
                                            mybutton.BackgroundImage = image;

                                            mybutton.Refresh();

                                        }
                                    }
                            }
                        }
                    }
                }
            }
            else
            {
                changepanel = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                for (j = 0; j < list_LCD_time.Count; j++)
                {
                    if (((struct_LCD_time)list_LCD_time[j]).name == changepanel.Name)
                    {
                        struct_LCD_time lcdtimestruct = (struct_LCD_time)list_LCD_time[j];
                        LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct mycolorstruct;
                        if (lcdtimestruct.backcolor.IsEmpty)
                        {
                            mycolorstruct.color = Color.FromArgb(0, 0, 0, 0);
                            mycolorstruct.name = "";
                            mycolorstruct.index = -1;
                        }
                        else
                        {
                            mycolorstruct.color = lcdtimestruct.backcolor;
                            if (string.IsNullOrWhiteSpace(lcdtimestruct.backcolorpath))
                            {
                                mycolorstruct.name = "";
                                mycolorstruct.index = -1;
                            }
                            else
                            {
                                mycolorstruct.name = lcdtimestruct.backcolorpath;
                                if (lcdtimestruct.backcolorindex > 0 && lcdtimestruct.backcolorindex < 16)
                                {
                                    mycolorstruct.index = lcdtimestruct.backcolorindex;

                                }
                                else
                                {
                                    mycolorstruct.index = -1;
                                }
                            }
                        }
                        mybeijintieselecte = new LCDpingbianji.BEIJIANSEXUANZE(mycolorstruct);
                        if (mybeijintieselecte.ShowDialog() == DialogResult.OK)
                        {
                            //修改数据
                            lcdtimestruct.backcolor = mybeijintieselecte.returncolor().color;
                            lcdtimestruct.backcolorpath = mybeijintieselecte.returncolor().name;
                            lcdtimestruct.backcolorindex = mybeijintieselecte.returncolor().index;

                            // Putting the copy back at index j makes list_LCD_time hold the new
                            // color for later redraws.
                            list_LCD_time.RemoveAt(j);
                            list_LCD_time.Insert(j, (object)lcdtimestruct);

                            contorl.writelcdtime(lcdtimestruct);
                            FileStream fstream = new FileStream(tempsavefloder + "\\" + lcdtimestruct.name + lcdtimestruct.image_path, FileMode.Open);
                            Bitmap image = new Bitmap(fstream);
                            fstream.Close();

                            image = new Bitmap(image, lcdtimestruct.size);
                            if (lcdtimestruct.backcolor.A != 0)
                            {
                                Bitmap backpicter = new Bitmap(lcdtimestruct.size.Width, lcdtimestruct.size.Height);
                                Graphics gback = Graphics.FromImage(backpicter);
                                gback.Clear(lcdtimestruct.backcolor);
                                image = hechengtupian(backpicter, image, lcdtimestruct.size, lcdtimestruct.size, new Point(0, 0));
                                gback.Dispose();
                                backpicter.Dispose();
                            }
                            Bitmap panelpicter = GetPart(brackgroudimage, 0, 0, lcdtimestruct.size.Width, lcdtimestruct.size.Height, lcdtimestruct.location.X, lcdtimestruct.location.Y);
                            image = hechengtupian(panelpicter, image, lcdtimestruct.size, lcdtimestruct.size, new Point(0, 0));
                            panelpicter.Dispose();
                            changepanel.BackgroundImage = image;

                            changepanel.Refresh();
                        }
                        // Only the first entry with this name is handled.
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Edits the frame color drawn around every control. The stored value is normalised as in
        /// the other color dialogs. On OK, it is saved, copied into bordercolor and drawn by
        /// bordercolorchange; Cancel changes nothing.
        /// </summary>
        private void 背景填充色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LCDpingbianji.BEIJIANSEXUANZE.Colorandstruct mycolorstruct = contorl.readlcdbordercolor();
            if (mycolorstruct.color.IsEmpty)
            {
                mycolorstruct.color = Color.FromArgb(0, 0, 0, 0);
                mycolorstruct.name = "";
                mycolorstruct.index = -1;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(mycolorstruct.name))
                {
                    mycolorstruct.name = "";
                    mycolorstruct.index = -1;
                }
                else
                {
                    // An index of 0 or less, or 16 or more, is stored as -1, and a blank name also
                    // forces -1.
                    if (mycolorstruct.index <= 0 || mycolorstruct.index >= 16)
                    {
                        mycolorstruct.index = -1;
                    }

                }
            }
            LCDpingbianji.BEIJIANSEXUANZE mybeijintieselecte = new LCDpingbianji.BEIJIANSEXUANZE(mycolorstruct);
            //修改数据
            if (mybeijintieselecte.ShowDialog() == DialogResult.OK)
            {
                mycolorstruct = mybeijintieselecte.returncolor();

                contorl.writelcdbordercolor(mycolorstruct);


                // bordercolorchange blends with the bordercolor field, so the field must be set
                // before the call.
                bordercolor = mycolorstruct.color;

                bordercolorchange(bordercolor);

            }
        }

        /// <summary>
        /// Rebuilds panel_LCD's background as a fresh copy of brackgroudimage, with a frame of the
        /// border color blended around each control. Because every call starts from the plain
        /// background, repeated calls do not stack color. A bcolor with alpha 0 just assigns the
        /// plain copy, which has no frame. A call made while one is running returns at once through
        /// bordercolorchangeing.
        /// </summary>
        private void bordercolorchange(Color bcolor)
        {
            if (bordercolorchangeing)
            {
                return;
            }
            else
            {

                bordercolorchangeing = true;

                // a1 and a2 split a 4-pixel band on each axis: a1 columns to the right of a
                // control and 4-a1 to the left, a2 rows below and 4-a2 above. With 2 and 2, the
                // frame is 2 pixels wide on every side.
                int a1 = 2, a2 = 2;

                System.Drawing.Size psize;
                psize = panel_LCD.Size;

                // Pixels are addressed up to the panel's size, so brackgroudimage must be at least
                // as large as panel_LCD.
                Bitmap timg1 = new Bitmap(brackgroudimage, brackgroudimage.Size);
                if (bcolor.A != 0)
                {
                    int xaddr, yaddr, pixa, r, g, b;
                    // Every control on the panel is framed, buttons and clock items alike. Where
                    // the frames of neighbouring controls meet, those pixels are blended once for
                    // each control.
                    for (int y = 0; y < panel_LCD.Controls.Count; y++)
                    {
                        for (int i = 0; i < a1; i++)
                        {
                            // Right strip: the columns just past the right edge. A column at or
                            // beyond the panel width ends this strip.
                            xaddr = i + panel_LCD.Controls[y].Location.X + panel_LCD.Controls[y].Size.Width;//有效
                            if (xaddr < psize.Width)
                            {
                                // Rows run from 2 above the top (a2-4 = -2) to 1 below the bottom
                                // (height+a2-1), so the side strips also fill the corners. For
                                // example, a control at Y=10 with height 20 gets rows 8..31.
                                for (int j = a2 - 4; j < panel_LCD.Controls[y].Size.Height + a2; j++)//高度
                                {
                                    yaddr = j + panel_LCD.Controls[y].Location.Y;//有效


                                    if (yaddr < panel_LCD.Size.Height)
                                    {//判断panel高度

                                        // Because the test is > 0, row 0 is never painted and
                                        // negative rows are skipped.
                                        if (yaddr > 0)
                                        {
                                            // This is a source-over blend in 0..255 units, where
                                            // pixa is 255 times the result alpha. A background
                                            // alpha of 255 under a border alpha of 128 gives
                                            // 65025+32640-32640 = 65025, so alpha is 255. A
                                            // background alpha of 0 gives 32640, so alpha is 128.
                                            pixa = timg1.GetPixel(xaddr, yaddr).A * 255 + bordercolor.A * 255 - timg1.GetPixel(xaddr, yaddr).A * bordercolor.A;//归一化
                                            if (pixa != 0)
                                            {
                                                // Each channel is the alpha-weighted mix divided by
                                                // pixa. For example, red 0 at alpha 255 under red
                                                // 255 at alpha 128 gives (0 + 255*128*255)/65025 =
                                                // 128. Over a fully transparent pixel, the result is
                                                // the border's own channel.
                                                r = (timg1.GetPixel(xaddr, yaddr).R * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.R * bordercolor.A * 255) / pixa;
                                                g = (timg1.GetPixel(xaddr, yaddr).G * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.G * bordercolor.A * 255) / pixa;
                                                b = (timg1.GetPixel(xaddr, yaddr).B * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.B * bordercolor.A * 255) / pixa;

                                                timg1.SetPixel(xaddr, yaddr, Color.FromArgb(pixa / 255, r, g, b));

                                            }
                                            else
                                            {
                                                timg1.SetPixel(xaddr, yaddr, Color.FromArgb(0, 0, 0, 0));//若原来数据为0还是透明的选择恒透明
                                            }

                                        }




                                    }
                                    else
                                    {
                                        break;

                                    }

                                }



                            }
                            else
                            {
                                break;

                            }








                        }


                        // Left strip: 4-a1 columns to the left of the control. It stops once x
                        // reaches 0, so column 0 is never painted.
                        for (int i = 1; i <= 4 - a1; i++)
                        {
                            xaddr = panel_LCD.Controls[y].Location.X - i;//有效
                            if (xaddr > 0)
                            {
                                for (int j = a2 - 4; j < panel_LCD.Controls[y].Size.Height + a2; j++)//高度
                                {
                                    yaddr = j + panel_LCD.Controls[y].Location.Y;//有效


                                    if (yaddr < panel_LCD.Size.Height)
                                    {//判断panel高度
                                        if (yaddr > 0)
                                        {
                                            pixa = timg1.GetPixel(xaddr, yaddr).A * 255 + bordercolor.A * 255 - timg1.GetPixel(xaddr, yaddr).A * bordercolor.A;//归一化
                                            if (pixa != 0)
                                            {
                                                r = (timg1.GetPixel(xaddr, yaddr).R * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.R * bordercolor.A * 255) / pixa;
                                                g = (timg1.GetPixel(xaddr, yaddr).G * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.G * bordercolor.A * 255) / pixa;
                                                b = (timg1.GetPixel(xaddr, yaddr).B * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.B * bordercolor.A * 255) / pixa;

                                                timg1.SetPixel(xaddr, yaddr, Color.FromArgb(pixa / 255, r, g, b));

                                            }
                                            else
                                            {
                                                timg1.SetPixel(xaddr, yaddr, Color.FromArgb(0, 0, 0, 0));//若原来数据为0还是透明的选择恒透明
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;

                                    }


                                }

                            }
                            else
                            {
                                break;

                            }


                        }


                        // The bottom and top strips span only the control's width, because the
                        // side strips' extended rows already covered the corners.
                        for (int i = 0; i < panel_LCD.Controls[y].Size.Width; i++)
                        {
                            xaddr = i + panel_LCD.Controls[y].Location.X;//有效
                            if (xaddr < panel_LCD.Size.Width)
                            {
                                // Bottom strip: a2 rows just under the control, ending at the
                                // panel's height.
                                for (int j = 0; j < a2; j++)//高度
                                {
                                    yaddr = j + panel_LCD.Controls[y].Location.Y + panel_LCD.Controls[y].Size.Height;//有效



                                    if (yaddr < panel_LCD.Size.Height)
                                    {//判断panel高度
                                        pixa = timg1.GetPixel(xaddr, yaddr).A * 255 + bordercolor.A * 255 - timg1.GetPixel(xaddr, yaddr).A * bordercolor.A;//归一化
                                        if (pixa != 0)
                                        {
                                            r = (timg1.GetPixel(xaddr, yaddr).R * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.R * bordercolor.A * 255) / pixa;
                                            g = (timg1.GetPixel(xaddr, yaddr).G * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.G * bordercolor.A * 255) / pixa;
                                            b = (timg1.GetPixel(xaddr, yaddr).B * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.B * bordercolor.A * 255) / pixa;

                                            timg1.SetPixel(xaddr, yaddr, Color.FromArgb(pixa / 255, r, g, b));

                                        }
                                        else
                                        {
                                            timg1.SetPixel(xaddr, yaddr, Color.FromArgb(0, 0, 0, 0));//若原来数据为0还是透明的选择恒透明
                                        }




                                    }
                                    else
                                    {
                                        break;

                                    }

                                }


                                // Top strip: 4-a2 rows above the control in the same column,
                                // stopping once y reaches 0.
                                for (int j = 1; j <= 4 - a2; j++)//高度
                                {
                                    yaddr = panel_LCD.Controls[y].Location.Y - j;//有效

                                    if (yaddr > 0)
                                    {

                                        pixa = timg1.GetPixel(xaddr, yaddr).A * 255 + bordercolor.A * 255 - timg1.GetPixel(xaddr, yaddr).A * bordercolor.A;//归一化
                                        if (pixa != 0)
                                        {
                                            r = (timg1.GetPixel(xaddr, yaddr).R * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.R * bordercolor.A * 255) / pixa;
                                            g = (timg1.GetPixel(xaddr, yaddr).G * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.G * bordercolor.A * 255) / pixa;
                                            b = (timg1.GetPixel(xaddr, yaddr).B * timg1.GetPixel(xaddr, yaddr).A * (255 - bordercolor.A) + bordercolor.B * bordercolor.A * 255) / pixa;

                                            timg1.SetPixel(xaddr, yaddr, Color.FromArgb(pixa / 255, r, g, b));

                                        }
                                        else
                                        {
                                            timg1.SetPixel(xaddr, yaddr, Color.FromArgb(0, 0, 0, 0));//若原来数据为0还是透明的选择恒透明
                                        }




                                    }
                                    else
                                    {
                                        break;

                                    }


                                }

                            }
                            else
                            {
                                // When x reaches the panel width, the remaining columns of this
                                // control are skipped, top rows included.
                                break;

                            }

                        }


                    }
                }

                // The copy is assigned whether or not any frame was drawn.
                panel_LCD.BackgroundImage = timg1;





                // The flag is cleared only here, after the assignment. A call made during the
                // redraw is dropped, not queued.
                bordercolorchangeing = false;

            }
        }

       
    /// <summary>
    /// Checks all controls through findalloverlap. Only a false result shows a message here: the
    /// no-overlap text in the current language.
    /// </summary>
    private void 检查重叠ToolStripMenuItem_Click(object sender, EventArgs e)
            {

                if (findalloverlap())
                {

                }
                else
                {
                    string s = "";
                    switch (cureentlanguage)
                    {
                        case 1:
                            s = "没有重叠的按鍵。";
                            break;
                        case 2:
                            s = "沒有重疊的按鍵。";
                            break;
                        case 0:
                            s = "No overlap buttons.";
                            break;
                        default:
                            s = "No overlap buttons.";
                            break;
                    }

                    LCDpingbianji.selfmessagebox mymessagebox = new LCDpingbianji.selfmessagebox(s);
                    mymessagebox.ShowDialog();
                    mymessagebox.Dispose();
                }

                
            }



        /// <summary>
        /// Tests two rectangles by their centres: they are apart only when the centre distance on
        /// some axis is more than half their summed sizes. p1.X - p2.X + (w1 - w2)/2 is the centre
        /// difference. Touching edges count as overlap: (0,0) 10x10 and (10,0) 10x10 give |-10| =
        /// 10, which is not more than 10, so the result is true; at (11,0) the distance is 11 &gt;
        /// 10, so it is false. Doubles keep the half pixels of odd sizes.
        /// </summary>
        bool findoverlap(Point p1, Point p2, Size s1, Size s2)
        {

            if (Math.Abs(p1.X - p2.X + (s1.Width - s2.Width) / 2d) > (((double)(s1.Width + s2.Width) / 2)) || Math.Abs(p1.Y - p2.Y + (s1.Height - s2.Height) / 2d) > (((double)(s1.Height + s2.Height) / 2)))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Checks the clicked control against every other control on panel_LCD, buttons and clock
        /// items alike. The first overlap found shows the overlap message tagged with errorstr and
        /// 14) and stops. If none is found, the no-overlap message is shown.
        /// </summary>
        private void 检查重叠ToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            Control mycontrol;
            mycontrol = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                // The reference comparison skips the clicked control itself.
                if (mycontrol == panel_LCD.Controls[i])
                {

                }
                else if (findoverlap(mycontrol.Location, panel_LCD.Controls[i].Location, mycontrol.Size, panel_LCD.Controls[i].Size))
                {
                    string s = "";
                    switch (cureentlanguage)
                    {
                        case 1:
                            s = "重叠。";
                            break;
                        case 2:
                            s = "重疊。";
                            break;
                        case 0:
                            s = "Overlap.";
                            break;
                        default:
                            s = "Overlap.";
                            break;
                    }

                    LCDpingbianji.selfmessagebox mymessagebox = new LCDpingbianji.selfmessagebox(s + errorstr + "14)");
                    mymessagebox.ShowDialog();
                    mymessagebox.Dispose();
                    return;
                }
            }
            string s1 = "";
            switch (cureentlanguage)
            {
                case 1:
                    s1 = "没有重叠。";
                    break;
                case 2:
                    s1 = "沒有重疊。";
                    break;
                case 0:
                    s1 = "No overlap.";
                    break;
                default:
                    s1 = "No overlap.";
                    break;
            }

            LCDpingbianji.selfmessagebox mymessagebox1 = new LCDpingbianji.selfmessagebox(s1);
            mymessagebox1.ShowDialog();
            mymessagebox1.Dispose();

        }

        /// <summary>
        /// Gives the progress bar the strip width minus both labels and 17 pixels, with Spring
        /// switched off during the computation and back on afterwards. For example, an 800-pixel
        /// strip with labels of 300 and 100 gives a 383-pixel bar.
        /// </summary>
        private void statusStrip1_SizeChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel_连接状态.Spring = false;
            toolStripProgressBar_发送进度.Size = new Size(statusStrip1.Size.Width - toolStripStatusLabel_连接状态.Size.Width - toolStripStatusLabel_lcdsizelabel.Size.Width - 17, toolStripProgressBar_发送进度.Size.Height);
            toolStripStatusLabel_连接状态.Spring = true;
        }

        /// <summary>
        /// Only forwards its argument to ReportProgress, so the value reaches the bar through
        /// ProgressChanged. The argument must be a boxed int, and the worker must have
        /// WorkerReportsProgress set.
        /// </summary>
        private void backgroundWorker_jingdu_DoWork(object sender, DoWorkEventArgs e)
        {
            backgroundWorker_jingdu.ReportProgress((int)e.Argument);
        }

        private void backgroundWorker_jingdu_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The value must lie within the bar's Minimum..Maximum or the setter throws. The
            // Refresh then repaints the strip at once.
            toolStripProgressBar_发送进度.Value = e.ProgressPercentage;
            statusStrip1.Refresh();
        }

        private void backgroundWorker_jingdu_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        /// <summary>
        /// Reads the layout from the panel into the editor: the background (readbackimage) and
        /// every enabled button (readallbutton) replace what the editor shows. The helpers put
        /// the images into a read folder and store full paths; they are then brought into the
        /// editor's own places as Open does, "\name" relative to tempsavefloder (background)
        /// or to the button's folder. The clock is not read.
        /// </summary>
        private void 读取LCD屏方案ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult tempdl;
            string buf,buf1;
            
            LCDpingbianji.selfmessagebox mymessagebox;
            Graphics gg;
            byte data;
            string appdatapath;

            switch (cureentlanguage)
            {
                case 1:
                    buf = "是否用LCD屏的方案替换编辑器中的方案？";
                    break;
                case 2:
                    buf = "是否用LCD屏的方案替換編輯器中的方案？";
                    break;
                default:
                    buf = "Replace the editor's layout with the LCD's?";
                    break;
            }
            mymessagebox = new LCDpingbianji.selfmessagebox(buf, LCDpingbianji.selfmessagebox.mesbuttontype.YesNo);
            tempdl = mymessagebox.ShowDialog();
            mymessagebox.Dispose();
            if (tempdl != DialogResult.Yes)
                return;

            // The read goes into a fresh readlcd folder under tempsavefloder, and any earlier one
            // is deleted first. If readbackimage fails, the method returns here, before the
            // editor's buttons are touched.
            appdatapath = tempsavefloder + "\\readlcd";
            if (Directory.Exists(appdatapath))
                Directory.Delete(appdatapath, true);
            Directory.CreateDirectory(appdatapath + "\\backimage");
            if (!readbackimage(appdatapath))
                return;

            // The editor's buttons are removed as Delete all does without the panel.
            int count = contorl.countlcdbutton();
            // This relies on the buttons being named lcdbuttonname1..count with no gaps. Each
            // arrbuttonindex slot is freed by the panel's TabIndex before the panel is removed,
            // and then the button's image folder is deleted.
            contorl.deletealllcdbutton();
            for (int i = 1; i <= count; i++)
            {
                arrbuttonindex[panel_LCD.Controls[lcdbuttonname + i.ToString()].TabIndex] = false;
                panel_LCD.Controls.Remove(panel_LCD.Controls[lcdbuttonname + i.ToString()]);
                if (Directory.Exists(tempsavefloder + "\\" + lcdbuttonname + i.ToString())) Directory.Delete(tempsavefloder + "\\" + lcdbuttonname + i.ToString(), true);
            }
            // The result is kept for the end. Even when it is false, whatever was read is still
            // brought in and drawn; only the success message is skipped.
            bool allread = readallbutton(appdatapath);

            buf = contorl.readlcdback();
            // Only the last path segment is kept. A background read as ...\readlcd\backimage\a.png
            // is copied to tempsavefloder\a.png and stored as \a.png.
            BackgroundImagepath = "\\" + buf.Split('\\')[buf.Split('\\').Count() - 1];
            File.Copy(buf, tempsavefloder + BackgroundImagepath, true);
            contorl.writelcdback(BackgroundImagepath);
            for (int i = 1; i <= contorl.countlcdbutton(); i++)
            {
                struct_LCD_button lcdb = contorl.readlcdbutton(lcdbuttonname + i.ToString());
                buf1 = "\\" + lcdb.image_path_back.Split('\\')[lcdb.image_path_back.Split('\\').Count() - 1];
                Directory.CreateDirectory(tempsavefloder + "\\" + lcdb.name);
                File.Copy(lcdb.image_path_back, tempsavefloder + "\\" + lcdb.name + buf1, true);
                lcdb.image_path_back = buf1;
                contorl.writelcdbutton(lcdb);
            }
            // The read folder can be deleted only after all the copies, since the paths stored by
            // the helpers point into it.
            Directory.Delete(appdatapath, true);

            // The clock list is emptied and redrawn from contorl. The border is redrawn last,
            // after the buttons, so it frames the new controls.
            refreshlcdback();
            list_LCD_time.Clear();
            refreshlcdtime();
            refreshlcdbutton();
            bordercolorchange(bordercolor);
            // A partial read returns here without the success message.
            if (!allread)
                return;
            switch (cureentlanguage)
            {
                case 1:
                    buf = "读取成功！";
                    break;
                case 2:
                    buf = "讀取成功！";
                    break;
                default:
                    buf = "Successful";
                    break;
            }
            mymessagebox = new LCDpingbianji.selfmessagebox(buf);
            mymessagebox.ShowDialog();
            mymessagebox.Dispose();
        }

    }
}
