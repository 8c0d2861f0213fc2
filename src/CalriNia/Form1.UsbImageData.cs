/*
 * Sends button pictures, the panel background and per-key settings to an LCD HMI device through
 * Send, and reads per-key settings back. usbsetmagedata builds one state of a button from the
 * panel background and the control's stored files and settings, pads it with border strips cut
 * from the background, and uploads it. usbsetbackimage uploads the whole background in the same
 * way. Both uploads split the 565 byte data into numbered packets under cmd.setmagedata and
 * advance the shared inittimes counter, starting backgroundWorker_jingdu once per packet, so one
 * alltimes can cover several uploads. The per-key methods send a key index, check the echo and map
 * status bytes to outcomes. Every failure shows a modal selfmessagebox in the language chosen by
 * cureentlanguage, adds errorstr and a numbered suffix, and returns false.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LCDpingbianji;

namespace CalriNia
{
    /// <summary>
    /// 用于与上位机通信的主窗体。
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// 下发标定图片。
        /// </summary>
        private bool usbsetmagedata(Size panel_LCDSize, string controlname, Size controlsize, Point controllocation, int imageindex, int broadenwidth1, int broadenheight1, int broadenwidth2, int broadenheight2, Color borderc, int alltimes, ref int inittimes)
        {
            // Builds a button picture for one state, pads it on each side with border strips cut
            // from the panel background, converts it to 565 bytes and sends it in numbered
            // packets. It returns true only when the device confirms the final packet. inittimes
            // is shared across calls so progress runs over the whole upload.
            byte[] com = new byte[0];

            // s is declared before the loop so its value lasts across passes. Each Send overwrites
            // it, and the check after the loop reads whatever the final pass left.
            Form1.value s = default(Form1.value);

            // image_demo receives the composed picture of the chosen state. It is disposed once
            // its pixels have been copied into the padded canvas.
            Bitmap image_demo;

            // ss carries everything this method reads about the named control: file name prefix,
            // icon and background paths, texts, colours, backcolor, xishu and label2size.
            Form1.struct_LCD_button ss = contorl.readlcdbutton(controlname);

            // pp is the icon path passed to sendhechengtupian. It is filled only when the chosen
            // icon file exists, so a missing file gives a picture without an icon instead of an
            // exception.
            string pp = "";

            // yy is the extra text passed to sendhechengtupian for the chosen state, and cc below
            // is its colour.
            string yy = "";

            Color cc;

            // huaxian is handed to sendhechengtupian unchanged. Nothing else in this method reads
            // it.
            bool huaxian;

            // text starts empty but is overwritten in both branches before it is used.
            String text = "";

            // imageindex 0 selects the first state: the first icon, the enter text and colour,
            // huaxian true and ss.text. Any other value selects the second icon, the out text,
            // huaxian false and ss.label2.
            if (imageindex == 0)
            {
                // If the icon file is absent, pp stays empty and the picture is composed without
                // an icon.
                if (File.Exists(tempsavefloder + "\\" + ss.name + ss.tubiaopath))
                {
                    // Every file path is tempsavefloder, a backslash, the control name and then
                    // the stored path part. For example, name "b1" with tubiaopath "x.png" gives
                    // tempsavefloder + "\b1x.png", so each control's files are found by its own
                    // name prefix.
                    pp = tempsavefloder + "\\" + ss.name + ss.tubiaopath;
                }                

                // The first state takes its extra text and colour from the text_Enter fields.
                yy = ss.text_Enter;

                cc = ss.text_Enter_color;

                huaxian = true;

                text = ss.text;
            }
            else
            {
                // The second state makes the same existence check, but against tubiaopathsecond.
                if (File.Exists(tempsavefloder + "\\" + ss.name + ss.tubiaopathsecond))
                {
                    pp = tempsavefloder + "\\" + ss.name + ss.tubiaopathsecond;
                }

                // The second state takes its extra text and colour from the text_out fields.
                yy = ss.text_out;

                cc = ss.text_out_color;

                huaxian = false;

                // The second state shows label2 where the first state shows text.
                text = ss.label2;
            }

            // The stream is closed right after the Bitmap is built, so Btmp must not be saved or
            // re-decoded later in this method.
            FileStream aFile = new FileStream(tempsavefloder + "\\" + ss.name + ss.image_path_back, FileMode.Open);

            // Btmp is the control's own background, read from its image_path_back file. It goes to
            // sendhechengtupian along with ss.backcolor.
            Bitmap Btmp = new Bitmap(aFile);

            // Closing the stream here releases the file handle before the long composing and
            // sending work begins.
            aFile.Close();

            // A copy of the background is passed in, so changes made during composing stay off
            // brackgroudimage. The border strips below still cut from the original.
            Bitmap heznew = new Bitmap(brackgroudimage);

            // The border strips below are sized and placed with controlsize, while the canvas is
            // sized from image_demo. The layout therefore lines up only when sendhechengtupian
            // returns a picture of controlsize.
            image_demo = sendhechengtupian(heznew, ss.backcolor, Btmp, pp, controlsize, controllocation, huaxian, ss.xishu, text, ss.text_color, yy, cc, (Form1.labelTEXTsize)ss.label2size);

            // Nothing later in this method reads the background copy, so it is disposed as soon as
            // composing returns.
            heznew.Dispose();

            // The canvas grows by the padding on every side. For example, a 100x40 picture with
            // broadenwidth1=2, broadenwidth2=3, broadenheight1=4 and broadenheight2=5 gives a
            // 105x49 canvas.
            Bitmap bm = new Bitmap(image_demo.Size.Width + broadenwidth1 + broadenwidth2, image_demo.Size.Height + broadenheight1 + broadenheight2);

            // Copies the composed picture pixel by pixel, shifted right by broadenwidth1 and down
            // by broadenheight1, so the padding around it is left for the strips below.
            for (int x = broadenwidth1; x < image_demo.Size.Width + broadenwidth1; x++)
            {
                // The inner loop walks the rows of one column. Together the two loops cover
                // exactly the picture's rectangle inside the canvas.
                for (int y = broadenheight1; y < image_demo.Size.Height + broadenheight1; y++)
                {
                    // Canvas pixel (x, y) takes picture pixel (x - broadenwidth1, y -
                    // broadenheight1). For example, with broadenwidth1=2 and broadenheight1=4,
                    // canvas pixel (2,4) takes picture pixel (0,0). Padding pixels keep the new
                    // Bitmap's initial fill until a strip covers them.
                    bm.SetPixel(x, y, image_demo.GetPixel(x - broadenwidth1, y - broadenheight1));
                }
            }

            // Its pixels now live in bm, so the composed picture is released before the strips are
            // built.
            image_demo.Dispose();

            // bitmap1, g and bit are reused by each of the four strip blocks. Each block creates
            // and disposes its own instances.
            Bitmap bitmap1;

            Graphics g;

            Bitmap bit;

            #region 填充面积
            // Right strip: it spans the full canvas height, so it also covers the two right
            // corners. It is cut from the background starting just right of the control and
            // broadenheight1 above it, and placed right after the picture.
            if (broadenwidth2 != 0)
            {
                // Each strip starts filled with borderc and is then combined with the matching
                // background region, so borderc shows wherever that combination leaves it.
                bitmap1 = new Bitmap(broadenwidth2, bm.Height);

                // The strip bitmap is exactly broadenwidth2 wide and as tall as the whole canvas,
                // including both padding rows.
                g = Graphics.FromImage(bitmap1);

                // Clearing paints every strip pixel with borderc. The Graphics object is disposed
                // at once because only the cleared pixels are needed.
                g.Clear(borderc);

                g.Dispose();

                // GetPart receives the strip size and a source origin in brackgroudimage. Here the
                // origin is the control's right edge, broadenheight1 rows above its top, so the
                // strip matches the background beside the control.
                bit = GetPart(brackgroudimage, 0, 0, broadenwidth2, bm.Height, controllocation.X + controlsize.Width, controllocation.Y - broadenheight1);

                // hechengtupian is given the background cut first and the borderc strip second,
                // with both sizes equal to the strip and offset (0,0). Its result becomes the new
                // bitmap1 that is placed into bm next.
                bitmap1 = hechengtupian(bit, bitmap1, bitmap1.Size, bitmap1.Size, new Point(0, 0));

                bit.Dispose();

                // The strip goes at x = controlsize.Width + broadenwidth1, the first column after
                // the picture. With a 100-wide picture and broadenwidth1=2, that is x=102, and a
                // 3-wide strip fills columns 102 to 104 of the 105-wide canvas.
                bm = hechengtupian(bm, bitmap1, bm.Size, bitmap1.Size, new Point(controlsize.Width + broadenwidth1, 0));

                // Each blend returns a new bm, so bitmap1 is released once it has been placed.
                bitmap1.Dispose();
            }

            // Left strip: it also spans the full height and covers the left corners. It is cut
            // from just left of the control, so controllocation.X must be at least broadenwidth1
            // for the region to lie on the background.
            if (broadenwidth1 != 0)
            {
                // The left strip is broadenwidth1 wide and as tall as the whole canvas, like the
                // right strip.
                bitmap1 = new Bitmap(broadenwidth1, bm.Height);

                g = Graphics.FromImage(bitmap1);

                // The left strip also starts as solid borderc before the background cut is
                // combined with it.
                g.Clear(borderc);

                g.Dispose();

                // The source origin is broadenwidth1 columns left of the control and
                // broadenheight1 rows above its top, so the strip covers the background's top-left
                // and bottom-left corners around the control.
                bit = GetPart(brackgroudimage, 0, 0, broadenwidth1, bm.Height, controllocation.X - broadenwidth1, controllocation.Y - broadenheight1);

                bitmap1 = hechengtupian(bit, bitmap1, bitmap1.Size, bitmap1.Size, new Point(0, 0));

                bit.Dispose();

                // Placed at (0,0), the strip fills canvas columns 0 to broadenwidth1 - 1 over the
                // full height, to the left of the picture.
                bm = hechengtupian(bm, bitmap1, bm.Size, bitmap1.Size, new Point(0, 0));

                bitmap1.Dispose();

            }

            // Bottom strip: it is only controlsize.Width wide, because the side strips already
            // fill the corners. It is placed below the picture at x=broadenwidth1.
            if (broadenheight2 != 0)
            {

                // The bottom strip spans only the control's width, so it fits between the two side
                // strips.
                bitmap1 = new Bitmap(controlsize.Width, broadenheight2);

                g = Graphics.FromImage(bitmap1);

                g.Clear(borderc);

                g.Dispose();

                // The source origin is the control's left edge, just below its bottom row, at
                // controllocation.Y + controlsize.Height.
                bit = GetPart(brackgroudimage, 0, 0, controlsize.Width, broadenheight2, controllocation.X, controllocation.Y + controlsize.Height);

                bitmap1 = hechengtupian(bit, bitmap1, bitmap1.Size, bitmap1.Size, new Point(0, 0));

                bit.Dispose();

                // The strip goes at y = controlsize.Height + broadenheight1. With height 40 and
                // broadenheight1=4 it starts at row 44, and a 5-high strip fills rows 44 to 48 of
                // the 49-high canvas.
                bm = hechengtupian(bm, bitmap1, bm.Size, bitmap1.Size, new Point(broadenwidth1, controlsize.Height + broadenheight1));

                bitmap1.Dispose();
            }

            // Top strip: it is cut from the broadenheight1 rows above the control, so
            // controllocation.Y must be at least broadenheight1.
            if (broadenheight1 != 0)
            {
                // The top strip also spans only the control's width and is broadenheight1 rows
                // high.
                bitmap1 = new Bitmap(controlsize.Width, broadenheight1);

                g = Graphics.FromImage(bitmap1);

                g.Clear(borderc);

                g.Dispose();

                // The source origin is the control's left edge, broadenheight1 rows above its top,
                // so the strip is the band of background directly above the control.
                bit = GetPart(brackgroudimage, 0, 0, controlsize.Width, broadenheight1, controllocation.X, controllocation.Y - broadenheight1);

                bitmap1 = hechengtupian(bit, bitmap1, bitmap1.Size, bitmap1.Size, new Point(0, 0));

                bit.Dispose();

                // Placed at (broadenwidth1, 0), the strip fills the top padding rows between the
                // left and right strips.
                bm = hechengtupian(bm, bitmap1, bm.Size, bitmap1.Size, new Point(broadenwidth1, 0));

                bitmap1.Dispose();
            }
            #endregion

            //获得颜色数据(以byte表示)

            byte[] strr = imageto565byte(bm);

            // From here on only strr is used, so the padded canvas is released before the packets
            // are sent.
            bm.Dispose();//dispose会使class totally消亡，内存即被释放，而close只是将可以close的内部资源close掉，使该类部分不可用，但class还在。

            // i is the packet number, not a byte offset. The device gets it in com[0] (high byte)
            // and com[1] (low byte). For example, packet 300 is sent as 1 and 44. Numbers above
            // 65535 would wrap in those two bytes.
            uint i = 0;

            // Packet count is the byte count divided by IMAGEBAGLENGTH, rounded up. For example,
            // 2500 bytes with a packet length of 1024 give 3 packets.
            while (i < Math.Ceiling((double)Enumerable.Count(strr) / Form1.IMAGEBAGLENGTH))
            {
                // Keeps the window responsive while packets are sent on the UI thread.
                System.Windows.Forms.Application.DoEvents();

                // inittimes goes up once per packet, before that packet is sent. alltimes
                // therefore has to equal the total packet count across every call sharing this
                // counter for the bar to reach its last step.
                inittimes++;

                // Vlaue is the value handed to backgroundWorker_jingdu for this packet.
                int Vlaue;

                // The last step of the whole upload puts the bar back to its minimum rather than
                // showing it full.
                if (inittimes == alltimes)
                {
                    // This branch runs only on the step where inittimes reaches alltimes exactly.
                    // If the counter passes alltimes, later steps fall to the ratio branch
                    // instead.
                    Vlaue = toolStripProgressBar_发送进度.Minimum;
                }
                else
                {
                    // The multiply comes before the divide so integer division does not truncate
                    // small ratios to zero. For example, step 3 of 10 with a maximum of 100 gives
                    // 30.
                    Vlaue = inittimes * toolStripProgressBar_发送进度.Maximum / alltimes;
                }

                // RunWorkerAsync needs the worker to be idle. A progress run still in progress
                // makes it throw.
                backgroundWorker_jingdu.RunWorkerAsync(Vlaue);

                // Only the last packet is shorter. In the 2500-byte example it carries 2500 -
                // 2*1024 = 452 data bytes, plus the 2 header bytes.
                if (i == Math.Ceiling((double)Enumerable.Count(strr) / Form1.IMAGEBAGLENGTH) - 1)
                {
                    // When the byte count is an exact multiple of the packet length, the last
                    // packet is full too. For example, 2048 bytes with a length of 1024 make
                    // packet 1 as 2 + 2048 - 1024 = 1026 bytes.
                    com = new byte[2 + Enumerable.Count(strr) - i * Form1.IMAGEBAGLENGTH];
                }
                else
                {
                    // Every packet but the last carries a full IMAGEBAGLENGTH of data after the 2
                    // number bytes.
                    com = new byte[2 + Form1.IMAGEBAGLENGTH];
                }

                // The byte cast keeps only the low eight bits of i. com[0] then takes the next
                // eight bits, so the pair can be compared with the device's echo.
                com[1] = (byte)(i);//偏移地址

                com[0] = (byte)((uint)i >> 8);//偏移地址

                uint j;

                // The loop copies com's length minus 2 bytes, starting at data offset i *
                // IMAGEBAGLENGTH. In the 2500-byte example, packet 2 reads strr[2048] through
                // strr[2499].
                for (j = 0; j < Enumerable.Count(com) - 2; j++)
                {
                    // Data starts at com[2], after the two packet number bytes.
                    com[j + 2] = strr[i * Form1.IMAGEBAGLENGTH + j];
                }

                // The reply is expected as 3 bytes: the two echoed number bytes and a status.
                // Status 1 means accepted, 2 checksum error, 3 packet count error, 4 flash write
                // error.
                s = Send(Form1.cmd.setmagedata, com, TryTimes);
                // zs and message are used only on the failure paths of this pass.
                selfmessagebox zs;

                string message;

                // restate is compared with Form1.chenggong. Any other value is treated as a failed
                // exchange, and its text appears in the message shown below.
                if (s.restate == Form1.chenggong)
                {
                    // A reply of any other length skips the status checks and reaches the generic
                    // error after this block.
                    if (Enumerable.Count(s.revalue) == 3)
                    {
                        // A packet counts as sent only if the status is 1 and both number bytes
                        // match what was sent. Otherwise the upload stops without retrying that
                        // packet.
                        if (s.revalue[2] == 1 && s.revalue[0] == com[0] && s.revalue[1] == com[1])
                        {
                            // Advancing i only here means a packet is never skipped. The continue
                            // then bypasses all the failure handling at the end of the pass.
                            i += 1;
                            continue;
                        }
                        else if (s.revalue[2] == 2)
                        {
                            // cureentlanguage 1 and 2 select the two Chinese texts. 0 and any
                            // other value fall back to English, and every message switch in this
                            // file follows the same pattern.
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "校验和错误。";
                                    break;
                                case 2:
                                    message = "校驗和錯誤。";
                                    break;
                                case 0:
                                    message = "The checksum error.";
                                    break;
                                default:
                                    message = "The checksum error.";
                                    break;
                            }

                            // The number appended to each message identifies which check failed,
                            // so each one should stay unique.
                            zs = new selfmessagebox(message + errorstr + "86)");
                            // ShowDialog blocks until the box is closed, so the bar reset and
                            // return false wait until the user dismisses the message.
                            zs.ShowDialog(); zs.Dispose();
                        }
                        else if (s.revalue[2] == 3)
                        {
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "数据包数量错误。";
                                    break;
                                case 2:
                                    message = "數據包數量錯誤。";
                                    break;
                                case 0:
                                    message = "The Data length error.";
                                    break;
                                default:
                                    message = "The Data length error.";
                                    break;
                            }

                            // Status 3 gets its own suffix number so the two status errors can be
                            // told apart in the message.
                            zs = new selfmessagebox(message + errorstr + "87)");
                            zs.ShowDialog(); zs.Dispose();
                        }
                        else if (s.revalue[2] == 4)
                        {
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

                            // Status 4 is reported with its own suffix number.
                            zs = new selfmessagebox(message + errorstr + "88)");
                            zs.ShowDialog(); zs.Dispose();
                        }
                        else
                        {
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "出错。";
                                    break;
                                case 2:
                                    message = "出錯。";
                                    break;
                                case 0:
                                    message = "Error.";
                                    break;
                                default:
                                    message = "Error.";
                                    break;
                            }

                            // Any status other than 1 to 4, or status 1 with a number mismatch,
                            // ends up here.
                            zs = new selfmessagebox(message + errorstr + "89)");
                            zs.ShowDialog(); zs.Dispose();
                        }

                        // Messages are pumped again after the dialog, before the final progress
                        // run on this path starts.
                        System.Windows.Forms.Application.DoEvents();

                        // Every failure path resets the bar to its minimum before returning false.
                        Vlaue = toolStripProgressBar_发送进度.Minimum;
                        backgroundWorker_jingdu.RunWorkerAsync(Vlaue);

                        return false;
                    }

                    // This point is reached only when the reply length is not 3. The inner branch
                    // either continues or returns, so it never falls through to here.
                    System.Windows.Forms.Application.DoEvents();

                    // On this path the bar is reset before the message is shown, the reverse of
                    // the status branches above.
                    Vlaue = toolStripProgressBar_发送进度.Minimum;
                    backgroundWorker_jingdu.RunWorkerAsync(Vlaue);


                    switch (cureentlanguage)
                    {
                        case 1:
                            message = "出错。";
                            break;
                        case 2:
                            message = "出錯。";
                            break;
                        case 0:
                            message = "Error.";
                            break;
                        default:
                            message = "Error.";
                            break;
                    }

                    // This suffix identifies a reply with the wrong length during a button upload.
                    zs = new selfmessagebox(message + errorstr + "90)");
                    zs.ShowDialog(); zs.Dispose();

                    return false;
                }
                else
                {
                    // This point is reached when restate is not Form1.chenggong. The restate text
                    // is placed in front of the retry prompt.
                    System.Windows.Forms.Application.DoEvents();

                    Vlaue = toolStripProgressBar_发送进度.Minimum;
                    backgroundWorker_jingdu.RunWorkerAsync(Vlaue);


                    switch (cureentlanguage)
                    {
                        case 1:
                            message = s.restate + "，请重试。";
                            break;
                        case 2:
                            message = s.restate + "，請重試。";
                            break;
                        case 0:
                            message = s.restate + ", please try again.";
                            break;
                        default:
                            message = s.restate + ", please try again.";
                            break;
                    }

                    // This suffix marks a failed exchange, as opposed to a bad reply, during a
                    // button upload.
                    zs = new selfmessagebox(message + errorstr + "91)");
                    zs.ShowDialog(); zs.Dispose();
                    return false;
                }
            }
            // After the loop, the reply to the last packet is checked once more. This reads
            // s.revalue and com from the final pass.
            System.Windows.Forms.Application.DoEvents();

            // Every failing pass returns early, so after one or more packets the loop can only end
            // with a last reply that had status 1 and matching number bytes, and this test passes.
            if (s.restate == Form1.chenggong && s.revalue[0] == com[0] && s.revalue[1] == com[1] && s.revalue[2] == 1)
            {
                return true;
            }
            else
            {
                // Everything below runs only if the test above fails. It maps the last reply's
                // status byte to a message and returns false.
                selfmessagebox zs;

                string message;

                // The status byte is read only when the reply holds exactly 3 bytes. Any other
                // length gets the receive-error message further down.
                if (Enumerable.Count(s.revalue) == 3)
                {
                    // Each case shows its own text and numbered suffix, then breaks to the single
                    // return false after the switch.
                    switch (s.revalue[2])
                    {
                        // Status 4 shows the flash write message.
                        case 4:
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

                            zs = new selfmessagebox(message + errorstr + "92)");
                            zs.ShowDialog(); zs.Dispose();
                            break;
                        // Status 3 shows the data-too-long text here, where the loop shows the
                        // packet count text.
                        case 3:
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

                            zs = new selfmessagebox(message + errorstr + "93)");
                            zs.ShowDialog(); zs.Dispose();
                            break;
                        // Status 2 shows the checksum message.
                        case 2:
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "校验和错误。";
                                    break;
                                case 2:
                                    message = "校驗和錯誤。";
                                    break;
                                case 0:
                                    message = "The checksum error.";
                                    break;
                                default:
                                    message = "The checksum error.";
                                    break;
                            }

                            zs = new selfmessagebox(message + errorstr + "94)");
                            zs.ShowDialog(); zs.Dispose();
                            break;
                        // Status 1 reaching here means the echoed number bytes did not match, and
                        // the restate text is shown with a retry prompt.
                        case 1:
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = s.restate + "，请重试。";
                                    break;
                                case 2:
                                    message = s.restate + "，請重試。";
                                    break;
                                case 0:
                                    message = s.restate + ", please try again.";
                                    break;
                                default:
                                    message = s.restate + ", please try again.";
                                    break;
                            }

                            zs = new selfmessagebox(message + errorstr + "95)");
                            zs.ShowDialog(); zs.Dispose();
                            break;
                        // Any other status byte shows the plain error text.
                        default:
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "错误。";
                                    break;
                                case 2:
                                    message = "錯誤。";
                                    break;
                                case 0:
                                    message = "Error.";
                                    break;
                                default:
                                    message = "Error.";
                                    break;
                            }

                            zs = new selfmessagebox(message + errorstr + "96)");
                            zs.ShowDialog(); zs.Dispose();
                            break;
                    }

                    // Every case of the switch ends at this return, so a 3-byte reply that fails
                    // the test always gives false.
                    return false;
                }
                else
                {
                    // A last reply whose length is not 3 gets the receive-error text.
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

                    zs = new selfmessagebox(message + errorstr + "97)");
                    zs.ShowDialog(); zs.Dispose();
                    return false;
                }
            }
        }

        /// <summary>
        /// 下发背景图片。
        /// </summary>
        private bool usbsetbackimage(Size panel_LCDSize, int alltimes, ref int inittimes)
        {
            // Sends the whole panel background using the same packet layout, command and progress
            // handling as usbsetmagedata. A caller can pass the same inittimes and one alltimes to
            // both so the bar spans every packet.
            selfmessagebox zs;
            byte[] com;
            Form1.value s;
            string message;
            // The converted bytes come from a copy at the background's own size, so
            // brackgroudimage is not passed to the conversion.
            Bitmap backimage = new Bitmap(brackgroudimage, brackgroudimage.Size);
            // strr holds the whole background, so it is usually far larger than a button picture
            // and is split into more packets.
            byte[] strr = imageto565byte(backimage);
            // i counts packets here too, and its two low bytes become the packet number sent with
            // the data.
            uint i = 0;
            // The packet count is the byte count divided by IMAGEBAGLENGTH and rounded up, the
            // same rule as in usbsetmagedata.
            while (i < Math.Ceiling((double)Enumerable.Count(strr) / Form1.IMAGEBAGLENGTH))
            {                
                System.Windows.Forms.Application.DoEvents();

                // This counter is shared with any other upload the caller runs, and is incremented
                // once per background packet.
                inittimes++;

                int Vlaue;

                // The last step of the shared count puts the bar back to its minimum. Any other
                // step uses inittimes * Maximum / alltimes.
                if (inittimes == alltimes)
                {
                    Vlaue = toolStripProgressBar_发送进度.Minimum;
                }
                else
                {
                    Vlaue = inittimes * toolStripProgressBar_发送进度.Maximum / alltimes;
                }

                // A run is started for every packet, so the worker must be idle each time this
                // line is reached.
                backgroundWorker_jingdu.RunWorkerAsync(Vlaue);

                // Only the final packet is shorter. It holds 2 number bytes plus whatever data
                // remains after the full packets.
                if (i == Math.Ceiling((double)Enumerable.Count(strr) / Form1.IMAGEBAGLENGTH) - 1)
                {
                    com = new byte[2 + Enumerable.Count(strr) - i * Form1.IMAGEBAGLENGTH];
                }
                else
                {
                    com = new byte[2 + Form1.IMAGEBAGLENGTH];
                }

                // Same two-byte packet number as in usbsetmagedata: the high byte comes first.
                com[0] = (byte)((uint)i >> 8);//偏移地址
                com[1] = (byte)(i);//偏移地址

                uint j;
                // Copies the packet's slice of strr into com after the 2 number bytes, starting at
                // i * IMAGEBAGLENGTH.
                for (j = 0; j < Enumerable.Count(com) - 2; j++)
                {
                    com[j + 2] = strr[i * Form1.IMAGEBAGLENGTH + j];
                }

                // The background uses cmd.setmagedata, the same command as the button pictures.
                // Only the payload differs.
                s = Send(Form1.cmd.setmagedata, com, TryTimes);

                // A restate other than Form1.chenggong goes to the retry message at the end of the
                // loop body.
                if (s.restate == Form1.chenggong)
                {
                    // Status bytes are read only from a reply of exactly 3 bytes.
                    if (Enumerable.Count(s.revalue) == 3)
                    {
                        // Unlike usbsetmagedata, this path accepts status 1 without checking the
                        // echoed packet number.
                        if (s.revalue[2] == 1)
                        {
                            i += 1;
                            continue;
                        }
                        else if (s.revalue[2] == 2)
                        {
                            // Status 2 shows the checksum message in the language set by
                            // cureentlanguage.
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "校验和错误。";
                                    break;
                                case 2:
                                    message = "校驗和錯誤。";
                                    break;
                                case 0:
                                    message = "The checksum error.";
                                    break;
                                default:
                                    message = "The checksum error.";
                                    break;
                            }

                            // Suffixes from 98 up mark background failures, so they can be told
                            // apart from button upload failures.
                            zs = new selfmessagebox(message + errorstr + "98)");
                            zs.ShowDialog(); zs.Dispose();
                        }
                        else if (s.revalue[2] == 3)
                        {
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

                            // Status 3 shows the data-too-long text with its own suffix number.
                            zs = new selfmessagebox(message + errorstr + "99)");
                            zs.ShowDialog(); zs.Dispose();
                        }
                        else if (s.revalue[2] == 4)
                        {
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

                            // Status 4 shows the flash write text with its own suffix number.
                            zs = new selfmessagebox(message + errorstr + "100)");
                            zs.ShowDialog(); zs.Dispose();
                        }
                        else
                        {
                            switch (cureentlanguage)
                            {
                                case 1:
                                    message = "出错。";
                                    break;
                                case 2:
                                    message = "出錯。";
                                    break;
                                case 0:
                                    message = "Error.";
                                    break;
                                default:
                                    message = "Error.";
                                    break;
                            }

                            // Any other status byte gives the generic error text.
                            zs = new selfmessagebox(message + errorstr + "101)");
                            zs.ShowDialog(); zs.Dispose();
                        }

                        // For statuses 2, 3, 4 or other values, this path shows the message,
                        // resets the bar and then returns false.
                        System.Windows.Forms.Application.DoEvents();

                        // Every status failure leaves the bar at its minimum before returning
                        // false.
                        Vlaue = toolStripProgressBar_发送进度.Minimum;
                        backgroundWorker_jingdu.RunWorkerAsync(Vlaue);

                        return false;
                    }
                    else
                    {
                        // A reply of the wrong length resets the bar before the message is shown,
                        // while the status branches reset it afterwards.
                        System.Windows.Forms.Application.DoEvents();

                        Vlaue = toolStripProgressBar_发送进度.Minimum;
                        backgroundWorker_jingdu.RunWorkerAsync(Vlaue);


                        switch (cureentlanguage)
                        {
                            case 1:
                                message = "出错。";
                                break;
                            case 2:
                                message = "出錯。";
                                break;
                            case 0:
                                message = "Error.";
                                break;
                            default:
                                message = "Error.";
                                break;
                        }

                        zs = new selfmessagebox(message + errorstr + "102)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                }
                else
                {
                    // A failed exchange resets the bar, then shows the restate text with a retry
                    // prompt.
                    System.Windows.Forms.Application.DoEvents();

                    Vlaue = toolStripProgressBar_发送进度.Minimum;
                    backgroundWorker_jingdu.RunWorkerAsync(Vlaue);


                    switch (cureentlanguage)
                    {
                        case 1:
                            message = s.restate + "，请重试。";
                            break;
                        case 2:
                            message = s.restate + "，請重試。";
                            break;
                        case 0:
                            message = s.restate + ", please try again.";
                            break;
                        default:
                            message = s.restate + ", please try again.";
                            break;
                    }

                    zs = new selfmessagebox(message + errorstr + "103)");
                    zs.ShowDialog(); zs.Dispose();
                    return false;
                }
            }
            // No reply check follows this loop. Reaching this point means every packet got status
            // 1, and empty data sends nothing and still returns true.
            System.Windows.Forms.Application.DoEvents();
            // true means every background packet was accepted.
            return true;
        }

        /// <summary>
        /// 液晶屏HMI读取按键发送的字符。
        /// </summary>
        /// <param name="anjianindex">指示读取哪个按键下电平。</param>
        /// <param name="com">返回的字符串。定义为15个字符。</param>
        /// <returns>是否读取正确。</returns>
        private bool usbgetsenddata(byte anjianindex, out byte[] com)
        {
            // Sends the key index as a one-byte payload under cmd.getsenddata. The reply must be
            // that index followed by exactly as many data bytes as com holds.
            selfmessagebox zs;
            // s is the one-byte request payload.
            byte[] s = new byte[1];
            // com is always allocated, so callers get a zeroed array even when false is returned.
            com = new byte[Form1.TextPixsmall_largeicon];
            // The index is sent as given. This method does not check its range, which is left to
            // the device.
            s[0] = anjianindex;

            // Send is given the shared TryTimes, the same retry count used by every request in
            // this file.
            Form1.value ss = Send(Form1.cmd.getsenddata, s, TryTimes);
            int i;
            if (ss.restate == Form1.chenggong)
            {
                // The reply length must be exactly one more than com. For example, a 15-byte com
                // needs a 16-byte reply, with the echoed index first.
                if (Enumerable.Count(ss.revalue) == Enumerable.Count(com) + 1)
                {
                    // The first reply byte must echo the requested key index. Otherwise the data
                    // belongs to another key and is rejected.
                    if (ss.revalue[0] == s[0])
                    {
                        // Copies every data byte into com in order.
                        for (i = 0; i < Enumerable.Count(com); i++)
                        {
                            // Reply byte i + 1 goes to com[i], which drops the echoed index at the
                            // front.
                            com[i] = ss.revalue[i + 1];
                        }
                        return true;
                    }
                    else
                    {
                        // This point is reached when the echoed index differs from the one
                        // requested. com keeps the zeros it was created with.
                        string message;

                        switch (cureentlanguage)
                        {
                            case 1:
                                message = "目标序号错误";
                                break;
                            case 2:
                                message = "目標序號錯誤";
                                break;
                            case 0:
                                message = "Serial number error";
                                break;
                            default:
                                message = "Serial number error";
                                break;
                        }

                        // This suffix marks a mismatched key index on a send-data read.
                        zs = new selfmessagebox(message + errorstr + "104)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                }
                else
                {
                    // This point is reached when the reply has the wrong length for com.
                    string message;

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

                    zs = new selfmessagebox(message + errorstr + "105)");
                    zs.ShowDialog(); zs.Dispose();
                    return false;
                }
            }
            else
            {
                // A failed exchange shows the restate text with a retry prompt.
                string message;

                switch (cureentlanguage)
                {
                    case 1:
                        message = ss.restate + "，请重试。";
                        break;
                    case 2:
                        message = ss.restate + "，請重試。";
                        break;
                    case 0:
                        message = ss.restate + ", please try again.";
                        break;
                    default:
                        message = ss.restate + ", please try again.";
                        break;
                }

                zs = new selfmessagebox(message + errorstr + "106)");
                zs.ShowDialog(); zs.Dispose();
                return false;
            }
        }

        /// <summary>
        /// 液晶屏HMI读取按键是否启用。
        /// </summary>
        /// <param name="anjianindex">指示读取哪个按键状态。</param>
        /// <param name="enable">是否启动. true：启动；false：不启动</param>
        /// <returns>是否读取正确。</returns>
        private bool usbgetbuttonenable(byte anjianindex, out bool enable)
        {
            // enable is set first so it has a value on every return path. It becomes true only on
            // the status 1 reply.
            enable = false;
            selfmessagebox zs;
            // The request payload is a single byte, the key index.
            byte[] s = new byte[1];
            s[0] = anjianindex;
            // The reply must be 2 bytes: the echoed index, then a state byte.
            Form1.value ss = Send(Form1.cmd.getbuttonenable, s, TryTimes);
            if (ss.restate == Form1.chenggong)
            {
                // Any other reply length is reported as a receive error.
                if (Enumerable.Count(ss.revalue) == 2)
                {
                    // State bytes are trusted only when they follow the index that was requested.
                    if (ss.revalue[0] == s[0])
                    {
                        // State 1 means enabled and 2 means disabled, the same encoding
                        // usbsetbuttonenable sends. Any other value is reported as a receive
                        // error, with enable left false.
                        if (ss.revalue[1] == 1)
                        {
                            enable = true;
                            return true;
                        }
                        else if (ss.revalue[1] == 2)
                        {
                            // State 2 counts as a successful read, so true is returned together
                            // with enable false.
                            enable = false;
                            return true;
                        }
                        else
                        {
                            // An unknown state byte gets the receive-error text with its own
                            // suffix.
                            string message;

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

                            zs = new selfmessagebox(message + errorstr + "107)");
                            zs.ShowDialog(); zs.Dispose();

                            return false;
                        }
                    }
                    else
                    {
                        // A mismatched echoed index gets the serial number message.
                        string message;

                        switch (cureentlanguage)
                        {
                            case 1:
                                message = "目标序号错误";
                                break;
                            case 2:
                                message = "目標序號錯誤";
                                break;
                            case 0:
                                message = "Serial number error";
                                break;
                            default:
                                message = "Serial number error";
                                break;
                        }

                        zs = new selfmessagebox(message + errorstr + "108)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                }
                else
                {
                    // A reply that is not 2 bytes long gets the receive-error text.
                    string message;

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

                    zs = new selfmessagebox(message + errorstr + "109)");
                    zs.ShowDialog(); zs.Dispose();

                    return false;
                }
            }
            else
            {
                // A failed exchange shows restate with a retry prompt.
                string message;

                switch (cureentlanguage)
                {
                    case 1:
                        message = ss.restate + "，请重试。";
                        break;
                    case 2:
                        message = ss.restate + "，請重試。";
                        break;
                    case 0:
                        message = ss.restate + ", please try again.";
                        break;
                    default:
                        message = ss.restate + ", please try again.";
                        break;
                }

                zs = new selfmessagebox(message + errorstr + "110)");
                zs.ShowDialog(); zs.Dispose();
                return false;
            }
        }


        /// <summary>
        /// HMI设置按键发送字符。
        /// </summary>
        /// <param name="anjianindex">指定HMI的序号</param>
        /// <param name="com">设置的字符串。定义为15个字符。</param>
        /// <returns></returns>
        private bool usbsetsenddata(byte anjianindex, byte[] com)
        {
            selfmessagebox zs;
            // The payload is the key index followed by 15 bytes copied from com. com must hold at
            // least 15 bytes, and only its first 15 are sent.
            byte[] s = new byte[16];
            s[0] = anjianindex;
            int i;

            // s[i] takes com[i - 1]. For example, s[1] is com[0] and s[15] is com[14].
            for (i = 1; i < Enumerable.Count(s); i++)
            {
                s[i] = com[i - 1];
            }

            // Sent under cmd.setsenddata, and the reply is expected as the echoed index plus a
            // status byte.
            Form1.value ss = Send(Form1.cmd.setsenddata, s, TryTimes);
            // A restate other than Form1.chenggong goes to the retry message at the end.
            if (ss.restate == Form1.chenggong)
            {
                // The reply must be 2 bytes: the echoed index and a status. Status 1 means
                // success, 2 checksum error, 3 flash write error, 4 index error, 5 receive error.
                if (Enumerable.Count(ss.revalue) == 2)
                {
                    // Only success also requires the echoed index to match. Error statuses are
                    // reported whatever index comes back.
                    if (ss.revalue[0] == s[0] && ss.revalue[1] == 1)
                    {
                        return true;
                    }
                    else if (ss.revalue[1] == 2)
                    {
                        // Status 2 shows the checksum message.
                        string message;

                        switch (cureentlanguage)
                        {
                            case 1:
                                message = "校验和错误。";
                                break;
                            case 2:
                                message = "校驗和错误。";
                                break;
                            case 0:
                                message = "The checksum error.";
                                break;
                            default:
                                message = "The checksum error.";
                                break;
                        }

                        zs = new selfmessagebox(message + errorstr + "111)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                    else if (ss.revalue[1] == 3)
                    {
                        // Status 3 means a flash write error here, where in the picture uploads 3
                        // is a data error and 4 the flash error.
                        string message;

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

                        zs = new selfmessagebox(message + errorstr + "112)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                    else if (ss.revalue[1] == 4)
                    {
                        // Status 4 means the device rejected the key index.
                        string message;

                        switch (cureentlanguage)
                        {
                            case 1:
                                message = "目标序号错误";
                                break;
                            case 2:
                                message = "目標序號錯誤";
                                break;
                            case 0:
                                message = "Serial number error";
                                break;
                            default:
                                message = "Serial number error";
                                break;
                        }

                        zs = new selfmessagebox(message + errorstr + "113)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                    else if (ss.revalue[1] == 5)
                    {
                        // Status 5 is reported as a receive error.
                        string message;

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
                        zs = new selfmessagebox(message + errorstr + "114)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                    else
                    {
                        // Any status outside 1 to 5 ends up here, and so does status 1 with a
                        // mismatched index, because the first test needs both.
                        string message;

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

                        zs = new selfmessagebox(message + errorstr + "115)");
                        zs.ShowDialog(); zs.Dispose();
                        return false;
                    }
                }
                else
                {
                    // A reply whose length is not 2 gets the receive-error text.
                    string message;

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

                    zs = new selfmessagebox(message + errorstr + "116)");
                    zs.ShowDialog(); zs.Dispose();

                    return false;
                }
            }
            else
            {
                // A failed exchange shows restate with a retry prompt.
                string message;

                switch (cureentlanguage)
                {
                    case 1:
                        message = ss.restate + "，请重试。";
                        break;
                    case 2:
                        message = ss.restate + "，請重試。";
                        break;
                    case 0:
                        message = ss.restate + ", please try again.";
                        break;
                    default:
                        message = ss.restate + ", please try again.";
                        break;
                }

                zs = new selfmessagebox(message + errorstr + "117)");
                zs.ShowDialog(); zs.Dispose();
                return false;
            }
        }

        /// <summary>
        /// HMI设置按键是否启用。
        /// </summary>
        /// <param name="anjianindex">指定HMI的序号</param>
        /// <param name="enable">是否启用按键。true：启用；false：禁用按键</param>
        /// <returns></returns>
        private bool usbsetbuttonenable(byte anjianindex, bool enable)
        {
            selfmessagebox zs;
            // The payload is the key index, then 1 for enable or 2 for disable, the same encoding
            // usbgetbuttonenable reads back.
            byte[] s = new byte[2];
            s[0] = anjianindex;
            // Any true value sends 1, and false sends 2. No other byte value is ever sent.
            if (enable)
            {
                s[1] = 1;
            }
            else
            {
                s[1] = 2;
            }

            // Sent under cmd.setbuttonenable, and the device is expected to echo the payload.
            Form1.value ss = Send(Form1.cmd.setbuttonenable, s, TryTimes);

            if (ss.restate == Form1.chenggong)
            {
                // The device must echo both bytes. The reply is indexed without a length check, so
                // it has to hold at least two bytes.
                if (ss.revalue[0] == s[0] && ss.revalue[1] == s[1])
                {
                    return true;
                }
                else
                {
                    // The message names the intended action: creating the button when enabling,
                    // deleting it when disabling.
                    if (enable)
                    {
                        // When enabling, the failure text says the button could not be created.
                        string message;

                        switch (cureentlanguage)
                        {
                            case 1:
                                message = ss.restate + "(启动按键失败)，请重试。";
                                break;
                            case 2:
                                message = ss.restate + "(啟動按鍵失敗)，請重試。";
                                break;
                            case 0:
                                message = ss.restate + "（Failed to create the button）, please try again.";
                                break;
                            default:
                                message = ss.restate + "（Failed to create thebutton）, please try again.";
                                break;
                        }

                        zs = new selfmessagebox(message + errorstr + "118)");
                        zs.ShowDialog(); zs.Dispose();
                    }
                    else
                    {
                        // When disabling, the failure text says the button could not be deleted.
                        string message;

                        switch (cureentlanguage)
                        {
                            case 1:
                                message = ss.restate + "(删除按键失败)，请重试。";
                                break;
                            case 2:
                                message = ss.restate + "(刪除按鍵失敗)，請重試。";
                                break;
                            case 0:
                                message = ss.restate + "（Failed to delete the button）, please try again.";
                                break;
                            default:
                                message = ss.restate + "（Failed to delete thebutton）, please try again.";
                                break;
                        }

                        zs = new selfmessagebox(message + errorstr + "119)");
                        zs.ShowDialog(); zs.Dispose();
                    }
                    // Both the enable and the disable failure show their box, then return false
                    // here.
                    return false;
                }
            }
            else
            {
                // A failed exchange shows restate with a retry prompt and does not mention the
                // intended action.
                string message;

                switch (cureentlanguage)
                {
                    case 1:
                        message = ss.restate + "，请重试。";
                        break;
                    case 2:
                        message = ss.restate + "，請重試。";
                        break;
                    case 0:
                        message = ss.restate + ", please try again.";
                        break;
                    default:
                        message = ss.restate + ", please try again.";
                        break;
                }

                zs = new selfmessagebox(message + errorstr + "120)");
                zs.ShowDialog(); zs.Dispose();
                return false;
            }
        }

        /// <summary>
        /// 找到合适的HMI按键。
        /// </summary>
        /// <returns></returns>
        private byte getnewbuttonindex()
        {
            // Returns the first index whose slot in arrbuttonindex is false.
            for (byte i = 0; i < Enumerable.Count(arrbuttonindex); i++)
            {
                // A false entry marks a free slot, so the lowest free index is reused first. For
                // example, slots true, false, false give 1.
                if (!arrbuttonindex[i])
                {
                    // The index is returned without marking the slot. The array is left unchanged
                    // by this method.
                    return i;
                }
            }
            // When every slot is taken, the result is one past the last index, that is, the array
            // length. The byte cast wraps for lengths of 256 or more.
            return (byte)Enumerable.Count(arrbuttonindex);
        }
    }
}
