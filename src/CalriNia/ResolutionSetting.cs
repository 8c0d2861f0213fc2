/*
 * A modal dialog picks a panel width and height: the caller passes the current size in and reads
 * WandH back after OK. The constructor loads the boxes, Load localises the captions, and OK copies
 * the boxes into WandH.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNia
{
    /// <summary>
    /// LCD resolution dialog: width and height of the panel in pixels.
    /// </summary>
    public class ResolutionSetting : Form
    {
        /// <summary>
        /// The size entered; callers read it only after OK.
        /// </summary>
        public Size WandH;
        private Label label_width;
        private Label label_height;
        private NumericUpDown numericUpDown_width;
        private NumericUpDown numericUpDown_height;
        private Button button_OK;
        private Button button_Cancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The boxes start at the current size.
        /// </summary>
        public ResolutionSetting(Size current)
        {
            InitializeComponent();
            // WandH starts at the incoming size, so after Cancel it still holds that size.
            WandH = current;
            // Both sides of current must lie in 1..131072, the Minimum and Maximum set in
            // InitializeComponent, because NumericUpDown.Value throws ArgumentOutOfRangeException
            // otherwise, for example for a width of 0.
            numericUpDown_width.Value = current.Width;
            numericUpDown_height.Value = current.Height;
        }

        private void ResolutionSetting_Load(object sender, EventArgs e)
        {
            // Uses the same language codes as PortSetting: 1 and 2 give Chinese captions, and
            // anything else gives English.
            switch (contorl.readlanguage())
            {
                case 1:
                    this.Text = "LCD 分辨率";
                    label_width.Text = "宽：";
                    label_height.Text = "高：";
                    button_OK.Text = "确定";
                    button_Cancel.Text = "取消";
                    break;
                case 2:
                    this.Text = "LCD 分辨率";
                    label_width.Text = "寬：";
                    label_height.Text = "高：";
                    button_OK.Text = "確定";
                    button_Cancel.Text = "取消";
                    break;
                default:
                    this.Text = "Resolution";
                    label_width.Text = "Width:";
                    label_height.Text = "Height:";
                    button_OK.Text = "OK";
                    button_Cancel.Text = "Cancel";
                    break;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Casting the decimal Value to int drops any fraction, so boxes showing 272 and 480
            // give Size(272, 480).
            WandH = new Size((int)numericUpDown_width.Value, (int)numericUpDown_height.Value);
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

        /// <summary>
        /// The constructor overwrites the designer values 272 and 480 with the current size right
        /// after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_width = new System.Windows.Forms.Label();
            this.label_height = new System.Windows.Forms.Label();
            this.numericUpDown_width = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_height = new System.Windows.Forms.NumericUpDown();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_height)).BeginInit();
            this.SuspendLayout();
            // 
            // label_width
            // 
            this.label_width.AutoSize = true;
            this.label_width.Location = new System.Drawing.Point(12, 17);
            this.label_width.Name = "label_width";
            this.label_width.Size = new System.Drawing.Size(41, 12);
            this.label_width.TabIndex = 0;
            this.label_width.Text = "Width:";
            // 
            // numericUpDown_width
            // 
            // Any side up to 131072, the most pixels the panel takes (width times height).
            this.numericUpDown_width.Location = new System.Drawing.Point(80, 15);
            this.numericUpDown_width.Maximum = new decimal(131072);
            this.numericUpDown_width.Minimum = new decimal(1);
            this.numericUpDown_width.Name = "numericUpDown_width";
            this.numericUpDown_width.Size = new System.Drawing.Size(100, 21);
            this.numericUpDown_width.TabIndex = 1;
            this.numericUpDown_width.Value = new decimal(272);
            // 
            // label_height
            // 
            this.label_height.AutoSize = true;
            this.label_height.Location = new System.Drawing.Point(12, 47);
            this.label_height.Name = "label_height";
            this.label_height.Size = new System.Drawing.Size(47, 12);
            this.label_height.TabIndex = 2;
            this.label_height.Text = "Height:";
            // 
            // numericUpDown_height
            // 
            this.numericUpDown_height.Location = new System.Drawing.Point(80, 45);
            this.numericUpDown_height.Maximum = new decimal(131072);
            this.numericUpDown_height.Minimum = new decimal(1);
            this.numericUpDown_height.Name = "numericUpDown_height";
            this.numericUpDown_height.Size = new System.Drawing.Size(100, 21);
            this.numericUpDown_height.TabIndex = 3;
            this.numericUpDown_height.Value = new decimal(480);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(24, 85);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(113, 85);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // ResolutionSetting
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(212, 122);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.numericUpDown_height);
            this.Controls.Add(this.label_height);
            this.Controls.Add(this.numericUpDown_width);
            this.Controls.Add(this.label_width);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResolutionSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Resolution";
            this.Load += new System.EventHandler(this.ResolutionSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_height)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
