/*
 * Adds a picture button to the library from an image the user picks. Load sets the scale to 0.7,
 * applies the saved language and opens the file dialog at once; cancelling that dialog closes the
 * form. The icon button opens dulitubiao and copies its icon, caption, colour and scale choices
 * into the shared temp record. OK runs the checks in order, copies the image into anjianpath under
 * a name that joins image, icon, captions and scale with '_', then writes temp through
 * contorl.writepicbutton and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LCDpingbianji;



namespace CalriNia
{
    public class AddButtonTemplate : System.Windows.Forms.Form
    {

        

        /// <summary>
        /// Read once, when the type is initialized; with datapath as shown this is
        /// "\CalriNia\anjian", which starts with a backslash, so Windows resolves it from the root
        /// of the current drive.
        /// </summary>
        public static string anjianpath = Form1.datapath + "\\anjian";

       

        /// <summary>
        /// Built in two steps: the icon dialog fills icon, caption and colour fields, and the OK
        /// handler fills the rest. If the icon dialog is never used, text_enter and text_out stay
        /// null and join the file name as empty text.
        /// </summary>
        private Form1.struct_pic_button temp = new Form1.struct_pic_button();
         
        /// <summary>
        /// The caller's name, stored unchanged into temp.name on OK.
        /// </summary>
        private string name;



        public AddButtonTemplate(string bname)
        {
            InitializeComponent();
           
            name = bname;
        }



        #region 语言更改系列函数
        /// <summary>
        /// Any value other than 1 or 2, including 0, gives English.
        /// </summary>
        private void changelanguage(int lg)             //语言更改函数  0：英语  1：简化中文  2:繁体中文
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
            this.Text = "Add...";                      //1：添加…… 2：設定
            label4.Text = "Image:";                    //1：图片路径 2：圖片路徑
            label2.Text = "First  Icon:";                    //1：缩略图1 2：圖標1
            label3.Text = "Second Icon:";                    //1：缩略图1 2：圖標1
            // The text boxes move 8 px right and shrink 9 px under the wider English labels, so
            // their right edges stay at 278–279, just left of the "..." button at 284.
            textBox_tubiaopath.Location = new Point(87, 42);
            textBox_tubiaopath.Size = new Size(191, 21);
            textBox_tubiaopathsecond.Location = new Point(87, 73);
            textBox_tubiaopathsecond.Size = new Size(191, 21);

            label1.Text = "Icon Scale：";
            button_新增按键_确定.Text = "OK";               //1：确定 2： 確定
            button_新增按键_取消.Text = "Cancel";               //1：取消 2： 取消
        }

        private void language_simple()
        {
            this.Text = "添加...";                      //1：添加…… 2：設定
            label4.Text = "图片路径:";                    //1：图片路径 2：圖片路徑
            label2.Text = "默认图标1:";                    //1：缩略图1 2：圖標1
            label3.Text = "默认图标2:";                    //1：缩略图1 2：圖標1
            textBox_tubiaopath.Location = new Point(79, 42);
            textBox_tubiaopath.Size = new Size(200, 21);
            textBox_tubiaopathsecond.Location = new Point(79, 73);
            textBox_tubiaopathsecond.Size = new Size(200, 21);
            label1.Text = "图标系数：";
            button_新增按键_确定.Text = "确定";               //1：确定 2： 確定
            button_新增按键_取消.Text = "取消";               //1：取消 2： 取消
        }
        private void language_Traditional()
        {
            this.Text = "添加...";                      //1：添加…… 2：設定
            label4.Text = "圖片路徑:";                    //1：图片路径 2：圖片路徑
            label2.Text = "默認圖標1:";                    //1：缩略图1 2：圖標1
            label3.Text = "默認圖標2:";                    //1：缩略图1 2：圖標1
            textBox_tubiaopath.Location = new Point(79, 42);
            textBox_tubiaopath.Size = new Size(200, 21);
            textBox_tubiaopathsecond.Location = new Point(79, 73);
            textBox_tubiaopathsecond.Size = new Size(200, 21);
            label1.Text = "圖標係數：";
            button_新增按键_确定.Text = "確定";               //1：确定 2： 確定
            button_新增按键_取消.Text = "取消";               //1：取消 2： 取消
        }

        #endregion

        //窗口打开时执行添加按键
        private void AddButtonTemplate_Load(object sender, EventArgs e)
        {
            // Must match one of the combo's item strings exactly or nothing is selected; "0.7" is
            // in the list.
            comboBox_系数.SelectedItem = "0.7";

            int lg=0;
            lg=contorl.readlanguage();//1:简体中文 2：繁体中文 
            changelanguage(lg);

            // The picture is chosen before the form is used. Cancel closes it without adding
            // anything.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if ( openFileDialog1.FileName != null)
                {
                    textBox__新增按键_地址.Text = openFileDialog1.FileName;
                }
            }
            else
            { Close(); }
        }

        //取消按键


        private void button_新增按键_取消_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it with that result.
            this.DialogResult = DialogResult.Cancel;
        }





        /// <summary>
        /// The checks run in this order: a path is given and exists, IsImage accepts it, it decodes
        /// with a nonzero length and size, its name has no '_', any icon path exists, and the
        /// target file doesn't exist yet. Each failure shows a message ending in Form1.errorstr and
        /// a code unique to that check, then returns with the form still open.
        /// </summary>
        private void button_新增按键_确定_Click(object sender, EventArgs e)
        {
            #region 获得路径获得宽高图片验证
            string msgstr;
            selfmessagebox msg;
            if (string.IsNullOrWhiteSpace(textBox__新增按键_地址.Text) ||
                !File.Exists(textBox__新增按键_地址.Text))
            {
                if (string.IsNullOrWhiteSpace(textBox__新增按键_地址.Text))
                {
                    switch (Form1.cureentlanguage) //语言
                    {
                        case 1: msgstr = "请为按键选择一张图片。"; break;
                        case 2: msgstr = "請為按鍵選擇一張圖片"; break;
                        default: msgstr = "Create button need a picture!"; break;
                    }      
                    
                    msg =new selfmessagebox( msgstr+Form1.errorstr+"175)");
                    msg.ShowDialog();
                    msg.Dispose();
                }
                else
                {
                    switch (Form1.cureentlanguage) //语言
                    {
                        case 1: msgstr = "请为按键选择正确的路径"; break;
                        case 2: msgstr = "請為按鍵選擇正確的路徑"; break;
                        default: msgstr = "The path of the button is invalid!"; break;
                    }


                    msg = new selfmessagebox(msgstr + Form1.errorstr + "176)");
                    msg.ShowDialog();
                    msg.Dispose();
                }
                return;
            }
            else
            {
                // A second check after File.Exists, so a non-image file that exists is still
                // rejected.
                if (!Form1.IsImage(textBox__新增按键_地址.Text))     //高级图片验证
                {
                    switch (Form1.cureentlanguage) //语言
                    {
                        case 1: msgstr = "选择的文件无效，请重新选择"; break;
                        case 2: msgstr = "選擇的文件無效，請重新選擇"; break;
                        default: msgstr = "The file path is invalid!"; break;
                    }

                    msg = new selfmessagebox(msgstr + Form1.errorstr + "212)");
                    msg.ShowDialog();
                    msg.Dispose();
                    return;
                }
                FileInfo fileInfo = new FileInfo(textBox__新增按键_地址.Text);
                // The file is decoded here only to check that it has a nonzero length and real
                // dimensions, so it is opened for reading alone. The bitmap is disposed on both paths.
                FileStream fs = new FileStream(textBox__新增按键_地址.Text, FileMode.Open, FileAccess.Read);
                Bitmap bit = new Bitmap(fs);
                fs.Close();
                // The bitmap is only measured. A zero-length file or an empty size counts as
                // invalid.
                if (fileInfo.Length > 0 && bit.Width > 0 && bit.Height > 0 )
                {                    
                    bit.Dispose();
                }
                else
                {
                    bit.Dispose();
                    switch (Form1.cureentlanguage) //语言
                    {
                        case 1: msgstr = "选择的文件无效，请重新选择"; break;
                        case 2: msgstr = "選擇的文件無效，請重新選擇"; break;
                        default: msgstr = "The file path is invalid!"; break;
                    }

                    msg = new selfmessagebox(msgstr + Form1.errorstr + "51)");
                    msg.ShowDialog();
                    msg.Dispose();
                    return;
                }
            }



            // The last segment after either separator, e.g. "C:\pics\play.png" gives "play.png".
            string bottonname = textBox__新增按键_地址.Text.Split('\\', '/')[textBox__新增按键_地址.Text.Split('\\', '/').Count() - 1];
            // '_' separates the fields of the stored file name, so "my_btn.png", which splits into
            // 2 parts, is refused.
            if (bottonname.Split('_').Count() > 1)
            {
                switch (Form1.cureentlanguage) //语言
                {
                    case 1: msgstr = "按键文件名中不应含有“_”，请重新选择图片"; break;
                    case 2: msgstr = "按鍵文件名中不應含有“_”,請重新選擇圖片。"; break;
                    default: msgstr = "The file name should not contain '_', please select a new image"; break;
                }


                msg = new selfmessagebox(msgstr + Form1.errorstr + "177)");
                msg.ShowDialog();
                msg.Dispose();
                return;
            }
            #endregion


            #region 保存xml
            #region 信息获取保存

            // New library buttons all start unselected, with button2 false and the shared size
            // from Form1.picbottonsize.
            temp.name = name;
            temp.size = Form1.picbottonsize;
            temp.select = false;
            temp.button2 = false;
            // The scale is read from the combo text with the invariant culture, so a period is always
            // the decimal separator.
            temp.xishu = float.Parse(comboBox_系数.SelectedItem.ToString(), System.Globalization.CultureInfo.InvariantCulture);
            // The icon is optional. When it is set it must exist, and bottonname is reused to hold
            // the icon's file name, split on '\' only.
            if (!string.IsNullOrWhiteSpace(textBox_tubiaopath.Text))
            {

                if (!File.Exists(textBox_tubiaopath.Text))
                {
                    switch (Form1.cureentlanguage) //语言
                    {
                        case 1: msgstr = "请为图标选择正确的路径"; break;
                        case 2: msgstr = "請為圖標選擇正確的路徑"; break;
                        default: msgstr = "The path of the icon is invalid!"; break;
                    }
                    msg = new selfmessagebox(msgstr + Form1.errorstr + "173)");
                    msg.ShowDialog();
                    msg.Dispose();
                    return;
                }
                temp.tubiaopath = textBox_tubiaopath.Text;
                bottonname = temp.tubiaopath.Split('\\')[temp.tubiaopath.Split('\\').Count() - 1];          //获得图标名称


            }
            else
            {
                // No icon leaves an empty field, e.g. "play.png__A_B_0.7".
                temp.tubiaopath = ""; bottonname = "";           //对图标操作               
            }


            if (!Directory.Exists(AddButtonTemplate.anjianpath))          //添加名path
            {
                Directory.CreateDirectory(AddButtonTemplate.anjianpath);
            }
            // Example: picture C:\p\play.png, icon D:\i\home.png, captions "A" and "B", scale 0.7
            // give anjianpath\play.png_home.png_A_B_0.7, with the scale written in the current
            // culture's format.
            temp.image_path = AddButtonTemplate.anjianpath + "\\" + textBox__新增按键_地址.Text.Split('\\', '/')[textBox__新增按键_地址.Text.Split('\\', '/').Count() - 1] + "_" + bottonname
            + "_" + temp.text_enter + "_" + temp.text_out + "_" + temp.xishu;
            // The same image, icon, captions and scale give the same name, so a second add is
            // refused here before File.Copy is reached.
            if (File.Exists(temp.image_path))
            {
                switch (Form1.cureentlanguage) //语言
                {
                    case 1: msgstr = "已存在同名按键，请选择其他文件。"; break;
                    case 2: msgstr = "已存在同名按鍵，請選擇其他文件"; break;
                    default: msgstr = "Existing button with the same name, please choose other files! "; break;
                }


                msg = new selfmessagebox(msgstr + Form1.errorstr + "174)");
                msg.ShowDialog();
                msg.Dispose();
                return;
            }
            // overwrite is false, so an existing file would throw; the check above keeps that from
            // happening.
            File.Copy(textBox__新增按键_地址.Text, temp.image_path, false);

            // The record is written only after the copy succeeds, so its image_path refers to a
            // file that exists.
            contorl.writepicbutton(temp);  //写配置文件



            #endregion
            #endregion



            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Lets the user replace the picture chosen at Load. Cancel keeps the old path.
        /// </summary>
        private void button_新增按键_选择图片_Click(object sender, EventArgs e)
        {

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog1.FileName != null)
                {
                    textBox__新增按键_地址.Text = openFileDialog1.FileName;
                }
            }
        }

        //选择图标
        private void button_tubiaoshow_Click(object sender, EventArgs e)
        {
            // Black, an empty name and index -1 are passed as both the start caption colour and
            // the end caption colour.
            BEIJIANSEXUANZE.Colorandstruct defaultcolor;
            defaultcolor.color = Color.Black;
            defaultcolor.name = "";
            defaultcolor.index = -1;

            dulitubiao tubiaoform = new dulitubiao(float.Parse(comboBox_系数.SelectedItem.ToString(), System.Globalization.CultureInfo.InvariantCulture), defaultcolor, defaultcolor, "", "", "", "", "", "", null, null);
            if (tubiaoform.ShowDialog() == DialogResult.OK)
            {
                // pathfirst goes only into the text box; OK later reads temp.tubiaopath back from
                // that box.
                dulitubiao.revalue result = tubiaoform.returnselsectpath();
                textBox_tubiaopath.Text = result.pathfirst;
                temp.tubiaoname = result.namefirst;
                temp.text_enter = result.text_enter;
                textBox_tubiaopathsecond.Text = result.pathsecond;
                temp.tubiaopathsecond = result.pathsecond;
                temp.tubiaonamesecond = result.namesecond;
                temp.text_enter_color = result.text_enter_color.color;
                temp.text_enter_color_path = result.text_enter_color.name;
                temp.text_enter_color_index = result.text_enter_color.index;
                temp.text_out = result.text_out;
                temp.text_out_color = result.text_out_color.color;
                temp.text_out_color_path = result.text_out_color.name;
                temp.text_out_color_index = result.text_out_color.index;
                // The scale is rounded to one decimal, e.g. 0.75 → 7.5 → 8 (away from zero) → 0.8.
                // OK re-parses the combo, so the rounded value, not result.xishu, is what gets
                // saved.
                comboBox_系数.SelectedItem = (Math.Round(result.xishu * 10f, 0, MidpointRounding.AwayFromZero) / 10d).ToString();
                temp.xishu = result.xishu;
            }
        }






        /// <summary>
        /// Builds and places the controls and hooks up Load and the three button handlers. The
        /// combo is a drop-down list and the path boxes are read-only, so paths come only from the
        /// dialogs and the scale only from the listed values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddButtonTemplate));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox__新增按键_地址 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button_新增按键_确定 = new System.Windows.Forms.Button();
            this.button_新增按键_取消 = new System.Windows.Forms.Button();
            this.button_新增按键_选择图片 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.button_tubiaoshow = new System.Windows.Forms.Button();
            this.textBox_tubiaopath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_系数 = new System.Windows.Forms.ComboBox();
            this.textBox_tubiaopathsecond = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox__新增按键_地址
            // 
            this.textBox__新增按键_地址.Location = new System.Drawing.Point(69, 10);
            this.textBox__新增按键_地址.Name = "textBox__新增按键_地址";
            this.textBox__新增按键_地址.ReadOnly = true;
            this.textBox__新增按键_地址.Size = new System.Drawing.Size(210, 21);
            this.textBox__新增按键_地址.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "图片路径：";
            // 
            // button_新增按键_确定
            // 
            this.button_新增按键_确定.Location = new System.Drawing.Point(69, 150);
            this.button_新增按键_确定.Name = "button_新增按键_确定";
            this.button_新增按键_确定.Size = new System.Drawing.Size(75, 23);
            this.button_新增按键_确定.TabIndex = 10;
            this.button_新增按键_确定.Text = "确定";
            this.button_新增按键_确定.UseVisualStyleBackColor = true;
            this.button_新增按键_确定.Click += new System.EventHandler(this.button_新增按键_确定_Click);
            // 
            // button_新增按键_取消
            // 
            this.button_新增按键_取消.Location = new System.Drawing.Point(191, 150);
            this.button_新增按键_取消.Name = "button_新增按键_取消";
            this.button_新增按键_取消.Size = new System.Drawing.Size(75, 23);
            this.button_新增按键_取消.TabIndex = 11;
            this.button_新增按键_取消.Text = "取消";
            this.button_新增按键_取消.UseVisualStyleBackColor = true;
            this.button_新增按键_取消.Click += new System.EventHandler(this.button_新增按键_取消_Click);
            // 
            // button_新增按键_选择图片
            // 
            this.button_新增按键_选择图片.Location = new System.Drawing.Point(285, 8);
            this.button_新增按键_选择图片.Name = "button_新增按键_选择图片";
            this.button_新增按键_选择图片.Size = new System.Drawing.Size(47, 23);
            this.button_新增按键_选择图片.TabIndex = 12;
            this.button_新增按键_选择图片.Text = "...";
            this.button_新增按键_选择图片.UseVisualStyleBackColor = true;
            this.button_新增按键_选择图片.Click += new System.EventHandler(this.button_新增按键_选择图片_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "图片|*.png;*.gif;*.jpg;*.jpeg;*.bmp;*.wmf";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "Icon Scale：";
            // 
            // button_tubiaoshow
            // 
            this.button_tubiaoshow.Location = new System.Drawing.Point(284, 40);
            this.button_tubiaoshow.Name = "button_tubiaoshow";
            this.button_tubiaoshow.Size = new System.Drawing.Size(47, 23);
            this.button_tubiaoshow.TabIndex = 17;
            this.button_tubiaoshow.Text = "...";
            this.button_tubiaoshow.UseVisualStyleBackColor = true;
            this.button_tubiaoshow.Click += new System.EventHandler(this.button_tubiaoshow_Click);
            // 
            // textBox_tubiaopath
            // 
            this.textBox_tubiaopath.ForeColor = System.Drawing.Color.Black;
            this.textBox_tubiaopath.Location = new System.Drawing.Point(79, 42);
            this.textBox_tubiaopath.Name = "textBox_tubiaopath";
            this.textBox_tubiaopath.ReadOnly = true;
            this.textBox_tubiaopath.Size = new System.Drawing.Size(200, 21);
            this.textBox_tubiaopath.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "默认图标1：";
            // 
            // comboBox_系数
            // 
            this.comboBox_系数.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_系数.FormattingEnabled = true;
            this.comboBox_系数.Items.AddRange(new object[] {
            "0.3",
            "0.35",
            "0.4",
            "0.45",
            "0.5",
            "0.55",
            "0.6",
            "0.65",
            "0.7",
            "0.75",
            "0.8",
            "0.85",
            "0.9",
            "0.95",
            "1.0"});
            this.comboBox_系数.Location = new System.Drawing.Point(85, 107);
            this.comboBox_系数.Name = "comboBox_系数";
            this.comboBox_系数.Size = new System.Drawing.Size(50, 20);
            this.comboBox_系数.TabIndex = 18;
            // 
            // textBox_tubiaopathsecond
            // 
            this.textBox_tubiaopathsecond.Location = new System.Drawing.Point(79, 73);
            this.textBox_tubiaopathsecond.Name = "textBox_tubiaopathsecond";
            this.textBox_tubiaopathsecond.ReadOnly = true;
            this.textBox_tubiaopathsecond.Size = new System.Drawing.Size(200, 21);
            this.textBox_tubiaopathsecond.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "默认图标2：";
            // 
            // AddButtonTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 192);
            this.Controls.Add(this.textBox_tubiaopathsecond);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox_系数);
            this.Controls.Add(this.button_tubiaoshow);
            this.Controls.Add(this.textBox_tubiaopath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_新增按键_选择图片);
            this.Controls.Add(this.button_新增按键_取消);
            this.Controls.Add(this.button_新增按键_确定);
            this.Controls.Add(this.textBox__新增按键_地址);
            this.Controls.Add(this.label4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddButtonTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加...";
            this.Load += new System.EventHandler(this.AddButtonTemplate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region 控件声明



        /// <summary>
        /// Filled only by openFileDialog1, at Load or through the "..." button.
        /// </summary>
        private System.Windows.Forms.TextBox textBox__新增按键_地址;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button_新增按键_确定;


        private System.Windows.Forms.Button button_新增按键_取消;
        private System.Windows.Forms.Button button_新增按键_选择图片;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_tubiaoshow;
        /// <summary>
        /// Filled only from the icon dialog's first path; OK copies it into temp.tubiaopath.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_tubiaopath;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The items run from 0.3 to 1.0 in steps of 0.05; the selected text is parsed with the
        /// invariant culture.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_系数;
        private System.Windows.Forms.TextBox textBox_tubiaopathsecond;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// InitializeComponent never assigns it, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // With components null, only base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }




    }
}
