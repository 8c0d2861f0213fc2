/*
 * Handles the main form's menu actions for the LCD button editor. These cover changing a button's
 * icon scale and re-rendering it on a worker thread, copying LCD buttons into the temporary
 * storage panel, and deleting one, several or all stored buttons with their folders under
 * tempsavefloder plus temparea. They also switch the UI language and open the matching help file.
 * Copies are named cachebuttonname plus count+1, and deleting a stored button shifts the folders
 * of higher-numbered ones down by one so the indexes stay in sequence. The contorl object is the
 * record store every handler reads and writes, and cachebuttonnamecopytopaste holds the name from
 * the last single copy, cleared when that button or the whole area is deleted.
 */
using LCDpingbianji;
using Microsoft.Win32.SafeHandles;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace CalriNia
{
    public partial class Form1 : Form
    {
        private void 图标系数ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Control mye = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取事件发送source
            Panel panel = (Panel)mye;
            // The menu is shared by every LCD button panel, so the clicked panel is found through
            // SourceControl and its stored record is looked up by the panel's name.
            struct_LCD_button cacheread = contorl.readlcdbutton(panel.Name);

            // The dialog starts from the current scale; the record is changed and persisted only
            // on OK, so cancelling leaves everything as it was.
            tubiaoxishu lt = new tubiaoxishu(cacheread.xishu);

            if (lt.ShowDialog() == DialogResult.OK)
            {
                cacheread.xishu = lt.revalue();
                contorl.writelcdbutton(cacheread);

                // The background file must exist: FileMode.Open throws if it is absent, unlike the
                // icon file below, which is checked first.
                FileStream fs = new FileStream(tempsavefloder + "\\" + cacheread.name + cacheread.image_path_back, FileMode.Open);
                Image backimage = Image.FromStream(fs);

                btpar pars = new btpar();
                pars.panelname = panel.Name;
                // The worker gets its own copy of brackgroudimage rather than the form's image
                // object.
                pars.brackimage = new Bitmap(brackgroudimage);
                pars.backc = cacheread.backcolor;
                // Scale the background to the button's stored size before disposing the loaded
                // image and closing its stream, which the image may still read from. Only the new
                // bitmap is used after this point.
                pars.back = new Bitmap(backimage, cacheread.size);
                backimage.Dispose();
                fs.Close();

                pars.back_size = cacheread.size;
                pars.back_location = cacheread.location;
                pars.enter_path = tempsavefloder + "\\" + cacheread.name + cacheread.tubiaopath;
                // The icon image is optional; a missing file leaves pars.enter null.
                if (File.Exists(pars.enter_path))
                {
                    FileStream enterreadfs = new FileStream(pars.enter_path, FileMode.Open);
                    Image enterimage = Image.FromStream(enterreadfs);
                    // Copied into a new Bitmap before the stream is closed and the loaded image
                    // disposed, the same order as for the background.
                    pars.enter = new Bitmap(enterimage);
                    enterreadfs.Close();
                    enterimage.Dispose();

                }
                else
                {
                    pars.enter = null;
                }
                // The remaining fields carry the new scale and the label texts and colours;
                // label2size is stored as a number and cast to labelTEXTsize here.
                pars.selected_enter = true;
                pars.xishu = cacheread.xishu;
                pars.text = cacheread.text;
                pars.textcolor = cacheread.text_color;
                pars.tubiaotext = cacheread.text_Enter;
                pars.tubiaotext_color = cacheread.text_Enter_color;
                pars.label2size = (labelTEXTsize)cacheread.label2size;


                // Re-rendering runs on a new thread with pars as its only argument, and this
                // handler does not wait for it to finish.
                Thread th = new Thread(threadbt);

                th.Start(pars);
            }
        }

        private void 删除ToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            Control myc = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取事件发送source
            string deltename = myc.Name;
            // With multi-select on, the clicked panel itself is not used and the entries of
            // cacheselectlist are deleted instead; if that list is empty, nothing is deleted and
            // only the flag is reset.
            if (cacheselectenable)//存在多选情况下，按照新的排序记录
            {
                // i is never advanced: each pass handles the entry at index 0 and then replaces
                // the whole list, so the loop ends only once the rebuilt list is empty.
                for (int i = 0; i < cacheselectlist.Count; )
                {
                    if (flowLayoutPanel_cache.Controls.ContainsKey((string)cacheselectlist[i]))
                    {
                        deltename = (string)cacheselectlist[i];
                        cacheselectlist.RemoveAt(i);

                        if (cachebuttonnamecopytopaste == deltename) { cachebuttonnamecopytopaste = ""; }//判断删除的按键是不是上一次复制的按键


                        // maxc is read before the record is removed, so it is the highest index in
                        // use. Example: deleting index 3 of 5 moves folder 4 to 3 and then 5 to 4.
                        int maxc = contorl.countcachebutton();
                        // The index is the text after the cachebuttonname prefix; a name with no
                        // number there makes int.Parse throw.
                        int loc = int.Parse(deltename.Substring(cachebuttonname.Length));
                        contorl.deletecachebutton(deltename);
                        // The deleted button's folder must go first, because Directory.Move fails
                        // when the destination exists and index loc is the first destination of
                        // the shift below.
                        if (Directory.Exists(tempsavefloder + temparea + "\\" + deltename)) Directory.Delete(tempsavefloder + temparea + "\\" + deltename, true);
                        for (; loc < maxc; loc++)
                        {
                            Directory.Move(tempsavefloder + temparea + "\\cachebutton" + (loc + 1).ToString(), tempsavefloder + temparea + "\\cachebutton" + loc.ToString());
                        }
                        deletepanel(flowLayoutPanel_cache, deltename);
                    }
                    // The selection is rebuilt from the panels that still hold a child named "cb",
                    // so the remaining entries are read by the names they carry now, not by names
                    // recorded before this deletion.
                    cacheselectlist.Clear();
                    for (int j = 0; j < flowLayoutPanel_cache.Controls.Count; j++)
                    {
                        if (flowLayoutPanel_cache.Controls[j].Controls.ContainsKey("cb"))
                        {
                            cacheselectlist.Add(flowLayoutPanel_cache.Controls[j].Name);

                        }
                    }
                }
                // Multi-select is switched off after the batch, so the next delete acts on the
                // clicked panel only.
                cacheselectenable = false;
            }
            else
            {
                // A single delete follows the same order as the batch: clear the copy name if it
                // matches, read the count, drop the record and folder, shift later folders down,
                // then remove the panel.
                if (cachebuttonnamecopytopaste == deltename) { cachebuttonnamecopytopaste = ""; }//判断删除的按键是不是上一次复制的按键


                int maxc = contorl.countcachebutton();
                int loc = int.Parse(deltename.Substring(cachebuttonname.Length));
                contorl.deletecachebutton(deltename);
                if (Directory.Exists(tempsavefloder + temparea + "\\" + deltename)) Directory.Delete(tempsavefloder + temparea + "\\" + deltename, true);
                for (; loc < maxc; loc++)
                {
                    Directory.Move(tempsavefloder + temparea + "\\cachebutton" + (loc + 1).ToString(), tempsavefloder + temparea + "\\cachebutton" + loc.ToString());

                }
                deletepanel(flowLayoutPanel_cache, deltename);
            }
        }

        private void 清空暂存区ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            cachebuttonnamecopytopaste = "";//清空复制的name
            Control myc = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;//获取事件发送source
            // The parent of the clicked control is the container whose children are cleared; only
            // its header, button_biaoti, is kept.
            Control mycparent = myc.Parent;//获取事件发送source的父级

            int length = mycparent.Controls.Count;
            // All cached records are dropped at once, before the panels and their folders are
            // removed one by one.
            contorl.deleteallcachebutton();
            string deletename;
            // i counts the original children while k indexes the live collection: removing at k
            // shifts the next child into k, and only the header advances k. Example: [header, A,
            // B] gives header (k becomes 1), remove A at 1, remove B at 1.
            for (int i = 0, k = 0; i < length; i++)
            {
                if (mycparent.Controls[k].Name != button_biaoti.Name)
                {
                    deletename = mycparent.Controls[k].Name;
                    mycparent.Controls.RemoveAt(k);
                    if (Directory.Exists(tempsavefloder + temparea + "\\" + deletename)) Directory.Delete(tempsavefloder + temparea + "\\" + deletename, true);
                }
                else
                {
                    k++;
                }
            }
        }

        private void 帮助ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Codes 1 and 2 both open the Chinese guide; 0 and any other value open the English
            // one. Nothing happens if the file is not in the startup folder.
            switch (cureentlanguage)
            {
                case 1:
                    if (File.Exists(Application.StartupPath + "\\User Guide_ch.CHM")) System.Diagnostics.Process.Start(Application.StartupPath + "\\User Guide_ch.CHM");
                    break;
                case 2:
                    if (File.Exists(Application.StartupPath + "\\User Guide_ch.CHM")) System.Diagnostics.Process.Start(Application.StartupPath + "\\User Guide_ch.CHM");
                    break;
                case 0:
                    if (File.Exists(Application.StartupPath + "\\User Guide.CHM")) System.Diagnostics.Process.Start(Application.StartupPath + "\\User Guide.CHM");
                    break;
                default:
                    if (File.Exists(Application.StartupPath + "\\User Guide.CHM")) System.Diagnostics.Process.Start(Application.StartupPath + "\\User Guide.CHM");
                    break;
            }
        }

        private void Simplified_ChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each language item saves its code through contorl.writelanguage before applying it,
            // so the choice is stored as well as shown; 0 is English, 1 Simplified, 2 Traditional
            // Chinese.
            contorl.writelanguage(1);
            cureentlanguage = 1;
            changelanguage(cureentlanguage);
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            contorl.writelanguage(0);
            cureentlanguage = 0;
            changelanguage(cureentlanguage);
        }

        private void chineseTraditionalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            contorl.writelanguage(2);
            cureentlanguage = 2;
            changelanguage(cureentlanguage);
        }

        private void changelanguage(int lg)
        {
            // An unknown code falls back to the English texts but leaves errorstr as it was; both
            // Chinese variants share the same errorstr prefix.
            switch (lg)
            {
                case 1:
                    language_simple();
                    errorstr = "（错误代码: ";
                    break;
                case 2:
                    language_Traditional();
                    errorstr = "（错误代码: ";
                    break;
                case 0:
                    language_english();
                    errorstr = "(Error code: ";
                    break;
                default:
                    language_english();
                    break;
            }
        }

        /// <summary>
        /// The three language methods write the same set of controls; a control added to one must
        /// be added to the other two, or it keeps whatever text the previous language gave it.
        /// </summary>
        private void language_english()
        {
            文件ToolStripMenuItem.Text = "Project";
            保存ToolStripMenuItem.Text = "Save";
            newToolStripMenuItem.Text = "New...";
            另存为ToolStripMenuItem.Text = "Save as";
            打开ToolStripMenuItem.Text = "Open";
            同步ToolStripMenuItem.Text = "Synchronization LCD";
            设置ToolStripMenuItem.Text = "Setting";
            lCD分辨率ToolStripMenuItem.Text = "Resolution";
            lCD背景图ToolStripMenuItem.Text = "Background Image";
            发送接口ToolStripMenuItem.Text = "Port";
            按键背景填充色ToolStripMenuItem.Text = "Button Color";
            背景填充色ToolStripMenuItem.Text = "Border Color";
            languageToolStripMenuItem.Text = "Language";
            lCDSettingToolStripMenuItem.Text = "Password setting";
            englishToolStripMenuItem.Text = "English";
            Simplified_ChineseToolStripMenuItem.Text = "Chinese Simplified";
            chineseTraditionalToolStripMenuItem.Text = "Chinese Traditional";
            帮助ToolStripMenuItem.Text = "Help";
            检查项目ToolStripMenuItem.Text = "Check";
            检查重叠ToolStripMenuItem.Text = "Overlap";
            commandToolStripMenuItem.Text = "Command setted";
            帮助ToolStripMenuItem1.Text = "Help";
            aboutToolStripMenuItem.Text = "About";
            button_按键.Text = "   Button Modules    (Fixed picture or color) ";
            button_按键2.Text = "    Button Modules         (Editable color)   ";
            button_时间.Text = "Clock Modules";
            button_biaoti.Text = " Temporary Storage";

            // Both connection labels are reset to the not-connected text whenever the language
            // changes, whatever the device state is.
            toolStripStatusLabel_连接状态.Text = "not found";
            label_连接状态.Text = "not found";
            label6.Text = "Size:";
            label7.Text = "loc:";
            label1.Text = "Label A:";
            // label1 and label4 sit 12 pixels left of label2 and label3 in English and flush with
            // them in Chinese; the x is always taken from label2 and label3, so repeated switching
            // does not drift. Example: label2 at x 100 puts label1 at 88 here and at 100 in
            // Chinese.
            label1.Location = new System.Drawing.Point(label2.Location.X - 12, label1.Location.Y);
            label4.Location = new System.Drawing.Point(label3.Location.X - 12, label4.Location.Y);
            label4.Text = "Label B:";
            label2.Text = "COM A:";
            label3.Text = "COM B:";
            添加ToolStripMenuItem.Text = "Add";
            删除全部1ToolStripMenuItem.Text = "Delete all";
            添加ToolStripMenuItem1.Text = "Add";
            删除全部ToolStripMenuItem1.Text = "Delete all";
            背景ToolStripMenuItem.Text = "Background Image";
            黏贴ToolStripMenuItem.Text = "Paste";
            分辨率ToolStripMenuItem.Text = "Resolution";
            删除全部ToolStripMenuItem.Text = "Delete all";
            同步至LCD屏ToolStripMenuItem1.Text = "Synchronization";
            读取LCD屏方案ToolStripMenuItem.Text = "Get LCD Item";
            删除背景ToolStripMenuItem.Text = "Delete Background Image";
            toolStripMenuItem1.Text = "Delete";
            图标系数ToolStripMenuItem.Text = "Icon Scale";
            属性ToolStripMenuItem.Text = "Icon";
            指令ToolStripMenuItem1.Text = "Command";
            文本ToolStripMenuItem.Text = "Button label";
            复制ToolStripMenuItem.Text = "Copy";
            剪切ToolStripMenuItem.Text = "Cut";
            同步至LCDToolStripMenuItem.Text = "Synchronization button";
            按键背景ToolStripMenuItem.Text = "Button Color";
            检查重叠ToolStripMenuItem1.Text = "Check Overlap";
            删除ToolStripMenuItem.Text = "Delete";
            toolStripMenuItem_删除时间.Text = "Delete";
            删除toolStripMenuItem2.Text = "Default template";
            同步至LCD屏ToolStripMenuItem.Text = "Synchronization clock";
            背景颜色ToolStripMenuItem.Text = "Clock color";
            检查重叠ToolStripMenuItem2.Text = "Check Overlap";
            删除ToolStripMenuItem1.Text = "Delete";
            清空暂存区ToolStripMenuItem.Text = "Delete all";


        }
        private void language_simple()
        {
            文件ToolStripMenuItem.Text = "项目";
            保存ToolStripMenuItem.Text = "保存";
            newToolStripMenuItem.Text = "新建";
            另存为ToolStripMenuItem.Text = "保存为...";
            打开ToolStripMenuItem.Text = "打开...";
            同步ToolStripMenuItem.Text = "同步LCD界面";
            设置ToolStripMenuItem.Text = "设置";
            lCD分辨率ToolStripMenuItem.Text = "LCD 分辨率";
            lCD背景图ToolStripMenuItem.Text = "LCD 背景图";
            发送接口ToolStripMenuItem.Text = "接口";
            按键背景填充色ToolStripMenuItem.Text = "按键背景色";
            背景填充色ToolStripMenuItem.Text = "边框颜色";
            languageToolStripMenuItem.Text = "语言";
            lCDSettingToolStripMenuItem.Text = "密码设置";
            englishToolStripMenuItem.Text = "英文";
            Simplified_ChineseToolStripMenuItem.Text = "中文.简体";
            chineseTraditionalToolStripMenuItem.Text = "中文.繁体";
            帮助ToolStripMenuItem.Text = "帮助";
            检查项目ToolStripMenuItem.Text = "检查项目";
            检查重叠ToolStripMenuItem.Text = "检查重叠";
            commandToolStripMenuItem.Text = "检查指令";
            帮助ToolStripMenuItem1.Text = "帮助";
            aboutToolStripMenuItem.Text = "关于";

            button_按键.Text = "按键模板(颜色不可编辑)";
            button_按键2.Text = "按鍵模板(颜色可编辑)";
            button_时间.Text = "时钟模板";
            button_biaoti.Text = "按键暂存区";

            toolStripStatusLabel_连接状态.Text = "没有连接";
            label_连接状态.Text = "没有连接";
            label6.Text = "尺寸:";
            label7.Text = "位置:";
            label1.Text = "标签A:";
            // Aligned exactly with label2 and label3, which drops the 12-pixel English offset.
            label1.Location = new System.Drawing.Point(label2.Location.X, label1.Location.Y);
            label4.Location = new System.Drawing.Point(label3.Location.X, label4.Location.Y);
            label4.Text = "标签B:";
            label2.Text = "指令A:";
            label3.Text = "指令B:";
            添加ToolStripMenuItem.Text = "添加";
            删除全部1ToolStripMenuItem.Text = "刪除全部";
            添加ToolStripMenuItem1.Text = "添加";
            删除全部ToolStripMenuItem1.Text = "刪除全部";
            背景ToolStripMenuItem.Text = "背景图";
            黏贴ToolStripMenuItem.Text = "粘贴";
            分辨率ToolStripMenuItem.Text = "分辨率";
            删除全部ToolStripMenuItem.Text = "刪除全部按鍵";
            同步至LCD屏ToolStripMenuItem1.Text = "同步";
            读取LCD屏方案ToolStripMenuItem.Text = "读取LCD屏方案";
            删除背景ToolStripMenuItem.Text = "刪除背景图";
            toolStripMenuItem1.Text = "刪除";
            图标系数ToolStripMenuItem.Text = "图标系数";
            属性ToolStripMenuItem.Text = "图标";
            指令ToolStripMenuItem1.Text = "指令";
            文本ToolStripMenuItem.Text = "按键标签";
            复制ToolStripMenuItem.Text = "复制";
            剪切ToolStripMenuItem.Text = "剪切";
            同步至LCDToolStripMenuItem.Text = "同步按键";
            按键背景ToolStripMenuItem.Text = "按鍵颜色";
            检查重叠ToolStripMenuItem1.Text = "检查重叠";
            删除ToolStripMenuItem.Text = "刪除";
            toolStripMenuItem_删除时间.Text = "刪除";
            删除toolStripMenuItem2.Text = "默认时间";

            同步至LCD屏ToolStripMenuItem.Text = "同步时钟";
            背景颜色ToolStripMenuItem.Text = "时钟颜色";
            检查重叠ToolStripMenuItem2.Text = "检查重叠";
            删除ToolStripMenuItem1.Text = "刪除";
            清空暂存区ToolStripMenuItem.Text = "刪除全部按鍵";


        }
        /// <summary>
        /// Traditional Chinese texts; the label alignment and the connection-label reset match
        /// language_simple.
        /// </summary>
        private void language_Traditional()
        {
            文件ToolStripMenuItem.Text = "項目";
            保存ToolStripMenuItem.Text = "保存";
            newToolStripMenuItem.Text = "新建";
            另存为ToolStripMenuItem.Text = "保存為...";
            打开ToolStripMenuItem.Text = "打開";
            同步ToolStripMenuItem.Text = "同步LCD界面";
            设置ToolStripMenuItem.Text = "設置";
            lCD分辨率ToolStripMenuItem.Text = "LCD 分辨率";
            lCD背景图ToolStripMenuItem.Text = "LCD 背景圖";
            发送接口ToolStripMenuItem.Text = "接口";
            按键背景填充色ToolStripMenuItem.Text = "按鍵背景色";
            背景填充色ToolStripMenuItem.Text = "邊框顏色";
            languageToolStripMenuItem.Text = "語言";
            lCDSettingToolStripMenuItem.Text = "密碼設置";
            englishToolStripMenuItem.Text = "英文";
            Simplified_ChineseToolStripMenuItem.Text = "中文.簡體";
            chineseTraditionalToolStripMenuItem.Text = "中文.繁體";
            帮助ToolStripMenuItem.Text = "幫助";
            检查项目ToolStripMenuItem.Text = "檢查項目";
            检查重叠ToolStripMenuItem.Text = "檢查重疊";
            commandToolStripMenuItem.Text = "檢查指令";
            帮助ToolStripMenuItem1.Text = "幫助";
            aboutToolStripMenuItem.Text = "關於";
            button_按键.Text = "按鍵模板(顏色不可編輯)";
            button_按键2.Text = "按鍵模板(顏色可編輯)";
            button_时间.Text = "時鐘模板";
            button_biaoti.Text = "按鍵暫存區";

            toolStripStatusLabel_连接状态.Text = "沒有連接";
            label_连接状态.Text = "沒有連接";
            label6.Text = "尺寸:";
            label7.Text = "位置:";
            label1.Text = "標籤A:";
            label1.Location = new System.Drawing.Point(label2.Location.X, label1.Location.Y);
            label4.Location = new System.Drawing.Point(label3.Location.X, label4.Location.Y);
            label4.Text = "標籤B:";
            label2.Text = "指令A:";
            label3.Text = "指令B:";

            添加ToolStripMenuItem.Text = "添加";
            删除全部1ToolStripMenuItem.Text = "刪除全部";
            添加ToolStripMenuItem1.Text = "添加";
            删除全部ToolStripMenuItem1.Text = "刪除全部";
            背景ToolStripMenuItem.Text = "背景圖";
            黏贴ToolStripMenuItem.Text = "粘貼";
            分辨率ToolStripMenuItem.Text = "分辨率";
            删除全部ToolStripMenuItem.Text = "刪除全部按鍵";
            同步至LCD屏ToolStripMenuItem1.Text = "同步";
            读取LCD屏方案ToolStripMenuItem.Text = "讀取LCD屏方案";
            删除背景ToolStripMenuItem.Text = "刪除背景圖";
            toolStripMenuItem1.Text = "刪除";
            图标系数ToolStripMenuItem.Text = "圖標係數";
            属性ToolStripMenuItem.Text = "圖標";
            指令ToolStripMenuItem1.Text = "指令";
            文本ToolStripMenuItem.Text = "按鍵標籤";
            复制ToolStripMenuItem.Text = "複製";
            剪切ToolStripMenuItem.Text = "剪切";
            同步至LCDToolStripMenuItem.Text = "同步按键";
            按键背景ToolStripMenuItem.Text = "按鍵顏色";
            检查重叠ToolStripMenuItem1.Text = "檢查重疊";
            删除ToolStripMenuItem.Text = "刪除";
            toolStripMenuItem_删除时间.Text = "刪除";
            删除toolStripMenuItem2.Text = "默認時間";

            同步至LCD屏ToolStripMenuItem.Text = "同步時鐘";
            背景颜色ToolStripMenuItem.Text = "時鐘顏色";
            检查重叠ToolStripMenuItem2.Text = "檢查重疊";
            删除ToolStripMenuItem1.Text = "刪除";
            清空暂存区ToolStripMenuItem.Text = "刪除全部按鍵";


        }

        private void contextMenuStrip_按键_son_Opening(object sender, CancelEventArgs e)
        {

            // One menu serves every button panel, so the delete item is re-enabled on each opening
            // and then disabled only if the panel's name is in morenbuttonlist; without the reset
            // it would stay disabled after being opened once on such a panel.
            Panel mypannel = (Panel)((ContextMenuStrip)sender).SourceControl;//获取事件发送source
            删除ToolStripMenuItem.Enabled = true;
            for (int i = 0; i < morenbuttonlist.Count; i++)
            {
                if (mypannel.Name == (string)morenbuttonlist[i])
                {
                    删除ToolStripMenuItem.Enabled = false;
                }
            }
        }

        private void contextMenuStrip_时间_son_Opening(object sender, CancelEventArgs e)
        {
            // Same pattern for clock panels: delete is re-enabled each time, then disabled for
            // names listed in morentimelist.
            Panel mypannel = (Panel)((ContextMenuStrip)sender).SourceControl;//获取事件发送源
            toolStripMenuItem_删除时间.Enabled = true;
            for (int i = 0; i < morentimelist.Count; i++)
            {
                if (mypannel.Name == (string)morentimelist[i])
                {
                    toolStripMenuItem_删除时间.Enabled = false;
                }
            }
        }

        private void maskedTextBox1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so this runs once per enabling; it then shows the form
            // at full opacity in the taskbar and stores the result of the HID search in
            // myDeviceDetected.
            timer1.Enabled = false;
            ShowInTaskbar = true;
            Opacity = 1;
            myDeviceDetected = FindTheHid();
        }

        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A non-empty list_beijingse means several LCD buttons are marked and all of them are
            // copied; otherwise only the clicked panel is. The multi copy leaves
            // cachebuttonnamecopytopaste empty.
            if (list_beijingse.Count > 0)//多个按键复制
            {
                cachebuttonnamecopytopaste = "";
                for (int i = 0; i < list_beijingse.Count; i++)
                {
                    // Only names still present on panel_LCD are copied, and Replace leaving a name
                    // unchanged means it does not contain lcdtimename, which keeps clock panels
                    // out.
                    if (panel_LCD.Controls.ContainsKey((string)list_beijingse[i]) && ((string)list_beijingse[i]).Replace(lcdtimename, "") == (string)list_beijingse[i])
                    {
                        Panel panel = (Panel)panel_LCD.Controls[(string)list_beijingse[i]];
                        Panel newb = new Panel();
                        // The name uses count+1, e.g. three stored buttons give index 4;
                        // writecachebutton below raises the count, so it must run before the next
                        // pass or two copies would get the same name.
                        newb.Name = cachebuttonname + (contorl.countcachebutton() + 1).ToString();
                        newb.Size = cachebuttonsize;

                        struct_LCD_button cacheread2 = contorl.readlcdbutton(panel.Name);
                        // The source paths below use cacheread2.name, so they rely on this
                        // assignment giving structs its own copy of the record; only name and
                        // select are changed.
                        struct_LCD_button structs = cacheread2;
                        structs.name = newb.Name;
                        structs.select = false;
                        newb.BackgroundImage = new Bitmap(panel.BackgroundImage);
                        // An image that fits inside the panel on both axes is centred at its own
                        // size, and anything larger is zoomed; e.g. 40x30 in a 60x60 panel is
                        // centred, 80x30 is zoomed.
                        if (newb.BackgroundImage.Width <= newb.Width && newb.BackgroundImage.Height <= newb.Height)
                        {
                            newb.BackgroundImageLayout = ImageLayout.Center;
                        }
                        else
                        {
                            newb.BackgroundImageLayout = ImageLayout.Zoom;
                        }
                        // A leftover folder with the same name is wiped so no files from an
                        // earlier button at that index remain, and the storage root is created if
                        // missing before the button folder.
                        if (Directory.Exists(tempsavefloder + temparea + "\\" + structs.name))
                        {
                            Directory.Delete(tempsavefloder + temparea + "\\" + structs.name, true);
                        }
                        if (!Directory.Exists(tempsavefloder + temparea))
                        {
                            Directory.CreateDirectory(tempsavefloder + temparea);
                        }
                        Directory.CreateDirectory(tempsavefloder + temparea + "\\" + structs.name);

                        // The background file is required, since File.Copy throws if the source is
                        // missing, and it overwrites any target; the two icon files are copied
                        // only when they exist.
                        File.Copy(tempsavefloder + "\\" + cacheread2.name + cacheread2.image_path_back, tempsavefloder + temparea + "\\" + structs.name + structs.image_path_back, true);
                        if (File.Exists(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopath))
                        {
                            File.Copy(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopath, tempsavefloder + temparea + "\\" + structs.name + structs.tubiaopath, true);
                        }
                        if (File.Exists(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopathsecond))
                        {
                            File.Copy(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopathsecond, tempsavefloder + temparea + "\\" + structs.name + structs.tubiaopathsecond, true);
                        }
                        // The copy gets the storage area's context menu and mouse handlers.
                        newb.ContextMenuStrip = contextMenuStrip_cachebutton;
                        newb.MouseDown += new MouseEventHandler(cache_MyMouseDown);
                        newb.MouseMove += new MouseEventHandler(cache_MyMouseMove);
                        newb.MouseUp += new MouseEventHandler(cache_MyMouseUp);

                        contorl.writecachebutton(structs);
                        // The record is written before the panel is parented; setting Parent is
                        // what adds the panel to flowLayoutPanel_cache.
                        newb.Parent = flowLayoutPanel_cache;
                    }
                }
            }
            else
            {
                // Single copy: the same steps, applied to the panel the menu was opened on.
                Control myc = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
                Panel panel = (Panel)myc;


                Panel newb = new Panel();
                newb.Name = cachebuttonname + (contorl.countcachebutton() + 1).ToString();
                newb.Size = cachebuttonsize;

                struct_LCD_button cacheread2 = contorl.readlcdbutton(panel.Name);
                struct_LCD_button structs = cacheread2;
                structs.name = newb.Name;
                structs.select = false;
                newb.BackgroundImage = new Bitmap(panel.BackgroundImage);
                if (newb.BackgroundImage.Width <= newb.Width && newb.BackgroundImage.Height <= newb.Height)
                {
                    newb.BackgroundImageLayout = ImageLayout.Center;
                }
                else
                {
                    newb.BackgroundImageLayout = ImageLayout.Zoom;
                }
                if (Directory.Exists(tempsavefloder + temparea + "\\" + structs.name))
                {
                    Directory.Delete(tempsavefloder + temparea + "\\" + structs.name, true);
                }
                if (!Directory.Exists(tempsavefloder + temparea))
                {
                    Directory.CreateDirectory(tempsavefloder + temparea);
                }
                Directory.CreateDirectory(tempsavefloder + temparea + "\\" + structs.name);

                File.Copy(tempsavefloder + "\\" + cacheread2.name + cacheread2.image_path_back, tempsavefloder + temparea + "\\" + structs.name + structs.image_path_back, true);
                if (File.Exists(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopath))
                {
                    File.Copy(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopath, tempsavefloder + temparea + "\\" + structs.name + structs.tubiaopath, true);
                }
                if (File.Exists(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopathsecond))
                {
                    File.Copy(tempsavefloder + "\\" + cacheread2.name + cacheread2.tubiaopathsecond, tempsavefloder + temparea + "\\" + structs.name + structs.tubiaopathsecond, true);
                }
                newb.ContextMenuStrip = contextMenuStrip_cachebutton;
                newb.MouseDown += new MouseEventHandler(cache_MyMouseDown);
                newb.MouseMove += new MouseEventHandler(cache_MyMouseMove);
                newb.MouseUp += new MouseEventHandler(cache_MyMouseUp);

                contorl.writecachebutton(structs);
                newb.Parent = flowLayoutPanel_cache;
                // Only a single copy records the new name here; the multi copy leaves it empty.
                cachebuttonnamecopytopaste = newb.Name;
            }


        }


    }

}
