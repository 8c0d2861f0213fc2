/*
 * Shows the editor's name and the running assembly's version in the language chosen by
 * readlanguage, and closes on OK, Enter or Escape, since the same button is both the accept and
 * the cancel button. Load replaces the designer's English texts before the window first appears.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    /// <summary>
    /// The About window: the editor's name and the version of this assembly. It is shown modeless,
    /// so OK just closes it.
    /// </summary>
    public class about : Form
    {
        private Label label_name;
        private Label label_version;
        private Button button_OK;
        private System.ComponentModel.IContainer components = null;

        public about()
        {
            InitializeComponent();
        }

        private void about_Load(object sender, EventArgs e)
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // A result of 1 or 2 selects one of the Chinese text sets, and anything else keeps
            // English.
            switch (contorl.readlanguage())
            {
                case 1:
                    this.Text = "关于";
                    label_name.Text = "LCD屏编辑器";
                    label_version.Text = "版本 " + version;
                    button_OK.Text = "确定";
                    break;
                case 2:
                    this.Text = "關於";
                    label_name.Text = "LCD屏編輯器";
                    label_version.Text = "版本 " + version;
                    button_OK.Text = "確定";
                    break;
                default:
                    this.Text = "About";
                    label_name.Text = "LCD screen editor";
                    label_version.Text = "Version " + version;
                    button_OK.Text = "OK";
                    break;
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Closing a form that was shown modeless also disposes it, so showing the window again
            // needs a new about instance.
            this.Close();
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
            this.label_name = new System.Windows.Forms.Label();
            this.label_version = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_name
            // 
            this.label_name.AutoSize = false;
            this.label_name.Location = new System.Drawing.Point(12, 20);
            this.label_name.Name = "label_name";
            this.label_name.Size = new System.Drawing.Size(236, 16);
            this.label_name.TabIndex = 0;
            this.label_name.Text = "LCD screen editor";
            this.label_name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_version
            // 
            this.label_version.AutoSize = false;
            this.label_version.Location = new System.Drawing.Point(12, 46);
            this.label_version.Name = "label_version";
            this.label_version.Size = new System.Drawing.Size(236, 16);
            this.label_version.TabIndex = 1;
            this.label_version.Text = "Version";
            this.label_version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(92, 78);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // about
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(260, 114);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_version);
            this.Controls.Add(this.label_name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "about";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.Load += new System.EventHandler(this.about_Load);
            this.ResumeLayout(false);

        }
    }
}
