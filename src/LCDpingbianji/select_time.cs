/*
 * Lets the user pick a clock module folder and copies it into the program's time folder. On load,
 * each subfolder of listpath for which Form1.pictimegroup yields an image path becomes a tile in
 * flowLayoutPanel_timelist: a panel holding a thumbnail box and a name label. Selection is kept
 * only in the tiles' BackColor, which the click handlers set and button_OK_Click reads back. OK
 * and More both pass a folder path to createtime, which copies that folder's files under timepath
 * and records the copy through contorl.writepictime; only a true result sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    public partial class select_time : Form
    {
        /// <summary>
        /// Module name given to the constructor; createtime stores it in the recorded
        /// struct_pic_time.
        /// </summary>
        private string name;
        /// <summary>
        /// Folder whose direct subfolders are listed as tiles, and the start folder for the More
        /// browser.
        /// </summary>
        private string listpath = Form1.datapath + "\\timelist";
        /// <summary>
        /// 选择时间模块
        /// </summary>
        /// <param name="tname"></param>
        public select_time(string tname)
        {
            InitializeComponent();
            name = tname;
        }
        #region 窗体加载
        private void select_time_Load(object sender, EventArgs e)
        {
            int language = 0;
            language = contorl.readlanguage();
            changelanguage(language);
            // Only direct subfolders are listed; each folder's name becomes its tile label and
            // later the name of its copy.
            string[] timedirectory = Directory.GetDirectories(listpath, "*", SearchOption.TopDirectoryOnly);
            Size NB1 = Form1.pictimesize;
            for (int s = 0; s < timedirectory.Count(); s++)//读取所有时间模块
            {
                // An empty or whitespace result skips the folder, so a folder without a usable
                // image gets no tile.
                string defaultimage_path = Form1.pictimegroup(NB1, timedirectory[s], true, true);
                if (!string.IsNullOrWhiteSpace(defaultimage_path))
                {
                    Panel timelistpanel = new Panel();
                    timelistpanel.Size = new Size(144, 64);//72*32
                    // Alpha-0 white marks an unselected tile; the click handlers and
                    // button_OK_Click compare BackColor against this exact value and against the
                    // 128,0,32,192 selection colour.
                    timelistpanel.BackColor = Color.FromArgb(0, 255, 255, 255);
                    timelistpanel.Click += select_parent_Click;
                    Panel timelistbox = new Panel();
                    timelistbox.Size = new Size(132, 42);
                    timelistbox.BackColor = Color.FromArgb(0, 255, 255, 255);
                    timelistbox.BorderStyle = BorderStyle.FixedSingle;//创建方框
                    FileStream picture = new FileStream(defaultimage_path, FileMode.Open);
                    timelistbox.BackgroundImageLayout = ImageLayout.Stretch;
                    // The image is copied into a second Bitmap so the displayed one no longer
                    // depends on the stream, since GDI+ needs the source stream kept open for a
                    // Bitmap built from it and picture is closed on the next line.
                    using (Bitmap source = new Bitmap(picture)) timelistbox.BackgroundImage = new Bitmap(source);
                    picture.Close();
                    // Clicks on the thumbnail or the label go to select_Click, which highlights
                    // their Parent, the tile; clicks on the tile's bare margin go to
                    // select_parent_Click.
                    timelistbox.Click += select_Click;
                    Label timelistlabel = new Label();
                    timelistlabel.AutoSize = false;
                    timelistlabel.Size = new Size(132, 12);
                    timelistlabel.BackColor = Color.FromArgb(0, 255, 255, 255);
                    timelistlabel.TextAlign = ContentAlignment.MiddleCenter;
                    timelistlabel.Text = Path.GetFileName(timedirectory[s]);
                    timelistlabel.Click += select_Click;
                    timelistbox.Parent = timelistpanel;
                    timelistbox.Location = new Point(6, 2);
                    timelistlabel.Parent = timelistpanel;
                    timelistlabel.Location = new Point(6, 51);
                    // Setting Parent adds the tile to the flow panel, which places tiles in load
                    // order and scrolls once they overflow its 280-pixel height.
                    timelistpanel.Parent = flowLayoutPanel_timelist;
                }
            }
        }
        #endregion
        #region 语言转换
        private void changelanguage(int lg)
        {
            switch (lg)
            {
                case 1: language_simple(); break;
                case 2: language_Traditional(); break;
                case 0: language_english(); break;
                default: language_english(); break;
            }
        }
        private void language_english()
        {
            this.Text = "Template Time";
            button_OK.Text = "OK:";
            button_More.Text = "More...";
            button_Cancel.Text = "Cancel";
        }
        private void language_simple()
        {
            this.Text = "时间模块";
            button_More.Text = "更多...";
            button_OK.Text = "确定";
            button_Cancel.Text = "取消";
        }
        private void language_Traditional()
        {
            this.Text = "時間模塊";
            button_More.Text = "更多...";
            button_OK.Text = "確定";
            button_Cancel.Text = "取消";
        }
        #endregion
        #region 选中
        /// <summary>
        /// Clears the highlight on every tile in the flow panel, then highlights the clicked
        /// control's parent tile, so these handlers leave at most one tile in the selection colour.
        /// </summary>
        private void select_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < flowLayoutPanel_timelist.Controls.Count; i++)
            {
                if (flowLayoutPanel_timelist.Controls[i].BackColor != Color.FromArgb(0, 255, 255, 255))
                {
                    flowLayoutPanel_timelist.Controls[i].BackColor = Color.FromArgb(0, 255, 255, 255);
                }
            }
            (sender as Control).Parent.BackColor = Color.FromArgb(128, 0, 32, 192);
        }
        /// <summary>
        /// Same as select_Click for a click on the tile itself, which is then the control to
        /// highlight.
        /// </summary>
        private void select_parent_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < flowLayoutPanel_timelist.Controls.Count; i++)
            {
                if (flowLayoutPanel_timelist.Controls[i].BackColor != Color.FromArgb(0, 255, 255, 255))
                {
                    flowLayoutPanel_timelist.Controls[i].BackColor = Color.FromArgb(0, 255, 255, 255);
                }
            }
            (sender as Panel).BackColor = Color.FromArgb(128, 0, 32, 192);
        }
        #endregion
        #region 确定
        /// <summary>
        /// Takes the first tile in the selection colour and appends the text of its first Label,
        /// the folder name, to listpath; with nothing selected selectpath stays empty and
        /// createtime shows the choose-a-template message.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string selectpath = "";
            for (int i = 0; i < flowLayoutPanel_timelist.Controls.Count; i++)
            {
                if (flowLayoutPanel_timelist.Controls[i].BackColor == Color.FromArgb(128, 0, 32, 192))//找到被选中项
                {
                    for (int j = 0; j < flowLayoutPanel_timelist.Controls[i].Controls.Count; j++)
                    {
                        if (flowLayoutPanel_timelist.Controls[i].Controls[j] is Label)
                        {
                            selectpath = listpath + "\\" + flowLayoutPanel_timelist.Controls[i].Controls[j].Text;
                            break;
                        }
                    }
                    break;
                }
            }
            if (createtime(selectpath))
            {
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Validates selectpath, copies its files into a same-named folder under timepath and
        /// records the copy, so C:\lib\clockA becomes timepath\clockA. Returns false after a
        /// message for an empty path, a missing folder or an existing copy, and silently when
        /// pictimegroup gives no image for the source or the copy.
        /// </summary>
        private bool createtime(string selectpath)
        {
            string language_str;
            if (string.IsNullOrWhiteSpace(selectpath))
            {
                switch (Form1.cureentlanguage)
                {
                    case 1: language_str = "请选择一个时间模板。"; break;
                    case 2: language_str = "輸選擇一個時間模板。"; break;
                    case 0: language_str = "Choose a time template. "; break;
                    default: language_str = "Choose a time template. "; break;
                }
                // Each message is the localized text followed by Form1.errorstr, a numeric code
                // and a closing parenthesis: 205 here, 128 for a missing folder, 15 for an
                // existing copy.
                selfmessagebox selfmes = new selfmessagebox(language_str + Form1.errorstr + "205)");
                selfmes.ShowDialog();
                selfmes.Dispose();
                return false;
            }
            else
            {
                Form1.struct_pic_time pic_time = new Form1.struct_pic_time();
                pic_time.name = name;
                pic_time.size = Form1.pictimesize;
                if (!Directory.Exists(selectpath))
                {
                    switch (Form1.cureentlanguage)
                    {
                        case 1: language_str = "选择的路径不存在"; break;
                        case 2: language_str = "選擇的路徑不存在。"; break;
                        case 0: language_str = "The path is invalid! "; break;
                        default: language_str = "The path is invalid! "; break;
                    }
                    selfmessagebox selfmes = new selfmessagebox(language_str + Form1.errorstr + "128)");
                    selfmes.ShowDialog();
                    selfmes.Dispose();
                    return false;
                }
                pic_time.folder_path = selectpath;
                pic_time.image_path = Form1.pictimegroup(Form1.pictimesize, pic_time.folder_path, true, false);
                if (string.IsNullOrWhiteSpace(pic_time.image_path))
                {
                    return false;
                }
                pic_time.select = false;
                if (!Directory.Exists(timepath))
                {
                    Directory.CreateDirectory(timepath);
                }
                // The destination name is the last segment of selectpath split on either slash, so
                // a module already copied under that name is refused rather than overwritten.
                if (Directory.Exists(timepath + "\\" + selectpath.Split('\\', '/')[selectpath.Split('\\', '/').Count() - 1]))//已存在
                {
                    switch (Form1.cureentlanguage)
                    {
                        case 1: language_str = "改模块名已存在，请指定新模块。"; break;
                        case 2: language_str = "該模塊名已存在，請指定新模塊。"; break;
                        case 0: language_str = "The name already exists!"; break;
                        default: language_str = "The name already exists! "; break;
                    }
                    selfmessagebox selfmes = new selfmessagebox(language_str + Form1.errorstr + "15)");
                    selfmes.ShowDialog();
                    selfmes.Dispose();
                    return false;
                }
                else
                {
                    Directory.CreateDirectory(timepath + "\\" + selectpath.Split('\\', '/')[selectpath.Split('\\', '/').Count() - 1]);
                    // Only the folder's top-level files are copied; subfolders are not.
                    string[] sfilelist = Directory.GetFiles(selectpath);
                    for (int i = 0; i < sfilelist.Count(); i++)
                    {
                        string dpath = sfilelist[i];
                        File.Copy(dpath, timepath + "\\" + selectpath.Split('\\', '/')[selectpath.Split('\\', '/').Count() - 1] + "\\" + Path.GetFileName(sfilelist[i]));
                    }
                }
                // folder_path and image_path are recomputed for the copy, so the recorded struct
                // points into timepath rather than the source, and it is written only when the
                // copy also yields an image.
                pic_time.folder_path = timepath + "\\" + selectpath.Split('\\', '/')[selectpath.Split('\\', '/').Count() - 1];
                pic_time.image_path = Form1.pictimegroup(Form1.pictimesize, pic_time.folder_path, true, false);
                if (string.IsNullOrWhiteSpace(pic_time.image_path))
                {
                    return false;
                }
                contorl.writepictime(pic_time);
                return true;
            }
        }
        #endregion
        #region 取消
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion
        #region 更多
        private void button_More_Click(object sender, EventArgs e)
        {
            // The browser reopens after every OK whose folder createtime rejects, so the user can
            // choose again after the message; Cancel, or OK on a path that does not exist, ends
            // the loop without touching DialogResult.
            FolderBrowserDialog other = new FolderBrowserDialog();
            other.SelectedPath = listpath;
            while (other.ShowDialog() == DialogResult.OK)
            {
                if (Directory.Exists(other.SelectedPath))
                {
                    if (createtime(other.SelectedPath))
                    {
                        DialogResult = DialogResult.OK;
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// Destination root for copied modules, shared statically and created by createtime when
        /// missing.
        /// </summary>
        public static string timepath = Form1.datapath + "\\time";
    }
}
