/*
 * Shows a small modal dialog where the user picks two image files: one for an icon's unpressed
 * state and one for its pressed state. Each "..." button fills its text box from a shared file
 * dialog. OK runs a chain of checks that stops at the first failure and shows a localized message
 * box; when every check passes, it stores both paths in reva and closes with DialogResult.OK. On
 * load, the labels are localized from the language value returned by contorl.readlanguage, while
 * the error messages follow Form1.cureentlanguage.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using CalriNia;
namespace LCDpingbianji
{
    public class tianjiatubiao : Form
    {
        /// <summary>
        /// Holds the result handed back to the caller: weianxiapath comes from the textBox_未按下
        /// field and anxiapath from textBox_按下.
        /// </summary>
        public struct revalue
        {
            public string weianxiapath;
            public string anxiapath;
        };

        /// <summary>
        /// Filled only on the path where OK succeeds, so a caller should read it only after
        /// ShowDialog returns DialogResult.OK.
        /// </summary>
        public tianjiatubiao.revalue reva;
        private Button button_按下;
        private TextBox textBox_按下;
        private Label label2;
        private Button button_未按下;
        private Button button_取消;
        private Button button_确定;
        private TextBox textBox_未按下;
        private Label label4;
        /// <summary>
        /// Shared by both browse buttons, so a second browse opens with the settings left by the
        /// first.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private System.ComponentModel.IContainer components = null;

        public tianjiatubiao()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Copies the chosen path into the unpressed text box only when the user confirms the
        /// dialog; Cancel leaves the current text unchanged.
        /// </summary>
        private void button_未按下_Click(object sender, EventArgs e)
        {


            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog1.FileName != null)
                {
                    textBox_未按下.Text = openFileDialog1.FileName;
                }
            }
        }

        /// <summary>
        /// Same as the unpressed browse handler, but it fills the pressed-state text box.
        /// </summary>
        private void button_按下_Click(object sender, EventArgs e)
        {

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog1.FileName != null)
                {
                    textBox_按下.Text = openFileDialog1.FileName;
                }
            }
        }

        /// <summary>
        /// Validates in a fixed order and returns at the first failure: both boxes filled, pressed
        /// file exists, unpressed file exists, both pass Form1.IsImage, both decode with non-zero
        /// size, then matching aspect ratios. Each message text is chosen by Form1.cureentlanguage,
        /// with any unknown value falling back to English. Form1.errorstr and a per-check code are
        /// appended to it.
        /// </summary>
        private void button_确定_Click(object sender, EventArgs e)
        {
            string str;
            selfmessagebox sss;
            // Whitespace-only text counts as empty, so a box holding only spaces is rejected
            // before any file access.
            if (System.String.IsNullOrWhiteSpace(textBox_未按下.Text) || System.String.IsNullOrWhiteSpace(textBox_按下.Text))
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "创建图标需要提供两张图片";
                        break;
                    case 2:
                        str = "創建圖標需要提供兩張圖片";
                        break;
                    case 0:
                        str = "Each icon will need to provide two images! ";
                        break;
                    default:
                        str = "Each icon will need to provide two images! ";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "191)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            // The pressed-state file is checked before the unpressed one, so if both paths are
            // bad, only the pressed-state error is shown.
            if (!System.IO.File.Exists(textBox_按下.Text))
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "指定的“按下后的图标”的路径无效，请检查。";
                        break;
                    case 2:
                        str = "指定的“按下后的圖標”的路徑無效,請檢查。";
                        break;
                    case 0:
                        str = "The path of 'Second Icon' is invalid! ";
                        break;
                    default:
                        str = "The path of 'Second Icon' is invalid! ";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "192)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            if (!System.IO.File.Exists(textBox_未按下.Text))
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "指定的“未按下时图标”的路径无效，请检查。";
                        break;
                    case 2:
                        str = "指定的“未按下時的圖標”的路徑無效,請檢查。";
                        break;
                    case 0:
                        str = "The path of 'First Icon' is invalid! ";
                        break;
                    default:
                        str = "The path of 'First Icon' is invalid! ";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "189)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            if (!Form1.IsImage(textBox_未按下.Text))
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "选择的文件无效，请重新选择";
                        break;
                    case 2:
                        str = "選擇的文件無效，請重新選擇";
                        break;
                    case 0:
                        str = "The file path is invalid!";
                        break;
                    default:
                        str = "The file path is invalid!";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "213)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            if (!Form1.IsImage(textBox_按下.Text))
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "选择的文件无效，请重新选择";
                        break;
                    case 2:
                        str = "選擇的文件無效，請重新選擇";
                        break;
                    case 0:
                        str = "The file path is invalid!";
                        break;
                    default:
                        str = "The file path is invalid!";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "214)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            // Each image is decoded from a read-only stream, and the stream is closed right after
            // the Bitmap is built.
            FileStream fs = new FileStream(textBox_未按下.Text, FileMode.Open, FileAccess.Read);
            var im = new Bitmap(fs);
            fs.Close();
            FileStream fs2 = new FileStream(textBox_按下.Text, FileMode.Open, FileAccess.Read);
            var im2 = new Bitmap(fs2);
            fs2.Close();
            // FileInfo.Length gives the byte size on disk, which is checked below along with the
            // decoded dimensions.
            FileInfo fi = new FileInfo(textBox_未按下.Text);
            FileInfo fi2 = new FileInfo(textBox_按下.Text);
            // A zero-byte file or a zero-sized bitmap on the unpressed side is reported first; the
            // pressed side is checked only when the unpressed side passes.
            if (fi.Length <= 0 || im.Width <= 0 || im.Height <= 0)
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "未按下时图标：选择的文件无效，请重新选择";
                        break;
                    case 2:
                        str = "未按下時圖標：選擇的文件無效，請重新選擇";
                        break;
                    case 0:
                        str = "First Icon：The file path is invalid!";
                        break;
                    default:
                        str = "First Icon：The file path is invalid!";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "52)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            else if (fi2.Length <= 0 || im2.Width <= 0 || im2.Height <= 0)
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "按下后的图标：选择的文件无效，请重新选择";
                        break;
                    case 2:
                        str = "按下后的圖標：選擇的文件無效，請重新選擇";
                        break;
                    case 0:
                        str = "Second Icon：The file path is invalid!";
                        break;
                    default:
                        str = "Second Icon：The file path is invalid!";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "165)");
                sss.ShowDialog();
                sss.Dispose();
                return;
            }
            else if (im2.Width * im.Height != im.Width * im2.Height || (im2.Width == 0 || im.Height == 0 || im.Width == 0 || im2.Height == 0 || im.Width * 1.0 / im.Height < 0.1 || im.Height * 1.0 / im.Width < 0.1))
            {

                switch (Form1.cureentlanguage)
                {
                    case 1:
                        str = "选择的两幅图的长宽比例不符合要求，请检查。";
                        break;
                    case 2:
                        str = "選擇的兩幅圖的長寬比例不符合要求，請檢查。";
                        break;
                    case 0:
                        str = "The ratio of length and width does not meet the requirements. ";
                        break;
                    default:
                        str = "The ratio of length and width does not meet the requirements.";
                        break;
                }
                sss = new selfmessagebox(str + Form1.errorstr + "190)");
                sss.ShowDialog();
                sss.Dispose();
                im.Dispose();
                im2.Dispose();
                return;
            }
            else
            {
                // Both bitmaps served only for validation, so they are released before the paths
                // are recorded.
                im.Dispose();
                im2.Dispose();
                reva.weianxiapath = textBox_未按下.Text;
                reva.anxiapath = textBox_按下.Text;
                // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to
                // the caller.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Closes the dialog with Cancel and leaves reva untouched.
        /// </summary>
        private void button_取消_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Reads the language setting when the form loads and relabels the controls, replacing the
        /// Simplified Chinese texts set in InitializeComponent.
        /// </summary>
        private void tianjiatubiao_Load(object sender, EventArgs e)
        {
            int language = 0;
            language = contorl.readlanguage();
            changelanguage(language);
        }
        /// <summary>
        /// 1 selects Simplified Chinese, 2 selects Traditional Chinese, and 0 or any other value
        /// selects English.
        /// </summary>
        private void changelanguage(int lg)
        {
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
        /// Only the title, the two labels and the OK/Cancel buttons are translated; the "..."
        /// browse buttons keep their text.
        /// </summary>
        private void language_english()
        {
            this.Text = "Add Icon";
            label4.Text = "First Icon：";
            label2.Text = "Second Icon：";
            button_确定.Text = "OK";
            button_取消.Text = "Cancel";
        }
        private void language_simple()
        {
            this.Text = "添加图标";
            label4.Text = "未按下时图标：";
            label2.Text = "按下后的图标：";
            button_确定.Text = "确定";
            button_取消.Text = "取消";
        }
        private void language_Traditional()
        {
            this.Text = "添加圖標";
            label4.Text = "未按下時圖標：";
            label2.Text = "按下后的圖標：";
            button_确定.Text = "確定";
            button_取消.Text = "取消";
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose, not when called from a
        /// finalizer; base.Dispose always runs after it.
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
        /// Creates and places the controls, sets the initial Simplified Chinese texts, wires the
        /// click handlers and the Load handler, and centers the form on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tianjiatubiao));
            this.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.button_按下 = new Button();
            this.textBox_按下 = new TextBox();
            this.label2 = new Label();
            this.button_未按下 = new Button();
            this.button_取消 = new Button();
            this.button_确定 = new Button();
            this.textBox_未按下 = new TextBox();
            this.label4 = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // button_按下
            // 
            this.button_按下.Location = new Point(286, 43);
            this.button_按下.Name = "button_按下";
            this.button_按下.Size = new Size(47, 23);
            this.button_按下.TabIndex = 27;
            this.button_按下.Text = "...";
            this.button_按下.UseVisualStyleBackColor = true;
            this.button_按下.Click += new EventHandler(this.button_按下_Click);
            // 
            // textBox_按下
            // 
            this.textBox_按下.Location = new Point(95, 45);
            this.textBox_按下.Name = "textBox_按下";
            this.textBox_按下.Size = new Size(185, 21);
            this.textBox_按下.TabIndex = 26;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(89, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "按下后的图标：";
            // 
            // button_未按下
            // 
            this.button_未按下.Location = new Point(287, 11);
            this.button_未按下.Name = "button_未按下";
            this.button_未按下.Size = new Size(47, 23);
            this.button_未按下.TabIndex = 22;
            this.button_未按下.Text = "...";
            this.button_未按下.UseVisualStyleBackColor = true;
            this.button_未按下.Click += new EventHandler(this.button_未按下_Click);
            // 
            // button_取消
            // 
            this.button_取消.Location = new Point(193, 83);
            this.button_取消.Name = "button_取消";
            this.button_取消.Size = new Size(75, 23);
            this.button_取消.TabIndex = 21;
            this.button_取消.Text = "取消";
            this.button_取消.UseVisualStyleBackColor = true;
            this.button_取消.Click += new EventHandler(this.button_取消_Click);
            // 
            // button_确定
            // 
            this.button_确定.Location = new Point(71, 83);
            this.button_确定.Name = "button_确定";
            this.button_确定.Size = new Size(75, 23);
            this.button_确定.TabIndex = 20;
            this.button_确定.Text = "确定";
            this.button_确定.UseVisualStyleBackColor = true;
            this.button_确定.Click += new EventHandler(this.button_确定_Click);
            // 
            // textBox_未按下
            // 
            this.textBox_未按下.Location = new Point(95, 13);
            this.textBox_未按下.Name = "textBox_未按下";
            this.textBox_未按下.Size = new Size(186, 21);
            this.textBox_未按下.TabIndex = 19;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(14, 16);
            this.label4.Name = "label4";
            this.label4.Size = new Size(89, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "未按下时图标：";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tianjiatubiao
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(357, 118);
            this.Controls.Add(this.button_按下);
            this.Controls.Add(this.textBox_按下);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button_未按下);
            this.Controls.Add(this.button_取消);
            this.Controls.Add(this.button_确定);
            this.Controls.Add(this.textBox_未按下);
            this.Controls.Add(this.label4);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tianjiatubiao";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加图标";
            this.Load += new EventHandler(this.tianjiatubiao_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
