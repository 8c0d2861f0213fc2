namespace LCDpingbianji
{
    partial class BEIJIANSEXUANZE
    {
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BEIJIANSEXUANZE));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox_selected = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.comboBox_selectcolor = new System.Windows.Forms.ComboBox();
            this.button_确定 = new System.Windows.Forms.Button();
            this.button_取消 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button_自定义 = new System.Windows.Forms.Button();
            this.trackBar_透明度 = new System.Windows.Forms.TrackBar();
            this.label2 = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.button_新建 = new System.Windows.Forms.Button();
            this.button_删除 = new System.Windows.Forms.Button();
            this.label_B = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label_G = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label_R = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_X = new System.Windows.Forms.TextBox();
            this.button_50 = new System.Windows.Forms.Button();
            this.button_75 = new System.Windows.Forms.Button();
            this.button_25 = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_透明度)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.panel3);
            this.flowLayoutPanel1.Controls.Add(this.panel4);
            this.flowLayoutPanel1.Controls.Add(this.panel5);
            this.flowLayoutPanel1.Controls.Add(this.panel6);
            this.flowLayoutPanel1.Controls.Add(this.panel7);
            this.flowLayoutPanel1.Controls.Add(this.panel8);
            this.flowLayoutPanel1.Controls.Add(this.panel9);
            this.flowLayoutPanel1.Controls.Add(this.panel10);
            this.flowLayoutPanel1.Controls.Add(this.panel11);
            this.flowLayoutPanel1.Controls.Add(this.panel12);
            this.flowLayoutPanel1.Controls.Add(this.panel13);
            this.flowLayoutPanel1.Controls.Add(this.panel14);
            this.flowLayoutPanel1.Controls.Add(this.panel15);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 44);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(429, 189);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.checkBox_selected);
            this.panel1.Location = new System.Drawing.Point(10, 10);
            this.panel1.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(73, 50);
            this.panel1.TabIndex = 0;
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // checkBox_selected
            // 
            this.checkBox_selected.AutoCheck = false;
            this.checkBox_selected.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox_selected.Checked = true;
            this.checkBox_selected.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_selected.Location = new System.Drawing.Point(0, -2);
            this.checkBox_selected.Margin = new System.Windows.Forms.Padding(0);
            this.checkBox_selected.Name = "checkBox_selected";
            this.checkBox_selected.Size = new System.Drawing.Size(16, 16);
            this.checkBox_selected.TabIndex = 0;
            this.checkBox_selected.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(93, 10);
            this.panel2.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(73, 50);
            this.panel2.TabIndex = 1;
            this.panel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Location = new System.Drawing.Point(176, 10);
            this.panel3.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(73, 50);
            this.panel3.TabIndex = 2;
            this.panel3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Location = new System.Drawing.Point(259, 10);
            this.panel4.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(73, 50);
            this.panel4.TabIndex = 3;
            this.panel4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Location = new System.Drawing.Point(342, 10);
            this.panel5.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(73, 50);
            this.panel5.TabIndex = 4;
            this.panel5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel6
            // 
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Location = new System.Drawing.Point(10, 70);
            this.panel6.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(73, 50);
            this.panel6.TabIndex = 5;
            this.panel6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Location = new System.Drawing.Point(93, 70);
            this.panel7.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(73, 50);
            this.panel7.TabIndex = 6;
            this.panel7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Location = new System.Drawing.Point(176, 70);
            this.panel8.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(73, 50);
            this.panel8.TabIndex = 7;
            this.panel8.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel9
            // 
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Location = new System.Drawing.Point(259, 70);
            this.panel9.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(73, 50);
            this.panel9.TabIndex = 8;
            this.panel9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel10
            // 
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Location = new System.Drawing.Point(342, 70);
            this.panel10.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(73, 50);
            this.panel10.TabIndex = 9;
            this.panel10.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel11
            // 
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Location = new System.Drawing.Point(10, 130);
            this.panel11.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(73, 50);
            this.panel11.TabIndex = 10;
            this.panel11.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel12
            // 
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Location = new System.Drawing.Point(93, 130);
            this.panel12.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(73, 50);
            this.panel12.TabIndex = 11;
            this.panel12.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel13
            // 
            this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel13.Location = new System.Drawing.Point(176, 130);
            this.panel13.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(73, 50);
            this.panel13.TabIndex = 12;
            this.panel13.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel14
            // 
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Location = new System.Drawing.Point(259, 130);
            this.panel14.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(73, 50);
            this.panel14.TabIndex = 13;
            this.panel14.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // panel15
            // 
            this.panel15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel15.Location = new System.Drawing.Point(342, 130);
            this.panel15.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(73, 50);
            this.panel15.TabIndex = 14;
            this.panel15.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // comboBox_selectcolor
            // 
            this.comboBox_selectcolor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_selectcolor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.comboBox_selectcolor.FormattingEnabled = true;
            this.comboBox_selectcolor.Location = new System.Drawing.Point(69, 12);
            this.comboBox_selectcolor.Name = "comboBox_selectcolor";
            this.comboBox_selectcolor.Size = new System.Drawing.Size(236, 20);
            this.comboBox_selectcolor.TabIndex = 1;
            this.comboBox_selectcolor.SelectedIndexChanged += new System.EventHandler(this.comboBox_selectcolor_SelectedIndexChanged);
            // 
            // button_确定
            // 
            this.button_确定.Location = new System.Drawing.Point(266, 292);
            this.button_确定.Name = "button_确定";
            this.button_确定.Size = new System.Drawing.Size(75, 23);
            this.button_确定.TabIndex = 2;
            this.button_确定.Text = "确定";
            this.button_确定.UseVisualStyleBackColor = true;
            this.button_确定.Click += new System.EventHandler(this.button_确定_Click);
            // 
            // button_取消
            // 
            this.button_取消.Location = new System.Drawing.Point(366, 292);
            this.button_取消.Name = "button_取消";
            this.button_取消.Size = new System.Drawing.Size(75, 23);
            this.button_取消.TabIndex = 3;
            this.button_取消.Text = "取消";
            this.button_取消.UseVisualStyleBackColor = true;
            this.button_取消.Click += new System.EventHandler(this.button_取消_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "色彩库：";
            // 
            // button_自定义
            // 
            this.button_自定义.Location = new System.Drawing.Point(187, 239);
            this.button_自定义.Name = "button_自定义";
            this.button_自定义.Size = new System.Drawing.Size(67, 23);
            this.button_自定义.TabIndex = 5;
            this.button_自定义.Text = "自定义...";
            this.button_自定义.UseVisualStyleBackColor = true;
            this.button_自定义.Click += new System.EventHandler(this.button_自定义_Click);
            // 
            // trackBar_透明度
            // 
            this.trackBar_透明度.Location = new System.Drawing.Point(64, 261);
            this.trackBar_透明度.Maximum = 100;
            this.trackBar_透明度.Name = "trackBar_透明度";
            this.trackBar_透明度.Size = new System.Drawing.Size(196, 45);
            this.trackBar_透明度.TabIndex = 6;
            this.trackBar_透明度.ValueChanged += new System.EventHandler(this.trackBar_透明度_Scroll);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 265);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "透明度：";
            // 
            // button_新建
            // 
            this.button_新建.Location = new System.Drawing.Point(311, 10);
            this.button_新建.Name = "button_新建";
            this.button_新建.Size = new System.Drawing.Size(67, 23);
            this.button_新建.TabIndex = 8;
            this.button_新建.Text = "另存为...";
            this.button_新建.UseVisualStyleBackColor = true;
            this.button_新建.Click += new System.EventHandler(this.button_新建_Click);
            // 
            // button_删除
            // 
            this.button_删除.Location = new System.Drawing.Point(384, 10);
            this.button_删除.Name = "button_删除";
            this.button_删除.Size = new System.Drawing.Size(57, 23);
            this.button_删除.TabIndex = 9;
            this.button_删除.Text = "删除";
            this.button_删除.UseVisualStyleBackColor = true;
            this.button_删除.Click += new System.EventHandler(this.button_删除_Click);
            // 
            // label_B
            // 
            this.label_B.AutoSize = true;
            this.label_B.Location = new System.Drawing.Point(158, 244);
            this.label_B.Name = "label_B";
            this.label_B.Size = new System.Drawing.Size(23, 12);
            this.label_B.TabIndex = 24;
            this.label_B.Text = "255";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(138, 244);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(23, 12);
            this.label8.TabIndex = 23;
            this.label8.Text = "B：";
            // 
            // label_G
            // 
            this.label_G.AutoSize = true;
            this.label_G.Location = new System.Drawing.Point(101, 244);
            this.label_G.Name = "label_G";
            this.label_G.Size = new System.Drawing.Size(23, 12);
            this.label_G.TabIndex = 22;
            this.label_G.Text = "255";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(79, 244);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(23, 12);
            this.label6.TabIndex = 21;
            this.label6.Text = "G：";
            // 
            // label_R
            // 
            this.label_R.AutoSize = true;
            this.label_R.Location = new System.Drawing.Point(34, 244);
            this.label_R.Name = "label_R";
            this.label_R.Size = new System.Drawing.Size(23, 12);
            this.label_R.TabIndex = 20;
            this.label_R.Text = "255";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 244);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "R：";
            // 
            // textBox_X
            // 
            this.textBox_X.Location = new System.Drawing.Point(259, 262);
            this.textBox_X.Name = "textBox_X";
            this.textBox_X.Size = new System.Drawing.Size(33, 21);
            this.textBox_X.TabIndex = 28;
            this.textBox_X.Text = "0";
            this.textBox_X.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox_X.TextChanged += new System.EventHandler(this.textBox_X_TextChanged);
            // 
            // button_50
            // 
            this.button_50.Location = new System.Drawing.Point(347, 260);
            this.button_50.Name = "button_50";
            this.button_50.Size = new System.Drawing.Size(43, 23);
            this.button_50.TabIndex = 27;
            this.button_50.Text = "50%";
            this.button_50.UseVisualStyleBackColor = true;
            this.button_50.Click += new System.EventHandler(this.button_50_Click);
            // 
            // button_75
            // 
            this.button_75.Location = new System.Drawing.Point(396, 260);
            this.button_75.Name = "button_75";
            this.button_75.Size = new System.Drawing.Size(43, 23);
            this.button_75.TabIndex = 26;
            this.button_75.Text = "75%";
            this.button_75.UseVisualStyleBackColor = true;
            this.button_75.Click += new System.EventHandler(this.button_75_Click);
            // 
            // button_25
            // 
            this.button_25.Location = new System.Drawing.Point(298, 260);
            this.button_25.Name = "button_25";
            this.button_25.Size = new System.Drawing.Size(43, 23);
            this.button_25.TabIndex = 25;
            this.button_25.Text = "25%";
            this.button_25.UseVisualStyleBackColor = true;
            this.button_25.Click += new System.EventHandler(this.button_25_Click);
            // 
            // BEIJIANSEXUANZE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 327);
            this.Controls.Add(this.textBox_X);
            this.Controls.Add(this.button_50);
            this.Controls.Add(this.button_75);
            this.Controls.Add(this.button_25);
            this.Controls.Add(this.label_B);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label_G);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label_R);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button_删除);
            this.Controls.Add(this.button_新建);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.trackBar_透明度);
            this.Controls.Add(this.button_自定义);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_取消);
            this.Controls.Add(this.button_确定);
            this.Controls.Add(this.comboBox_selectcolor);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BEIJIANSEXUANZE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "背景色...";
            this.Load += new System.EventHandler(this.BEIJIANSEXUANZE_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_透明度)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBox_selectcolor;
        private System.Windows.Forms.Button button_确定;
        private System.Windows.Forms.Button button_取消;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_自定义;
        private System.Windows.Forms.TrackBar trackBar_透明度;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button button_新建;
        private System.Windows.Forms.Button button_删除;
        private System.Windows.Forms.Label label_B;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label_G;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label_R;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_X;
        private System.Windows.Forms.Button button_50;
        private System.Windows.Forms.Button button_75;
        private System.Windows.Forms.Button button_25;
        private System.Windows.Forms.CheckBox checkBox_selected;

    }
}
