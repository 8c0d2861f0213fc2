/*
 * Offers a choice between picking a new background colour and cancelling, and reports the outcome
 * through static fields on Form1 rather than through DialogResult. OK opens the BEIJIANSEXUANZE
 * dialog, and Form1.select_anjianisOK ends true only when that dialog returns OK, in which case
 * its colour is stored in Form1.color_beijingse. Every way out, the title-bar close included, sets
 * Form1.changesizeenable back to true.
 */
using System;
using System.Windows.Forms;
using CalriNia;

namespace LCDpingbianji
{
    public partial class select_anjian : Form
    {
        /// <summary>
        /// Stays true unless a button handler closes the form, so the FormClosing handler applies
        /// the cancel outcome only for closes the buttons did not make.
        /// </summary>
        bool direclosed = true;
        public select_anjian()
        {
            InitializeComponent();
        }
        #region 确定
        private void button_确定_Click(object sender, EventArgs e)
        {
            BEIJIANSEXUANZE xuanze = new BEIJIANSEXUANZE();
            if (xuanze.ShowDialog() == DialogResult.OK)
            {
                Form1.color_beijingse = xuanze.returncolor().color;
                Form1.select_anjianisOK = true;
                Form1.changesizeenable = true;
            }
            else
            {
                Form1.select_anjianisOK = false;
                Form1.changesizeenable = true;
            }
            // Cleared before Close because the closing handler runs inside Close and would
            // otherwise overwrite the flags just set with the cancel outcome.
            direclosed = false;
            Close();
        }
        #endregion
        #region 取消
        private void button_取消_Click(object sender, EventArgs e)
        {
            Form1.select_anjianisOK = false;
            Form1.changesizeenable = true;
            direclosed = false;
            Close();
        }
        #endregion
        #region 关闭事件
        private void select_anjian__FormClosing(object sender, FormClosingEventArgs e)
        {
            if (direclosed)
            {
                Form1.select_anjianisOK = false;
                Form1.changesizeenable = true;
            }
        }
        #endregion
        #region 窗体加载事件
        private void select_anjian_Load(object sender, EventArgs e)
        {
            int language = 0;
            language = contorl.readlanguage();
            changelanguage(language);
            // The closing handler is attached here rather than in the designer code, after
            // changelanguage has replaced the designer's title, label and button texts.
            FormClosing += new FormClosingEventHandler(select_anjian__FormClosing);
        }
        #endregion
        #region 语言转换
        /// <summary>
        /// Code 1 gives Simplified Chinese, 2 Traditional Chinese, and 0 or any other value
        /// English.
        /// </summary>
        private void changelanguage(int lg)
        {
            switch (lg)
            {
                case 1: language_simple(); break;
                case 2: language_Traditional(); break;
                case 0: language_english(); break;
                default: language_english(); break;
            }
        }
        private void language_english()
        {
            this.Text = "Select button or time";
            label1.Text = "By clicking on the buttons or time  " + "\n" + "that need to change the background  " + "\n" + "color, click OK to select a new color.";
            button_确定.Text = "OK";
            button_取消.Text = "Cancel";
        }
        private void language_simple()
        {
            this.Text = "选择按键或时间";
            label1.Text = "单击选中需要修改背景色的按键或时间。" + "\n" + "单击“确定”选择新的背景色。";
            button_确定.Text = "确定";
            button_取消.Text = "取消";
        }
        private void language_Traditional()
        {
            this.Text = "選擇按鍵或時間";
            label1.Text = "單擊選中需要修改背景色的按鍵或時間。" + "\n" + "單擊“確定”選擇新的背景色。";
            button_确定.Text = "確定";
            button_取消.Text = "取消";
        }
        #endregion
    }
}
