/*
 * Lets the user pick a background colour, with a transparency level, from 15-slot colour libraries
 * stored as "*.color" text files under the data path, and returns the choice through the public
 * Colorandstruct. On Load the form sets its language, rebuilds the library list with load(), then
 * tries to select the colour it was given, pushing it onto the front of the "editor" library when
 * no slot matches. Clicking a slot, changing library, moving the track bar and typing in the text
 * box keep the panels, RGB labels and transparency controls in step. OK writes the editor library
 * back to disk and saves the library and slot indexes to CalriNia.Form1.agosecaiku so the next
 * load() reopens them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LCDpingbianji
{
    public partial class BEIJIANSEXUANZE : Form
    {
        /// <summary>
        /// Folder scanned by load() and written by OK, Save as and Delete; each library is one file
        /// named "&lt;library&gt;.color" here.
        /// </summary>
        string color_path = CalriNia.Form1.datapath + "\\color\\";//色彩库路径
        /// <summary>
        /// Slots per library; it matches the 15 panels, and the 14/15 limits in the Load handler
        /// assume this value.
        /// </summary>
        int colorcount = 15;                                                    //最大色彩容量
        /// <summary>
        /// One-based number of the selected slot, so it maps straight to the panel name "panel" +
        /// BorderStyleindex; it starts at 1 because the designer places the check box in panel1.
        /// </summary>
        int BorderStyleindex = 1;                                           //当前选择的色块位置
        /// <summary>
        /// One entry per "*.color" file, rebuilt by every load(); entries whose name stayed empty
        /// or null are never listed.
        /// </summary>
        color_struct[] colorclass = null;                                   //颜色列表
        /// <summary>
        /// Filled by the constructor as the colour to preselect and overwritten by OK; the caller
        /// reads it back through returncolor().
        /// </summary>
        public Colorandstruct colorandstruct;                 
        /// <summary>
        /// Working colour for the selected slot; OK folds the track-bar transparency into its
        /// alpha.
        /// </summary>
        System.Drawing.Color color;                                          //取色板入口                                  
        /// <summary>
        /// Result handed to and from the caller: the colour including alpha, the library name it
        /// came from, and its one-based slot number from 1 to 15.
        /// </summary>
        public struct Colorandstruct
        {
            public System.Drawing.Color color;
            public string name;
            public int index;

        }
        /// <summary>
        /// One library as held in memory: its file name without extension and its colcount colours,
        /// all read with alpha 255.
        /// </summary>
        private struct color_struct                                         //自定义色彩库
        {
            public string name;
            public System.Drawing.Color[] color;
        }

        /// <summary>
        /// With this constructor colorandstruct keeps its default value, whose colour is
        /// Color.Empty, so Load only runs load() and restores the last library and slot.
        /// </summary>
        public BEIJIANSEXUANZE()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The given value decides which library and slot Load preselects; see the branches in
        /// BEIJIANSEXUANZE_Load.
        /// </summary>
        public BEIJIANSEXUANZE(Colorandstruct cas)
        {
            InitializeComponent();
            colorandstruct = cas;
        }
        /// <summary>
        /// Before OK this returns the value passed to the constructor; after OK it holds the picked
        /// colour, library name and slot.
        /// </summary>
        public Colorandstruct returncolor()
        {
            return colorandstruct;
        }

        /// <summary>
        /// 加载色彩库
        /// </summary>
        private void load()
        {
            // Rebuilds both the array and the combo box from scratch, so it can be called again
            // after a file is saved or deleted.
            colorclass = null;
            comboBox_selectcolor.Items.Clear();
            string[] colorfile = Directory.GetFiles(color_path, "*.color", SearchOption.TopDirectoryOnly);      //获取色彩库目录下所有色彩文件（*.color）
            // Sized for every file found; files that fail to parse reuse a slot (see the catch),
            // so trailing entries can stay nameless.
            colorclass = new color_struct[colorfile.Count<string>()];
            // i walks the files while j is the next free entry, so a failed file does not leave a
            // hole in the middle of colorclass.
            for (int i = 0, j = 0; i < colorfile.Count<string>(); i++)
            {
                try
                {

                    // For the "editor" library all slots are first set to opaque white, so a short
                    // editor file still yields 15 colours: with 3 lines, slots 4 to 15 stay white.
                    colorclass[j].color = new System.Drawing.Color[colorcount];
                    //查找色彩库编辑器编辑色库的颜色
                    if (Path.GetFileName(colorfile[i]).Replace(".color", "") == "editor")
                    {
                        for (int k = 0; k < colorcount; k++)
                        {

                            colorclass[j].color[k] = System.Drawing.Color.FromArgb(255, 255, 255, 255);

                        }
                    }
                    // Each line holds one colour as decimal "R,G,B".
                    FileStream fo = new FileStream(colorfile[i], FileMode.Open);
                    StreamReader gt = new StreamReader(fo);
                    string s;
                    for (int n = 0; n < colorcount; n++)
                    {
                        // ReadLine gives null at end of file, so a missing line is handled by the
                        // same branch as a blank one.
                        s = gt.ReadLine();
                        if (!string.IsNullOrWhiteSpace(s))
                        {
                            // int.Parse or FromArgb throwing on a bad or out-of-range value lands
                            // in the catch, which drops the whole file.
                            int a = int.Parse(s.Split(',')[0]);
                            int b = int.Parse(s.Split(',')[1]);
                            int c = int.Parse(s.Split(',')[2]);
                            colorclass[j].color[n] = System.Drawing.Color.FromArgb(255, a, b, c);
                        }
                        else//如果文件中记录的色彩数小于15,将丢跳过空颜色
                        {
                            // The editor library is named even when its file is short; any other
                            // file stopping early keeps no name and is not listed.
                            if (Path.GetFileName(colorfile[i]).Replace(".color", "") == "editor")
                            {
                                colorclass[j].name = Path.GetFileName(colorfile[i]).Replace(".color", "");
                            }
                            break;
                        }
                        // A normal library gets its name only after all 15 colours were read; the
                        // editor library is named on its first colour.
                        if (n == colorcount - 1 || Path.GetFileName(colorfile[i]).Replace(".color", "") == "editor")
                        {
                            colorclass[j].name = Path.GetFileName(colorfile[i]).Replace(".color", "");

                        }
                    }
                    fo.Close();
                }
                catch
                {
                    // The empty name plus j-- cancels the j++ below, so the next file overwrites
                    // this entry.
                    colorclass[j].name = "";
                    j--;
                }
                j++;
            }
            // Fills the combo box with the named libraries in file order; "editor" is left out
            // here and added last, so its index equals the number of listed libraries.
            for (int i = 0; i < colorfile.Count<string>(); i++)
            {
                if (!string.IsNullOrWhiteSpace(colorclass[i].name) && colorclass[i].name != "editor")
                {
                    comboBox_selectcolor.Items.Add(colorclass[i].name);
                }
            }
            // "editor" is always present in the list, whether or not editor.color was read.
            comboBox_selectcolor.Items.Add("editor");
            // Restores the library and slot remembered by the last OK when both indexes still fit;
            // changing SelectedIndex raises SelectedIndexChanged, which repaints the panels before
            // the slot is clicked.
            if (CalriNia.Form1.agosecaiku[0] < comboBox_selectcolor.Items.Count && CalriNia.Form1.agosecaiku[0] >= 0)
            {

                comboBox_selectcolor.SelectedIndex = CalriNia.Form1.agosecaiku[0];
                if (CalriNia.Form1.agosecaiku[1] < this.flowLayoutPanel1.Controls.Count && CalriNia.Form1.agosecaiku[1] >= 0)
                {
                    // agosecaiku[1] is zero-based, so stored 4 selects panel5.
                    panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + (CalriNia.Form1.agosecaiku[1] + 1).ToString()]);
                }
            }
            else
            {
                // Without a usable stored index the first list entry is shown, which also repaints
                // the panels through SelectedIndexChanged.
                comboBox_selectcolor.SelectedIndex = 0;
            }

        }

        private void BEIJIANSEXUANZE_Load(object sender, EventArgs e)
        {
            //设置初始显示语言
            int lan = 0;
            // The language code from CalriNia.contorl.readlanguage picks the label texts and
            // layout below.
            lan = CalriNia.contorl.readlanguage();
            changelanguage(lan);

            // Libraries must be loaded before the incoming colour can be matched against them.
            load();
            // Full case: a colour, a library name and a slot from 1 to 15 were all supplied.
            if (!colorandstruct.color.IsEmpty && !string.IsNullOrWhiteSpace(colorandstruct.name) && colorandstruct.index > 0 && colorandstruct.index < 16)//输入有效颜色、有效库名、有效位置
            {
                // Incoming colour comes from the editor library itself.
                if ("editor" == colorandstruct.name)
                {
                    comboBox_selectcolor.SelectedItem = "editor";
                    for (int g = 0; g < colorclass.Count<color_struct>(); g++)
                    {
                        if (colorclass[g].name == "editor")
                        {
                            // The candidate is rebuilt with the stored alpha and the incoming RGB,
                            // so only red, green and blue decide the match.
                            if (colorclass[g].color[colorandstruct.index - 1] == System.Drawing.Color.FromArgb(colorclass[g].color[colorandstruct.index - 1].A, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B))
                            {
                                panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + colorandstruct.index.ToString()]);
                                // Converts alpha back to a transparency percent: A = 191 gives 191
                                // / 2.55 = 74.9, then (int)(100 - 74.9) = 25. Setting the text
                                // fires textBox_X_TextChanged, which moves the track bar and so
                                // reapplies that transparency to the selected panel.
                                textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                            }
                            else
                            {
                                // The slot no longer holds the colour, so all 15 editor slots are
                                // searched; reaching i == 14 without a match inserts the colour
                                // instead.
                                for (int i = 0; i < 15; i++)
                                {
                                    if (colorclass[g].color[i] == System.Drawing.Color.FromArgb(colorclass[g].color[i].A, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B))
                                    {
                                        panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + (i + 1).ToString()]);
                                        textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                        break;
                                    }
                                    else if (i == 14)
                                    {
                                        // Shifts slots 1 to 14 one place right, so slot 15's
                                        // colour is dropped, then puts the new colour opaque into
                                        // slot 1 and selects it.
                                        for (int j = 14; j > 0; j--)
                                        {
                                            colorclass[g].color[j] = colorclass[g].color[j - 1];
                                            ((Panel)this.flowLayoutPanel1.Controls["panel" + (j + 1).ToString()]).BackColor = colorclass[g].color[j];
                                        }
                                        colorclass[g].color[0] = System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B);
                                        ((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]).BackColor = colorclass[g].color[0];
                                        // panel_MouseClick reads the colour back from colorclass,
                                        // so the array entry must be written before this click.
                                        panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]);
                                        textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Looks for the named library; it matches when the given slot still holds the
                    // RGB, otherwise the colour goes to the front of the editor library.
                    for (int g = 0; g < colorclass.Count<color_struct>(); g++)
                    {
                        if (colorclass[g].name == colorandstruct.name)
                        {
                            // Same RGB-only comparison as above, against the given slot of the
                            // named library.
                            if (colorclass[g].color[colorandstruct.index - 1] == System.Drawing.Color.FromArgb(colorclass[g].color[colorandstruct.index - 1].A, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B))
                            {
                                comboBox_selectcolor.SelectedItem = colorclass[g].name;
                                panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + colorandstruct.index.ToString()]);
                                textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                            }
                            else
                            {
                                // The combo box is switched first so the repaint from
                                // SelectedIndexChanged happens before the shift, and
                                // panel_MouseClick then reads colours from the editor entry.
                                comboBox_selectcolor.SelectedItem = "editor";
                                for (int i = 0; i < colorclass.Count<color_struct>(); i++)
                                {
                                    if (colorclass[i].name == "editor")
                                    {
                                        for (int j = 14; j > 0; j--)
                                        {
                                            colorclass[i].color[j] = colorclass[i].color[j - 1];
                                            ((Panel)this.flowLayoutPanel1.Controls["panel" + (j + 1).ToString()]).BackColor = colorclass[i].color[j];
                                        }
                                        colorclass[i].color[0] = System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B);
                                        ((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]).BackColor = colorclass[i].color[0];
                                        panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]);
                                        textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                    }
                                }
                            }
                            // Stops after the first library with that name; the branch below is
                            // reached only when the last entry was checked without a match.
                            break;
                        }
                        else if (g == colorclass.Count<color_struct>() - 1)
                        {
                            // The named library was not found, so the colour is pushed onto the
                            // front of the editor library in the same way.
                            comboBox_selectcolor.SelectedItem = "editor";
                            for (int i = 0; i < colorclass.Count<color_struct>(); i++)
                            {
                                if (colorclass[i].name == "editor")
                                {
                                    for (int k = 14; k > 0; k--)
                                    {
                                        colorclass[i].color[k] = colorclass[i].color[k - 1];
                                        ((Panel)this.flowLayoutPanel1.Controls["panel" + (k + 1).ToString()]).BackColor = colorclass[i].color[k];
                                    }
                                    colorclass[i].color[0] = System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B);
                                    ((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]).BackColor = colorclass[i].color[0];
                                    panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]);
                                    textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                }
                            }
                        }
                    }
                }

            }
            else if (colorandstruct.color.IsEmpty)
            {
                // No colour was given; the selection restored by load() stays as it is.
                return; //没有初始值
            }
            else  //输入颜色有效，但其它无效
            {
                // A colour without a library name is only looked up in the editor library.
                if (string.IsNullOrWhiteSpace(colorandstruct.name))//如果颜色名无效
                {
                    if (comboBox_selectcolor.Items.Contains("editor"))
                    {
                        comboBox_selectcolor.SelectedItem = "editor";
                        for (int g = 0; g < colorclass.Count<color_struct>(); g++)
                        {
                            if (colorclass[g].name == "editor")
                            {
                                for (int i = 0; i < 15; i++)
                                {
                                    // This comparison demands alpha 255 with the incoming RGB,
                                    // which matches every colour read by load().
                                    if (colorclass[g].color[i] == System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B))
                                    {
                                        ((Panel)this.flowLayoutPanel1.Controls["panel" + (i + 1).ToString()]).BackColor = colorclass[g].color[i];
                                        panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + (i + 1).ToString()]);
                                        textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                        break;
                                    }
                                    else if (i == 14)
                                    {
                                        for (int j = 14; j > 0; j--)
                                        {
                                            colorclass[g].color[j] = colorclass[g].color[j - 1];
                                            ((Panel)this.flowLayoutPanel1.Controls["panel" + (j + 1).ToString()]).BackColor = colorclass[g].color[j];
                                        }
                                        colorclass[g].color[0] = System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B);
                                        ((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]).BackColor = colorclass[g].color[0];
                                        panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]);
                                        textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A library name but an invalid slot: every slot of that library is searched
                    // for the RGB.
                    for (int g = 0; g < colorclass.Count<color_struct>(); g++)
                    {
                        if (colorclass[g].name == colorandstruct.name)
                        {
                            for (int i = 0; i < 15; i++)
                            {
                                // On a match the library and the first matching slot are selected.
                                if (colorclass[g].color[i] == System.Drawing.Color.FromArgb(colorclass[g].color[i].A, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B))
                                {
                                    comboBox_selectcolor.SelectedItem = colorandstruct.name;
                                    panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + (i + 1).ToString()]);
                                    textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                    break;
                                }
                                else if (i == 14)
                                {
                                    // No slot matched, so the colour is inserted at the front of
                                    // the editor library as in the other branches.
                                    comboBox_selectcolor.SelectedItem = "editor";
                                    for (int m = 0; m < colorclass.Count<color_struct>(); m++)
                                    {
                                        if (colorclass[m].name == "editor")
                                        {
                                            for (int j = 14; j > 0; j--)
                                            {
                                                colorclass[m].color[j] = colorclass[m].color[j - 1];
                                                ((Panel)this.flowLayoutPanel1.Controls["panel" + (j + 1).ToString()]).BackColor = colorclass[m].color[j];
                                            }
                                            colorclass[m].color[0] = System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B);
                                            ((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]).BackColor = colorclass[m].color[0];
                                            panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]);
                                            textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        else if (g == colorclass.Count<color_struct>() - 1)
                        {
                            // The named library does not exist: the editor library is searched for
                            // an opaque match first and the colour is inserted only if none is
                            // found.
                            comboBox_selectcolor.SelectedItem = "editor";
                            for (int i = 0; i < colorclass.Count<color_struct>(); i++)
                            {
                                if (colorclass[i].name == "editor")
                                {
                                    for (int j = 0; j < colorcount; j++)
                                    {
                                        // j runs to colorcount but the insert branch tests j ==
                                        // 14, which only coincide while colorcount is 15.
                                        if (colorclass[i].color[j] == System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B))
                                        {
                                            ((Panel)this.flowLayoutPanel1.Controls["panel" + (j + 1).ToString()]).BackColor = colorclass[i].color[j];
                                            panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + (j + 1).ToString()]);
                                            textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                            break;
                                        }
                                        else if (j == 14)
                                        {
                                            for (int k = 14; k > 0; k--)
                                            {
                                                colorclass[i].color[k] = colorclass[i].color[k - 1];
                                                ((Panel)this.flowLayoutPanel1.Controls["panel" + (k + 1).ToString()]).BackColor = colorclass[i].color[k];
                                            }
                                            colorclass[i].color[0] = System.Drawing.Color.FromArgb(255, colorandstruct.color.R, colorandstruct.color.G, colorandstruct.color.B);
                                            ((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]).BackColor = colorclass[i].color[0];
                                            panel_MouseClick((Panel)this.flowLayoutPanel1.Controls["panel" + 1.ToString()]);
                                            textBox_X.Text = ((int)(100 - colorandstruct.color.A / 2.55)).ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


        }
        /// <summary>
        /// 颜色库改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox_selectcolor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Paints the 15 panels from the library whose name equals the selected item; when no
            // entry has that name the panels keep their colours. BorderStyleindex is not changed,
            // so the same slot position stays selected in the new library.
            for (int j = 0; j < colorclass.Count<color_struct>(); j++)
            {
                if (colorclass[j].name == comboBox_selectcolor.SelectedItem.ToString())
                {
                    for (int i = 0; i < colorcount; i++)
                    {
                        this.flowLayoutPanel1.Controls["panel" + (1 + i).ToString()].BackColor = colorclass[j].color[i];
                    }
                    break;
                }
            }
            //设置当前选色板
            color = checkBox_selected.Parent.BackColor;
            // color was just read from the panel that holds the check box, i.e. the selected slot,
            // and shown as R, G and B.
            label_R.Text = color.R.ToString();
            label_G.Text = color.G.ToString();
            label_B.Text = color.B.ToString();
            // The handler is detached so setting Value does not repaint the panel; an opaque
            // colour (A = 255) gives (int)(100 - 100) = 0.
            trackBar_透明度.ValueChanged -= trackBar_透明度_Scroll;
            trackBar_透明度.Value = (int)(100 - color.A / 2.55);
            trackBar_透明度.ValueChanged += trackBar_透明度_Scroll;

            textBox_X.TextChanged -= textBox_X_TextChanged;
            textBox_X.Text = trackBar_透明度.Value.ToString();
            textBox_X.TextChanged += textBox_X_TextChanged;
            //查找色彩库中色彩文件，编辑器颜色可以修改
            if (comboBox_selectcolor.SelectedItem.ToString() == "editor")
            {
                // Only the editor library can be edited and saved under a new name; the other
                // libraries can only be deleted, so editor.color is never deleted here.
                button_自定义.Enabled = true;
                button_新建.Enabled = true;
                button_删除.Enabled = false;
            }
            else
            {
                button_自定义.Enabled = false;
                button_新建.Enabled = false;
                button_删除.Enabled = true;
            }
        }
        /// <summary>
        /// 颜色方格鼠标单击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Shared MouseClick handler wired to all 15 panels.
            panel_MouseClick((Panel)sender);
        }
        private void panel_MouseClick(Panel sender)
        {

            // The previous slot's number is kept so its frame and colour can be reset after the
            // new slot is taken.
            int lastindex = BorderStyleindex;
            ((Panel)this.flowLayoutPanel1.Controls["panel" + lastindex.ToString()]).BorderStyle = BorderStyle.FixedSingle;//取消上个方格的选中样式
            // The 3D frame and the check box, moved into the clicked panel, mark the selection;
            // SelectedIndexChanged later finds the slot through the check box's parent.
            sender.BorderStyle = BorderStyle.Fixed3D; //设置选中方格的相框样式
            checkBox_selected.Parent = sender;
            // Panel names run "panel1" to "panel15", so "panel7" gives slot 7.
            BorderStyleindex = int.Parse(sender.Name.Replace("panel", ""));//取出当前点击的颜色方格的序号
            // Takes the slot's colour from the selected library and puts the previous panel back
            // to its stored colour, removing any transparency preview set by the track bar.
            for (int j = 0; j < colorclass.Count<color_struct>(); j++)
            {
                if (colorclass[j].name == comboBox_selectcolor.SelectedItem.ToString())
                {
                    color = colorclass[j].color[BorderStyleindex - 1];
                    label_R.Text = color.R.ToString();
                    label_G.Text = color.G.ToString();
                    label_B.Text = color.B.ToString();
                    ((Panel)this.flowLayoutPanel1.Controls["panel" + lastindex.ToString()]).BackColor = colorclass[j].color[lastindex - 1];
                    break;
                }
            }
            // The clicked panel shows the stored colour; if no library matched, color keeps its
            // old value.
            sender.BackColor = this.color;
            // Library colours are opaque, so this usually resets transparency to 0 without raising
            // the repaint handler.
            trackBar_透明度.ValueChanged -= trackBar_透明度_Scroll;
            trackBar_透明度.Value = (int)(100 - color.A / 2.55);
            trackBar_透明度.ValueChanged += trackBar_透明度_Scroll;

            textBox_X.TextChanged -= textBox_X_TextChanged;
            textBox_X.Text = trackBar_透明度.Value.ToString();
            textBox_X.TextChanged += textBox_X_TextChanged;
            //查找色彩库中色彩文件，编辑器颜色可以修改
            if (comboBox_selectcolor.SelectedItem.ToString() == "editor")
            {
                // Custom colours are allowed only for editor slots.
                button_自定义.Enabled = true;
            }
            else
            {
                button_自定义.Enabled = false;
            }
        }

        /// <summary>
        /// 色盘选色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_自定义_Click(object sender, EventArgs e)
        {
            // The chosen colour replaces both the selected panel and the same slot of the editor
            // library; the track bar is left as it is and its transparency is applied again on OK.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                ((Panel)this.flowLayoutPanel1.Controls["panel" + BorderStyleindex.ToString()]).BackColor = colorDialog1.Color;//改变方格颜色
                for (int j = 0; j < colorclass.Count<color_struct>(); j++)
                {
                    if (colorclass[j].name == "editor")
                    {
                        colorclass[j].color[BorderStyleindex - 1] = colorDialog1.Color;
                        break;
                    }
                }
                color = colorDialog1.Color;
                label_R.Text = color.R.ToString();
                label_G.Text = color.G.ToString();
                label_B.Text = color.B.ToString();
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_取消_Click(object sender, EventArgs e)
        {
            // Closes the modal form without touching colorandstruct or agosecaiku.
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_确定_Click(object sender, EventArgs e)
        {
            // The panel colour is taken and its alpha rebuilt from the track bar: value 25 gives
            // (100 - 25) * 2.55 = 191.25, so alpha 191; value 100 gives alpha 0.
            color = ((Panel)this.flowLayoutPanel1.Controls["panel" + BorderStyleindex.ToString()]).BackColor;
            color = System.Drawing.Color.FromArgb((int)((100 - trackBar_透明度.Value) * 2.55), color.R, color.G, color.B);
            label_R.Text = color.R.ToString();
            label_G.Text = color.G.ToString();
            label_B.Text = color.B.ToString();
            // Only the editor library is saved on OK, so slots changed by Custom or by inserted
            // colours persist.
            if ("editor" == (string)comboBox_selectcolor.SelectedItem)//如果是编辑器存储，直接写入文件
            {
                // FileMode.Create truncates any existing editor.color before writing.
                FileStream fs = new FileStream(color_path + "editor.color", FileMode.Create);
                StreamWriter @as = new StreamWriter(fs);
                for (int g = 0; g < colorclass.Count<color_struct>(); g++)
                {
                    if (colorclass[g].name == "editor")
                    {
                        for (int i = 0; i < colorcount; i++)
                        {
                            // Alpha is not written; transparency lives only in the returned
                            // colour.
                            @as.WriteLine(colorclass[g].color[i].R.ToString() + "," + colorclass[g].color[i].G.ToString() + "," + colorclass[g].color[i].B.ToString());

                        }
                        @as.Flush();
                        fs.Close();
                        break;
                    }
                }
            }
            // Remembered in the shared static array so the next load() in any instance of this
            // form reopens this library and slot; the slot is stored zero-based.
            CalriNia.Form1.agosecaiku[0] = comboBox_selectcolor.SelectedIndex;
            CalriNia.Form1.agosecaiku[1] = BorderStyleindex - 1;
            // The caller gets the colour with alpha, the library name and the one-based slot
            // through returncolor().
            this.colorandstruct.color = color;
            this.colorandstruct.name = comboBox_selectcolor.SelectedItem.ToString();
            this.colorandstruct.index = BorderStyleindex;
            // Setting DialogResult closes the form when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_新建_Click(object sender, EventArgs e)
        {
            // Asks for a library name and saves the 15 colours currently shown as a new library
            // file.
            LCDpingbianji.secaiming sm = new secaiming();//另存为窗体
            if (sm.ShowDialog() == DialogResult.OK)
            {
                // FileMode.Create replaces an existing library with the same name.
                FileStream fs = new FileStream(color_path + sm.retrurn_name() + ".color", System.IO.FileMode.Create);
                StreamWriter @as = new StreamWriter(fs);
                Color ds;
                for (int n = 0; n < colorcount; n++)
                {
                    // Panel colours are written rather than colorclass, so edits seen on screen
                    // are what is saved; alpha is not written.
                    ds = this.flowLayoutPanel1.Controls["panel" + (n + 1).ToString()].BackColor;
                    @as.WriteLine(ds.R.ToString() + "," + ds.G.ToString() + "," + ds.B.ToString());
                }
                @as.Flush();
                @as.Close();
                fs.Close();
                // Reloads so the new file appears in the list, then selects it, which repaints the
                // panels from the file just written.
                load();
                comboBox_selectcolor.SelectedItem = sm.retrurn_name();
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_删除_Click(object sender, EventArgs e)
        {
            string str5646, str56746;
            // Language codes used throughout: 1 simplified Chinese, 2 traditional Chinese, 0 or
            // anything else English.
            switch (CalriNia.Form1.cureentlanguage)
            {
                case 1:
                    str5646 = "删除“" + comboBox_selectcolor.SelectedItem.ToString() + "”";
                    str56746 = "删除提示";

                    break;

                case 2:
                    str5646 = "刪除“" + comboBox_selectcolor.SelectedItem.ToString() + "”";
                    str56746 = "刪除提示";

                    break;

                case 0:
                    str5646 = "Delete“" + comboBox_selectcolor.SelectedItem.ToString() + "”";
                    str56746 = "Sure to delete";

                    break;

                default:
                    str5646 = "Delete“" + comboBox_selectcolor.SelectedItem.ToString() + "”";
                    str56746 = "Sure to delete";

                    break;
            }
            //删除按键确认操作窗口
            selfmessagebox selfmsgbox = new selfmessagebox(str5646, str56746, selfmessagebox.mesbuttontype.OKCancel);
            // The confirmation result is kept before the box is disposed; only OK goes on to
            // delete.
            DialogResult msgbrstr = new DialogResult();
            msgbrstr = selfmsgbox.ShowDialog();
            selfmsgbox.Dispose();//释放自定义窗口
            // After the file is deleted, load() rebuilds the list and selects the remembered or
            // first library.
            if (msgbrstr == DialogResult.OK)
            {
                //删除色彩文件
                File.Delete(color_path +comboBox_selectcolor.SelectedItem.ToString() + ".color");
                load();
            }

        }
        /// <summary>
        /// 透明度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_透明度_Scroll(object sender, EventArgs e)
        {
            // Wired to ValueChanged, so it runs both for dragging and for code that sets Value
            // with the handler attached.
            System.Drawing.Color de = ((Panel)this.flowLayoutPanel1.Controls["panel" + BorderStyleindex.ToString()]).BackColor;
            // Track-bar value is transparency percent, so alpha falls as it rises: 50 gives 50 *
            // 2.55 = 127.5, cast to 127.
            de = System.Drawing.Color.FromArgb((int)((100 - trackBar_透明度.Value) * 2.55), de.R, de.G, de.B);
            // Detaching stops the text box handler from setting the track bar again while the text
            // is synced.
            textBox_X.TextChanged -= textBox_X_TextChanged;
            textBox_X.Text = trackBar_透明度.Value.ToString();
            textBox_X.TextChanged += textBox_X_TextChanged;
            ((Panel)this.flowLayoutPanel1.Controls["panel" + BorderStyleindex.ToString()]).BackColor = de;
        }
        /// <summary>
        /// 设置透明度为 25
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_25_Click(object sender, EventArgs e)
        {
            // Setting Value raises ValueChanged, which already repaints the panel and syncs the
            // text; this sync also covers the case where the value was already 25 and no event
            // fired.
            trackBar_透明度.Value = 25;
            textBox_X.TextChanged -= textBox_X_TextChanged;
            textBox_X.Text = trackBar_透明度.Value.ToString();
            textBox_X.TextChanged += textBox_X_TextChanged;
        }

        /// <summary>
        /// 设置透明度为 50
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_50_Click(object sender, EventArgs e)
        {
            // Same as the 25% preset with the value 50.
            trackBar_透明度.Value = 50;
            textBox_X.TextChanged -= textBox_X_TextChanged;
            textBox_X.Text = trackBar_透明度.Value.ToString();
            textBox_X.TextChanged += textBox_X_TextChanged;

        }
        /// <summary>
        /// 设置透明度为 75
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_75_Click(object sender, EventArgs e)
        {
            // Same as the 25% preset with the value 75.
            trackBar_透明度.Value = 75;
            textBox_X.TextChanged -= textBox_X_TextChanged;
            textBox_X.Text = trackBar_透明度.Value.ToString();
            textBox_X.TextChanged += textBox_X_TextChanged;


        }
        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_X_TextChanged(object sender, EventArgs e)
        {
            int i;
            // Text that is blank or not a whole number (including a cleared box) fails TryParse
            // and goes to the second message.
            if (int.TryParse(textBox_X.Text.Trim(), out i))
            {
                // Range matches the track bar's 0 to 100, so Value cannot be set out of range.
                if (i >= 0 && i <= 100)
                {
                    // Raises ValueChanged when the value differs, which repaints the selected
                    // panel with the new transparency.
                    trackBar_透明度.Value = i;

                }
                else
                {

                    string str1;
                    switch (CalriNia.Form1.cureentlanguage)
                    {
                        case 1:
                            str1 = "输入值应在0至100之间";
                            break;
                        case 2:
                            str1 = "輸入值應在0至100之間";
                            break;
                        case 0:
                            str1 = "The value should be between 0 and 100";
                            break;
                        default:
                            str1 = "The value should be between 0 and 100";
                            break;
                    }
                    // The "1)" suffix marks the out-of-range case, separating it from the
                    // non-numeric case below, which uses "2)".
                    selfmessagebox ff = new selfmessagebox(str1 + CalriNia.Form1.errorstr + "1)");
                    ff.ShowDialog();
                    ff.Dispose();
                }

            }
            else
            {
                string str1;
                switch (CalriNia.Form1.cureentlanguage)
                {
                    case 1:
                        str1 = "输入值应在0至100之间";
                        break;
                    case 2:
                        str1 = "輸入值應在0至100之間";
                        break;
                    case 0:
                        str1 = "The value should be between 0 and 100";
                        break;
                    default:

                        str1 = "The value should be between 0 and 100";
                        break;
                }
                // Same message with the "2)" suffix for input that is not a number; the text box
                // keeps the bad text.
                selfmessagebox ff = new selfmessagebox(str1 + CalriNia.Form1.errorstr + "2)");
                ff.ShowDialog();
                ff.Dispose();
            }


        }

        //语言设置函数
        private void changelanguage(int lg)
        {
            // Unknown codes fall back to English, as in the other switches on cureentlanguage.
            switch (lg)
            {
                case 1:
                    language_simple();
                    break;
                case 2:
                    language_Traditional();
                    break;
                case 0:
                    language_english();
                    break;
                default:
                    language_english();
                    break;
            }
        }
        /// <summary>
        /// The English label is longer, so the combo box and track bar start further right and
        /// shrink by the same amount: combo x 69 to 93 with width 236 to 212, keeping its right
        /// edge at 305; track bar x 64 to 94 with width 196 to 166, keeping 260.
        /// </summary>
        private void language_english()
        {
            this.Text = "Color";
            label1.Text = "Color List：";
            comboBox_selectcolor.Size=new Size(212, 20);
            comboBox_selectcolor.Location = new Point( 93,12);
            label2.Text = "Transparency：";
            trackBar_透明度.Size = new System.Drawing.Size(166, 45);
            trackBar_透明度.Location = new System.Drawing.Point(94, 261);
            button_自定义.Text = "Editor";
            button_新建.Text = "Save as";
            button_删除.Text = "Delete";
            button_确定.Text = "OK";
            button_取消.Text = "Cancel";

        }
        /// <summary>
        /// Restores the designer positions and sizes, undoing any English layout.
        /// </summary>
        private void language_simple()
        {
            this.Text = "颜色";
            label1.Text = "颜色库：";
            comboBox_selectcolor.Size = new Size(236, 20);
            comboBox_selectcolor.Location = new Point(69, 12);
            label2.Text = "透明度：";
            trackBar_透明度.Size = new System.Drawing.Size(196, 45);
            trackBar_透明度.Location = new System.Drawing.Point(64, 261);
            button_自定义.Text = "编辑";
            button_新建.Text = "另存为";
            button_删除.Text = "删除";
            button_确定.Text = "确定";
            button_取消.Text = "取消";
        }
        /// <summary>
        /// Same layout as simplified Chinese; only the texts differ.
        /// </summary>
        private void language_Traditional()
        {
            this.Text = "顏色";
            label1.Text = "顏色庫：";
            comboBox_selectcolor.Size = new Size(236, 20);
            comboBox_selectcolor.Location = new Point(69, 12);
            label2.Text = "透明度：";
            trackBar_透明度.Size = new System.Drawing.Size(196, 45);
            trackBar_透明度.Location = new System.Drawing.Point(64, 261);
            button_自定义.Text = "編輯";
            button_新建.Text = "另存為...";
            button_删除.Text = "刪除";
            button_确定.Text = "確定";
            button_取消.Text = "取消";
        }
    }
}
