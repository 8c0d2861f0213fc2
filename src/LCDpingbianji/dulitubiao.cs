/*
 * Runs a fixed-size modal dialog that sets how one item looks: either two pictures, or two text
 * strings with a colour, plus a scale factor picked from a list. The constructor copies the
 * caller's values into the revalue struct selsectpath. The Load handler chooses picture or text
 * mode from those values, fills the controls and selects the matching scale. The buttons then edit
 * selsectpath in place. OK blanks the fields of the unused mode, parses the scale and closes with
 * DialogResult.OK, and the caller then reads the result through returnselsectpath.
 */
namespace LCDpingbianji
{
    using CalriNia;
    using Microsoft.VisualBasic;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    public class dulitubiao : Form
    {
        public const string first = @"\first";
        public const string second = @"\second";
        public const string ICONweianxiapath = "LCDEDII2";
        /// <summary>
        /// Pictures supplied by the caller; Load shows each one only when the matching path does
        /// not name an existing file.
        /// </summary>
        public Bitmap firstbt;
        public Bitmap secondbt;

        private Button button_Cancel;

        private Button button_color;

        private Button button_defaulticon;

        private Button button_OK;

        private Button button_selectfirsticon;

        private Button button_selectsecondicon;

        private CheckBox checkBox_繁体;

        private ComboBox comboBox_系数;

        private IContainer components = null;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private Label label5;

        private Panel panel1;

        private Panel panel_color;

        private Panel panel_firsticon;

        private Panel panel_image;

        private Panel panel_secondicon;

        private Panel panel_text;

        private RadioButton radioButton_image;

        private RadioButton radioButton_text;

        /// <summary>
        /// Working copy of every value the dialog edits; because it is a struct, returnselsectpath
        /// hands out a copy, and later edits in the dialog do not reach a copy already returned.
        /// </summary>
        private revalue selsectpath = new revalue();

        private TextBox textBox_enter;

        private TextBox textBox_out;

        /// <summary>
        /// Stores the values before the form is shown, because Load reads selsectpath, firstbt and
        /// secondbt to choose between picture and text mode; the bitmaps are kept by reference.
        /// </summary>
        public dulitubiao(float xishu_, BEIJIANSEXUANZE.Colorandstruct text_enter_color_, BEIJIANSEXUANZE.Colorandstruct text_out_color_, string text_enter_, string text_out_, string tubiaonamefirst, string tubiaopathfirst, string tubiaonamesecond, string tubiaopathsecond, Bitmap bt1, Bitmap bt2)
        {
            this.InitializeComponent();
            this.selsectpath.xishu = xishu_;
            this.selsectpath.text_enter_color = text_enter_color_;
            this.selsectpath.text_out_color = text_enter_color_;
            this.selsectpath.text_enter = text_enter_;
            this.selsectpath.text_out = text_out_;
            this.selsectpath.namefirst = tubiaonamefirst;
            this.selsectpath.pathfirst = tubiaopathfirst;
            this.selsectpath.namesecond = tubiaonamesecond;
            this.selsectpath.pathsecond = tubiaopathsecond;
            this.firstbt = bt1;
            this.secondbt = bt2;
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog without the blanking and scale parsing that
        /// OK performs.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void button_color_Click(object sender, EventArgs e)
        {
            // The colour picker starts from the current text colour; on OK both text colours get
            // the same chosen value and the swatch panel_color shows it.
            BEIJIANSEXUANZE _beijiansexuanze = new BEIJIANSEXUANZE(this.selsectpath.text_enter_color);
            if (_beijiansexuanze.ShowDialog() == DialogResult.OK)
            {
                this.selsectpath.text_enter_color = _beijiansexuanze.returncolor();
                this.selsectpath.text_out_color = _beijiansexuanze.returncolor();
                this.panel_color.BackColor = _beijiansexuanze.returncolor().color;
            }
        }

        /// <summary>
        /// When a first picture is available, the second becomes a copy of it with the first's name
        /// and path; otherwise both pictures and all four name and path fields are cleared.
        /// </summary>
        private void button_defaulticon_Click(object sender, EventArgs e)
        {
            if (File.Exists(this.selsectpath.pathfirst) || (this.panel_firsticon.BackgroundImage != null))
            {
                this.selsectpath.namesecond = this.selsectpath.namefirst;
                this.selsectpath.pathsecond = this.selsectpath.pathfirst;
                // A new Bitmap is built so the two panels do not share one image object.
                Bitmap bitmap = new Bitmap(this.panel_firsticon.BackgroundImage);
                this.panel_secondicon.BackgroundImage = bitmap;
            }
            else
            {
                this.selsectpath.namefirst = "";
                this.selsectpath.pathfirst = "";
                this.selsectpath.namesecond = "";
                this.selsectpath.pathsecond = "";
                this.panel_firsticon.BackgroundImage = null;
                this.panel_secondicon.BackgroundImage = null;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Only the chosen mode's fields survive: picture mode empties both texts, while text
            // mode empties the four name and path fields and takes the typed texts.
            if (this.radioButton_image.Checked)
            {
                this.selsectpath.text_enter = "";
                this.selsectpath.text_out = "";
            }
            else
            {
                this.selsectpath.namefirst = "";
                this.selsectpath.pathfirst = "";
                this.selsectpath.namesecond = "";
                this.selsectpath.pathsecond = "";
                this.selsectpath.text_enter = this.textBox_enter.Text;
                this.selsectpath.text_out = this.textBox_out.Text;
            }
            // Parsed with the invariant culture because the list items use a dot, so "0.35" gives
            // 0.35 even where the user's culture writes a comma; Load always selects an item, so
            // SelectedItem is set here.
            this.selsectpath.xishu = float.Parse(this.comboBox_系数.SelectedItem.ToString(), CultureInfo.InvariantCulture);
            base.DialogResult = DialogResult.OK;
        }

        private void button_selectfirsticon_Click(object sender, EventArgs e)
        {
            // Icon_set starts from the current path and name; a cancelled dialog, or a returned
            // path that names no file, leaves everything unchanged.
            Icon_set set = new Icon_set(this.selsectpath.pathfirst, this.selsectpath.namefirst);
            if (set.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(set.selectpathout))
                {
                    this.selsectpath.namefirst = set.selectnameout;
                    this.selsectpath.pathfirst = set.selectpathout;
                    // The stream is closed right after decoding. A GDI+ Bitmap built from a stream
                    // may need that stream for its whole life, so the decoded picture is copied
                    // into a Bitmap of its own before the stream is closed.
                    FileStream stream = new FileStream(set.selectpathout, FileMode.Open, FileAccess.Read);
                    Bitmap bitmap;
                    using (Bitmap decoded = new Bitmap(stream))
                    {
                        bitmap = new Bitmap(decoded);
                    }
                    stream.Close();
                    this.panel_firsticon.BackgroundImage = bitmap;
                    // When no second picture is set yet, the first choice fills it too, with the
                    // same Bitmap object shown in both panels.
                    if (this.panel_secondicon.BackgroundImage == null)
                    {
                        this.selsectpath.namesecond = set.selectnameout;
                        this.selsectpath.pathsecond = set.selectpathout;
                        this.panel_secondicon.BackgroundImage = bitmap;
                    }
                }
            }
        }

        private void button_selectsecondicon_Click(object sender, EventArgs e)
        {
            // Same flow as the first picture, but only the second picture's fields and panel
            // change.
            Icon_set set = new Icon_set(this.selsectpath.pathsecond, this.selsectpath.namesecond);
            if (set.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(set.selectpathout))
                {
                    this.selsectpath.namesecond = set.selectnameout;
                    this.selsectpath.pathsecond = set.selectpathout;
                    // Decoded and copied the same way as the first picture, so the file is not
                    // kept open afterwards.
                    FileStream stream = new FileStream(set.selectpathout, FileMode.Open, FileAccess.Read);
                    Bitmap bitmap;
                    using (Bitmap decoded = new Bitmap(stream))
                    {
                        bitmap = new Bitmap(decoded);
                    }
                    stream.Close();
                    this.panel_secondicon.BackgroundImage = bitmap;
                }
            }
        }

        private void changelanguage(int lg)
        {
            // Maps the language number from contorl.readlanguage: 0 is English, 1 simplified
            // Chinese and 2 traditional Chinese; any other value falls back to English.
            switch (lg)
            {
                case 0:
                    {
                        this.language_english();
                        return;
                    }
                case 1:
                    {
                        this.language_simple();
                        return;
                    }
                case 2:
                    {
                        this.language_Traditional();
                        return;
                    }
            }
            this.language_english();
        }

        private void checkBox_繁体_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_繁体.Checked) {
                // Converts both boxes to the newly chosen script at once; each assignment that
                // changes the text also raises TextChanged, where the same conversion runs on the
                // new text.
                this.textBox_enter.Text = Strings.StrConv(this.textBox_enter.Text, VbStrConv.TraditionalChinese, 0);
                this.textBox_out.Text= Strings.StrConv(this.textBox_out.Text, VbStrConv.TraditionalChinese, 0);
                return;
            }
            
            this.textBox_enter.Text = Strings.StrConv(this.textBox_enter.Text, VbStrConv.SimplifiedChinese, 0);
            this.textBox_out.Text = Strings.StrConv(this.textBox_out.Text, VbStrConv.SimplifiedChinese, 0);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from the
            // finalizer; the base Form then releases its controls.
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void dulitubiao_Load(object sender, EventArgs e)
        {
            // Both panels are moved to the same spot so they overlap and Visible alone decides
            // which one shows; the designer places panel_text at y 200, below the 200-pixel-high
            // client area.
            this.panel_image.Location = new Point(0, 34);
            this.panel_text.Location = new Point(0, 34);
            this.panel_firsticon.BackgroundImageLayout = ImageLayout.Zoom;
            this.panel_firsticon.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0, 0xc0);
            this.panel_secondicon.BackgroundImageLayout = ImageLayout.Zoom;
            this.panel_secondicon.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0, 0xc0);
            this.panel1.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0, 0xc0);
            this.panel_image.BackColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.panel_text.BackColor = Color.FromArgb(0xff, 0xff, 0xff);
            this.changelanguage(contorl.readlanguage());
            // Picture mode is chosen when either path names an existing file or the caller passed
            // either bitmap; the designer already checks radioButton_image, so only the panels are
            // switched here.
            if ((System.IO.File.Exists(this.selsectpath.pathfirst) || System.IO.File.Exists(this.selsectpath.pathsecond)) || ((this.firstbt != null) || (this.secondbt != null)))
            {
                this.panel_image.Visible = true;
                this.panel_text.Visible = false;
                FileStream stream=null;
                if (System.IO.File.Exists(this.selsectpath.pathfirst))
                {
                    // FileShare.ReadWrite lets the open succeed while another process has the file
                    // open for reading or writing; the picture is copied out so the stream can be
                    // closed at once.
                    stream = new FileStream(this.selsectpath.pathfirst, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Bitmap bitmap;
                    using (Bitmap decoded = new Bitmap(stream))
                    {
                        bitmap = new Bitmap(decoded);
                    }
                    stream.Close();
                    this.panel_firsticon.BackgroundImage = bitmap;
                }
                else if (this.firstbt != null)
                {
                    this.panel_firsticon.BackgroundImage = this.firstbt;
                }
                // Each panel is resolved on its own, with a file path taking precedence over a
                // supplied bitmap, so one panel can show a file while the other shows a caller
                // bitmap.
                if (System.IO.File.Exists(this.selsectpath.pathsecond))
                {
                    stream = new FileStream(this.selsectpath.pathsecond, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    Bitmap bitmap2;
                    using (Bitmap decoded = new Bitmap(stream))
                    {
                        bitmap2 = new Bitmap(decoded);
                    }
                    stream.Close();
                    this.panel_secondicon.BackgroundImage = bitmap2;
                }
                else if (this.secondbt != null)
                {
                    this.panel_secondicon.BackgroundImage = this.secondbt;
                }
            }
            else
            {
                // Checking radioButton_text raises CheckedChanged, which hides panel_image and
                // shows panel_text.
                this.radioButton_text.Checked = true;
                // If converting text_enter to simplified characters changes it, the text holds
                // traditional characters, so the check box starts checked; it is set before the
                // text boxes are filled so their TextChanged conversion goes the right way.
                if (this.selsectpath.text_enter == Strings.StrConv(this.selsectpath.text_enter, VbStrConv.SimplifiedChinese, 0))
                {
                    this.checkBox_繁体.Checked = false;
                }
                else
                {
                    this.checkBox_繁体.Checked = true;
                }
                this.textBox_enter.Text = this.selsectpath.text_enter;
                this.textBox_out.Text = this.selsectpath.text_out;
                this.panel_color.BackColor = this.selsectpath.text_enter_color.color;
            }
            // The scale is matched in hundredths. For example, 0.35f widens to about 0.3499999940
            // as a double, and times 100 that is 34.99999940, which rounds to 35 and selects index
            // 1 ("0.35"). The cases step by 5 from 30 to 100, one for each list item in order. Any
            // other value, such as 0.33, selects index 4, "0.5".
            switch (((int)Math.Round(this.selsectpath.xishu*100d, 0, MidpointRounding.AwayFromZero)))
            {
                case 30:
                    {
                        this.comboBox_系数.SelectedIndex = 0;
                        return;
                    }
                case 0x23:
                    {
                        this.comboBox_系数.SelectedIndex = 1;
                        return;
                    }
                case 40:
                    {
                        this.comboBox_系数.SelectedIndex = 2;
                        return;
                    }
                case 0x2d:
                    {
                        this.comboBox_系数.SelectedIndex = 3;
                        return;
                    }
                case 50:
                    {
                        this.comboBox_系数.SelectedIndex = 4;
                        return;
                    }
                case 0x37:
                    {
                        this.comboBox_系数.SelectedIndex = 5;
                        return;
                    }
                case 60:
                    {
                        this.comboBox_系数.SelectedIndex = 6;
                        return;
                    }
                case 0x41:
                    {
                        this.comboBox_系数.SelectedIndex = 7;
                        return;
                    }
                case 70:
                    {
                        this.comboBox_系数.SelectedIndex = 8;
                        return;
                    }
                case 0x4b:
                    {
                        this.comboBox_系数.SelectedIndex = 9;
                        return;
                    }
                case 80:
                    {
                        this.comboBox_系数.SelectedIndex = 10;
                        return;
                    }
                case 0x55:
                    {
                        this.comboBox_系数.SelectedIndex = 11;
                        return;
                    }
                case 90:
                    {
                        this.comboBox_系数.SelectedIndex = 12;
                        return;
                    }
                case 0x5f:
                    {
                        this.comboBox_系数.SelectedIndex = 13;
                        return;
                    }
                case 100:
                    {
                        this.comboBox_系数.SelectedIndex = 14;
                        return;
                    }
            }
            this.comboBox_系数.SelectedIndex = 4;
        }

        /// <summary>
        /// Builds the fixed layout: both radio buttons share radioButton_text_CheckedChanged, both
        /// text boxes share textBox_enter_TextChanged, radioButton_image starts checked, and the
        /// scale list runs from 0.3 to 1.0 in steps of 0.05 in a drop-down that cannot be typed
        /// into.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(dulitubiao));
            this.panel1 = new Panel();
            this.panel_text = new Panel();
            this.panel_color = new Panel();
            this.button_color = new Button();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBox_enter = new TextBox();
            this.textBox_out = new TextBox();
            this.checkBox_繁体 = new CheckBox();
            this.panel_image = new Panel();
            this.label1 = new Label();
            this.panel_firsticon = new Panel();
            this.panel_secondicon = new Panel();
            this.button_selectfirsticon = new Button();
            this.button_selectsecondicon = new Button();
            this.label2 = new Label();
            this.button_defaulticon = new Button();
            this.radioButton_image = new RadioButton();
            this.radioButton_text = new RadioButton();
            this.comboBox_系数 = new ComboBox();
            this.label3 = new Label();
            this.button_Cancel = new Button();
            this.button_OK = new Button();
            this.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.panel1.SuspendLayout();
            this.panel_text.SuspendLayout();
            this.panel_image.SuspendLayout();
            base.SuspendLayout();
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.panel_text);
            this.panel1.Controls.Add(this.panel_image);
            this.panel1.Controls.Add(this.radioButton_image);
            this.panel1.Controls.Add(this.radioButton_text);
            this.panel1.Controls.Add(this.comboBox_系数);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.button_Cancel);
            this.panel1.Controls.Add(this.button_OK);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x1ab, 200);
            this.panel1.TabIndex = 0;
            this.panel_text.BackColor = Color.White;
            this.panel_text.BorderStyle = BorderStyle.FixedSingle;
            this.panel_text.Controls.Add(this.panel_color);
            this.panel_text.Controls.Add(this.button_color);
            this.panel_text.Controls.Add(this.label4);
            this.panel_text.Controls.Add(this.label5);
            this.panel_text.Controls.Add(this.textBox_enter);
            this.panel_text.Controls.Add(this.textBox_out);
            this.panel_text.Controls.Add(this.checkBox_繁体);
            this.panel_text.Location = new Point(0, 200);
            this.panel_text.Name = "panel_text";
            this.panel_text.Size = new Size(0x1ab, 0x80);
            this.panel_text.TabIndex = 0x10;
            this.panel_color.BorderStyle = BorderStyle.FixedSingle;
            this.panel_color.Location = new Point(0x10d, 0x27);
            this.panel_color.Name = "panel_color";
            this.panel_color.Size = new Size(14, 14);
            this.panel_color.TabIndex = 0x1a;
            this.button_color.BackColor = Color.Snow;
            this.button_color.Location = new Point(0x124, 0x23);
            this.button_color.Name = "button_color";
            this.button_color.Size = new Size(70, 0x17);
            this.button_color.TabIndex = 0x19;
            this.button_color.Text = "文本颜色...";
            this.button_color.UseVisualStyleBackColor = false;
            this.button_color.Click += new EventHandler(this.button_color_Click);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x3b, 0x4c);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x59, 12);
            this.label4.TabIndex = 0x14;
            this.label4.Text = "按下后的文字：";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x3b, 0x27);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x59, 12);
            this.label5.TabIndex = 0x15;
            this.label5.Text = "未按下时文字：";
            this.textBox_enter.Location = new Point(0x94, 0x24);
            this.textBox_enter.Name = "textBox_enter";
            this.textBox_enter.Size = new Size(0x59, 0x15);
            this.textBox_enter.TabIndex = 0x16;
            this.textBox_enter.TextChanged += new EventHandler(this.textBox_enter_TextChanged);
            this.textBox_out.Location = new Point(0x94, 0x49);
            this.textBox_out.Name = "textBox_out";
            this.textBox_out.Size = new Size(0x59, 0x15);
            this.textBox_out.TabIndex = 0x17;
            this.textBox_out.TextChanged += new EventHandler(this.textBox_enter_TextChanged);
            this.checkBox_繁体.AutoSize = true;
            this.checkBox_繁体.Location = new Point(0x10f, 0x4b);
            this.checkBox_繁体.Name = "checkBox_繁体";
            this.checkBox_繁体.Size = new Size(0x54, 0x10);
            this.checkBox_繁体.TabIndex = 0x18;
            this.checkBox_繁体.Text = "中文繁体字";
            this.checkBox_繁体.UseVisualStyleBackColor = true;
            this.checkBox_繁体.CheckedChanged += new EventHandler(this.checkBox_繁体_CheckedChanged);
            this.panel_image.BorderStyle = BorderStyle.FixedSingle;
            this.panel_image.Controls.Add(this.label1);
            this.panel_image.Controls.Add(this.panel_firsticon);
            this.panel_image.Controls.Add(this.panel_secondicon);
            this.panel_image.Controls.Add(this.button_selectfirsticon);
            this.panel_image.Controls.Add(this.button_selectsecondicon);
            this.panel_image.Controls.Add(this.label2);
            this.panel_image.Controls.Add(this.button_defaulticon);
            this.panel_image.Location = new Point(0, 0x20);
            this.panel_image.Name = "panel_image";
            this.panel_image.Size = new Size(0x1ab, 0x80);
            this.panel_image.TabIndex = 15;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4d, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "First Icon：";
            this.panel_firsticon.BackColor = Color.White;
            this.panel_firsticon.BackgroundImageLayout = ImageLayout.Zoom;
            this.panel_firsticon.BorderStyle = BorderStyle.FixedSingle;
            this.panel_firsticon.Location = new Point(8, 0x15);
            this.panel_firsticon.Name = "panel_firsticon";
            this.panel_firsticon.Size = new Size(120, 100);
            this.panel_firsticon.TabIndex = 0;
            this.panel_secondicon.BackColor = Color.White;
            this.panel_secondicon.BackgroundImageLayout = ImageLayout.Zoom;
            this.panel_secondicon.BorderStyle = BorderStyle.FixedSingle;
            this.panel_secondicon.Location = new Point(0xd7, 0x15);
            this.panel_secondicon.Name = "panel_secondicon";
            this.panel_secondicon.Size = new Size(120, 100);
            this.panel_secondicon.TabIndex = 1;
            this.button_selectfirsticon.Location = new Point(0x8e, 0x15);
            this.button_selectfirsticon.Name = "button_selectfirsticon";
            this.button_selectfirsticon.Size = new Size(0x3a, 0x17);
            this.button_selectfirsticon.TabIndex = 2;
            this.button_selectfirsticon.Text = "Picture";
            this.button_selectfirsticon.UseVisualStyleBackColor = true;
            this.button_selectfirsticon.Click += new EventHandler(this.button_selectfirsticon_Click);
            this.button_selectsecondicon.Location = new Point(0x15d, 0x15);
            this.button_selectsecondicon.Name = "button_selectsecondicon";
            this.button_selectsecondicon.Size = new Size(0x3a, 0x17);
            this.button_selectsecondicon.TabIndex = 3;
            this.button_selectsecondicon.Text = "Picture";
            this.button_selectsecondicon.UseVisualStyleBackColor = true;
            this.button_selectsecondicon.Click += new EventHandler(this.button_selectsecondicon_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0xd5, 4);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x53, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "Second Icon：";
            this.button_defaulticon.Location = new Point(0x15d, 0x3d);
            this.button_defaulticon.Name = "button_defaulticon";
            this.button_defaulticon.Size = new Size(0x3a, 0x17);
            this.button_defaulticon.TabIndex = 6;
            this.button_defaulticon.Text = "Default";
            this.button_defaulticon.UseVisualStyleBackColor = true;
            this.button_defaulticon.Click += new EventHandler(this.button_defaulticon_Click);
            this.radioButton_image.AutoSize = true;
            this.radioButton_image.Checked = true;
            this.radioButton_image.Location = new Point(0xf1, 9);
            this.radioButton_image.Name = "radioButton_image";
            this.radioButton_image.Size = new Size(0x35, 0x10);
            this.radioButton_image.TabIndex = 14;
            this.radioButton_image.TabStop = true;
            this.radioButton_image.Text = "Image";
            this.radioButton_image.UseVisualStyleBackColor = true;
            this.radioButton_image.CheckedChanged += new EventHandler(this.radioButton_text_CheckedChanged);
            this.radioButton_text.AutoSize = true;
            this.radioButton_text.Location = new Point(0xa8, 10);
            this.radioButton_text.Name = "radioButton_text";
            this.radioButton_text.Size = new Size(0x2f, 0x10);
            this.radioButton_text.TabIndex = 13;
            this.radioButton_text.Text = "Text";
            this.radioButton_text.UseVisualStyleBackColor = true;
            this.radioButton_text.CheckedChanged += new EventHandler(this.radioButton_text_CheckedChanged);
            this.comboBox_系数.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_系数.FormattingEnabled = true;
            this.comboBox_系数.Items.AddRange(new object[] { "0.3", "0.35", "0.4", "0.45", "0.5", "0.55", "0.6", "0.65", "0.7", "0.75", "0.8", "0.85", "0.9", "0.95", "1.0" });
            this.comboBox_系数.Location = new Point(0x4f, 8);
            this.comboBox_系数.MaxDropDownItems = 10;
            this.comboBox_系数.Name = "comboBox_系数";
            this.comboBox_系数.Size = new Size(0x35, 20);
            this.comboBox_系数.TabIndex = 10;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(9, 12);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x4d, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "Icon Scale：";
            this.button_Cancel.Location = new Point(0xd5, 0xa8);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(60, 0x17);
            this.button_Cancel.TabIndex = 8;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            this.button_OK.Location = new Point(0x76, 0xa8);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(60, 0x17);
            this.button_OK.TabIndex = 7;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1ab, 200);
            base.Controls.Add(this.panel1);
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "dulitubiao";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Icon";
            base.Load += new EventHandler(this.dulitubiao_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_text.ResumeLayout(false);
            this.panel_text.PerformLayout();
            this.panel_image.ResumeLayout(false);
            this.panel_image.PerformLayout();
            base.ResumeLayout(false);
        }

        private void language_english()
        {
            this.Text = "Icon";
            this.label3.Text = "Icon Scale：";
            this.radioButton_text.Text = "Text";
            this.radioButton_image.Text = "Image";
            this.label1.Text = "First Icon：";
            this.label2.Text = "Second Icon：";
            this.button_selectfirsticon.Text = "Picture";
            this.button_selectsecondicon.Text = "Picture";
            this.button_defaulticon.Text ="Default";
            this.button_OK.Text = "OK";
            this.button_Cancel.Text = "Cancel";
            this.label5.Text= "First Icon：";
            this.label4.Text= "Second Icon：";
            this.button_color.Text = "Color";
            // Hiding the check box does not clear it, so a checked state set by Load still drives
            // the conversion of typed text.
            this.checkBox_繁体.Visible = false;
        }

        private void language_simple()
        {
            this.Text = "图标";
            this.label3.Text = "图标系数：";
            this.radioButton_text.Text = "文本";
            this.radioButton_image.Text = "图片";
            this.label1.Text = "未按下时图标：";
            this.label2.Text = "按下后的图标：";
            this.button_selectfirsticon.Text = "...";
            this.button_selectsecondicon.Text = "...";
            this.button_defaulticon.Text = "默认";
            this.button_OK.Text = "确定";
            this.button_Cancel.Text = "取消";
            this.label5.Text = "未按下时文字：";
            this.label4.Text = "按下后的文字：";
            this.button_color.Text = "文本颜色...";
            // Unlike the English texts, the script check box is shown and labelled.
            this.checkBox_繁体.Visible = true;
            this.checkBox_繁体.Text = "中文繁体字";
        }

        private void language_Traditional()
        {
            this.Text = "圖標";
            this.label3.Text = "圖標係數：";
            this.radioButton_text.Text = "文本";
            this.radioButton_image.Text = "圖片";
            this.label1.Text = "未按下時圖標：";
            this.label2.Text = "按下后的圖標：";
            this.button_selectfirsticon.Text = "...";
            this.button_selectsecondicon.Text = "...";
            this.button_defaulticon.Text = "默認";
            this.button_OK.Text = "確定";
            this.button_Cancel.Text = "取消";
            this.label5.Text = "未按下時文字：";
            this.label4.Text = "按下後的文字：";
            this.button_color.Text = "文本顏色...";
            // The check box stays visible, with a traditional-script label.
            this.checkBox_繁体.Visible = true;
            this.checkBox_繁体.Text = "中文繁體字";
        }

        private void radioButton_text_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise this handler, and only radioButton_image.Checked is read,
            // so the result is the same whichever button fired and exactly one panel is visible
            // afterwards.
            if (this.radioButton_image.Checked)
            {
                this.panel_image.Visible = true;
                this.panel_text.Visible = false;
            }
            else
            {
                this.panel_image.Visible = false;
                this.panel_text.Visible = true;
            }
        }

        /// <summary>
        /// Returns a copy of selsectpath; its values form the finished result only after OK,
        /// because Cancel skips blanking the unused mode's fields and parsing the scale.
        /// </summary>
        public revalue returnselsectpath()
        {
            return this.selsectpath;
        }

        /// <summary>
        /// Both text boxes share this handler and are told apart through sender. Assigning Text
        /// moves the caret, so it is put back at the end to let typing continue. For example, a
        /// simplified character typed while the check box is checked is replaced by its traditional
        /// form, with the caret after it.
        /// </summary>
        private void textBox_enter_TextChanged(object sender, EventArgs e)
        {
            TextBox box = sender as TextBox;
            if (this.checkBox_繁体.Checked) {
                box.Text = Strings.StrConv(box.Text, VbStrConv.TraditionalChinese, 0);
                box.SelectionStart = box.Text.Length;
                return;
            }

            box.Text = Strings.StrConv(box.Text, VbStrConv.SimplifiedChinese, 0);
            box.SelectionStart = box.Text.Length;
        }

        /// <summary>
        /// Result handed back to the caller: after OK, picture mode leaves both texts empty and
        /// text mode leaves the four name and path fields empty.
        /// </summary>
        public struct revalue
        {
            /// <summary>
            /// Scale factor; after OK it is one of the list values from 0.3 to 1.0.
            /// </summary>
            public float xishu;
            public string pathfirst;
            public string namefirst;
            public string pathsecond;
            public string namesecond;
            public string text_enter;
            public string text_out;
            /// <summary>
            /// The colour button always sets both text colours to the same value.
            /// </summary>
            public BEIJIANSEXUANZE.Colorandstruct text_enter_color;
            public BEIJIANSEXUANZE.Colorandstruct text_out_color;
        }
    }
}
