/*
 * Runs the startup and device-communication side of an LCD layout editor. On load it compares a
 * timestamp in datafilepath with the executable's creation time to decide whether to reseed the
 * data folder from an initialdirectory folder next to the executable. It then restores the
 * language, time image names, picture buttons, clock templates and the LCD preview panel from the
 * settings that contorl reads and writes. Picture buttons and clock templates are stored under
 * numbered names (picbuttonname or pictimename plus 1..count), and the deletemore* methods remove
 * files that no stored entry references, so the moren* methods must run first. Send builds a
 * framed, checksummed command, passes it to WriteCommand_ReturnResponse, checks the reply and
 * retries recursively, asking the user once the retry count runs out. The HID methods create
 * MyHid, write output reports and close the handles.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using GenericHid;
using Microsoft.VisualBasic.Devices;
using LCDpingbianji;
using System.Globalization;

namespace CalriNia
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            list_pic_button = new ArrayList();
            list_pic_time = new ArrayList();
            // Read after InitializeComponent so the prefix holds the title set in the designer.
            form1text = this.Text + " - ";
        }

        #region 初始化
        /// <summary>
        /// Rebuilds morenbuttonlist from the images in datapath+initialbutton. Each image is copied
        /// into the anjian folder and registered as a new button, unless a copy is already there
        /// and a stored button points at it; in that case the existing button's name is listed
        /// instead. Afterwards it makes sure at least one stored button has button2 set.
        /// </summary>
        private void morenpicbutton()
        {
            morenbuttonlist.Clear();
            // Stays empty when the initialbutton folder is missing, so the registration loop below
            // adds nothing.
            string[] arr = new string[0];
            if (Directory.Exists(datapath + initialbutton))
            {
                // Image path of every stored button, at index number minus 1, for matching copies
                // that already exist.
                string[] buttonpath;
                int count = contorl.countpicbutton();
                buttonpath = new string[count];
                for (int i = 1; i <= count; i++)
                {
                    struct_pic_button picbutton;
                    picbutton = contorl.readpicbutton(picbuttonname + i.ToString());
                    buttonpath[i - 1] = picbutton.image_path;
                }

                if (!Directory.Exists(datapath + "\\anjian"))
                {
                    Directory.CreateDirectory(datapath + "\\anjian");
                }

                string[] path = Directory.GetFiles(datapath + initialbutton);
                // Sorting fixes the order of the new buttons, so they are numbered in file-name
                // order.
                Array.Sort(path);
                int num = 0;
                for (int i = 0; i < path.Count(); i++)
                {
                    if (IsImage(path[i]))
                    {
                        // num counts the images that will become new buttons; it is decremented
                        // again when an existing copy turns out to be already registered.
                        num++;
                        if (!File.Exists(datapath + "\\anjian\\" + Path.GetFileName(path[i])))
                        {
                            File.Copy(path[i], datapath + "\\anjian\\" + Path.GetFileName(path[i]));
                        }
                        else
                        {
                            // Example: images a, b and c, where b already exists in anjian and
                            // stored button 2 points at it. num ends at 2, b's entry is blanked,
                            // and the list receives the name ending in 2. An existing copy that no
                            // button references stays counted and is reused without copying.
                            for (int j = 0; j < buttonpath.Count(); j++)
                            {
                                if (buttonpath[j] == datapath + "\\anjian\\" + Path.GetFileName(path[i]))
                                {
                                    num--;
                                    path[i] = "";
                                    morenbuttonlist.Add(picbuttonname + (j + 1).ToString());
                                    break;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Blanked entries are skipped when arr is compacted below.
                        path[i] = "";
                    }
                }

                arr = new string[num];
                // Compacts the remaining entries into arr, pointing at the copies in anjian rather
                // than at the source folder.
                for (int i = 0, j = 0; i < path.Count() && j < num; i++)
                {
                    if (path[i] != "")
                    {
                        arr[j] = datapath + "\\anjian\\" + Path.GetFileName(path[i]);
                        j++;
                    }
                }
            }

            // New buttons take the names ending in 1 to arr's length, whatever is already stored
            // under those names.
            for (int i = 1; i <= arr.Count(); i++)
            {
                struct_pic_button picbutton;
                picbutton = new struct_pic_button();
                picbutton.name = picbuttonname + i.ToString();
                picbutton.size = picbottonsize;
                picbutton.image_path = arr[i - 1];
                picbutton.xishu = 0.7f;
                picbutton.button2 = false;
                picbutton.select = false;
                // Re-read on every pass, so each displaced entry is renamed to one past the
                // current last number.
                int count = contorl.countpicbutton();
                if (count > 0)
                {
                    struct_pic_button picbutton1 = contorl.readpicbutton(picbutton.name);
                    // An empty name from readpicbutton is taken to mean that no button is stored
                    // under that name yet.
                    if (picbutton1.name == "")
                    {
                        morenbuttonlist.Add(picbutton.name);
                        contorl.writepicbutton(picbutton);
                    }
                    else
                    {
                        // Example: count 3 and the name ending in 1 is taken, so the old button is
                        // written again under the name ending in 4 and the new one takes the name
                        // ending in 1.
                        picbutton1.name = picbuttonname + (count + 1).ToString();
                        morenbuttonlist.Add(picbutton.name);
                        contorl.writepicbutton(picbutton);
                        contorl.writepicbutton(picbutton1);
                    }
                }
                else
                {
                    morenbuttonlist.Add(picbutton.name);
                    contorl.writepicbutton(picbutton);
                }
            }

            // Counts stored buttons with button2 set; when there are none, a transparent
            // placeholder button is added at the end.
            int allnum = contorl.countpicbutton();
            byte button2count = 0;
            for (int i = 1; i <= allnum; i++)
            {
                struct_pic_button picbutton = contorl.readpicbutton(picbuttonname + i.ToString());
                if (picbutton.button2)
                    button2count++;
            }

            if (1 > button2count)
            {
                struct_pic_button buttondefalut = new struct_pic_button();
                buttondefalut.name = picbuttonname + (allnum + 1).ToString();
                buttondefalut.size = picbottonsize;
                Bitmap bmpdef = new Bitmap(buttondefalut.size.Width, buttondefalut.size.Height);
                Graphics g = Graphics.FromImage(bmpdef);
                // Alpha 0, so the placeholder image is fully transparent.
                g.Clear(Color.FromArgb(0, 255, 255, 255));
                g.Dispose();
                string tempname = "anjiang2.png";
                // Appends "temp" until the name is unused, for example anjiang2.png, then
                // anjiang2.pngtemp. The file is PNG-encoded whatever its name.
                while (true)
                {
                    if (File.Exists(datapath + "\\anjian\\" + tempname))
                    {
                        tempname = tempname + "temp";
                    }
                    else
                    {
                        break;
                    }
                }
                // Only the save call uses forward slashes. The stored image_path keeps
                // backslashes, which is the form deletemorepicbuttonimage compares against.
                bmpdef.Save((datapath + "\\anjian\\" + tempname).Replace('\\', '/'), System.Drawing.Imaging.ImageFormat.Png);
                bmpdef.Dispose();
                buttondefalut.image_path = datapath + "\\anjian\\" + tempname;
                buttondefalut.xishu = 0.7f;
                buttondefalut.button2 = true;
                buttondefalut.select = false;
                morenbuttonlist.Add(buttondefalut.name);
                contorl.writepicbutton(buttondefalut);
            }
        }

        /// <summary>
        /// This rebuilds morentimelist, the names of the default clock templates. Each template
        /// folder under timelist that no clock template uses yet is copied into the time folder
        /// and registered under the next free number, as select_time does for a chosen one.
        /// </summary>
        private void morenshijian()
        {
            morentimelist.Clear();
            if (!Directory.Exists(datapath + "\\timelist"))
            {
                // Without a timelist folder, morentimelist stays empty.
                return;
            }
            string[] templates = Directory.GetDirectories(datapath + "\\timelist");
            Array.Sort(templates);
            for (int i = 0; i < templates.Count(); i++)
            {
                // Copies go under select_time.timepath with the template's folder name. This exact
                // string is what gets stored and matched, so a template already copied is not
                // registered twice.
                string folder = select_time.timepath + "\\" + Path.GetFileName(templates[i]);
                int count = contorl.countpictime();
                string name = "";
                for (int j = 1; j <= count; j++)
                {
                    if (contorl.readpictime(pictimename + j.ToString()).folder_path == folder)
                    {
                        name = pictimename + j.ToString();
                        break;
                    }
                }
                if (name == "")
                {
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    string[] files = Directory.GetFiles(templates[i]);
                    for (int j = 0; j < files.Count(); j++)
                    {
                        // Overwrites existing files, so a partly copied folder from an earlier run
                        // is completed.
                        File.Copy(files[j], folder + "\\" + Path.GetFileName(files[j]), true);
                    }
                    struct_pic_time pictime = new struct_pic_time();
                    // count is re-read for each template, so every new template goes after the
                    // last stored one.
                    pictime.name = pictimename + (count + 1).ToString();
                    pictime.size = pictimesize;
                    pictime.folder_path = folder;
                    pictime.image_path = pictimegroup(pictimesize, folder, true, true);
                    pictime.select = false;
                    // A template for which pictimegroup yields no image is neither stored nor
                    // listed. Its copied folder is then unregistered, so
                    // deletemorepictimedirectory removes it later in Form1_Load.
                    if (string.IsNullOrWhiteSpace(pictime.image_path))
                    {
                        continue;
                    }
                    contorl.writepictime(pictime);
                    name = pictime.name;
                }
                morentimelist.Add(name);
            }
        }

        /// <summary>
        /// Reseeds the data folder from initialdirectory beside the executable and records a
        /// timestamp in datafilepath. When initialdirectory is missing it does nothing at all, and
        /// no timestamp is written.
        /// </summary>
        private void initdata()
        {
            if (Directory.Exists(Application.StartupPath + "\\initialdirectory"))
            {
                if (!Directory.Exists(datapath))
                {
                    Directory.CreateDirectory(datapath);
                }
                // File.Copy without overwrite throws when the target exists, so each target is
                // deleted first. The same config file is copied under two names.
                if (File.Exists(datapath + "\\" + contorl.configurename))
                {
                    File.Delete(datapath + "\\" + contorl.configurename);
                }
                File.Copy(Application.StartupPath + "\\LCDpingbianji.exe.config", datapath + "\\" + contorl.configurename);

                if (File.Exists(datapath + "\\" + contorl.configurename + ".config"))
                {
                    File.Delete(datapath + "\\" + contorl.configurename + ".config");
                }
                File.Copy(Application.StartupPath + "\\LCDpingbianji.exe.config", datapath + "\\" + contorl.configurename + ".config");

                // Every file under initialdirectory, recursively. Each goes to the same relative
                // place under datapath.
                string[] dirarr = Directory.GetFiles(Application.StartupPath + "\\initialdirectory", "*.*", SearchOption.AllDirectories);
                for (int i = 0; i < dirarr.Count(); i++)
                {
                    // Takes the path relative to initialdirectory by cutting its prefix:
                    // StartupPath\initialdirectory\anjian\a.png gives \anjian, and the target is
                    // datapath\anjian\a.png. Files directly in initialdirectory give an empty part
                    // and land in datapath itself.
                    if (Directory.Exists(datapath + Path.GetDirectoryName(dirarr[i]).Replace(Path.Combine(Application.StartupPath, "initialdirectory"), "")))
                    {
                        if (File.Exists(datapath + Path.GetDirectoryName(dirarr[i]).Replace(Path.Combine(Application.StartupPath, "initialdirectory"), "") + "\\" + Path.GetFileName(dirarr[i])))
                        {
                            File.Delete(datapath + Path.GetDirectoryName(dirarr[i]).Replace(Path.Combine(Application.StartupPath, "initialdirectory"), "") + "\\" + Path.GetFileName(dirarr[i]));
                        }
                        File.Copy(dirarr[i], datapath + Path.GetDirectoryName(dirarr[i]).Replace(Path.Combine(Application.StartupPath, "initialdirectory"), "") + "\\" + Path.GetFileName(dirarr[i]));
                    }
                    else
                    {
                        // When the target directory is missing, each path segment is created in
                        // turn before copying.
                        string[] path = Path.GetDirectoryName(dirarr[i]).Replace(Path.Combine(Application.StartupPath, "initialdirectory"), "").Split('\\', '/');
                        string tempcurrentpath = datapath;
                        for (int j = 0; j < path.Count(); j++)
                        {
                            tempcurrentpath = tempcurrentpath + "\\" + path[j];
                            if (!Directory.Exists(tempcurrentpath))
                            {
                                Directory.CreateDirectory(tempcurrentpath);
                            }
                        }
                        if (File.Exists(tempcurrentpath + "\\" + Path.GetFileName(dirarr[i])))
                        {
                            File.Delete(tempcurrentpath + "\\" + Path.GetFileName(dirarr[i]));
                        }
                        File.Copy(dirarr[i], tempcurrentpath + "\\" + Path.GetFileName(dirarr[i]));
                    }
                }

                if (File.Exists(datafilepath))
                {
                    File.Delete(datafilepath);
                }
                FileStream fileStreamData2 = new FileStream(datafilepath, FileMode.Create, FileAccess.Write);
                StreamWriter sw2 = new StreamWriter(fileStreamData2);
                FileInfo f = new FileInfo(Application.ExecutablePath);
                // Fixed-width yyyy-MM-dd HH:mm:ss strings sort the same way as the times, so a
                // string comparison orders them.
                if (DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").CompareTo(f.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")) <= 0)
                {
                    // If the clock is not later than the executable's creation time, creation time
                    // plus one minute is stored. That keeps the stored stamp later than the
                    // creation time, so the next start does not reseed again.
                    sw2.WriteLine(f.CreationTime.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    sw2.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                sw2.Close();
                fileStreamData2.Close();
            }
        }
        #endregion

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {

                #region 初始化
                // Reseeds when no timestamp exists yet, when the stored one does not parse, or
                // when it is not later than the executable's creation time, for example after the
                // executable is replaced.
                if (!File.Exists(datafilepath))
                {
                    initdata();
                }
                else
                {
                    StreamReader sw = new StreamReader(datafilepath);
                    FileInfo f = new FileInfo(Application.ExecutablePath);
                    DateTime dt;
                    if (DateTime.TryParse((sw.ReadLine() ?? "").Trim(), out dt))
                    {
                        // The reader is closed before initdata because initdata deletes and
                        // rewrites this file.
                        sw.Close();
                        if (dt.ToString("yyyy-MM-dd HH:mm:ss").CompareTo(f.CreationTime.ToString("yyyy-MM-dd HH:mm:ss")) <= 0)
                        {
                            initdata();
                        }
                    }
                    else
                    {
                        sw.Close();
                        initdata();
                    }
                }

                if (splitContainer2.SplitterDistance != 519)
                {
                    splitContainer2.SplitterDistance = 519;
                }

                if (panel_属性.Location != new Point(3, 23))
                {
                    panel_属性.Location = new Point(3, 23);
                }
                panel_时间.BackColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
                panel_按键.BackColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
                panel_按键2.BackColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
                flowLayoutPanel_cache.BackColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);
                panel_属性.BackColor = System.Drawing.Color.FromArgb(255, 192, 192, 192);

                #region 获取语言配置
                // The language index chooses the UI texts here and the messages in Send: 1 and 2
                // select the two Chinese texts, and 0 or any other value selects English.
                cureentlanguage = 0;
                cureentlanguage = contorl.readlanguage();
                changelanguage(cureentlanguage);
                #endregion
                if (!Directory.Exists(tempsavefloder))
                {
                    Directory.CreateDirectory(tempsavefloder);
                }
                #region 获取字体
                // Remembers where lcdtime1 started.
                staticlcdtime1location = lcdtime1.Location;
                for (int i = 0; i < arrbuttonindex.Count(); i++)
                {
                    arrbuttonindex[i] = false;
                }
                thisFont = new Font(new FontFamily("Microsoft YaHei"), this.Font.Size, FontStyle.Regular, this.Font.Unit);
                #endregion

                #region 获取文件路径
                // Indexes 0-9 hold the digit images, 10-16 the week images, and 17-22 the
                // remaining time parts.
                timememberpath[0] = "0.png";
                timememberpath[1] = "1.png";
                timememberpath[2] = "2.png";
                timememberpath[3] = "3.png";
                timememberpath[4] = "4.png";
                timememberpath[5] = "5.png";
                timememberpath[6] = "6.png";
                timememberpath[7] = "7.png";
                timememberpath[8] = "8.png";
                timememberpath[9] = "9.png";
                timememberpath[10] = "week0.png";
                timememberpath[11] = "week1.png";
                timememberpath[12] = "week2.png";
                timememberpath[13] = "week3.png";
                timememberpath[14] = "week4.png";
                timememberpath[15] = "week5.png";
                timememberpath[16] = "week6.png";
                timememberpath[17] = "maohao.png";
                timememberpath[18] = "xiegang.png";
                timememberpath[19] = "beijing.png";
                timememberpath[20] = "naozhong.png";
                timememberpath[21] = "chuanganqi.png";
                timememberpath[22] = "WIFI.png";
                #endregion

                //出厂时候加入的按键初始化
                按键事件2();

                command.Initialization();

                #region 读取配置文件中的图片按键并更新配置文件中的图片按键
                // Order matters. morenpicbutton registers the copies, refresh shows the stored
                // entries, and only then does the delete pass remove files that no entry
                // references. Clock templates follow the same order below.
                morenpicbutton();
                refreshpicbutton();
                deletemorepicbuttonimage();
                #endregion

                #region 读取配置文件中的时间并更新配置文件中的时间
                morenshijian();
                refreshpictime();
                deletemorepictimedirectory();
                #endregion

                #region 配置LCD界面

                // The handlers are attached after the buttons and templates are loaded, so loading
                // does not fire them.
                lcdtime1.BackgroundImageLayout = ImageLayout.Stretch;//拉伸图片以适应面板

                lcdtime1.ContextMenuStrip = contextMenuStrip_LCD_时间;
                lcdtime1.SizeChanged += LCD_panel_SizeChanged;
                lcdtime1.SizeChanged += lcdbuttonsizechange;
                lcdtime1.MouseClick += selectpanel;

                dra.creatinitProperty(panel_LCD);
                lcdtime1.MouseDown += lcd_MyMouseDown;
                lcdtime1.MouseMove += lcd_MyMouseMove;
                lcdtime1.MouseUp += lcd_MyMouseUp;
                lcdtime1.LocationChanged += LCD_panel_LocationChanged;
                lcdtime1.LocationChanged += lcdbuttonsizechange;
                lcdtime1.LocationChanged += lcdbuttonsizechange2;
                #endregion
                #region 显示界面内容

                // The resolution stored by panel_LCD_SizeChanged comes back first.
                staticpanel_LCDSize = contorl.readlcdsize();
                // The panel takes the stored size before the background, time and buttons are
                // redrawn.
                panel_LCD.Size = staticpanel_LCDSize;
                refreshlcdback();
                refreshlcdtime();
                refreshlcdbutton();
                refreshcachebutton();
                bordercolor = contorl.readlcdbordercolor().color;
                bordercolorchange(bordercolor);
                Click1(this);
                #endregion
                #region 与下位机相关的初始化
                FrmMy = this;
                // Startup creates MyHid, which GetInputReportBufferSize and WriteDaliCommand use.
                // myDeviceDetected holds the detection result that Send checks before each
                // transfer.
                Startup();
                myDeviceDetected = FindTheHid();

                #endregion
                #region 设置进度条与连接状态
                panel_jindu.BackColor = System.Drawing.Color.FromArgb(255, 240, 240, 220);
                toolStripStatusLabel_连接状态.Spring = false;
                // Spring is switched off while the bar is sized to the strip width minus the two
                // labels, then switched back on so the connection label fills what is left.
                toolStripProgressBar_发送进度.Size = new Size(statusStrip1.Size.Width - toolStripStatusLabel_连接状态.Size.Width - toolStripStatusLabel_lcdsizelabel.Size.Width - 17, toolStripProgressBar_发送进度.Size.Height);
                toolStripStatusLabel_连接状态.Spring = true;
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Errors propagate to the caller, and the timer is enabled only when loading
                // completes.
                throw ex;
            }
            timer1.Enabled = true;
        }

        /// <summary>
        /// Deletes each top-level folder under select_time.timepath that no stored clock template
        /// names as its folder_path. When no templates are stored, every folder there is deleted.
        /// </summary>
        private void deletemorepictimedirectory()
        {
            int count = contorl.countpictime();
            struct_pic_time pictime;

            string path = select_time.timepath;
            string[] directoryarr = Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly);
            string[] savefolderarr = new string[count];
            int i;
            for (i = 1; i <= count; i++)
            {
                pictime = contorl.readpictime(pictimename + i.ToString());
                savefolderarr[i - 1] = pictime.folder_path;
            }
            for (int j = 0; j < directoryarr.Count(); j++)
            {
                for (i = 0; i < count; i++)
                {
                    // The comparison is exact and case-sensitive after turning / into \, so the
                    // stored path must use backslashes.
                    if (directoryarr[j].Replace('/', '\\') == savefolderarr[i])
                    {
                        break;
                    }
                }
                // i reaching count means the inner loop found no match.
                if (i == count)
                {
                    if (Directory.Exists(directoryarr[j]))
                        Directory.Delete(directoryarr[j], true);
                }
            }
        }
        /// <summary>
        /// Deletes each file in AddButtonTemplate.anjianpath that no stored button names as its
        /// image_path, using the same exact, backslash-form comparison. The transparent placeholder
        /// from morenpicbutton survives because it is stored.
        /// </summary>
        private void deletemorepicbuttonimage()
        {
            int count = contorl.countpicbutton();
            struct_pic_button picbutton;

            string path = AddButtonTemplate.anjianpath;
            string[] filearr = Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
            string[] savefilearr = new string[count];
            int i;
            for (i = 1; i <= count; i++)
            {
                picbutton = contorl.readpicbutton(picbuttonname + i.ToString());
                savefilearr[i - 1] = picbutton.image_path;
            }
            for (int j = 0; j < filearr.Count(); j++)
            {
                for (i = 0; i < count; i++)
                {
                    if (filearr[j].Replace('/', '\\') == savefilearr[i])
                    {
                        break;
                    }
                }
                if (i == count)
                {
                    File.Delete(filearr[j]);
                }
            }
        }
        #region 与下位机进行通信的设置

        /// <summary>
        /// Returns restate with a message and revalue with the reply payload; revalue is null on
        /// any failure, and restate equals chenggong on success. Each failure retries by recursion
        /// with trytimes one lower. When it is below 1 the user is asked, and Yes restarts with the
        /// full TryTimes. Example: trytimes 2 makes three attempts before the prompt.
        /// </summary>
        private value Send(cmd cmdname, byte[] data, byte trytimes)
        {
            // Detection is retried at the start of every call while no device is known.
            if (!myDeviceDetected)
            {
                myDeviceDetected = FindTheHid();
                statusStrip1.Refresh();
            }

            value sendvalue = new value();
            // Preset to the no-connection text, which is returned when the device is still
            // missing.
            switch (cureentlanguage)
            {
                case 1:
                    sendvalue.restate = "没有连接到设备";
                    break;
                case 2:
                    sendvalue.restate = "沒有連接到設備";
                    break;
                case 0:
                    sendvalue.restate = "No connection to DALI LCD";
                    break;
                default:
                    sendvalue.restate = "No connection to DALI LCD";
                    break;
            }
            sendvalue.revalue = null;

            if (!myDeviceDetected)
            {
                string end;
                if (trytimes < 1)
                {
                    switch (cureentlanguage)
                    {
                        case 1:
                            end = ",是否重试？";
                            break;
                        case 2:
                            end = "，是否重試？";
                            break;
                        case 0:
                            end = ",Try again?";
                            break;
                        default:
                            end = ",Try again?";
                            break;
                    }
                    selfmessagebox mess = new selfmessagebox(sendvalue.restate + end, selfmessagebox.mesbuttontype.YesNo);
                    if (mess.ShowDialog() == DialogResult.Yes)
                    {
                        sendvalue = Send(cmdname, data, TryTimes);
                        mess.Dispose();
                        return sendvalue;
                    }
                    else
                    {
                        mess.Dispose();
                        return sendvalue;
                    }

                }
                else
                {
                    trytimes--;
                    sendvalue = Send(cmdname, data, trytimes);
                    return sendvalue;
                }
            }
            else
            {
                // Frame layout: ZITOU1, ZITOU2, cmd, length high, length low, data, sum high, sum
                // low, ZIWEI. The length covers the whole frame, so 3 data bytes give 11, sent as
                // 0x00 0x0B.
                byte[] senddata = new byte[data.Count() + 8];
                senddata[0] = ZITOU1;
                senddata[1] = ZITOU2;
                senddata[2] = (byte)cmdname;
                senddata[3] = (byte)((ushort)senddata.Count() >> 8);
                senddata[4] = (byte)(ushort)senddata.Count();
                ushort sum = 0;
                for (int i = 0; i < data.Count(); i++)
                {
                    senddata[i + 5] = data[i];
                    sum = (ushort)(sum + data[i]);
                }
                // 16-bit sum of the data, the command and both length bytes, wrapping on overflow.
                // The reply is checked the same way.
                sum = (ushort)(sum + senddata[2] + senddata[3] + senddata[4]);
                senddata[senddata.Count() - 3] = (byte)(sum >> 8);
                senddata[senddata.Count() - 2] = (byte)sum;
                senddata[senddata.Count() - 1] = ZIWEI;

                byte[] value = WriteCommand_ReturnResponse(senddata);

                // A one-byte response is taken as a failure code: 0 reports a send failure, and
                // any other single byte a receive failure.
                if (value.Count() == 1)
                {
                    if (value[0] == 0)
                    {
                        switch (cureentlanguage)
                        {
                            case 1:
                                sendvalue.restate = "发送失败";
                                break;
                            case 2:
                                sendvalue.restate = "發送失敗";
                                break;
                            case 0:
                                sendvalue.restate = "Send failure";
                                break;
                            default:
                                sendvalue.restate = "Send failure";
                                break;
                        }
                        sendvalue.revalue = null;
                        if (trytimes < 1)
                        {
                            string end;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    end = ",是否重试？";
                                    break;
                                case 2:
                                    end = "，是否重試？";
                                    break;
                                case 0:
                                    end = ",Try again?";
                                    break;
                                default:
                                    end = ",Try again?";
                                    break;
                            }
                            selfmessagebox mess = new selfmessagebox(sendvalue.restate + end, selfmessagebox.mesbuttontype.YesNo);
                            if (mess.ShowDialog() == DialogResult.Yes)
                            {
                                sendvalue = Send(cmdname, data, TryTimes);
                                mess.Dispose();
                                return sendvalue;
                            }
                            else
                            {
                                mess.Dispose();
                                return sendvalue;
                            }
                        }
                        else
                        {
                            trytimes--;
                            sendvalue = Send(cmdname, data, trytimes);
                            return sendvalue;
                        }
                    }
                    else
                    {
                        switch (cureentlanguage)
                        {
                            case 1:
                                sendvalue.restate = "接收失败";
                                break;
                            case 2:
                                sendvalue.restate = "接收失敗";
                                break;
                            case 0:
                                sendvalue.restate = "Failure to receive";
                                break;
                            default:
                                sendvalue.restate = "Failure to receive";
                                break;
                        }
                        sendvalue.revalue = null;
                        if (trytimes < 1)
                        {
                            string end;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    end = ",是否重试？";
                                    break;
                                case 2:
                                    end = "，是否重試？";
                                    break;
                                case 0:
                                    end = ",Try again?";
                                    break;
                                default:
                                    end = ",Try again?";
                                    break;
                            }
                            selfmessagebox mess = new selfmessagebox(sendvalue.restate + end, selfmessagebox.mesbuttontype.YesNo);
                            if (mess.ShowDialog() == DialogResult.Yes)
                            {
                                sendvalue = Send(cmdname, data, TryTimes);
                                mess.Dispose();
                                return sendvalue;
                            }
                            else
                            {
                                mess.Dispose();
                                return sendvalue;
                            }
                        }
                        else
                        {
                            trytimes--;
                            sendvalue = Send(cmdname, data, trytimes);
                            return sendvalue;
                        }
                    }
                }
                else
                {
                    int sumvalue = 0;
                    // Sums the reply from the command byte up to the byte before the checksum,
                    // wrapping at 16 bits as on the send side.
                    for (int i = 0; i < value.Count() - 5; i++)
                    {
                        sumvalue = (ushort)(sumvalue + value[i + 2]);
                    }
                    // The reply must carry the command plus one, its own total length, the trailer
                    // and a matching checksum.
                    if (value[0] == ZITOU1 && value[1] == ZITOU2 && value[2] == (byte)((byte)cmdname + 1) && value[3] == (byte)((ushort)value.Count() >> 8) &&
                        value[4] == (byte)(ushort)value.Count() && value[value.Count() - 1] == ZIWEI && value[value.Count() - 3] == (byte)((ushort)sumvalue >> 8) &&
                        value[value.Count() - 2] == (byte)(ushort)sumvalue)
                    {
                        sendvalue.restate = chenggong;
                        // The payload is everything between the 5-byte header and the 3-byte tail.
                        byte[] getvalue = new byte[value.Count() - 8];
                        for (int i = 0; i < getvalue.Count(); i++)
                        {
                            getvalue[i] = value[i + 5];
                        }
                        sendvalue.revalue = getvalue;
                    }
                    else
                    {
                        switch (cureentlanguage)
                        {
                            case 1:
                                sendvalue.restate = "接收失败";
                                break;
                            case 2:
                                sendvalue.restate = "接收失敗";
                                break;
                            case 0:
                                sendvalue.restate = "Failure to receive";
                                break;
                            default:
                                sendvalue.restate = "Failure to receive";
                                break;
                        }
                        sendvalue.revalue = null;
                        if (trytimes < 1)
                        {
                            string end;
                            switch (cureentlanguage)
                            {
                                case 1:
                                    end = ",是否重试？";
                                    break;
                                case 2:
                                    end = "，是否重試？";
                                    break;
                                case 0:
                                    end = ",Try again?";
                                    break;
                                default:
                                    end = ",Try again?";
                                    break;
                            }
                            selfmessagebox mess = new selfmessagebox(sendvalue.restate + end, selfmessagebox.mesbuttontype.YesNo);
                            if (mess.ShowDialog() == DialogResult.Yes)
                            {
                                sendvalue = Send(cmdname, data, TryTimes);
                                mess.Dispose();
                                return sendvalue;
                            }
                            else
                            {
                                mess.Dispose();
                                return sendvalue;
                            }
                        }
                        else
                        {
                            trytimes--;
                            sendvalue = Send(cmdname, data, trytimes);
                            return sendvalue;
                        }
                    }
                    return sendvalue;
                }
            }
        }

        #region HID通信

        /// <summary>
        /// 获得输入报告缓冲区的大小
        /// </summary>
        public void GetInputReportBufferSize()
        {
            Int32 LengthToUse = 0;

            try
            {
                Boolean Result = MyHid.GetNumberOfInputBuffers(hidHandle, ref LengthToUse);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void GetVendorAndProductIDsFromTextBoxes(ref int myVendorID, ref int myProductID)
        {
            // These values stay when parsing fails. If only the product ID fails, the vendor keeps
            // its parsed value.
            myVendorID = 0x4CC;
            myProductID = 0x802;
            try
            {
                // The text fields are parsed as hex digits without a 0x prefix.
                myVendorID = Int32.Parse(txtVendorIDText, System.Globalization.NumberStyles.AllowHexSpecifier);
                myProductID = Int32.Parse(txtProductIDText, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch
            {
            }

            // Written back as four uppercase hex digits, so 0x4CC becomes "04CC".
            txtVendorIDText = myVendorID.ToString("X4");
            txtProductIDText = myProductID.ToString("X4");
        }

        private void readinputtimeout()
        {
            // The read blocks until the device delivers a report, and the flag is set only after
            // it returns.
            fileStreamDeviceData.Read(inputReportBuffer, 0, inputReportBuffer.Length);
            inputReportRead = true;
        }
        /// <summary>
        /// Closes an open connection and communication handles.
        /// </summary>
        public void CloseCommunications()
        {
            //Close any object handles that remain open.
            if (fileStreamDeviceData != null)
            {
                fileStreamDeviceData.Close();
            }

            //Close any file handles that remain open.
            if ((hidHandle != null) && (!(hidHandle.IsInvalid)))
            {
                hidHandle.Close();
            }

            // Cleared so the next Send runs detection again.
            myDeviceDetected = false;
        }

        public void Startup()
        {
            try
            {
                MyHid = new Hid();
            }
            catch (Exception)
            {
                throw;
            }
        }


        private bool WriteDaliCommand(byte[] output)
        {
            byte[] outputReportBuffer = null;
            bool success = false;
            try
            {
                success = false;
                if (!hidHandle.IsInvalid)
                {
                    // The buffer size comes from the device's output report length. Bytes left
                    // unset stay zero.
                    outputReportBuffer = new Byte[MyHid.Capabilities.OutputReportByteLength];

                    // The command is shifted by one because byte 0 is the report ID. Bytes beyond
                    // the buffer's length minus one are dropped.
                    for (int i = 0; i < output.Count() && i + 1 < outputReportBuffer.Count(); i++)
                    {
                        outputReportBuffer[i + 1] = output[i];
                    }
                    outputReportBuffer[0] = 0;
                    if (fileStreamDeviceData.CanWrite)
                    {
                        fileStreamDeviceData.Write(outputReportBuffer, 0, outputReportBuffer.Length);
                        success = true;
                    }

                    if (success)
                    {
                        return true;
                    }
                    else
                    {
                        // When the stream cannot be written, the handles are closed and the device
                        // is marked undetected. An invalid handle returns false without closing.
                        CloseCommunications();
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion


        #endregion
    }
}
