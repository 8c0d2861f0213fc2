/*
 * Shows a modal message with a chosen title and set of buttons in place of the standard message
 * box. The constructors only store the text, title and button set; selfmessagebox_Load applies
 * them, localizes the button captions, sizes and centres the text, and shows and spaces only the
 * buttons of the chosen set. Each button sets its matching DialogResult, which closes the dialog
 * and becomes the value ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    public partial class selfmessagebox : Form
    {
        /// <summary>
        /// An integer cast outside 0 to 3 reaches the default branch of the layout switch in
        /// selfmessagebox_Load, which shows only a centred Cancel button.
        /// </summary>
        public enum mesbuttontype
        {
            /// <summary>
            /// 显示“确定”按钮。
            /// </summary>
            OK = 0,
            /// <summary>
            /// 显示“确定”和“取消”按钮。
            /// </summary>
            OKCancel = 1,
            /// <summary>
            /// 显示“是”、“否”和“取消”按钮。
            /// </summary>
            YesNoCancel = 2,
            /// <summary>
            /// 显示“是”和“否”按钮。
            /// </summary>
            YesNo = 3,
        }
        /// <summary>
        /// Left at its default, OK, by the single-argument constructor, so that form shows only the
        /// OK button.
        /// </summary>
        private mesbuttontype mesbutton;
        private string meswenben = "";
        /// <summary>
        /// Window title unless the three-argument constructor supplies one.
        /// </summary>
        private string mestitle = "Message";
        /// <summary>
        /// 自定义mes窗体
        /// </summary>
        /// <param name="wenben">显示的文本</param>
        public selfmessagebox(string wenben)
        {
            InitializeComponent();
            meswenben = wenben;
        }
        public selfmessagebox(string wenben, mesbuttontype buttontype)
        {
            InitializeComponent();
            meswenben = wenben;
            mesbutton = buttontype;
        }
        public selfmessagebox(string wenben, string title, mesbuttontype buttontype)
        {
            InitializeComponent();
            meswenben = wenben;
            mestitle = title;
            mesbutton = buttontype;
        }
        private void button_yes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
        }
        private void button_no_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }
        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        private void button_ok_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void selfmessagebox_Load(object sender, EventArgs e)
        {
            this.Text = mestitle;
            // Code 0 and any unlisted code give English captions, 1 Simplified Chinese, 2
            // Traditional Chinese.
            switch (contorl.readlanguage())
            {
                case 0:
                    button_cancel.Text = "Cancel";
                    button_no.Text = "No";
                    button_ok.Text = "OK";
                    button_yes.Text = "Yes";
                    break;
                case 1:
                    button_cancel.Text = "取消";
                    button_no.Text = "否";
                    button_ok.Text = "确定";
                    button_yes.Text = "是";
                    break;
                case 2:
                    button_cancel.Text = "取消";
                    button_no.Text = "否";
                    button_ok.Text = "確定";
                    button_yes.Text = "是";
                    break;
                default:
                    button_cancel.Text = "Cancel";
                    button_no.Text = "No";
                    button_ok.Text = "OK";
                    button_yes.Text = "Yes";
                    break;
            }
            label_wenben.Text = meswenben;
            // Mono does not wrap an AutoSize label at its MaximumSize, so the label takes the size
            // of the text wrapped at that width, as Windows gives it.
            label_wenben.AutoSize = false;
            label_wenben.Size = TextRenderer.MeasureText(meswenben, label_wenben.Font, new Size(label_wenben.MaximumSize.Width, int.MaxValue), TextFormatFlags.WordBreak);
            // Centres the label horizontally, and vertically in the panel space above the buttons
            // after reserving 1.5 button heights: with the designer's 344 by 143 panel, 30-pixel
            // buttons and a 17-pixel line, y = (143 − 45 − 17) / 2 = 40.
            label_wenben.Location = new Point((panel.Width - label_wenben.Width) / 2, (int)((panel.Height - 1.5 * button_ok.Height - label_wenben.Height) / 2));
            switch (mesbutton)
            {
                case mesbuttontype.OK:
                    button_cancel.Visible = false;
                    button_no.Visible = false;
                    button_ok.Visible = true;
                    button_yes.Visible = false;
                    // Every layout takes its widths and its row height from button_ok, even when
                    // button_ok is hidden; the four buttons share the same 80 by 30 size and row
                    // in the designer.
                    button_ok.Location = new System.Drawing.Point((panel.Width - button_ok.Width) / 2, button_ok.Location.Y);
                    break;
                case mesbuttontype.OKCancel:
                    button_cancel.Visible = true;
                    button_no.Visible = false;
                    button_ok.Visible = true;
                    button_yes.Visible = false;
                    // Two buttons split the free width in parts 1, 0.3 and 1, 2.3 in all: with
                    // width 344, (344 − 160) / 2.3 = 80, so OK sits at 80 and Cancel at 104 + 80 =
                    // 184, leaving 24 pixels between them and 80 at each edge.
                    button_ok.Location = new System.Drawing.Point((int)((panel.Width - 2 * button_ok.Width) / 2.3), button_ok.Location.Y);
                    button_cancel.Location = new System.Drawing.Point((int)((panel.Width - 2 * button_ok.Width) / 2.3 * 1.3) + button_ok.Width, button_ok.Location.Y);
                    break;
                case mesbuttontype.YesNo:
                    button_cancel.Visible = false;
                    button_no.Visible = true;
                    button_ok.Visible = false;
                    button_yes.Visible = true;
                    button_yes.Location = new System.Drawing.Point((int)((panel.Width - 2 * button_ok.Width) / 2.3), button_ok.Location.Y);
                    button_no.Location = new System.Drawing.Point((int)((panel.Width - 2 * button_ok.Width) / 2.3 * 1.3) + button_ok.Width, button_ok.Location.Y);
                    break;
                case mesbuttontype.YesNoCancel:
                    button_cancel.Visible = true;
                    button_no.Visible = true;
                    button_ok.Visible = false;
                    button_yes.Visible = true;
                    // Three buttons use parts 1, 0.3, 0.3 and 1, 2.6 in all: (344 − 240) / 2.6 =
                    // 40 puts Yes at 40, No at 52 + 80 = 132 and Cancel at 64 + 160 = 224, giving
                    // 12-pixel gaps and 40-pixel edges.
                    button_yes.Location = new System.Drawing.Point((int)((panel.Width - 3 * button_ok.Width) / 2.6), button_ok.Location.Y);
                    button_no.Location = new System.Drawing.Point((int)((panel.Width - 3 * button_ok.Width) / 2.6 * 1.3) + button_ok.Width, button_ok.Location.Y);
                    button_cancel.Location = new System.Drawing.Point((int)((panel.Width - 3 * button_ok.Width) / 2.6 * 1.6) + 2 * button_ok.Width, button_ok.Location.Y);
                    break;
                default:
                    button_cancel.Visible = true;
                    button_no.Visible = false;
                    button_ok.Visible = false;
                    button_yes.Visible = false;
                    button_cancel.Location = new System.Drawing.Point((panel.Width - button_ok.Width) / 2, button_ok.Location.Y);
                    break;
            }
        }
    }

}
