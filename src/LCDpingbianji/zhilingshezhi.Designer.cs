namespace LCDpingbianji
{
    partial class zhilingshezhi
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_COMA;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel_操作码A;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel_目标A;
        private System.Windows.Forms.ComboBox comboBox_groupa;
        private System.Windows.Forms.ComboBox comboBox_addressa;
        private System.Windows.Forms.RadioButton radioButton_AllA;
        private System.Windows.Forms.RadioButton radioButton_GroupA;
        private System.Windows.Forms.RadioButton radioButton_AddressA;
        private System.Windows.Forms.Label label_单位A;
        private System.Windows.Forms.Label label_操作码标题A;
        private System.Windows.Forms.ComboBox comboBox_操作码A;
        private System.Windows.Forms.Button button_确定;
        private System.Windows.Forms.Button button_取消;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel_操作码B;
        private System.Windows.Forms.Label label_单位B;
        private System.Windows.Forms.Label label_操作码标题B;
        private System.Windows.Forms.ComboBox comboBox_操作码B;
        private System.Windows.Forms.ComboBox comboBox_COMB;
        private System.Windows.Forms.Label label8;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(zhilingshezhi));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_COMA = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel_操作码A = new System.Windows.Forms.Panel();
            this.label_单位A = new System.Windows.Forms.Label();
            this.label_操作码标题A = new System.Windows.Forms.Label();
            this.comboBox_操作码A = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel_目标A = new System.Windows.Forms.Panel();
            this.comboBox_groupa = new System.Windows.Forms.ComboBox();
            this.comboBox_addressa = new System.Windows.Forms.ComboBox();
            this.radioButton_AllA = new System.Windows.Forms.RadioButton();
            this.radioButton_GroupA = new System.Windows.Forms.RadioButton();
            this.radioButton_AddressA = new System.Windows.Forms.RadioButton();
            this.button_确定 = new System.Windows.Forms.Button();
            this.button_取消 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel_操作码B = new System.Windows.Forms.Panel();
            this.label_单位B = new System.Windows.Forms.Label();
            this.label_操作码标题B = new System.Windows.Forms.Label();
            this.comboBox_操作码B = new System.Windows.Forms.ComboBox();
            this.comboBox_COMB = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel_操作码A.SuspendLayout();
            this.panel_目标A.SuspendLayout();
            this.panel_操作码B.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "指令A:";
            // 
            // comboBox_COMA
            // 
            this.comboBox_COMA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COMA.FormattingEnabled = true;
            this.comboBox_COMA.Items.AddRange(new object[] {
            "COLD",
            "COLORTEMPERATURE",
            "DOWN",
            "INTENSITY",
            "MAX",
            "MIN",
            "OFF",
            "ONTOSETUP",
            "SCENE",
            "SETDOWN",
            "SETDOWNTOOFF",
            "SETUP",
            "UP",
            "WARM"});
            this.comboBox_COMA.Location = new System.Drawing.Point(55, 15);
            this.comboBox_COMA.Name = "comboBox_COMA";
            this.comboBox_COMA.Size = new System.Drawing.Size(195, 20);
            this.comboBox_COMA.TabIndex = 2;
            this.comboBox_COMA.SelectedIndexChanged += new System.EventHandler(this.comboBox_COMA_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(208, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 27;
            this.label4.Text = "操作码A";
            // 
            // panel_操作码A
            // 
            this.panel_操作码A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_操作码A.Controls.Add(this.label_单位A);
            this.panel_操作码A.Controls.Add(this.label_操作码标题A);
            this.panel_操作码A.Controls.Add(this.comboBox_操作码A);
            this.panel_操作码A.Location = new System.Drawing.Point(191, 53);
            this.panel_操作码A.Name = "panel_操作码A";
            this.panel_操作码A.Size = new System.Drawing.Size(141, 80);
            this.panel_操作码A.TabIndex = 26;
            // 
            // label_单位A
            // 
            this.label_单位A.AutoSize = true;
            this.label_单位A.Location = new System.Drawing.Point(110, 38);
            this.label_单位A.Name = "label_单位A";
            this.label_单位A.Size = new System.Drawing.Size(11, 12);
            this.label_单位A.TabIndex = 29;
            this.label_单位A.Text = "K";
            // 
            // label_操作码标题A
            // 
            this.label_操作码标题A.AutoSize = true;
            this.label_操作码标题A.Location = new System.Drawing.Point(3, 13);
            this.label_操作码标题A.Name = "label_操作码标题A";
            this.label_操作码标题A.Size = new System.Drawing.Size(41, 12);
            this.label_操作码标题A.TabIndex = 28;
            this.label_操作码标题A.Text = "场景：";
            // 
            // comboBox_操作码A
            // 
            this.comboBox_操作码A.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_操作码A.FormattingEnabled = true;
            this.comboBox_操作码A.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63"});
            this.comboBox_操作码A.Location = new System.Drawing.Point(18, 34);
            this.comboBox_操作码A.Name = "comboBox_操作码A";
            this.comboBox_操作码A.Size = new System.Drawing.Size(86, 20);
            this.comboBox_操作码A.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 25;
            this.label3.Text = "目标";
            // 
            // panel_目标A
            // 
            this.panel_目标A.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_目标A.Controls.Add(this.comboBox_groupa);
            this.panel_目标A.Controls.Add(this.comboBox_addressa);
            this.panel_目标A.Controls.Add(this.radioButton_AllA);
            this.panel_目标A.Controls.Add(this.radioButton_GroupA);
            this.panel_目标A.Controls.Add(this.radioButton_AddressA);
            this.panel_目标A.Location = new System.Drawing.Point(19, 53);
            this.panel_目标A.Name = "panel_目标A";
            this.panel_目标A.Size = new System.Drawing.Size(152, 80);
            this.panel_目标A.TabIndex = 24;
            // 
            // comboBox_groupa
            // 
            this.comboBox_groupa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_groupa.Enabled = false;
            this.comboBox_groupa.FormattingEnabled = true;
            this.comboBox_groupa.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.comboBox_groupa.Location = new System.Drawing.Point(86, 33);
            this.comboBox_groupa.Name = "comboBox_groupa";
            this.comboBox_groupa.Size = new System.Drawing.Size(53, 20);
            this.comboBox_groupa.TabIndex = 20;
            // 
            // comboBox_addressa
            // 
            this.comboBox_addressa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_addressa.Enabled = false;
            this.comboBox_addressa.FormattingEnabled = true;
            this.comboBox_addressa.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63"});
            this.comboBox_addressa.Location = new System.Drawing.Point(86, 8);
            this.comboBox_addressa.Name = "comboBox_addressa";
            this.comboBox_addressa.Size = new System.Drawing.Size(53, 20);
            this.comboBox_addressa.TabIndex = 19;
            // 
            // radioButton_AllA
            // 
            this.radioButton_AllA.AutoSize = true;
            this.radioButton_AllA.Checked = true;
            this.radioButton_AllA.Location = new System.Drawing.Point(15, 54);
            this.radioButton_AllA.Name = "radioButton_AllA";
            this.radioButton_AllA.Size = new System.Drawing.Size(41, 16);
            this.radioButton_AllA.TabIndex = 2;
            this.radioButton_AllA.TabStop = true;
            this.radioButton_AllA.Text = "All";
            this.radioButton_AllA.UseVisualStyleBackColor = true;
            this.radioButton_AllA.CheckedChanged += new System.EventHandler(this.radioButton_AddressA_CheckedChanged);
            // 
            // radioButton_GroupA
            // 
            this.radioButton_GroupA.AutoSize = true;
            this.radioButton_GroupA.Location = new System.Drawing.Point(15, 34);
            this.radioButton_GroupA.Name = "radioButton_GroupA";
            this.radioButton_GroupA.Size = new System.Drawing.Size(53, 16);
            this.radioButton_GroupA.TabIndex = 1;
            this.radioButton_GroupA.Text = "Group";
            this.radioButton_GroupA.UseVisualStyleBackColor = true;
            this.radioButton_GroupA.CheckedChanged += new System.EventHandler(this.radioButton_AddressA_CheckedChanged);
            // 
            // radioButton_AddressA
            // 
            this.radioButton_AddressA.AutoSize = true;
            this.radioButton_AddressA.Location = new System.Drawing.Point(15, 9);
            this.radioButton_AddressA.Name = "radioButton_AddressA";
            this.radioButton_AddressA.Size = new System.Drawing.Size(65, 16);
            this.radioButton_AddressA.TabIndex = 0;
            this.radioButton_AddressA.Text = "Address";
            this.radioButton_AddressA.UseVisualStyleBackColor = true;
            this.radioButton_AddressA.CheckedChanged += new System.EventHandler(this.radioButton_AddressA_CheckedChanged);
            // 
            // button_确定
            // 
            this.button_确定.Location = new System.Drawing.Point(145, 149);
            this.button_确定.Name = "button_确定";
            this.button_确定.Size = new System.Drawing.Size(75, 23);
            this.button_确定.TabIndex = 28;
            this.button_确定.Text = "确定";
            this.button_确定.UseVisualStyleBackColor = true;
            this.button_确定.Click += new System.EventHandler(this.button_确定_Click);
            // 
            // button_取消
            // 
            this.button_取消.Location = new System.Drawing.Point(308, 149);
            this.button_取消.Name = "button_取消";
            this.button_取消.Size = new System.Drawing.Size(75, 23);
            this.button_取消.TabIndex = 29;
            this.button_取消.Text = "取消";
            this.button_取消.UseVisualStyleBackColor = true;
            this.button_取消.Click += new System.EventHandler(this.button_取消_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(373, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 35;
            this.label2.Text = "操作码B";
            // 
            // panel_操作码B
            // 
            this.panel_操作码B.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_操作码B.Controls.Add(this.label_单位B);
            this.panel_操作码B.Controls.Add(this.label_操作码标题B);
            this.panel_操作码B.Controls.Add(this.comboBox_操作码B);
            this.panel_操作码B.Location = new System.Drawing.Point(356, 53);
            this.panel_操作码B.Name = "panel_操作码B";
            this.panel_操作码B.Size = new System.Drawing.Size(141, 80);
            this.panel_操作码B.TabIndex = 34;
            // 
            // label_单位B
            // 
            this.label_单位B.AutoSize = true;
            this.label_单位B.Location = new System.Drawing.Point(110, 38);
            this.label_单位B.Name = "label_单位B";
            this.label_单位B.Size = new System.Drawing.Size(11, 12);
            this.label_单位B.TabIndex = 29;
            this.label_单位B.Text = "K";
            // 
            // label_操作码标题B
            // 
            this.label_操作码标题B.AutoSize = true;
            this.label_操作码标题B.Location = new System.Drawing.Point(3, 13);
            this.label_操作码标题B.Name = "label_操作码标题B";
            this.label_操作码标题B.Size = new System.Drawing.Size(41, 12);
            this.label_操作码标题B.TabIndex = 28;
            this.label_操作码标题B.Text = "场景：";
            // 
            // comboBox_操作码B
            // 
            this.comboBox_操作码B.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_操作码B.FormattingEnabled = true;
            this.comboBox_操作码B.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63"});
            this.comboBox_操作码B.Location = new System.Drawing.Point(18, 34);
            this.comboBox_操作码B.Name = "comboBox_操作码B";
            this.comboBox_操作码B.Size = new System.Drawing.Size(86, 20);
            this.comboBox_操作码B.TabIndex = 20;
            // 
            // comboBox_COMB
            // 
            this.comboBox_COMB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COMB.FormattingEnabled = true;
            this.comboBox_COMB.Items.AddRange(new object[] {
            "COLD",
            "COLORTEMPERATURE",
            "DOWN",
            "INTENSITY",
            "MAX",
            "MIN",
            "OFF",
            "ONTOSETUP",
            "SCENE",
            "SETDOWN",
            "SETDOWNTOOFF",
            "SETUP",
            "UP",
            "WARM"});
            this.comboBox_COMB.Location = new System.Drawing.Point(307, 15);
            this.comboBox_COMB.Name = "comboBox_COMB";
            this.comboBox_COMB.Size = new System.Drawing.Size(195, 20);
            this.comboBox_COMB.TabIndex = 31;
            this.comboBox_COMB.DropDown += new System.EventHandler(this.comboBox_COMB_DropDown);
            this.comboBox_COMB.SelectedIndexChanged += new System.EventHandler(this.comboBox_COMB_SelectedIndexChanged);
            this.comboBox_COMB.DropDownClosed += new System.EventHandler(this.comboBox_COMB_DropDownClosed);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(264, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 30;
            this.label8.Text = "指令B:";
            // 
            // zhilingshezhi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(509, 185);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel_操作码B);
            this.Controls.Add(this.comboBox_COMB);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.button_取消);
            this.Controls.Add(this.button_确定);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.panel_操作码A);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel_目标A);
            this.Controls.Add(this.comboBox_COMA);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "zhilingshezhi";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "指令";
            this.Load += new System.EventHandler(this.zhilingshezhi_Load);
            this.panel_操作码A.ResumeLayout(false);
            this.panel_操作码A.PerformLayout();
            this.panel_目标A.ResumeLayout(false);
            this.panel_目标A.PerformLayout();
            this.panel_操作码B.ResumeLayout(false);
            this.panel_操作码B.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
