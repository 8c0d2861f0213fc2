/*
 * Handles the LCD layout editor's commands for deleting buttons, setting the canvas resolution and
 * choosing a background picture. Deleting works on the panels listed in list_beijingse, or on the
 * right-clicked panel when that list is empty. On Yes, each button is first disabled on the
 * connected device through usbgetstate, usbseteditnum and usbsetbuttonenable, in that order. The
 * button's panel, its folder under tempsavefloder and its arrbuttonindex slot are then removed,
 * and the later folders are renumbered to close the gap. A new resolution resizes panel_LCD and
 * lcdfenbianlv recentres it; a new background is copied into tempsavefloder, scaled to panel_LCD's
 * size, recorded through contorl and followed by a refresh of times and buttons. Every message is
 * chosen by cureentlanguage and shown modally through selfmessagebox.
 */
#region  调用资源 
using System;
using System.IO;
using System.Linq;
using System.Media;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;
using LCDpingbianji;
#endregion 
namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs when the delete item of a button's context menu is chosen. A single confirmation at
        /// the start applies to every panel handled. Yes disables each button on the device before
        /// removing it from the editor, No removes it from the editor only, and Cancel or closing
        /// the box deletes nothing.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The menu item's Owner is the ContextMenuStrip, and its SourceControl is the panel
            // that was right-clicked. The casts throw InvalidCastException if the menu is opened
            // from anything else.
            Panel lcdpanel = (Panel)((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            string name = lcdpanel.Name;
            // Device addresses step by two, starting at 2. TabIndex 0 maps to 2 and TabIndex 5
            // maps to 12. The same formula is used for every device call in this file.
            byte modbusbuttonaddr = (byte)(lcdpanel.TabIndex * 2 + 2);

            string remstr;
            string remtitle;

            // Index 0 selects English, 1 simplified Chinese and 2 traditional Chinese text. Any
            // other value falls back to English, as in every language switch in this file.
            switch (cureentlanguage)
            {
                case 0:
                    remstr = " Remove buttons of LCD?"; remtitle = "Remove"; break;//"刪除提示";
                case 1:
                    remstr = "是否在下位机（LCD屏）删除相应按键？"; remtitle = "刪除提示"; break;//"刪除提示";
                case 2:
                    remstr = "是否在下位機（LCD屏）刪除相應按鍵？"; remtitle = "刪除提示"; break;//"刪除提示";
                default:
                    remstr = " Remove buttons of LCD?"; remtitle = "Remove"; break;
            };//"删除按键对应的下位机按键吗？" 

            selfmessagebox msg = new selfmessagebox(remstr, remtitle, selfmessagebox.mesbuttontype.YesNoCancel);

            // The result is read before Dispose, so the user's choice is kept after the box is
            // released.
            DialogResult result = msg.ShowDialog();
            msg.Dispose();

            int i;
            //选中多个//2021/2/11版本更新
            if (Form1.list_beijingse.Count > 0)
            {
                // delsucccount counts the panels removed in this pass, and selcount holds the
                // number selected at the start. The two are compared when the last selected panel
                // is reached, to choose between the full-success message and the partial one.
                int delsucccount = 0;
                int selcount = Form1.list_beijingse.Count;
                // i is never incremented. The loop moves on only because every deletion rebuilds
                // list_beijingse from the panels still holding a "cb" child, or a name that is no
                // longer a panel is dropped, so the next selected panel lands at index 0.
                for (i = 0; i < Form1.list_beijingse.Count; )
                {
                    // When an entry is not a child of panel_LCD, the else branch drops it and also
                    // lowers selcount. This keeps the final delsucccount == selcount comparison
                    // correct.
                    if (panel_LCD.Controls.ContainsKey((string)list_beijingse[i]))
                    {
                        // In multi-selection mode the right-clicked panel read above is replaced
                        // by the selected one. The folder name and device address therefore come
                        // from the entry at index 0.
                        lcdpanel = (Panel)panel_LCD.Controls[(string)list_beijingse[i]];
                        name = lcdpanel.Name;
                        modbusbuttonaddr = (byte)(lcdpanel.TabIndex * 2 + 2);

                        if (result == DialogResult.Yes)//确认执行该操作
                        {
                            #region 下位机操作

                            // The three device calls run in sequence and each must return true:
                            // the connection check, then selecting the edit address, then
                            // disabling the button. A false at any step skips the local removal
                            // and breaks out of the loop. That panel and every later selection are
                            // left in place and stay in list_beijingse.
                            if (usbgetstate())//检测是否连接下位机
                            {
                                if (usbseteditnum(modbusbuttonaddr))
                                {
                                    if (usbsetbuttonenable(modbusbuttonaddr, false))//设置为空按键
                                    {
                                        // The button count is read before anything is deleted,
                                        // because it bounds the folder renumbering loop below.
                                        int lcdbuttoncount = contorl.countlcdbutton();
                                        // The button number is the text after the lcdbuttonname
                                        // prefix, so the prefix followed by 3 gives 3. Int32.Parse
                                        // throws FormatException if that suffix is not a plain
                                        // integer.
                                        int lcdbuttonnum = Int32.Parse(name.Substring(lcdbuttonname.Length));
                                        // contorl.deletelcdbutton is called only when the button's
                                        // folder exists under tempsavefloder. The folder is then
                                        // deleted recursively with all its contents.
                                        if (Directory.Exists(tempsavefloder + "\\" + name))
                                            contorl.deletelcdbutton(name);
                                        if (Directory.Exists(tempsavefloder + "\\" + name))
                                        {
                                            Directory.Delete(tempsavefloder + "\\" + name, true);
                                        }

                                        // Each folder after the deleted one moves down by one, so
                                        // the numbering stays contiguous. With a count of 5 and
                                        // button 3 removed, folder 4 becomes 3 and folder 5
                                        // becomes 4. Directory.Move throws if a source folder is
                                        // missing or the target still exists, so the deleted
                                        // folder must already be gone.
                                        for (; lcdbuttonnum < lcdbuttoncount; lcdbuttonnum++)
                                        {
                                            Directory.Move(tempsavefloder + "\\" + Form1.lcdbuttonname + (lcdbuttonnum + 1).ToString(), tempsavefloder + "\\" + Form1.lcdbuttonname + (lcdbuttonnum).ToString());
                                        }


                                        // lcdpanel keeps its TabIndex after being removed from
                                        // panel_LCD, so its arrbuttonindex slot can still be freed
                                        // on the next line. This makes the slot available again.
                                        deletepanel(panel_LCD, name);
                                        arrbuttonindex[lcdpanel.TabIndex] = false;
                                        delsucccount++;
                                        // Because i stays 0, this test is true only when the
                                        // current panel is the single entry left in
                                        // list_beijingse, the last selected panel to be handled. A
                                        // summary is shown only then.
                                        if (i == Form1.list_beijingse.Count - 1)
                                        {
                                            if (delsucccount == selcount)
                                            {
                                                switch (cureentlanguage)
                                                {
                                                    case 0:
                                                        remstr = "Successful!"; break;//"删除按键成功。";
                                                    case 1:
                                                        remstr = "删除按键成功。"; break;//"删除按键成功。";
                                                    case 2:
                                                        remstr = "刪除按鍵成功。"; break;//"刪除按鍵成功";
                                                    default:
                                                        remstr = "Successful!"; break;
                                                };

                                                msg = new selfmessagebox(remstr);
                                            }
                                            else
                                            {
                                                switch (cureentlanguage)
                                                {
                                                    case 0:
                                                        remstr = "Some buttons have not been deleted!"; break;
                                                    case 1:
                                                        remstr = "部分按键未删除。"; break;
                                                    case 2:
                                                        remstr = "部分按鍵未刪除。"; break;
                                                    default:
                                                        remstr = "Some buttons have not been deleted!"; break;
                                                };
                                                // The number appended after errorstr identifies
                                                // which branch produced the message. Each failure
                                                // path in this file uses its own number.
                                                msg = new selfmessagebox(remstr + errorstr + "206)");
                                            }
                                            msg.ShowDialog();
                                            msg.Dispose();
                                        }
                                    }
                                    else
                                    {
                                        // The disable step failed on the device. The summary
                                        // reports total failure if nothing has been removed yet,
                                        // or a partial result otherwise.
                                        if (i == Form1.list_beijingse.Count - 1)
                                        {
                                            if (delsucccount == 0)
                                            {
                                                switch (cureentlanguage)
                                                {
                                                    case 0:
                                                        remstr = "Failure!"; break;
                                                    case 1:
                                                        remstr = "删除按键失败。"; break;
                                                    case 2:
                                                        remstr = "刪除按鍵失敗。"; break;
                                                    default:
                                                        remstr = "Failure!"; break;
                                                };
                                            }
                                            else
                                            {
                                                switch (cureentlanguage)
                                                {
                                                    case 0:
                                                        remstr = "Some buttons have not been deleted!"; break;
                                                    case 1:
                                                        remstr = "部分按键未删除。"; break;
                                                    case 2:
                                                        remstr = "部分按鍵未刪除。"; break;
                                                    default:
                                                        remstr = "Some buttons have not been deleted!"; break;
                                                };
                                            }
                                            msg = new selfmessagebox(remstr + errorstr + "44)");
                                            msg.ShowDialog();
                                            msg.Dispose();
                                        }
                                        // Leaving the loop here stops the whole batch after the
                                        // first device failure. The remaining selections are not
                                        // processed.
                                        break;
                                    }
                                }
                                else
                                {
                                    // Selecting the device edit address failed. This is reported
                                    // the same way as a disable failure, with its own number.
                                    if (i == Form1.list_beijingse.Count - 1)
                                    {
                                        if (delsucccount == 0)
                                        {
                                            switch (cureentlanguage)
                                            {
                                                case 0:
                                                    remstr = "Failure!"; break;
                                                case 1:
                                                    remstr = "删除按键失败。"; break;
                                                case 2:
                                                    remstr = "刪除按鍵失敗。"; break;
                                                default:
                                                    remstr = "Failure!"; break;
                                            };
                                        }
                                        else
                                        {
                                            switch (cureentlanguage)
                                            {
                                                case 0:
                                                    remstr = "Some buttons have not been deleted!"; break;
                                                case 1:
                                                    remstr = "部分按键未删除。"; break;
                                                case 2:
                                                    remstr = "部分按鍵未刪除。"; break;
                                                default:
                                                    remstr = "Some buttons have not been deleted!"; break;
                                            };
                                        }
                                        msg = new selfmessagebox(remstr + errorstr + "45)");
                                        msg.ShowDialog();
                                        msg.Dispose();
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                // No device is connected. The batch stops at once, and a summary
                                // is shown only if this was the last selected panel.
                                if (i == Form1.list_beijingse.Count - 1)
                                {
                                    if (delsucccount == 0)
                                    {
                                        switch (cureentlanguage)
                                        {
                                            case 0:
                                                remstr = "Failure!"; break;
                                            case 1:
                                                remstr = "删除按键失败。"; break;
                                            case 2:
                                                remstr = "刪除按鍵失敗。"; break;
                                            default:
                                                remstr = "Failure!"; break;
                                        };
                                    }
                                    else
                                    {
                                        switch (cureentlanguage)
                                        {
                                            case 0:
                                                remstr = "Some buttons have not been deleted!"; break;
                                            case 1:
                                                remstr = "部分按键未删除。"; break;
                                            case 2:
                                                remstr = "部分按鍵未刪除。"; break;
                                            default:
                                                remstr = "Some buttons have not been deleted!"; break;
                                        };
                                    }
                                    msg = new selfmessagebox(remstr + errorstr + "46)");
                                    msg.ShowDialog();
                                    msg.Dispose();
                                }
                                break;
                            }
                            #endregion
                            // Find is called with searchAllChildren set to false, so only a direct
                            // child named "cb" marks a panel as selected. The panel just deleted
                            // is no longer in panel_LCD and drops out of the rebuilt list.
                            Form1.list_beijingse.Clear();
                            for (int ii = 0; ii < panel_LCD.Controls.Count; ii++)
                            {
                                if (panel_LCD.Controls[ii].Controls.Find("cb", false).Count() > 0)
                                {
                                    Form1.list_beijingse.Add(panel_LCD.Controls[ii].Name);
                                }
                            }
                        }
                        else if (result == DialogResult.No)
                        {
                            // The No branch performs the same local removal as Yes but never calls
                            // the device. Here contorl.deletelcdbutton is called whether or not
                            // the button's folder exists.
                            int lcdbuttoncount = contorl.countlcdbutton();
                            int lcdbuttonnum = Int32.Parse(name.Substring(lcdbuttonname.Length));

                            contorl.deletelcdbutton(name);
                            if (Directory.Exists(tempsavefloder + "\\" + name))
                            {
                                Directory.Delete(tempsavefloder + "\\" + name, true);
                            }

                            for (; lcdbuttonnum < lcdbuttoncount; lcdbuttonnum++)
                            {
                                Directory.Move(tempsavefloder + "\\" + lcdbuttonname + (lcdbuttonnum + 1).ToString(), tempsavefloder + "\\" + lcdbuttonname + (lcdbuttonnum).ToString());
                            }
                            deletepanel(panel_LCD, name);
                            arrbuttonindex[lcdpanel.TabIndex] = false;

                            delsucccount++;
                            // This branch shows a message only when every selected panel was
                            // removed. If fewer were removed than selected, no summary appears.
                            if (i == Form1.list_beijingse.Count - 1)
                            {
                                if (delsucccount == selcount)
                                {
                                    switch (cureentlanguage)
                                    {
                                        case 0:
                                            remstr = "Successful!"; break;//"删除按键成功。";
                                        case 1:
                                            remstr = "删除按键成功。"; break;//"删除按键成功。";
                                        case 2:
                                            remstr = "刪除按鍵成功"; break;//"刪除按鍵成功";
                                        default:
                                            remstr = "Successful!"; break;
                                    };
                                    msg = new selfmessagebox(remstr);
                                    msg.ShowDialog();
                                    msg.Dispose();
                                }
                            }
                            Form1.list_beijingse.Clear();
                            for (int ii = 0; ii < panel_LCD.Controls.Count; ii++)
                            {
                                if (panel_LCD.Controls[ii].Controls.Find("cb", false).Count() > 0)
                                {
                                    Form1.list_beijingse.Add(panel_LCD.Controls[ii].Name);
                                }
                            }
                        }
                        else
                        {
                            // Cancel, or closing the box any other way, leaves the loop with
                            // nothing deleted and the selection unchanged.
                            break;
                        }
                    }
                    else
                    {
                        Form1.list_beijingse.RemoveAt(i);
                        selcount--;
                    }
                }
            }
            else
            {
                // Single mode works on the right-clicked panel. Its name and address are the
                // values read at the top of the method.
                if (result == DialogResult.Yes)//确认执行该操作
                {
                    #region 下位机操作

                    // This is the same three-step device sequence as in the batch path. A failure
                    // at any step shows its numbered message and leaves the panel, its folder and
                    // its arrbuttonindex slot unchanged.
                    if (usbgetstate())//检测是否连接下位机
                    {
                        if (usbseteditnum(modbusbuttonaddr))
                        {
                            if (usbsetbuttonenable(modbusbuttonaddr, false))//设置为空按键
                            {
                                int lcdbuttoncount = contorl.countlcdbutton();
                                int lcdbuttonnum = Int32.Parse(name.Substring(lcdbuttonname.Length));
                                if (Directory.Exists(tempsavefloder + "\\" + name)) contorl.deletelcdbutton(name);
                                if (Directory.Exists(tempsavefloder + "\\" + name))
                                {
                                    Directory.Delete(tempsavefloder + "\\" + name, true);
                                }


                                for (; lcdbuttonnum < lcdbuttoncount; lcdbuttonnum++)
                                {
                                    Directory.Move(tempsavefloder + "\\" + Form1.lcdbuttonname + (lcdbuttonnum + 1).ToString(), tempsavefloder + "\\" + Form1.lcdbuttonname + (lcdbuttonnum).ToString());
                                }

                                deletepanel(panel_LCD, name);
                                arrbuttonindex[lcdpanel.TabIndex] = false;
                                switch (cureentlanguage)
                                {
                                    case 0:
                                        remstr = "Successful!"; break;//"删除按键成功。";
                                    case 1:
                                        remstr = "删除按键成功。"; break;//"删除按键成功。";
                                    case 2:
                                        remstr = "刪除按鍵成功"; break;//"刪除按鍵成功";
                                    default:
                                        remstr = "Successful!"; break;
                                };
                                msg = new selfmessagebox(remstr);
                                msg.ShowDialog();
                                msg.Dispose();
                            }
                            else
                            {
                                switch (cureentlanguage)
                                {
                                    case 0:
                                        remstr = "Failure!"; break;
                                    case 1:
                                        remstr = "删除按键失败。"; break;
                                    case 2:
                                        remstr = "刪除按鍵失敗。"; break;
                                    default:
                                        remstr = "Failure!"; break;
                                };
                                msg = new selfmessagebox(remstr + errorstr + "44)");
                                msg.ShowDialog();
                                msg.Dispose();
                            }
                        }
                        else
                        {
                            switch (cureentlanguage)
                            {
                                case 0:
                                    remstr = "Failure!"; break;
                                case 1:
                                    remstr = "删除按键失败。"; break;
                                case 2:
                                    remstr = "刪除按鍵失敗。"; break;
                                default:
                                    remstr = "Failure!"; break;
                            };
                            msg = new selfmessagebox(remstr + errorstr + "45)");
                            msg.ShowDialog();
                            msg.Dispose();
                        }
                    }
                    else
                    {
                        switch (cureentlanguage)
                        {
                            case 0:
                                remstr = "Failure!"; break;
                            case 1:
                                remstr = "删除按键失败。"; break;
                            case 2:
                                remstr = "刪除按鍵失敗。"; break;
                            default:
                                remstr = "Failure!"; break;
                        };
                        msg = new selfmessagebox(remstr + errorstr + "46)");
                        msg.ShowDialog();
                        msg.Dispose();
                    }
                    #endregion
                }
                else if (result == DialogResult.No)
                {
                    // This is a local-only removal in the same order as the batch No branch: the
                    // count first, then contorl, the folder, the renumbering, the panel and the
                    // slot.
                    int lcdbuttoncount = contorl.countlcdbutton();
                    int lcdbuttonnum = Int32.Parse(name.Substring(lcdbuttonname.Length));

                    contorl.deletelcdbutton(name);
                    if (Directory.Exists(tempsavefloder + "\\" + name))
                    {
                        Directory.Delete(tempsavefloder + "\\" + name, true);
                    }

                    for (; lcdbuttonnum < lcdbuttoncount; lcdbuttonnum++)
                    {
                        Directory.Move(tempsavefloder + "\\" + Form1.lcdbuttonname + (lcdbuttonnum + 1).ToString(), tempsavefloder + "\\" + Form1.lcdbuttonname + (lcdbuttonnum).ToString());
                    }
                    deletepanel(panel_LCD, name);
                    arrbuttonindex[lcdpanel.TabIndex] = false;

                    switch (cureentlanguage)
                    {
                        case 0:
                            remstr = "Successful!"; break;//"删除按键成功。";
                        case 1:
                            remstr = "删除按键成功。"; break;//"删除按键成功。";
                        case 2:
                            remstr = "刪除按鍵成功"; break;//"刪除按鍵成功";
                        default:
                            remstr = "Successful!"; break;
                    };
                    msg = new selfmessagebox(remstr);
                    msg.ShowDialog();
                    msg.Dispose();
                }
            }
            // The border colour is reapplied on every path through the method, including Cancel
            // and device failures.
            bordercolorchange(Form1.bordercolor);
        }
        /// <summary>
        /// Centres panel_LCD inside its parent on each axis, keeping a margin of at least 8 pixels.
        /// It turns on scrolling for the parent so that a canvas larger than the container can
        /// still be reached.
        /// </summary>
        private void lcdfenbianlv()
        {
            int z;
            //设置滚动象
            ((Panel)panel_LCD.Parent).AutoScroll = true;
            //水平中心
            if (panel_LCD.Size.Width < panel_LCD.Parent.Size.Width)
            {
                // Integer halves are used. A parent 1000 pixels wide and a panel 481 wide give 500
                // - 240 = 260. Any result below 8 is raised to 8.
                z = panel_LCD.Parent.Size.Width / 2 - panel_LCD.Size.Width / 2;
                panel_LCD.Location = new System.Drawing.Point(z > 8 ? z : 8, panel_LCD.Location.Y);
            }
            else
            {
                // A panel as wide as its parent, or wider, is pinned at x = 8 and reached by
                // scrolling.
                panel_LCD.Location = new System.Drawing.Point(8, panel_LCD.Location.Y);
            }
            //垂直中心
            if (panel_LCD.Size.Height < panel_LCD.Parent.Size.Height)
            {
                // The vertical case mirrors the horizontal one and keeps the X value just set.
                z = panel_LCD.Parent.Size.Height / 2 - panel_LCD.Size.Height / 2;
                panel_LCD.Location = new System.Drawing.Point(panel_LCD.Location.X, z > 8 ? z : 8);
            }
            else
            {
                panel_LCD.Location = new System.Drawing.Point(panel_LCD.Location.X, 8);
            }
            // The 1 by 1 picture box is placed 16 pixels beyond the panel's width and height. The
            // position is measured from the origin, not from the panel's location, and the box is
            // made visible each time the layout is recomputed.
            pictureBox_滚动_X.Location = new Point(panel_LCD.Width + 16, panel_LCD.Height + 16);
            pictureBox_滚动_X.Size = new System.Drawing.Size(1, 1);
            pictureBox_滚动_X.Visible = true;



        }
        /// <summary>
        /// Opens ResolutionSetting with the current canvas size. Only OK applies the new size: it
        /// is stored in staticpanel_LCDSize, assigned to panel_LCD, and lcdfenbianlv then recentres
        /// the canvas. Any other result leaves both values unchanged.
        /// </summary>
        private void lCD分辨率ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResolutionSetting resolutionSetting = new ResolutionSetting(panel_LCD.Size);
            if (resolutionSetting.ShowDialog() == DialogResult.OK)
            {
                staticpanel_LCDSize = resolutionSetting.WandH;
                panel_LCD.Size = resolutionSetting.WandH;
                lcdfenbianlv();
            }

        }
        private void panel1_SizeChanged(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// This does the same as the LCD resolution menu item: both open ResolutionSetting with the
        /// current size.
        /// </summary>
        private void 分辨率ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResolutionSetting resolutionSetting = new ResolutionSetting(panel_LCD.Size);
            if (resolutionSetting.ShowDialog() == DialogResult.OK)
            {
                staticpanel_LCDSize = resolutionSetting.WandH;
                panel_LCD.Size = resolutionSetting.WandH;
                lcdfenbianlv();
            }
        }

        /// <summary>
        /// Removes every button. Yes disables each used slot on the device first and only then
        /// clears the editor. No clears the editor only, and Cancel changes nothing and does not
        /// refresh the borders.
        /// </summary>
        private void 删除全部ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string remstr;
            string remtitle;

            switch (cureentlanguage)
            {
                case 0:
                    remstr = " Remove the button of LCD?"; remtitle = "Remove"; break;//"刪除提示";
                case 1:
                    remstr = "是否在下位机（LCD屏）删除该按键？"; remtitle = "刪除提示"; break;//"刪除提示";
                case 2:
                    remstr = "是否在下位機（LCD屏）刪除該按鍵？"; remtitle = "刪除提示"; break;//"刪除提示";
                default:
                    remstr = " Remove the button of LCD?"; remtitle = "Remove"; break;
            };//"刪除該按鍵對應的下位機按鍵嗎？"            
            selfmessagebox msg = new selfmessagebox(remstr, remtitle, selfmessagebox.mesbuttontype.YesNoCancel);

            DialogResult result = msg.ShowDialog();
            msg.Dispose();

            // The count is read before contorl.deletealllcdbutton runs, because it bounds the
            // panel removal loops below.
            int panel_LCD_child_count = contorl.countlcdbutton();


            if (result == DialogResult.Yes)//确认执行该操作
            {
                #region 下位机操作
                // Slots marked true in arrbuttonindex are the ones in use. Slot 4, for example,
                // maps to device address 10 through ii * 2 + 2.
                for (byte ii = 0; ii < arrbuttonindex.Count(); ii++)
                {
                    if (arrbuttonindex[ii])
                    {
                        byte modbusbuttonaddr = (byte)(ii * 2 + 2);
                        string failuremsg;
                        switch (cureentlanguage)
                        {
                            case 0:
                                failuremsg = "Remove the LCD screen buttons failed!"; break;//"LCD屏按键删除失败，请检查通信接口。";
                            case 1:
                                failuremsg = "LCD屏按键删除失败,请检查通信接口。"; break;//"LCD屏按键删除失败，请检查通信接口。";
                            case 2:
                                failuremsg = "LCD屏按鍵刪除失敗，請檢查通信接口。"; break;
                            default:
                                failuremsg = "Remove the LCD screen buttons failed!"; break;
                        };
                        // The first failure at any device step shows a numbered message and
                        // returns before any local deletion, so the editor keeps all its buttons.
                        // Slots already disabled earlier in this loop are not re-enabled.
                        if (usbgetstate())//检测是否连接下位机
                        {
                            if (usbseteditnum(modbusbuttonaddr))
                            {

                                if (usbsetbuttonenable(modbusbuttonaddr, false))//设置为空按键
                                {

                                }
                                else
                                {
                                    msg = new selfmessagebox(failuremsg + errorstr + "48)");
                                    msg.ShowDialog();
                                    msg.Dispose();
                                    return;
                                }
                            }
                            else
                            {
                                msg = new selfmessagebox(failuremsg + errorstr + "49)");
                                msg.ShowDialog();
                                msg.Dispose();
                                return;

                            }
                        }
                        else
                        {
                            msg = new selfmessagebox(failuremsg + errorstr + "50)");
                            msg.ShowDialog();
                            msg.Dispose();
                            return;

                        }
                    }
                }
                #endregion
                contorl.deletealllcdbutton();
                // Panels are looked up by name, from the prefix followed by 1 up to the count, so
                // they must be numbered contiguously from 1. A missing name makes the Controls
                // indexer return null, and the TabIndex read then throws. For each panel, the slot
                // is freed, the panel removed and its folder deleted if present.
                for (int i = 1; i <= panel_LCD_child_count; i++)
                { 
                    arrbuttonindex[panel_LCD.Controls[lcdbuttonname + i.ToString()].TabIndex] = false;
                    panel_LCD.Controls.Remove(panel_LCD.Controls[lcdbuttonname + i.ToString()]);
                    if (Directory.Exists(tempsavefloder + "\\" + lcdbuttonname + i.ToString())) Directory.Delete(tempsavefloder + "\\" + lcdbuttonname + i.ToString(), true);
                }
                bordercolorchange(Form1.bordercolor);    
                switch (cureentlanguage)
                {
                    case 0:
                        remstr = "Successful!"; break;//"删除按键成功。";
                    case 1:
                        remstr = "删除全部按键成功。"; break;//"删除按键成功。";
                    case 2:
                        remstr = "刪除全部按鍵成功"; break;//"刪除按鍵成功";
                    default:
                        remstr = "Successful!"; break;
                };
                msg = new selfmessagebox(remstr);
                msg.ShowDialog();
                msg.Dispose();
            }
            // No performs the same local clearing without any device calls. This is a separate if,
            // but result holds a single value, so at most one of the two branches runs.
            if (result == DialogResult.No)
            {
                contorl.deletealllcdbutton();
                for (int i = 1; i <= panel_LCD_child_count; i++)
                {
                    arrbuttonindex[panel_LCD.Controls[lcdbuttonname + i.ToString()].TabIndex] = false;
                    panel_LCD.Controls.Remove(panel_LCD.Controls[lcdbuttonname + i.ToString()]);
                    if (Directory.Exists(tempsavefloder + "\\" + lcdbuttonname + i.ToString())) Directory.Delete(tempsavefloder + "\\" + lcdbuttonname + i.ToString(), true);
                }
                bordercolorchange(Form1.bordercolor);
                switch (cureentlanguage)
                {
                    case 0:
                        remstr = "Successful!"; break;//"删除按键成功。";
                    case 1:
                        remstr = "删除全部按键成功。"; break;//"删除按键成功。";
                    case 2:
                        remstr = "刪除全部按鍵成功"; break;//"刪除按鍵成功";
                    default:
                        remstr = "Successful!"; break;
                };
                msg = new selfmessagebox(remstr);
                msg.ShowDialog();
                msg.Dispose();
            }
        }

        /// <summary>
        /// Both background menu items open the same picker through set背景.
        /// </summary>
        private void 背景ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set背景();
        }
        /// <summary>
        /// 比如路径/tempsave/backimage/1.jpg 
        /// </summary>
        /// <param name="path"></param>
        private Bitmap shengchengbrackgroudimage(string path)
        {
            // The file is opened and decoded, and the stream is closed before scaling. The
            // Bitmap(Image, Size) constructor then stretches the picture to exactly panel_LCD's
            // size, whatever its aspect ratio.
            FileStream FileStream_1 = new FileStream(path, FileMode.Open);

            Bitmap Bitmapimage_Originalimage = new Bitmap(FileStream_1);
            {
                FileStream_1.Close();
                Bitmapimage_Originalimage = new Bitmap(Bitmapimage_Originalimage, panel_LCD.Size);

                // A canvas of the same size is cleared to opaque white, so transparent parts of
                // the source appear white in the result.
                Bitmap bm1 = new Bitmap(panel_LCD.Size.Width, panel_LCD.Size.Height);
                //创建背景图
                Graphics graphics = Graphics.FromImage(bm1);
                //背景是白色
                graphics.Clear(Color.FromArgb(255, 255, 255, 255));
                //背景图添加图
                Bitmap backpicture = Form1.hechengtupian(bm1, Bitmapimage_Originalimage, panel_LCD.Size, panel_LCD.Size, new Point(0, 0));
                //背景释放资源
                graphics.Dispose();
                //背景释放资源
                bm1.Dispose();
                //原图释放资源
                Bitmapimage_Originalimage.Dispose();
                // The caller owns the returned bitmap. The canvas, its Graphics and the scaled
                // copy are disposed only after hechengtupian has produced its result.
                return backpicture;
            }
        }
        /// <summary>
        /// Reports whether a file can be loaded as an image by decoding it with Image.FromFile,
        /// after turning backslashes into forward slashes. Any exception, such as a missing file or
        /// an unknown format, yields false. On success the image is disposed at once, so the file
        /// is not held open.
        /// </summary>
        public static bool IsImage(string path)
        {
            Image img = null;
            try
            {
                img = Image.FromFile(path.Replace('\\', '/'));
                img.Dispose();
                return true;
            }
            catch (Exception)
            {
                if (img != null) img.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Lets the user pick a background picture, checks it, copies it into tempsavefloder and
        /// rebuilds the canvas around it. The checks run in order: the file must exist, IsImage
        /// must decode it, and a second decode must show a non-empty file with positive width and
        /// height. Each failed check shows the invalid-file message with its own number and changes
        /// nothing.
        /// </summary>
        private void set背景()
        {
            // The dialog starts in a subfolder of datapath's backimage folder, but the user can
            // browse anywhere.
            openFileDialog_背景.InitialDirectory = datapath + "\\backimage\\272480";
            if (openFileDialog_背景.ShowDialog() == DialogResult.OK)
            {
                string remstr;
                if (File.Exists(openFileDialog_背景.FileName))
                {
                    if (!IsImage(openFileDialog_背景.FileName))
                    {
                        switch (cureentlanguage)
                        {
                            case 0:
                                remstr = "The file path is invalid!"; break;
                            case 1:
                                remstr = "选择的文件无效，请重新选择"; break;
                            case 2:
                                remstr = "選擇的文件無效，請重新選擇"; break;
                            default:
                                remstr = "The file path is invalid!"; break;
                        }
                        selfmessagebox msg = new selfmessagebox(remstr + errorstr + "209)");
                        msg.ShowDialog();
                        msg.Dispose();
                        return;
                    }
                    FileInfo finfo = new FileInfo(openFileDialog_背景.FileName);
                    FileStream FileStream_1 = new FileStream(openFileDialog_背景.FileName, FileMode.Open);
                    Bitmap cc = new Bitmap(FileStream_1);
                    FileStream_1.Close();
                    if (finfo.Length > 0 && cc.Width > 0 && cc.Height > 0)
                    {
                        // cc is needed only for the size check, so it is disposed before any file
                        // is touched.
                        cc.Dispose();
                        // The previous background copy is deleted while BackgroundImagepath still
                        // holds its name, because the next line overwrites that name.
                        if (File.Exists(tempsavefloder + BackgroundImagepath))
                        {
                            File.Delete(tempsavefloder + BackgroundImagepath);
                        }
                        // Only the last path segment is kept, split on both separator characters,
                        // and a leading backslash is added. A picked file pics\a.jpg becomes
                        // \a.jpg, which is then appended to tempsavefloder.
                        BackgroundImagepath = "\\" + openFileDialog_背景.FileName.Split('\\', '/')[openFileDialog_背景.FileName.Split('\\', '/').Count() - 1];


                        if (File.Exists(tempsavefloder + BackgroundImagepath))
                        {

                            File.Delete(tempsavefloder + BackgroundImagepath);
                        }

                        // The copy overwrites any existing file of that name. The scaled bitmap is
                        // built from the copy in tempsavefloder, not from the picked file.
                        File.Copy(openFileDialog_背景.FileName, tempsavefloder + BackgroundImagepath, true);
                        brackgroudimage = shengchengbrackgroudimage(tempsavefloder + BackgroundImagepath);
                        // Only the relative name is passed to contorl.writelcdback.
                        contorl.writelcdback(Form1.BackgroundImagepath);
                        //刷新时间
                        list_LCD_time.Clear();
                        // list_LCD_time is emptied before refreshlcdtime is called.
                        refreshlcdtime();
                        //控件覆盖问题修改

                        for (int i = 0; i < panel_LCD.Controls.Count; i++)
                        {
                            int controlnum;
                            // A control is removed when its name is the button prefix followed by
                            // an integer. The round-trip check keeps names that only parse
                            // loosely: with the prefix b, the name b07 parses to 7, but b7 differs
                            // from b07, so it stays. Stepping i back after a removal keeps the
                            // control that shifts into index i from being skipped.
                            if (int.TryParse(panel_LCD.Controls[i].Name.Replace(Form1.lcdbuttonname, ""), out controlnum))
                            {
                                if (panel_LCD.Controls[i].Name == Form1.lcdbuttonname + controlnum.ToString())
                                {
                                    panel_LCD.Controls.Remove(panel_LCD.Controls[panel_LCD.Controls[i].Name]);
                                    i--;

                                }
                            }
                        }
                        // refreshlcdbutton is called only after the removal loop, and the border
                        // colours are then reapplied.
                        refreshlcdbutton();
                        bordercolorchange(Form1.bordercolor);
                    }
                    else
                    {
                        // This branch is reached when the file is empty or decodes with zero width
                        // or height. Nothing has been changed at that point.
                        switch (cureentlanguage)
                        {
                            case 0:
                                remstr = "The file path is invalid!"; break;
                            case 1:
                                remstr = "选择的文件无效，请重新选择"; break;
                            case 2:
                                remstr = "選擇的文件無效，請重新選擇"; break;
                            default:
                                remstr = "The file path is invalid!"; break;
                        }
                        selfmessagebox msg = new selfmessagebox(remstr + errorstr + "47)");
                        msg.ShowDialog();
                        msg.Dispose();
                    }
                }
                else
                {
                    // This branch is reached when the chosen path does not exist as a file when
                    // the dialog returns.
                    switch (cureentlanguage)
                    {
                        case 0:
                            remstr = "The file path is invalid!"; break;
                        case 1:
                            remstr = "选择的文件无效，请重新选择"; break;
                        case 2:
                            remstr = "選擇的文件無效，請重新選擇"; break;
                        default:
                            remstr = "The file path is invalid!"; break;
                    }
                    selfmessagebox msg = new selfmessagebox(remstr + errorstr + "53)");//"选择的文件无效，请重新选择"
                    msg.ShowDialog();
                    msg.Dispose();
                }
            }
        }

        /// <summary>
        /// This handler does the same as the other background menu item: both call set背景.
        /// </summary>
        private void lCD背景图ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            set背景();
        }
        private void 发送接口ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // PortSetting is shown modally, so the editor stays blocked until it is closed.
            PortSetting portSetting = new PortSetting();
            portSetting.ShowDialog();

        }
    }
}
