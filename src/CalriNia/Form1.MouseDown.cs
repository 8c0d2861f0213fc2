/*
 * Implements the form's USB HID link and several of its editor mouse and layout handlers.
 * FindTheHid matches attached HIDs by the vendor and product IDs typed into the form, then opens a
 * read-write FileStream on the matching device. WriteCommand_ReturnResponse sends a command,
 * pacing writes by sendtimepan, and rebuilds the device's multi-report answer within
 * receivetimepan. It calls FindTheHid on demand and uses the shared handle and stream that
 * FindTheHid leaves behind. The UI handlers stack the library panels and track drags and Ctrl
 * rubber-band selections by XOR-drawing reversible frames in screen coordinates, keeping the last
 * frame drawn so it can be erased later.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using GenericHid;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Media;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Xml.XPath;
using System.CodeDom.Compiler;
using System.Resources;
using System.Data.OleDb;


namespace CalriNia
{
    public partial class Form1 : Form
    {
        #region 鼠标框选

        #endregion
        #region 函数

        /// <summary>
        /// Writes an output report to the device. 
        ///  Sends a command to the device and gets its response.
        ///  The class's myDeviceDetected variable must be True, indicating that the device was detected.
        ///  Sends the output report, then tries to get the input report.
        ///  Returns a byte array with the response, or a one-byte array if unsuccessful.
        /// </summary>
        public byte[] WriteCommand_ReturnResponse(byte[] output)
        {
                      
            // One stopwatch times the gap since the last write and then the wait for each reply,
            // so it is restarted after every send and after every report read.
            System.Diagnostics.Stopwatch sendtime = new System.Diagnostics.Stopwatch();
            sendtime.Start();
            // Commands longer than 64 bytes are split up: every full 64-byte block except the last
            // goes out through WriteDaliCommand, and the last block replaces output and is sent
            // below through the report stream.
            if (output.Count() > 64)
            {
                byte[] outputpan = new byte[64];
                
                // Example: 150 bytes gives Math.Ceiling(150/64) = 3 blocks; bytes 0-63 and 64-127
                // are sent here, and the last block holds the 22 bytes from 128 to 149.
                for (int i = 0; i < Math.Ceiling((double)output.Count() / 64); i++)
                {
                    // On the last block the buffer is reallocated to the exact remaining length,
                    // from 1 to 64 bytes, so no padding is carried into output.
                    if (i == Math.Ceiling((double)output.Count() / 64) - 1)
                    {
                        outputpan = new byte[(output.Count() - 64 * i)];
                        for (int j = 0; j < outputpan.Count(); j++)
                        {
                            outputpan[j] = output[i * 64 + j];
                        }
                        // Reassigning output also changes the loop bound, but this is the final
                        // pass, so the loop ends right after it.
                        output = outputpan;
                    }
                    else
                    {
                        for (int j = 0; j < 64; j++)
                        {
                            outputpan[j] = output[i * 64 + j];
                        }
                        
                        while (sendtime.ElapsedMilliseconds < sendtimepan) ;
                        // Each full block waits until sendtimepan ms have passed since the
                        // previous send; a failed write returns {0} before anything else is sent.
                        if(!WriteDaliCommand(outputpan))
                        {
                            return new byte[1] {0};
                        }
                        sendtime.Restart();
                    }
                }
            }

            string errmessage = null;     // 介绍写入问题。
            int bytesRead = 0;              // 检索到的字节数。
            int bytesWritten = 0;           // 写入的字节数。
            byte[] outputReportBuffer = null;
            bool written = false;
            try
            {
                written = false;
                // Detection is retried once here, so the first command can also open the device;
                // {0} means the device could not be found or written.
                if (!myDeviceDetected)
                {
                    myDeviceDetected = FindTheHid();
                }
                if (!myDeviceDetected)
                {
                    return new byte[1]{0};
                }
                if (!hidHandle.IsInvalid)
                {

                    // The first byte of the buffer must contain the report ID. For devices
                    // that don't use multiple report IDs, set the report ID to 0.

                    // Create a buffer for the report and copy the command into it.

                    outputReportBuffer = new byte[MyHid.Capabilities.OutputReportByteLength];
                    // Byte 0 of every output report is the report ID, so each report carries
                    // OutputReportByteLength - 1 command bytes. With a 65-byte report and 22
                    // command bytes, one report is sent with bytes 1 to 22 filled.
                    for (int i = 0; i < Math.Ceiling((float)output.Count() / (float)(outputReportBuffer.Count() - 1)); i++)
                    {
                        // The copy stops at the end of output or at the end of the report,
                        // whichever comes first, so the last report may be only partly filled.
                        for (int j = 1; (outputReportBuffer.Count() - 1) * i + j - 1 < output.Count() && j < outputReportBuffer.Count(); j++)
                        {
                            outputReportBuffer[j] = output[i * (outputReportBuffer.Count() - 1) + j - 1];
                        }
                        // The report ID is always 0, which suits devices that have only one report
                        // ID.
                        outputReportBuffer[0] = 0;
                        while (sendtime.ElapsedMilliseconds < sendtimepan) ;
                        // A stream that cannot be written returns {0} at once; reports already
                        // sent in this loop are not undone.
                        if (fileStreamDeviceData.CanWrite)
                        {

                            fileStreamDeviceData.Write(outputReportBuffer, 0, outputReportBuffer.Length);

                            #region 头疼

                            // The stopwatch is restarted after each write, so the next write and
                            // the first reply timeout are both measured from this send.
                            sendtime.Restart();
                            written = true;

                            #endregion
                        }
                        else
                        {
                            return new byte[1] {0};
                        }
                    }
                    #region    Read back the Input report from the device
                    written = false;
                    // Read failures from here on return {1}, which callers can tell apart from the
                    // {0} returned for detection or write failures.
                    if (MyHid.Capabilities.InputReportByteLength > 0)
                    {
                        // transferInProgress is set before reading starts and is not cleared
                        // anywhere in this method.
                        transferInProgress = true;
                        // Get the response

                        // the first byte is the report ID, and the report data starts at byte 1.
                        // The report ID doesn't matter here because these devices have only one report size.                          

                        if (fileStreamDeviceData.CanRead)
                        {
                            byte[] response = new byte[0];
                            // num starts at 1 and is replaced after the first report, once the
                            // length field tells how many reports the reply spans.
                            int num = 1;
                            for (int i = 0; i < num; i++)
                            {
                                // A fresh buffer is used for each report; readinputtimeout sets
                                // inputReportRead once it has filled it.
                                inputReportBuffer = new byte[MyHid.Capabilities.InputReportByteLength];
                                inputReportRead = false;
                                // The blocking read runs on its own thread, so this thread can
                                // give up when the time runs out; readinputtimeout is expected to
                                // fill inputReportBuffer and set inputReportRead.
                                Thread myThread =
                                        new Thread(new ThreadStart(readinputtimeout));
                                myThread.Start();
                                // Busy-waits until the reader flags a report or receivetimepan ms
                                // have passed since the last restart of the stopwatch.
                                do
                                {
                                    if (inputReportRead)
                                        break;
                                }
                                while (sendtime.ElapsedMilliseconds < receivetimepan);
                                sendtime.Stop();

                                // A report that shows up right at the deadline is still accepted.
                                // Only a timeout with no report read counts as a failure.
                                if (sendtime.ElapsedMilliseconds >= receivetimepan)
                                {
                                    if (!inputReportRead)
                                    {
                                        // On a timeout the reader thread is aborted and
                                        // communications are closed, so the next command must
                                        // detect the device again.
                                        myThread.Abort();
                                        CloseCommunications();
                                        return new byte[1] { 1 };
                                    }
                                }
                                if (i == 0)
                                {
                                    // The reply length is a big-endian 16-bit field in buffer
                                    // bytes 4 and 5, which are response bytes 3 and 4 after the
                                    // report ID. For example, 0x00 and 0x64 give 100 bytes.
                                    int len = inputReportBuffer[4] * 256 + inputReportBuffer[5]; //返回数据长度
                                    // Replies shorter than 8 bytes are rejected, so a successful
                                    // response is never one byte long and cannot be mistaken for
                                    // the {0} or {1} failure arrays.
                                    if (len < 8)
                                    {
                                        CloseCommunications();
                                        return new byte[1] { 1 };
                                    }
                                    // Example: len 100 with 65-byte input reports gives
                                    // Math.Ceiling(100/64) = 2 reports to read.
                                    num = (int)Math.Ceiling((double)(len * 1.0 / (inputReportBuffer.Count() - 1)));
                                    response = new byte[len];
                                }
                                // Payload starts at buffer byte 1, and report i fills the response
                                // from i * (InputReportByteLength - 1). The copy stops at len, so
                                // padding in the last report is dropped.
                                for (int j = 0; j < (inputReportBuffer.Count() - 1) && (i * (inputReportBuffer.Count() - 1) + j) < response.Count(); j++)
                                {
                                    response[i * (inputReportBuffer.Count() - 1) + j] = inputReportBuffer[j + 1];
                                }
                                if (i == num - 1)
                                {
                                    // The index picks the buffer byte that holds the response's
                                    // final byte. For len 100 and 65-byte reports this is
                                    // buffer[100 - 64] = buffer[36], that is response[99], and it
                                    // must equal ZIWEI or the reply is rejected.
                                    if ((inputReportBuffer[response.Count() - i * (inputReportBuffer.Count() - 1)]) != ZIWEI)
                                    {
                                        CloseCommunications();
                                        return new byte[1] { 1 };
                                    }
                                    else return response;
                                }
                                // Restarting the stopwatch gives each further report its own
                                // receivetimepan window.
                                sendtime.Restart();
                            }

                            return response;




                        }
                        else
                        {
                            CloseCommunications();
                            return new byte[1] { 1 };
                        }
                    }
                    else
                    {
                        return new byte[1] { 1 };
                    }
                    #endregion
                }
                else
                {
                    return new byte[1] {0};
                }


            }

            catch (Exception ex)
            {

                // Exceptions are not turned into failure arrays; they reach the caller.
                throw ex;
            }
        }





        /// <summary>
        /// Uses a series of API calls to locate a HID-class device by its Vendor ID and Product ID.
        /// </summary>
        /// <returns>
        /// True if the device is detected, False if not detected.
        /// </returns>
        public bool FindTheHid()
        {

            bool deviceFound = false;
            String[] devicePathName = new String[128];
            String functionName = "";
            Guid hidGuid = Guid.Empty;
            Int32 memberIndex = 0;
            Int32 myProductID = 0;
            Int32 myVendorID = 0;
            bool success = false;
            try
            {
                // State is reset and any open link is closed first, so a failed search leaves
                // myDeviceDetected false and no stale handle in use.
                myDeviceDetected = false;
                CloseCommunications();

                // ***
                // API function: HidD_GetHidGuid
                // Purpose: Retrieves the interface class GUID for the HID class.
                // Accepts: 'A Guid object to hold the GUID.
                // ***
                GetVendorAndProductIDsFromTextBoxes(ref myVendorID, ref myProductID);
                // The target IDs come from the form's text boxes, so the search follows whatever
                // the user has entered.
                Hid.HidD_GetHidGuid(ref hidGuid);
                functionName = "GetHidGuid";

                // Fill an array with the device path names of all attached HIDs.
                deviceFound = MyDeviceManagement.FindDeviceFromGuid(hidGuid, ref devicePathName);

                // If there is at least one HID, attempt to read the Vendor ID and Product ID
                // of each device until there is a match or all devices have been examined.
               memberIndex=0;
                    // The loop walks all 128 path slots until a match is found. When
                    // FindDeviceFromGuid reports no devices, it still runs through every index but
                    // opens nothing.
                    do 
                    {
                        if (deviceFound)
                        {
                            // ***
                            // API function: 
                            // CreateFile
                            //
                            // Purpose: 
                            // Retrieves a handle to a device.
                            //
                            // Accepts:
                            // A device path name returned by SetupDiGetDeviceInterfaceDetail
                            // The type of access requested (read/write).
                            // FILE_SHARE attributes to allow other processes to access the device while this handle is open.
                            // A Security structure or IntPtr.Zero. 
                            // A creation disposition value. Use OPEN_EXISTING for devices.
                            // Flags and attributes for files. Not used for devices.
                            // Handle to a template file. Not used.
                            //
                            // Returns: a handle without read or write access. 
                            // This enables obtaining information about all HIDs, even system 
                            // keyboards and mice. 
                            // Separate handles are used for reading and writing.
                            // ***
                            hidHandle = FileIO.CreateFile

                            (devicePathName[memberIndex],
                            0,
                            (int)(FileShare.Read | FileShare.Write),
                            IntPtr.Zero,
                            (int)FileMode.Open,
                            0,
                            0
                            );

                            functionName = "CreateFile";

                            // If the handle is valid, 
                            // try getting the device's Vendor ID and Product ID.

                            if (!(hidHandle.IsInvalid))
                            {
                                // The returnedAttributes structure must be initialized  with the structure's size.
                                MyHid.DeviceAttributes.Size = Marshal.SizeOf(MyHid.DeviceAttributes);

                                // ***
                                // API function:
                                // HidD_GetAttributes
                                //
                                // Purpose:
                                // Retrieves a HIDD_ATTRIBUTES structure containing the Vendor ID, 
                                // Product ID, and Product Version Number for a device.
                                //
                                // Accepts:
                                // A handle returned by CreateFile.
                                // A pointer to receive a HIDD_ATTRIBUTES structure.
                                //
                                // Returns:
                                // True on success, False on failure.
                                //  **
                                success = Hid.HidD_GetAttributes(hidHandle, ref MyHid.DeviceAttributes);
                                // A device that cannot report its attributes is handled like a
                                // non-match: its handle is closed and the search goes on.
                                if (success)
                                {
                                    // Find out if the device matches the one we're looking for.
                                    if ((MyHid.DeviceAttributes.VendorID == myVendorID)
                                        && (MyHid.DeviceAttributes.ProductID == myProductID))
                                    {
                                        toolStripStatusLabel_连接状态.Text = devicestate.detected;
                                        label_连接状态.Text = devicestate.detected;
                                        myDeviceDetected = true;
                                        // On a match the handle stays open and the loop condition
                                        // stops the search, so hidHandle and myDevicePathName
                                        // refer to this device.
                                        myDevicePathName = devicePathName[memberIndex];
                                    }
                                    else
                                    {
                                        // It's not a match, so close the handle.
                                        myDeviceDetected = false;
                                        // Closing handles that do not match leaves open only the
                                        // handle of the device that was found.
                                        hidHandle.Close();
                                    }
                                }
                                else
                                {
                                    // There was a problem in retrieving the information.
                                    System.Diagnostics.Debug.WriteLine("Error in filling HIDD_ATTRIBUTES structure.");
                                    myDeviceDetected = false;
                                    hidHandle.Close();
                                }
                            }
                        }
                        // Keep looking until we find the device or there are no devices left to examine.
                        memberIndex = memberIndex + 1;

                    }
                    while (!((myDeviceDetected || (memberIndex == devicePathName.Length))));
               
                
                // Notifications are registered against FrmMy's window handle, and the capabilities
                // are read on the query-only handle opened in the loop.
                if (myDeviceDetected)
                {
                    //register the device
                    success = MyDeviceManagement.RegisterForDeviceNotifications(myDevicePathName, FrmMy.Handle, hidGuid, ref deviceNotificationHandle);

                    //**********
                    // Get the device's capabilities.
                    MyHid.Capabilities = MyHid.GetDeviceCapabilities(hidHandle);
                    //********** Usage *************
                    if (success)
                    {
                        // The read-write handle, the stream and the queue flush below are set up
                        // only when notification registration succeeded.
                        hidUsage = MyHid.GetHidUsage(MyHid.Capabilities);
                        //  Open a read-only handle to the device to retrieve its Input report buffer length.

                        GetInputReportBufferSize();
                        // The query-only handle is closed before it is replaced by a handle with
                        // read and write access to the same path.
                        hidHandle.Close();

                        // Open a read-write handle to the device.
                        // Before enabling the buttons that access the device, check that
                        // the HID isn't a system mouse or keyboard, which Windows 
                        // controls exclusively. Get input reports derectly from the HID instead of
                        // using the available mouse or keyboard events.
                        hidHandle = FileIO.CreateFile(myDevicePathName, 0xC0000000, (int)(FileShare.Read | FileShare.Write), IntPtr.Zero, (int)FileMode.Open, 0, 0); // GENERIC_READ | GENERIC_WRITE
                        // An invalid read-write handle is taken to mean that Windows holds the
                        // device exclusively, as it does for system keyboards and mice; no stream
                        // is created then.
                        if (hidHandle.IsInvalid)
                        {
                            // exclusiveAccess records this case for other code; the method still
                            // returns true because the device was found.
                            exclusiveAccess = true;
                        }
                        else
                        {
                            // Get a stream for writing Output reports to the device.
                            // Assumes the device has an interrupt out endpoint.
                            if (MyHid.Capabilities.InputReportByteLength > 0)
                            {
                                byte[] inputReportBuffer = null;
                                inputReportBuffer = new byte[MyHid.Capabilities.InputReportByteLength];
                                // The synchronous read-write stream, buffered to the input report
                                // length, is the fileStreamDeviceData that
                                // WriteCommand_ReturnResponse writes to and reads from.
                                fileStreamDeviceData = new FileStream(hidHandle,FileAccess.ReadWrite, inputReportBuffer.Length, false);
                            }

                            if (MyHid.Capabilities.OutputReportByteLength > 0)
                            {
                                byte[] outputReportBuffer = null;
                                outputReportBuffer = new byte[MyHid.Capabilities.OutputReportByteLength];
                            }
                            // Flush any waiting reports in the input buffer.   
                            MyHid.FlushQueue(hidHandle);
                        }
                    }
                }
                else
                {
                    toolStripStatusLabel_连接状态.Text = devicestate.notfound;
                    label_连接状态.Text = devicestate.notfound;
                }
                // The result is also stored in myDeviceDetected, which WriteCommand_ReturnResponse
                // checks before each command.
                return myDeviceDetected;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        #endregion

        #region lcd编辑器事件&设置框



        /// <summary>
        /// On resize, only the panel currently open is laid out again; when neither button panel is
        /// visible, the time panel is the one opened.
        /// </summary>
        private void panel_控件_SizeChanged(object sender, EventArgs e)
        {
            if (panel_按键.Visible)
            {
                按键事件();
            }
            else if (panel_按键2.Visible)
            {
                按键事件2();
            }
            else
            {
                时间事件();
            }

        }


        private void 按键事件()
        {
            zhankaimokuai(panel_按键);
        }

        private void 按键事件2()
        {
            zhankaimokuai(panel_按键2);
        }

        private void 时间事件()
        {
            zhankaimokuai(panel_时间);
        }

        private void button_按键_Click(object sender, EventArgs e)
        {
            按键事件();
        }

        private void button_按键2_Click(object sender, EventArgs e)
        {
            按键事件2();
        }

        private void button_时间_Click(object sender, EventArgs e)
        {
            时间事件();
        }

        /// <summary>
        /// Stacks the three title buttons in panel_控件 and opens the chosen library panel under
        /// its own title button, filling the room the buttons leave; the other two are hidden.
        /// </summary>
        private void zhankaimokuai(Control open)
        {
            // The two arrays are paired by index: each title button sits directly above its own
            // library panel.
            Control[] titles = { button_按键, button_按键2, button_时间 };
            Control[] panels = { panel_按键, panel_按键2, panel_时间 };
            int width = panel_控件.ClientSize.Width;
            // room is the height left after all three title buttons, and it goes to the one open
            // panel.
            int room = panel_控件.ClientSize.Height - titles.Sum(t => t.Height);
            int y = 0;
            for (int i = 0; i < titles.Count(); i++)
            {
                titles[i].SetBounds(0, y, width, titles[i].Height);
                y += titles[i].Height;
                // Only the panel passed in stays visible; the other two are hidden, and the titles
                // after it move up to close their gap.
                panels[i].Visible = panels[i] == open;
                if (panels[i].Visible)
                {
                    // Example: a client height of 400 with 30-pixel titles gives room 310. If the
                    // second panel is open, the titles sit at y 0, 30 and 370 and the panel at y
                    // 60. Math.Max keeps a negative room at zero height.
                    panels[i].SetBounds(0, y, width, Math.Max(room, 0));
                    y += Math.Max(room, 0);
                }
            }
        }

        /// <summary>
        /// Only the left button starts a drag; the handler picks the item list and the frame size
        /// from which library panel holds the picture.
        /// </summary>
        private void PIC_MyMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if ((((Control)sender).Parent.Name == panel_按键.Name) ||(((Control)sender).Parent.Name == panel_按键2.Name))
            {

                for (int i = 0; i < list_pic_button.Count; i++)
                {
                    if (((Control)sender).Name == ((struct_pic_button)list_pic_button[i]).name)
                    {
                        // The list holds structs, so select is set on a copy, and the copy is
                        // written back at the same index with RemoveAt and Insert.
                        struct_pic_button temp_sporb = (struct_pic_button)list_pic_button[i];
                        temp_sporb.select = true;
                        list_pic_button.RemoveAt(i);
                        list_pic_button.Insert(i, temp_sporb);
                        // If no list entry has the sender's name, downRectangle keeps its earlier
                        // size and only the offset below is applied.
                        downRectangle = new Rectangle(0, 0, lcdbuttonsize.Width, lcdbuttonsize.Height);
                        break;
                    }
                }

            }
            else
            {
                for (int i = 0; i < list_pic_time.Count; i++)
                {
                    if (((Control)sender).Name == ((struct_pic_time)list_pic_time[i]).name)
                    {
                        struct_pic_time temp_sporb = (struct_pic_time)list_pic_time[i];
                        temp_sporb.select = true;
                        list_pic_time.RemoveAt(i);
                        list_pic_time.Insert(i, temp_sporb);
                        downRectangle = new Rectangle(0, 0, lcdtimesize.Width, lcdtimesize.Height);
                        break;
                    }
                }
            }
            // presslocation is relative to the pressed control, not to the screen.
            presslocation = e.Location;
            // Offsetting by the control's screen origin places the frame over the picture in
            // screen coordinates, which DrawReversibleFrame requires.
            downRectangle.Offset(((Control)sender).PointToScreen(new Point(0, 0)));
            // Reversible frames are XOR-drawn, so drawing the same rectangle again erases it;
            // lastRectangle keeps what is on screen for that erase.
            ControlPaint.DrawReversibleFrame(downRectangle, Color.White, FrameStyle.Dashed);
            lastRectangle = downRectangle;
        }
        private void cache_MyMouseDown(object sender, MouseEventArgs e)
        {

            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            // A press without Ctrl clears the cache selection: it removes each selected item's
            // "cb" marker child, empties cacheselectlist and leaves select mode.
            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                if (cacheselectlist.Count > 0)
                {
                    for (int i = 0; i < cacheselectlist.Count; i++)
                    {
                        // Names of items that are no longer in the flow panel are skipped rather
                        // than looked up.
                        if (flowLayoutPanel_cache.Controls.ContainsKey((string)cacheselectlist[i]))
                        {
                            if (flowLayoutPanel_cache.Controls[(string)cacheselectlist[i]].Controls.ContainsKey("cb"))
                            {
                                flowLayoutPanel_cache.Controls[(string)cacheselectlist[i]].Controls.RemoveByKey("cb");
                            }
                        }
                    }
                }
                cacheselectlist.Clear();
                cacheselectenable = false;
            }
            else
            {
                // With Ctrl held the press starts a rubber band at the screen point, beginning as
                // a 1x1 frame, and no drag frame is drawn.
                selectlocation = ((Control)sender).PointToScreen(e.Location);
                selectRectangle = new Rectangle(selectlocation.X, selectlocation.Y, 1, 1);
                ControlPaint.DrawReversibleFrame(selectRectangle, Color.Transparent, FrameStyle.Dashed);
                cacheselectenable = true;
            }

            if (!cacheselectenable)
            {
                // A drag frame is drawn only for items placed directly in flowLayoutPanel_cache.
                if (((Control)sender).Parent.Name == flowLayoutPanel_cache.Name)
                {
                    struct_LCD_button readlcdbutton = contorl.readcachebutton(((Control)sender).Name);
                    cachedownRectangle = new Rectangle(0, 0, readlcdbutton.size.Width, readlcdbutton.size.Height);
                    cachepresslocation = e.Location;

                    Point pd;
                    Size sd;
                    // The stored button size is scaled down to fit the thumbnail, keeping its
                    // aspect ratio. A 200x100 button in a 100x80 control gives 100x50. A 50x200
                    // button gives 20x80.
                    if (readlcdbutton.size.Width >= ((Control)sender).Width)
                    {
                        sd = new Size(((Control)sender).Width, readlcdbutton.size.Height * ((Control)sender).Width / readlcdbutton.size.Width);
                        if (sd.Height > ((Control)sender).Height)
                        {
                            sd.Height = ((Control)sender).Height;
                            sd.Width = readlcdbutton.size.Width * sd.Height / readlcdbutton.size.Height;
                        }
                    }
                    else
                    {
                        if (readlcdbutton.size.Height >= ((Control)sender).Height)
                        {
                            sd = new Size(readlcdbutton.size.Width * ((Control)sender).Height / readlcdbutton.size.Height, ((Control)sender).Height);
                        }
                        else
                        {
                            // A button smaller than the control in both directions is shown at its
                            // own size.
                            sd = readlcdbutton.size;
                        }
                    }
                    // pd centers the scaled image in the control, for example (0,15) for 100x50 in
                    // 100x80.
                    pd = new Point((((Control)sender).Width - sd.Width) / 2, (((Control)sender).Height - sd.Height) / 2);
                    // The frame keeps the button's full size and only its top-left corner is moved
                    // to the centered image, so the frame can be larger than the thumbnail.
                    cachedownRectangle.Offset(((Control)sender).PointToScreen(pd));
                    ControlPaint.DrawReversibleFrame(cachedownRectangle, Color.Transparent, FrameStyle.Dashed);
                    cachelastRectangle = cachedownRectangle;
                }
            }
        }
        private void lcd_MyMouseDown(object sender, MouseEventArgs e)
        {

            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            // Ctrl switches the LCD surface to rubber-band selection and clears select_panel_name;
            // without Ctrl, move and resize mode is used.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                changesizeenable = false;
                select_panel_name = "";
            }
            else
            {
                changesizeenable = true;
                // Every panel listed in list_beijingse that still exists on panel_LCD loses its
                // border and its "cb" marker, and the list is emptied afterwards.
                for (int i = 0; i < list_beijingse.Count; i++)
                {
                    string temp_str = (string)list_beijingse[i];
                    if (!string.IsNullOrWhiteSpace(temp_str))
                    {
                        // The size and location handlers are detached while the border and marker
                        // are cleared and attached again afterwards, so this cleanup runs with
                        // those handlers off.
                        if(panel_LCD.Controls.Find(temp_str,false).Count()>0)
                        {
                            ((Panel)(object)panel_LCD.Controls[temp_str]).SizeChanged -= LCD_panel_SizeChanged;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).SizeChanged -= lcdbuttonsizechange;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).LocationChanged -= lcdbuttonsizechange;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).LocationChanged -= LCD_panel_LocationChanged;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).LocationChanged -= lcdbuttonsizechange2; 
                            ((Panel)(object)panel_LCD.Controls[temp_str]).BorderStyle = BorderStyle.None;
                            if (((Panel)(object)panel_LCD.Controls[temp_str]).Controls.Find("cb",false).Count() > 0)
                            {
                                ((Panel)(object)panel_LCD.Controls[temp_str]).Controls.RemoveByKey("cb");
                            }
                            ((Panel)(object)panel_LCD.Controls[temp_str]).SizeChanged += LCD_panel_SizeChanged;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).SizeChanged += lcdbuttonsizechange;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).LocationChanged += lcdbuttonsizechange;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).LocationChanged += LCD_panel_LocationChanged;
                            ((Panel)(object)panel_LCD.Controls[temp_str]).LocationChanged += lcdbuttonsizechange2; 
                        }
                    }

                }
                list_beijingse.Clear();
            }
            if (!changesizeenable)
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
                selectlocation = ((Control)sender).PointToScreen(e.Location);
                selectRectangle = new Rectangle(selectlocation.X, selectlocation.Y, 1, 1);
                ControlPaint.DrawReversibleFrame(selectRectangle, Color.Transparent, FrameStyle.Dashed);
            }
            else
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
                string temp_pub = ((Control)sender).Name;
                // Removing the prefixes leaves the name's remainder, and removing that remainder
                // from the name leaves only its prefix. A name of lcdbuttonname followed by 3
                // passes. A name made with lcdtimename does not.
                if (temp_pub.Replace(temp_pub.Replace(lcdbuttonname, "").Replace(lcdtimename, ""), "") == lcdbuttonname)
                {
                    // A drag starts only when the control shows the SizeAll cursor; other cursors
                    // are left to the resize handlers.
                    if (((Control)sender).Cursor == Cursors.SizeAll)
                    {
                        struct_LCD_button temp_sporb = contorl.readlcdbutton(temp_pub);
                        temp_sporb.select = true;
                        contorl.writelcdbutton(temp_sporb);
                        cachedownRectangle = new Rectangle(0, 0, temp_sporb.size.Width, temp_sporb.size.Height);
                        // Unlike the cache handler, the press point is stored in screen
                        // coordinates, and lcd_MyMouseMove subtracts it from a screen point.
                        cachepresslocation = ((Control)sender).PointToScreen(e.Location);
                        cachedownRectangle.Offset(((Control)sender).PointToScreen(new Point(0, 0)));
                        ControlPaint.DrawReversibleFrame(cachedownRectangle, Color.Transparent, FrameStyle.Dashed);
                        cachelastRectangle = cachedownRectangle;
                    }
                }
            }


        }

        private void lcd_MyMouseMove(object sender, MouseEventArgs e)
        {
            Rectangle temp_Recv;
            if (!changesizeenable)
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
                // Redrawing the previous rectangle erases it before the new one is drawn.
                ControlPaint.DrawReversibleFrame(selectRectangle, Color.Transparent, FrameStyle.Dashed);
                Point temp_pub = ((Control)sender).PointToScreen(e.Location);
                // The four branches order the corners so width and height are never negative.
                // Anchor (100,100) and cursor (60,130) give Rectangle(60,100,40,30).
                if (temp_pub.X > selectlocation.X)
                {
                    if (temp_pub.Y > selectlocation.Y)
                    {
                        temp_Recv = new Rectangle(selectlocation.X, selectlocation.Y, temp_pub.X - selectlocation.X, temp_pub.Y - selectlocation.Y);
                    }
                    else
                    {
                        temp_Recv = new Rectangle(selectlocation.X, temp_pub.Y, temp_pub.X - selectlocation.X, selectlocation.Y - temp_pub.Y);
                    }
                }
                else
                {
                    if (temp_pub.Y > selectlocation.Y)
                    {
                        temp_Recv = new Rectangle(temp_pub.X, selectlocation.Y, selectlocation.X - temp_pub.X, temp_pub.Y - selectlocation.Y);
                    }
                    else
                    {
                        temp_Recv = new Rectangle(temp_pub.X, temp_pub.Y, selectlocation.X - temp_pub.X, selectlocation.Y - temp_pub.Y);
                    }
                }
                ControlPaint.DrawReversibleFrame(temp_Recv, Color.Transparent, FrameStyle.Dashed);
                selectRectangle = temp_Recv;
            }
            else
            {
                // In move mode only SizeAll controls named as LCD buttons draw a frame, and a move
                // without the left button draws nothing.
                if (((Control)sender).Cursor == Cursors.SizeAll)
                {
                    if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
                    string temp_pub = ((Control)sender).Name;
                    if (temp_pub.Replace(temp_pub.Replace(lcdbuttonname, "").Replace(lcdtimename, ""), "") == lcdbuttonname)
                    {
                        // The earlier drag frame is erased before the moved frame is drawn.
                        ControlPaint.DrawReversibleFrame(cachelastRectangle, Color.Transparent, FrameStyle.Dashed);
                        Rectangle temp_pub2 = cachedownRectangle;
                        Point temp_pub3 = ((Control)sender).PointToScreen(e.Location);
                        // The frame moves by the cursor's screen travel since the press, so its
                        // offset from the cursor stays the same throughout the drag.
                        temp_pub2.Offset(temp_pub3.X - cachepresslocation.X, temp_pub3.Y - cachepresslocation.Y);
                        ControlPaint.DrawReversibleFrame(temp_pub2, Color.Transparent, FrameStyle.Dashed);
                        cachelastRectangle = temp_pub2;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 检测控件是否和选中区域重合
        /// </summary>
        private bool isselectpanel(Point loc, Size size, Point select_zhongxin, Size select_size)
        {
            // The control's center is found with (size - 1) / 2, so a 10-pixel width puts the
            // center 4 pixels in from loc.
            Point temp_pub = new Point(loc.X + (size.Width - 1) / 2, loc.Y + (size.Height - 1) / 2);
            // Overlap holds when the centers are closer on both axes than half the summed sizes,
            // using integer division. A 10x10 control at (0,0) has center (4,4). Against an 8x8
            // selection centered at (12,4), the X distance 8 is less than 9, so it overlaps.
            // Centered at (13,4), 9 is not less than 9, so it does not.
            if ((Math.Abs(temp_pub.X - select_zhongxin.X) < (size.Width + select_size.Width) / 2) && (Math.Abs(temp_pub.Y - select_zhongxin.Y) < (size.Height + select_size.Height) / 2))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
