/*
 * Runs a modal dialog that edits one text label: a main text, an optional second text, its size
 * and its color. The constructor loads a revalue into the controls and into a private copy. The
 * event handlers keep both text boxes in simplified or traditional Chinese script, and they mirror
 * the main text into the second box while its checkbox is off. The OK handler writes the texts
 * back into the copy, while color and size are written to it as soon as they are picked. The
 * caller reads the result with value() after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalriNia;
using Microsoft.VisualBasic;
namespace LCDpingbianji
{
   public class tianjiawenben : Form
   {
       /// <summary>
       /// Values passed in and handed back: colorstruct is the text color, text the main label,
       /// label2 the second label (treated as unset when it equals text), and label2size the index
       /// of the chosen size item (0 small, 1 large).
       /// </summary>
       public struct revalue
       {
           public BEIJIANSEXUANZE.Colorandstruct colorstruct;
           public string text;
           public string label2;
          public byte label2size;
       }

       //便变量
       private revalue reva = new revalue();

       /// <summary>
       /// 构造函数
       /// </summary>
       /// <param name="re">传来一个结构体，是颜色结构，文本，标签2和标签2尺寸</param>
       public tianjiawenben(revalue re)
       {
           // Must run first: the assignments below raise TextChanged and CheckedChanged handlers
           // that read and rewrite the controls created here.
           InitializeComponent();

           string str1 = re.text;
           string str2 = re.label2;

           panel_color.BackColor = re.colorstruct.color;

           // Assigning Text raises textBox_text_TextChanged, which converts with the script
           // checkbox still off and, since checkBox_label2 starts unchecked, copies the text into
           // textBox_label2; the next line then restores the separate second label.
           textBox_text.Text = str1;
           textBox_label2.Text = str2;
           
           //检测是不是繁体字
           if (str1 == Strings.StrConv(str1, VbStrConv.SimplifiedChinese, 0))
           {
               // A string equal to its own simplified-script conversion is taken as simplified;
               // anything StrConv would change counts as traditional.
               checkBox_繁体.Checked = false;
           }
           else
           {
               // Checking the box raises checkBox_label2_CheckedChanged, which enables the second
               // box only when the two texts differ.
               checkBox_label2.Checked = str1 != str2;
               // Setting this to true raises checkBox_繁体_CheckedChanged, turning both
               // already-filled boxes to traditional script.
               checkBox_繁体.Checked = true;
           }


           // The copy comes from the arguments, not the boxes, so value() returns the incoming
           // texts until OK is clicked.
           reva.colorstruct = re.colorstruct;
           reva.text = str1;
           reva.label2 = str2;
           reva.label2size = re.label2size;

           // The checkbox starts unchecked, so setting it false raises no CheckedChanged; the box
           // is disabled explicitly instead.
           if (str1 == str2) { checkBox_label2.Checked = false; textBox_label2.Enabled = false; }
           else checkBox_label2.Checked = true;

           // With two items, a label2size of 0 or 1 selects small or large; a larger value such as
           // 5 leaves nothing selected.
           if (comboBox_size.Items.Count > reva.label2size)
           {
               // Raises comboBox_size_SelectedIndexChanged, which writes the same index back into
               // reva.label2size.
               comboBox_size.SelectedIndex = reva.label2size;
           }
           else comboBox_size.SelectedIndex = -1;
       }
       
       /// <summary>
       /// 返回所处理值的结构
       /// </summary>
       /// <returns></returns>
       public revalue value()
       {
           // reva is a struct, so the caller gets a copy; read it after ShowDialog returns OK.
           return reva;
       }
       //确定
       private void button_确定_Click(object sender, EventArgs e)
       {
           // Empty or whitespace-only input is stored as an empty string, e.g. three spaces become
           // "".
           if (!string.IsNullOrWhiteSpace(textBox_text.Text))
           {
               reva.text = textBox_text.Text;
           }
           else
           {
               reva.text = "";
           }
           if (!string.IsNullOrWhiteSpace(textBox_label2.Text))
           {
               reva.label2 = textBox_label2.Text;
           }
           else
           {
               reva.label2 = "";
           }
          
           // Setting DialogResult on a modally shown form closes it and makes ShowDialog return
           // OK.
           this.DialogResult = DialogResult.OK;
       }
       //取消
       private void button_取消_Click(object sender, EventArgs e)
       {
           // The texts in reva stay as loaded, but a color or size picked during this session is
           // already stored there.
           this.DialogResult = DialogResult.Cancel;
       }
       //选择繁体
       private void checkBox_繁体_CheckedChanged(object sender, EventArgs e)
       {
           // Each assignment raises that box's TextChanged handler, which converts again and may
           // copy the main text into the second box.
           if (checkBox_繁体.Checked)
           {
               //转为繁体
               textBox_text.Text = Strings.StrConv(textBox_text.Text, VbStrConv.TraditionalChinese, 0);
               textBox_label2.Text = Strings.StrConv(textBox_label2.Text, VbStrConv.TraditionalChinese, 0);
           }
           else
           {

               //转为简体
               textBox_text.Text = Strings.StrConv(textBox_text.Text, VbStrConv.SimplifiedChinese, 0);
               textBox_label2.Text = Strings.StrConv(textBox_label2.Text, VbStrConv.SimplifiedChinese, 0);
           
           }
       }
       /// <summary>
       /// 此变量为了again 执行
       /// </summary>
       bool change = true;
       //当文本或者label2改变时
       private void textBox_text_TextChanged(object sender, EventArgs e)
       {
           // change is false right after a KeyChar of 8 or 127 was typed in the main box, so such
           // deletions are neither reconverted nor mirrored into the second label.
           if (change)//此变量为了again 执行
           {
               if (checkBox_繁体.Checked)
               {
                   //转为繁体
                   textBox_text.Text = Strings.StrConv(textBox_text.Text, VbStrConv.TraditionalChinese, 0);
                   // Replacing Text moves the caret, so it is put back at the end to let typing
                   // continue.
                   textBox_text.SelectionStart = textBox_text.Text.Length;
               }
               else
               {

                   //转为简体
                   textBox_text.Text = Strings.StrConv(textBox_text.Text, VbStrConv.SimplifiedChinese, 0);
                   textBox_text.SelectionStart = textBox_text.Text.Length;
               }
               if (!checkBox_label2.Checked)
               {
                   textBox_label2.Text = textBox_text.Text;
               }
           }
       }

       private void textBox_label2_TextChanged(object sender, EventArgs e)
       {
           if (change)//此变量为了again 执行
           {
               // An unchecked second box only holds a copy of the main text, which was already
               // converted.
               if (!checkBox_label2.Checked)
               {
                   return;
               }
               if (checkBox_繁体.Checked)
               {
                   //转为繁体
                   textBox_label2.Text = Strings.StrConv(textBox_label2.Text, VbStrConv.TraditionalChinese, 0);
                   textBox_label2.SelectionStart = textBox_label2.Text.Length;
               }
               else
               {

                   //转为简体
                   textBox_label2.Text = Strings.StrConv(textBox_label2.Text, VbStrConv.SimplifiedChinese, 0);
                   textBox_label2.SelectionStart = textBox_label2.Text.Length;
               }
           }
       }
       //是否勾选按下时候的文本
       private void checkBox_label2_CheckedChanged(object sender, EventArgs e)
       {
           // Unchecking relinks the second label: it is disabled and overwritten with the main
           // text, so a separately typed value is lost.
           if (checkBox_label2.Checked == false)
           {
               textBox_label2.Enabled = false;
               textBox_label2.Text = textBox_text.Text;
           }
           else
           {
               textBox_label2.Enabled = true;
           }
       }
       //文本颜色
       private void button_color_Click(object sender, EventArgs e)
       {
           // The color dialog starts from the current color; on OK the returned struct replaces
           // reva.colorstruct at once.
           BEIJIANSEXUANZE beijiansexuanze = new BEIJIANSEXUANZE(reva.colorstruct);
           if (beijiansexuanze.ShowDialog() == DialogResult.OK)
           {
               reva.colorstruct = beijiansexuanze.returncolor();
               panel_color.BackColor = beijiansexuanze.returncolor().color;
           }
       }
       //文本按键
       private void textBox_text_KeyPress(object sender, KeyPressEventArgs e)
       {
           // KeyPress fires before the TextChanged that the key causes, so the flag is set in
           // time; any other key turns conversion back on.
           if ((e.KeyChar == 8) || (e.KeyChar == 127))
           {
               change = false;
           }
           else
           {
               change = true;
           }
       }
       //尺寸改变
       private void comboBox_size_SelectedIndexChanged(object sender, EventArgs e)
       {
           // The size is stored on every selection change.
           reva.label2size = (byte)comboBox_size.SelectedIndex;
       }
       //窗体语言  
       private void tianjiawenben_Load(object sender, EventArgs e)
       {
           int i = 0;
           // The language code picks the captions: 1 simplified Chinese, 2 traditional Chinese,
           // any other value English.
           i = contorl.readlanguage();
           changelanguage(i);
       }
       //表盘语言
       private void changelanguage(int lg)
       {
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
           this.Text = "Modify Label";

           label1.Text = "Label:";
           checkBox_label2.Text = "Label2:";
           label2.Text = "Size：";
           button_color.Text = "Color";

           // English hides the script checkbox, so the boxes stay in whichever script the
           // constructor chose.
           checkBox_繁体.Visible = false;

           button_确定.Text = "OK";
           button_取消.Text = "Cancel";

           // Items are replaced in place, so index 0 stays small and 1 large and label2size keeps
           // its meaning.
           comboBox_size.Items[0] = " Small";
           comboBox_size.Items[1] = " Large";
       }
       //简体中文
       private void language_simple()
       {
           this.Text = "添加/修改标签";

           label1.Text = "标签:";
           checkBox_label2.Text = "标签2:";
           label2.Text = "尺寸：";
           button_color.Text = "文本颜色...";

           checkBox_繁体.Visible = true;
           checkBox_繁体.Text = "繁体字";

           button_确定.Text = "确定";
           button_取消.Text = "取消";
           comboBox_size.Items[0] = " 小";
           comboBox_size.Items[1] = " 大";
       }
       //繁体中文
       private void language_Traditional()
       {
           this.Text = "添加/修改標籤";

           label1.Text = "標籤:";
           checkBox_label2.Text = "標籤2:";
           label2.Text = "尺寸：";
           button_color.Text = "文本顏色...";

           checkBox_繁体.Visible = true;
           checkBox_繁体.Text = "繁體字";

           button_确定.Text = "確定";
           button_取消.Text = "取消";
           comboBox_size.Items[0] = " 小";
           comboBox_size.Items[1] = " 大";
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
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tianjiawenben));
           this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
           this.label1 = new System.Windows.Forms.Label();
           this.textBox_text = new System.Windows.Forms.TextBox();
           this.button_取消 = new System.Windows.Forms.Button();
           this.button_确定 = new System.Windows.Forms.Button();
           this.checkBox_繁体 = new System.Windows.Forms.CheckBox();
           this.button_color = new System.Windows.Forms.Button();
           this.panel_color = new System.Windows.Forms.Panel();
           this.textBox_label2 = new System.Windows.Forms.TextBox();
           this.checkBox_label2 = new System.Windows.Forms.CheckBox();
           this.label2 = new System.Windows.Forms.Label();
           this.comboBox_size = new System.Windows.Forms.ComboBox();
           this.SuspendLayout();
           // 
           // label1
           // 
           this.label1.AutoSize = true;
           this.label1.Location = new System.Drawing.Point(30, 13);
           this.label1.Name = "label1";
           this.label1.Size = new System.Drawing.Size(41, 12);
           this.label1.TabIndex = 0;
           this.label1.Text = "标签：";
           // 
           // textBox_text
           // 
           this.textBox_text.Location = new System.Drawing.Point(77, 10);
           this.textBox_text.Name = "textBox_text";
           this.textBox_text.Size = new System.Drawing.Size(106, 21);
           this.textBox_text.TabIndex = 1;
           this.textBox_text.TextChanged += new System.EventHandler(this.textBox_text_TextChanged);
           this.textBox_text.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_text_KeyPress);
           // 
           // button_取消
           // 
           this.button_取消.Location = new System.Drawing.Point(158, 97);
           this.button_取消.Name = "button_取消";
           this.button_取消.Size = new System.Drawing.Size(75, 23);
           this.button_取消.TabIndex = 5;
           this.button_取消.Text = "取消";
           this.button_取消.UseVisualStyleBackColor = true;
           this.button_取消.Click += new System.EventHandler(this.button_取消_Click);
           // 
           // button_确定
           // 
           this.button_确定.Location = new System.Drawing.Point(48, 97);
           this.button_确定.Name = "button_确定";
           this.button_确定.Size = new System.Drawing.Size(75, 23);
           this.button_确定.TabIndex = 4;
           this.button_确定.Text = "确定";
           this.button_确定.UseVisualStyleBackColor = true;
           this.button_确定.Click += new System.EventHandler(this.button_确定_Click);
           // 
           // checkBox_繁体
           // 
           this.checkBox_繁体.AutoSize = true;
           this.checkBox_繁体.Location = new System.Drawing.Point(13, 68);
           this.checkBox_繁体.Name = "checkBox_繁体";
           this.checkBox_繁体.Size = new System.Drawing.Size(84, 16);
           this.checkBox_繁体.TabIndex = 6;
           this.checkBox_繁体.Text = "中文繁体字";
           this.checkBox_繁体.UseVisualStyleBackColor = true;
           this.checkBox_繁体.CheckedChanged += new System.EventHandler(this.checkBox_繁体_CheckedChanged);
           // 
           // button_color
           // 
           this.button_color.BackColor = System.Drawing.Color.WhiteSmoke;
           this.button_color.Location = new System.Drawing.Point(212, 38);
           this.button_color.Name = "button_color";
           this.button_color.Size = new System.Drawing.Size(84, 23);
           this.button_color.TabIndex = 16;
           this.button_color.Text = "文本颜色...";
           this.button_color.UseVisualStyleBackColor = false;
           this.button_color.Click += new System.EventHandler(this.button_color_Click);
           // 
           // panel_color
           // 
           this.panel_color.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
           this.panel_color.Location = new System.Drawing.Point(189, 40);
           this.panel_color.Name = "panel_color";
           this.panel_color.Size = new System.Drawing.Size(17, 17);
           this.panel_color.TabIndex = 18;
           // 
           // textBox_label2
           // 
           this.textBox_label2.Location = new System.Drawing.Point(77, 38);
           this.textBox_label2.Name = "textBox_label2";
           this.textBox_label2.Size = new System.Drawing.Size(106, 21);
           this.textBox_label2.TabIndex = 20;
           this.textBox_label2.TextChanged += new System.EventHandler(this.textBox_label2_TextChanged);
           // 
           // checkBox_label2
           // 
           this.checkBox_label2.AutoSize = true;
           this.checkBox_label2.Location = new System.Drawing.Point(13, 40);
           this.checkBox_label2.Name = "checkBox_label2";
           this.checkBox_label2.Size = new System.Drawing.Size(66, 16);
           this.checkBox_label2.TabIndex = 21;
           this.checkBox_label2.Text = "标签2：";
           this.checkBox_label2.UseVisualStyleBackColor = true;
           this.checkBox_label2.CheckedChanged += new System.EventHandler(this.checkBox_label2_CheckedChanged);
           // 
           // label2
           // 
           this.label2.AutoSize = true;
           this.label2.Location = new System.Drawing.Point(192, 13);
           this.label2.Name = "label2";
           this.label2.Size = new System.Drawing.Size(41, 12);
           this.label2.TabIndex = 25;
           this.label2.Text = "尺寸：";
           // 
           // comboBox_size
           // 
           this.comboBox_size.FormattingEnabled = true;
           this.comboBox_size.Items.AddRange(new object[] {
            "小",
            "大"});
           this.comboBox_size.Location = new System.Drawing.Point(235, 9);
           this.comboBox_size.Name = "comboBox_size";
           this.comboBox_size.Size = new System.Drawing.Size(59, 20);
           this.comboBox_size.TabIndex = 24;
           this.comboBox_size.SelectedIndexChanged += new System.EventHandler(this.comboBox_size_SelectedIndexChanged);
           // 
           // tianjiawenben
           // 
           this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.ClientSize = new System.Drawing.Size(306, 131);
           this.Controls.Add(this.label2);
           this.Controls.Add(this.comboBox_size);
           this.Controls.Add(this.checkBox_label2);
           this.Controls.Add(this.textBox_label2);
           this.Controls.Add(this.panel_color);
           this.Controls.Add(this.button_color);
           this.Controls.Add(this.checkBox_繁体);
           this.Controls.Add(this.button_取消);
           this.Controls.Add(this.button_确定);
           this.Controls.Add(this.textBox_text);
           this.Controls.Add(this.label1);
           this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
           this.MaximizeBox = false;
           this.MinimizeBox = false;
           this.Name = "tianjiawenben";
           this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
           this.Text = "添加/修改标签";
           this.Load += new System.EventHandler(this.tianjiawenben_Load);
           this.ResumeLayout(false);
           this.PerformLayout();

       }

       #endregion

       private Label label1;
       private TextBox textBox_text;
       private Button button_取消;
       private Button button_确定;
       private CheckBox checkBox_繁体;
       private Button button_color;
       private Panel panel_color;
       private TextBox textBox_label2;
       private CheckBox checkBox_label2;
       private Label label2;
       private ComboBox comboBox_size;

   }
}
