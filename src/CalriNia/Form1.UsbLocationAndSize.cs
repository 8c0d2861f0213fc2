/*
 * Exchanges commands with the connected LCD device through Send: it reads back a location and
 * size, the image byte count, the packet length and the image bytes, and it writes a location and
 * size, a byte count and a packet length. Each method sends a command with a big-endian payload.
 * Any reply state other than chenggong counts as a failure, and so does a reply of the wrong
 * length. On a failed check a method shows a localized selfmessagebox made of errorstr plus a
 * number of its own, then returns false. 32-bit values are decoded most significant byte first.
 * The out value of usbgetimagebagquantity fits the baglength parameter of usbgetimagedata, which
 * splits width × height × 2 bytes into packets of that length. All methods share the form's
 * cureentlanguage for message text, TryTimes for every Send, and the IMAGEBAGLENGTH constant.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LCDpingbianji;

namespace CalriNia
{
    public partial class Form1 : Form
    {
        #region// LCD屏上的位置、尺寸
        /// <summary>
        /// Asks the device for a location and size and checks the location against where this side
        /// expects the image. The reply must be 16 bytes: X, Y, width and height, each a big-endian
        /// 32-bit value. For a background image the location must be (0,0). Otherwise it must equal
        /// the point startpointandsize hands back in staticlcdtime1location1. Returns true only
        /// when that check passes. p0 and s0 still carry the decoded values when only the location
        /// check fails.
        /// </summary>
        private bool usbgetlocationandsize(out Point p0, out Size s0, bool isbackgroundimage)
        {
            // Both out parameters get defaults first because every return path, the early failures
            // included, must leave them assigned; on a failed send or a wrong reply length the
            // caller receives (0,0) and lcdbuttonsize.
            p0 = new Point(0, 0);
            s0 = lcdbuttonsize;
            selfmessagebox sm;
            byte[] sendbuffer = new byte[0];
            // The read command carries no payload, so an empty buffer is sent; the state Send
            // returns decides which branch runs.
            Form1.value valuetemp = Send(cmd.getlocationandsize, sendbuffer, TryTimes);
            uint data;
            // Any reply state other than chenggong is shown to the user as the state text followed
            // by a retry hint.
            if (valuetemp.restate != chenggong)
            {
                string showstr;
                // cureentlanguage selects the message text: 1 gives simplified Chinese, 2
                // traditional Chinese, and 0 or any other value English.
                switch (cureentlanguage)
                {
                    case 1:
                        showstr = valuetemp.restate + "，请重试。";
                        break;
                    case 2:
                        showstr = valuetemp.restate + "，請重試。";
                        break;
                    case 0:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                    default:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                }
                // The number appended after errorstr differs at each failure point in this file,
                // so a shown message identifies which check failed.
                sm = new selfmessagebox(showstr + errorstr + "63)");
                // ShowDialog blocks until the user closes the box, and the box is disposed
                // explicitly because a form shown with ShowDialog is not disposed when it closes.
                sm.ShowDialog();
                sm.Dispose();
                return false;
            }
            else
            {
                // Exactly 16 bytes are needed for four 4-byte fields; any other count, shorter or
                // longer, is rejected rather than partially decoded.
                if (valuetemp.revalue.Count() == 16)
                {
                    data = 0;
                    // Each field is assembled most significant byte first: for bytes 00 00 01 E0
                    // the shifts give 0x01 and then 0x1E0, so X becomes 480.
                    data = valuetemp.revalue[0];
                    data = (data << 8) + valuetemp.revalue[1];
                    data = (data << 8) + valuetemp.revalue[2];
                    data = (data << 8) + valuetemp.revalue[3];
                    // Point is a value type, so X is set by building a new Point that keeps the
                    // current Y; in an unchecked context a decoded value above int.MaxValue
                    // becomes negative through the cast.
                    p0 = new Point((int)data, p0.Y);
                    data = 0;
                    data = valuetemp.revalue[4];
                    data = (data << 8) + valuetemp.revalue[5];
                    data = (data << 8) + valuetemp.revalue[6];
                    data = (data << 8) + valuetemp.revalue[7];
                    p0 = new Point(p0.X, (int)data);
                    data = 0;
                    data = valuetemp.revalue[8];
                    data = (data << 8) + valuetemp.revalue[9];
                    data = (data << 8) + valuetemp.revalue[10];
                    data = (data << 8) + valuetemp.revalue[11];
                    // The width from bytes 8 to 11 replaces the width of the lcdbuttonsize
                    // default, and the height from bytes 12 to 15 follows.
                    s0 = new Size((int)data, s0.Height);
                    data = 0;
                    data = valuetemp.revalue[12];
                    data = (data << 8) + valuetemp.revalue[13];
                    data = (data << 8) + valuetemp.revalue[14];
                    data = (data << 8) + valuetemp.revalue[15];
                    s0 = new Size(s0.Width, (int)data);
                    // isbackgroundimage selects which expected location the decoded point is
                    // compared with.
                    if (isbackgroundimage)
                    {
                        // A background image has to start at the origin; any other location fails
                        // with code 60 even though p0 and s0 already hold what the device sent.
                        if (p0 != new Point(0, 0))
                        {
                            string showstr;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    showstr = "逻辑错误（LCD屏坐标不在原点）";
                                    break;
                                case 2:
                                    showstr = "邏輯錯誤（LCD屏坐標不在原點）";
                                    break;
                                case 0:
                                    showstr = "Error（Location is not in the origin of coordinates）";
                                    break;
                                default:
                                    showstr = "Error（Location is not in the origin of coordinates）";
                                    break;
                            }
                            sm = new selfmessagebox(showstr + errorstr + "60)");
                            sm.ShowDialog();
                            sm.Dispose();
                            return false;
                        }
                        else
                        {
                            // Only the location is checked; the decoded size goes back to the
                            // caller as reported.
                            return true;
                        }
                    }
                    else
                    {
                        Size lcdtimesize;
                        Point staticlcdtime1location1;
                        // startpointandsize receives the decoded location, staticlcdtime1location,
                        // the decoded size and panel_LCD.Size, and its staticlcdtime1location1
                        // output is the point the reply must match.
                        startpointandsize(p0, staticlcdtime1location, s0, panel_LCD.Size, out lcdtimesize, out staticlcdtime1location1);
                        // The comparison is exact, so a one-pixel difference in either coordinate
                        // fails with code 61.
                        if (p0 != staticlcdtime1location1)
                        {
                            string showstr;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    showstr = "逻辑错误（图片起始坐标不在指定位置）";
                                    break;
                                case 2:
                                    showstr = "邏輯錯誤（圖片起始坐標不在指定位置）";
                                    break;
                                case 0:
                                    showstr = "Error（Location is not in the origin of coordinates）";
                                    break;
                                default:
                                    showstr = "Error（Location is not in the origin of coordinates）";
                                    break;
                            }
                            sm = new selfmessagebox(showstr + errorstr + "61)");
                            sm.ShowDialog();
                            sm.Dispose();
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Reached when the send succeeded but the reply did not carry exactly 16
                    // bytes.
                    string showstr;
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "接收到错误数据长度，请重试。";
                            break;
                        case 2:
                            showstr = "接收到錯誤數據長度，請重試。";
                            break;
                        case 0:
                            showstr = "Data length error, please try again.";
                            break;
                        default:
                            showstr = "Data length error, please try again.";
                            break;
                    }
                    sm = new selfmessagebox(showstr + errorstr + "62)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
            }
        }
        #endregion

        #region// LCD屏上显示的图片
        //检测图片尺寸、数量
        private bool usbgetimagequantity(Size size)
        {
            selfmessagebox sm;
            byte[] sendbuffer = new byte[0];
            // Reads the image byte count the device reports and checks that it equals size.Width ×
            // size.Height × 2, two bytes per pixel; only the pass or fail result is returned, not
            // the count.
            Form1.value valuetemp = Send(cmd.getimagequantity, sendbuffer, TryTimes);
            uint data;
            if (valuetemp.restate != chenggong)
            {
                string showstr;
                switch (cureentlanguage)
                {
                    case 1:
                        showstr = valuetemp.restate + "，请重试。";
                        break;
                    case 2:
                        showstr = valuetemp.restate + "，請重試。";
                        break;
                    case 0:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                    default:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                }
                sm = new selfmessagebox(showstr + errorstr + "66)");
                sm.ShowDialog();
                sm.Dispose();
                return false;
            }
            else
            {
                // Only a 4-byte reply is decoded; any other length gives code 65.
                if (valuetemp.revalue.Count() == 4)
                {
                    data = 0;
                    data = valuetemp.revalue[0];
                    data = (data << 8) + valuetemp.revalue[1];
                    data = (data << 8) + valuetemp.revalue[2];
                    data = (data << 8) + valuetemp.revalue[3];
                    // Example: for a 240 × 320 size the device must report 153600 (bytes 00 02 58
                    // 00), and any other value fails with code 64; a zero-area size expects 0.
                    // Because a uint is compared with an int, both sides are compared as long.
                    if (data != size.Height * size.Width * 2)
                    {
                        string showstr;
                        switch (cureentlanguage)
                        {
                            case 1:
                                showstr = "收到的数据不符合逻辑（图片的数据量与其大小不符，请重试";
                                break;
                            case 2:
                                showstr = "接收到數據不符合邏輯（圖片的數據量與其大小不符），請重試。";
                                break;
                            case 0:
                                showstr = "Receives the amount of data that do not agree with the image size, please try again.";
                                break;
                            default:
                                showstr = "Receives the amount of data that do not agree with the image size, please try again.";
                                break;
                        }
                        sm = new selfmessagebox(showstr + errorstr + "64)");
                        sm.ShowDialog();
                        sm.Dispose();
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    string showstr;
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "接收到错误数据长度，请重试。";
                            break;
                        case 2:
                            showstr = "接收到錯誤數據長度，請重試。";
                            break;
                        case 0:
                            showstr = "Data length error, please try again.";
                            break;
                        default:
                            showstr = "Data length error, please try again.";
                            break;
                    }
                    sm = new selfmessagebox(showstr + errorstr + "65)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
            }
        }

        //获取数据包
        private bool usbgetimagebagquantity(out int baglength)
        {
            // Starts from IMAGEBAGLENGTH so that baglength is assigned on every path; after any
            // failure the caller still receives that constant, and only a successful 4-byte reply
            // replaces it.
            baglength = IMAGEBAGLENGTH;
            selfmessagebox sm;
            byte[] sendbuffer = new byte[0];
            // Asks the device for its packet length with an empty payload.
            Form1.value valuetemp = Send(cmd.getimagebagquantity, sendbuffer, TryTimes);
            uint data;
            if (valuetemp.restate != chenggong)
            {
                string showstr;
                switch (cureentlanguage)
                {
                    case 1:
                        showstr = valuetemp.restate + "，请重试。";
                        break;
                    case 2:
                        showstr = valuetemp.restate + "，請重試。";
                        break;
                    case 0:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                    default:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                }
                sm = new selfmessagebox(showstr + errorstr + "68)");
                sm.ShowDialog();
                sm.Dispose();
                return false;
            }
            else
            {
                if (valuetemp.revalue.Count() == 4)
                {
                    data = 0;
                    data = valuetemp.revalue[0];
                    data = (data << 8) + valuetemp.revalue[1];
                    data = (data << 8) + valuetemp.revalue[2];
                    data = (data << 8) + valuetemp.revalue[3];
                    // The decoded value is cast to int and handed out without any range check.
                    baglength = (int)data;
                    return true;
                }
                else
                {
                    string showstr;
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "接收到错误数据长度，请重试。";
                            break;
                        case 2:
                            showstr = "接收到錯誤數據長度，請重試。";
                            break;
                        case 0:
                            showstr = "Data length error, please try again.";
                            break;
                        default:
                            showstr = "Data length error, please try again.";
                            break;
                    }
                    sm = new selfmessagebox(showstr + errorstr + "67)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
            }
        }

        //检测图片数据
        private bool usbgetimagedata(Size size, int baglength, int imageindex, out byte[] data)
        {
            // Downloads one image's raw bytes packet by packet. The buffer is sized from size
            // alone, at two bytes per pixel. The packet count is that length divided by baglength,
            // rounded up. Each request carries the packet's sequence number as two big-endian
            // bytes. Each reply must echo those two bytes, followed by exactly the expected
            // payload, which is copied to offset sequence × baglength. The first failure stops the
            // loop and returns false, leaving data only partly filled.
            selfmessagebox sm;
            byte[] sendbuffer = new byte[2];
            // data is assigned before any send so the out parameter is set on every path; with a
            // positive baglength and a zero-area size the packet count is 0, nothing is requested
            // and the method returns true.
            data = new byte[size.Width * size.Height * 2];
            byte[] revalue;
            // Example: 153600 bytes with baglength 4096 gives 37.5, rounded up to 38 packets.
            int datalengthindex = (int)Math.Ceiling((double)data.Count() / baglength);
            // valuetemp is declared outside the loop and overwritten by each packet's reply.
            Form1.value valuetemp = default(Form1.value);
            for (ushort datasequence = 0; datasequence < datalengthindex; datasequence++)
            {
                // The last packet carries only what remains: continuing the example, 153600 − 4096
                // × 37 = 2048 payload bytes, so a 2050-byte reply is expected, while every earlier
                // packet expects 4098.
                if (datasequence == (datalengthindex - 1))
                {
                    revalue = new byte[sendbuffer.Count() + data.Count() - baglength * (datalengthindex - 1)];
                }
                else
                {
                    revalue = new byte[sendbuffer.Count() + baglength];
                }
                // The sequence number goes out high byte first, and the ushort loop counter fits
                // those two bytes.
                sendbuffer[0] = (byte)(datasequence >> 8);
                sendbuffer[1] = (byte)(datasequence >> 0);
                // Each packet is its own command exchange, so TryTimes applies per packet rather
                // than to the whole image.
                valuetemp = Send(cmd.getimagedata, sendbuffer, TryTimes);
                if (valuetemp.restate != chenggong)
                {
                    string showstr;
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = valuetemp.restate + "，请重试。";
                            break;
                        case 2:
                            showstr = valuetemp.restate + "，請重試。";
                            break;
                        case 0:
                            showstr = valuetemp.restate + ", please try again.";
                            break;
                        default:
                            showstr = valuetemp.restate + ", please try again.";
                            break;
                    }
                    sm = new selfmessagebox(showstr + errorstr + "71)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
                else
                {
                    // The freshly allocated revalue only supplies the expected length; once the
                    // reply length matches, revalue is replaced by the reply array itself.
                    if (valuetemp.revalue.Count() == revalue.Count())
                    {
                        revalue = valuetemp.revalue;
                        // The first two reply bytes must echo the requested sequence number, so a
                        // reply for a different packet is rejected instead of being written at the
                        // wrong offset.
                        if ((revalue[0] == sendbuffer[0]) && (revalue[1] == sendbuffer[1]))
                        {
                            int tempindex;
                            // Copies everything after the 2-byte header; packet n lands at n ×
                            // baglength, so in the example packet 37 starts at byte 151552 and
                            // fills the buffer to its end.
                            for (tempindex = 0; tempindex < (revalue.Count() - sendbuffer.Count()); tempindex++)
                            {
                                data[(datasequence * baglength) + tempindex] = revalue[tempindex + sendbuffer.Count()];
                            }
                        }
                        else
                        {
                            string showstr;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    showstr = "接收到错误的数据包，请重试。";
                                    break;
                                case 2:
                                    showstr = "接收到錯誤的數據包，請重試。";
                                    break;
                                case 0:
                                    showstr = "Error data bag, please try again.";
                                    break;
                                default:
                                    showstr = "Error data bag, please try again.";
                                    break;
                            }
                            sm = new selfmessagebox(showstr + errorstr + "69)");
                            sm.ShowDialog();
                            sm.Dispose();
                            return false;
                        }
                    }
                    else
                    {
                        // Reached when the reply length differs from 2 plus the payload this
                        // packet should carry.
                        string showstr;
                        switch (cureentlanguage)
                        {
                            case 1:
                                showstr = "接收到错误数据量，请重试。";
                                break;
                            case 2:
                                showstr = "接收到錯誤數據量，請重試。";
                                break;
                            case 0:
                                showstr = "Data length error, please try again.";
                                break;
                            default:
                                showstr = "Data length error, please try again.";
                                break;
                        }
                        sm = new selfmessagebox(showstr + errorstr + "70)");
                        sm.ShowDialog();
                        sm.Dispose();
                        return false;
                    }
                }
            }
            // Returning true means every packet arrived with the right length and sequence echo,
            // so data is completely filled.
            return true;
        }
        #endregion

        #region// 上传图片位置和尺寸
        /// <summary>
        /// Sends a location and a size, widened by broadenwidth and broadenheight, and reports the
        /// device's verdict both as the bool and as a two-byte code in mes. A 2-byte reply starting
        /// with 0x01 gives true and mes {1, 0}, while 0x02 and 0x03 bring location and size error
        /// messages. 0x04 returns false without a message and copies the reply's second byte into
        /// mes[1] for the caller. Any other code, a wrong length or a failed send leaves mes {0,
        /// 0}.
        /// </summary>
        private bool usbsetlocationandsize(Point loc, Size size, int broadenwidth, int broadenheight, out byte[] mes)
        {
            selfmessagebox sm;
            // The widened dimensions are sent, not size itself: a 100 × 50 size with broadenwidth
            // 4 and broadenheight 0 goes out as 104 × 50.
            int width = size.Width + broadenwidth;
            int height = size.Height + broadenheight;
            byte[] sendbuffer = new byte[16];
            // mes is allocated up front so that every return path can fill it.
            mes = new byte[2];
            // Each byte is masked and shifted into place: for loc.X = 300 (0x12C), bytes 0 to 3
            // become 00 00 01 2C.
            sendbuffer[3] = (byte)((loc.X & 0x000000FF) >> 0);
            sendbuffer[2] = (byte)((loc.X & 0x0000FF00) >> 8);
            sendbuffer[1] = (byte)((loc.X & 0x00FF0000) >> 16);
            sendbuffer[0] = (byte)((loc.X & 0xFF000000) >> 24);
            sendbuffer[7] = (byte)((loc.Y & 0x000000FF) >> 0);
            sendbuffer[6] = (byte)((loc.Y & 0x0000FF00) >> 8);
            sendbuffer[5] = (byte)((loc.Y & 0x00FF0000) >> 16);
            sendbuffer[4] = (byte)((loc.Y & 0xFF000000) >> 24);

            // Width and height follow in bytes 8 to 11 and 12 to 15, the same X, Y, width, height
            // order that usbgetlocationandsize decodes.
            sendbuffer[11] = (byte)((width & 0x000000FF) >> 0);
            sendbuffer[10] = (byte)((width & 0x0000FF00) >> 8);
            sendbuffer[9] = (byte)((width & 0x00FF0000) >> 16);
            sendbuffer[8] = (byte)((width & 0xFF000000) >> 24);
            sendbuffer[15] = (byte)((height & 0x000000FF) >> 0);
            sendbuffer[14] = (byte)((height & 0x0000FF00) >> 8);
            sendbuffer[13] = (byte)((height & 0x00FF0000) >> 16);
            sendbuffer[12] = (byte)((height & 0xFF000000) >> 24);
            Form1.value valuetemp = Send(cmd.setlocationandsize, sendbuffer, TryTimes);
            string showstr;
            if (valuetemp.restate != chenggong)
            {
                switch (cureentlanguage)
                {
                    case 1:
                        showstr = valuetemp.restate + "，请重试。";
                        break;
                    case 2:
                        showstr = valuetemp.restate + "，請重試。";
                        break;
                    case 0:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                    default:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                }
                sm = new selfmessagebox(showstr + errorstr + "77)");
                sm.ShowDialog();
                sm.Dispose();
                // A failed send reports code 0 in mes as well as returning false.
                mes[0] = 0x00;
                mes[1] = 0x00;
                return false;
            }
            else
            {
                // Only a reply of exactly two bytes is interpreted, and its first byte is the
                // result code.
                if (valuetemp.revalue.Count() == 2)
                {
                    if (valuetemp.revalue[0] == 0x01)
                    {
                        mes[0] = 0x01;
                        mes[1] = 0x00;
                        return true;
                    }
                    else if (valuetemp.revalue[0] == 0x02)
                    {
                        // Codes 0x02 and 0x03 record their code in mes before the message is
                        // shown, so the caller can tell a location error from a size error.
                        mes[0] = 0x02;
                        mes[1] = 0x00;
                        switch (cureentlanguage)
                        {
                            case 1:
                                showstr = "位置错误，请重试。";
                                break;
                            case 2:
                                showstr = "位置錯誤，請重試。";
                                break;
                            case 0:
                                showstr = "Location error, please try again.";
                                break;
                            default:
                                showstr = "Location error, please try again.";
                                break;
                        }
                        sm = new selfmessagebox(showstr + errorstr + "72)");
                        sm.ShowDialog();
                        sm.Dispose();
                        return false;
                    }
                    else if (valuetemp.revalue[0] == 0x03)
                    {
                        mes[0] = 0x03;
                        mes[1] = 0x00;
                        switch (cureentlanguage)
                        {
                            case 1:
                                showstr = "尺寸错误，请重试。";
                                break;
                            case 2:
                                showstr = "尺寸錯誤，請重試。";
                                break;
                            case 0:
                                showstr = "Size error, please try again.";
                                break;
                            default:
                                showstr = "Size error, please try again.";
                                break;
                        }
                        sm = new selfmessagebox(showstr + errorstr + "73)");
                        sm.ShowDialog();
                        sm.Dispose();
                        return false;
                    }
                    else if (valuetemp.revalue[0] == 0x04)
                    {
                        // Code 0x04 is the one failure with no message box here; the second reply
                        // byte is passed out in mes[1] for the caller to interpret.
                        mes[0] = 0x04;
                        mes[1] = valuetemp.revalue[1];
                        return false;
                    }
                    else
                    {
                        // Any other code is treated as a receive error and gives mes {0, 0}, the
                        // same as a failed send, so mes alone does not tell the two apart.
                        mes[0] = 0x00;
                        mes[1] = 0x00;
                        switch (cureentlanguage)
                        {
                            case 1:
                                showstr = "接收错误，请重试。";
                                break;
                            case 2:
                                showstr = "接收錯誤，請重試。";
                                break;
                            case 0:
                                showstr = "Receive error, please try again.";
                                break;
                            default:
                                showstr = "Receive error, please try again.";
                                break;
                        }
                        sm = new selfmessagebox(showstr + errorstr + "75)");
                        sm.ShowDialog();
                        sm.Dispose();
                        return false;
                    }
                }
                else
                {
                    mes[0] = 0x00;
                    mes[1] = 0x00;
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "接收到错误数据长度，请重试。";
                            break;
                        case 2:
                            showstr = "接收到錯誤數據長度，請重試。";
                            break;
                        case 0:
                            showstr = "Data length error, please try again.";
                            break;
                        default:
                            showstr = "Data length error, please try again.";
                            break;
                    }
                    sm = new selfmessagebox(showstr + errorstr + "76)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
            }
        }


        //写图像尺寸和数量
        private bool usbsetimagequantity(Size size, int broadenwidth, int broadenheight)
        {
            // Writes the total image byte count, (width + broadenwidth) × (height + broadenheight)
            // × 2, as a big-endian 4-byte value. The first reply byte decides the result: 0x01 is
            // success, 0x02 and 0x03 are reported as too long and too short, and any other value
            // as a receive error.
            selfmessagebox sm;
            int width = size.Width + broadenwidth;
            int height = size.Height + broadenheight;
            byte[] sendbuffer = new byte[4];
            // Example: 240 × 320 with no widening gives 153600 = 0x00025800, sent as 00 02 58 00;
            // the product is formed in int and then cast to uint.
            uint packetlength = (uint)(width * height * 2);
            sendbuffer[3] = (byte)(packetlength >> 0);
            sendbuffer[2] = (byte)(packetlength >> 8);
            sendbuffer[1] = (byte)(packetlength >> 16);
            sendbuffer[0] = (byte)(packetlength >> 24);
            Form1.value valuetemp = Send(cmd.setimagequantity, sendbuffer, TryTimes);
            string showstr;
            if (valuetemp.restate != chenggong)
            {
                switch (cureentlanguage)
                {
                    case 1:
                        showstr = valuetemp.restate + "，请重试。";
                        break;
                    case 2:
                        showstr = valuetemp.restate + "，請重試。";
                        break;
                    case 0:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                    default:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                }

                sm = new selfmessagebox(showstr + errorstr + "81)");
                sm.ShowDialog();
                sm.Dispose();
                return false;
            }
            else
            {
                // Only the first reply byte is read as the result code.
                if (valuetemp.revalue[0] == 0x01)
                {
                    return true;
                }
                else if (valuetemp.revalue[0] == 0x02)
                {
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "数据过长，请重试。";
                            break;
                        case 2:
                            showstr = "數據過長，請重試。";
                            break;
                        case 0:
                            showstr = "Data bag more than requirement, please try again.";
                            break;
                        default:
                            showstr = "Data bag more than requirement, please try again.";
                            break;
                    }

                    sm = new selfmessagebox(showstr + errorstr + "78)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
                else if (valuetemp.revalue[0] == 0x03)
                {
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "数据过短，请重试。";
                            break;
                        case 2:
                            showstr = "數據過短，請重試。";
                            break;
                        case 0:
                            showstr = "Data bag less than requirement, please try again.";
                            break;
                        default:
                            showstr = "Data bag less than requirement, please try again.";
                            break;
                    }

                    sm = new selfmessagebox(showstr + errorstr + "79)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
                else
                {
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "接收错误，请重试。";
                            break;
                        case 2:
                            showstr = "接收錯誤，請重試。";
                            break;
                        case 0:
                            showstr = "Receive error, please try again.";
                            break;
                        default:
                            showstr = "Receive error, please try again.";
                            break;
                    }

                    sm = new selfmessagebox(showstr + errorstr + "80)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
            }
        }

        //写单包数量
        private bool usbsetimagebagquantity()
        {
            // Tells the device to use IMAGEBAGLENGTH as its packet length, sent as a big-endian
            // 4-byte value. A first reply byte of 0x01 means accepted. 0x02 is shown as out of
            // range, 0x03 as an odd length, and any other value as a receive error.
            selfmessagebox sm;
            byte[] sendbuffer = new byte[4];
            // IMAGEBAGLENGTH is the same constant usbgetimagebagquantity falls back to when it
            // cannot read a value.
            uint packetlength = (uint)IMAGEBAGLENGTH;
            sendbuffer[3] = (byte)(packetlength >> 0);
            sendbuffer[2] = (byte)(packetlength >> 8);
            sendbuffer[1] = (byte)(packetlength >> 16);
            sendbuffer[0] = (byte)(packetlength >> 24);
            Form1.value valuetemp = Send(cmd.setimagebagquantity, sendbuffer, TryTimes);
            string showstr;
            if (valuetemp.restate != chenggong)
            {
                switch (cureentlanguage)
                {
                    case 1:
                        showstr = valuetemp.restate + "，请重试。";
                        break;
                    case 2:
                        showstr = valuetemp.restate + "，請重試。";
                        break;
                    case 0:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                    default:
                        showstr = valuetemp.restate + ", please try again.";
                        break;
                }

                sm = new selfmessagebox(showstr + errorstr + "85)");
                sm.ShowDialog();
                sm.Dispose();
                return false;
            }
            else
            {
                // As in usbsetimagequantity, only the first reply byte is read as the result code.
                if (valuetemp.revalue[0] == 0x01)
                {
                    return true;
                }
                else if (valuetemp.revalue[0] == 0x02)
                {
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "设置的包长度超出范围。";
                            break;
                        case 2:
                            showstr = "設置的包長度超出範圍。";
                            break;
                        case 0:
                            showstr = "Data length exceeds the scope.";
                            break;
                        default:
                            showstr = "Data length exceeds the scope.";
                            break;
                    }

                    sm = new selfmessagebox(showstr + errorstr + "82)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
                else if (valuetemp.revalue[0] == 0x03)
                {
                    // Code 0x03 is reported to the user as a packet length that should not be odd.
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "设置的包长度不应为奇数。";
                            break;
                        case 2:
                            showstr = "設置的包長度不應為奇數。";
                            break;
                        case 0:
                            showstr = "The value of the data bag length should not be an odd number.";
                            break;
                        default:
                            showstr = "The value of the data bag length should not be an odd number.";
                            break;
                    }

                    sm = new selfmessagebox(showstr + errorstr + "83)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
                else
                {
                    switch (cureentlanguage)
                    {
                        case 1:
                            showstr = "接收错误，请重试。";
                            break;
                        case 2:
                            showstr = "接收錯誤，請重試。";
                            break;
                        case 0:
                            showstr = "Receive error, please try again.";
                            break;
                        default:
                            showstr = "Receive error, please try again.";
                            break;
                    }

                    sm = new selfmessagebox(showstr + errorstr + "84)");
                    sm.ShowDialog();
                    sm.Dispose();
                    return false;
                }
            }
        }
        #endregion
    }
}
