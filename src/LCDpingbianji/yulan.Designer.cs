namespace LCDpingbianji
{
    partial class yulan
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(yulan));
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel_path = new System.Windows.Forms.Panel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageList_icon = new System.Windows.Forms.ImageList(this.components);
            this.panel_prolist = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.contextMenuStrip_prostate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_showstype = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_detail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_largeicon = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_refress = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList_Large = new System.Windows.Forms.ImageList(this.components);
            this.imageList_Small = new System.Windows.Forms.ImageList(this.components);
            this.panel_yulan = new System.Windows.Forms.Panel();
            this.listView1Menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_count = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3_path = new System.Windows.Forms.ToolStripStatusLabel();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel_path.SuspendLayout();
            this.panel_prolist.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip_prostate.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.MaximumSize = new System.Drawing.Size(1150, 548);
            this.splitContainer1.MinimumSize = new System.Drawing.Size(1150, 548);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel_path);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel_prolist);
            this.splitContainer1.Size = new System.Drawing.Size(1150, 548);
            this.splitContainer1.SplitterDistance = 206;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel_path
            // 
            this.panel_path.Controls.Add(this.treeView);
            this.panel_path.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_path.Location = new System.Drawing.Point(0, 0);
            this.panel_path.Name = "panel_path";
            this.panel_path.Size = new System.Drawing.Size(202, 544);
            this.panel_path.TabIndex = 1;
            // 
            // treeView
            // 
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList_icon;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowLines = false;
            this.treeView.ShowPlusMinus = false;
            this.treeView.Size = new System.Drawing.Size(202, 544);
            this.treeView.TabIndex = 0;
            this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            // 
            // imageList_icon
            // 
            this.imageList_icon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_icon.ImageStream")));
            this.imageList_icon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_icon.Images.SetKeyName(0, "电脑0.jpg");
            this.imageList_icon.Images.SetKeyName(1, "磁盘0.jpg");
            this.imageList_icon.Images.SetKeyName(2, "驱动.jpg");
            this.imageList_icon.Images.SetKeyName(3, "文件夹0.jpg");
            this.imageList_icon.Images.SetKeyName(4, "文件夹1.bmp");
            this.imageList_icon.Images.SetKeyName(5, "桌面.jpg");
            this.imageList_icon.Images.SetKeyName(6, "电脑1.jpg");
            this.imageList_icon.Images.SetKeyName(7, "磁盘1.jpg");
            this.imageList_icon.Images.SetKeyName(8, "capture.png");
            this.imageList_icon.Images.SetKeyName(9, "驱动1.jpg");
            this.imageList_icon.Images.SetKeyName(10, "225555.png");
            // 
            // panel_prolist
            // 
            this.panel_prolist.Controls.Add(this.splitContainer2);
            this.panel_prolist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_prolist.Location = new System.Drawing.Point(0, 0);
            this.panel_prolist.Name = "panel_prolist";
            this.panel_prolist.Size = new System.Drawing.Size(936, 544);
            this.panel_prolist.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel_yulan);
            this.splitContainer2.Size = new System.Drawing.Size(936, 544);
            this.splitContainer2.SplitterDistance = 582;
            this.splitContainer2.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listView1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(578, 540);
            this.panel2.TabIndex = 1;
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.ContextMenuStrip = this.contextMenuStrip_prostate;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.LargeImageList = this.imageList_Large;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(578, 540);
            this.listView1.SmallImageList = this.imageList_Small;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            // 
            // contextMenuStrip_prostate
            // 
            this.contextMenuStrip_prostate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_showstype,
            this.toolStripMenuItem_refress});
            this.contextMenuStrip_prostate.Name = "listView1Menu";
            this.contextMenuStrip_prostate.Size = new System.Drawing.Size(125, 48);
            // 
            // toolStripMenuItem_showstype
            // 
            this.toolStripMenuItem_showstype.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_detail,
            this.toolStripMenuItem_largeicon});
            this.toolStripMenuItem_showstype.Name = "toolStripMenuItem_showstype";
            this.toolStripMenuItem_showstype.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_showstype.Text = "显示模式";
            // 
            // toolStripMenuItem_detail
            // 
            this.toolStripMenuItem_detail.Name = "toolStripMenuItem_detail";
            this.toolStripMenuItem_detail.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_detail.Text = "显示细节";
            this.toolStripMenuItem_detail.Click += new System.EventHandler(this.toolStripMenuItem_detail_Click);
            // 
            // toolStripMenuItem_largeicon
            // 
            this.toolStripMenuItem_largeicon.Name = "toolStripMenuItem_largeicon";
            this.toolStripMenuItem_largeicon.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_largeicon.Text = "大图标";
            this.toolStripMenuItem_largeicon.Click += new System.EventHandler(this.toolStripMenuItem_largeicon_Click);
            // 
            // toolStripMenuItem_refress
            // 
            this.toolStripMenuItem_refress.Name = "toolStripMenuItem_refress";
            this.toolStripMenuItem_refress.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem_refress.Text = "刷新";
            this.toolStripMenuItem_refress.Click += new System.EventHandler(this.toolStripMenuItem_refress_Click);
            // 
            // imageList_Large
            // 
            this.imageList_Large.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_Large.ImageSize = new System.Drawing.Size(90, 160);
            this.imageList_Large.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList_Small
            // 
            this.imageList_Small.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList_Small.ImageSize = new System.Drawing.Size(45, 80);
            this.imageList_Small.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel_yulan
            // 
            this.panel_yulan.BackColor = System.Drawing.Color.White;
            this.panel_yulan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel_yulan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_yulan.Location = new System.Drawing.Point(0, 0);
            this.panel_yulan.Name = "panel_yulan";
            this.panel_yulan.Size = new System.Drawing.Size(346, 540);
            this.panel_yulan.TabIndex = 0;
            // 
            // listView1Menu
            // 
            this.listView1Menu.Name = "listView1Menu";
            this.listView1Menu.Size = new System.Drawing.Size(61, 4);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel_count,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3_path});
            this.statusStrip1.Location = new System.Drawing.Point(0, 578);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(1150, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(54, 17);
            this.toolStripStatusLabel1.Text = "Count：";
            // 
            // toolStripStatusLabel_count
            // 
            this.toolStripStatusLabel_count.Name = "toolStripStatusLabel_count";
            this.toolStripStatusLabel_count.Size = new System.Drawing.Size(28, 17);
            this.toolStripStatusLabel_count.Text = "     ";
            this.toolStripStatusLabel_count.TextChanged += new System.EventHandler(this.toolStripStatusLabel_count_TextChanged);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(46, 17);
            this.toolStripStatusLabel2.Text = "path：";
            // 
            // toolStripStatusLabel3_path
            // 
            this.toolStripStatusLabel3_path.AutoSize = false;
            this.toolStripStatusLabel3_path.AutoToolTip = true;
            this.toolStripStatusLabel3_path.Name = "toolStripStatusLabel3_path";
            this.toolStripStatusLabel3_path.Size = new System.Drawing.Size(1000, 17);
            this.toolStripStatusLabel3_path.Text = "       ";
            this.toolStripStatusLabel3_path.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(448, 550);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(575, 550);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // yulan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1150, 600);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1166, 638);
            this.MinimumSize = new System.Drawing.Size(1166, 638);
            this.Name = "yulan";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打开";
            this.Load += new System.EventHandler(this.yulan_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel_path.ResumeLayout(false);
            this.panel_prolist.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip_prostate.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel_path;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Panel panel_prolist;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ContextMenuStrip listView1Menu;
        private System.Windows.Forms.ImageList imageList_icon;
        private System.Windows.Forms.ImageList imageList_Small;
        private System.Windows.Forms.ImageList imageList_Large;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_count;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3_path;
        private System.Windows.Forms.Panel panel_yulan;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_prostate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_showstype;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_detail;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_largeicon;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_refress;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
