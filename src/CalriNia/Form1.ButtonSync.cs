/*
 * Sends a designed button panel, and the images for time displays, from this form to an LCD device
 * over USB. The context-menu handler checks the selected panel for overlap and size and works out
 * border padding. It then calls tongbuanjiang, which picks two consecutive edit slots, sends the
 * padded region and image data for each slot, attaches the button's 15-byte command and enables
 * the button. The time-display helpers exchange header replies (usbsettimeshow, usbgettimeshow)
 * and stream RGB565 image data in indexed packets (usbsendtupian, usbsendtupianfenbao). The
 * counters inittimes and alltimes are passed by reference down the call chain to drive the
 * progress bar through backgroundWorker_jingdu, and cureentlanguage picks the dialog language.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Text;
using LCDpingbianji;
namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the full device sequence for one button and returns true only if every step
        /// succeeds. Each failure returns false, most after showing a dialog with its own code. The
        /// order is: select the slot, send location and size, send image quantity, send packet
        /// quantity, send the image data for index 0, then repeat for slot editnum+1 with index 1,
        /// attach the command, and finally enable slot editnum. inittimes is advanced by the data
        /// steps so the caller's progress bar can follow across both images.
        /// </summary>
        private bool tongbuanjiang(Color borderc, Size controlsize, Size panel_LCDSize, Point controllocation, int controlTabIndex, string controlname,int alltimes, ref int inittimes)
        {
            string message;
            int LCDx, LCDy;
            int controlx,controly;
            int x, y;
            // Padding is added only when the form's bordercolor field has nonzero alpha. A fully
            // transparent border leaves every offset at zero, so only the bare control area is
            // sent.
            if (bordercolor.A != 0)
            {
                // x is the padding on the right. It is 2 when there is room; otherwise it is
                // whatever space is left to the panel edge. For example, with a 320-wide panel, a
                // control at X=250 with width 69 gives 69+250+2=321, which is over 320, so x =
                // 320-69-250 = 1.
                if (controlsize.Width + controllocation.X + 2 > panel_LCDSize.Width)
                {
                    x = panel_LCDSize.Width - controlsize.Width - controllocation.X;
                }
                else
                {
                    x = 2;

                }
                // The test means X < 2. At X=1 the left padding is 1, at X=0 or below it is 0, and
                // from X=2 on it is the full 2. This keeps the padded region from starting left of
                // the panel.
                if ((controllocation.X - 4 + 2) < 0)
                {
                    if (controllocation.X > 0)
                    {
                        controlx = controllocation.X;
                    }
                    else
                    {
                        controlx = 0;
                    }
                }
                else
                {
                    controlx = 2;

                }

                // LCDx is the total extra width. A control at X=1 with room on the right gets
                // controlx=1 and x=2, so the sent region is 3 pixels wider than the control.
                LCDx = controlx + x;

                // Same rule as the horizontal case, applied to height and Y against the panel
                // height.
                if (controlsize.Height + controllocation.Y + 2 > panel_LCDSize.Height)
                {
                    y = panel_LCDSize.Height - controlsize.Height - controllocation.Y;
                }
                else
                {
                    y = 2;

                }
                // Same as the X case: Y below 2 limits the top padding to Y itself, or to 0 when Y
                // is 0 or negative.
                if ((controllocation.Y - 4 + 2) < 0)
                {
                    if (controllocation.Y > 0)
                    {
                        controly = controllocation.Y;
                    }
                    else
                    {
                        controly = 0;
                    }
                }
                else
                {
                    controly = 2;

                }

                // LCDy is the total extra height, top padding plus bottom padding.
                LCDy = controly + y;

            }
            else {
                LCDy = 0;
                LCDx = 0;
                controly = 0;
                controlx = 0;
                y = 0;
                x = 0;
            }

            // The padded area may not exceed 32768 pixels. A 180x180 control is 32400 on its own,
            // but with 4 pixels of padding each way it becomes 184*184 = 33856, so it is rejected.
            if ((controlsize.Height + LCDy) * (controlsize.Width + LCDx) >  32768u)
            {
                switch (cureentlanguage)
                {
                    case 1:

                        message = "长、宽乘积不能超出" + 32768u + "。";

                        break;
                    case 2:

                        message = "長、寬乘積不能超出" + 32768u + "。";

                        break;
                    case 0:

                        message = "The product of length and width can't exceed " + 32768u + ".";

                        break;

                    default:

                        message = "The product of length and width can't exceed " + 32768u + ".";

                        break;

                }
                // Each dialog in this file appends errorstr and its own numeric code, so the exact
                // failure point can be told apart in reports.
                selfmessagebox dd = new selfmessagebox(message+errorstr+"121)");
                dd.ShowDialog();
                dd.Dispose();
                return false;
            }
            else
            {
                byte[] count = new byte[0];
                // Each button takes two consecutive edit numbers: the even one for the first image
                // and the odd one for the second. TabIndex 0 gives slots 2 and 3; TabIndex 4 gives
                // 10 and 11. The cast to byte keeps only the low 8 bits.
                byte editnum = (byte)((controlTabIndex + 1) * 2);

                // The stored command for this button must be exactly 15 bytes. A null or
                // differently sized array stops the sync before any USB traffic.
                struct_LCD_button struct_LCD_button = contorl.readlcdbutton(controlname);
                count = struct_LCD_button.com;
                if (count == null || count.Count() != 15)
                {
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "请设置指令。";

                            break;
                        case 2:

                            message = "請設置指令。";

                            break;
                        case 0:

                            message = "Set the command .";

                            break;

                        default:

                            message = "Set the command .";

                            break;
                    }
                    selfmessagebox dd = new selfmessagebox(message+errorstr + "122)");
                    dd.ShowDialog();
                    dd.Dispose();



                    return false;
                }
                else

                if (usbgetstate())
                    {
                    // This runs only when usbgetstate reported the device ready. Selecting slot
                    // editnum first makes the following location, quantity and data calls apply to
                    // the first image.
                    if (usbseteditnum(editnum))
                    {
                        byte[] answer;
                        // timecover records that the user agreed to disable overlapping items, so
                        // later conflicts in the same stage are cleared without asking again.
                        bool timecover = false;

                        // The loop body runs once normally. A conflict that is cleared does i--
                        // and continue, which repeats the location step and everything after it
                        // with the same inputs. Slot selection sits outside the loop and is not
                        // repeated.
                        for (int i = 0; i < 1; i++)
                        {
                            // The region origin is moved left and up by the top-left padding, so
                            // the sent rectangle starts before the control. A control at (1,5)
                            // with controlx=1 and controly=2 is sent from (0,3).
                            if (usbsetlocationandsize(new Point(controllocation.X - controlx, controllocation.Y - controly), controlsize, LCDx, LCDy, out answer))
                            {
                                // The image quantity is based on the padded size, so it must match
                                // the width and height used in the location step.
                                if (usbsetimagequantity(controlsize, LCDx, LCDy))
                                {
                                    if (usbsetimagebagquantity())
                                    {
                                        // Index 0 sends the first image. The paddings, corrections
                                        // and border colour let it rebuild the same padded region,
                                        // and inittimes advances against alltimes as the data goes
                                        // out.
                                        if (usbsetmagedata(panel_LCDSize, controlname, controlsize, controllocation, 0, controlx, controly, x, y, borderc, alltimes, ref inittimes))
                                        {
                                            // The second image goes into the odd slot right after
                                            // the first, and repeats the same location, quantity
                                            // and data steps.
                                            if (usbseteditnum((byte)(editnum + 1)))
                                            {
                                                {
                                                    // timecover is reset here, so a conflict found while
                                                    // placing the second image asks the user again even
                                                    // if the first stage was approved.
                                                    timecover = false;
                                                    for (int j = 0; j < 1; j++)
                                                        if (usbsetlocationandsize(new Point(controllocation.X - controlx, controllocation.Y - controly), controlsize, LCDx, LCDy, out answer))
                                                        {
                                                            if (usbsetimagequantity(controlsize, LCDx, LCDy))
                                                            {
                                                                if (usbsetimagebagquantity())
                                                                {
                                                                    // Index 1 sends the second image of the pair, with
                                                                    // the same geometry as index 0.
                                                                    if (usbsetmagedata(panel_LCDSize, controlname, controlsize, controllocation, 1, controlx, controly, x, y, borderc, alltimes, ref inittimes))
                                                                    {
                                                                        // The 15-byte command is attached to the second
                                                                        // slot, editnum+1, not to the first.
                                                                        if (usbsetsenddata((byte)(editnum + 1), count))
                                                                        {
                                                                            // Enabling slot editnum is the last step and happens
                                                                            // only after both images and the command are on the
                                                                            // device. Its result decides the whole method's
                                                                            // result.
                                                                            if (usbsetbuttonenable(editnum, true))
                                                                                
                                                                            {
                                                                                return true;
                                                                            }
                                                                            else
                                                                            {
                                                                                return false;
                                                                            }

                                                                        }
                                                                        else
                                                                        {
                                                                            return false;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        return false;
                                                                    }

                                                                }
                                                                else
                                                                {
                                                                    return false;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A failed location reply whose first byte is 0x04
                                                            // is treated as a conflict. A second byte of 0x83
                                                            // aborts with a time-control message; any other
                                                            // second byte is taken as the number of the item in
                                                            // the way.
                                                            if (answer[0] == 0x04)
                                                            {
                                                                if (answer[1] == 0x83)
                                                                {
                                                                    switch (cureentlanguage)
                                                                    {
                                                                        case 1:

                                                                            message = "LCD存在与当前按键冲突的时间控件，操作被中止。";

                                                                            break;
                                                                        case 2:

                                                                            message = "LCD存在與當前按鍵衝突的時間控件，操作被中止";

                                                                            break;
                                                                        case 0:

                                                                            message = "Time controls conflict with the current button, the operation was aborted!";

                                                                            break;

                                                                        default:

                                                                            message = "Time controls conflict with the current button, the operation was aborted!";

                                                                            break;

                                                                    }
                                                                    selfmessagebox dd = new selfmessagebox(message + errorstr + "124)");
                                                                    dd.ShowDialog();
                                                                    dd.Dispose();

                                                                    return false;
                                                                }
                                                                else
                                                                {
                                                                    // On the first conflict the user is asked whether to
                                                                    // proceed. On Yes the blocking item is disabled with
                                                                    // usbsetbuttonenable(answer[1], false), and the step
                                                                    // is retried through j-- and continue.
                                                                    if (!timecover)
                                                                    {
                                                                        selfmessagebox dd = new selfmessagebox(chongdiechongtuwenben(), selfmessagebox.mesbuttontype.YesNo);
                                                                        if (dd.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                                                                        {
                                                                            timecover= true;
                                                                            if (usbsetbuttonenable(answer[1], false))
                                                                            {
                                                                                j--;
                                                                                continue;
                                                                            }
                                                                        }

                                                                    }
                                                                    else
                                                                    {
                                                                        // Once approved, each further conflict in this stage
                                                                        // is disabled straight away and the step is retried.
                                                                        if (usbsetbuttonenable(answer[1], false))
                                                                        {
                                                                            j--;
                                                                            continue;
                                                                        }
                                                                    }

                                                                }

                                                            }
                                                            // This is reached when the user answers No, when
                                                            // disabling the blocking item fails, or when the
                                                            // failure code is not 0x04. The sync stops with
                                                            // false.
                                                            return false;
                                                        }
                                                    return true;
                                                }

                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }

                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Same conflict handling as in the second stage, for the first
                                // image. The retry uses i, so the location step is sent again for
                                // slot editnum.
                                if (answer[0] == 0x04)
                                {
                                    if (answer[1] == 0x83)
                                    {
                                        switch (cureentlanguage)
                                        {
                                            case 1:

                                                message = "LCD存在与当前按键冲突的时间控件，操作被中止。";

                                                break;
                                            case 2:

                                                message = "LCD存在與當前按鍵衝突的時間控件，操作被中止";

                                                break;
                                            case 0:

                                                message = "Time controls conflict with the current button, the operation was aborted!";

                                                break;

                                            default:

                                                message = "Time controls conflict with the current button, the operation was aborted!";

                                                break;

                                        }
                                        selfmessagebox dd = new selfmessagebox(message + errorstr + "125)");
                                        dd.ShowDialog();
                                        dd.Dispose();
                                        
                                        return false;
                                    }
                                    else
                                    {
                                        // The Yes/No prompt appears only before the first approval
                                        // in this stage. After Yes, every conflicting item is
                                        // disabled and the loop repeats.
                                        if (!timecover)
                                        {
                                            selfmessagebox dd = new selfmessagebox(chongdiechongtuwenben(), selfmessagebox.mesbuttontype.YesNo);
                                            if (dd.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                timecover = true;
                                                if (usbsetbuttonenable(answer[1], false))
                                                {
                                                    i--;
                                                    continue;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            if (usbsetbuttonenable(answer[1], false))
                                            {
                                                i--;
                                                continue;
                                            }
                                        }

                                    }

                                }
                                // A refused prompt, a failed disable or any other failure code
                                // ends the sync here.
                                return false;
                            }
                        }
                    
                        return true;
                       


                    }
                    else
                    {
                        return false;
                    }

                        }
                        else
                        {
                            return false;

                        }

                  }
            }
            /// <summary>
            /// Context-menu handler that syncs the right-clicked button panel to the LCD. It
            /// refuses when the panel overlaps another control on panel_LCD or when its padded area
            /// is too large. Otherwise it runs tongbuanjiang and shows a success dialog only if
            /// every device step succeeded.
            /// </summary>
            private void 同步至LCDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string message;
            // The panel is taken from the SourceControl of the ContextMenuStrip that owns the
            // clicked menu item. The menu must be opened from a Panel, or the cast throws.
            var menu = sender as ToolStripMenuItem;
            Panel clickPictureBox = (Panel)((ContextMenuStrip)menu.Owner).SourceControl;
            // Every other control on panel_LCD is tested with findoverlap. The first overlap found
            // shows a dialog and cancels the sync, so nothing is sent for an overlapping button.
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                if (clickPictureBox == panel_LCD.Controls[i])
                {
                    continue;
                }
                if (findoverlap(clickPictureBox.Location, panel_LCD.Controls[i].Location, clickPictureBox.Size, panel_LCD.Controls[i].Size))
                {
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "该按鍵存在重叠。";

                            break;
                        case 2:

                            message = "該按鍵存在重疊。";

                            break;
                        case 0:

                            message = "The button is overlap.";

                            break;

                        default:

                            message = "The button is overlap.";

                            break;

                    }
                    selfmessagebox dd = new selfmessagebox(message+errorstr+ "126)");
                    dd.ShowDialog();
                    dd.Dispose();
                    return;
                }
            }
            // Name, size, location and TabIndex are captured once and passed down, so
            // tongbuanjiang works on the same values used for the checks here.
            string controlname = clickPictureBox.Name;
            Size controlsize = clickPictureBox.Size;
            Size panel_LCDSize = panel_LCD.Size;
            Point controllocation = clickPictureBox.Location;
            int controlTabIndex = clickPictureBox.TabIndex;

            Color borderc = bordercolor;
            int LCDx, LCDy;
            // This repeats the padding rules of tongbuanjiang. The two must stay identical,
            // because alltimes below is computed from this padded size while the data steps use
            // their own copy.
            int controlx, controly;//差距
            int x, y;//补正
            if (borderc.A != 0)
            {
                if (controlsize.Width + controllocation.X + 2 > panel_LCDSize.Width)
                {
                    x = panel_LCDSize.Width - controlsize.Width - controllocation.X;
                }
                else
                {
                    x = 2;

                }
                if ((controllocation.X - 4 + 2) < 0)
                {
                    if (controllocation.X > 0)
                    {
                        controlx = controllocation.X;
                    }
                    else
                    {
                        controlx = 0;
                    }
                }
                else
                {
                    controlx = 2;

                }



                LCDx = controlx + x;

                if (controlsize.Height + controllocation.Y + 2 > panel_LCDSize.Height)
                {
                    y = panel_LCDSize.Height - controlsize.Height - controllocation.Y;
                }
                else
                {
                    y = 2;

                }
                if ((controllocation.Y - 4 + 2) < 0)
                {
                    if (controllocation.Y > 0)
                    {
                        controly = controllocation.Y;
                    }
                    else
                    {
                        controly = 0;
                    }
                }
                else
                {
                    controly = 2;

                }

                LCDy = controly + y;

            }
            else
            {
                // x and y are left unset here because this method does not use them after the area
                // check.
                LCDy = 0;
                LCDx = 0;
                controly = 0;
                controlx = 0;
            }


            // The same 32768-pixel limit is applied before any device traffic, so an oversize
            // panel is refused without touching the USB connection.
            if ((controlsize.Height + LCDy) * (controlsize.Width + LCDx) > 32768u)
            {
                switch (cureentlanguage)
                {
                    case 1:

                        message = "长、宽乘积不能超出" + 32768u + "。";

                        break;
                    case 2:

                        message = "長、寬乘積不能超出" + 32768u + "。";

                        break;
                    case 0:

                        message = "The product of length and width can't exceed " + 32768u + ".";

                        break;

                    default:

                        message = "The product of length and width can't exceed " + 32768u + ".";

                        break;

                }
                selfmessagebox dd = new selfmessagebox(message+errorstr + "127)");
                dd.ShowDialog();
                dd.Dispose();
                return;
            }
            else
            {
                // alltimes is the expected number of data steps for one image of the padded size,
                // doubled because each button sends two images. inittimes counts up from 0 through
                // the ref chain as packets succeed.
                int alltimes = datacount(new Size(controlsize.Width + LCDx, controlsize.Height + LCDy), IMAGEBAGLENGTH,1) * 2;
                int inittimes = 0;
                if (tongbuanjiang(borderc,controlsize,panel_LCDSize,controllocation,controlTabIndex,controlname,alltimes, ref inittimes))
                    {
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "设置成功。";

                            break;
                        case 2:

                            message = "設置成功";

                            break;
                        case 0:

                            message = "Successful";

                            break;

                        default:

                            message = "Successful";

                            break;

                    }


                    // Only success is reported here; failures have already shown their own coded
                    // dialogs inside the send steps.
                    selfmessagebox dd = new selfmessagebox(message);
                    dd.ShowDialog();
                    dd.Dispose();
                    // The progress bar is returned to its minimum after the success dialog is
                    // closed.
                    toolStripProgressBar_发送进度.Value = toolStripProgressBar_发送进度.Minimum;
                }

            }

        }

        /// <summary>
        /// Sends one time-display header command and turns the 3-byte reply into a status.
        /// answer[0] carries the status code and answer[1] an extra byte that is set only for
        /// status 4. It returns true only for status 1; every other outcome returns false, and all
        /// except status 4 show a dialog.
        /// </summary>
        private bool usbsettimeshow(string name,byte timecmd, byte[] cmddata, out byte[] answer)
        {
            // The command byte is written into the caller's array, so the array passed in is
            // changed and must have at least one element.
            cmddata[0] = timecmd;
            // answer is allocated before any check, so the caller always gets two bytes. Error
            // paths fill it with their status code or with zeros.
            answer = new byte[2];
            value value = Send(cmd.settimeshow, cmddata, TryTimes);
            string message;
            // Anything other than chenggong counts as a transport failure, and the dialog at the
            // end includes the reported state.
            if (value.restate == chenggong)
            {

                // A header reply must be exactly 3 bytes: an echo byte, a status byte and one
                // extra byte.
                if (value.revalue.Count() == 3)
                {
                    // The device echoes the command plus one. For timecmd 0x10 the first reply
                    // byte must be 0x11; anything else is a receive error.
                    if (value.revalue[0] != cmddata[0] + 1)
                    {
                        switch (cureentlanguage)
                        {
                            case 1:

                                message = "接收错误，请重试。";

                                break;
                            case 2:

                                message = "接收錯誤，請重試。";

                                break;
                            case 0:

                                message = "Receive error, please try again.";

                                break;

                            default:

                                message = "Receive error, please try again.";

                                break;

                        }
                        selfmessagebox dd = new selfmessagebox(message+errorstr + "129)");
                        dd.ShowDialog();
                        dd.Dispose();
                        answer[0] = 0;
                        answer[1] = 0;
                        return false;
                    }
                    else
                    {
                        // Status byte meanings: 1 accepted, 2 location error, 3 size error, 4
                        // conflict, 5 total length error, 6 sub-data length error, 7 packet length
                        // error.
                        if (value.revalue[1] == 1)
                        {
                            answer[0] = 1;
                            answer[1] = 0;
                            return true;
                        }
                        else if (value.revalue[1] == 2)
                        {
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "位置错误，请重试。";

                                    break;
                                case 2:

                                    message = "位置錯誤，請重試。";

                                    break;
                                case 0:

                                    message = "Location error, please try again.";

                                    break;

                                default:

                                    message = "Location error, please try again.";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message+errorstr + "130)");
                            dd.ShowDialog();
                            dd.Dispose();
                            answer[0] = 2;
                            answer[1] = 0;
                            return false;
                        }
                        else if (value.revalue[1] == 3)
                        {
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "尺寸错误，请重试。";

                                    break;
                                case 2:

                                    message = "尺寸錯誤，請重試。";

                                    break;
                                case 0:

                                    message = "Size error, please try again.";

                                    break;

                                default:

                                    message = "Size error, please try again.";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message + errorstr + "131)");
                            dd.ShowDialog();
                            dd.Dispose();
                            answer[0] = 3;
                            answer[1] = 0;
                            return false;
                        }
                        else if (value.revalue[1] == 4)
                        {
                            // Status 4 shows no dialog here. It returns the code 4 and the
                            // device's extra byte, so the caller can decide how to handle the
                            // conflicting item.
                            answer[0] = 4;
                            answer[1] = value.revalue[2];
                            return false;
                        }
                        else if (value.revalue[1] == 5)
                        {
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "总数据长度错误，请重试。";

                                    break;
                                case 2:

                                    message = "總數據長度錯誤，請重試。";

                                    break;
                                case 0:

                                    message = "Data more or less than requirement, please try again.";

                                    break;

                                default:

                                    message = "Data more or less than requirement, please try again.";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message + errorstr + "132)");
                            dd.ShowDialog();
                            dd.Dispose();
                            answer[0] = 5;
                            answer[1] = 0;
                            return false;
                        }
                        else if (value.revalue[1] == 6)
                        {
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "子数据长度错误，请重试。";

                                    break;
                                case 2:

                                    message = "子數據長度錯誤，請重試。";

                                    break;
                                case 0:

                                    message = "Data more or less than requirement, please try again.";

                                    break;

                                default:

                                    message = "Data more or less than requirement, please try again.";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message + errorstr + "133)");
                            dd.ShowDialog();
                            dd.Dispose();

                            answer[0] = 6;
                            answer[1] = 0;
                            return false;
                        }
                        else if (value.revalue[1] == 7)
                        {
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "分包数据长度错误，请重试。";

                                    break;
                                case 2:

                                    message = "分包數據長度錯誤，請重試。";

                                    break;
                                case 0:

                                    message = "Data more or less than requirement, please try again.";

                                    break;

                                default:

                                    message = "Data more or less than requirement, please try again.";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message + errorstr + "134)");
                            dd.ShowDialog();
                            dd.Dispose();
                            answer[0] = 7;
                            answer[1] = 0;
                            return false;
                        }
                        else
                        {
                            // Any status outside 1 to 7 gives a generic error and returns zeros in
                            // answer.
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "错误";

                                    break;
                                case 2:

                                    message = "錯誤";

                                    break;
                                case 0:

                                    message = "Error";

                                    break;

                                default:

                                    message = "Error";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message + errorstr + "135)");
                            dd.ShowDialog();
                            dd.Dispose();
                            answer[0] = 0;
                            answer[1] = 0;
                            return false;
                        }
                    }
                }
                else
                {
                    // A reply that is not 3 bytes long is reported as a data length error before
                    // any status is read.
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "数据长度错误，请重试。";

                            break;
                        case 2:

                            message = "數據長度錯誤，請重試。";

                            break;
                        case 0:

                            message = "Data more or less than requirement, please try again.";

                            break;

                        default:

                            message = "Data more or less than requirement, please try again.";

                            break;

                    }
                    selfmessagebox dd = new selfmessagebox(message + errorstr + "136)");
                    dd.ShowDialog();
                    dd.Dispose();
                    answer[0] = 0;
                    answer[1] = 0;
                    return false;
                }
            }
            else
            {
                // The message names the operation through name and shows the state returned by
                // Send.
                switch (cureentlanguage)
                {
                    case 1:

                        message = name + value.restate + "，请重试。";

                        break;
                    case 2:

                        message = name + value.restate + "，請重試。";

                        break;
                    case 0:

                        message = name + value.restate + ", please try again.";

                        break;

                    default:

                        message = name + value.restate + ", please try again.";

                        break;

                }

                selfmessagebox dd = new selfmessagebox(message + errorstr + "137)");
                dd.ShowDialog();
                dd.Dispose();
                answer[0] = 0;
                answer[1] = 0;
                return false;
            }
        }
        /// <summary>
        /// Copies a rectangle of originalImg into a new bitmap of size pPartWidth by pPartHeight.
        /// GetPart(img, 0, 0, 16, 24, 40, 10) returns the 16x24 block whose top-left corner is at
        /// (40,10) in img.
        /// </summary>
        public static Bitmap GetPart(Image originalImg, int pPartStartPointX, int pPartStartPointY, int pPartWidth, int pPartHeight, int pOrigStartPointX, int pOrigStartPointY)
        {
            Bitmap NewBitmap = new Bitmap(pPartWidth, pPartHeight);
            Graphics newGra = Graphics.FromImage(NewBitmap);
            // part is where the copied pixels land in the new bitmap; orig is where they are read
            // from in the source.
            Rectangle part = new Rectangle(new Point(pPartStartPointX, pPartStartPointY), new Size(pPartWidth, pPartHeight));
            Rectangle orig = new Rectangle(new Point(pOrigStartPointX, pOrigStartPointY), new Size(pPartWidth, pPartHeight));
            // Both rectangles have the same size, so pixels are copied one to one without scaling.
            // A nonzero part start shifts the copy, and anything past the new bitmap's edge is
            // clipped.
            newGra.DrawImage(originalImg, part, orig, GraphicsUnit.Pixel);
            return NewBitmap;
        }

        /// <summary>
        /// Reads a time display's stored layout back from the device. It returns true only when the
        /// 19-byte reply is consistent with the expected frame count beishu and with
        /// TIMEIMAGEBAGLENGTH. p0 and s0 hold the decoded position and size whenever the echo byte
        /// matches, even if the length checks then fail.
        /// </summary>
        private bool usbgettimeshow(string name, byte timecmd, int beishu, out Point p0, out Size s0)
        {
            p0 = new Point(0, 0);
            s0 = new Size(0, 0);
            // The request is the command byte followed by the local packet length as two
            // big-endian bytes; a length of 512 would be sent as 0x02 0x00.
            byte[] readcmddata = new byte[3];
            readcmddata[0] = timecmd;
            readcmddata[1] = (byte)(TIMEIMAGEBAGLENGTH >> 8);
            readcmddata[2] = (byte)(TIMEIMAGEBAGLENGTH);
            value value = Send(cmd.gettimeshow, readcmddata, TryTimes);
            string message;
            if (value.restate == chenggong)
            {
                // Reply layout: echo byte, then X, Y, width and height as 16-bit big-endian
                // values, then total data length and single-image length as 32-bit big-endian
                // values, then packet length as 16 bits.
                if (value.revalue.Count() == 19)
                {
                    if(value.revalue[0] == readcmddata[0]+1)
                    {
                        // Bytes 0x01 and 0x40 decode to 1*256+64 = 320.
                        p0 = new Point(value.revalue[1] * 0x100 + value.revalue[2], value.revalue[3] * 0x100 + value.revalue[4]);
                        s0 = new Size(value.revalue[5] * 0x100 + value.revalue[6], value.revalue[7] * 0x100 + value.revalue[8]);
                        // The highest byte is multiplied as a long, so lengths up to the full
                        // 32-bit range decode without overflow.
                        long datalen = value.revalue[9] * (long)(Math.Pow(0x100, 3)) + value.revalue[10] * (int)(Math.Pow(0x100, 2)) + value.revalue[11] * 0x100 + value.revalue[12];
                        long imagelen = value.revalue[13] * (long)(Math.Pow(0x100, 3)) + value.revalue[14] * (int)(Math.Pow(0x100, 2)) + value.revalue[15] * 0x100 + value.revalue[16];
                        int imagebaglen = value.revalue[17] * 256 + value.revalue[18];

                        // Every image must use 2 bytes per pixel, the data must hold beishu
                        // images, and the packet length must match. For a 20x30 image, imagelen
                        // must be 1200; with beishu 10, datalen must be 12000.
                        if (imagelen != s0.Width * s0.Height * 2 || datalen != imagelen * beishu || TIMEIMAGEBAGLENGTH != imagebaglen)
                        {
                                               
                            switch (cureentlanguage)
                            {
                                case 1:

                                    message = "接收错误，请重试。";

                                    break;
                                case 2:

                                    message = "接收錯誤，請重試。";

                                    break;
                                case 0:

                                    message = "Receive error, please try again.";

                                    break;

                                default:

                                    message = "Receive error, please try again.";

                                    break;

                            }
                            selfmessagebox dd = new selfmessagebox(message + errorstr + "138)");
                            dd.ShowDialog();
                            dd.Dispose();
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                       
                        // A wrong echo byte means the reply belongs to a different command, so p0
                        // and s0 keep their zero defaults.
                        switch (cureentlanguage)
                        {
                            case 1:

                                message = "接收错误，请重试。";

                                break;
                            case 2:

                                message = "接收錯誤，請重試。";

                                break;
                            case 0:

                                message = "Receive error, please try again.";

                                break;

                            default:

                                message = "Receive error, please try again.";

                                break;

                        }
                        selfmessagebox dd = new selfmessagebox(message + errorstr + "139)");
                        dd.ShowDialog();
                        dd.Dispose();
                        return false;
                    }
                }
                else
                {
                    // A reply that is not 19 bytes long is rejected before any field is decoded.
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "接收错误，请重试。";

                            break;
                        case 2:

                            message = "接收錯誤，請重試。";

                            break;
                        case 0:

                            message = "Receive error, please try again.";

                            break;

                        default:

                            message = "Receive error, please try again.";

                            break;

                    }
                    selfmessagebox dd = new selfmessagebox(message + errorstr + "140)");
                    dd.ShowDialog();
                    dd.Dispose();
                    return false;
                }

            }
            else
            {
                // Transport failures show name and the returned state, and leave p0 and s0 at
                // zero.
                switch (cureentlanguage)
                {
                    case 1:

                        message = name + value.restate + "，请重试。";

                        break;
                    case 2:

                        message = name + value.restate + "，請重試。";

                        break;
                    case 0:

                        message = name + value.restate + ", please try again.";

                        break;

                    default:

                        message = name + value.restate + ", please try again.";

                        break;

                }
                selfmessagebox dd = new selfmessagebox(message + errorstr + "141)");
                dd.ShowDialog();
                dd.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Builds peishu frames from image files, each placed over its own crop of TIMEBACKIMAGE
        /// and converted to RGB565. It joins them into one buffer and streams the buffer as
        /// numbered packets with timecmd. Progress is counted in inittimes against alltimes, which
        /// spans the caller's whole job.
        /// </summary>
        private bool usbsendtupian(int peishu, int timememberstartindex, int timememberpathindex, string folder_path, Bitmap TIMEBACKIMAGE,  string name, byte timecmd, int alltimes, ref int inittimes)
        {

            // All frames use the size and start point of one member, timememberstartindex. Only
            // the file path changes from frame to frame.
            int timemember = timememberstartindex;
            // The buffer holds peishu frames of width*height*2 bytes each, so imageto565byte must
            // return exactly 2 bytes per pixel for the offsets below to line up.
            byte[] Date = new byte[peishu * pictimemembersize[timemember].Width * pictimemembersize[timemember].Height * 2];
            for (int i = 0; i < peishu; i++)
            {
                // File names are taken from timememberpath starting at timememberpathindex, one
                // per frame.
                FileStream fs = new FileStream(folder_path + "\\" + timememberpath[timememberpathindex + i], FileMode.Open);
                Bitmap r_Bitmap1 = new Bitmap(fs);
                // The resized copy is made before the stream is closed. A Bitmap built from a
                // stream needs that stream to stay open while the Bitmap is used, and the resized
                // copy does not depend on it.
                r_Bitmap1 = new Bitmap(r_Bitmap1, pictimemembersize[timemember]);

                fs.Close();
                // The background crop is taken at the member's start point, so each frame is
                // composited over exactly the part of the background it will cover on the display.
                Bitmap TIMEBACKIMAGEpart1 = GetPart(TIMEBACKIMAGE, 0, 0, pictimemembersize[timemember].Width, pictimemembersize[timemember].Height, pictimememberstart[timemember].X, pictimememberstart[timemember].Y);
                r_Bitmap1 = hechengtupian(TIMEBACKIMAGEpart1, r_Bitmap1, TIMEBACKIMAGEpart1.Size, r_Bitmap1.Size, new Point(0, 0));
                TIMEBACKIMAGEpart1.Dispose();
                byte[] bb1 = imageto565byte(r_Bitmap1);
                r_Bitmap1.Dispose();
                // Frame i is written at offset i times its byte length. With 2 frames of 16x24
                // pixels, frame 1 starts at byte 768.
                for (int k = 0; k < bb1.Count(); k++)
                {
                    Date[i * bb1.Count() + k] = bb1[k];
                }
            }
            byte[] cmdata;
            // Packet count is the buffer length divided by TIMEIMAGEBAGLENGTH, rounded up. For
            // 12000 bytes and a packet length of 4096, that gives 3 packets.
            for (int i = 0; i < Math.Ceiling(Date.Count() / (double)TIMEIMAGEBAGLENGTH); i++)
            {

                if (i != Math.Ceiling(Date.Count() / (double)TIMEIMAGEBAGLENGTH) - 1)
                {
                    cmdata = new byte[TIMEIMAGEBAGLENGTH + 3];
                }
                else
                {
                    // Only the last packet is shorter, carrying the remainder. In the example that
                    // is 12000-8192 = 3808 data bytes plus the 3 header bytes.
                    cmdata = new byte[Date.Count() + 3 - i * TIMEIMAGEBAGLENGTH];
                }
                cmdata[0] = timecmd;
                // The packet index is sent as two big-endian bytes after the command. Index 300
                // becomes 0x01 0x2C, and only the low 16 bits are kept.
                cmdata[1] = (byte)(i >> 8);
                cmdata[2] = (byte)(i);
                for (int j = 0; j < cmdata.Count() - 3; j++)
                {

                    cmdata[j + 3] = Date[i * TIMEIMAGEBAGLENGTH + j];


                }
                // A failed packet resets the progress display to its minimum and ends the whole
                // send. Packets already accepted are not sent again.
                if (!usbsendtupianfenbao(name, i, cmdata))
                {
                    Application.DoEvents();
                    int pos1 = toolStripProgressBar_发送进度.Minimum;
                    // RunWorkerAsync throws InvalidOperationException while the worker is still
                    // busy, so each progress update relies on the previous run having finished.
                    backgroundWorker_jingdu.RunWorkerAsync(pos1);
                    return false;
                }
                else
                {
                    Application.DoEvents();


                        // inittimes counts packets across every call that shares the same ref
                        // variable. With alltimes 10 and a maximum of 100, the third packet
                        // reports 30.
                        inittimes = inittimes + 1;
                    int pos1;
                    // When the last expected packet is counted, the bar goes back to its minimum
                    // rather than staying at the maximum.
                    if (inittimes == alltimes)
                    {
                        pos1 = toolStripProgressBar_发送进度.Minimum;
                    }
                    else
                        pos1 = (inittimes * toolStripProgressBar_发送进度.Maximum) / alltimes;
                    backgroundWorker_jingdu.RunWorkerAsync(pos1);
                    
                }

            }
            // Pending UI messages are processed once more before returning success.
            Application.DoEvents();
            return true;
        }
        /// <summary>
        /// Sends one whole background image as RGB565 in numbered packets. It uses the same packet
        /// layout, failure handling and progress counting as the frame overload.
        /// </summary>
        private bool usbsendtupian(Bitmap TIMEBACKIMAGE, string name, byte timecmd, int alltimes, ref int inittimes)
        {

            byte[] Date = new byte[TIMEBACKIMAGE.Width * TIMEBACKIMAGE.Height * 2];
            // The packet count and sizes come from the converted array's actual length.
            Date = imageto565byte(TIMEBACKIMAGE);
            byte[] cmdata;
            // Packet count is the converted length divided by TIMEIMAGEBAGLENGTH, rounded up, and
            // every packet except the last is full size.
            for (int i = 0; i < Math.Ceiling(Date.Count() / (double)TIMEIMAGEBAGLENGTH); i++)
            {

                if (i != Math.Ceiling(Date.Count() / (double)TIMEIMAGEBAGLENGTH) - 1)
                {
                    cmdata = new byte[TIMEIMAGEBAGLENGTH + 3];
                }
                else
                {
                    cmdata = new byte[Date.Count() + 3 - i * TIMEIMAGEBAGLENGTH];
                }
                cmdata[0] = timecmd;
                // The index bytes follow the same big-endian two-byte rule used for frame packets.
                cmdata[1] = (byte)(i >> 8);
                cmdata[2] = (byte)(i);
                for (int j = 0; j < cmdata.Count() - 3; j++)
                {

                    cmdata[j + 3] = Date[i * TIMEIMAGEBAGLENGTH + j];


                }
                // On a failed packet the progress display is reset to its minimum and the whole
                // image send stops.
                if (!usbsendtupianfenbao(name, i, cmdata))
                {
                    Application.DoEvents();
                    int pos1 = toolStripProgressBar_发送进度.Minimum;
                    backgroundWorker_jingdu.RunWorkerAsync(pos1);
                    return false;
                }
                else
                {
                    Application.DoEvents();


                    // The shared counter advances once per accepted packet and resets the bar to
                    // its minimum when it reaches alltimes.
                    inittimes = inittimes + 1;
                    int pos1;
                    if (inittimes == alltimes)
                    {
                        pos1 = toolStripProgressBar_发送进度.Minimum;
                    }
                    else
                        pos1 = (inittimes * toolStripProgressBar_发送进度.Maximum) / alltimes;
                    backgroundWorker_jingdu.RunWorkerAsync(pos1);
                }

            }


            Application.DoEvents();
            return true;
        }
        /// <summary>
        /// Sends one data packet and checks the device's acknowledgement. It returns true only when
        /// the reply echoes the packet's two index bytes and its status byte is 1. bagindex is used
        /// only in the transport-failure message.
        /// </summary>
        private bool usbsendtupianfenbao( string name, int bagindex, byte[] cmddata)
        {
            string message;
            int signal = bagindex;
            value value = Send(cmd.settimeshow, cmddata, TryTimes);
            if (value.restate == chenggong)
            {
                // The acknowledgement must repeat both index bytes at reply positions 1 and 2, so
                // a reply for another packet is not taken as success.
                if (value.revalue[1] == cmddata[1] && value.revalue[2] == cmddata[2] && value.revalue[3] == 1)
                {

                    return true;
                }
                else if (value.revalue[3] == 2)
                {
                    // Status 2 means the device found the packet too long.
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "数据过长，请重试。";

                            break;
                        case 2:

                            message = "數據過長，請重試。";

                            break;
                        case 0:

                            message = "Data bag more than requirement, please try again.";

                            break;

                        default:

                            message = "Data bag more than requirement, please try again.";

                            break;

                    }
                    selfmessagebox dd = new selfmessagebox(message + errorstr + "142)");
                    dd.ShowDialog();
                    dd.Dispose();
                    return false;
                }
                else if (value.revalue[3] == 3)
                {
                    // Status 3 means the device failed to store the packet in flash.
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "写FLASH出错。";

                            break;
                        case 2:

                            message = "寫FLASH出錯。";

                            break;
                        case 0:

                            message = "Write FLASH  error.";

                            break;

                        default:

                            message = "Write FLASH  error.";

                            break;

                    }
                    selfmessagebox dd = new selfmessagebox(message + errorstr + "143)");
                    dd.ShowDialog();
                    dd.Dispose();
                    return false;
                }
                else
                {
                    // This covers any other status, including status 1 when the echoed index does
                    // not match.
                    switch (cureentlanguage)
                    {
                        case 1:

                            message = "接收错误，请重试。";

                            break;
                        case 2:

                            message = "接收錯誤，請重試。";

                            break;
                        case 0:

                            message = "Receive error, please try again.";

                            break;

                        default:

                            message = "Receive error, please try again.";

                            break;

                    }
                    selfmessagebox dd = new selfmessagebox(message + errorstr + "144)");
                    dd.ShowDialog();
                    dd.Dispose();
                    return false;
                }
            }
            else
            {
                // Transport failures show the operation name and the packet index in full-width
                // parentheses, so a failure partway through a long send can be located.
                switch (cureentlanguage)
                {
                    case 1:

                        message = name + "（" + signal + "）" + value.restate + "，请重试。";

                        break;
                    case 2:

                        message = name + "（" + signal + "）" + value.restate + "，請重試。";

                        break;
                    case 0:

                        message = name + "（" + signal + "）" + value.restate + ", please try again.";

                        break;

                    default:

                        message = name + "（" + signal + "）" + value.restate + ", please try again.";

                        break;

                }
                selfmessagebox dd = new selfmessagebox(message + errorstr + "145)");
                dd.ShowDialog();
                dd.Dispose();
                return false;
            }
        }
    }
    


}
