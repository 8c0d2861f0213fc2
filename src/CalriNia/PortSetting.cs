/*
 * A modal dialog edits the vendor and product ID strings kept in the static Form1.txtVendorIDText
 * and Form1.txtProductIDText fields. The constructor fills the boxes from those fields and Load
 * swaps the captions for the language readlanguage returns. OK writes the boxes back and makes
 * every open Form1 run FindTheHid, so the new IDs take effect before the dialog closes, while
 * Cancel leaves the shared fields alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNia
{
    /// <summary>
    /// Send-interface settings: the USB vendor and product ID, in hex, that FindTheHid looks for.
    /// </summary>
    public class PortSetting : Form
    {
        private Label label_vendor;
        private Label label_product;
        private TextBox textBox_vendor;
        private TextBox textBox_product;
        private Button button_OK;
        private Button button_Cancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The boxes start at the IDs in use. Before the first search the texts are still empty,
        /// and the defaults that GetVendorAndProductIDsFromTextBoxes falls back to are shown.
        /// </summary>
        public PortSetting()
        {
            InitializeComponent();
            textBox_vendor.Text = string.IsNullOrEmpty(Form1.txtVendorIDText) ? "04CC" : Form1.txtVendorIDText;
            textBox_product.Text = string.IsNullOrEmpty(Form1.txtProductIDText) ? "0802" : Form1.txtProductIDText;
        }

        private void PortSetting_Load(object sender, EventArgs e)
        {
            // Values 1 and 2 select Chinese captions in two scripts; any other value keeps the
            // English texts.
            switch (contorl.readlanguage())
            {
                case 1:
                    this.Text = "接口";
                    label_vendor.Text = "厂商ID：";
                    label_product.Text = "产品ID：";
                    button_OK.Text = "确定";
                    button_Cancel.Text = "取消";
                    break;
                case 2:
                    this.Text = "接口";
                    label_vendor.Text = "廠商ID：";
                    label_product.Text = "產品ID：";
                    button_OK.Text = "確定";
                    button_Cancel.Text = "取消";
                    break;
                default:
                    this.Text = "Port";
                    label_vendor.Text = "Vendor ID:";
                    label_product.Text = "Product ID:";
                    button_OK.Text = "OK";
                    button_Cancel.Text = "Cancel";
                    break;
            }
        }

        /// <summary>
        /// Stores the IDs where FindTheHid reads them and searches again at once, so the panel in
        /// use and the connection state follow the new IDs. Text that is not hex is turned into
        /// the defaults by that search.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Both fields are written before the search runs because FindTheHid reads them;
            // swapping the order would search with the old IDs.
            Form1.txtVendorIDText = textBox_vendor.Text;
            Form1.txtProductIDText = textBox_product.Text;
            // Every open Form1 is searched, not only the owner; with no Form1 open the IDs are
            // stored but no search runs.
            foreach (Form f in Application.OpenForms)
            {
                if (f is Form1)
                {
                    ((Form1)f).FindTheHid();
                }
            }
            // Setting DialogResult closes a dialog shown with ShowDialog and returns OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // The shared ID fields keep their old values and the typed texts are dropped.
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
        /// AcceptButton and CancelButton make Enter and Esc act as OK and Cancel, and typing in
        /// each box is held to four upper-case characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_vendor = new System.Windows.Forms.Label();
            this.label_product = new System.Windows.Forms.Label();
            this.textBox_vendor = new System.Windows.Forms.TextBox();
            this.textBox_product = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_vendor
            // 
            this.label_vendor.AutoSize = true;
            this.label_vendor.Location = new System.Drawing.Point(12, 17);
            this.label_vendor.Name = "label_vendor";
            this.label_vendor.Size = new System.Drawing.Size(65, 12);
            this.label_vendor.TabIndex = 0;
            this.label_vendor.Text = "Vendor ID:";
            // 
            // textBox_vendor
            // 
            this.textBox_vendor.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_vendor.Location = new System.Drawing.Point(95, 14);
            this.textBox_vendor.MaxLength = 4;
            this.textBox_vendor.Name = "textBox_vendor";
            this.textBox_vendor.Size = new System.Drawing.Size(80, 21);
            this.textBox_vendor.TabIndex = 1;
            // 
            // label_product
            // 
            this.label_product.AutoSize = true;
            this.label_product.Location = new System.Drawing.Point(12, 47);
            this.label_product.Name = "label_product";
            this.label_product.Size = new System.Drawing.Size(71, 12);
            this.label_product.TabIndex = 2;
            this.label_product.Text = "Product ID:";
            // 
            // textBox_product
            // 
            this.textBox_product.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_product.Location = new System.Drawing.Point(95, 44);
            this.textBox_product.MaxLength = 4;
            this.textBox_product.Name = "textBox_product";
            this.textBox_product.Size = new System.Drawing.Size(80, 21);
            this.textBox_product.TabIndex = 3;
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
            // PortSetting
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(212, 122);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_product);
            this.Controls.Add(this.label_product);
            this.Controls.Add(this.textBox_vendor);
            this.Controls.Add(this.label_vendor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PortSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Port";
            this.Load += new System.EventHandler(this.PortSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
