/*
 * Runs a modal dialog that edits two texts, captioned as the text before and after a press,
 * together with their color. The constructor stores the arguments in a private revalue and fills
 * the boxes. One TextChanged handler, shared by both boxes, keeps them in the script chosen by the
 * traditional-Chinese checkbox. The color button writes a single picked color into both color
 * fields. OK copies both boxes into the struct, which the caller reads with value() after
 * ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalriNia;

using Microsoft.VisualBasic;
namespace LCDpingbianji
{
   public class tianjiawenzitubiao : Form
   {   //文字图标赋值
       /// <summary>
       /// text_enter and text_enter_color belong to the first box, text_out and text_out_color to
       /// the second.
       /// </summary>
       public struct revalue
       {
           public BEIJIANSEXUANZE.Colorandstruct text_enter_color;
           public BEIJIANSEXUANZE.Colorandstruct text_out_color;
           public string text_enter;
           public string text_out;
       }

       //便变量
       private revalue reva = new revalue();

       /// <summary>
       /// 构造函数
       /// </summary>
       /// <param name="text_enter_color_">未按下时文字颜色</param>
       /// <param name="text_out_color_">按下后文字颜色</param>
       /// <param name="text_enter_">未按下时文字</param>
       /// <param name="text_out_">按下后文字</param>
       public tianjiawenzitubiao(BEIJIANSEXUANZE.Colorandstruct text_enter_color_, BEIJIANSEXUANZE.Colorandstruct text_out_color_, string text_enter_, string text_out_)
       {
           InitializeComponent();

           reva.text_enter_color = text_enter_color_;
           reva.text_out_color = text_out_color_;
           reva.text_enter = text_enter_;
           reva.text_out = text_out_;


           // The swatch shows only the first color; the second is not displayed.
           this.panel_color.BackColor = text_enter_color_.color;

           // Only the first text decides the script: if it equals its own simplified conversion,
           // the checkbox stays off.
           if (text_enter_ == Strings.StrConv(text_enter_, VbStrConv.SimplifiedChinese, 0))
           {
               // The checkbox starts unchecked, so this raises no CheckedChanged; setting it true
               // does, but both boxes are still empty then.
               this.checkBox_繁体.Checked  = false ;
           }
           else
           {
               this.checkBox_繁体.Checked = true;
           }
           // The checkbox is set before the boxes are filled, so each assignment runs
           // textBox_enter_TextChanged and converts to the chosen script; e.g. a traditional first
           // text and a simplified second text both end up traditional.
           this.textBox_out.Text = text_out_;
           this.textBox_enter.Text = text_enter_;
       }

       /// <summary>
       /// 返回所处理值的结构
       /// </summary>
       /// <returns></returns>
       public revalue value()
       {
           // Returns a copy of the struct; until OK is clicked it holds the constructor arguments
           // plus any picked color.
           return reva;
       }
       /// <summary>
       /// 确定
       /// </summary>
       private void button_确定_Click(object sender, EventArgs e)
       {
           // Both texts are stored as typed, whitespace-only values included.
           if ((this.textBox_enter.Text ) != null)
           {
               reva.text_enter  = this.textBox_enter.Text;
           }
           else
           {
               reva.text_enter = "";
           }
           if ((this.textBox_out.Text) != null)
           {
               reva.text_out = this.textBox_out.Text;
           }
           else
           {
               reva.text_out = "";
           }
           // Closes the modal form and makes ShowDialog return OK.
           this.DialogResult = DialogResult.OK;
       }
       /// <summary>
       /// 取消
       /// </summary>
       private void button_取消_Click(object sender, EventArgs e)
       {
           this.DialogResult = DialogResult.Cancel;
       }
       /// <summary>
       /// 简体繁体字是否
       /// </summary>
       private void checkBox_繁体_CheckedChanged(object sender, EventArgs e)
       {
           // Each assignment raises textBox_enter_TextChanged for that box.
           if (checkBox_繁体.Checked)
           {
               //转为繁体
               textBox_enter.Text = Strings.StrConv(textBox_enter.Text, VbStrConv.TraditionalChinese, 0);
               textBox_out.Text = Strings.StrConv(textBox_out.Text, VbStrConv.TraditionalChinese, 0);
           }
           else
           {

               //转为简体
               textBox_enter.Text = Strings.StrConv(textBox_enter.Text, VbStrConv.SimplifiedChinese, 0);
               textBox_out.Text = Strings.StrConv(textBox_out.Text, VbStrConv.SimplifiedChinese, 0);
           }
       }

       /// <summary>
       /// 当文本改变时
       /// </summary>
       /// 
       private void textBox_enter_TextChanged(object sender, EventArgs e)
       {
           // The designer wires both boxes to this handler, so the box being edited is taken from
           // sender.
           TextBox textbox = (Control)sender as TextBox;

           // Reassigning Text here raises TextChanged again; with no guard flag, Backspace and
           // Delete edits are converted like any other change.
           if (checkBox_繁体.Checked)
           {
               //转为繁体
               textbox.Text = Strings.StrConv(textbox.Text, VbStrConv.TraditionalChinese, 0);
               // Replacing Text moves the caret, so it is put back at the end.
               textbox.SelectionStart = textbox.Text.Length;
           }
           else
           {

               //转为简体
               textbox.Text = Strings.StrConv(textbox.Text, VbStrConv.SimplifiedChinese, 0);
               textbox.SelectionStart = textbox.Text.Length;
           }
       }

       //文本颜色
       private void button_color_Click(object sender, EventArgs e)
       {
           // The dialog starts from the first color only; on OK the chosen struct overwrites both
           // colors, so they become equal.
           BEIJIANSEXUANZE beijiansexuanze = new BEIJIANSEXUANZE(reva.text_enter_color );
           if (beijiansexuanze.ShowDialog() == DialogResult.OK)
           {
               reva.text_enter_color = beijiansexuanze.returncolor();
               reva.text_out_color = beijiansexuanze.returncolor();

               panel_color.BackColor = beijiansexuanze.returncolor().color;
           }
       }
       //窗体语言  
       private void tianjiawenzitubiao_Load(object sender, EventArgs e)
       {
           // Runs after the constructor, so only captions change; the loaded texts and colors
           // stay.
           int i = 0;
           i = contorl.readlanguage();
           changelanguage(i);
       }
       //表盘语言
       private void changelanguage(int lg)
       {
           // 1 gives simplified Chinese, 2 traditional Chinese, and 0 or any other value English.
           switch (lg)//中文简体.中文繁体,还有2个备用
           {
               case 1:
                   language_simple();//中文简体
                   break;
               case 2:
                   language_Traditional();//中文繁体
                   break;
               case 0:
                   language_english();//备用(英文)
                   break;
               default:
                   language_english();//备用(英文)
                   break;
           }
       }
       //空间语言英语
       private void language_english()
       {
           this.Text = "Convert Text To Icon";

           label1.Text = "First Icon：";
           label2.Text = "Second Icon：";

           button_color.Text = "Color";

           // English hides the script checkbox, so the script chosen by the constructor stays
           // fixed.
           checkBox_繁体.Visible = false;

           button_确定.Text = "OK";
           button_取消.Text = "Cancel";
       }
       //简体中文
       private void language_simple()
       {
           this.Text = "添加文字作为图标";

           label1.Text = "未按下时文字：";
           label2.Text = "按下后的文字：";
           button_color.Text = "文本颜色...";

           checkBox_繁体.Visible = true;
           checkBox_繁体.Text = "繁体字";

           button_确定.Text = "确定";
           button_取消.Text = "取消";
       }
       //繁体中文
       private void language_Traditional()
       {
           this.Text = "添加文字作為圖標";

           label1.Text = "未按下時文字：";
           label2.Text = "按下后文字：";
           button_color.Text = "文本顏色...";

           checkBox_繁体.Visible = true;
           checkBox_繁体.Text = "繁體字";

           button_确定.Text = "確定";
           button_取消.Text = "取消";
       }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tianjiawenzitubiao));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_enter = new System.Windows.Forms.TextBox();
            this.button_确定 = new System.Windows.Forms.Button();
            this.button_取消 = new System.Windows.Forms.Button();
            this.checkBox_繁体 = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_out = new System.Windows.Forms.TextBox();
            this.button_color = new System.Windows.Forms.Button();
            this.panel_color = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "未按下时文字：";
            // 
            // textBox_enter
            // 
            this.textBox_enter.Location = new System.Drawing.Point(114, 16);
            this.textBox_enter.Name = "textBox_enter";
            this.textBox_enter.Size = new System.Drawing.Size(89, 21);
            this.textBox_enter.TabIndex = 2;
            this.textBox_enter.TextChanged += new System.EventHandler(this.textBox_enter_TextChanged);
            // 
            // button_确定
            // 
            this.button_确定.Location = new System.Drawing.Point(90, 90);
            this.button_确定.Name = "button_确定";
            this.button_确定.Size = new System.Drawing.Size(75, 23);
            this.button_确定.TabIndex = 4;
            this.button_确定.Text = "确定";
            this.button_确定.UseVisualStyleBackColor = true;
            this.button_确定.Click += new System.EventHandler(this.button_确定_Click);
            // 
            // button_取消
            // 
            this.button_取消.Location = new System.Drawing.Point(207, 90);
            this.button_取消.Name = "button_取消";
            this.button_取消.Size = new System.Drawing.Size(75, 23);
            this.button_取消.TabIndex = 5;
            this.button_取消.Text = "取消";
            this.button_取消.UseVisualStyleBackColor = true;
            this.button_取消.Click += new System.EventHandler(this.button_取消_Click);
            // 
            // checkBox_繁体
            // 
            this.checkBox_繁体.AutoSize = true;
            this.checkBox_繁体.Location = new System.Drawing.Point(237, 55);
            this.checkBox_繁体.Name = "checkBox_繁体";
            this.checkBox_繁体.Size = new System.Drawing.Size(84, 16);
            this.checkBox_繁体.TabIndex = 16;
            this.checkBox_繁体.Text = "中文繁体字";
            this.checkBox_繁体.UseVisualStyleBackColor = true;
            this.checkBox_繁体.CheckedChanged += new System.EventHandler(this.checkBox_繁体_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "按下后的文字：";
            // 
            // textBox_out
            // 
            this.textBox_out.Location = new System.Drawing.Point(114, 53);
            this.textBox_out.Name = "textBox_out";
            this.textBox_out.Size = new System.Drawing.Size(89, 21);
            this.textBox_out.TabIndex = 2;
            this.textBox_out.TextChanged += new System.EventHandler(this.textBox_enter_TextChanged);
            // 
            // button_color
            // 
            this.button_color.BackColor = System.Drawing.Color.Snow;
            this.button_color.Location = new System.Drawing.Point(258, 15);
            this.button_color.Name = "button_color";
            this.button_color.Size = new System.Drawing.Size(70, 23);
            this.button_color.TabIndex = 17;
            this.button_color.Text = "文本颜色...";
            this.button_color.UseVisualStyleBackColor = false;
            this.button_color.Click += new System.EventHandler(this.button_color_Click);
            // 
            // panel_color
            // 
            this.panel_color.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_color.Location = new System.Drawing.Point(235, 19);
            this.panel_color.Name = "panel_color";
            this.panel_color.Size = new System.Drawing.Size(14, 14);
            this.panel_color.TabIndex = 19;
            // 
            // tianjiawenzitubiao
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(352, 145);
            this.Controls.Add(this.panel_color);
            this.Controls.Add(this.button_color);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_取消);
            this.Controls.Add(this.textBox_enter);
            this.Controls.Add(this.textBox_out);
            this.Controls.Add(this.checkBox_繁体);
            this.Controls.Add(this.button_确定);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tianjiawenzitubiao";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加文字作为图标";
            this.Load += new System.EventHandler(this.tianjiawenzitubiao_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private TextBox textBox_enter;
        private Button button_确定;
        private Button button_取消;
        private CheckBox checkBox_繁体;
        private Label label2;
        private TextBox textBox_out;
        private Button button_color;
        private Panel panel_color;


    }
}
