/*
 * Lets the user turn the panel password on or off and type its digits, then packs that choice into
 * revalue for the caller. The constructor fills the check box and the text box from the bytes it
 * is given. The check box keeps the text box enabled only while it is checked. OK builds revalue
 * from both controls and closes the dialog. revalue is only assigned in the OK handler, so after
 * Cancel, Escape or closing the window it stays null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    /// <summary>
    /// Edits the panel's password: on or off, and its digits.
    /// </summary>
    public class LCDsetting : Form
    {
        /// <summary>
        /// The setting to send with setcode, in the layout of the getcode reply: a flag byte, then
        /// one byte per digit (0 to 9). Off is seven zero bytes. The typed text is passed on as it
        /// is, one byte per character, so a wrong length or a character that is not a digit is
        /// reported by the panel's reply (2 or 3). Read only after OK.
        /// </summary>
        public byte[] revalue;
        private CheckBox checkBox_password;
        private Label label_password;
        private TextBox textBox_password;
        private Button button_OK;
        private Button button_Cancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// old is what the caller made of the getcode reply: six digits when a password is set,
        /// {0} when there is none, and empty when the reply was not usable. Only six digits turn
        /// the password on; otherwise the dialog starts off and empty.
        /// </summary>
        public LCDsetting(byte[] old)
        {
            InitializeComponent();
            if (old.Length == 6)
            {
                checkBox_password.Checked = true;
                for (int i = 0; i < old.Length; i++)
                {
                    // Each byte is appended as its decimal text, so {1,2,3,4,5,6} shows as
                    // "123456".
                    textBox_password.Text += old[i].ToString();
                }
            }
            // Setting Checked to true raises CheckedChanged, which enables the box. When the
            // password is off no event fires, and without this line the box would stay enabled, as
            // the designer leaves it.
            textBox_password.Enabled = checkBox_password.Checked;
        }

        private void LCDsetting_Load(object sender, EventArgs e)
        {
            // A readlanguage result of 1 or 2 picks one of the two Chinese text sets, and any
            // other value keeps English. This runs at Load, after the constructor has filled the
            // controls.
            switch (contorl.readlanguage())
            {
                case 1:
                    this.Text = "密码设置";
                    checkBox_password.Text = "启用密码";
                    label_password.Text = "密码（6位数字）：";
                    button_OK.Text = "确定";
                    button_Cancel.Text = "取消";
                    break;
                case 2:
                    this.Text = "密碼設置";
                    checkBox_password.Text = "啟用密碼";
                    label_password.Text = "密碼（6位數字）：";
                    button_OK.Text = "確定";
                    button_Cancel.Text = "取消";
                    break;
                default:
                    this.Text = "Password setting";
                    checkBox_password.Text = "Enable password";
                    label_password.Text = "Password (6 digits):";
                    button_OK.Text = "OK";
                    button_Cancel.Text = "Cancel";
                    break;
            }
        }

        private void checkBox_password_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the box keeps its text, so unchecking and then checking again brings the
            // same digits back.
            textBox_password.Enabled = checkBox_password.Checked;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            if (checkBox_password.Checked)
            {
                string text = textBox_password.Text;
                // There is one flag byte plus one byte per typed character, so "123456" gives
                // {1,1,2,3,4,5,6}. That is seven bytes, the same length as the off array, and
                // fewer characters give a shorter array.
                revalue = new byte[text.Length + 1];
                revalue[0] = 1;
                for (int i = 0; i < text.Length; i++)
                {
                    // Subtracting '0' turns the character '7' into the byte 7.
                    revalue[i + 1] = (byte)(text[i] - '0');
                }
            }
            else
            {
                // A new array is all zero, so the flag and every digit are 0, and the typed text
                // is ignored.
                revalue = new byte[7];
            }
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            // revalue is assigned first, so it is ready when the caller reads it.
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
            this.checkBox_password = new System.Windows.Forms.CheckBox();
            this.label_password = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBox_password
            // 
            this.checkBox_password.AutoSize = true;
            this.checkBox_password.Location = new System.Drawing.Point(14, 14);
            this.checkBox_password.Name = "checkBox_password";
            this.checkBox_password.Size = new System.Drawing.Size(114, 16);
            this.checkBox_password.TabIndex = 0;
            this.checkBox_password.Text = "Enable password";
            this.checkBox_password.UseVisualStyleBackColor = true;
            this.checkBox_password.CheckedChanged += new System.EventHandler(this.checkBox_password_CheckedChanged);
            // 
            // label_password
            // 
            this.label_password.AutoSize = true;
            this.label_password.Location = new System.Drawing.Point(12, 45);
            this.label_password.Name = "label_password";
            this.label_password.Size = new System.Drawing.Size(131, 12);
            this.label_password.TabIndex = 1;
            this.label_password.Text = "Password (6 digits):";
            // 
            // textBox_password
            // 
            this.textBox_password.Location = new System.Drawing.Point(14, 64);
            this.textBox_password.MaxLength = 6;
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.Size = new System.Drawing.Size(186, 21);
            this.textBox_password.TabIndex = 2;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(24, 100);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(113, 100);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // LCDsetting
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(212, 136);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_password);
            this.Controls.Add(this.label_password);
            this.Controls.Add(this.checkBox_password);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LCDsetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Password setting";
            this.Load += new System.EventHandler(this.LCDsetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
