namespace LCDpingbianji
{
    partial class IconLibraryPicker
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconLibraryPicker));
            this.flowLayoutPanel_tubiao = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_删除 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel_添加 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBox_tubiaoku = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_系数 = new System.Windows.Forms.ComboBox();
            this.button_xinjiangku = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_xinjian2 = new System.Windows.Forms.Button();
            this.flowLayoutPanel_tubiao.SuspendLayout();
            this.panel_删除.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel_tubiao
            // 
            this.flowLayoutPanel_tubiao.AutoScroll = true;
            this.flowLayoutPanel_tubiao.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel_tubiao.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.flowLayoutPanel_tubiao.Controls.Add(this.panel_删除);
            this.flowLayoutPanel_tubiao.Controls.Add(this.panel_添加);
            this.flowLayoutPanel_tubiao.Controls.Add(this.panel1);
            this.flowLayoutPanel_tubiao.Location = new System.Drawing.Point(0, 38);
            this.flowLayoutPanel_tubiao.Name = "flowLayoutPanel_tubiao";
            this.flowLayoutPanel_tubiao.Size = new System.Drawing.Size(668, 325);
            this.flowLayoutPanel_tubiao.TabIndex = 1;
            this.flowLayoutPanel_tubiao.Enter += new System.EventHandler(this.flowLayoutPanel_tubiao_Enter);
            this.flowLayoutPanel_tubiao.Leave += new System.EventHandler(this.flowLayoutPanel_tubiao_Leave);
            // 
            // panel_删除
            // 
            this.panel_删除.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_删除.Controls.Add(this.label3);
            this.panel_删除.Location = new System.Drawing.Point(3, 3);
            this.panel_删除.Name = "panel_删除";
            this.panel_删除.Size = new System.Drawing.Size(77, 70);
            this.panel_删除.TabIndex = 0;
            this.panel_删除.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_删除_MouseClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(23, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "Text";
            this.label3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_删除_MouseClick);
            // 
            // panel_添加
            // 
            this.panel_添加.BackColor = System.Drawing.Color.White;
            this.panel_添加.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_添加.BackgroundImage")));
            this.panel_添加.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_添加.Location = new System.Drawing.Point(86, 3);
            this.panel_添加.Name = "panel_添加";
            this.panel_添加.Size = new System.Drawing.Size(77, 70);
            this.panel_添加.TabIndex = 1;
            this.panel_添加.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel_添加_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(169, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(479, 25);
            this.panel1.TabIndex = 2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // comboBox_tubiaoku
            // 
            this.comboBox_tubiaoku.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_tubiaoku.FormattingEnabled = true;
            this.comboBox_tubiaoku.Location = new System.Drawing.Point(69, 7);
            this.comboBox_tubiaoku.Name = "comboBox_tubiaoku";
            this.comboBox_tubiaoku.Size = new System.Drawing.Size(176, 20);
            this.comboBox_tubiaoku.TabIndex = 8;
            this.comboBox_tubiaoku.SelectedIndexChanged += new System.EventHandler(this.comboBox_tubiaoku_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "Icon List:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(537, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Icon Scale：";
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
            this.comboBox_系数.Location = new System.Drawing.Point(607, 6);
            this.comboBox_系数.MaxDropDownItems = 10;
            this.comboBox_系数.Name = "comboBox_系数";
            this.comboBox_系数.Size = new System.Drawing.Size(53, 20);
            this.comboBox_系数.TabIndex = 4;
            // 
            // button_xinjiangku
            // 
            this.button_xinjiangku.Location = new System.Drawing.Point(260, 5);
            this.button_xinjiangku.Name = "button_xinjiangku";
            this.button_xinjiangku.Size = new System.Drawing.Size(75, 23);
            this.button_xinjiangku.TabIndex = 5;
            this.button_xinjiangku.Text = "另存为...";
            this.button_xinjiangku.UseVisualStyleBackColor = true;
            this.button_xinjiangku.Click += new System.EventHandler(this.button_xinjiangku_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(480, 369);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 6;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(573, 369);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 7;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_xinjian2
            // 
            this.button_xinjian2.Location = new System.Drawing.Point(341, 5);
            this.button_xinjian2.Name = "button_xinjian2";
            this.button_xinjian2.Size = new System.Drawing.Size(75, 23);
            this.button_xinjian2.TabIndex = 8;
            this.button_xinjian2.Text = "新建...";
            this.button_xinjian2.UseVisualStyleBackColor = true;
            this.button_xinjian2.Click += new System.EventHandler(this.button_xinjian2_Click);
            // 
            // IconLibraryPicker
            // 
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 397);
            this.Controls.Add(this.button_xinjian2);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_xinjiangku);
            this.Controls.Add(this.comboBox_系数);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_tubiaoku);
            this.Controls.Add(this.flowLayoutPanel_tubiao);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(684, 435);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(684, 435);
            this.Name = "IconLibraryPicker";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择图标";
            this.Activated += new System.EventHandler(this.IconLibraryPicker_Activated);
            this.Load += new System.EventHandler(this.IconLibraryPicker_Load);
            this.Enter += new System.EventHandler(this.IconLibraryPicker_Enter);
            this.Leave += new System.EventHandler(this.IconLibraryPicker_Leave);
            this.flowLayoutPanel_tubiao.ResumeLayout(false);
            this.panel_删除.ResumeLayout(false);
            this.panel_删除.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_tubiao;
        private System.Windows.Forms.Panel panel_删除;
        private System.Windows.Forms.Panel panel_添加;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBox_tubiaoku;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_系数;
        private System.Windows.Forms.Button button_xinjiangku;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_xinjian2;
    }
}
