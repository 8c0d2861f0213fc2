/*
 * Asks for a single name in a modal dialog and hands it back, trimmed, through retrurn_name once
 * the caller sees OK. The title and label texts come from the arrays given to the protected
 * constructor. Load picks one entry from each array by the language readlanguage returns, so a
 * subclass can reuse the dialog for another kind of name. OK stays disabled until the text box
 * holds something other than white space.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    /// <summary>
    /// Asks the name of a new colour palette file; the caller saves the palette as that name plus
    /// ".color" in the colour folder. tianjiatubiaoku asks a name with the same dialog.
    /// </summary>
    public class secaiming : Form
    {
        private Label label1;
        private TextBox textBox_name;
        private Button button_OK;
        private Button button_Cancel;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The window title and the label, in English, Simplified and Traditional Chinese.
        /// </summary>
        private string[] title;
        /// <summary>
        /// The entries are in the same language order as title.
        /// </summary>
        private string[] label;

        /// <summary>
        /// These are the palette-name texts: index 0 is English, and indexes 1 and 2 are the
        /// Chinese versions.
        /// </summary>
        public secaiming() : this(new[] { "Save as", "另存为", "另存為" }, new[] { "Color list name:", "颜色库名称：", "顏色庫名稱：" })
        {
        }

        /// <summary>
        /// Both arrays need at least three entries, because Load reads up to index 2. They are only
        /// read in Load, so storing them after InitializeComponent is early enough.
        /// </summary>
        protected secaiming(string[] title, string[] label)
        {
            InitializeComponent();
            this.title = title;
            this.label = label;
        }

        /// <summary>
        /// The name typed, without leading or trailing spaces. Read only after OK.
        /// </summary>
        public string retrurn_name()
        {
            // Trim turns "  red " into "red". Because OK is enabled only for text that is not
            // blank, a value read after OK has at least one character.
            return textBox_name.Text.Trim();
        }

        private void secaiming_Load(object sender, EventArgs e)
        {
            // A result of 1 or 2 selects that index of title and label, and any other value uses
            // index 0.
            switch (contorl.readlanguage())
            {
                case 1:
                    this.Text = title[1];
                    label1.Text = label[1];
                    button_OK.Text = "确定";
                    button_Cancel.Text = "取消";
                    break;
                case 2:
                    this.Text = title[2];
                    label1.Text = label[2];
                    button_OK.Text = "確定";
                    button_Cancel.Text = "取消";
                    break;
                default:
                    this.Text = title[0];
                    label1.Text = label[0];
                    button_OK.Text = "OK";
                    button_Cancel.Text = "Cancel";
                    break;
            }
        }

        /// <summary>
        /// OK is only available while the name is not blank: the caller would otherwise write a
        /// file named just ".color", which the palette list never shows, or add an empty icon
        /// library name and use the icon folder itself as that library.
        /// </summary>
        private void textBox_name_TextChanged(object sender, EventArgs e)
        {
            // This runs on every edit, so deleting back to spaces disables OK again. The designer
            // starts OK disabled because the box starts empty and no TextChanged fires before the
            // first edit.
            button_OK.Enabled = !string.IsNullOrWhiteSpace(textBox_name.Text);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Escape comes here too, because this button is the form's CancelButton.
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
            this.textBox_name = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Color list name:";
            // 
            // textBox_name
            // 
            this.textBox_name.Location = new System.Drawing.Point(14, 34);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.Size = new System.Drawing.Size(210, 21);
            this.textBox_name.TabIndex = 1;
            this.textBox_name.TextChanged += new System.EventHandler(this.textBox_name_TextChanged);
            // 
            // button_OK
            // 
            this.button_OK.Enabled = false;
            this.button_OK.Location = new System.Drawing.Point(36, 70);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(127, 70);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // secaiming
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(238, 106);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_name);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "secaiming";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save as";
            this.Load += new System.EventHandler(this.secaiming_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
