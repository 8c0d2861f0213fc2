/*
 * Offers fifteen fixed scale steps in a drop-down list, preselects the one matching the scale
 * passed in, and returns the chosen step as a float through revalue after OK. The list style lets
 * the user pick only listed items. The constructor always sets an index from 0 to 14, so there is
 * always a selected item for revalue to parse.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    /// <summary>
    /// Picks a button's icon scale from the same list as AddButtonTemplate and dulitubiao, 0.3 to
    /// 1.0 in steps of 0.05.
    /// </summary>
    public class tubiaoxishu : Form
    {
        private Label label1;
        private ComboBox comboBox_系数;
        private Button button_OK;
        private Button button_Cancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Selects the list item for xishu, compared in hundredths as dulitubiao does: 0.35f
        /// rounds to 35, the second item. A value not in the list, such as 0 or 0.33, selects 0.5.
        /// </summary>
        public tubiaoxishu(float xishu)
        {
            InitializeComponent();
            // Rounding first absorbs float error. 0.35f times 100 is about 34.9999994, which
            // rounds to 35, whereas a plain cast would truncate it to 34 and miss the item.
            int hundredths = (int)Math.Round(xishu * 100d, 0, MidpointRounding.AwayFromZero);
            if (hundredths >= 30 && hundredths <= 100 && hundredths % 5 == 0)
            {
                // The formula maps 30 to 0, 35 to 1 and 100 to 14, in the order of the items.
                comboBox_系数.SelectedIndex = (hundredths - 30) / 5;
            }
            else
            {
                // Index 4 is the "0.5" item.
                comboBox_系数.SelectedIndex = 4;
            }
        }

        /// <summary>
        /// The chosen scale. The items use a dot, so they are parsed with the invariant culture.
        /// </summary>
        public float revalue()
        {
            // "0.35" comes back as 0.35f, which the constructor maps back to the same item, and
            // "1.0" comes back as 1f.
            return float.Parse(comboBox_系数.SelectedItem.ToString(), CultureInfo.InvariantCulture);
        }

        private void tubiaoxishu_Load(object sender, EventArgs e)
        {
            // A result of 1 or 2 selects one of the Chinese text sets, and any other value keeps
            // English.
            switch (contorl.readlanguage())
            {
                case 1:
                    this.Text = "图标系数";
                    label1.Text = "图标系数：";
                    button_OK.Text = "确定";
                    button_Cancel.Text = "取消";
                    break;
                case 2:
                    this.Text = "圖標係數";
                    label1.Text = "圖標係數：";
                    button_OK.Text = "確定";
                    button_Cancel.Text = "取消";
                    break;
                default:
                    this.Text = "Icon Scale";
                    label1.Text = "Icon Scale：";
                    button_OK.Text = "OK";
                    button_Cancel.Text = "Cancel";
                    break;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // This closes the modal dialog, so ShowDialog returns OK and the caller can read
            // revalue.
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_系数 = new System.Windows.Forms.ComboBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Icon Scale：";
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
            this.comboBox_系数.Location = new System.Drawing.Point(100, 14);
            this.comboBox_系数.MaxDropDownItems = 10;
            this.comboBox_系数.Name = "comboBox_系数";
            this.comboBox_系数.Size = new System.Drawing.Size(80, 20);
            this.comboBox_系数.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(24, 55);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(113, 55);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // tubiaoxishu
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(212, 92);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.comboBox_系数);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "tubiaoxishu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Icon Scale";
            this.Load += new System.EventHandler(this.tubiaoxishu_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
