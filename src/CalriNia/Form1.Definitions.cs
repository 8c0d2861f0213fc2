using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using GenericHid;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;




namespace CalriNia
{
    public partial class Form1 : Form
    {

        #region 变量定义

        /// <summary>
        /// Delegate signature for handing a name and bitmap back to the UI thread, since controls
        /// must not be touched from another thread.
        /// </summary>
        delegate void InvokeCallback(string name,Bitmap bt);      //禁止跨线程访问

        /// <summary>
        /// Folder name only, with a leading backslash so it can be appended straight onto a base
        /// path; AddButtonTemplate builds its button library folder from it.
        /// </summary>
        public static string datapath = "\\CalriNia";
        /// <summary>
        /// Path of the data file inside the datapath folder, again starting with a backslash so it
        /// can be appended onto a base path.
        /// </summary>
        public static string datafilepath = @"\CalriNia\data.txt";

        private static System.Collections.ArrayList cacheselectlist = new System.Collections.ArrayList();
        private static bool cacheselectenable = false;

        /// <summary>
        /// Two slots that hold element values to restore after an undo.
        /// </summary>
        public static int[] agosecaiku = new int[2] ;//保存撤销后元素值

        /// <summary>
        /// Size of the display area in the editor, in pixels, portrait: 272 wide by 480 high.
        /// </summary>
        private static Size staticpanel_LCDSize = new Size(272, 480);
        /// <summary>
        /// Default clock position: y 396 plus the 84-pixel height of lcdtimesize gives 480, so the
        /// clock sits flush with the bottom edge.
        /// </summary>
        private static Point staticlcdtime1location = new Point(0, 396);

        /// <summary>
        /// How a button caption is placed relative to its image: inside at the bottom, inside on
        /// the left, or outside below.
        /// </summary>
        public enum LCD_button_textalign
        {
            inbottom,
            inleft,
            outbottom
        }

        public static bool changesizeenable = true;            //地址边框颜色改变移动

        public static ArrayList list_beijingse = new ArrayList();
        public static System.Drawing.Color color_beijingse = System.Drawing.Color.FromArgb(255, 255, 255, 255);
        public static bool select_anjianisOK = true;

        public static bool startenable = false;
        public static bool startchangeenable = false;
        public static string chenggong = "成功";

        private static DeviceManagement MyDeviceManagement = new DeviceManagement();

        /// <summary>
        /// The ZITOU bytes look like frame header bytes and ZIWEI like a trailer byte, judging by
        /// the names.
        /// </summary>
        public static byte youhuaxishu = 8;
        public static byte ZITOU1 = 86;
        public static byte ZITOU2 = 171;
        public static byte ZIWEI = 207;
        /// <summary>
        /// Transfer chunk sizes in bytes: buttons and images go in 1024-byte packets, clock images
        /// in 512-byte packets.
        /// </summary>
        public static int IMAGEBAGLENGTH = 1024;
        public static int TIMEIMAGEBAGLENGTH = 512;

        #region LCD下位机控制指令
        /// <summary>
        /// Command codes for the display hardware. Each set code is even, and the matching get code
        /// is the set code plus 2.
        /// </summary>
        public enum cmd
        {
            getstate = 0X00,
            seteditnum = 0X02,
            setlocationandsize = 0X04,
            getlocationandsize = 0X06,         //活动区域大小和位置
            setimagequantity = 0x08,
            getimagequantity = 0X0A,
            setimagebagquantity = 0X0C,        //图片包数量
            getimagebagquantity = 0X0E,
            setmagedata = 0X10,                //传输图片
            getimagedata = 0X12,
            setsenddata = 0X14,                //传输色块数据
            getsenddata = 0X16,
            setbuttonenable = 0X18,                //传输按键使能状态
            getbuttonenable = 0X1A,
            directcmd = 0x1C,
            settimeshow = 0x1E,
            gettimeshow = 0x20,
            setcode = 0x22,         //写校验码
            getcode = 0x24        //读校验码
        }

        #region 结构体
        /// <summary>
        /// Result of one exchange with the device: a state string plus the raw bytes returned.
        /// </summary>
        public struct value
        {
            public string restate;
            public byte[] revalue;
        }

        private static bool bordercolorchangeing = false;





        /// <summary>
        /// Working parameters for one button while it is drawn in the editor.
        /// </summary>
        private struct btpar
        {
            public string panelname;
            public Bitmap brackimage;
            public Color backc;
            public Bitmap back;
            public Size back_size;
            public Point back_location;
            public string enter_path;
            public Bitmap enter;
            public bool selected_enter;
            public float xishu;
            public string text;
            public Color textcolor;
            public string tubiaotext;
            public Color tubiaotext_color;
            public labelTEXTsize label2size;
        }

        public enum labelTEXTsize
        {
            small,
            large
        }

        public enum languagetype
        {
            english,
            ChineseSimplified,
            ChineseTraditional
        }

        /// <summary>
        /// Full description of a button placed on the layout: geometry, images, caption texts and
        /// colours, and the two command slots a and b with their repeat settings.
        /// </summary>
        public struct struct_LCD_button
        {
            public string name;
            /// <summary>
            /// Position of the button in the 40-slot arrbuttonindex table.
            /// </summary>
            public byte buttonindex;
            public Point location;
            public Size size;
            public string image_path_back;
            public string text_Enter;
            public Color text_Enter_color;
            public string text_Enter_color_path;
            public int text_Enter_color_index;
            public Size size_Enter;
            public Point location_Enter;
            public string text_out;
            public Color text_out_color;
            public string text_out_color_path;
            public int text_out_color_index;
            public Size size_out;
            public Point location_out;
            public string text;
            public string label2;
            public byte label2size;
            public Size size_text;
            public Point location_text;
            public Font text_font;
            public Color text_color;
            public string text_color_path;
            public int text_color_index;
            public LCD_button_textalign textalign;
            public float xishu;
            public string tubiaoname;
            public string tubiaopath;
            public Color backcolor;
            public bool enablebackcolor;
            public string backcolorpath;
            public int backcolorindex;
            public bool percent;
            public byte[] com;
            public string comnamea;
            public string comnameb;
            public string coma;
            public string comb;
            public bool comcontinuea;
            public bool comcontinueb;
            public int comaCyclestime;
            public bool comanointerferential;
            public int combCyclestime;
            public bool combnointerferential;
            public int comatimes;
            public int combtimes;
            public bool select;
            public string tubiaonamesecond;
            public string tubiaopathsecond;
        }

        /// <summary>
        /// A clock or date piece on the layout. count fixes the number of images it uses at 28.
        /// </summary>
        public struct struct_LCD_time
        {
            public const int count = 28;
            public const bool percent = true;
            public string name;
            public Point location;
            public Size size;
            public string folder_path;
            public string image_path;
            public Color backcolor;
            public string backcolorpath;
            public int backcolorindex;
        }

        /// <summary>
        /// A picture button in the library as AddButtonTemplate writes it. image_path is the copied
        /// file whose name also encodes the icon, captions and scale.
        /// </summary>
        public struct struct_pic_button
        {
            public bool select;
            public string name;
            public Size size;
            public string image_path;
            public bool percent;
            public float xishu;
            public string tubiaopath;
            public string tubiaoname;
            public string text_enter;
            public string text_out;
            public Color text_enter_color;
            public string text_enter_color_path;
            public int text_enter_color_index;
            public Color text_out_color;
            public string text_out_color_path;
            public int text_out_color_index;
            public bool button2;
            public string tubiaopathsecond;
            public string tubiaonamesecond;
        }

        /// <summary>
        /// A clock image set in the library. It uses the same 28-image count as struct_LCD_time.
        /// </summary>
        public struct struct_pic_time
        {
            public const int count = 28;
            public const bool percent = true;
            public bool select;
            public string name;
            public Size size;
            public string folder_path;
            public string image_path;
        }

        #endregion

        #region 下位机指令代表含义定义
        /// <summary>
        /// 下位机指令代表含义定义
        /// </summary>
        [Description("下位机指令代表含义定义")]
        public enum showtimecmd
        {
            /// <summary>
            /// Clock transfer codes come in pairs: an even mes code sets the piece's info, and the
            /// code after it, plus 2, sends the image.
            /// </summary>
            sethour1mes = 0X0000,  //设置小时1对应图片的信息
            sendhour1 = 0X0002,  //发送小时1图片
            sethour2mes = 0X0004,  //设置小时2对应图片的信息
            sendhour2 = 0X0006,  //发送小时2图片
            setmaohaomes = 0X0008,  //设置冒号对应图片的信息
            sendmaohao = 0X000A,  //发送冒号图片
            setminute1mes = 0X000C,  //设置分钟1对应图片的信息
            sendminute1 = 0X000E,  //发送分钟1图片
            setminute2mes = 0X0010,  //设置分钟2对应图片的信息
            sendminute2 = 0X0012,  //发送分钟2图片
            setyear1mes = 0X014,  //设置年1对应图片的信息
            sendyear1 = 0X0016,  //发送年1图片
            setyear2mes = 0X0018,  //设置年2对应图片的信息
            sendyear2 = 0X0001A,  //发送年2图片
            setyear3mes = 0X001C,  //设置年3对应图片的信息
            sendyear3 = 0X001E,  //发送年3图片
            setyear4mes = 0X0020,  //设置年4对应图片的信息
            sendyear4 = 0X0022,  //发送年4图片
            setmonth1mes = 0X0024,  //设置月1对应图片的信息
            sendmonth1 = 0X0026,  //发送月1图片
            setmonth2mes = 0X0028,  //设置月2对应图片的信息
            sendmonth2 = 0X002A,  //发送月2图片
            setxiegangmes = 0X002C,  //设置星期横杠对应图片的信息
            sendxiegang = 0X002E,  //发送星期横杠图片
            setdata1mes = 0X0030,  //设置日期1对应图片的信息
            senddata1 = 0X0032,  //发送日期1图片
            setdata2mes = 0X0034,  //设置日期2对应图片的信息
            senddata2 = 0X0036,  //发送日期2图片
            setweekmes = 0X0038,  //设置星期对应图片的信息
            sendweek = 0X003A,  //发送星期图片
            setbackimagemes = 0X003C, //设置背景图片信息
            sendbackimage = 0X003E, //发送背景图片

            /// <summary>
            /// Each read code is the matching write code plus 0x80, for example sethour1mes 0x00
            /// and gethour1mes 0x80.
            /// </summary>
            gethour1mes = 0X0080,  //读取小时1对应图片的信息
            gethour1 = 0X0082,  //读取小时1图片
            gethour2mes = 0X0084,  //读取小时2对应图片的信息
            gethour2 = 0X0086,  //读取小时2图片
            getmaohaomes = 0X0088,  //读取冒号对应图片的信息
            getmaohao = 0X008A,  //读取冒号图片
            getminute1mes = 0X008C,  //读取分钟1对应图片的信息
            getminute1 = 0X008E,  //读取分钟1图片
            getminute2mes = 0X0090,  //读取分钟2对应图片的信息
            getminute2 = 0X0092,  //读取分钟2图片
            getyear1mes = 0X0094,  //读取年1对应图片的信息
            getyear1 = 0X0096,  //读取年1图片
            getyear2mes = 0X0098,  //读取年2对应图片的信息
            getyear2 = 0X009A,  //读取年2图片
            getyear3mes = 0X009C,  //读取年3对应图片的信息
            getyear3 = 0X009E,  //读取年3图片
            getyear4mes = 0X00A0,  //读取年4对应图片的信息
            getyear4 = 0X00A2,  //读取年4图片
            getmonth1mes = 0X00A4,  //读取月1对应图片的信息
            getmonth1 = 0X00A6,  //读取月1图片
            getmonth2mes = 0X00A8,  //读取月2对应图片的信息
            getmonth2 = 0X00AA,  //读取月2图片
            getxiegangmes = 0X00AC,  //读取星期横杠对应图片的信息
            getxiegang = 0X00AE,  //读取星期横杠图片
            getdata1mes = 0X00B0,  //读取日期1对应图片的信息
            getdata1 = 0X00B2,  //读取日期1图片
            getdata2mes = 0X00B4,  //读取日期2对应图片的信息
            getdata2 = 0X00B6,  //读取日期2图片
            getweekmes = 0X00B8,  //读取星期对应图片的信息
            getweek = 0X00BA,  //读取星期图片
            getbackimagemes = 0X00BC, //读取背景图片信息
            getbackimage = 0X00BE, //读取背景图片
        }
        /// <summary>
        /// 设置和显示时间时的指令代表含义
        /// </summary>
        [Description("设置和显示时间时的指令代表含义")]
        public enum targettype
        {

            /// <summary>
            /// 向右下角添加 +号 。
            /// </summary>
            [Description("向右下角添加 +号 。")]
            shortadd = 0x00,

            /// <summary>
            /// 组态内单个项目。
            /// </summary>
            [Description("组态内单个项目。")]
            group = 0x01,

            /// <summary>
            /// 组态内所有项目。
            /// </summary>
            [Description("组态内所有项目。")]
            all = 0x02
        }
        #endregion

        #endregion

        #region 画图软件的分装图层特效

        #region backcolor

        /// <summary>
        /// Half-transparent grey (alpha 100) used as the background overlay colour.
        /// </summary>
        private static Color backcolor = Color.FromArgb(100, 127, 127, 127);

        private static double backcolorxishu = 0.7;


        private static Color agobackcolor = Color.FromArgb(0, 0, 0, 0);
        private static Color bordercolor = Color.FromArgb(0, 0, 0, 0);



        #endregion

        #endregion

        public static Size lcdtimesize = new Size(272, 84);
        /// <summary>
        /// Default size of a button placed on the layout, in pixels.
        /// </summary>
        public static Size lcdbuttonsize = new Size(65, 62);
        public static Size cachebuttonsize = new Size(125, 69);

        private static Color TextColor = Color.FromArgb(255, 255, 255, 255);
        private static Point TextStart = new Point(6, 2);

        public static bool needsavexml = false;

        /// <summary>
        /// Size given to every new library button; AddButtonTemplate copies this value into
        /// struct_pic_button.size.
        /// </summary>
        public static Size picbottonsize = new Size(62, 48);
        public static Size pictimesize = new Size(132, 42);

        public static ArrayList list_LCD_time = new ArrayList();

        #region 湖面背景图

        private static string imagegroupname = "\\timeall";
        private static string tempreadimagefloder = "\\temp";
        private static string tempsavefloder = "\\tempsave";
        private static string temparea = "\\temparea";

        /// <summary>
        /// The three arrays have different lengths: 23 time image paths, but only 18 sizes and 18
        /// start points.
        /// </summary>
        private static String[] timememberpath = new string[23];
        private static Size[] pictimemembersize = new Size[18];
        private static Point[] pictimememberstart = new Point[18];

        /// <summary>
        /// Marks which of the 40 button index slots are taken.
        /// </summary>
        private static bool[] arrbuttonindex = new bool[40];



        #endregion

        #region 添加按键设



        private static bool selectpaneling = false;    //控制开关









        private static string select_panel_name = "";


        #endregion



        #region 补充定义

        /// <summary>
        /// Font pixel sizes of a button's second label: small and big text under a small icon,
        /// then under a large icon. TextPixsmall_largeicon is also the command length in bytes.
        /// </summary>
        public const int TextPixsmall_smallicon = 10;
        public const int TextPixbig_smallicon = 13;
        public const int TextPixsmall_largeicon = 15;
        public const int TextPixbig_largeicon = 20;
        /// <summary>
        /// Index of the slash picture (xiegang.png) in timememberpath.
        /// </summary>
        public const int WITHgd = 18;

        private Hid MyHid;
        private Form1 FrmMy;
        private SafeFileHandle hidHandle;
        private FileStream fileStreamDeviceData;
        private byte[] inputReportBuffer;
        /// <summary>
        /// Set by readinputtimeout when its Read has returned, so that a report whose first data
        /// byte is 0 counts as arrived.
        /// </summary>
        private volatile bool inputReportRead;
        private bool myDeviceDetected;
        private bool exclusiveAccess;
        private bool transferInProgress;
        private string myDevicePathName;
        private string hidUsage;
        private IntPtr deviceNotificationHandle;
        /// <summary>
        /// Vendor and product ID in hex text; text that doesn't parse gives 04CC and 0802.
        /// </summary>
        public static string txtVendorIDText;
        public static string txtProductIDText;
        /// <summary>
        /// Plain values chosen to work with the panel: 3 retries before the "Try again?"
        /// question, at least 2 ms between reports, and 1 s to wait for each reply report.
        /// </summary>
        private byte TryTimes = 3;
        private long sendtimepan = 2;
        private long receivetimepan = 1000;

        private Point presslocation;
        private Point selectlocation;
        private Point cachepresslocation;
        private Rectangle downRectangle;
        private Rectangle lastRectangle;
        private Rectangle selectRectangle;
        private Rectangle cachedownRectangle;
        private Rectangle cachelastRectangle;
        private bool lcd_MyMouseUping = false;
        private bool cache_MyMouseUping = false;
        private DragComponent dra = new DragComponent();

        private string cachebuttonnamecopytopaste = "";
        private ArrayList morenbuttonlist = new ArrayList();
        private ArrayList morentimelist = new ArrayList();
        /// <summary>
        /// Folder under datapath with the shipped default button images.
        /// </summary>
        private string initialbutton = "\\morenanjian";
        public static Font thisFont;
        /// <summary>
        /// The background file, relative to tempsavefloder ("\\name"), or "" when there is none.
        /// </summary>
        public static string BackgroundImagepath = "";
        /// <summary>
        /// The .dat file of the open project, or "" when none is open.
        /// </summary>
        private string openedxml = "";
        private string form1text;

        /// <summary>
        /// The question asked when an item on the panel is in the way of a sync.
        /// </summary>
        private static string chongdiechongtuwenben()
        {
            switch (cureentlanguage)
            {
                case 1: return "LCD上有与之重叠的项目，是否禁用该项目并继续？";
                case 2: return "LCD上有與之重疊的項目，是否禁用該項目並繼續？";
                default: return "An item on the LCD overlaps this one. Disable that item and continue?";
            }
        }

        #endregion

        /// <summary>
        /// Text labels used to report the state of the USB device.
        /// </summary>
        private struct devicestate
        {
            public static string notfound = "not found";
            public static string removed = "removed";
            public static string detected = "detected";
            public static string attached = "attached";
        }


        #endregion
    }





}
