/*
 * Shows a modal picker over icon libraries stored on disk. Each library is a subfolder of
 * tubiaopath, and each icon in it is an image file paired with a same-named image in the library's
 * LCDEDII2 subfolder. Load fills the library combo, and selecting a library runs loadtubiaoku,
 * which builds one tile per valid pair in flowLayoutPanel_tubiao behind three fixed panels. Tiles
 * are tied to list_pic_path through TabIndex - 3, and a tile counts as selected when its outer
 * panel carries a BackgroundImage cut from the shared bitmap bt. The handlers fill selsectpath and
 * set DialogResult to close the form, and the caller then reads the result through
 * returnselsectpath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace LCDpingbianji
{
    public partial class IconLibraryPicker : Form
    {
        /// <summary>
        /// Result handed back to the caller. An image pick sets path and name and blanks both text
        /// fields with a Black, index -1 colour. A text pick made through panel_删除 sets path and
        /// name to empty strings and copies the text fields from the text dialog. Both kinds take
        /// xishu from the value chosen in comboBox_系数.
        /// </summary>
        public struct revalue
        {
            public float xishu;
            public string path;
            public string name;
            public string text_enter;
            public string text_out;
            public BEIJIANSEXUANZE.Colorandstruct text_enter_color;
            public BEIJIANSEXUANZE.Colorandstruct text_out_color;
        }
        public const String ICONweianxiapath = "LCDEDII2";
        /// <summary>
        /// Working copy of the result. The constructor seeds it with the caller's current values so
        /// Load can restore the earlier selection, and the handlers overwrite it before they close
        /// the form.
        /// </summary>
        private revalue selsectpath = new revalue();
        /// <summary>
        /// Side of the square image panel and width of the caption, so every icon tile is 70 wide
        /// and 70 + 18 = 88 high.
        /// </summary>
        private int controlheight = 70;
        /// <summary>
        /// Full paths of the icons on screen, in the order their tiles were added. The tile with
        /// TabIndex t maps to entry t - 3. It stays null until loadtubiaoku first runs, and that
        /// method replaces it on each reload.
        /// </summary>
        private ArrayList list_pic_path;
        /// <summary>
        /// Root folder that holds one subfolder per library. The constructor parameter of the same
        /// name shadows this field and goes into selsectpath.path, so the field itself is never
        /// changed by the constructor.
        /// </summary>
        private String tubiaopath = CalriNia.Form1.datapath + "\\tubiao";
        /// <summary>
        /// Highlight bitmap set up in Load. Each highlighted tile gets its own copy stretched to
        /// the tile's size. loadtubiaoku and panel_添加_Click declare locals with the same name that
        /// hide this field.
        /// </summary>
        private Bitmap bt;
        /// <summary>
        /// Stores the caller's current choice only. No disk access happens until Load runs.
        /// </summary>
        public IconLibraryPicker(float xishu_, BEIJIANSEXUANZE.Colorandstruct text_enter_color_, BEIJIANSEXUANZE.Colorandstruct text_out_color_, String text_enter_, String text_out_, String tubiaoname, String tubiaopath)
        {
            InitializeComponent();
            
            this.selsectpath.xishu = xishu_;
            this.selsectpath.text_enter_color = text_enter_color_;
            this.selsectpath.text_out_color = text_out_color_;
            this.selsectpath.text_enter = text_enter_;
            this.selsectpath.text_out = text_out_;
            this.selsectpath.name = tubiaoname;
            this.selsectpath.path = tubiaopath;

           

        }

        /// <summary>
        /// revalue is a struct, so the caller receives a copy of the values as they stand at the
        /// moment of the call.
        /// </summary>
        public revalue returnselsectpath()
        {
            return this.selsectpath;
        }
        /// <summary>
        /// State shared by both combo boxes. The wheel handler records the text shown when the
        /// wheel event is raised, and the next change handler puts that text back and clears the
        /// flag.
        /// </summary>
        public bool isWheel = false;
        public String strComB = null;

        /// <summary>
        /// Attached in Load to both comboBox_tubiaoku and comboBox_系数.
        /// </summary>
        private void comboBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            strComB = (sender as ComboBox).Text;
            isWheel = true; //标记滚轮事件

        }

        /// <summary>
        /// Despite its name, this handler is attached in Load to comboBox_系数.SelectedIndexChanged.
        /// Setting Text on a DropDownList combo selects the matching item, which raises the event
        /// again. By then isWheel is false, so the second call does nothing.
        /// </summary>
        private void comboBox1_TextChanged(object sender, EventArgs e)
        {
            //如果是滚轮事件，则需要把原来的sender给替换回去，不然ComboBox的值就发生变化了
            if (isWheel)
            {
                // The flag is cleared before Text is set, and that is what keeps the re-entrant
                // call from restoring a second time.
                isWheel = false;
                ( sender as ComboBox ).Text = strComB;
            }
        }
        /// <summary>
        /// The order of steps matters. Language comes first, then the wheel hooks, then the
        /// highlight bitmap, whose step may end the dialog early. Next come the library list, which
        /// builds the tiles, and the scale. The final step restores the caller's previous icon, and
        /// it needs those tiles to exist already.
        /// </summary>
        private void IconLibraryPicker_Load(object sender, EventArgs e)
        {
            int languageset = CalriNia.contorl.readlanguage();
            changelanguage(languageset);



            this.comboBox_tubiaoku.MouseWheel += new MouseEventHandler(comboBox1_MouseWheel);
            this.comboBox_系数.MouseWheel += new MouseEventHandler(comboBox1_MouseWheel);

            // The scale combo gets its restore handler only here. The SelectedIndex assignment
            // later in Load raises it once with isWheel false, so that call changes nothing.
            this.comboBox_系数.SelectedIndexChanged += new EventHandler(comboBox1_TextChanged);//监听下拉值的变化

 


            // The image is read through a FileStream that is closed right away, which releases the
            // file handle.
            if (System.IO.File.Exists(CalriNia.Form1.datapath + "\\selectback.png") && CalriNia.Form1.IsImage(CalriNia.Form1.datapath + "\\selectback.png"))
            {
                FileStream fs = new FileStream(CalriNia.Form1.datapath + "\\selectback.png", FileMode.Open);
                bt = new Bitmap(fs);
                fs.Close();
            }
            else
            {
                // Message text is chosen by language: 1 and 2 give the Chinese variants, and 0 or
                // any other value gives English.
                String fw;
                switch (CalriNia.Form1.cureentlanguage)
                {
                    case 1:
                        fw = "缺少文件：" + CalriNia.Form1.datapath + "\\selectback.png,但软件仍可使用。是否继续？";

                        break;
                    case 2:
                        fw = "缺少文件：" + CalriNia.Form1.datapath + "\\selectback.png,但軟件仍可使用。是否繼續？";
                        break;
                    case 0:
                        fw = "Lack of file ：" + CalriNia.Form1.datapath + "\\selectback.png, but the software can still use. Do you want to continue?";
                        break;
                    default:
                        fw = "Lack of file ：" + CalriNia.Form1.datapath + "\\selectback.png, but the software can still use. Do you want to continue?";                                               
                        break;
                }
                // The numeric text appended after CalriNia.Form1.errorstr is passed through
                // unchanged. Answering Yes keeps the dialog usable with a plain bitmap in place of
                // the missing image.
                selfmessagebox form2 = new selfmessagebox(fw + CalriNia.Form1.errorstr + "219)", selfmessagebox.mesbuttontype.YesNo);
                if (form2.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                {
                    form2.Dispose();
                    // Fallback highlight: a 10x10 bitmap filled with one colour of alpha 77. It is
                    // stretched to the tile size each time it is used, so its small size does not
                    // matter.
                    bt = new Bitmap(10,10);
                    Graphics g = Graphics.FromImage(bt);
                    g.Clear(Color.FromArgb(77, 85, 116, 155));
                    g.Dispose();
                }
                else
                {
                    form2.Dispose();
                    // Setting DialogResult during Load closes the dialog as soon as it is shown.
                    // The remaining setup below is skipped.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
         
                }
                
            }


            // Unselected captions use the same grey (192,192,192) as this background, so only a
            // selected caption, tinted (160,169,181), stands out.
            this.panel_删除.BackColor = Color.FromArgb(255, 255, 255, 255);
            this.flowLayoutPanel_tubiao.BackColor = Color.FromArgb(255, 192, 192, 192);


            // Library names are the top-level subfolder paths with the root prefix removed. For
            // example, "<root>\Default" becomes "Default".
            if (System.IO.Directory.Exists(tubiaopath))
            {

                String[] tubiaokus = System.IO.Directory.GetDirectories(tubiaopath, "*", SearchOption.TopDirectoryOnly);
                this.comboBox_tubiaoku.Items.Clear();
                for (int i = 0; i < tubiaokus.Count(); i++)
                {
                    this.comboBox_tubiaoku.Items.Add(tubiaokus[i].Replace(tubiaopath + "\\", ""));

                }
                if (this.comboBox_tubiaoku.Items.Count > 0)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which runs loadtubiaoku.
                    // The restore step at the end of Load depends on the tiles this builds.
                    this.comboBox_tubiaoku.SelectedIndex = 0;
                }
                else
                {
                    // With no library there is nowhere to add an icon, so both fixed panels are
                    // hidden. button_xinjiangku shows them again after it creates a library.
                    this.panel_删除.Visible = false;
                    this.panel_添加.Visible = false;
                }


            }
            else
            {
                // A missing root is created empty, so the library list starts empty.
                System.IO.Directory.CreateDirectory(tubiaopath);
                this.comboBox_tubiaoku.Items.Clear();
                this.panel_删除.Visible = false;
                this.panel_添加.Visible = false;
            }


            // Maps xishu onto the combo's 0.05 steps. Scaling by 100 and rounding absorbs float
            // error: 0.35f is 0.3499999940…, times 100 gives 34.9999994…, which rounds to 35 and
            // selects index 1. Any value off the grid or outside 0.3 to 1.0 falls back to index 4,
            // which is "0.5".
            switch ((int)Math.Round(selsectpath.xishu * 100d, 0, MidpointRounding.AwayFromZero))
            {
                case 30:
                    this.comboBox_系数.SelectedIndex = 0;
                    break;
                case 35:
                    this.comboBox_系数.SelectedIndex = 1;
                    break;
                case 40:
                    this.comboBox_系数.SelectedIndex = 2;
                    break;
                case 45:
                    this.comboBox_系数.SelectedIndex = 3;
                    break;
                case 50:
                    this.comboBox_系数.SelectedIndex = 4;
                    break;
                case 55:
                    this.comboBox_系数.SelectedIndex = 5;
                    break;
                case 60:
                    this.comboBox_系数.SelectedIndex = 6;
                    break;
                case 65:
                    this.comboBox_系数.SelectedIndex = 7;
                    break;
                case 70:
                    this.comboBox_系数.SelectedIndex = 8;
                    break;
                case 75:
                    this.comboBox_系数.SelectedIndex = 9;
                    break;
                case 80:
                    this.comboBox_系数.SelectedIndex = 10;
                    break;
                case 85:
                    this.comboBox_系数.SelectedIndex = 11;
                    break;
                case 90:
                    this.comboBox_系数.SelectedIndex = 12;
                    break;
                case 95:
                    this.comboBox_系数.SelectedIndex = 13;
                    break;
                case 100:
                    this.comboBox_系数.SelectedIndex = 14;
                    break;
                default:
                    this.comboBox_系数.SelectedIndex = 4;
                    break;


            }



            // The restore runs only when the caller passed a library name that is still in the
            // list. Selecting it reloads the tiles if the index actually changes.
            if (!String.IsNullOrWhiteSpace(selsectpath.name))
            {
                for (int i = 0; i < this.comboBox_tubiaoku.Items.Count; i++)
                {
                    if (selsectpath.name == this.comboBox_tubiaoku.Items[i].ToString())
                    {
                        this.comboBox_tubiaoku.SelectedIndex = i;
                        if (!String.IsNullOrWhiteSpace(selsectpath.path))
                        {
                            for (int j = 0; j < flowLayoutPanel_tubiao.Controls.Count; j++)
                            {
                                // Tile names are file names with every dot removed, so a saved
                                // path ending in "\home.png" is matched against a tile named
                                // "homepng".
                                if (flowLayoutPanel_tubiao.Controls[j].Name == (selsectpath.path.Split('\\'))[((selsectpath.path.Split('\\')).Count()) - 1].Replace(".", ""))
                                {
                                    // The three fixed panels are never highlighted, even if a name
                                    // happened to match one of them.
                                    if (!(panel_删除.Name == flowLayoutPanel_tubiao.Controls[j].Name) && !(panel_添加.Name == flowLayoutPanel_tubiao.Controls[j].Name) && !(panel1.Name == flowLayoutPanel_tubiao.Controls[j].Name))
                                    {
                                        // Clears any existing highlight first, the same way
                                        // panel1_MouseClick does, so at most one tile ends up
                                        // marked.
                                        for (int k = 0; k < flowLayoutPanel_tubiao.Controls.Count; k++)
                                        {
                                            if ((flowLayoutPanel_tubiao.Controls[k] as Panel).BackgroundImage != null && ((flowLayoutPanel_tubiao.Controls[k] as Panel)) != panel_添加)
                                            {
                                                (flowLayoutPanel_tubiao.Controls[k] as Panel).BackgroundImage = null;
                                                for (int l = 0; l < (flowLayoutPanel_tubiao.Controls[k] as Panel).Controls.Count; l++)
                                                {
                                                    if ((flowLayoutPanel_tubiao.Controls[k] as Panel).Controls[l] is TextBox)
                                                        (flowLayoutPanel_tubiao.Controls[k] as Panel).Controls[l].BackColor = Color.FromArgb(255, 192, 192, 192);
                                                }
                                            }
                                        }

                                        panel_删除.BorderStyle = BorderStyle.FixedSingle;
                                        ((Panel)(flowLayoutPanel_tubiao.Controls[j])).BackgroundImage = new Bitmap(bt, ((Panel)(flowLayoutPanel_tubiao.Controls[j])).Size);

                                        // index_ is the tile's vertical centre. It decides which
                                        // of the three scroll cases below applies.
                                        double index_ = ((Panel)(flowLayoutPanel_tubiao.Controls[j])).Location.Y + ((Panel)(flowLayoutPanel_tubiao.Controls[j])).Size.Height / 2d;

                                        if (flowLayoutPanel_tubiao.VerticalScroll.Visible)
                                        {

                                            // If the panel can scroll far enough, the tile is
                                            // centred. Near the end the scroll is clamped to its
                                            // maximum, and near the start it goes to 0. Example:
                                            // client height 325, display height 1500, tile at Y
                                            // 900 with height 88. The centre is 944, which lies
                                            // between 162 and 1338, so Value = 900 + (88 - 325) /
                                            // 2 = 900 - 118 = 782.
                                            if (index_ <= flowLayoutPanel_tubiao.DisplayRectangle.Height - flowLayoutPanel_tubiao.ClientRectangle.Height / 2 && index_ >= flowLayoutPanel_tubiao.ClientRectangle.Height / 2)
                                            {

                                                flowLayoutPanel_tubiao.VerticalScroll.Value = ((Panel)(flowLayoutPanel_tubiao.Controls[j])).Location.Y + (((Panel)(flowLayoutPanel_tubiao.Controls[j])).Size.Height - flowLayoutPanel_tubiao.Size.Height) / 2;

                                            }
                                            else if (index_ > flowLayoutPanel_tubiao.DisplayRectangle.Height - flowLayoutPanel_tubiao.ClientRectangle.Height / 2)
                                            {

                                                flowLayoutPanel_tubiao.VerticalScroll.Value = flowLayoutPanel_tubiao.DisplayRectangle.Height - flowLayoutPanel_tubiao.ClientRectangle.Height;
                                            }
                                            else
                                            {
                                                flowLayoutPanel_tubiao.VerticalScroll.Value = 0;
                                            }

                                        }


                                        // Tints the selected tile's caption so it stands out from
                                        // the grey captions.
                                        for (int l = 0; l < (flowLayoutPanel_tubiao.Controls[j] as Panel).Controls.Count; l++)
                                        {
                                            if ((flowLayoutPanel_tubiao.Controls[j] as Panel).Controls[l] is TextBox)
                                                (flowLayoutPanel_tubiao.Controls[j] as Panel).Controls[l].BackColor = Color.FromArgb(255, 160, 169, 181);
                                        }

                                    }

                                    // Only the first tile with a matching name is restored.
                                    break;
                                }
                            }
                        }

                        break;
                    
                    }
                }
            }
        }
        /// <summary>
        /// Subscribed to LostFocus only between the panel's Enter and Leave events, so while focus
        /// sits inside the panel it is pulled back there.
        /// </summary>
        private void getfocus(Object o, EventArgs e)
        {
            this.flowLayoutPanel_tubiao.Focus();

        }

        /// <summary>
        /// A double-click picks the icon and closes the form. The sender may be the caption
        /// TextBox, the outer tile or the inner image panel. The outer tile is the only one of
        /// these with exactly two children (image panel and caption), so a count of 2 identifies
        /// it; otherwise the parent is taken.
        /// </summary>
        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            Panel p;
            if (sender is TextBox)
                p = ((Panel)((sender as TextBox).Parent));
            else
                p = sender as Panel;
            Panel p1;
            if (p.Controls.Count == 2)
                p1 = p;
            else
                p1 = ((Panel)p.Parent);
            // TabIndex 0, 1 and 2 belong to the fixed panels, so the first icon tile, with
            // TabIndex 3, maps to list entry 0.
            selsectpath.path = ((String)list_pic_path[p1.TabIndex - 3]);
            selsectpath.name = this.comboBox_tubiaoku.SelectedItem.ToString();

            // Choosing an image clears any text-icon settings that the caller passed in.
            selsectpath.text_enter = "";
            selsectpath.text_out = "";
            BEIJIANSEXUANZE.Colorandstruct Colorandstruct_;

            Colorandstruct_.color = Color.Black;
            Colorandstruct_.name = "";
            Colorandstruct_.index = -1;

            selsectpath.text_enter_color = Colorandstruct_;
            selsectpath.text_out_color = Colorandstruct_;
            // The scale combo lists plain decimals such as "0.35". They are parsed with the
            // invariant culture, so a period is always read as the decimal separator.
            selsectpath.xishu = float.Parse(comboBox_系数.SelectedItem.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            // Setting DialogResult on a modal form closes it, and the caller then reads
            // returnselsectpath.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// A single click moves the highlight. Every highlighted tile is cleared, and then an icon
        /// tile receives a stretched copy of bt and a tinted caption. The branches for the two
        /// fixed panels only reset border styles.
        /// </summary>
        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            Panel p;
            if (sender is TextBox)
            {
                p = ((Panel)((sender as TextBox).Parent));
            }
            else
                p = sender as Panel;
            Panel p1;
            if (p.Controls.Count == 2)
                p1 = p;
            else
                p1 = ((Panel)p.Parent);
            for (int i = 0; i < p1.Parent.Controls.Count; i++)
            {
                // A highlighted tile is recognised by its outer panel having a BackgroundImage,
                // since the icon itself sits on the inner panel. panel_添加 always carries its
                // designer image, so it is excluded.
                if ((p1.Parent.Controls[i] as Panel).BackgroundImage != null && ((p1.Parent.Controls[i] as Panel)) != panel_添加)
                {
                    (p1.Parent.Controls[i] as Panel).BackgroundImage = null;
                    for (int j = 0; j < (p1.Parent.Controls[i] as Panel).Controls.Count; j++)
                    {
                        if ((p1.Parent.Controls[i] as Panel).Controls[j] is TextBox)
                            (p1.Parent.Controls[i] as Panel).Controls[j].BackColor = Color.FromArgb(255, 192, 192, 192);
                    }
                }

            }

            if (p1 == panel_添加)
            {
                panel_删除.BorderStyle = BorderStyle.FixedSingle;
                panel_添加.BorderStyle = BorderStyle.None;
            }
            else if (p1 == panel_删除)
            {
                panel_删除.BorderStyle = BorderStyle.FixedSingle;
            }
            else
            {
                panel_删除.BorderStyle = BorderStyle.FixedSingle;
                // Produces a copy of bt at the tile's size, 70x88, and leaves the shared bitmap
                // untouched.
                p1.BackgroundImage = new Bitmap(bt, p1.Size);
                for (int i = 0; i < p1.Controls.Count; i++)
                {
                    if (p1.Controls[i] is TextBox)
                        p1.Controls[i].BackColor = Color.FromArgb(255, 160, 169, 181);
                }
            }


        }
        /// <summary>
        /// Left-click only. It needs a selected library, and this panel is hidden when the list is
        /// empty. Both chosen images are copied into the library, and a tile is appended without
        /// the aspect check that loadtubiaoku performs.
        /// </summary>
        private void panel_添加_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {


                tianjiatubiao form4 = new tianjiatubiao();
                if (form4.ShowDialog() == DialogResult.OK)
                {
                    tianjiatubiao.revalue value = form4.reva;

                    // Both targets take the file name of weianxiapath. That gives the pressed copy
                    // under LCDEDII2 the same name as the normal image, which is the pairing
                    // loadtubiaoku looks for.
                    String pathto = tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\" + System.IO.Path.GetFileName(value.weianxiapath);
                    String pathto_1 = tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\LCDEDII2\\" + System.IO.Path.GetFileName(value.weianxiapath);
                    if (!System.IO.Directory.Exists(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\LCDEDII2"))
                    {
                        System.IO.Directory.CreateDirectory(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\LCDEDII2");
                    }

                    // If either target already exists the add is refused, so neither file of an
                    // existing pair is overwritten.
                    if (System.IO.File.Exists(pathto) || System.IO.File.Exists(pathto_1))
                    {
                        String f;
                        switch (CalriNia.Form1.cureentlanguage)
                        {
                            case 1:
                                f ="该图标名字已被使用。";                                      
                                break;
                            case 2:
                                f = "該圖標名字已被使用。";                                       
                                break;
                            case 0:
                                f = "The icon name has already been used! ";                                       
                                break;
                            default:
                                f = "The icon name has already been used! ";                                      
                                break;
                        }
                        selfmessagebox form2 = new selfmessagebox(f + CalriNia.Form1.errorstr + "197)");
                        form2.ShowDialog();
                        form2.Dispose();
                    }
                    else
                    {
                        System.IO.File.Copy(value.weianxiapath, pathto, false);
                        System.IO.File.Copy(value.anxiapath, pathto_1, false);
                        // The entry is appended at the same moment the tile goes to the end of the
                        // panel, which keeps the TabIndex - 3 mapping. Example: with 5 icons
                        // present, Controls.Count becomes 3 + 5 + 1 = 9, so the tile's TabIndex is
                        // 8 and its entry index is 5.
                        list_pic_path.Add(pathto);
                        FileStream fs = new FileStream(pathto, FileMode.Open, FileAccess.Read);
                        Bitmap bt = new Bitmap(fs);
                        fs.Close();
                        Panel pp = new Panel();
                        Panel pp1 = new Panel();

                        TextBox bq = new TextBox();


                        pp1.Size = new Size(controlheight, controlheight);
                        bq.AutoSize = false;

                        bq.Size = new Size(controlheight, 18);
                        bq.Enabled = false;

                        // Outer tile: image panel on top and caption below, 70 by 88 in total.
                        pp.Size = new Size(controlheight, pp1.Height + bq.Height);
                        pp1.Parent = pp;
                        bq.Parent = pp;
                        pp1.Location = new Point(0, 0);
                        bq.Location = new Point(0, pp1.Height);



                        pp.BackColor = Color.FromArgb(0, 0, 0, 0);
                        pp1.BackColor = Color.FromArgb(0, 0, 0, 0);
                        // A newly added tile starts with the selected caption tint, but its outer
                        // panel has no BackgroundImage, so it does not count as highlighted.
                        bq.BackColor = Color.FromArgb(255, 160, 169, 181);
                        bq.BorderStyle = BorderStyle.None;
                        pp1.BackgroundImage = bt;
                        pp1.BackgroundImageLayout = ImageLayout.Zoom;
                        bq.Text = System.IO.Path.GetFileName(pathto);
                        bq.TextAlign = HorizontalAlignment.Center;


                        // The name is the file name with all dots removed. Load's restore step and
                        // button_OK_Click compare against this form.
                        pp.Name = System.IO.Path.GetFileName(pathto).Replace(".", "");
                        // All three parts share the same handlers, and each handler climbs back to
                        // the outer tile.
                        pp.MouseClick += new MouseEventHandler(panel1_MouseClick);
                        bq.MouseClick += new MouseEventHandler(panel1_MouseClick);
                        pp1.MouseClick += new MouseEventHandler(panel1_MouseClick);

                        pp.DoubleClick += new EventHandler(panel1_DoubleClick);
                        bq.DoubleClick += new EventHandler(panel1_DoubleClick);
                        pp1.DoubleClick += new EventHandler(panel1_DoubleClick);

                        // The menu is attached to every part, so a right-click anywhere on the
                        // tile offers Delete.
                        pp.ContextMenuStrip = contextMenuStrip1;
                        pp1.ContextMenuStrip = contextMenuStrip1;
                        bq.ContextMenuStrip = contextMenuStrip1;

                        flowLayoutPanel_tubiao.Controls.Add(pp);
                        pp.TabIndex = flowLayoutPanel_tubiao.Controls.Count - 1;
                        panel_删除.TabIndex = 0;
                        panel_添加.TabIndex = 1;
                        panel1.TabIndex = 2;

                        // Moves the new tile to the end and pins the fixed panels to child
                        // positions 0, 1 and 2, so they stay first in the flow layout.
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(pp, flowLayoutPanel_tubiao.Controls.Count - 1);
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(((Panel)panel_删除), 0);
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(((Panel)panel_添加), 1);
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(((Panel)panel1), 2);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true if any stored picbutton, numbered 1 through countpicbutton(), uses exactly
        /// this path. The comparison is an ordinal, case-sensitive string equality.
        /// </summary>
        private bool isyingyong(String ph)
        {

            int anjianzongshu = CalriNia.contorl.countpicbutton();
            CalriNia.Form1.struct_pic_button form2;
            for (int i = 1; i <= anjianzongshu; i++)
            {
                form2 = CalriNia.contorl.readpicbutton("picbutton" + i.ToString());
                if (ph == form2.tubiaopath )
                {

                    return true;
                }
            }
            return false;

        }
        /// <summary>
        /// Deletes the icon whose tile opened the context menu. An icon still referenced by a
        /// picbutton is refused with a message. Otherwise the list entry, both image files and the
        /// tile are removed.
        /// </summary>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = (ToolStripMenuItem)sender;

            ContextMenuStrip contextmenu = (ContextMenuStrip)menu.Owner;

            Panel p = ((Panel)contextmenu.SourceControl);
            Panel p1;
            if (p.Controls.Count == 2)
                p1 = p;
            else
                p1 = ((Panel)p.Parent);
            // The file path is read before RemoveAt, because removal shifts every later entry down
            // by one.
            String pathh = (String)list_pic_path[p1.TabIndex - 3];
            if (isyingyong(pathh))
            {
                String f;
                switch (CalriNia.Form1.cureentlanguage)
                {
                    case 1:
                        f = "该图标被按键模板引用为默认图标，无法删除。";
                        break;
                    case 2:
                        f = "該圖標被按鍵模板引用為默認圖標，無法刪除。";
                        break;
                    case 0:
                        f = "The Icon is referenced button template and cannot be deleted! ";
                        break;
                    default:
                        f = "The Icon is referenced button template and cannot be deleted! ";
                        break;
                }
                selfmessagebox form2 = new selfmessagebox(f + CalriNia.Form1.errorstr + "185)");
                form2.ShowDialog();
                form2.Dispose();
            }
            else
            { 
           
            list_pic_path.RemoveAt(p1.TabIndex - 3);
            System.IO.File.Delete(pathh);
            // The pressed image is the same file name inside the LCDEDII2 folder beside the normal
            // image.
            System.IO.File.Delete(pathh.Replace(System.IO.Path.GetFileName(pathh),"")+ "LCDEDII2\\"+ System.IO.Path.GetFileName(pathh));

            // Detaching the tile removes it from the flow panel. The tiles after it are then
            // renumbered one lower to keep TabIndex - 3 aligned with the list. Example: deleting
            // the tile with TabIndex 5 removes entry 2, and tiles 6 and 7 become 5 and 6, matching
            // entries 2 and 3. The fixed panels (0 to 2) are never renumbered.
            p1.Parent = null;
           
                for (int i = 0; i < flowLayoutPanel_tubiao.Controls.Count; i++)
                {
                    if (flowLayoutPanel_tubiao.Controls[i].TabIndex > p1.TabIndex)
                    {
                        flowLayoutPanel_tubiao.Controls[i].TabIndex = flowLayoutPanel_tubiao.Controls[i].TabIndex - 1;
                    }
                }
            }

        }


        /// <summary>
        /// Left-click opens the text dialog, seeded with the current text settings. On OK the
        /// result becomes a text icon with empty path and name, and the form closes.
        /// </summary>
        private void panel_删除_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {


                tianjiawenzitubiao form4 = new tianjiawenzitubiao(selsectpath.text_enter_color, selsectpath.text_out_color, selsectpath.text_enter, selsectpath.text_out);
                if (form4.ShowDialog() == DialogResult.OK)
                {
                    selsectpath.path = "";
                    selsectpath.name = "";
                    tianjiawenzitubiao.revalue value = form4.value();

                    selsectpath.text_enter = value.text_enter;
                    selsectpath.text_out = value.text_out;
                    selsectpath.text_enter_color = value.text_enter_color;
                    selsectpath.text_out_color = value.text_out_color;
                    selsectpath.xishu = float.Parse(comboBox_系数.SelectedItem.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    this.DialogResult = DialogResult.OK;
                }
            }

        }
        /// <summary>
        /// Removes every child except the three fixed panels. RemoveAt shifts the later children
        /// down, so i only advances past a child that is kept.
        /// </summary>
        private void clearicon()
        {
            int i = 0;
            while (i < flowLayoutPanel_tubiao.Controls.Count)
            {
                if (flowLayoutPanel_tubiao.Controls[i] == panel_删除 || flowLayoutPanel_tubiao.Controls[i] == panel_添加 || flowLayoutPanel_tubiao.Controls[i] == panel1)
                {
                    i++;
                }
                else
                {
                    flowLayoutPanel_tubiao.Controls.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Rebuilds the tiles and list_pic_path for the selected library, creating the library
        /// folder and its LCDEDII2 folder if they are missing.
        /// </summary>
        private void loadtubiaoku()
        {
            clearicon();
            if (!System.IO.Directory.Exists(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString()))
            {
                System.IO.Directory.CreateDirectory(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString());
            }
            if (!System.IO.Directory.Exists(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\LCDEDII2"))
            {
                System.IO.Directory.CreateDirectory(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\LCDEDII2");
            }
            // Tile order and list order both follow the order in which GetFiles returns the
            // top-level files.
            String[] tubiaos = System.IO.Directory.GetFiles(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString(), "*.*", SearchOption.TopDirectoryOnly);
            list_pic_path = new ArrayList();
            FileStream fs;
            FileStream fs1;
            Bitmap bt;
            Bitmap bt1;
            for (int i = 0; i < tubiaos.Count(); i++)
            {
                // A file only becomes an icon when it is an image and a pressed image with the same
                // name exists under LCDEDII2. Other files and images without a pair are skipped and
                // never enter list_pic_path.
                if (System.IO.File.Exists(tubiaos[i].Replace(System.IO.Path.GetFileName(tubiaos[i]), "") + "LCDEDII2\\" + System.IO.Path.GetFileName(tubiaos[i]))
                    && CalriNia.Form1.IsImage(tubiaos[i]) && CalriNia.Form1.IsImage(tubiaos[i].Replace(System.IO.Path.GetFileName(tubiaos[i]), "") + "LCDEDII2\\" + System.IO.Path.GetFileName(tubiaos[i])))
                {
                    fs = new FileStream(tubiaos[i], FileMode.Open, FileAccess.Read);
                    fs1 = new FileStream(tubiaos[i].Replace(System.IO.Path.GetFileName(tubiaos[i]), "") + "LCDEDII2\\" + System.IO.Path.GetFileName(tubiaos[i]), FileMode.Open, FileAccess.Read);
                    bt = new Bitmap(fs);
                    fs.Close();

                    bt1 = new Bitmap(fs1);
                    fs1.Close();
                    // A pair is accepted when both images share an aspect ratio, checked by
                    // integer cross-multiplication, and neither side is under a tenth of the
                    // other. Example: a 64x32 normal image with a 128x64 pressed image gives
                    // 128*32 = 64*64 = 4096, and both ratios (2 and 0.5) exceed 0.1, so it is
                    // accepted. A 100x5 image has 5/100 = 0.05 and is skipped.
                    if (bt1.Width * bt.Height == bt.Width * bt1.Height && bt.Height > 0 && (double)bt.Width / bt.Height > 0.1 && (double)bt.Height / bt.Width > 0.1)
                    {
                        // The pressed bitmap is needed only for the check. The normal one stays
                        // alive as the tile image.
                        bt1.Dispose();
                        list_pic_path.Add(tubiaos[i]);
                        Panel pp = new Panel();
                        Panel pp1 = new Panel();

                        TextBox bq = new TextBox();


                        pp1.Size = new Size(controlheight, controlheight);
                        bq.AutoSize = false;
                        bq.Font = new Font("SimSun", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                        bq.Size = new Size(controlheight, 18);
                        bq.Enabled = false;

                        pp.Size = new Size(controlheight, pp1.Height + bq.Height);
                        pp1.Parent = pp;
                        bq.Parent = pp;
                        pp1.Location = new Point(0, 0);
                        bq.Location = new Point(0, pp1.Height);



                        pp.BackColor = Color.FromArgb(0, 0, 0, 0);
                        pp1.BackColor = Color.FromArgb(0, 0, 0, 0);
                        // Unselected caption grey, matching the panel background.
                        bq.BackColor = Color.FromArgb(255, 192, 192, 192);
                        bq.BorderStyle = BorderStyle.None;
                        pp1.BackgroundImage = bt;
                        pp1.BackgroundImageLayout = ImageLayout.Zoom;
                        bq.TextAlign = HorizontalAlignment.Center;
                        bq.Text = System.IO.Path.GetFileName(tubiaos[i]);


                        // Same dot-free naming rule as in panel_添加_Click, which keeps the name
                        // lookups consistent.
                        pp.Name = System.IO.Path.GetFileName(tubiaos[i]).Replace(".", "");

                        pp.MouseClick += new MouseEventHandler(panel1_MouseClick);
                        bq.MouseClick += new MouseEventHandler(panel1_MouseClick);
                        pp1.MouseClick += new MouseEventHandler(panel1_MouseClick);

                        pp.DoubleClick += new EventHandler(panel1_DoubleClick);
                        bq.DoubleClick += new EventHandler(panel1_DoubleClick);
                        pp1.DoubleClick += new EventHandler(panel1_DoubleClick);

                        pp.ContextMenuStrip = contextMenuStrip1;
                        pp1.ContextMenuStrip = contextMenuStrip1;
                        bq.ContextMenuStrip = contextMenuStrip1;

                        flowLayoutPanel_tubiao.Controls.Add(pp);
                        panel_删除.TabIndex = 0;
                        panel_添加.TabIndex = 1;
                        panel1.TabIndex = 2;

                        pp.TabIndex = flowLayoutPanel_tubiao.Controls.Count - 1;
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(pp, flowLayoutPanel_tubiao.Controls.Count - 1);
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(((Panel)panel_删除), 0);
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(((Panel)panel_添加), 1);
                        flowLayoutPanel_tubiao.Controls.SetChildIndex(((Panel)panel1), 2);
                    }
                    else
                    {
                        bt.Dispose();
                        bt1.Dispose();
                    }
                }
            }




        }
        /// <summary>
        /// Copies the current library, both its top level and its LCDEDII2 files, into a new
        /// library named in the dialog, then selects it. With no library selected, the new library
        /// starts empty.
        /// </summary>
        private void button_xinjiangku_Click(object sender, EventArgs e)
        {
            String[] oldpath1;
            String[] oldpath2;
            if (comboBox_tubiaoku.Items.Count > 0 && comboBox_tubiaoku.SelectedIndex != -1)
            {
                // The file lists are taken before the dialog opens, so the copy reflects the
                // library as it was when Save as was clicked.
                oldpath1 = System.IO.Directory.GetFiles(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString(), "*.*", SearchOption.TopDirectoryOnly);
                oldpath2 = System.IO.Directory.GetFiles(tubiaopath + "\\" + this.comboBox_tubiaoku.SelectedItem.ToString() + "\\LCDEDII2", "*.*", SearchOption.TopDirectoryOnly);
            }
            else
            {
                oldpath1 = new String[0];
                oldpath2 = new String[0];
            }
            tianjiatubiaoku form4 = new tianjiatubiaoku();
            if (form4.ShowDialog() == DialogResult.OK)
            {
                System.IO.Directory.CreateDirectory(tubiaopath + "\\" + form4.rename());
                System.IO.Directory.CreateDirectory(tubiaopath + "\\" + form4.rename() +"\\LCDEDII2");
                for (int i = 0; i < oldpath1.Count(); i++)
                {
                    String patho = oldpath1[i];
                    String pathto = tubiaopath + "\\" + form4.rename() +"\\" + System.IO.Path.GetFileName(oldpath1[i]);
                    System.IO.File.Copy(patho, pathto);

                }
                for (int i = 0; i < oldpath2.Count(); i++)
                {
                    String patho = oldpath2[i];
                    String pathto = tubiaopath + "\\" + form4.rename() + "\\LCDEDII2\\" + System.IO.Path.GetFileName(oldpath2[i]);
                    System.IO.File.Copy(patho, pathto);

                }
                // A library now exists, so the fixed panels can be shown again.
                this.panel_删除.Visible = true;
                this.panel_添加.Visible = true;
                this.comboBox_tubiaoku.Items.Add(form4.rename());
                // Selecting the new name raises SelectedIndexChanged, which loads its tiles.
                this.comboBox_tubiaoku.SelectedItem = form4.rename();

            }
        }

        /// <summary>
        /// When the change came from the wheel, the old text is put back with this handler
        /// detached, so that neither the wheel change nor the restore reloads the tiles. Any other
        /// change rebuilds the tiles through loadtubiaoku.
        /// </summary>
        private void comboBox_tubiaoku_SelectedIndexChanged(object sender, EventArgs e)
        {
            //如果是滚轮事件，则需要把原来的sender给替换回去，不然ComboBox的值就发生变化了
            if (isWheel)
            {
                isWheel = false;
                this.comboBox_tubiaoku.SelectedIndexChanged -= new EventHandler(this.comboBox_tubiaoku_SelectedIndexChanged);
               
                (sender as ComboBox).Text = strComB;

                this.comboBox_tubiaoku.SelectedIndexChanged += new EventHandler(this.comboBox_tubiaoku_SelectedIndexChanged);
            }
            else
            loadtubiaoku();
        }
        /// <summary>
        /// 1 selects Simplified Chinese and 2 Traditional Chinese; 0 and any other value fall back
        /// to English.
        /// </summary>
        private void changelanguage(int lg)
        {
            switch (lg)
            {
                case 1:
                    this.language_simple();
                    break;
                case 2:
                    this.language_Traditional();
                    break;
                case 0:
                    this.language_english();
                    break;
                default:
                    this.language_english();
                    break;
            }
        }
        private void language_english()
        {
            
            this.Text = "Icon";
            this.label1.Text = "Icon List";
            this.button_xinjiangku.Text = "Save as";
            this.label2.Text = "Icon Scale";
            this.删除ToolStripMenuItem.Text = "Delete";
            this.button_xinjian2.Text = "New list";
        }
        private void language_simple()
        {
            
            this.Text = "图标";
            this.label1.Text = "图标库";
            this.button_xinjiangku.Text = "另存为...";
            this.label2.Text = "图标系数";
            this.删除ToolStripMenuItem.Text = "刪除";
            this.button_xinjian2.Text = "新建...";
        }
        private void language_Traditional()
        {
          
            this.Text = "圖標";
            this.label1.Text = "圖標庫";
            this.button_xinjiangku.Text = "另存為...";
            this.label2.Text = "圖標係數";
            this.删除ToolStripMenuItem.Text = "刪除";
            this.button_xinjian2.Text = "新建...";
        }
        /// <summary>
        /// Closes the form without touching selsectpath.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Accepts the first highlighted tile. If none is found, a prompt appears and the form
        /// stays open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < flowLayoutPanel_tubiao.Controls.Count; i++)
            {
                if ((flowLayoutPanel_tubiao.Controls[i] as Panel).BackgroundImage != null && ((flowLayoutPanel_tubiao.Controls[i] as Panel)) != panel_添加)
                {

                    selsectpath.path = "";
                    selsectpath.name = "";
                    String t_n = ((String)list_pic_path[(flowLayoutPanel_tubiao.Controls[i] as Panel).TabIndex - 3]);
                    // Checks the tile name against the file name at its mapped index, so a path is
                    // returned only when the TabIndex mapping agrees with the tile.
                    if ((System.IO.Path.GetFileName(t_n).Replace(".", "")) == flowLayoutPanel_tubiao.Controls[i].Name)
                    {
                        selsectpath.path = t_n;
                        selsectpath.name = this.comboBox_tubiaoku.SelectedItem.ToString();
                    }
                    else
                    {
                        for (int j = 0; j < list_pic_path.Count; j++)
                        {
                            if ((System.IO.Path.GetFileName((String)list_pic_path[i]).Replace(".", "")) == flowLayoutPanel_tubiao.Controls[i].Name)
                            {
                                selsectpath.path = ((String)list_pic_path[i]);
                                selsectpath.name = this.comboBox_tubiaoku.SelectedItem.ToString();
                                break;
                            }
                        }
                    }
                    // A resolved path produces the same result shape as a double-click.
                    if (selsectpath.path != "")
                    {
                        selsectpath.text_enter = "";
                        selsectpath.text_out = "";
                        BEIJIANSEXUANZE.Colorandstruct Colorandstruct_;
                        Colorandstruct_.color = Color.Black;
                        Colorandstruct_.name = "";
                        Colorandstruct_.index = -1;
                        selsectpath.text_enter_color = Colorandstruct_;
                        selsectpath.text_out_color = Colorandstruct_;
                        selsectpath.xishu = float.Parse(comboBox_系数.SelectedItem.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                    // Only the first highlighted tile is considered. A tile whose path cannot be
                    // resolved ends the search and falls through to the prompt.
                    break;

                }
            }
            // Reached when nothing is highlighted or no path was resolved.
            String fw;
            switch (CalriNia.Form1.cureentlanguage)
            {
                case 1:
                    fw ="请选择一个图标。";

                    break;
                case 2:
                    fw = "請選擇一個圖標。";
                    break;
                case 0:
                    fw = "Please select an icon. ";
                    break;
                default:
                    fw = "Please select an icon. ";
                    break;
            }
            selfmessagebox form2 = new selfmessagebox(fw + CalriNia.Form1.errorstr + "198)");
            form2.ShowDialog();
            form2.Dispose();
        }

        /// <summary>
        /// Creates an empty library with its LCDEDII2 folder and selects it. The selection reloads
        /// the panel, which then shows no icons.
        /// </summary>
        private void button_xinjian2_Click(object sender, EventArgs e)
        {
            tianjiatubiaoku form4 = new tianjiatubiaoku();
            if (form4.ShowDialog() == DialogResult.OK)
            {
                System.IO.Directory.CreateDirectory(tubiaopath + "\\" + form4.rename());
                System.IO.Directory.CreateDirectory(tubiaopath + "\\" + form4.rename() + "\\LCDEDII2");
                this.comboBox_tubiaoku.Items.Add(form4.rename());
                this.comboBox_tubiaoku.SelectedItem = form4.rename();
            }
        }

        private void IconLibraryPicker_Activated(object sender, EventArgs e)
        {

        }

        private void IconLibraryPicker_Enter(object sender, EventArgs e)
        {
           

        }

        private void IconLibraryPicker_Leave(object sender, EventArgs e)
        {
         
            
        }

        /// <summary>
        /// Removes the LostFocus subscription added on Enter, so focus can move elsewhere once the
        /// panel is left.
        /// </summary>
        private void flowLayoutPanel_tubiao_Leave(object sender, EventArgs e)
        {
            flowLayoutPanel_tubiao.LostFocus -= new System.EventHandler(this.getfocus);

        }

        /// <summary>
        /// Each Enter adds one subscription and each Leave removes one, so the two stay paired.
        /// </summary>
        private void flowLayoutPanel_tubiao_Enter(object sender, EventArgs e)
        {
            flowLayoutPanel_tubiao.Focus();

            flowLayoutPanel_tubiao.LostFocus += new System.EventHandler(this.getfocus);
            
        }




    }
}
