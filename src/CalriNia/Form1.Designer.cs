namespace CalriNia
{
    partial class Form1
    {
        /// <summary>
        /// Holds the timers and context menus so that Dispose frees them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates, lays out and wires the controls of the main window. Every caption here is the
        /// English one; changelanguage sets them all again at load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存为ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.同步ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lCD分辨率ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lCD背景图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.发送接口ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.按键背景填充色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.背景填充色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Simplified_ChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseTraditionalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lCDSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查项目ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查重叠ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_LCD = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.黏贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.背景ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.分辨率ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除全部ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.同步至LCD屏ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.读取LCD屏方案ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除背景ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_LCD_按键 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.图标系数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.指令ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.文本ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.剪切ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.同步至LCDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.按键背景ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查重叠ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_LCD_时间 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.同步至LCD屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.背景颜色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查重叠ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_按键_son = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除全部1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_时间_son = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_删除时间 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除全部ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_cachebutton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.清空暂存区ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_连接状态 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_lcdsizelabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar_发送进度 = new System.Windows.Forms.ToolStripProgressBar();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel_LCD = new System.Windows.Forms.Panel();
            this.lcdtime1 = new System.Windows.Forms.Panel();
            this.pictureBox_滚动_X = new System.Windows.Forms.PictureBox();
            this.panel_控件 = new System.Windows.Forms.Panel();
            this.button_按键 = new System.Windows.Forms.Button();
            this.panel_按键 = new System.Windows.Forms.FlowLayoutPanel();
            this.button_按键2 = new System.Windows.Forms.Button();
            this.panel_按键2 = new System.Windows.Forms.FlowLayoutPanel();
            this.button_时间 = new System.Windows.Forms.Button();
            this.panel_时间 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_jindu = new System.Windows.Forms.Panel();
            this.label_连接状态 = new System.Windows.Forms.Label();
            this.panel_属性 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_lcdbutton_w = new System.Windows.Forms.TextBox();
            this.textBox_lcdbutton_h = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_lcdbutton_x = new System.Windows.Forms.TextBox();
            this.textBox_lcdbutton_y = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_lcdbutton_指令A = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_lcdbutton_指令B = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_lcdbutton_text = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_lcdbutton_label2 = new System.Windows.Forms.TextBox();
            this.panel_lcdbutton_enter = new System.Windows.Forms.Panel();
            this.panel_lcdbutton_out = new System.Windows.Forms.Panel();
            this.flowLayoutPanel_cache = new System.Windows.Forms.FlowLayoutPanel();
            this.button_biaoti = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer_selectanjian = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker_jingdu = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog_背景 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog_xml = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip_LCD.SuspendLayout();
            this.contextMenuStrip_LCD_按键.SuspendLayout();
            this.contextMenuStrip_LCD_时间.SuspendLayout();
            this.contextMenuStrip_按键_son.SuspendLayout();
            this.contextMenuStrip_时间_son.SuspendLayout();
            this.contextMenuStrip_cachebutton.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_LCD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_滚动_X)).BeginInit();
            this.panel_控件.SuspendLayout();
            this.panel_jindu.SuspendLayout();
            this.panel_属性.SuspendLayout();
            this.flowLayoutPanel_cache.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.同步ToolStripMenuItem,
            this.设置ToolStripMenuItem,
            this.检查项目ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.打开ToolStripMenuItem,
            this.保存ToolStripMenuItem,
            this.另存为ToolStripMenuItem});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.文件ToolStripMenuItem.Text = "Project";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newToolStripMenuItem.Text = "New...";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // 打开ToolStripMenuItem
            // 
            this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
            this.打开ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.打开ToolStripMenuItem.Text = "Open";
            this.打开ToolStripMenuItem.Click += new System.EventHandler(this.打开ToolStripMenuItem_Click);
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.保存ToolStripMenuItem.Text = "Save";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 另存为ToolStripMenuItem
            // 
            this.另存为ToolStripMenuItem.Name = "另存为ToolStripMenuItem";
            this.另存为ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.另存为ToolStripMenuItem.Text = "Save as";
            this.另存为ToolStripMenuItem.Click += new System.EventHandler(this.另存为ToolStripMenuItem_Click);
            // 
            // 同步ToolStripMenuItem
            // 
            this.同步ToolStripMenuItem.Name = "同步ToolStripMenuItem";
            this.同步ToolStripMenuItem.Size = new System.Drawing.Size(129, 20);
            this.同步ToolStripMenuItem.Text = "Synchronization LCD";
            this.同步ToolStripMenuItem.Click += new System.EventHandler(this.同步ToolStripMenuItem_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lCD分辨率ToolStripMenuItem,
            this.lCD背景图ToolStripMenuItem,
            this.发送接口ToolStripMenuItem,
            this.按键背景填充色ToolStripMenuItem,
            this.背景填充色ToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.lCDSettingToolStripMenuItem});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.设置ToolStripMenuItem.Text = "Setting";
            // 
            // lCD分辨率ToolStripMenuItem
            // 
            this.lCD分辨率ToolStripMenuItem.Name = "lCD分辨率ToolStripMenuItem";
            this.lCD分辨率ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.lCD分辨率ToolStripMenuItem.Text = "Resolution";
            this.lCD分辨率ToolStripMenuItem.Click += new System.EventHandler(this.lCD分辨率ToolStripMenuItem_Click);
            // 
            // lCD背景图ToolStripMenuItem
            // 
            this.lCD背景图ToolStripMenuItem.Name = "lCD背景图ToolStripMenuItem";
            this.lCD背景图ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.lCD背景图ToolStripMenuItem.Text = "Background Image";
            this.lCD背景图ToolStripMenuItem.Click += new System.EventHandler(this.lCD背景图ToolStripMenuItem_Click);
            // 
            // 发送接口ToolStripMenuItem
            // 
            this.发送接口ToolStripMenuItem.Name = "发送接口ToolStripMenuItem";
            this.发送接口ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.发送接口ToolStripMenuItem.Text = "Port";
            this.发送接口ToolStripMenuItem.Click += new System.EventHandler(this.发送接口ToolStripMenuItem_Click);
            // 
            // 按键背景填充色ToolStripMenuItem
            // 
            this.按键背景填充色ToolStripMenuItem.Name = "按键背景填充色ToolStripMenuItem";
            this.按键背景填充色ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.按键背景填充色ToolStripMenuItem.Text = "Button Color";
            this.按键背景填充色ToolStripMenuItem.Click += new System.EventHandler(this.按键背景填充色ToolStripMenuItem_Click);
            // 
            // 背景填充色ToolStripMenuItem
            // 
            this.背景填充色ToolStripMenuItem.Name = "背景填充色ToolStripMenuItem";
            this.背景填充色ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.背景填充色ToolStripMenuItem.Text = "Border Color";
            this.背景填充色ToolStripMenuItem.Click += new System.EventHandler(this.背景填充色ToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.Simplified_ChineseToolStripMenuItem,
            this.chineseTraditionalToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.languageToolStripMenuItem.Text = "Language";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // Simplified_ChineseToolStripMenuItem
            // 
            this.Simplified_ChineseToolStripMenuItem.Name = "Simplified_ChineseToolStripMenuItem";
            this.Simplified_ChineseToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.Simplified_ChineseToolStripMenuItem.Text = "Chinese Simplified";
            this.Simplified_ChineseToolStripMenuItem.Click += new System.EventHandler(this.Simplified_ChineseToolStripMenuItem_Click);
            // 
            // chineseTraditionalToolStripMenuItem
            // 
            this.chineseTraditionalToolStripMenuItem.Name = "chineseTraditionalToolStripMenuItem";
            this.chineseTraditionalToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.chineseTraditionalToolStripMenuItem.Text = "Chinese Traditional";
            this.chineseTraditionalToolStripMenuItem.Click += new System.EventHandler(this.chineseTraditionalToolStripMenuItem_Click);
            // 
            // lCDSettingToolStripMenuItem
            // 
            this.lCDSettingToolStripMenuItem.Name = "lCDSettingToolStripMenuItem";
            this.lCDSettingToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.lCDSettingToolStripMenuItem.Text = "Password setting";
            this.lCDSettingToolStripMenuItem.Click += new System.EventHandler(this.lCDSettingToolStripMenuItem_Click);
            // 
            // 检查项目ToolStripMenuItem
            // 
            this.检查项目ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.检查重叠ToolStripMenuItem,
            this.commandToolStripMenuItem});
            this.检查项目ToolStripMenuItem.Name = "检查项目ToolStripMenuItem";
            this.检查项目ToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.检查项目ToolStripMenuItem.Text = "Check";
            // 
            // 检查重叠ToolStripMenuItem
            // 
            this.检查重叠ToolStripMenuItem.Name = "检查重叠ToolStripMenuItem";
            this.检查重叠ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.检查重叠ToolStripMenuItem.Text = "Overlap";
            this.检查重叠ToolStripMenuItem.Click += new System.EventHandler(this.检查重叠ToolStripMenuItem_Click);
            // 
            // commandToolStripMenuItem
            // 
            this.commandToolStripMenuItem.Name = "commandToolStripMenuItem";
            this.commandToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.commandToolStripMenuItem.Text = "Command setted";
            this.commandToolStripMenuItem.Click += new System.EventHandler(this.commandToolStripMenuItem_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帮助ToolStripMenuItem1,
            this.aboutToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.帮助ToolStripMenuItem.Text = "Help";
            // 
            // 帮助ToolStripMenuItem1
            // 
            this.帮助ToolStripMenuItem1.Name = "帮助ToolStripMenuItem1";
            this.帮助ToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.帮助ToolStripMenuItem1.Text = "Help";
            this.帮助ToolStripMenuItem1.Click += new System.EventHandler(this.帮助ToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // contextMenuStrip_LCD
            // 
            this.contextMenuStrip_LCD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.黏贴ToolStripMenuItem,
            this.背景ToolStripMenuItem,
            this.分辨率ToolStripMenuItem,
            this.删除全部ToolStripMenuItem,
            this.同步至LCD屏ToolStripMenuItem1,
            this.读取LCD屏方案ToolStripMenuItem,
            this.删除背景ToolStripMenuItem});
            this.contextMenuStrip_LCD.Name = "contextMenuStrip_LCD";
            this.contextMenuStrip_LCD.Size = new System.Drawing.Size(212, 158);
            this.contextMenuStrip_LCD.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_LCD_Opening);
            // 
            // 黏贴ToolStripMenuItem
            // 
            this.黏贴ToolStripMenuItem.Name = "黏贴ToolStripMenuItem";
            this.黏贴ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.黏贴ToolStripMenuItem.Text = "Paste";
            this.黏贴ToolStripMenuItem.Click += new System.EventHandler(this.黏贴ToolStripMenuItem_Click);
            // 
            // 背景ToolStripMenuItem
            // 
            this.背景ToolStripMenuItem.Name = "背景ToolStripMenuItem";
            this.背景ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.背景ToolStripMenuItem.Text = "Background Image";
            this.背景ToolStripMenuItem.Click += new System.EventHandler(this.背景ToolStripMenuItem_Click);
            // 
            // 分辨率ToolStripMenuItem
            // 
            this.分辨率ToolStripMenuItem.Name = "分辨率ToolStripMenuItem";
            this.分辨率ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.分辨率ToolStripMenuItem.Text = "Resolution";
            this.分辨率ToolStripMenuItem.Click += new System.EventHandler(this.分辨率ToolStripMenuItem_Click);
            // 
            // 删除全部ToolStripMenuItem
            // 
            this.删除全部ToolStripMenuItem.Name = "删除全部ToolStripMenuItem";
            this.删除全部ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.删除全部ToolStripMenuItem.Text = "Delete all";
            this.删除全部ToolStripMenuItem.Click += new System.EventHandler(this.删除全部ToolStripMenuItem_Click);
            // 
            // 同步至LCD屏ToolStripMenuItem1
            // 
            this.同步至LCD屏ToolStripMenuItem1.Name = "同步至LCD屏ToolStripMenuItem1";
            this.同步至LCD屏ToolStripMenuItem1.Size = new System.Drawing.Size(211, 22);
            this.同步至LCD屏ToolStripMenuItem1.Text = "Synchronization";
            this.同步至LCD屏ToolStripMenuItem1.Click += new System.EventHandler(this.同步至LCD屏ToolStripMenuItem1_Click);
            // 
            // 读取LCD屏方案ToolStripMenuItem
            // 
            this.读取LCD屏方案ToolStripMenuItem.Name = "读取LCD屏方案ToolStripMenuItem";
            this.读取LCD屏方案ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.读取LCD屏方案ToolStripMenuItem.Text = "Get LCD Item";
            this.读取LCD屏方案ToolStripMenuItem.Click += new System.EventHandler(this.读取LCD屏方案ToolStripMenuItem_Click);
            // 
            // 删除背景ToolStripMenuItem
            // 
            this.删除背景ToolStripMenuItem.Name = "删除背景ToolStripMenuItem";
            this.删除背景ToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this.删除背景ToolStripMenuItem.Text = "Delete Background Image";
            this.删除背景ToolStripMenuItem.Click += new System.EventHandler(this.删除背景ToolStripMenuItem_Click);
            // 
            // contextMenuStrip_LCD_按键
            // 
            this.contextMenuStrip_LCD_按键.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.图标系数ToolStripMenuItem,
            this.属性ToolStripMenuItem,
            this.指令ToolStripMenuItem1,
            this.文本ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.剪切ToolStripMenuItem,
            this.同步至LCDToolStripMenuItem,
            this.按键背景ToolStripMenuItem,
            this.检查重叠ToolStripMenuItem1});
            this.contextMenuStrip_LCD_按键.Name = "contextMenuStrip_LCD_按键";
            this.contextMenuStrip_LCD_按键.Size = new System.Drawing.Size(209, 224);
            this.contextMenuStrip_LCD_按键.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_LCD_按键_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(208, 22);
            this.toolStripMenuItem1.Text = "Delete";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 图标系数ToolStripMenuItem
            // 
            this.图标系数ToolStripMenuItem.Name = "图标系数ToolStripMenuItem";
            this.图标系数ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.图标系数ToolStripMenuItem.Text = "Icon Scale";
            this.图标系数ToolStripMenuItem.Click += new System.EventHandler(this.图标系数ToolStripMenuItem_Click);
            // 
            // 属性ToolStripMenuItem
            // 
            this.属性ToolStripMenuItem.Name = "属性ToolStripMenuItem";
            this.属性ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.属性ToolStripMenuItem.Text = "Icon";
            this.属性ToolStripMenuItem.Click += new System.EventHandler(this.属性ToolStripMenuItem_Click);
            // 
            // 指令ToolStripMenuItem1
            // 
            this.指令ToolStripMenuItem1.Name = "指令ToolStripMenuItem1";
            this.指令ToolStripMenuItem1.Size = new System.Drawing.Size(208, 22);
            this.指令ToolStripMenuItem1.Text = "Command";
            this.指令ToolStripMenuItem1.Click += new System.EventHandler(this.指令ToolStripMenuItem1_Click);
            // 
            // 文本ToolStripMenuItem
            // 
            this.文本ToolStripMenuItem.Name = "文本ToolStripMenuItem";
            this.文本ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.文本ToolStripMenuItem.Text = "Button label";
            this.文本ToolStripMenuItem.Click += new System.EventHandler(this.文本ToolStripMenuItem_Click);
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.复制ToolStripMenuItem.Text = "Copy";
            this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
            // 
            // 剪切ToolStripMenuItem
            // 
            this.剪切ToolStripMenuItem.Name = "剪切ToolStripMenuItem";
            this.剪切ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.剪切ToolStripMenuItem.Text = "Cut";
            this.剪切ToolStripMenuItem.Click += new System.EventHandler(this.剪切ToolStripMenuItem_Click);
            // 
            // 同步至LCDToolStripMenuItem
            // 
            this.同步至LCDToolStripMenuItem.Name = "同步至LCDToolStripMenuItem";
            this.同步至LCDToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.同步至LCDToolStripMenuItem.Text = "Synchronization button";
            this.同步至LCDToolStripMenuItem.Click += new System.EventHandler(this.同步至LCDToolStripMenuItem_Click);
            // 
            // 按键背景ToolStripMenuItem
            // 
            this.按键背景ToolStripMenuItem.Name = "按键背景ToolStripMenuItem";
            this.按键背景ToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.按键背景ToolStripMenuItem.Text = "Button Color";
            this.按键背景ToolStripMenuItem.Click += new System.EventHandler(this.按键背景ToolStripMenuItem_Click);
            // 
            // 检查重叠ToolStripMenuItem1
            // 
            this.检查重叠ToolStripMenuItem1.Name = "检查重叠ToolStripMenuItem1";
            this.检查重叠ToolStripMenuItem1.Size = new System.Drawing.Size(208, 22);
            this.检查重叠ToolStripMenuItem1.Text = "Check Overlap";
            this.检查重叠ToolStripMenuItem1.Click += new System.EventHandler(this.检查重叠ToolStripMenuItem1_Click);
            // 
            // contextMenuStrip_LCD_时间
            // 
            this.contextMenuStrip_LCD_时间.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除toolStripMenuItem2,
            this.同步至LCD屏ToolStripMenuItem,
            this.背景颜色ToolStripMenuItem,
            this.检查重叠ToolStripMenuItem2});
            this.contextMenuStrip_LCD_时间.Name = "contextMenuStrip_LCD_时间";
            this.contextMenuStrip_LCD_时间.Size = new System.Drawing.Size(202, 92);
            this.contextMenuStrip_LCD_时间.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_LCD_时间_Opening);
            // 
            // 删除toolStripMenuItem2
            // 
            this.删除toolStripMenuItem2.Name = "删除toolStripMenuItem2";
            this.删除toolStripMenuItem2.Size = new System.Drawing.Size(201, 22);
            this.删除toolStripMenuItem2.Text = "Default template";
            this.删除toolStripMenuItem2.Click += new System.EventHandler(this.删除toolStripMenuItem2_Click);
            // 
            // 同步至LCD屏ToolStripMenuItem
            // 
            this.同步至LCD屏ToolStripMenuItem.Name = "同步至LCD屏ToolStripMenuItem";
            this.同步至LCD屏ToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.同步至LCD屏ToolStripMenuItem.Text = "Synchronization clock";
            this.同步至LCD屏ToolStripMenuItem.Click += new System.EventHandler(this.同步至LCD屏ToolStripMenuItem_Click);
            // 
            // 背景颜色ToolStripMenuItem
            // 
            this.背景颜色ToolStripMenuItem.Name = "背景颜色ToolStripMenuItem";
            this.背景颜色ToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.背景颜色ToolStripMenuItem.Text = "Clock color";
            this.背景颜色ToolStripMenuItem.Click += new System.EventHandler(this.背景颜色ToolStripMenuItem_Click);
            // 
            // 检查重叠ToolStripMenuItem2
            // 
            this.检查重叠ToolStripMenuItem2.Name = "检查重叠ToolStripMenuItem2";
            this.检查重叠ToolStripMenuItem2.Size = new System.Drawing.Size(201, 22);
            this.检查重叠ToolStripMenuItem2.Text = "Check Overlap";
            this.检查重叠ToolStripMenuItem2.Click += new System.EventHandler(this.检查重叠ToolStripMenuItem1_Click);
            // 
            // contextMenuStrip_按键_son
            // 
            this.contextMenuStrip_按键_son.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem,
            this.删除ToolStripMenuItem,
            this.删除全部1ToolStripMenuItem});
            this.contextMenuStrip_按键_son.Name = "contextMenuStrip_按键_son";
            this.contextMenuStrip_按键_son.Size = new System.Drawing.Size(130, 70);
            this.contextMenuStrip_按键_son.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_按键_son_Opening);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.添加ToolStripMenuItem.Text = "Add";
            this.添加ToolStripMenuItem.Click += new System.EventHandler(this.添加ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.删除ToolStripMenuItem.Text = "Delete";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // 删除全部1ToolStripMenuItem
            // 
            this.删除全部1ToolStripMenuItem.Name = "删除全部1ToolStripMenuItem";
            this.删除全部1ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.删除全部1ToolStripMenuItem.Text = "Delete all";
            this.删除全部1ToolStripMenuItem.Click += new System.EventHandler(this.删除全部1ToolStripMenuItem_Click);
            // 
            // contextMenuStrip_时间_son
            // 
            this.contextMenuStrip_时间_son.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem1,
            this.toolStripMenuItem_删除时间,
            this.删除全部ToolStripMenuItem1});
            this.contextMenuStrip_时间_son.Name = "contextMenuStrip_时间_son";
            this.contextMenuStrip_时间_son.Size = new System.Drawing.Size(130, 70);
            this.contextMenuStrip_时间_son.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_时间_son_Opening);
            // 
            // 添加ToolStripMenuItem1
            // 
            this.添加ToolStripMenuItem1.Name = "添加ToolStripMenuItem1";
            this.添加ToolStripMenuItem1.Size = new System.Drawing.Size(129, 22);
            this.添加ToolStripMenuItem1.Text = "Add";
            this.添加ToolStripMenuItem1.Click += new System.EventHandler(this.添加ToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem_删除时间
            // 
            this.toolStripMenuItem_删除时间.Name = "toolStripMenuItem_删除时间";
            this.toolStripMenuItem_删除时间.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItem_删除时间.Text = "Delete";
            this.toolStripMenuItem_删除时间.Click += new System.EventHandler(this.toolStripMenuItem_删除时间_Click);
            // 
            // 删除全部ToolStripMenuItem1
            // 
            this.删除全部ToolStripMenuItem1.Name = "删除全部ToolStripMenuItem1";
            this.删除全部ToolStripMenuItem1.Size = new System.Drawing.Size(129, 22);
            this.删除全部ToolStripMenuItem1.Text = "Delete all";
            this.删除全部ToolStripMenuItem1.Click += new System.EventHandler(this.删除ToolStripMenuItem1_Click);
            // 
            // contextMenuStrip_cachebutton
            // 
            this.contextMenuStrip_cachebutton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除ToolStripMenuItem1,
            this.清空暂存区ToolStripMenuItem});
            this.contextMenuStrip_cachebutton.Name = "contextMenuStrip_cachebutton";
            this.contextMenuStrip_cachebutton.Size = new System.Drawing.Size(130, 48);
            this.contextMenuStrip_cachebutton.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_cachebutton_Opening);
            // 
            // 删除ToolStripMenuItem1
            // 
            this.删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            this.删除ToolStripMenuItem1.Size = new System.Drawing.Size(129, 22);
            this.删除ToolStripMenuItem1.Text = "Delete";
            this.删除ToolStripMenuItem1.Click += new System.EventHandler(this.删除ToolStripMenuItem1_Click_1);
            // 
            // 清空暂存区ToolStripMenuItem
            // 
            this.清空暂存区ToolStripMenuItem.Name = "清空暂存区ToolStripMenuItem";
            this.清空暂存区ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.清空暂存区ToolStripMenuItem.Text = "Delete all";
            this.清空暂存区ToolStripMenuItem.Click += new System.EventHandler(this.清空暂存区ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_连接状态,
            this.toolStripStatusLabel_lcdsizelabel,
            this.toolStripProgressBar_发送进度});
            this.statusStrip1.Location = new System.Drawing.Point(0, 638);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.SizeChanged += new System.EventHandler(this.statusStrip1_SizeChanged);
            // 
            // toolStripStatusLabel_连接状态
            // 
            this.toolStripStatusLabel_连接状态.Name = "toolStripStatusLabel_连接状态";
            this.toolStripStatusLabel_连接状态.Size = new System.Drawing.Size(61, 17);
            this.toolStripStatusLabel_连接状态.Spring = true;
            this.toolStripStatusLabel_连接状态.Text = "not found";
            this.toolStripStatusLabel_连接状态.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_lcdsizelabel
            // 
            this.toolStripStatusLabel_lcdsizelabel.Name = "toolStripStatusLabel_lcdsizelabel";
            this.toolStripStatusLabel_lcdsizelabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar_发送进度
            // 
            this.toolStripProgressBar_发送进度.Name = "toolStripProgressBar_发送进度";
            this.toolStripProgressBar_发送进度.Size = new System.Drawing.Size(300, 16);
            this.toolStripProgressBar_发送进度.MouseEnter += new System.EventHandler(this.toolStripProgressBar_发送进度_MouseEnter);
            this.toolStripProgressBar_发送进度.MouseLeave += new System.EventHandler(this.toolStripProgressBar_发送进度_MouseLeave);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 24);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            this.splitContainer2.Panel1.Controls.Add(this.panel_控件);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel_jindu);
            this.splitContainer2.Panel2.Controls.Add(this.panel_属性);
            this.splitContainer2.Panel2.Controls.Add(this.flowLayoutPanel_cache);
            this.splitContainer2.Size = new System.Drawing.Size(1000, 614);
            this.splitContainer2.SplitterDistance = 519;
            this.splitContainer2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.Controls.Add(this.panel_LCD);
            this.panel1.Controls.Add(this.pictureBox_滚动_X);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(225, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 614);
            this.panel1.TabIndex = 1;
            this.panel1.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
            // 
            // panel_LCD
            // 
            this.panel_LCD.BackColor = System.Drawing.Color.White;
            this.panel_LCD.ContextMenuStrip = this.contextMenuStrip_LCD;
            this.panel_LCD.Controls.Add(this.lcdtime1);
            this.panel_LCD.Location = new System.Drawing.Point(11, 67);
            this.panel_LCD.Name = "panel_LCD";
            this.panel_LCD.Size = new System.Drawing.Size(272, 480);
            this.panel_LCD.TabIndex = 0;
            this.panel_LCD.SizeChanged += new System.EventHandler(this.panel_LCD_SizeChanged);
            // 
            // lcdtime1
            // 
            this.lcdtime1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.lcdtime1.Location = new System.Drawing.Point(0, 396);
            this.lcdtime1.Name = "lcdtime1";
            this.lcdtime1.Size = new System.Drawing.Size(272, 84);
            this.lcdtime1.TabIndex = 0;
            // 
            // pictureBox_滚动_X
            // 
            this.pictureBox_滚动_X.Location = new System.Drawing.Point(288, 496);
            this.pictureBox_滚动_X.Name = "pictureBox_滚动_X";
            this.pictureBox_滚动_X.Size = new System.Drawing.Size(1, 1);
            this.pictureBox_滚动_X.TabIndex = 1;
            this.pictureBox_滚动_X.TabStop = false;
            // 
            // panel_控件
            // 
            this.panel_控件.Controls.Add(this.button_按键);
            this.panel_控件.Controls.Add(this.panel_按键);
            this.panel_控件.Controls.Add(this.button_按键2);
            this.panel_控件.Controls.Add(this.panel_按键2);
            this.panel_控件.Controls.Add(this.button_时间);
            this.panel_控件.Controls.Add(this.panel_时间);
            this.panel_控件.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel_控件.Location = new System.Drawing.Point(0, 0);
            this.panel_控件.Name = "panel_控件";
            this.panel_控件.Size = new System.Drawing.Size(225, 614);
            this.panel_控件.TabIndex = 0;
            this.panel_控件.SizeChanged += new System.EventHandler(this.panel_控件_SizeChanged);
            // 
            // button_按键
            // 
            this.button_按键.Location = new System.Drawing.Point(0, 0);
            this.button_按键.Name = "button_按键";
            this.button_按键.Size = new System.Drawing.Size(225, 40);
            this.button_按键.TabIndex = 0;
            this.button_按键.Text = "   Button Modules    (Fixed picture or color) ";
            this.button_按键.UseVisualStyleBackColor = true;
            this.button_按键.Click += new System.EventHandler(this.button_按键_Click);
            // 
            // panel_按键
            // 
            this.panel_按键.AutoScroll = true;
            this.panel_按键.BackColor = System.Drawing.Color.Silver;
            this.panel_按键.Location = new System.Drawing.Point(0, 40);
            this.panel_按键.Name = "panel_按键";
            this.panel_按键.Size = new System.Drawing.Size(225, 494);
            this.panel_按键.TabIndex = 1;
            // 
            // button_按键2
            // 
            this.button_按键2.Location = new System.Drawing.Point(0, 534);
            this.button_按键2.Name = "button_按键2";
            this.button_按键2.Size = new System.Drawing.Size(225, 40);
            this.button_按键2.TabIndex = 2;
            this.button_按键2.Text = "    Button Modules         (Editable color)   ";
            this.button_按键2.UseVisualStyleBackColor = true;
            this.button_按键2.Click += new System.EventHandler(this.button_按键2_Click);
            // 
            // panel_按键2
            // 
            this.panel_按键2.AutoScroll = true;
            this.panel_按键2.BackColor = System.Drawing.Color.Silver;
            this.panel_按键2.Location = new System.Drawing.Point(0, 80);
            this.panel_按键2.Name = "panel_按键2";
            this.panel_按键2.Size = new System.Drawing.Size(225, 494);
            this.panel_按键2.TabIndex = 3;
            this.panel_按键2.Visible = false;
            // 
            // button_时间
            // 
            this.button_时间.Location = new System.Drawing.Point(0, 574);
            this.button_时间.Name = "button_时间";
            this.button_时间.Size = new System.Drawing.Size(225, 40);
            this.button_时间.TabIndex = 4;
            this.button_时间.Text = "Clock Modules";
            this.button_时间.UseVisualStyleBackColor = true;
            this.button_时间.Click += new System.EventHandler(this.button_时间_Click);
            // 
            // panel_时间
            // 
            this.panel_时间.AutoScroll = true;
            this.panel_时间.BackColor = System.Drawing.Color.Silver;
            this.panel_时间.Location = new System.Drawing.Point(0, 120);
            this.panel_时间.Name = "panel_时间";
            this.panel_时间.Size = new System.Drawing.Size(225, 494);
            this.panel_时间.TabIndex = 5;
            this.panel_时间.Visible = false;
            // 
            // panel_jindu
            // 
            this.panel_jindu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_jindu.Controls.Add(this.label_连接状态);
            this.panel_jindu.Location = new System.Drawing.Point(3, 3);
            this.panel_jindu.Name = "panel_jindu";
            this.panel_jindu.Size = new System.Drawing.Size(471, 18);
            this.panel_jindu.TabIndex = 0;
            // 
            // label_连接状态
            // 
            this.label_连接状态.AutoSize = true;
            this.label_连接状态.Location = new System.Drawing.Point(3, 3);
            this.label_连接状态.Name = "label_连接状态";
            this.label_连接状态.Size = new System.Drawing.Size(53, 13);
            this.label_连接状态.TabIndex = 0;
            this.label_连接状态.Text = "not found";
            // 
            // panel_属性
            // 
            this.panel_属性.BackColor = System.Drawing.Color.Silver;
            this.panel_属性.Controls.Add(this.label6);
            this.panel_属性.Controls.Add(this.textBox_lcdbutton_w);
            this.panel_属性.Controls.Add(this.textBox_lcdbutton_h);
            this.panel_属性.Controls.Add(this.label7);
            this.panel_属性.Controls.Add(this.textBox_lcdbutton_x);
            this.panel_属性.Controls.Add(this.textBox_lcdbutton_y);
            this.panel_属性.Controls.Add(this.label2);
            this.panel_属性.Controls.Add(this.comboBox_lcdbutton_指令A);
            this.panel_属性.Controls.Add(this.label3);
            this.panel_属性.Controls.Add(this.comboBox_lcdbutton_指令B);
            this.panel_属性.Controls.Add(this.label1);
            this.panel_属性.Controls.Add(this.textBox_lcdbutton_text);
            this.panel_属性.Controls.Add(this.label4);
            this.panel_属性.Controls.Add(this.textBox_lcdbutton_label2);
            this.panel_属性.Controls.Add(this.panel_lcdbutton_enter);
            this.panel_属性.Controls.Add(this.panel_lcdbutton_out);
            this.panel_属性.Location = new System.Drawing.Point(3, 23);
            this.panel_属性.Name = "panel_属性";
            this.panel_属性.Size = new System.Drawing.Size(471, 150);
            this.panel_属性.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 11);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Size:";
            // 
            // textBox_lcdbutton_w
            // 
            this.textBox_lcdbutton_w.Location = new System.Drawing.Point(70, 8);
            this.textBox_lcdbutton_w.Name = "textBox_lcdbutton_w";
            this.textBox_lcdbutton_w.Size = new System.Drawing.Size(70, 20);
            this.textBox_lcdbutton_w.TabIndex = 1;
            // 
            // textBox_lcdbutton_h
            // 
            this.textBox_lcdbutton_h.Location = new System.Drawing.Point(146, 8);
            this.textBox_lcdbutton_h.Name = "textBox_lcdbutton_h";
            this.textBox_lcdbutton_h.Size = new System.Drawing.Size(70, 20);
            this.textBox_lcdbutton_h.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(250, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(24, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "loc:";
            // 
            // textBox_lcdbutton_x
            // 
            this.textBox_lcdbutton_x.Location = new System.Drawing.Point(310, 8);
            this.textBox_lcdbutton_x.Name = "textBox_lcdbutton_x";
            this.textBox_lcdbutton_x.Size = new System.Drawing.Size(70, 20);
            this.textBox_lcdbutton_x.TabIndex = 4;
            // 
            // textBox_lcdbutton_y
            // 
            this.textBox_lcdbutton_y.Location = new System.Drawing.Point(386, 8);
            this.textBox_lcdbutton_y.Name = "textBox_lcdbutton_y";
            this.textBox_lcdbutton_y.Size = new System.Drawing.Size(70, 20);
            this.textBox_lcdbutton_y.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "COM A:";
            // 
            // comboBox_lcdbutton_指令A
            // 
            this.comboBox_lcdbutton_指令A.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lcdbutton_指令A.FormattingEnabled = true;
            this.comboBox_lcdbutton_指令A.Items.AddRange(new object[] {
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
            this.comboBox_lcdbutton_指令A.Location = new System.Drawing.Point(70, 36);
            this.comboBox_lcdbutton_指令A.Name = "comboBox_lcdbutton_指令A";
            this.comboBox_lcdbutton_指令A.Size = new System.Drawing.Size(146, 21);
            this.comboBox_lcdbutton_指令A.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(250, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "COM B:";
            // 
            // comboBox_lcdbutton_指令B
            // 
            this.comboBox_lcdbutton_指令B.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lcdbutton_指令B.FormattingEnabled = true;
            this.comboBox_lcdbutton_指令B.Items.AddRange(new object[] {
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
            this.comboBox_lcdbutton_指令B.Location = new System.Drawing.Point(310, 36);
            this.comboBox_lcdbutton_指令B.Name = "comboBox_lcdbutton_指令B";
            this.comboBox_lcdbutton_指令B.Size = new System.Drawing.Size(146, 21);
            this.comboBox_lcdbutton_指令B.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Label A:";
            // 
            // textBox_lcdbutton_text
            // 
            this.textBox_lcdbutton_text.Location = new System.Drawing.Point(70, 64);
            this.textBox_lcdbutton_text.Name = "textBox_lcdbutton_text";
            this.textBox_lcdbutton_text.Size = new System.Drawing.Size(146, 20);
            this.textBox_lcdbutton_text.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(238, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Label B:";
            // 
            // textBox_lcdbutton_label2
            // 
            this.textBox_lcdbutton_label2.Location = new System.Drawing.Point(310, 64);
            this.textBox_lcdbutton_label2.Name = "textBox_lcdbutton_label2";
            this.textBox_lcdbutton_label2.Size = new System.Drawing.Size(146, 20);
            this.textBox_lcdbutton_label2.TabIndex = 13;
            // 
            // panel_lcdbutton_enter
            // 
            this.panel_lcdbutton_enter.BackColor = System.Drawing.Color.White;
            this.panel_lcdbutton_enter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel_lcdbutton_enter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_lcdbutton_enter.Location = new System.Drawing.Point(70, 92);
            this.panel_lcdbutton_enter.Name = "panel_lcdbutton_enter";
            this.panel_lcdbutton_enter.Size = new System.Drawing.Size(146, 50);
            this.panel_lcdbutton_enter.TabIndex = 14;
            // 
            // panel_lcdbutton_out
            // 
            this.panel_lcdbutton_out.BackColor = System.Drawing.Color.White;
            this.panel_lcdbutton_out.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel_lcdbutton_out.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_lcdbutton_out.Location = new System.Drawing.Point(310, 92);
            this.panel_lcdbutton_out.Name = "panel_lcdbutton_out";
            this.panel_lcdbutton_out.Size = new System.Drawing.Size(146, 50);
            this.panel_lcdbutton_out.TabIndex = 15;
            // 
            // flowLayoutPanel_cache
            // 
            this.flowLayoutPanel_cache.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel_cache.AutoScroll = true;
            this.flowLayoutPanel_cache.BackColor = System.Drawing.Color.Silver;
            this.flowLayoutPanel_cache.Controls.Add(this.button_biaoti);
            this.flowLayoutPanel_cache.Location = new System.Drawing.Point(3, 177);
            this.flowLayoutPanel_cache.Name = "flowLayoutPanel_cache";
            this.flowLayoutPanel_cache.Size = new System.Drawing.Size(471, 434);
            this.flowLayoutPanel_cache.TabIndex = 2;
            // 
            // button_biaoti
            // 
            this.button_biaoti.Location = new System.Drawing.Point(3, 3);
            this.button_biaoti.Name = "button_biaoti";
            this.button_biaoti.Size = new System.Drawing.Size(125, 69);
            this.button_biaoti.TabIndex = 0;
            this.button_biaoti.TabStop = false;
            this.button_biaoti.Text = " Temporary Storage";
            this.button_biaoti.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer_selectanjian
            // 
            this.timer_selectanjian.Tick += new System.EventHandler(this.timer_selectanjian_Tick);
            // 
            // backgroundWorker_jingdu
            // 
            this.backgroundWorker_jingdu.WorkerReportsProgress = true;
            this.backgroundWorker_jingdu.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_jingdu_DoWork);
            this.backgroundWorker_jingdu.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_jingdu_ProgressChanged);
            this.backgroundWorker_jingdu.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_jingdu_RunWorkerCompleted);
            // 
            // openFileDialog_背景
            // 
            this.openFileDialog_背景.FileName = "";
            // 
            // saveFileDialog_xml
            // 
            this.saveFileDialog_xml.Filter = "*.dat|*.dat";
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1000, 660);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Opacity = 0D;
            this.Text = "LCD editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip_LCD.ResumeLayout(false);
            this.contextMenuStrip_LCD_按键.ResumeLayout(false);
            this.contextMenuStrip_LCD_时间.ResumeLayout(false);
            this.contextMenuStrip_按键_son.ResumeLayout(false);
            this.contextMenuStrip_时间_son.ResumeLayout(false);
            this.contextMenuStrip_cachebutton.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel_LCD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_滚动_X)).EndInit();
            this.panel_控件.ResumeLayout(false);
            this.panel_jindu.ResumeLayout(false);
            this.panel_jindu.PerformLayout();
            this.panel_属性.ResumeLayout(false);
            this.panel_属性.PerformLayout();
            this.flowLayoutPanel_cache.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 另存为ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 同步ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lCD分辨率ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lCD背景图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 发送接口ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 按键背景填充色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 背景填充色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Simplified_ChineseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chineseTraditionalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lCDSettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 检查项目ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 检查重叠ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_LCD;
        private System.Windows.Forms.ToolStripMenuItem 黏贴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 背景ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 分辨率ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除全部ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 同步至LCD屏ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 读取LCD屏方案ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除背景ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_LCD_按键;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 图标系数ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 指令ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 文本ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 剪切ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 同步至LCDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 按键背景ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 检查重叠ToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_LCD_时间;
        private System.Windows.Forms.ToolStripMenuItem 删除toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 同步至LCD屏ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 背景颜色ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 检查重叠ToolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_按键_son;
        private System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除全部1ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_时间_son;
        private System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_删除时间;
        private System.Windows.Forms.ToolStripMenuItem 删除全部ToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_cachebutton;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 清空暂存区ToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_连接状态;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_lcdsizelabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar_发送进度;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox_滚动_X;
        private System.Windows.Forms.Panel panel_控件;
        private System.Windows.Forms.Button button_按键;
        private System.Windows.Forms.Button button_按键2;
        private System.Windows.Forms.Button button_时间;
        private System.Windows.Forms.FlowLayoutPanel panel_时间;
        private System.Windows.Forms.Panel panel_jindu;
        private System.Windows.Forms.Label label_连接状态;
        private System.Windows.Forms.Panel panel_属性;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_lcdbutton_指令A;
        private System.Windows.Forms.ComboBox comboBox_lcdbutton_指令B;
        private System.Windows.Forms.TextBox textBox_lcdbutton_text;
        private System.Windows.Forms.TextBox textBox_lcdbutton_label2;
        private System.Windows.Forms.Panel panel_lcdbutton_enter;
        private System.Windows.Forms.Panel panel_lcdbutton_out;
        private System.Windows.Forms.Button button_biaoti;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer_selectanjian;
        private System.ComponentModel.BackgroundWorker backgroundWorker_jingdu;
        private System.Windows.Forms.OpenFileDialog openFileDialog_背景;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_xml;
    }
}
