/*
 * A modal dialog that lets the user tag an icon with one of five label categories. Every radio
 * button shares one CheckedChanged handler, which keeps the public value field matching the
 * checked button. The OK button closes the dialog with an OK result, so the caller can then read
 * value. On Load, the form reads a language code and relabels and repositions every control for
 * English, Simplified Chinese or Traditional Chinese.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LCDpingbianji
{
    public class icon_label : System.Windows.Forms.Form
    {
        private RadioButton radioButton_onoff;
        private RadioButton radioButton_spevalue;
        private RadioButton radioButton_value;
        private RadioButton radioButton_other;
        private Label label1;
        /// <summary>
        /// Defaults to Other to match radioButton_other, which starts checked, so value is valid
        /// even if the user never clicks a radio button.
        /// </summary>
        public Icon_set.iconlabel value = Icon_set.iconlabel.Other;
        private Button button_OK;
        private RadioButton radioButton_scene;

        private System.ComponentModel.IContainer components = null;

        public icon_label()
        {
            InitializeComponent();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it and makes ShowDialog return
            // OK. Closing from the title bar returns Cancel instead, but value still holds the
            // last selection.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// All five buttons share this handler, and it fires twice per click: once for the button
        /// being unchecked and once for the one being checked. It tests the Checked states rather
        /// than the sender, so both calls end on the newly checked button.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_onoff.Checked == true)
            {
                this.value = Icon_set.iconlabel.OnOff;
            }
            else if (radioButton_spevalue.Checked == true)
            {
                this.value = Icon_set.iconlabel.SpecifiedLevel;
            }
            else if (radioButton_value.Checked == true)
            {
                this.value = Icon_set.iconlabel.VariableLevel;
            }
            else if (radioButton_scene.Checked == true)
            {
                this.value = Icon_set.iconlabel.Scene;
            }
            else if (radioButton_other.Checked == true)
            {
                this.value = Icon_set.iconlabel.Other;
            }
        }

        private void icon_label_Load(object sender, EventArgs e)
        {
            int lg = 0;
            // The code is mapped by changelanguage: 0 is English, 1 Simplified Chinese, 2
            // Traditional Chinese.
            lg = CalriNia.contorl.readlanguage();
            changelanguage(lg);
        }

        private void changelanguage(int lg)
        {
            switch (lg)
            {
                case 0:       
                    language_english();
                    break;
                case 1:
                    language_simple();
                    break;
                case 2:
                    language_Traditional();
                    break;
                // Any unknown language code falls back to the English layout.
                default:
                    language_english();
                    break;
            }
        }

        private void language_english()
        {
            this.Text = "Icon label";
            // The English captions are longer, so the form is widened to 394 from the Chinese 301.
            // The OK button moves with it, for example to X 144 here versus 98 in the Chinese
            // layouts.
            this.Size = new Size(394, 177);
            label1.Text = "Please select a label to describe the icon";
            label1.Location = new Point(5, 14);

            button_OK.Text = "OK";
            button_OK.Location = new Point(144, 106);

            radioButton_onoff.Text = "On/Off";
            radioButton_spevalue.Text = "Specified Level";
            radioButton_value.Text = "Adjustable Level";
            radioButton_scene.Text = "Scene";
            radioButton_other.Text = "Other";

            // These positions override the designer ones. Three options sit on the first row at Y
            // 37 and two on the second at Y 71.
            radioButton_onoff.Location = new Point(72, 37);
            radioButton_spevalue.Location = new Point(143, 37);
            radioButton_scene.Location = new Point(258, 37);
            radioButton_value.Location = new Point(103, 71);
            radioButton_other.Location = new Point(231, 71);
        }

        private void language_simple()
        {
            this.Text = "图标标签";
            this.Size = new Size(301, 177);
            label1.Text = "请选择一个标签来描述该图标：";
            label1.Location = new Point(5, 14);

            button_OK.Text = "确定";
            button_OK.Location = new Point(98, 106);

            radioButton_onoff.Text = "开/关";
            radioButton_spevalue.Text = "指定等级";
            radioButton_value.Text = "可调节等级";
            radioButton_scene.Text = "场景";
            radioButton_other.Text = "其他";

            radioButton_onoff.Location = new Point(39, 37);
            radioButton_spevalue.Location =new Point(106, 37) ;
            radioButton_scene.Location = new Point(192, 37);
            radioButton_value.Location = new Point(60, 71);
            radioButton_other.Location = new Point(160, 71);
        }

        private void language_Traditional()
        {
            this.Text = "圖標標籤";
            this.Size = new Size(301, 177);
            label1.Text = "請選擇一個標籤來描述該圖標：";
            label1.Location = new Point(5, 14);

            button_OK.Text = "確定";
            button_OK.Location = new Point(98, 106);

            radioButton_onoff.Text = "開/關";
            radioButton_spevalue.Text = "指定等級";
            radioButton_value.Text = "可調節等级";
            radioButton_scene.Text = "場景";
            radioButton_other.Text = "其他";

            radioButton_onoff.Location = new Point(39, 37);
            radioButton_spevalue.Location = new Point(106, 37);
            radioButton_scene.Location = new Point(192, 37);
            radioButton_value.Location = new Point(60, 71);
            radioButton_other.Location = new Point(160, 71);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with default texts and positions, which the Load handler then
        /// replaces for the chosen language.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(icon_label));
            this.radioButton_onoff = new System.Windows.Forms.RadioButton();
            this.radioButton_spevalue = new System.Windows.Forms.RadioButton();
            this.radioButton_value = new System.Windows.Forms.RadioButton();
            this.radioButton_other = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.radioButton_scene = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // radioButton_onoff
            // 
            this.radioButton_onoff.AutoSize = true;
            this.radioButton_onoff.Location = new System.Drawing.Point(72, 37);
            this.radioButton_onoff.Name = "radioButton_onoff";
            this.radioButton_onoff.Size = new System.Drawing.Size(59, 16);
            this.radioButton_onoff.TabIndex = 1;
            this.radioButton_onoff.Text = "On/Off";
            this.radioButton_onoff.UseVisualStyleBackColor = true;
            this.radioButton_onoff.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_spevalue
            // 
            this.radioButton_spevalue.AutoSize = true;
            this.radioButton_spevalue.Location = new System.Drawing.Point(139, 37);
            this.radioButton_spevalue.Name = "radioButton_spevalue";
            this.radioButton_spevalue.Size = new System.Drawing.Size(113, 16);
            this.radioButton_spevalue.TabIndex = 2;
            this.radioButton_spevalue.Text = "Specified Level";
            this.radioButton_spevalue.UseVisualStyleBackColor = true;
            this.radioButton_spevalue.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_value
            // 
            this.radioButton_value.AutoSize = true;
            this.radioButton_value.Location = new System.Drawing.Point(103, 71);
            this.radioButton_value.Name = "radioButton_value";
            this.radioButton_value.Size = new System.Drawing.Size(119, 16);
            this.radioButton_value.TabIndex = 3;
            this.radioButton_value.Text = "Adjustable Level";
            this.radioButton_value.UseVisualStyleBackColor = true;
            this.radioButton_value.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButton_other
            // 
            this.radioButton_other.AutoSize = true;
            this.radioButton_other.Checked = true;
            this.radioButton_other.Location = new System.Drawing.Point(231, 71);
            this.radioButton_other.Name = "radioButton_other";
            this.radioButton_other.Size = new System.Drawing.Size(53, 16);
            this.radioButton_other.TabIndex = 4;
            this.radioButton_other.TabStop = true;
            this.radioButton_other.Text = "Other";
            this.radioButton_other.UseVisualStyleBackColor = true;
            this.radioButton_other.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Please select a label to describe the icon";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(144, 106);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // radioButton_scene
            // 
            this.radioButton_scene.AutoSize = true;
            this.radioButton_scene.Location = new System.Drawing.Point(258, 37);
            this.radioButton_scene.Name = "radioButton_scene";
            this.radioButton_scene.Size = new System.Drawing.Size(53, 16);
            this.radioButton_scene.TabIndex = 7;
            this.radioButton_scene.Text = "Scene";
            this.radioButton_scene.UseVisualStyleBackColor = true;
            this.radioButton_scene.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // icon_label
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 139);
            this.Controls.Add(this.radioButton_scene);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButton_other);
            this.Controls.Add(this.radioButton_value);
            this.Controls.Add(this.radioButton_spevalue);
            this.Controls.Add(this.radioButton_onoff);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "icon_label";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图标标签";
            this.Load += new System.EventHandler(this.icon_label_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
