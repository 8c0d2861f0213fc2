/*
 * Runs a modal dialog for picking one icon picture from a named icon library. Each library is a
 * subfolder of tubiaopath that holds image files plus a label.txt, which gives each file name a
 * category number. On load the subfolders are listed in the combo box. Every change of library or
 * category checkbox calls refressiconlist, which rereads label.txt into iconlabeltable, keeps the
 * files that load as bitmaps and pass the checkbox filter, and draws centred thumbnails for the
 * list view. The caller passes a preselected path and library to the constructor and reads
 * selectpathout and selectnameout once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace LCDpingbianji
{
    /// <summary>
    /// The dialog keeps its working state in fields: the filtered icon paths, the label table of
    /// the current library, and the selection it hands back to the caller.
    /// </summary>
    public class Icon_set : Form
    {
        /// <summary>
        /// Paths of the icons now listed. Index j here is also the ImageList index and the list
        /// view item position, because refressiconlist fills all three in the same loop.
        /// </summary>
        private string[] iconspath;
        /// <summary>
        /// Holds one row per label.txt line, with two string columns: the file name and the
        /// category number as text. It is cleared and refilled each time a library is listed.
        /// </summary>
        private DataTable iconlabeltable;
        /// <summary>
        /// Every library folder has one file of this name, with lines of the form "name,number".
        /// </summary>
        private string iconlabelfile = "label.txt";
        private string rownameiconlabel = "iconlabel";
        private string rownameiconname = "iconname";
        /// <summary>
        /// Root folder of all icon libraries, one subfolder per library. It is computed once, from
        /// CalriNia.Form1.datapath, when the type is first used.
        /// </summary>
        public static string tubiaopath = CalriNia.Form1.datapath + "\\" + "tubiao";
        /// <summary>
        /// The values are single bits, but geticonlabel maps only these exact numbers. Any other
        /// number read from label.txt, for example 3, is treated as Other.
        /// </summary>
        public enum iconlabel
        { None = 0, OnOff = 1, SpecifiedLevel = 2,VariableLevel = 4,Scene = 8,Other = 16 }

        /// <summary>
        /// On entry this holds the icon path to preselect, compared exactly with the list item
        /// tags. After OK it holds the chosen full path, and after Cancel it is empty.
        /// </summary>
        public string selectpathout;
        /// <summary>
        /// On entry this is the library name to preselect. After OK it is the library of the chosen
        /// icon, and after Cancel it is empty.
        /// </summary>
        public string selectnameout;

        private System.Windows.Forms.Button button_newlist;
        private System.Windows.Forms.Button button_addicon;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_iconlist;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.ListView listView_icons;
        private System.Windows.Forms.ImageList imageList_icons;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.CheckBox checkBox_all;
        private System.Windows.Forms.CheckBox checkBox_onoff;
        private System.Windows.Forms.CheckBox checkBox_pervalue;
        private System.Windows.Forms.CheckBox checkBox_scene;
        private System.Windows.Forms.CheckBox checkBox_value;
        private System.Windows.Forms.CheckBox checkBox_other;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The two arguments are only stored here. They are used in Icon_set_Load, after the
        /// controls exist, to pick the starting library and icon.
        /// </summary>
        public Icon_set(string selectpathin,string selectnamein)
        {
            InitializeComponent();
            selectpathout = selectpathin;
            selectnameout = selectnamein;
        }

        private void Icon_set_Load(object sender, EventArgs e)
        {
            // The table is built before any library is chosen, since selecting a combo box item
            // below triggers refressiconlist, which fills it.
            iconlabeltable = new DataTable();
            iconlabeltable.Columns.Add(rownameiconname, System.Type.GetType("System.String"));
            iconlabeltable.Columns.Add(rownameiconlabel, System.Type.GetType("System.String"));

            // The language is applied first so the control captions and checkbox positions are set
            // before the form is shown.
            int lg = CalriNia.contorl.readlanguage();
            changelanguage(lg);

            listView_icons.BackColor =Color.FromArgb(255,192,192,192);
            
            // Each top-level subfolder name becomes one library entry. A missing root folder is
            // created, which leaves the list empty.
            if (Directory.Exists(tubiaopath))
            {
                string[] directorylist = Directory.GetDirectories(tubiaopath, "*", SearchOption.TopDirectoryOnly);
                comboBox_iconlist.Items.Clear();
                for (int i = 0; i < directorylist.Count(); i++)
                {
                    comboBox_iconlist.Items.Add(Path.GetFileName(directorylist[i]));
                }
            }
            else
            {
                Directory.CreateDirectory(tubiaopath);
                comboBox_iconlist.Items.Clear();
            }

            for (int j = 0; j < comboBox_iconlist.Items.Count; j++)
            {
                if (comboBox_iconlist.Items[j].ToString() == selectnameout)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which runs
                    // refressiconlist. The list view is therefore already filled when the loop
                    // below searches it by Tag for the preselected path.
                    comboBox_iconlist.SelectedIndex = j;

                    for (int i = 0; i < listView_icons.Items.Count; i++)
                    {
                        // The preselected icon is found only if it is still listed under the
                        // current category filter and its path text matches exactly.
                        if ((listView_icons.Items[i].Tag as string) == selectpathout)
                        {
                            listView_icons.Items[i].Selected = true;
                            listView_icons.EnsureVisible(i);
                            break;
                        }
                    }

                    break;
                }
            }

            // With no matching library name, the first library is shown. With no libraries at all,
            // nothing is selected and the list stays empty.
            if (comboBox_iconlist.Items.Count>0 && comboBox_iconlist.SelectedIndex == -1)
            {
                comboBox_iconlist.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills iconlabeltable from label.txt in the given folder and returns true. If the file is
        /// absent, it creates an empty one and returns false, so a second call for the same folder
        /// returns true with no rows.
        /// </summary>
        private bool initiconlabeltable(string directorypath)
        {
            iconlabeltable.Rows.Clear();

            if (File.Exists(directorypath + "\\" + iconlabelfile) == true)
            {
                string line;
                using (FileStream fs = new FileStream(directorypath + "\\" + iconlabelfile, FileMode.Open))
                {
                    StreamReader bReader = new StreamReader(fs);
                    while ((line = bReader.ReadLine()) != null)
                    {
                        // Only lines that split into exactly two comma parts become rows. For
                        // example, "lamp.png,1" is kept, while "a,b,c" or a blank line is skipped.
                        if (line.Split(new char[]{','}).Length == 2)
                        {
                            iconlabeltable.Rows.Add(line.Split(new char[] { ',' }));
                        }
                    }

                    fs.Close();
                    bReader.Close();
                }

                return true;
            }
            else
            {
                File.Create(directorypath + "\\" + iconlabelfile).Close();
                return false;
            }
        }

        /// <summary>
        /// Decides whether the icon with this file name passes the category checkboxes. A name with
        /// no row in label.txt gets None, which is shown only while Other is checked.
        /// </summary>
        private bool isselecticonlabel(string name)
        {
            // With All checked, the label table is not consulted at all.
            if (checkBox_all.Checked == true)
            {
                return true;
            }

            iconlabel label = geticonlabel(name);

            if ((checkBox_onoff.Checked == true) && (label == iconlabel.OnOff))
            {
                return true;
            }
            else if ((checkBox_pervalue.Checked == true) && (label == iconlabel.SpecifiedLevel))
            {
                return true;
            }
            else if ((checkBox_value.Checked == true) && (label == iconlabel.VariableLevel))
            {
                return true;
            }
            else if ((checkBox_scene.Checked == true) && (label == iconlabel.Scene))
            {
                return true;
            }
            else if ((checkBox_other.Checked == true) && ((label == iconlabel.Other) || (label == iconlabel.None)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the category of a file name in iconlabeltable. If the file has no row, the
        /// result is None. A number that is not a whole number, or is not one of the enum values,
        /// gives Other. If a name appears more than once, the first row wins.
        /// </summary>
        private iconlabel geticonlabel(string path)
        {
            // Single quotes are doubled because DataTable.Select parses this string as an
            // expression. For example, a name O'Neil.png becomes iconname='O''Neil.png'.
            string writelabelstring = rownameiconname + "='" + path.Replace("'", "''") + "'";
            DataRow[] labelfind = iconlabeltable.Select(writelabelstring);

            if (labelfind.Length > 0)
            {
                int labelnum;
                if (int.TryParse(labelfind[0][rownameiconlabel].ToString(), out labelnum) == true)
                {
                    switch (labelnum)
                    {
                        case 0:
                            return iconlabel.None;
                        case 1:
                            return iconlabel.OnOff;
                        case 2:
                            return iconlabel.SpecifiedLevel;
                        case 4:
                            return iconlabel.VariableLevel;
                        case 8:
                            return iconlabel.Scene;
                        case 16:
                            return iconlabel.Other;
                        default:
                            return iconlabel.Other;
                    } 

                }
                else
                {
                    return iconlabel.Other;
                }
            }
            else
            {
                return iconlabel.None;
            }
        }

        /// <summary>
        /// Accepts a file only if CalriNia.Form1.IsImage does not report false and the file loads
        /// as a Bitmap with a non-zero length, width and height. It is used both to filter a
        /// library and to check a file before it is added.
        /// </summary>
        private bool isicon(string path)
        {
            if (CalriNia.Form1.IsImage(path) == false)
            {
                return false;
            }

            FileInfo p = new FileInfo(path);

            // Read access is all that is needed, so a read-only picture can be checked too.
            FileStream FileStream = new FileStream(path, FileMode.Open, FileAccess.Read); //创建文件流

            Bitmap bm = new Bitmap(FileStream);
            // The stream is closed right after the Bitmap is built, and the size checks afterwards
            // use only properties already read.
            FileStream.Close();

            if (p.Length > 0 && bm.Width > 0 && bm.Height > 0)
            {
                bm.Dispose();
                return true;
            }
            else
            {
                bm.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Makes a thumbnail of ImageList size, 70x70 as set in InitializeComponent. The longer
        /// side is scaled down to fit, keeping the aspect ratio, and the result is centred on a
        /// transparent canvas. Pictures smaller than the box keep their size.
        /// </summary>
        private Bitmap creaticonimage(string path)
        {
            // The stream stays open until the scaled copy below is made, since the bitmap may
            // still read from it.
            FileStream FileStream = new FileStream(path, FileMode.Open, FileAccess.Read); //创建文件流
            Bitmap srcimage = new Bitmap(FileStream);

            Bitmap in4pic;

            if (srcimage.Width >= srcimage.Height)
            {
                if (imageList_icons.ImageSize.Width <= srcimage.Width)
                {
                    // Example for a wide 140x70 source: width 70, height 70*70/140 = 35. For
                    // 1000x10 the height would be 0, so the ternary makes it 1.
                    in4pic = new Bitmap(srcimage,new Size(imageList_icons.ImageSize.Width, imageList_icons.ImageSize.Width * srcimage.Height / srcimage.Width > 0 ? imageList_icons.ImageSize.Width * srcimage.Height / srcimage.Width : 1));
                }
                else
                {
                    in4pic = new Bitmap(srcimage);
                }
            }
            else
            {
                if (imageList_icons.ImageSize.Height <= srcimage.Height)
                {
                    // Example for a tall 50x200 source: width 50*70/200 = 17, height 70. For a
                    // very thin source the width is raised from 0 to 1.
                    in4pic = new Bitmap(srcimage, new Size(srcimage.Width * imageList_icons.ImageSize.Height / srcimage.Height > 0 ? srcimage.Width * imageList_icons.ImageSize.Height / srcimage.Height : 1, imageList_icons.ImageSize.Height));
                }
                else
                {
                    in4pic = new Bitmap(srcimage);
                }
            }
            // in4pic is its own copy, so the source bitmap and its stream can be released here.
            srcimage.Dispose();
            FileStream.Close();


            // srcimage is reused for the canvas. For the 70x35 example above, DrawImage places the
            // picture at (0, 17), and a 30x20 picture lands at (20, 25).
            srcimage = new Bitmap(imageList_icons.ImageSize.Width, imageList_icons.ImageSize.Height);
            Graphics g = Graphics.FromImage(srcimage);
            // Alpha 0 leaves the padding around the picture transparent in the 32-bit ImageList.
            g.Clear(Color.FromArgb(0,255,255,255));
            g.DrawImage(in4pic, new Point((srcimage.Width - in4pic.Width) / 2, (srcimage.Height - in4pic.Height) / 2));
            in4pic.Dispose();
            g.Dispose();

            return srcimage;
        }

        /// <summary>
        /// Rebuilds the list view for the selected library and the current checkbox filter. Callers
        /// are the combo box change, every checkbox handler, and the add-icon refresh.
        /// </summary>
        private void refressiconlist()
        {
            listView_icons.Items.Clear();
            imageList_icons.Images.Clear();
            // The previous contents are dropped first, so the view is empty if the folder has
            // since disappeared.
            iconspath = new string[0];
            // With no library there is nothing to list.
            if (comboBox_iconlist.SelectedItem == null) return;

            // Trim matches how button_addicon_Click builds the same folder path.
            string directoryselect = tubiaopath + "\\" + comboBox_iconlist.SelectedItem.ToString().Trim();
            if (Directory.Exists(directoryselect))
            {
                // The file list is read before label.txt is created, so a label.txt created just
                // now is not among these files.
                string[] geticonspath = Directory.GetFiles(directoryselect, "*.*", SearchOption.TopDirectoryOnly);

                // The label table has to be loaded before the filter runs, since isselecticonlabel
                // reads it.
                if(initiconlabeltable(directoryselect)==false)
                {

                    string erstring;
                    switch (CalriNia.Form1.cureentlanguage)
                    {
                        case 1:
                            erstring = "图标属性文件损坏，不能分类图标。";
                            break;
                        case 2:
                            erstring = "圖標屬性文件損壞，不能分類圖標。";
                            break;
                        case 0:
                            erstring = "Icon property file is damaged, icon can not be classified.";
                            break;
                        default:
                            erstring = "Icon property file is damaged, icon can not be classified." ;
                            break;
                    }
                    // The message is followed by CalriNia.Form1.errorstr and a fixed code, which
                    // differs in each message box of this form.
                    selfmessagebox mymessagebox1 = new selfmessagebox(erstring + CalriNia.Form1.errorstr + "236)");
                    mymessagebox1.ShowDialog();
                    mymessagebox1.Dispose();

                    // Clearing and then setting All raises CheckedChanged twice, and each time
                    // refressiconlist runs again. label.txt now exists, so those calls go through
                    // the listing branch, and the final one lists every category.
                    checkBox_all.Checked = false;
                    checkBox_all.Checked = true;
                }
                else
                {
                    // First pass: rejected entries are blanked and counted out, so the second pass
                    // can size iconspath exactly. For example, 5 files with 2 rejected give an
                    // array of 3.
                    int iconcount = geticonspath.Length;

                    for (int i = 0; i < geticonspath.Length; i++)
                    {
                        if ((isicon(geticonspath[i]) == false) || (isselecticonlabel(Path.GetFileName(geticonspath[i])) == false))
                        {
                            geticonspath[i] = string.Empty;
                            iconcount--;
                            continue;
                        }
                    }

                    iconspath = new string[iconcount];
                    // Second pass: i walks all files and j advances only for kept ones, so the
                    // thumbnail added for iconspath[j] sits at image index j.
                    for (int i = 0, j = 0; (i < geticonspath.Count() && j < iconspath.Count()); i++)
                    {
                        if (geticonspath[i] == string.Empty)
                        {
                            continue;
                        }

                        // Forward slashes are turned into backslashes so that the Tag matches
                        // paths built with "\\" elsewhere, and so that the caption below can take
                        // the text after the last backslash as the file name.
                        iconspath[j] = geticonspath[i].Replace('/', '\\');
                        imageList_icons.Images.Add(creaticonimage(iconspath[j]));
                        ListViewItem lvi = new ListViewItem(iconspath[j].Substring(iconspath[j].LastIndexOf('\\') + 1), j);
                        lvi.Tag = iconspath[j];
                        listView_icons.Items.Add(lvi);

                        j++;
                    }
                }
            }

            // Focus goes back to the list view so the selection is visible, since HideSelection is
            // off.
            listView_icons.Select();
        }

        /// <summary>
        /// Changing the library, from the user or from code such as Load or the new-library button,
        /// always rebuilds the list.
        /// </summary>
        private void comboBox_iconlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            refressiconlist();
        }

        /// <summary>
        /// Asks for a library name through tianjiatubiaoku. A name that matches an existing
        /// library, ignoring case, is refused. Otherwise the folder and an empty label.txt are
        /// created and the new library is selected, which lists it.
        /// </summary>
        private void button_newlist_Click(object sender, EventArgs e)
        {
            tianjiatubiaoku mytianjiatubiaoku = new tianjiatubiaoku();
            if (mytianjiatubiaoku.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < comboBox_iconlist.Items.Count; i++)
                {
                    // The new library name is compared with the existing names ignoring case, as
                    // the folder names are.
                    if (string.Equals(comboBox_iconlist.Items[i].ToString(), mytianjiatubiaoku.rename(), StringComparison.OrdinalIgnoreCase))
                    {
                        string exstring;
                        switch (CalriNia.Form1.cureentlanguage)
                        {
                            case 1:
                                exstring = "该名字已被使用。";
                                break;
                            case 2:
                                exstring = "該名字已被使用。";
                                break;
                            case 0:
                                exstring = "The name has already been used! ";
                                break;
                            default:
                                exstring = "The name has already been used! ";
                                break;
                        }
                        selfmessagebox mymessagebox1 = new selfmessagebox(exstring + CalriNia.Form1.errorstr + "237)");
                        mymessagebox1.ShowDialog();
                        mymessagebox1.Dispose();

                        return;
                    }
                }

                Directory.CreateDirectory(tubiaopath + "\\" + mytianjiatubiaoku.rename());
                FileStream fs = File.Create(tubiaopath + "\\" + mytianjiatubiaoku.rename() + "\\"+iconlabelfile);
                fs.Close();
                comboBox_iconlist.Items.Add(mytianjiatubiaoku.rename());
                // Selecting the new item raises SelectedIndexChanged, so the new, empty library is
                // listed at once.
                comboBox_iconlist.SelectedItem = mytianjiatubiaoku.rename();
            }
        }

        /// <summary>
        /// Copies a chosen picture into the current library and appends its category to label.txt.
        /// If the category dialog is closed without OK, Other (16) is recorded. The list is then
        /// refreshed with all categories showing.
        /// </summary>
        private void button_addicon_Click(object sender, EventArgs e)
        {
            // With no library there is nowhere to add the icon.
            if (comboBox_iconlist.SelectedItem == null) return;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The file is checked as an image before anything is copied, so a file that is not
                // accepted never reaches the library folder.
                if (isicon(openFileDialog1.FileName) == true)
                {
                    string filename = Path.GetFileName(openFileDialog1.FileName);
                    string directoryselect = tubiaopath + "\\" + comboBox_iconlist.SelectedItem.ToString().Trim();

                    // The name is compared, ignoring case, against every file in the library
                    // folder, also those that the category filter does not list.
                    foreach (string existing in Directory.GetFiles(directoryselect))
                    {
                        if (string.Equals(Path.GetFileName(existing), filename, StringComparison.OrdinalIgnoreCase))
                        {
                            string exstring;
                            switch (CalriNia.Form1.cureentlanguage)
                            {
                                case 1:
                                    exstring = "该图标名字已被使用。";
                                    break;
                                case 2:
                                    exstring = "該圖標名字已被使用。";
                                    break;
                                case 0:
                                    exstring = "The icon name has already been used! ";
                                    break;
                                default:
                                    exstring = "The icon name has already been used! ";
                                    break;
                            }
                            selfmessagebox mymessagebox1 = new selfmessagebox(exstring + CalriNia.Form1.errorstr + "238)");
                            mymessagebox1.ShowDialog();
                            mymessagebox1.Dispose();

                            return;
                        }
                    }

                    // The copy happens before the category is asked for, so cancelling that dialog
                    // still keeps the file, recorded as Other.
                    File.Copy(openFileDialog1.FileName, directoryselect + "\\" + Path.GetFileName(openFileDialog1.FileName));

                    icon_label myicon_label = new icon_label();
                    if (myicon_label.ShowDialog() == DialogResult.OK)
                    {
                        using (FileStream fs = new FileStream(directoryselect + "\\" + iconlabelfile, FileMode.Append))
                        {
                            StreamWriter bWriter = new StreamWriter(fs);
                            // The line has the same "name,number" form that initiconlabeltable
                            // reads back. For example, a Scene icon lamp.png gives "lamp.png,8".
                            bWriter.WriteLine(Path.GetFileName(openFileDialog1.FileName) + "," + ((int)myicon_label.value).ToString());

                            bWriter.Close();
                            fs.Close();
                        }
                    }
                    else
                    {
                        using (FileStream fs = new FileStream(directoryselect + "\\" + iconlabelfile, FileMode.Append))
                        {
                            StreamWriter bWriter = new StreamWriter(fs);
                            bWriter.WriteLine(Path.GetFileName(openFileDialog1.FileName) + "," + ((int)iconlabel.Other).ToString());

                            bWriter.Close();
                            fs.Close();
                        }
                    }

                    // Clearing and then setting All forces two CheckedChanged events even when All
                    // was already checked. The final refresh shows every category, so the new icon
                    // is visible whatever filter was active.
                    checkBox_all.Checked = false;
                    checkBox_all.Checked = true;
                }
                else
                {
                    string exstring;
                    switch (CalriNia.Form1.cureentlanguage)
                    {
                        case 1://简体中文
                            exstring = "选择的文件无效，请重新选择";
                            break;
                        case 2://繁体中文
                            exstring = "選擇的文件無效，請重新選擇";
                            break;
                        case 0://English
                            exstring = "The file path is invalid!";
                            break;
                        default:
                            exstring = "The file path is invalid!";
                            break;
                    }
                    selfmessagebox mymessagebox1 = new selfmessagebox(exstring + CalriNia.Form1.errorstr + "213)");
                    mymessagebox1.ShowDialog();
                    mymessagebox1.Dispose();
                }
            }
        }

        /// <summary>
        /// Refuses to close without a selection. With MultiSelect off there is at most one selected
        /// item, and its Tag holds the full path from refressiconlist.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (listView_icons.SelectedItems.Count <= 0)
            {
                string exstring;
                switch (CalriNia.Form1.cureentlanguage)
                {
                    case 1://简体中文
                        exstring = "请选择一个图标。";
                        break;
                    case 2://繁体中文
                        exstring = "請選擇一個圖標。";
                        break;
                    case 0://English
                        exstring = "Please select an icon. ";
                        break;
                    default:
                        exstring = "Please select an icon. ";
                        break;
                }
                selfmessagebox mymessagebox1 = new selfmessagebox(exstring + CalriNia.Form1.errorstr + "198)");
                mymessagebox1.ShowDialog();
                mymessagebox1.Dispose();

                return;
            }

            

            selectpathout = listView_icons.SelectedItems[0].Tag.ToString();
            selectnameout = comboBox_iconlist.SelectedItem.ToString();

            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // The outputs are emptied so a caller reading them after Cancel gets empty strings
            // rather than the preselection.
            selectpathout = "";
            selectnameout = "";

            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Focus is moved to the list each time the form is activated, so arrow keys move through
        /// the icons.
        /// </summary>
        private void Icon_set_Activated(object sender, EventArgs e)
        {
            listView_icons.Focus();
        }

        /// <summary>
        /// Code 1 gives Simplified Chinese, 2 Traditional Chinese, and 0 or any other value
        /// English. The same codes are used for CalriNia.Form1.cureentlanguage in the message
        /// boxes.
        /// </summary>
        private void changelanguage(int lg)
        {
            switch (lg)
            {
                case 1://简体中文
                    language_simple();
                    break;
                case 2://繁体中文
                    language_Traditional();
                    break;
                case 0://English
                    language_english();
                    break;
                default:
                    language_english();
                    break;
            }
        }

        /// <summary>
        /// Besides the captions, the checkbox x positions are moved because the English captions
        /// have different widths. Each language method sets all six checkboxes.
        /// </summary>
        private void language_english()
        {
            this.Text = "Icon set";
            this.label1.Text = "Icon List:";

            this.label1.Location = new System.Drawing.Point(7, 15);
            this.button_newlist.Text = "New List";
            this.button_addicon.Text = "Add Icon";
            this.button_OK.Text = "OK";
            this.button_Cancel.Text = "Cancel";
            this.checkBox_all.Text = "All";
            this.checkBox_onoff.Text = "On/Off";
            this.checkBox_pervalue.Text = "Specified Level";
            this.checkBox_value.Text = "Adjustable Level";
            this.checkBox_scene.Text = "Scene";
            this.checkBox_other.Text = "Other";
 
            this.checkBox_all.Location = new System.Drawing.Point(8, 39);
            this.checkBox_onoff.Location = new System.Drawing.Point(54, 39);
            this.checkBox_pervalue.Location = new System.Drawing.Point(119, 39);
            this.checkBox_value.Location = new System.Drawing.Point(237, 39);
            this.checkBox_scene.Location = new System.Drawing.Point(364, 39);
            this.checkBox_other.Location = new System.Drawing.Point(427, 39);
        }

        private void language_simple()
        {
            this.Text = "图标设置";
            this.label1.Text = "图标库:";

            this.label1.Location = new System.Drawing.Point(24, 15);
            this.button_newlist.Text = "新建图标库";
            this.button_addicon.Text = "添加图标";
            this.button_OK.Text = "确定";
            this.button_Cancel.Text = "取消";
            this.checkBox_all.Text = "全部图标";
            this.checkBox_onoff.Text = "开/关";
            this.checkBox_pervalue.Text = "指定等级";
            this.checkBox_value.Text = "可调节等级";
            this.checkBox_scene.Text = "场景";
            this.checkBox_other.Text = "其他";

            this.checkBox_all.Location = new System.Drawing.Point(8, 39);
            this.checkBox_onoff.Location = new System.Drawing.Point(86, 39);
            this.checkBox_pervalue.Location = new System.Drawing.Point(146, 39);
            this.checkBox_value.Location = new System.Drawing.Point(224, 39);
            this.checkBox_scene.Location = new System.Drawing.Point(314, 39);
            this.checkBox_other.Location = new System.Drawing.Point(368, 39);
        }

        private void language_Traditional()
        {
            this.Text = "圖標設置";
            this.label1.Text = "圖標庫:";

            this.label1.Location = new System.Drawing.Point(24, 15);
            this.button_newlist.Text = "新建圖標庫";
            this.button_addicon.Text = "添加圖標";
            this.button_OK.Text = "確定";
            this.button_Cancel.Text = "取消";
            this.checkBox_all.Text = "全部圖標";
            this.checkBox_onoff.Text = "開/關";
            this.checkBox_pervalue.Text = "指定等級";
            this.checkBox_value.Text = "可調節等級";
            this.checkBox_scene.Text = "場景";
            this.checkBox_other.Text ="其他";

            this.checkBox_all.Location = new System.Drawing.Point(8, 39);
            this.checkBox_onoff.Location = new System.Drawing.Point(86, 39);
            this.checkBox_pervalue.Location = new System.Drawing.Point(146, 39);
            this.checkBox_value.Location = new System.Drawing.Point(224, 39);
            this.checkBox_scene.Location = new System.Drawing.Point(314, 39);
            this.checkBox_other.Location = new System.Drawing.Point(368, 39);
        }

        /// <summary>
        /// Sets the five category boxes to match All, then refreshes once. Their handlers are
        /// detached while this happens, so the five changes do not each rebuild the list or write
        /// back to All. They are reattached before the final refresh.
        /// </summary>
        private void checkBox_all_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBox_onoff.CheckedChanged -= new System.EventHandler(this.checkBoxonoff_CheckedChanged);
            this.checkBox_pervalue.CheckedChanged -= new System.EventHandler(this.checkBox_pervalue_CheckedChanged);
            this.checkBox_value.CheckedChanged -= new System.EventHandler(this.checkBox_value_CheckedChanged);
            this.checkBox_scene.CheckedChanged -= new System.EventHandler(this.checkBox_scene_CheckedChanged);
            this.checkBox_other.CheckedChanged -= new System.EventHandler(this.checkBox_other_CheckedChanged);

            if (checkBox_all.Checked == true)
            {
                checkBox_onoff.Checked = true;
                checkBox_pervalue.Checked = true;
                checkBox_value.Checked = true;
                checkBox_scene.Checked = true;
                checkBox_other.Checked = true;
            }
            else
            {
                checkBox_onoff.Checked = false;
                checkBox_pervalue.Checked = false;
                checkBox_value.Checked = false;
                checkBox_scene.Checked = false;
                checkBox_other.Checked = false;
            }

            this.checkBox_onoff.CheckedChanged += new System.EventHandler(this.checkBoxonoff_CheckedChanged);
            this.checkBox_pervalue.CheckedChanged += new System.EventHandler(this.checkBox_pervalue_CheckedChanged);
            this.checkBox_value.CheckedChanged += new System.EventHandler(this.checkBox_value_CheckedChanged);
            this.checkBox_scene.CheckedChanged += new System.EventHandler(this.checkBox_scene_CheckedChanged);
            this.checkBox_other.CheckedChanged += new System.EventHandler(this.checkBox_other_CheckedChanged);


            refressiconlist();
        }

        /// <summary>
        /// Keeps All consistent with the category boxes without running All's handler, which would
        /// overwrite the other boxes. Unchecking this box clears All, and checking it sets All once
        /// all five are checked. The same pattern is used in the next four handlers.
        /// </summary>
        private void checkBoxonoff_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox mCheckBox = (CheckBox)sender;
            if (mCheckBox.Checked == false)
            {
                if (checkBox_all.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = false;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }
            else
            {
                if (checkBox_onoff.Checked == true
                && checkBox_pervalue.Checked == true
                && checkBox_scene.Checked == true
                && checkBox_value.Checked == true
                && checkBox_other.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = true;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }

            // The refresh runs whether or not All changed, so the list always follows the new
            // filter.
            refressiconlist();
        }

        /// <summary>
        /// Same All bookkeeping as the On/Off handler, for the Specified Level box.
        /// </summary>
        private void checkBox_pervalue_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox mCheckBox = (CheckBox)sender;
            if (mCheckBox.Checked == false)
            {
                if (checkBox_all.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = false;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }
            else
            {
                if (checkBox_onoff.Checked == true
                && checkBox_pervalue.Checked == true
                && checkBox_scene.Checked == true
                && checkBox_value.Checked == true
                && checkBox_other.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = true;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }

            refressiconlist();
        }

        /// <summary>
        /// Same All bookkeeping as the On/Off handler, for the Adjustable Level box.
        /// </summary>
        private void checkBox_value_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox mCheckBox = (CheckBox)sender;
            if (mCheckBox.Checked == false)
            {
                if (checkBox_all.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = false;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }
            else
            {
                if (checkBox_onoff.Checked == true
                && checkBox_pervalue.Checked == true
                && checkBox_scene.Checked == true
                && checkBox_value.Checked == true
                && checkBox_other.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = true;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }

            refressiconlist();
        }

        /// <summary>
        /// Same All bookkeeping as the On/Off handler, for the Scene box.
        /// </summary>
        private void checkBox_scene_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox mCheckBox = (CheckBox)sender;
            if (mCheckBox.Checked == false)
            {
                if (checkBox_all.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = false;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }
            else
            {
                if (checkBox_onoff.Checked == true
                && checkBox_pervalue.Checked == true
                && checkBox_scene.Checked == true
                && checkBox_value.Checked == true
                && checkBox_other.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = true;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }

            refressiconlist();
        }

        /// <summary>
        /// Same All bookkeeping as the On/Off handler, for the Other box, which also covers icons
        /// with no row in label.txt.
        /// </summary>
        private void checkBox_other_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox mCheckBox = (CheckBox)sender;
            if (mCheckBox.Checked == false)
            {
                if (checkBox_all.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = false;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }
            else
            {
                if (checkBox_onoff.Checked == true
                && checkBox_pervalue.Checked == true
                && checkBox_scene.Checked == true
                && checkBox_value.Checked == true
                && checkBox_other.Checked == true)
                {
                    checkBox_all.CheckedChanged -= new System.EventHandler(this.checkBox_all_CheckedChanged);
                    checkBox_all.Checked = true;
                    checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
                }
            }

            refressiconlist();
        }

        /// <summary>
        /// components owns imageList_icons, so the thumbnails are released with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with all six checkboxes starting checked. Checked is set before each
        /// CheckedChanged handler is attached, so nothing refreshes here. The 70x70 ImageList size
        /// is what creaticonimage scales to, and the captions set here are replaced by
        /// changelanguage in Icon_set_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Icon_set));
            this.button_newlist = new System.Windows.Forms.Button();
            this.button_addicon = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_iconlist = new System.Windows.Forms.ComboBox();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.listView_icons = new System.Windows.Forms.ListView();
            this.imageList_icons = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.checkBox_all = new System.Windows.Forms.CheckBox();
            this.checkBox_onoff = new System.Windows.Forms.CheckBox();
            this.checkBox_pervalue = new System.Windows.Forms.CheckBox();
            this.checkBox_scene = new System.Windows.Forms.CheckBox();
            this.checkBox_value = new System.Windows.Forms.CheckBox();
            this.checkBox_other = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // button_newlist
            // 
            this.button_newlist.Location = new System.Drawing.Point(254, 10);
            this.button_newlist.Name = "button_newlist";
            this.button_newlist.Size = new System.Drawing.Size(75, 23);
            this.button_newlist.TabIndex = 11;
            this.button_newlist.Text = "新建...";
            this.button_newlist.UseVisualStyleBackColor = true;
            this.button_newlist.Click += new System.EventHandler(this.button_newlist_Click);
            // 
            // button_addicon
            // 
            this.button_addicon.Location = new System.Drawing.Point(335, 10);
            this.button_addicon.Name = "button_addicon";
            this.button_addicon.Size = new System.Drawing.Size(75, 23);
            this.button_addicon.TabIndex = 10;
            this.button_addicon.Text = "添加图标";
            this.button_addicon.UseVisualStyleBackColor = true;
            this.button_addicon.Click += new System.EventHandler(this.button_addicon_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "Icon List:";
            // 
            // comboBox_iconlist
            // 
            this.comboBox_iconlist.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_iconlist.FormattingEnabled = true;
            this.comboBox_iconlist.Location = new System.Drawing.Point(72, 12);
            this.comboBox_iconlist.Name = "comboBox_iconlist";
            this.comboBox_iconlist.Size = new System.Drawing.Size(176, 20);
            this.comboBox_iconlist.TabIndex = 12;
            this.comboBox_iconlist.SelectedIndexChanged += new System.EventHandler(this.comboBox_iconlist_SelectedIndexChanged);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(494, 342);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 14;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(401, 342);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 13;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // listView_icons
            // 
            this.listView_icons.FullRowSelect = true;
            this.listView_icons.HideSelection = false;
            this.listView_icons.LargeImageList = this.imageList_icons;
            this.listView_icons.Location = new System.Drawing.Point(7, 58);
            this.listView_icons.MultiSelect = false;
            this.listView_icons.Name = "listView_icons";
            this.listView_icons.Size = new System.Drawing.Size(592, 273);
            this.listView_icons.TabIndex = 15;
            this.listView_icons.UseCompatibleStateImageBehavior = false;
            // 
            // imageList_icons
            // 
            this.imageList_icons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_icons.ImageSize = new System.Drawing.Size(70, 70);
            this.imageList_icons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // checkBox_all
            // 
            this.checkBox_all.AutoSize = true;
            this.checkBox_all.Checked = true;
            this.checkBox_all.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_all.Location = new System.Drawing.Point(8, 39);
            this.checkBox_all.Name = "checkBox_all";
            this.checkBox_all.Size = new System.Drawing.Size(42, 16);
            this.checkBox_all.TabIndex = 16;
            this.checkBox_all.Text = "All";
            this.checkBox_all.UseVisualStyleBackColor = true;
            this.checkBox_all.CheckedChanged += new System.EventHandler(this.checkBox_all_CheckedChanged);
            // 
            // checkBox_onoff
            // 
            this.checkBox_onoff.AutoSize = true;
            this.checkBox_onoff.Checked = true;
            this.checkBox_onoff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_onoff.Location = new System.Drawing.Point(54, 39);
            this.checkBox_onoff.Name = "checkBox_onoff";
            this.checkBox_onoff.Size = new System.Drawing.Size(60, 16);
            this.checkBox_onoff.TabIndex = 17;
            this.checkBox_onoff.Text = "On/Off";
            this.checkBox_onoff.UseVisualStyleBackColor = true;
            this.checkBox_onoff.CheckedChanged += new System.EventHandler(this.checkBoxonoff_CheckedChanged);
            // 
            // checkBox_pervalue
            // 
            this.checkBox_pervalue.AutoSize = true;
            this.checkBox_pervalue.Checked = true;
            this.checkBox_pervalue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_pervalue.Location = new System.Drawing.Point(119, 39);
            this.checkBox_pervalue.Name = "checkBox_pervalue";
            this.checkBox_pervalue.Size = new System.Drawing.Size(114, 16);
            this.checkBox_pervalue.TabIndex = 18;
            this.checkBox_pervalue.Text = "Specified Level";
            this.checkBox_pervalue.UseVisualStyleBackColor = true;
            this.checkBox_pervalue.CheckedChanged += new System.EventHandler(this.checkBox_pervalue_CheckedChanged);
            // 
            // checkBox_scene
            // 
            this.checkBox_scene.AutoSize = true;
            this.checkBox_scene.Checked = true;
            this.checkBox_scene.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_scene.Location = new System.Drawing.Point(364, 39);
            this.checkBox_scene.Name = "checkBox_scene";
            this.checkBox_scene.Size = new System.Drawing.Size(54, 16);
            this.checkBox_scene.TabIndex = 19;
            this.checkBox_scene.Text = "Scene";
            this.checkBox_scene.UseVisualStyleBackColor = true;
            this.checkBox_scene.CheckedChanged += new System.EventHandler(this.checkBox_scene_CheckedChanged);
            // 
            // checkBox_value
            // 
            this.checkBox_value.AutoSize = true;
            this.checkBox_value.Checked = true;
            this.checkBox_value.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_value.Location = new System.Drawing.Point(237, 39);
            this.checkBox_value.Name = "checkBox_value";
            this.checkBox_value.Size = new System.Drawing.Size(120, 16);
            this.checkBox_value.TabIndex = 20;
            this.checkBox_value.Text = "Adjustable Level";
            this.checkBox_value.UseVisualStyleBackColor = true;
            this.checkBox_value.CheckedChanged += new System.EventHandler(this.checkBox_value_CheckedChanged);
            // 
            // checkBox_other
            // 
            this.checkBox_other.AutoSize = true;
            this.checkBox_other.Checked = true;
            this.checkBox_other.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_other.Location = new System.Drawing.Point(427, 39);
            this.checkBox_other.Name = "checkBox_other";
            this.checkBox_other.Size = new System.Drawing.Size(54, 16);
            this.checkBox_other.TabIndex = 21;
            this.checkBox_other.Text = "Other";
            this.checkBox_other.UseVisualStyleBackColor = true;
            this.checkBox_other.CheckedChanged += new System.EventHandler(this.checkBox_other_CheckedChanged);
            // 
            // Icon_set
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 373);
            this.Controls.Add(this.checkBox_other);
            this.Controls.Add(this.checkBox_value);
            this.Controls.Add(this.checkBox_scene);
            this.Controls.Add(this.checkBox_pervalue);
            this.Controls.Add(this.checkBox_onoff);
            this.Controls.Add(this.checkBox_all);
            this.Controls.Add(this.listView_icons);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_newlist);
            this.Controls.Add(this.button_addicon);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_iconlist);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Icon_set";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Icon set";
            this.Activated += new System.EventHandler(this.Icon_set_Activated);
            this.Load += new System.EventHandler(this.Icon_set_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
