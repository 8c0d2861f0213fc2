/*
 * Sends one clock panel from the LCD editor to the connected device over USB. The context-menu
 * handler takes the panel the menu was opened on and rejects it if it overlaps another control or
 * is not 272x84. It then fills the shared pictimemembersize and pictimememberstart fields and adds
 * up datacount results into the packet total that drives the progress bar. tongbushijian builds
 * one bordered background bitmap and sends, in order, the whole background, the time members the
 * switch lists (indices 0 to 14), and the icons at indices 15 to 17. Each item is announced to the
 * device before its pixels go out in numbered packets, and inittimes is passed by ref through
 * every send so progress accumulates across all of them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LCDpingbianji;
namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Handles the sync menu command. Every early exit here shows a message and returns before
        /// anything is sent; only tongbushijian talks to the device.
        /// </summary>
        private void 同步至LCD屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's owner is the ContextMenuStrip, and its SourceControl is the panel it
            // was opened on; these casts throw if the menu was opened on anything other than a
            // Panel.
            var mi = (ToolStripMenuItem)sender;

            var cms = (ContextMenuStrip)mi.Owner;

            var flag = (Panel)cms.SourceControl;

            // Compares the chosen panel with every other control on panel_LCD. The reference check
            // skips the panel itself, and the first overlap reported by findoverlap stops the
            // whole sync.
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                if (flag == panel_LCD.Controls[i])
                {
                    continue;
                }
                else if (findoverlap(flag.Location, panel_LCD.Controls[i].Location, flag.Size, panel_LCD.Controls[i].Size))
                {
                    string str;
                    // Messages are picked by cureentlanguage, with 0 and any unknown value giving
                    // the English text. Error messages also get errorstr plus a numeric code
                    // closed by a parenthesis.
                    switch (cureentlanguage)
                    {
                        case 1: str = "该按鍵存在重叠。"; break;
                        case 2: str = "該按鍵存在重疊。"; break;
                        case 0: str = "The button is overlap."; break;
                        default: str = "The button is overlap."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "156)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return;
                }
            }

            // These snapshots of the panel and of panel_LCD feed the border margin calculation
            // below.
            Size flagsize = flag.Size;
            Size allsize = panel_LCD.Size;
            Point flagpoint = flag.Location;
            int timelayout;
            // Only a 272x84 panel is accepted. The size is matched as the text "272,84" and
            // selects layout 1 for setpictimemembersizeabdloc; any other size ends the command.
            switch (flag.Size.Width.ToString() + "," + flag.Size.Height.ToString())
            {
                case "272,84": timelayout = 1; break;
                default:
                    string str;
                    switch (cureentlanguage)
                    {
                        case 1: str = "时间不符合标准尺寸。"; break;
                        case 2: str = "時間不符合標準尺寸。"; break;
                        case 0: str = "The size of the time are not up to the standard."; break;
                        default: str = "The size of the time are not up to the standard."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "157)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return;
            }
            int wadd, hbase;
            Color bordercolor;
            // Fills the shared pictimemembersize and pictimememberstart arrays for the layout.
            // Every datacount term below and all of tongbushijian read these arrays, so this call
            // must come first.
            setpictimemembersizeabdloc(timelayout, out pictimemembersize, out pictimememberstart);
            bordercolor = Form1.bordercolor;
            // A border is added only when the shared Form1.bordercolor has nonzero alpha. Each
            // side normally gets a 2-pixel margin, cut back where the panel is near the edge of
            // panel_LCD. Example: panel_LCD 480 wide, panel at X=207 with width 272: 272+207+2 =
            // 481 exceeds 480, so widthend = 480-272-207 = 1, while X=207 leaves room on the left,
            // so widthbegin = 2 and wadd = 3.
            if (bordercolor.A != 0)
            {
                int widthend, widthbegin, heightend, heightbegin;
                if ((flagsize.Width + flagpoint.X + 2) > allsize.Width)
                { widthend = allsize.Width - flagsize.Width - flagpoint.X; } else { widthend = 2; }
                // The left test reduces to X < 2: a panel at X=1 gets a 1-pixel left margin, and
                // one at X=0 gets none. tongbushijian repeats these rules, so the background
                // packet count here matches the bitmap it actually sends.
                if ((flagpoint.X - 4 + 2) < 0)
                { if (flagpoint.X > 0) widthbegin = flagpoint.X; else widthbegin = 0; }
                else { widthbegin = 2; }
                wadd = widthbegin + widthend;
                if ((flagsize.Height + flagpoint.Y + 2) > allsize.Height)
                { heightend = allsize.Height - flagsize.Height - flagpoint.Y; } else { heightend = 2; }
                if ((flagpoint.Y - 4 + 2) < 0)
                { if (flagpoint.Y > 0) heightbegin = flagpoint.Y; else heightbegin = 0; }
                else { heightbegin = 2; }
                hbase = heightbegin + heightend;
            }
            else { hbase = 0; wadd = 0; }
            // Adds up the packet total for the progress bar. The first term is the bordered
            // background with count 1, then one term for each time member at indices 0 to 14, then
            // one for each icon at 15 to 17. The literal counts equal the geiwei values
            // tongbushijian uses for the same member index, and the other time members use
            // TextPixsmall_smallicon. The icons are measured with IMAGEBAGLENGTH because
            // usbsendtupiansensor cuts them into packets of that size, while everything else uses
            // TIMEIMAGEBAGLENGTH.
            int times = datacount(new Size(flag.Size.Width + wadd, flag.Size.Height + hbase), TIMEIMAGEBAGLENGTH, 1) + datacount(pictimemembersize[0], TIMEIMAGEBAGLENGTH, 3) + datacount(pictimemembersize[1], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[2], TIMEIMAGEBAGLENGTH, 1) + datacount(pictimemembersize[3], TIMEIMAGEBAGLENGTH, 6) + datacount(pictimemembersize[4], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[5], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[6], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[7], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[8], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[9], TIMEIMAGEBAGLENGTH, 2) + datacount(pictimemembersize[10], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[11], TIMEIMAGEBAGLENGTH, 1) + datacount(pictimemembersize[12], TIMEIMAGEBAGLENGTH, 4) + datacount(pictimemembersize[13], TIMEIMAGEBAGLENGTH, TextPixsmall_smallicon) + datacount(pictimemembersize[14], TIMEIMAGEBAGLENGTH, 7) + datacount(pictimemembersize[15], IMAGEBAGLENGTH, 1) + datacount(pictimemembersize[16], IMAGEBAGLENGTH, 1) + datacount(pictimemembersize[17], IMAGEBAGLENGTH, 1);
            // Counts packets sent so far. The senders increment it by ref and compare it with
            // times to set the progress bar.
            int inittimes = 0;
            // Only success is reported here. On either outcome the progress bar is reset to its
            // minimum afterwards.
            if (tongbushijian(flag.Name, flagpoint, flagsize, bordercolor, times, ref inittimes))
            {
                string str;
                switch (cureentlanguage)
                {
                    case 1: str = "设置成功。"; break;
                    case 2: str = "設置成功"; break;
                    case 0: str = "Successful"; break;
                    default: str = "Successful"; break;
                }
                selfmessagebox selfmessageboxtwo = new selfmessagebox(str);
                selfmessageboxtwo.ShowDialog();
                selfmessageboxtwo.Dispose();
                toolStripProgressBar_发送进度.Value = toolStripProgressBar_发送进度.Minimum;
            }
            else
            {
                toolStripProgressBar_发送进度.Value = toolStripProgressBar_发送进度.Minimum;
            }
            return;
        }
        /// <summary>
        /// Sends one icon image as numbered packets. The icon file
        /// timememberpath[timememberpathindex] in folder_path is loaded and scaled to the member's
        /// size. It is then laid over the part of TIMEBACKIMAGE at the member's start point, so its
        /// surroundings match the panel, converted with imageto565byte, and pushed through
        /// usbsendtupianfenbaosensor. The method returns false at the first failed packet and hands
        /// the progress worker the minimum value.
        /// </summary>
        private bool usbsendtupiansensor(int timememberstartindex, int timememberpathindex, string folder_path, Bitmap TIMEBACKIMAGE, string name, int alltimes, ref int inittimes)
        {
            int locationthere = timememberstartindex;
            // The stream is closed only after the image has been copied into a resized Bitmap,
            // because GDI+ needs the source stream open while a stream-based Bitmap is used.
            FileStream fstimebackup = new FileStream(folder_path + "\\" + timememberpath[timememberpathindex], FileMode.Open);
            Bitmap timebackup = new Bitmap(fstimebackup);
            timebackup = new Bitmap(timebackup, pictimemembersize[locationthere]);
            fstimebackup.Close();
            // The start points in pictimememberstart are relative to the panel, and the caller
            // passes the panel area without border margins as TIMEBACKIMAGE, so this crop lines up
            // with where the icon sits.
            Bitmap timemembere = GetPart(TIMEBACKIMAGE, 0, 0, pictimemembersize[locationthere].Width, pictimemembersize[locationthere].Height, pictimememberstart[locationthere].X, pictimememberstart[locationthere].Y);
            timebackup = hechengtupian(timemembere, timebackup, timemembere.Size, timebackup.Size, new Point(0, 0));
            timemembere.Dispose();
            // The 565 byte array is the payload. At 2 bytes per pixel, a 50x50 icon gives 5000
            // bytes.
            byte[] bt565 = imageto565byte(timebackup);
            timebackup.Dispose();
            // The packet count is the byte length divided by IMAGEBAGLENGTH, rounded up. Every
            // packet but the last carries a full IMAGEBAGLENGTH bytes and the last carries the
            // rest. Example with an IMAGEBAGLENGTH of 1000: 2500 bytes give three packets with
            // payloads of 1000, 1000 and 500, in arrays of 1002, 1002 and 502 bytes.
            for (int z = 0; z < Math.Ceiling(bt565.Count() * 1.0 / IMAGEBAGLENGTH); z++)
            {
                byte[] geledata;
                if (z != (Math.Ceiling(bt565.Count() * 1.0 / IMAGEBAGLENGTH) - 1))
                {
                    geledata = new byte[2 + IMAGEBAGLENGTH];
                }
                else
                {
                    geledata = new byte[2 + bt565.Count() - z * IMAGEBAGLENGTH];
                }
                // The first two bytes hold the packet index, high byte first, and only the low 16
                // bits of z fit. usbsendtupianfenbaosensor requires the device to echo these two
                // bytes back.
                geledata[0] = (byte)(z >> 8);
                geledata[1] = (byte)(z);
                for (int y = 0; y < geledata.Count() - 2; y++)
                {
                    geledata[y + 2] = bt565[z * IMAGEBAGLENGTH + y];
                }
                // On a failed packet the progress worker is handed the minimum value, and false
                // propagates up so the whole sync stops.
                if (!usbsendtupianfenbaosensor(name, z, geledata))
                {
                    Application.DoEvents();
                    int jinduinsensor = toolStripProgressBar_发送进度.Minimum;
                    backgroundWorker_jingdu.RunWorkerAsync(jinduinsensor);
                    return false;
                }
                // DoEvents lets the form repaint and handle input between packets, since the
                // transfer runs inside the menu click handler on the UI thread.
                Application.DoEvents();
                // The bar value is inittimes * Maximum / alltimes, multiplied before dividing so
                // integer division does not truncate to zero. Example: Maximum 100, alltimes 40
                // and inittimes 10 give 1000 / 40 = 25. When the last expected packet goes out,
                // the value drops back to the minimum instead of showing full.
                inittimes++;
                int jindusensor;
                if (inittimes == alltimes)
                { jindusensor = toolStripProgressBar_发送进度.Minimum; }
                else
                { jindusensor = (inittimes) * (toolStripProgressBar_发送进度.Maximum) / alltimes; }
                backgroundWorker_jingdu.RunWorkerAsync(jindusensor);
            }
            Application.DoEvents();
            return true;
        }
        /// <summary>
        /// Sends one icon packet with cmd.setmagedata, passing TryTimes to Send, and checks the
        /// reply. It returns true only when restate equals chenggong, the first two reply bytes
        /// echo the packet index in cmddata, and the third byte is 1. A third byte of 2 or 3 gets
        /// its own message. Any other reply, including status 1 with a mismatched index, gets the
        /// receive-error message.
        /// </summary>
        private bool usbsendtupianfenbaosensor(string name, int bagindex, byte[] cmddata)
        {
            // bagindex is used only in the transport-failure message.
            int cmdindex = bagindex;
            value r = Send(cmd.setmagedata, cmddata, TryTimes);
            if (r.restate == chenggong)
            {
                // The index bytes are compared only together with status 1, so a wrong echo on an
                // otherwise successful reply counts as a receive error.
                if ((r.revalue[0] == cmddata[0]) && (r.revalue[1] == cmddata[1]) && (r.revalue[2] == 1))
                { return true; }
                else if (r.revalue[2] == 2)
                {
                    string str;
                    switch (cureentlanguage)
                    {
                        case 1: str = "数据过长，请重试。"; break;
                        case 2: str = "數據過長，請重試。"; break;
                        case 0: str = "Data bag more than requirement, please try again."; break;
                        default: str = "Data bag more than requirement, please try again."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "146)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return false;
                }
                else if (r.revalue[2] == 3)
                {
                    string str;
                    switch (cureentlanguage)
                    {
                        case 1: str = "写FLASH出错。"; break;
                        case 2: str = "寫FLASH出錯。"; break;
                        case 0: str = "Write FLASH  error."; break;
                        default: str = "Write FLASH  error."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "147)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return false;
                }
                else
                {
                    string str;
                    switch (cureentlanguage)
                    {
                        case 1: str = "接收错误，请重试。"; break;
                        case 2: str = "接收錯誤，請重試。"; break;
                        case 0: str = "Receive error, please try again."; break;
                        default: str = "Receive error, please try again."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "148)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return false;
                }
            }
            else
            {
                // When the transfer itself fails, the message shows the item name, the packet
                // index in brackets and r.restate.
                string str;
                switch (cureentlanguage)
                {
                    case 1: str = name + "（" + cmdindex + "）" + r.restate + "，请重试。"; break;
                    case 2: str = name + "（" + cmdindex + "）" + r.restate + "，請重試。"; break;
                    case 0: str = name + "（" + cmdindex + "）" + r.restate + ", please try again."; break;
                    default: str = name + "（" + cmdindex + "）" + r.restate + ", please try again."; break;
                }
                selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "149)");
                selfmessageboxone.ShowDialog();
                selfmessageboxone.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Performs the device side of the sync and returns true only if every item was sent. It
        /// looks up the panel's struct_LCD_time by name and builds bandback, the bordered
        /// background bitmap. It then sends the background and time members through usbsettimeshow
        /// and usbsendtupian, and the icons through the usbset calls and usbsendtupiansensor.
        /// alltimes and inittimes are only passed on for the progress bar.
        /// </summary>
        private bool tongbushijian(string timecontrolName, Point timecontrolLocation, Size timecontrolsize, Color borderc, int alltimes, ref int inittimes)
        {
            Size allsize = panel_LCD.Size;

            struct_LCD_time new_struct_LCD_time_panel = new struct_LCD_time();
            // Finds the record whose name matches the panel. A match also needs a folder of that
            // name under tempsavefloder, because every image file below is read from it. Reaching
            // the last record without a match reports an error. When list_LCD_time is empty the
            // loop body never runs and the default struct_LCD_time is kept.
            for (int i = 0; i < list_LCD_time.Count; i++)
            {
                if (timecontrolName == ((struct_LCD_time)list_LCD_time[i]).name)
                {
                    new_struct_LCD_time_panel = (struct_LCD_time)list_LCD_time[i];
                    if (!Directory.Exists(tempsavefloder + "\\" + new_struct_LCD_time_panel.name))
                    {
                        string str;
                        switch (cureentlanguage)
                        {
                            case 1: str = "配置文件中没有该模块的记录，请检查。"; break;
                            case 2: str = "配置文件中沒有該模塊的記錄，請檢查。"; break;
                            case 0: str = "In the configuration file no records of the time, please check."; break;
                            default: str = "In the configuration file no records of the time, please check."; break;
                        }
                        selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "150)");
                        selfmessageboxone.ShowDialog();
                        selfmessageboxone.Dispose();
                        return false;
                    }
                    break;
                }
                else if (i == list_LCD_time.Count - 1)
                {
                    string str;
                    switch (cureentlanguage)
                    {
                        case 1: str = "配置文件中没有该模块的记录，请检查。"; break;
                        case 2: str = "配置文件中沒有該模塊的記錄，請檢查。"; break;
                        case 0: str = "In the configuration file no records of the time, please check."; break;
                        default: str = "In the configuration file no records of the time, please check."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "151)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return false;
                }
            }

            // The margins follow the click handler's rules, but the begin and end parts are kept
            // separately here. They place the panel inside bandback and size the border strips.
            // With no visible border, all six are zero.
            int wbegin, wend, wadd, hbegin, hend, hadd;
            Color bordercolor;
            bordercolor = Form1.bordercolor;
            if (bordercolor.A != 0)
            {
                if ((timecontrolsize.Width + timecontrolLocation.X + 2) > allsize.Width)
                { wend = allsize.Width - timecontrolsize.Width - timecontrolLocation.X; } else { wend = 2; }
                if ((timecontrolLocation.X - 4 + 2) < 0)
                { if (timecontrolLocation.X > 0) wbegin = timecontrolLocation.X; else wbegin = 0; }
                else { wbegin = 2; }
                wadd = wbegin + wend;
                if ((timecontrolsize.Height + timecontrolLocation.Y + 2) > allsize.Height)
                { hend = allsize.Height - timecontrolsize.Height - timecontrolLocation.Y; } else { hend = 2; }
                if ((timecontrolLocation.Y - 4 + 2) < 0)
                { if (timecontrolLocation.Y > 0) hbegin = timecontrolLocation.Y; else hbegin = 0; }
                else { hbegin = 2; }
                hadd = hbegin + hend;
            }
            else
            { hadd = 0; hbegin = 0; hend = 0; wadd = 0; wbegin = 0; wend = 0; }
            // bandback starts as the region of brackgroudimage covering the panel plus its
            // margins, with its corner at the panel location minus the left and top margins.
            // Example: a 272x84 panel at (100, 50) with 2-pixel margins on all sides gives a
            // 276x88 bitmap taken from (98, 48).
            Bitmap bandback = GetPart(brackgroudimage, 0, 0, timecontrolsize.Width + wadd, timecontrolsize.Height + hadd, timecontrolLocation.X - wbegin, timecontrolLocation.Y - hbegin);
            // The panel's own image, file timememberpath[19] in its folder, is optional. When
            // present, it is scaled to the panel size and laid over bandback at (wbegin, hbegin),
            // just inside the margins.
            if (File.Exists(tempsavefloder + "\\" + new_struct_LCD_time_panel.name + "\\" + timememberpath[19]))
            {
                FileStream fstimecontrolback = new FileStream(tempsavefloder + "\\" + new_struct_LCD_time_panel.name + "\\" + timememberpath[19], FileMode.Open);
                Bitmap timecontrolback = new Bitmap(fstimecontrolback);
                timecontrolback = new Bitmap(timecontrolback, timecontrolsize);
                fstimecontrolback.Close();
                bandback = hechengtupian(bandback, timecontrolback, bandback.Size, timecontrolback.Size, new Point(wbegin, hbegin));
                timecontrolback.Dispose();
            }
            // A non-transparent backcolor from the record is added as a solid panel-sized layer at
            // the same offset, after the panel image.
            if (new_struct_LCD_time_panel.backcolor.A != 0)
            {
                Bitmap back_back = new Bitmap(timecontrolsize.Width, timecontrolsize.Height);
                Graphics g = Graphics.FromImage(back_back);
                g.Clear(new_struct_LCD_time_panel.backcolor);
                bandback = hechengtupian(bandback, back_back, bandback.Size, back_back.Size, new Point(wbegin, hbegin));
                g.Dispose();
                back_back.Dispose();
            }
            // Border strips in borderc are drawn only on sides with a nonzero margin. The left and
            // right strips span the full height of bandback and so cover the corners, while the
            // top and bottom strips span only the panel width, starting at wbegin. Example with
            // 2-pixel margins and a 272x84 panel: the right strip starts at x = 274 and the bottom
            // strip at y = 86.
            if (wbegin != 0)
            {
                Bitmap b_left = new Bitmap(wbegin, bandback.Height);
                Graphics g = Graphics.FromImage(b_left);
                g.Clear(borderc);
                bandback = hechengtupian(bandback, b_left, bandback.Size, b_left.Size, new Point(0, 0));
                g.Dispose();
                b_left.Dispose();
            }
            if (wend != 0)
            {
                Bitmap b_right = new Bitmap(wend, bandback.Height);
                Graphics g = Graphics.FromImage(b_right);
                g.Clear(borderc);
                bandback = hechengtupian(bandback, b_right, bandback.Size, b_right.Size, new Point(timecontrolsize.Width + wbegin, 0));
                g.Dispose();
                b_right.Dispose();
            }
            if (hbegin != 0)
            {
                Bitmap b_top = new Bitmap(timecontrolsize.Width, hbegin);
                Graphics g = Graphics.FromImage(b_top);
                g.Clear(borderc);
                bandback = hechengtupian(bandback, b_top, bandback.Size, b_top.Size, new Point(wbegin, 0));
                g.Dispose();
                b_top.Dispose();
            }
            if (hend != 0)
            {
                Bitmap b_bottom = new Bitmap(timecontrolsize.Width, hend);
                Graphics g = Graphics.FromImage(b_bottom);
                g.Clear(borderc);
                bandback = hechengtupian(bandback, b_bottom, bandback.Size, b_bottom.Size, new Point(wbegin, timecontrolsize.Height + hbegin));
                g.Dispose();
                b_bottom.Dispose();
            }
            // Nothing is sent unless usbgetstate reports true; otherwise the method returns false
            // before any transfer.
            if (usbgetstate())
            {
                string name = "";
                // Index -1 is the bordered background and goes first, followed by indices 0 to 14
                // for the time members. The loop stops three short of pictimememberstart's length,
                // leaving the last three entries to the icon loop. Any index the switch does not
                // list ends the sync with an error, so the arrays can hold at most 18 entries.
                for (int i = -1; i < pictimememberstart.Count() - 3; i++)
                {
                    byte plcintob;
                    byte plcintoe;
                    int geiwei;
                    int imagebagone;
                    // For each item, plcintob is the number given to usbsettimeshow and plcintoe
                    // the one given to the image sender; they are two apart, and each item is four
                    // above the last. name labels messages, and imagebagone is passed to
                    // usbsendtupian. geiwei is the number of equally sized images the item holds,
                    // matching the counts given to datacount in the click handler.
                    switch (i)
                    {
                        case 0: { plcintob = 0x00; plcintoe = 0x02; name = "时钟十位"; geiwei = 3; imagebagone = 0; break; }
                        case 1: { plcintob = 0x04; plcintoe = 0x06; name = "时钟个位"; geiwei = 10; imagebagone = 0; break; }
                        case 2: { plcintob = 0x08; plcintoe = 0x0A; name = "冒号"; geiwei = 1; imagebagone = 17; break; }
                        case 3: { plcintob = 0x0C; plcintoe = 0x0E; name = "分钟十位"; geiwei = 6; imagebagone = 0; break; }
                        case 4: { plcintob = 0x10; plcintoe = 0x12; name = "分钟个位"; geiwei = 10; imagebagone = 0; break; }
                        case 5: { plcintob = 0x14; plcintoe = 0x16; name = "年千位"; geiwei = 10; imagebagone = 0; break; }
                        case 6: { plcintob = 0x18; plcintoe = 0x1A; name = "年百位"; geiwei = 10; imagebagone = 0; break; }
                        case 7: { plcintob = 0x1C; plcintoe = 0x1E; name = "年十位"; geiwei = 10; imagebagone = 0; break; }
                        case 8: { plcintob = 0x20; plcintoe = 0x22; name = "年个位"; geiwei = 10; imagebagone = 0; break; }
                        case 9: { plcintob = 0x24; plcintoe = 0x26; name = "月十位"; geiwei = 2; imagebagone = 0; break; }
                        case 10: { plcintob = 0x28; plcintoe = 0x2A; name = "月个位"; geiwei = 10; imagebagone = 0; break; }
                        case 11: { plcintob = 0x2C; plcintoe = 0x2E; name = "斜杠"; geiwei = 1; imagebagone = 18; break; }
                        case 12: { plcintob = 0x30; plcintoe = 0x32; name = "日十位"; geiwei = 4; imagebagone = 0; break; }
                        case 13: { plcintob = 0x34; plcintoe = 0x36; name = "日个位"; geiwei = 10; imagebagone = 0; break; }
                        case 14: { plcintob = 0x38; plcintoe = 0x3A; name = "星期"; geiwei = 7; imagebagone = 10; break; }
                        case -1: { plcintob = 0x3C; plcintoe = 0x3E; name = "背景"; geiwei = 1; imagebagone = 19; break; }
                        default:
                            string str;
                            switch (cureentlanguage)
                            {
                                case 1: str = "序号错误"; break;
                                case 2: str = "序號錯誤"; break;
                                case 0: str = "Serial number error"; break;
                                default: str = "Serial number error"; break;
                            }
                            selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "152)");
                            selfmessageboxone.ShowDialog();
                            selfmessageboxone.Dispose();
                            return false;
                    }
                    // Builds the 19-byte header for usbsettimeshow. Multi-byte values are high
                    // byte first, and byte 0 stays zero. Bytes 1-4 hold the screen position, 5-8
                    // the width and height, 9-12 the total data bytes (width * height * 2 *
                    // geiwei), 13-16 the bytes per image (width * height * 2), and 17-18
                    // TIMEIMAGEBAGLENGTH.
                    byte[] cmdthere1 = new byte[19];
                    if (i == -1)
                    {
                        cmdthere1[1] = (byte)((timecontrolLocation.X - wbegin) >> 8);
                        cmdthere1[2] = (byte)(timecontrolLocation.X - wbegin);
                        cmdthere1[3] = (byte)((timecontrolLocation.Y - hbegin) >> 8);
                        cmdthere1[4] = (byte)(timecontrolLocation.Y - hbegin);
                        cmdthere1[5] = (byte)((timecontrolsize.Width + wadd) >> 8);
                        cmdthere1[6] = (byte)(timecontrolsize.Width + wadd);
                        cmdthere1[7] = (byte)((timecontrolsize.Height + hadd) >> 8);
                        cmdthere1[8] = (byte)(timecontrolsize.Height + hadd);
                        cmdthere1[9] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2 * geiwei) >> 24);
                        cmdthere1[10] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2 * geiwei) >> 16);
                        cmdthere1[11] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2 * geiwei) >> 8);
                        cmdthere1[12] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2 * geiwei));
                        cmdthere1[13] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2) >> 24);
                        cmdthere1[14] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2) >> 16);
                        cmdthere1[15] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2) >> 8);
                        cmdthere1[16] = (byte)(((timecontrolsize.Width + wadd) * (timecontrolsize.Height + hadd) * 2));
                        cmdthere1[17] = (byte)(TIMEIMAGEBAGLENGTH >> 8);
                        cmdthere1[18] = (byte)(TIMEIMAGEBAGLENGTH);
                        // The single-pass loop acts as a retry: decrementing z before continue
                        // runs the same pass again after a conflicting item on the device has been
                        // disabled. neverask is declared per item, so the user is asked at most
                        // once per item, and later conflicts for that item are disabled without
                        // asking.
                        bool neverask = false;
                        for (int z = 0; z < 1; z++)
                        {
                            byte[] cmdthere3;
                            if (usbsettimeshow(name, plcintob, cmdthere1, out cmdthere3))
                            {
                                // The background is sent whole from bandback through an overload
                                // of usbsendtupian, with plcintoe as its target.
                                if (!usbsendtupian(bandback, name, plcintoe, alltimes, ref inittimes))
                                {
                                    bandback.Dispose();
                                    return false;
                                }
                            }
                            else
                            {
                                // A failed announcement whose first reply byte is 0x04 is handled
                                // as a conflict. A second byte of 0x83 aborts with a message. Any
                                // other second byte is passed to usbsetbuttonenable to disable
                                // that item once the user agrees, and then the announcement is
                                // retried. A refusal, a failed disable, or any other first byte
                                // reaches return false.
                                if (cmdthere3[0] == 0x04)
                                {
                                    if (cmdthere3[1] == 0x83)
                                    {
                                        string str;
                                        switch (cureentlanguage)
                                        {
                                            case 1: str = "LCD存在与当前按键冲突的时间控件，操作被中止。"; break;
                                            case 2: str = "LCD存在與當前按鍵衝突的時間控件，操作被中止"; break;
                                            case 0: str = "Time controls conflict with the current button, the operation was aborted!"; break;
                                            default: str = "Time controls conflict with the current button, the operation was aborted!"; break;
                                        }
                                        selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "153)");
                                        selfmessageboxone.ShowDialog();
                                        selfmessageboxone.Dispose();
                                    }
                                    else
                                    {
                                        if (!neverask)
                                        {
                                            selfmessagebox form3oa = new selfmessagebox(chongdiechongtuwenben(), selfmessagebox.mesbuttontype.YesNo);
                                            if (form3oa.ShowDialog() == DialogResult.Yes)
                                            {
                                                neverask = true;
                                                if (usbsetbuttonenable(cmdthere3[1], false))
                                                {
                                                    z--;
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (usbsetbuttonenable(cmdthere3[1], false))
                                            {
                                                z--;
                                                continue;
                                            }
                                        }
                                    }
                                }
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A time member is placed at the panel location plus its start offset from
                        // pictimememberstart and uses its own size from pictimemembersize, with no
                        // border.
                        cmdthere1[1] = (byte)((timecontrolLocation.X + pictimememberstart[i].X) >> 8);
                        cmdthere1[2] = (byte)(timecontrolLocation.X + pictimememberstart[i].X);
                        cmdthere1[3] = (byte)((timecontrolLocation.Y + pictimememberstart[i].Y) >> 8);
                        cmdthere1[4] = (byte)(timecontrolLocation.Y + pictimememberstart[i].Y);
                        cmdthere1[5] = (byte)(pictimemembersize[i].Width >> 8);
                        cmdthere1[6] = (byte)(pictimemembersize[i].Width);
                        cmdthere1[7] = (byte)(pictimemembersize[i].Height >> 8);
                        cmdthere1[8] = (byte)(pictimemembersize[i].Height);
                        cmdthere1[9] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2 * geiwei) >> 24);
                        cmdthere1[10] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2 * geiwei) >> 16);
                        cmdthere1[11] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2 * geiwei) >> 8);
                        cmdthere1[12] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2 * geiwei));
                        cmdthere1[13] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2) >> 24);
                        cmdthere1[14] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2) >> 16);
                        cmdthere1[15] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2) >> 8);
                        cmdthere1[16] = (byte)((pictimemembersize[i].Width * pictimemembersize[i].Height * 2));
                        cmdthere1[17] = (byte)(TIMEIMAGEBAGLENGTH >> 8);
                        cmdthere1[18] = (byte)(TIMEIMAGEBAGLENGTH);
                        bool neverask = false;
                        for (int z = 0; z < 1; z++)
                        {
                            byte[] cmdthere3;
                            if (usbsettimeshow(name, plcintob, cmdthere1, out cmdthere3))
                            {
                                // The image sender gets the panel area of bandback without
                                // margins, together with the panel's folder, the member index,
                                // geiwei and imagebagone. memberback is disposed before the result
                                // is checked, so it is released on both paths.
                                Bitmap memberback = GetPart(bandback, 0, 0, timecontrolsize.Width, timecontrolsize.Height, wbegin, hbegin);
                                bool membersent = usbsendtupian(geiwei, i, imagebagone, tempsavefloder + "\\" + new_struct_LCD_time_panel.name, memberback, name, plcintoe, alltimes, ref inittimes);
                                memberback.Dispose();
                                if (!membersent)
                                {
                                    bandback.Dispose();
                                    return false;
                                }
                            }
                            else
                            {
                                // Conflict handling matches the background case, with its own
                                // abort message code.
                                if (cmdthere3[0] == 0x04)
                                {
                                    if (cmdthere3[1] == 0x83)
                                    {
                                        string str;
                                        switch (cureentlanguage)
                                        {
                                            case 1: str = "LCD存在与当前按键冲突的时间控件，操作被中止。"; break;
                                            case 2: str = "LCD存在與當前按鍵衝突的時間控件，操作被中止"; break;
                                            case 0: str = "Time controls conflict with the current button, the operation was aborted!"; break;
                                            default: str = "Time controls conflict with the current button, the operation was aborted!"; break;
                                        }
                                        selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "158)");
                                        selfmessageboxone.ShowDialog();
                                        selfmessageboxone.Dispose();
                                    }
                                    else
                                    {
                                        if (!neverask)
                                        {
                                            selfmessagebox form3oa = new selfmessagebox(chongdiechongtuwenben(), selfmessagebox.mesbuttontype.YesNo);
                                            if (form3oa.ShowDialog() == DialogResult.Yes)
                                            {
                                                neverask = true;
                                                if (usbsetbuttonenable(cmdthere3[1], false))
                                                {
                                                    z--;
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (usbsetbuttonenable(cmdthere3[1], false))
                                            {
                                                z--;
                                                continue;
                                            }
                                        }
                                    }
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            else { return false; }
            // The icons at indices 15 to 17 are sent with a separate command sequence instead of
            // usbsettimeshow.
            for (int i = 15; i < pictimememberstart.Count(); i++)
            {
                // Each icon must be at most 50 pixels in each direction and at most 5000 bytes at
                // 2 bytes per pixel. For example, 50x50 gives exactly 5000 bytes and passes, while
                // 51x40 fails on width.
                if ((pictimemembersize[i].Width) > 50 || (pictimemembersize[i].Height) > 50 || (pictimemembersize[i].Height * pictimemembersize[i].Width * 2) > 5000)
                {
                    string str;
                    switch (cureentlanguage)
                    {
                        case 1: str = "闹钟、传感器、WIFI图标尺寸超出范围（长、宽皆不可超过50）。"; break;
                        case 2: str = "鬧鐘、傳感器、WIFI圖標尺寸超出範圍（長、寬皆不可超過50）。"; break;
                        case 0: str = "The length and width can be no more than 50（the alarm clock, sensors, WIFI icon）."; break;
                        default: str = "The length and width can be no more than 50（the alarm clock, sensors, WIFI icon）."; break;
                    }
                    selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "154)");
                    selfmessageboxone.ShowDialog();
                    selfmessageboxone.Dispose();
                    return false;
                }
                byte plcintob;
                string name;
                switch (i)
                {
                    // The edit numbers do not follow index order: index 16 uses 130 and index 17
                    // uses 129.
                    case 15: { plcintob = 128; name = "闹钟"; break; }
                    case 16: { plcintob = 130; name = "传感器"; break; }
                    case 17: { plcintob = 129; name = "WIFI"; break; }
                    default:
                        string str;
                        switch (cureentlanguage)
                        {
                            case 1: str = "配置文件错误。"; break;
                            case 2: str = "配置文件錯誤。"; break;
                            case 0: str = "There are errors in the configuration file."; break;
                            default: str = "There are errors in the configuration file."; break;
                        }
                        selfmessagebox selfmessageboxone = new selfmessagebox(str + errorstr + "155)");
                        selfmessageboxone.ShowDialog();
                        selfmessageboxone.Dispose();
                        return false;
                }
                // usbgetstate is checked again for each icon. The steps then run in order:
                // usbseteditnum, usbsetlocationandsize with the on-screen rectangle,
                // usbsetimagequantity, usbsetimagebagquantity, and finally the packets. Each step
                // runs only if the one before succeeded, and any failure disposes bandback and
                // ends the sync with false.
                if (usbgetstate())
                {
                    if (usbseteditnum(plcintob))
                    {
                        byte[] recv;
                        if (usbsetlocationandsize(new Point(timecontrolLocation.X + pictimememberstart[i].X, timecontrolLocation.Y + pictimememberstart[i].Y), pictimemembersize[i], 0, 0, out recv))
                        {
                            if (usbsetimagequantity(pictimemembersize[i], 0, 0))
                            {
                                if (usbsetimagebagquantity())
                                {
                                    Bitmap iconback = GetPart(bandback, 0, 0, timecontrolsize.Width, timecontrolsize.Height, wbegin, hbegin);
                                    // The icon file index is i + 5, so indices 15, 16 and 17 read
                                    // timememberpath entries 20, 21 and 22. The panel area without
                                    // margins is passed so each icon is laid over the matching
                                    // part of the background.
                                    bool iconsent = usbsendtupiansensor(i, i + 5, tempsavefloder + "\\" + new_struct_LCD_time_panel.name, iconback, name, alltimes, ref inittimes);
                                    iconback.Dispose();
                                    if (iconsent)
                                    { continue; }
                                    else
                                    {
                                        bandback.Dispose();
                                        return false;
                                    }

                                }
                                else
                                {
                                    bandback.Dispose();
                                    return false;
                                }
                            }
                            else
                            {
                                bandback.Dispose();
                                return false;
                            }
                        }
                        else
                        {
                            bandback.Dispose();
                            return false;
                        }
                    }
                    else
                    {
                        bandback.Dispose();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            // bandback is released here on success. Returning true makes the click handler show
            // the success message.
            bandback.Dispose();
            return true;
        }
    }
}
