/*
 * Runs the project commands of Form1: sending the screen background to the LCD, saving in place,
 * saving under a new name, opening a saved project, and the prompts shown on close. The live
 * project is kept in two places: the records behind contorl, and the static working folder
 * Form1.tempsavefloder, which holds one subfolder of files per component. Saving copies both into
 * a new staging folder next to the .dat file, writes configured.xml and a rendered yulan.png
 * there, packs the folder with Packer.Pack and then deletes it. Opening goes the other way:
 * Packer.Unpack, loading through LCDbutton, checking each stored relative path with
 * checkinsidefolder, and copying files into the working folder while contorl is rewritten.
 * needsavexml and openedxml carry the unsaved state and the current file between these handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using LCDpingbianji;

namespace CalriNia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Refuses screens whose pixel area is over 131072. Otherwise it sends the background
        /// through tongbubeijing, starting from index 0, and reports the result. The progress bar
        /// goes back to its minimum whether or not the send succeeded.
        /// </summary>
        void 同步至LCD屏ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The panel's size is what gets checked and sent, not the image's own size. For
            // example, 480×272 = 130560 passes the limit below, while 480×320 = 153600 is refused.
            var tempsize = panel_LCD.Size;
            string strmessge;
            //如果图片占用内存过大，就不让用户设置屏
            if ((tempsize.Height * tempsize.Width) > 131072)
            {
                // Message text follows cureentlanguage: 1 and 2 pick the two Chinese texts, and 0
                // or any other value picks English. Every language switch in this file uses the
                // same mapping.
                switch (cureentlanguage)
                {
                    case 1://简体中文
                       strmessge="背景图长、宽乘积不能超出"+131072+"。";
                        break;
                    case 2://繁体中文
                        strmessge="背景圖長、寬乘積不能超出"+131072+"。" ;
                         break;
                    case 0://英语
                        strmessge = "The background image long and wide product cannot exceed " + 131072 + ".";
                         break;
                    default://系统默认语言
                        strmessge = "The background image long and wide product cannot exceed " + 131072 + ".";
                    break;
                }
                // Each failure path adds its own number after errorstr: 159 here, 161 for open,
                // 162 and 163 for save, 166 and 168 for Save As.
                selfmessagebox mess = new selfmessagebox(strmessge + errorstr + "159)");
                mess.ShowDialog();
                // The dialog is disposed as soon as its modal ShowDialog returns, and every
                // selfmessagebox in this file is handled the same way.
                mess.Dispose();
                return;
            }
            //数据长度
            var datacount = this.datacount(tempsize, IMAGEBAGLENGTH, 1);
            // reflashindex is passed by ref so tongbubeijing can change it; its final value is not
            // read here.
            var reflashindex = 0;
            // Only a true return shows the success message. On false the bar is reset and this
            // handler shows nothing.
            if (tongbubeijing(0, tempsize, datacount, ref reflashindex))
            {
                // 设置进度条结束
                toolStripProgressBar_发送进度.Value = toolStripProgressBar_发送进度.Minimum;
                selfmessagebox mess;
                switch (cureentlanguage)
                {
                    case 1://简体中文
                        mess = new selfmessagebox("设置成功。");
                        break;
                    case 2://繁体中文
                        mess = new selfmessagebox("設置成功");
                        break;
                    case 0://英语
                        mess  = new selfmessagebox("Successful");
                        break;
                    default://系统默认语言
                        mess = new selfmessagebox("Successful");
                        break;
                }

                mess.ShowDialog();
                mess.Dispose();
            }
            else
            {
                // 设置进度条结束
                toolStripProgressBar_发送进度.Value = toolStripProgressBar_发送进度.Minimum;
            }
        }
        //保存
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves in place only when a current .dat path is set and still exists on disk. A new
            // project, or one whose file was removed, goes to Save As instead and asks for a name.
            if (!string.IsNullOrWhiteSpace(openedxml) && File.Exists(openedxml))
            {
                selfmessagebox mess;
                // String.Replace removes every ".dat" in the path, not just the extension. For
                // example, "D:\proj\a.dat" gives the staging folder "D:\proj\a".
                string tempsavefloder = openedxml.Replace(".dat", "");
                #region 创建不重名临时文件夹
                // Appends "temp" until the name is free, so an existing "D:\proj\a" leads to
                // "D:\proj\atemp", then "D:\proj\atemptemp". The staging folder is therefore
                // always newly created for this save.
                while (true)
                {
                    if (!Directory.Exists(tempsavefloder))
                    {
                        Directory.CreateDirectory(tempsavefloder);
                        break;
                    }
                    else
                    {
                        tempsavefloder = tempsavefloder + "temp";
                    }
                }
                #endregion
                // Inside this block the plain tempsavefloder is the local staging folder, and
                // Form1.tempsavefloder is the static working folder. Swapping the two would copy
                // files the wrong way.
                try
                {
                    #region 静态变量改变，数据改变，需要重新在打开的xml文件文件夹里创建各种文件
                    string[] tempfiles;
                    string tempxmlpath = tempsavefloder + "\\configured.xml";
                    if (File.Exists(tempxmlpath))
                        File.Delete(tempxmlpath);
                    // A new LCDbutton collects the records to be written. It is emptied first,
                    // then filled from contorl, which is the store the editor works on.
                    LCDbutton tempform1lcdbutton = new LCDbutton();
                    tempform1lcdbutton.deletealllcdbutton();
                    //临时保存组件
                    int lcdbuttoncount = contorl.countlcdbutton();
                    for (int i = 0; i < lcdbuttoncount; i++)
                    {
                        tempform1lcdbutton.writelcdbutton(contorl.readlcdbutton(Form1.lcdbuttonname + (i + 1)));
                        //从form1临时文件夹中读取对应标识组件的文件夹和文件，拷贝到打开的xml文件夹下
                        if (Directory.Exists(tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1)))
                        {
                            // Each component folder in staging is deleted and recreated, so it
                            // holds only files that are now in the working folder.
                            Directory.Delete(tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1), true);
                        }
                        Directory.CreateDirectory(tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1));
                        //从临时文件夹相对应的文件夹读取出文件复制到目标文件夹去

                        tempfiles = Directory.GetFiles(Form1.tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1));
                        // Only top-level files are copied, and existing files are overwritten. The
                        // target name is the last segment after splitting on both separators, so
                        // "...\x\back.png" is copied as "back.png".
                        for (int j = 0; j < tempfiles.Count(); j++)
                        {
                            File.Copy(tempfiles[j], tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1) + "\\" + tempfiles[j].Split('\\', '/')[tempfiles[j].Split('\\', '/').Count() - 1], true);
                        }
                    }

                    //临时保存轮转组件组
                    tempform1lcdbutton.deletealllcdtime();
                    // Time groups come from list_LCD_time rather than contorl. Each item is cast
                    // to struct_LCD_time, and its folder is named after its name field.
                    var count = list_LCD_time.Count;
                    //将组件进行改动，输出所有组件名称
                    for (int i = 0; i < count; i++)
                    {
                        // Each group record is added to the new LCDbutton before its files are
                        // copied.
                        tempform1lcdbutton.writelcdtime((struct_LCD_time)list_LCD_time[i]);
                        // 从form1临时文件夹中读取对应标识组件的文件夹和文件，拷贝到打开的xml文件夹下
                        if (Directory.Exists(tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name))
                        {
                            Directory.Delete(tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name, true);
                        }
                        Directory.CreateDirectory(tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name);
                        // 从临时文件夹相对应的文件夹读取出文件复制到目标文件夹去
                        tempfiles = Directory.GetFiles(Form1.tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name);
                        for (int j = 0; j < tempfiles.Count(); j++)
                        {
                            // Same top-level, overwrite-on-copy rule as for buttons.
                            File.Copy(tempfiles[j], tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name + "\\" + tempfiles[j].Split('\\', '/')[tempfiles[j].Split('\\', '/').Count() - 1], true);
                        }
                    }

                    //保存屏尺寸
                    tempform1lcdbutton.writelcdsize(panel_LCD.Size);

                    //保存屏背景
                    var temp214 = tempform1lcdbutton.readlcdbackimage();
                    //首先将之前的xml文件里面的背景删掉
                    if (File.Exists(tempsavefloder + temp214))
                    {
                        // temp214 and BackgroundImagepath are joined to a folder with no separator
                        // added, so each carries its own leading one.
                        File.Delete(tempsavefloder + temp214);
                    }
                    if (File.Exists(Form1.tempsavefloder + Form1.BackgroundImagepath))
                    {
                        // The background file is copied only if it exists in the working folder.
                        File.Copy(Form1.tempsavefloder + Form1.BackgroundImagepath, tempsavefloder + Form1.BackgroundImagepath, true);
                    }
                    // The path is recorded even when nothing was copied above, for example when
                    // BackgroundImagepath is empty.
                    tempform1lcdbutton.writelcdbackimage(Form1.BackgroundImagepath);
                    //保存屏边框颜色
                    tempform1lcdbutton.writelcdbordercolor(bordercolor);
                    //保存屏背景颜色
                    tempform1lcdbutton.writelcdbackcolor(backcolor);
                    //保存文件
                    var temp21666 = tempform1lcdbutton.creatxml(tempxmlpath);
                    //当保存成功时，最后将xml文件重新压缩，其余操作成功与否可以不管
                    if (temp21666)
                    {
                        // The unsaved flag is cleared only after creatxml returned true. A failed
                        // write leaves the project marked as changed.
                        Form1.needsavexml = false;
                        // yulan() builds a new bitmap of the panel and its component images. It is
                        // saved into the staging folder so it is packed with the project, then
                        // disposed.
                        var temp3 = yulan();
                        // Backslashes become forward slashes before Bitmap.Save; Windows accepts
                        // either.
                        temp3.Save((tempsavefloder + "\\yulan.png").Replace('\\', '/'));
                        temp3.Dispose();
                        // Packer.Pack writes the staging folder into the .dat at openedxml. The
                        // staging folder is deleted only after Pack returns, so an exception from
                        // Pack leaves it for the catch below to remove.
                        LCDpingbianji.Packer.Pack(openedxml, tempsavefloder);
                        if (Directory.Exists(tempsavefloder)) Directory.Delete(tempsavefloder, true);
                        // The title shows only the file name, appended to form1text.
                        this.Text = this.form1text + Path.GetFileName(openedxml);
                        string text5;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text5 = "保存文件成功。";
                                break;
                            case 2://繁体中文
                                text5 = "保存文件成功";
                                break;
                            case 0://英语
                                text5 = "Successful";
                                break;
                            default://系统默认语言
                                text5 = "Successful";
                                break;
                        }
                        mess = new selfmessagebox(text5);
                        mess.ShowDialog();
                        mess.Dispose();
                    }
                    else
                    {
                        // creatxml returned false, so nothing is packed, the existing .dat is left
                        // untouched, and the staging folder is removed.
                        if (Directory.Exists(tempsavefloder)) Directory.Delete(tempsavefloder, true);
                        string text5;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text5 = "保存文件失败。";
                                break;
                            case 2://繁体中文
                                text5 = "保存文件失敗";
                                break;
                            case 0://英语
                                text5 = "Failure";
                                break;
                            default://系统默认语言
                                text5 = "Failure";
                                break;
                        }
                        mess = new selfmessagebox(text5 + errorstr + "162)");
                        mess.ShowDialog();
                        mess.Dispose();
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    #region 释放内存
                    //在出现异常后，删除之前建立的文件夹
                    if (Directory.Exists(tempsavefloder)) Directory.Delete(tempsavefloder, true);
                    string text5;
                    switch (cureentlanguage)
                    {
                        case 1://简体中文
                            text5 = "保存文件失败。";
                            break;
                        case 2://繁体中文
                            text5 = "保存文件失敗";
                            break;
                        case 0://英语
                            text5 = "Failure";
                            break;
                        default://系统默认语言
                            text5 = "Failure";
                            break;
                    }
                    mess = new selfmessagebox(text5 + errorstr + "163)");
                    mess.ShowDialog();
                    mess.Dispose();
                    // After cleanup and the message, the exception is rethrown. The open and close
                    // prompts call this handler outside any try, so it reaches them too.
                    throw ex;
                    #endregion
                }
            }
            else
            {
                // There is no file yet, or it is gone, so Save As asks for a name.
                saveasxml();
            }
        }
        /// <summary>
        /// Flattens the LCD panel into one bitmap. It starts from a copy of the panel's background
        /// image, or from an opaque white canvas the size of the panel when there is none. Each
        /// child control's background image is then composited at its location through
        /// hechengtupian. The caller owns the result and must dispose it.
        /// </summary>
        Bitmap yulan()
        {
            Bitmap LCDhechengBitmap;
            if (panel_LCD.BackgroundImage == null)
            {
                LCDhechengBitmap = new Bitmap(panel_LCD.Size.Width, panel_LCD.Size.Height);
                var temptubiao = Graphics.FromImage(LCDhechengBitmap);
                // ARGB 255, 255, 255, 255 is opaque white.
                temptubiao.Clear(Color.FromArgb(255, 255, 255, 255));
                temptubiao.Dispose();
            }
            else
            {
                LCDhechengBitmap = new Bitmap(panel_LCD.BackgroundImage);
            }
            // Controls are handled in Controls collection order, one composite step each.
            for (int i = 0; i < panel_LCD.Controls.Count; i++)
            {
                // A control with no background image adds nothing.
                if (panel_LCD.Controls[i].BackgroundImage != null)
                {
                    var tempbitmap = new Bitmap(panel_LCD.Controls[i].BackgroundImage);
                    // A control is drawn only if it fits wholly inside the panel. On a 320×240
                    // panel, a 40×20 control at (300, 10) reaches x = 340 and is skipped, while
                    // one at (280, 10) reaches exactly 320 and is drawn.
                    if (panel_LCD.Controls[i].Size.Width + panel_LCD.Controls[i].Location.X <= panel_LCD.Size.Width &&
                        panel_LCD.Controls[i].Size.Height + panel_LCD.Controls[i].Location.Y <= panel_LCD.Size.Height
                        )
                        LCDhechengBitmap = hechengtupian(LCDhechengBitmap, tempbitmap, panel_LCD.Size,
                    panel_LCD.Controls[i].Size, panel_LCD.Controls[i].Location);
                    // The temporary copy is disposed whether or not it was drawn.
                    tempbitmap.Dispose();
                }
            }
            return LCDhechengBitmap;
        }
        //打开
        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selfmessagebox mess;
            #region 重复打开以及其他操作
            // needsavexml marks unsaved changes. With an open file, Yes saves in place. Without
            // one, the prompt appears only when the panel holds more than one control, and Yes
            // goes to Save As. Cancel stops the open; No carries on and the changes are dropped.
            if (needsavexml)
            {
                if (File.Exists(openedxml))
                {
                    string text;
                    string text5;
                    switch (cureentlanguage)
                    {
                        case 1://简体中文
                            text = "是否保存修改？";
                            text5 = "提示";
                            break;
                        case 2://繁体中文
                            text = "是否保存修改？";
                            text5 = "提示";
                            break;
                        case 0://英语
                            text = "Save the changes?";
                            text5 = "Message";
                            break;
                        default://系统默认语言
                            text = "Save the changes?";
                           text5 = "Message";
                            break;
                    }
                    // YesNoCancel returns which of the three buttons was pressed, and each is
                    // handled below.
                    mess = new selfmessagebox(text, text5, selfmessagebox.mesbuttontype.YesNoCancel);
                    DialogResult result = mess.ShowDialog();
                    mess.Dispose();
                    if (System.Windows.Forms.DialogResult.Yes == result)
                    {
                        //执行保存操作
                        保存ToolStripMenuItem_Click(new object(), new EventArgs());
                    }
                    else if (System.Windows.Forms.DialogResult.Cancel == result)
                    {
                        // Cancel returns before the flags below are raised, so no reset is needed.
                        return;
                    }
                }
                else
                {
                    //当屏中含有组件时，需要保存当前方案，当MessageBox.show没有操作导致文件关闭状态不能改变
                    if (panel_LCD.Controls.Count > 1)
                    {
                        string text;
                        string text5;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text = "是否保存当前方案？";
                                text5 = "提示";
                                break;
                            case 2://繁体中文
                                text = "是否保存當前方案？";
                                text5 = "提示";
                                break;
                            case 0://英语
                                text = "Save the project?";
                                text5 = "Message";
                                break;
                            default://系统默认语言
                                text = "Save the project?";
                                text5 = "Message";
                                break;
                        }
                        mess = new selfmessagebox(text, text5, selfmessagebox.mesbuttontype.YesNoCancel);
                        DialogResult result = mess.ShowDialog();
                        mess.Dispose();
                        if (System.Windows.Forms.DialogResult.Yes == result)
                        {
                            //执行保存操作
                            saveasxml();
                        }
                        else if (System.Windows.Forms.DialogResult.Cancel == result)
                        {
                            return;
                        }

                    }

                }
            }
            #endregion
            // Both flags are raised for the whole load. Success, the catch, and a cancelled file
            // dialog all reach the reset at the end of the method.
            selectpaneling = true;
            bordercolorchangeing = true;
            // The yulan dialog opens on datapath\Project, and OutPath() gives the chosen .dat
            // file.
            yulan yulan = new yulan(datapath + "\\Project");
            if (DialogResult.OK == yulan.ShowDialog())
            {
                // Staging uses the same naming as saving: ".dat" is removed, then "temp" is
                // appended until the name is free.
                string tempsavefloder = yulan.OutPath().Replace(".dat", "");
                #region 创建不重名临时文件夹
                while (true)
                {
                    if (!Directory.Exists(tempsavefloder))
                    {
                        Directory.CreateDirectory(tempsavefloder);
                        break;
                    }
                    else
                    {
                        tempsavefloder = tempsavefloder + "temp";
                    }
                }
                #endregion
                //改变xml
                //xmlpath
                string xmlpath = tempsavefloder + "\\" + "configured.xml";

                // Removes the last path segment and then the trailing backslash, so
                // "C:\p\a\configured.xml" gives "C:\p\a". xmlopenfolder is the staging folder
                // itself, where the archive is unpacked.
                string xmlopenfolder = xmlpath.Replace(xmlpath.Split('\\')[xmlpath.Split('\\').Count() - 1], "");
                xmlopenfolder = xmlopenfolder.Substring(0, xmlopenfolder.Length - 1);
                try
                {
                    // The destination passed is the folder path with the .dat file's directory
                    // stripped off. For "C:\p\a.dat" the directory is "C:\p\" and the temp folder is
                    // "C:\p\a", so "a" is passed (or "atemp" when "a" already existed). A file
                    // that does not unpack fails the open like one that does not load.
                    LCDpingbianji.Packer.Unpack(yulan.OutPath(), tempsavefloder.Replace(yulan.OutPath().Replace(Path.GetFileName(yulan.OutPath()), ""), ""));
                    #region 改变组件
                    // Loads the unpacked configured.xml. The editor's state has not been touched
                    // before this point, so an unpack or load failure leaves the current project
                    // as it is.
                    LCDbutton tempform1lcdbutton = new LCDbutton(xmlpath);
                    //删除临时画布上组件
                    list_LCD_time.Clear();

                    //删除原临时路径下的文件夹，释放内存
                    int buttonobjectcount3 = contorl.countlcdbutton();
                    // From here the current project is torn down. Each numbered button control is
                    // removed from the panel and its working folder deleted, then the time groups
                    // and button records are cleared from contorl.
                    for (int i = 0; i < buttonobjectcount3; i++)
                    {
                        panel_LCD.Controls.Remove(panel_LCD.Controls[Form1.lcdbuttonname + (i + 1)]);
                        //删除临时路径下的文件夹，释放内存
                        if (Directory.Exists(Form1.tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1)))
                            Directory.Delete(Form1.tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1), true);
                    }
                    //删除临时轮播组件
                    contorl.deletealllcdtime();
                    // Runs once on the emptied time groups, and again after the loaded ones are
                    // written.
                    refreshlcdtime();
                    // Every slot in arrbuttonindex is set to false.
                    for (byte i = 0; i < arrbuttonindex.Count(); i++)
                    {
                        arrbuttonindex[i] = false;
                    }
                    // Button records are cleared only after the loop above has used their count.
                    contorl.deletealllcdbutton();


                    //保存屏尺寸
                    staticpanel_LCDSize = tempform1lcdbutton.readlcdsize();
                    // The stored size is applied to the panel and written back to contorl. It has
                    // to be set first, because the blank background built further down takes
                    // panel_LCD.Size.
                    panel_LCD.Size = staticpanel_LCDSize;
                    //此时将面板大小信息存储到xml文件中
                    contorl.writelcdsize(panel_LCD.Size);


                    //保存标识节点组件
                    int count3 = tempform1lcdbutton.countlcdtime();
                    struct_LCD_time thistempcachetimeobject = new struct_LCD_time();
                    // Time groups are read by the names lcdtimename + 1 through lcdtimename +
                    // count from the loaded XML.
                    for (int i = 1; i < count3 + 1; i++)
                    {
                        thistempcachetimeobject = tempform1lcdbutton.readlcdtime(Form1.lcdtimename + i);
                        // Both checks run before any file is touched. A name such as "..\x"
                        // resolves outside the working or unpacked folder, and an empty name
                        // resolves to the folder itself; either way checkinsidefolder throws into
                        // the catch.
                        checkinsidefolder(Form1.tempsavefloder, Form1.tempsavefloder + "\\" + thistempcachetimeobject.name);
                        checkinsidefolder(xmlopenfolder, xmlopenfolder + "\\" + thistempcachetimeobject.name);
                        //从form1临时文件夹中读取对应标识组件的文件夹和文件，拷贝到打开的xml文件夹下
                        if (Directory.Exists(Form1.tempsavefloder + "\\" + thistempcachetimeobject.name))
                        {
                            Directory.Delete(Form1.tempsavefloder + "\\" + thistempcachetimeobject.name, true);
                        }
                        // The working folder for this group is replaced whole, then filled with
                        // the top-level files from its unpacked folder.
                        Directory.CreateDirectory(Form1.tempsavefloder + "\\" + thistempcachetimeobject.name);
                        //从临时文件夹相对应的文件夹中读取相对应文件复制到在打开的xml文件夹下
                        var tempfiles = Directory.GetFiles(xmlopenfolder + "\\" + thistempcachetimeobject.name, "*.*", SearchOption.TopDirectoryOnly);
                        for (int j = 0; j < tempfiles.Count(); j++)
                        {
                            File.Copy(tempfiles[j], Form1.tempsavefloder
                                + "\\" + thistempcachetimeobject.name
                                + "\\" + tempfiles[j].Split('\\', '/')[tempfiles[j].Split('\\', '/').Count() - 1], true);
                        }


                        // folder_path is rewritten as a relative path, "\" plus the name, so it no
                        // longer depends on where the archive was unpacked.
                        thistempcachetimeobject.folder_path = "\\" + thistempcachetimeobject.name;
                        // image_path is rebuilt by pictimegroup from the copied files rather than
                        // read from the XML.
                        thistempcachetimeobject.image_path = pictimegroup(thistempcachetimeobject.size, Form1.tempsavefloder + "\\" + thistempcachetimeobject.name, false, false);

                        // The adjusted record goes into contorl, which is the store both save
                        // routes read from.
                        contorl.writelcdtime(thistempcachetimeobject);

                    }
                    //保存标识组件
                    int count4 = tempform1lcdbutton.countlcdbutton();
                    // This instance is replaced on the first pass of the loop.
                    Form1.struct_LCD_button tempcaechengjian = new Form1.struct_LCD_button();
                    // Buttons are numbered like the time groups, from 1 to count.
                    for (int i = 1; i < count4 + 1; i++)
                    {
                        tempcaechengjian = tempform1lcdbutton.readlcdbutton(Form1.lcdbuttonname + i);
                        checkinsidefolder(Form1.tempsavefloder, Form1.tempsavefloder + "\\" + tempcaechengjian.name);
                        checkinsidefolder(xmlopenfolder, xmlopenfolder + "\\" + tempcaechengjian.name);

                        //从form1临时文件夹中读取对应标识组件的文件夹和文件，拷贝到打开的xml文件夹下
                        if (Directory.Exists(Form1.tempsavefloder + "\\" + tempcaechengjian.name))
                        {
                            Directory.Delete(Form1.tempsavefloder + "\\" + tempcaechengjian.name, true);
                        }
                        Directory.CreateDirectory(Form1.tempsavefloder + "\\" + tempcaechengjian.name);

                        #region 读取打开外部图片写入相应的文件夹

                        // image_path_back is joined with no separator added, so it carries its own
                        // leading one. For example, "\back.png" gives "C:\p\a\<name>\back.png".
                        string tempfileopenpath2 = xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.image_path_back;
                        checkinsidefolder(xmlopenfolder + "\\" + tempcaechengjian.name, tempfileopenpath2);
                        checkinsidefolder(Form1.tempsavefloder + "\\" + tempcaechengjian.name, Form1.tempsavefloder + "\\" + tempcaechengjian.name + "\\" +
                            tempcaechengjian.image_path_back.Split('\\')[tempcaechengjian.image_path_back.Split('\\').Count() - 1]);
                        // A back image missing from the archive makes File.Copy throw, which fails
                        // the whole open. The copy is stored under the file's last path segment
                        // only.
                        File.Copy(tempfileopenpath2, Form1.tempsavefloder + "\\" + tempcaechengjian.name + "\\" +
                            tempcaechengjian.image_path_back.Split('\\')[tempcaechengjian.image_path_back.Split('\\').Count() - 1], true);
                        // The stored path keeps only that last segment, so "\img\back.png" becomes
                        // "\back.png", matching where the file was copied.
                        tempcaechengjian.image_path_back = "\\" + tempcaechengjian.image_path_back.Split('\\')[tempcaechengjian.image_path_back.Split('\\').Count() - 1];
                        // Icons are optional. An empty tubiaopath points at the component folder
                        // itself, which File.Exists reports as false, so it stays empty. A listed
                        // file that is missing is cleared rather than failing the open.
                        if (File.Exists(xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopath))
                        {
                            checkinsidefolder(xmlopenfolder + "\\" + tempcaechengjian.name, xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopath);
                            checkinsidefolder(Form1.tempsavefloder + "\\" + tempcaechengjian.name, Form1.tempsavefloder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopath);
                            File.Copy(xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopath,
                                Form1.tempsavefloder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopath, true);
                        }
                        else
                        {
                            tempcaechengjian.tubiaopath = "";
                        }
                        // The second icon path is handled the same way.
                        if (File.Exists(xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopathsecond))
                        {
                            checkinsidefolder(xmlopenfolder + "\\" + tempcaechengjian.name, xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopathsecond);
                            checkinsidefolder(Form1.tempsavefloder + "\\" + tempcaechengjian.name, Form1.tempsavefloder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopathsecond);
                            File.Copy(xmlopenfolder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopathsecond,
                            Form1.tempsavefloder + "\\" + tempcaechengjian.name + tempcaechengjian.tubiaopathsecond, true);
                        }
                        else
                        {
                            tempcaechengjian.tubiaopathsecond = "";
                        }
                        #endregion
                        contorl.writelcdbutton(tempcaechengjian);
                    }
                    //大小在之前已经读到
                    //背景图片路劲  背景图片处理后的Bitmap  更新组件背景图片
                    if (File.Exists(Form1.tempsavefloder + Form1.BackgroundImagepath))
                    {
                        // Any background the previous project left in the working folder is
                        // deleted before the new one is copied in.
                        File.Delete(Form1.tempsavefloder + Form1.BackgroundImagepath);
                    }
                    var tempinformation = tempform1lcdbutton.readlcdbackimage();
                    // If the archive has a background, the file is checked, copied to the working
                    // folder and turned into brackgroudimage by shengchengbrackgroudimage.
                    // Otherwise the path is cleared and a white bitmap the size of the panel is
                    // used.
                    if (File.Exists(xmlopenfolder + tempinformation))
                    {
                        checkinsidefolder(xmlopenfolder, xmlopenfolder + tempinformation);
                        checkinsidefolder(Form1.tempsavefloder, Form1.tempsavefloder + tempinformation);
                        File.Copy(xmlopenfolder + tempinformation, Form1.tempsavefloder + tempinformation, true);
                        BackgroundImagepath = tempinformation;
                        Form1.brackgroudimage = shengchengbrackgroudimage(Form1.tempsavefloder + Form1.BackgroundImagepath);
                    }
                    else
                    {
                        // An empty path is what Save As treats as "no background to copy".
                        Form1.BackgroundImagepath = "";
                        Form1.brackgroudimage = new Bitmap(panel_LCD.Size.Width, panel_LCD.Size.Height);
                        var temptubiao = Graphics.FromImage(Form1.brackgroudimage);
                        temptubiao.Clear(Color.FromArgb(255, 255, 255, 255));
                        temptubiao.Dispose();
                    }

                    // The panel gets its own bitmap copy of brackgroudimage.
                    panel_LCD.BackgroundImage = new Bitmap(brackgroudimage, brackgroudimage.Size);
                    //此时将背景图存储到xml文件中
                    contorl.writelcdback(BackgroundImagepath);
                    // The border colour is taken from the loaded file, and its whole record is
                    // written to contorl.
                    bordercolor = tempform1lcdbutton.readlcdbordercolor().color;
                    contorl.writelcdbordercolor(tempform1lcdbutton.readlcdbordercolor());
                    contorl.writelcdbackcolor(backcolor);
                    //重构背景(临时写到组件文件中)
                    refreshlcdback();
                    refreshlcdtime();
                    // The three refresh calls run only after every record has been written to
                    // contorl.
                    refreshlcdbutton();
                    #endregion
                    #region 删除xml文件夹，变更文件打开状态，显示文件名字
                    // The flag is lowered before bordercolorchange is called with the loaded
                    // colour.
                    bordercolorchangeing = false;
                    bordercolorchange(Form1.bordercolor);
                    // The unpacked folder is removed once everything has been copied into the
                    // working folder.
                    if (Directory.Exists(xmlopenfolder)) Directory.Delete(xmlopenfolder, true);
                    // Only a project that loaded takes the file's name and is unchanged; after a
                    // failure the one still shown keeps its own, and its changes.
                    this.openedxml = yulan.OutPath();
                    Form1.needsavexml = false;
                    this.Text = this.form1text + Path.GetFileName(openedxml);
                    #endregion
                    string text;
                    switch (cureentlanguage)
                    {
                        case 1://简体中文
                            text = "文件打开成功！";
                            break;
                        case 2://繁体中文
                            text = "文件打開成功";
                            break;
                        case 0://英语
                            text = "Successful";
                            break;
                        default://系统默认语言
                            text = "Successful";
                            break;
                    }
                    mess = new selfmessagebox(text);
                    mess.ShowDialog();
                    mess.Dispose();

                }
                catch  //当出现错误时让改变组件方法回退到之前的组件建立状态,将使用过的资源都释放
                {
                    //删除临时文件夹
                    selectpaneling = false;
                    bordercolorchangeing = false;
                    // On failure only the unpacked folder is removed; the working folder keeps
                    // whatever was copied into it before the error.
                    if (Directory.Exists(xmlopenfolder)) Directory.Delete(xmlopenfolder, true);
                    string text;
                    switch (cureentlanguage)
                    {
                        case 1://简体中文
                            text = "打开文件失败。";
                            break;
                        case 2://繁体中文
                            text = "打開文件失敗";
                            break;
                        case 0://英语
                            text = "Failure";
                            break;
                        default://系统默认语言
                            text = "Failure";
                            break;
                    }
                    mess = new selfmessagebox(text + errorstr + "161)");
                    mess.ShowDialog();
                    mess.Dispose();
                }

            }
            // Reached after success, after failure, and after a cancelled dialog.
            selectpaneling = false;
            bordercolorchangeing = false;
        }
        //用过保存功能接口的模块包括 form1本身，以及在另存为后(当xml已经存在时)
        void saveasxml()
        {
            // Save As. A chosen name that already exists is refused with message 166, so a .dat is
            // never overwritten here. Otherwise the project is staged next to the new file,
            // written and packed as in a save in place, and on success it becomes the open file.
            if (saveFileDialog_xml.ShowDialog() == DialogResult.OK)
            {
                selfmessagebox mess;
                string tempsavefloder = "";
                try
                {
                    //检验文件是否已经存在
                    if (File.Exists(saveFileDialog_xml.FileName))
                    {
                        string text;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text = "已存在同名文件";
                                break;
                            case 2://繁体中文
                                text = "已存在同名文件";
                                break;
                            case 0://英语
                                text = "Failure,the file name already exists.";
                                break;
                            default://系统默认语言
                                text = "Failure,the file name already exists.";
                                break;
                        }
                        mess = new selfmessagebox(text + errorstr + "166)");
                        mess.ShowDialog();
                        mess.Dispose();
                        return;
                    }
                    #region 新建临时文件夹保存过程，操作保存文件都在临时文件夹中操作（不重名）
                    // The folder part is the full name with the file name removed, keeping its
                    // trailing separator. The staging folder takes the file name up to its first
                    // dot, so "D:\x\my.v2.dat" gives "D:\x\my", or "D:\x\mytemp" if that is taken.
                    string tempfilefolder = saveFileDialog_xml.FileName.Replace(Path.GetFileName(saveFileDialog_xml.FileName), "");
                    string tempfilename = Path.GetFileName(saveFileDialog_xml.FileName);
                    tempsavefloder = tempfilefolder + tempfilename.Split('.')[0];
                    while (true)
                    {
                        if (!Directory.Exists(tempsavefloder))
                        {
                            Directory.CreateDirectory(tempsavefloder);
                            break;
                        }
                        else
                        {
                            tempsavefloder = tempsavefloder + "temp";
                        }
                    }
                    #endregion
                    #region 计算xml待保存文件路径
                    string tempxmlpath = tempsavefloder + "\\" + "configured.xml";
                    #endregion


                    #region 保存组件等文件
                    //保存标识节点组件
                    LCDbutton tempform1lcdbutton = new LCDbutton();
                    // Button records and their folders are copied the same way as in a save in
                    // place.
                    int lcdbuttoncount = contorl.countlcdbutton();
                    for (int i = 0; i < lcdbuttoncount; i++)
                    {
                        tempform1lcdbutton.writelcdbutton(contorl.readlcdbutton(Form1.lcdbuttonname + (i + 1)));
                        //从form1临时文件夹中读取对应标识组件的文件夹和文件，拷贝到打开的xml文件夹下
                        if (Directory.Exists(tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1)))
                        {
                            Directory.Delete(tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1), true);
                        }
                        Directory.CreateDirectory(tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1));
                        //从临时文件夹相对应的文件夹读取出文件复制到目标文件夹去
                        var tempfiles = Directory.GetFiles(Form1.tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1));
                        for (int j = 0; j < tempfiles.Count(); j++)
                        {
                            File.Copy(tempfiles[j],
                                tempsavefloder + "\\" + Form1.lcdbuttonname + (i + 1) +
                                "\\" + tempfiles[j].Split('\\', '/')[tempfiles[j].Split('\\', '/').Count() - 1], true);
                        }
                    }
                    //保存标识节点组件
                    var count3 = list_LCD_time.Count;
                    for (int i = 0; i < count3; i++)
                    {
                        // Time groups again come from list_LCD_time and use the same top-level,
                        // overwrite-on-copy rule.
                        tempform1lcdbutton.writelcdtime((struct_LCD_time)list_LCD_time[i]);
                        //从form1临时文件夹中读取对应标识组件的文件夹和文件，拷贝到打开的xml文件夹下
                        if (Directory.Exists(tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name))
                        {
                            Directory.Delete(tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name, true);
                        }
                        Directory.CreateDirectory(tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name);
                        //从临时文件夹相对应的文件夹读取出文件复制到目标文件夹去
                        var tempfiles = Directory.GetFiles(Form1.tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name);
                        for (int j = 0; j < tempfiles.Count(); j++)
                        {
                            File.Copy(tempfiles[j], tempsavefloder + "\\" + ((struct_LCD_time)list_LCD_time[i]).name + "\\" + tempfiles[j].Split('\\', '/')[tempfiles[j].Split('\\', '/').Count() - 1], true);
                        }
                    }
                    //保存面板大小
                    tempform1lcdbutton.writelcdsize(panel_LCD.Size);

                    //保存背景
                    if (BackgroundImagepath != "")
                    {
                        //读取背景图，写入xml文件夹
                        File.Copy(Form1.tempsavefloder + Form1.BackgroundImagepath, tempsavefloder + Form1.BackgroundImagepath, true);
                    }
                    // An empty BackgroundImagepath means no background: nothing is copied and the
                    // empty path is recorded. A non-empty path whose file is gone makes File.Copy
                    // throw.
                    tempform1lcdbutton.writelcdbackimage(Form1.BackgroundImagepath);
                    //保存屏边框颜色
                    tempform1lcdbutton.writelcdbordercolor(bordercolor);
                    //保存屏背景颜色
                    tempform1lcdbutton.writelcdbackcolor(backcolor);
                    var decidesave = tempform1lcdbutton.creatxml(tempxmlpath);
                    #endregion
                    #region 保存完后更新当前文件状态
                    if (decidesave)
                    {
                        // openedxml switches to the new file only after the XML was written, so a
                        // later Save writes there.
                        this.openedxml = saveFileDialog_xml.FileName;
                        Form1.needsavexml = false;

                        var temp3 = yulan();
                        temp3.Save((tempsavefloder + "\\yulan.png").Replace('\\', '/'));
                        temp3.Dispose();
                        // Pack runs after openedxml has been updated, so the archive is created
                        // under the chosen name.
                        LCDpingbianji.Packer.Pack(openedxml, tempsavefloder);
                        if (Directory.Exists(tempsavefloder)) Directory.Delete(tempsavefloder, true);
                        this.Text = this.form1text + Path.GetFileName(openedxml);
                        string text5;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text5 = "文件已保存！";
                                break;
                            case 2://繁体中文
                                text5 = "文件已保存";
                                break;
                            case 0://英语
                                text5 = "Successful";
                                break;
                            default://系统默认语言
                                text5 = "Successful";
                                break;
                        }
                        mess = new selfmessagebox(text5);
                        mess.ShowDialog();
                        mess.Dispose();
                    }
                    else
                    {
                        // The write failed, so no archive is made, the staging folder is removed,
                        // and openedxml is left unchanged.
                        if (Directory.Exists(tempsavefloder)) Directory.Delete(tempsavefloder, true);
                        string text5;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text5 = "保存文件失败。";
                                break;
                            case 2://繁体中文
                                text5 = "保存文件失敗";
                                break;
                            case 0://英语
                                text5 = "Failure";
                                break;
                            default://系统默认语言
                                text5 = "Failure";
                                break;
                        }
                        mess = new selfmessagebox(text5 + errorstr + "168)");
                        mess.ShowDialog();
                        mess.Dispose();
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // Any exception goes to the caller. The close handler calls this without a
                    // try, so it reaches that handler too.
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Throws IOException unless path resolves to a location inside basefolder. Both sides go
        /// through Path.GetFullPath, so ".." segments are collapsed before the comparison. The base
        /// gets exactly one trailing separator, so "C:\p\proj" does not accept "C:\p\projX\a.png".
        /// The comparison ignores case, as Windows paths do. In the open handler the exception
        /// lands in its catch and the open is reported as failed.
        /// </summary>
        private static void checkinsidefolder(string basefolder, string path)
        {
            // TrimEnd followed by a single separator gives one whether or not basefolder
            // already ended with one.
            string fullbase = Path.GetFullPath(basefolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            // Only a trailing backslash is trimmed, so the base folder itself never passes. With
            // an empty name, xmlopenfolder + "\\" + name resolves to the base without its
            // separator and throws.
            string fullpath = Path.GetFullPath(path).TrimEnd('\\');
            // Base "C:\p\a" becomes "C:\p\a\". The path "C:\p\a\..\b\x.png" resolves to
            // "C:\p\b\x.png", which does not start with it and is rejected.
            if (!fullpath.StartsWith(fullbase, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Path is outside the project folder: " + path);
        }
        //另存为
        private void 另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save As always asks for a new name, even when a file is already open.
            saveasxml();
        }
        //关闭
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            selfmessagebox mess;
            // Same unsaved-changes prompt as opening, except that Cancel keeps the form open
            // through e.Cancel.
            if (needsavexml)
            {
                if (File.Exists(openedxml))
                {
                    string text;
                    string text5;
                    switch (cureentlanguage)
                    {
                        case 1://简体中文
                            text = "是否保存修改？";
                            text5 = "提示";
                            break;
                        case 2://繁体中文
                            text = "是否保存修改？";
                            text5 = "提示";
                            break;
                        case 0://英语
                            text = "Save the changes?";
                            text5 = "Message";
                            break;
                        default://系统默认语言
                            text = "Save the changes?";
                            text5 = "Message";
                            break;
                    }
                    mess = new selfmessagebox(text, text5, selfmessagebox.mesbuttontype.YesNoCancel);
                    DialogResult result = mess.ShowDialog();
                    mess.Dispose();
                    if (System.Windows.Forms.DialogResult.Yes == result)
                    {
                        //执行保存操作
                        保存ToolStripMenuItem_Click(new object(), new EventArgs());
                    }
                    else if (System.Windows.Forms.DialogResult.Cancel == result)
                    {
                        // Returning here skips the second question below.
                        e.Cancel = true;
                        return;
                    }
                }
                else
                {
                    //当屏中含有组件时，需要保存当前方案，当MessageBox.show没有操作导致文件关闭状态不能改变
                    if (panel_LCD.Controls.Count > 1)
                    {
                        string text;
                        string text5;
                        switch (cureentlanguage)
                        {
                            case 1://简体中文
                                text = "是否保存当前方案？";
                                text5 = "提示";
                                break;
                            case 2://繁体中文
                                text = "是否保存當前方案？";
                                text5 = "提示";
                                break;
                            case 0://英语
                                text = "Save the project?";
                                text5 = "Message";
                                break;
                            default://系统默认语言
                                text = "Save the project?";
                                text5 = "Message";
                                break;
                        }
                        mess = new selfmessagebox(text, text5, selfmessagebox.mesbuttontype.YesNoCancel);
                        DialogResult result = mess.ShowDialog();
                        mess.Dispose();
                        if (System.Windows.Forms.DialogResult.Yes == result)
                        {
                            //执行保存操作
                            saveasxml();
                        }
                        else if (System.Windows.Forms.DialogResult.Cancel == result)
                        {
                            e.Cancel = true;
                            return;
                        }

                    }

                }
            }
            // A second question decides what survives to the next start. Yes leaves contorl and
            // the working folder as they are, No clears them, and Cancel keeps the form open.
            string text1;
            string text51;
            switch (cureentlanguage)
            {
                case 1://简体中文
                    text1 = "软件下次启动时，是否加载当前方案？";
                    text51 = "提示";
                    break;
                case 2://繁体中文
                    text1 = "軟件下次啟動時，是否加載當前方案？";
                    text51 = "提示";
                    break;
                case 0://英语
                    text1 = "Software starts next time, loading the current project?";
                    text51 = "Message";
                    break;
                default://系统默认语言
                    text1 = "Software starts next time, loading the current project?";
                    text51 = "Message";
                    break;
            }
            mess = new selfmessagebox(text1, text51, selfmessagebox.mesbuttontype.YesNoCancel);
            DialogResult result2 = mess.ShowDialog();
            mess.Dispose();
            if (System.Windows.Forms.DialogResult.Yes == result2)
            {
                // Application.Exit closes the open forms, which raises FormClosing again. Removing
                // the handler first stops these prompts from appearing a second time.
                FormClosing -= Form1_FormClosing;
                Application.Exit();
            }
            else if (System.Windows.Forms.DialogResult.No == result2)
            {
                //将保存的状态重置为空状态
                contorl.deletealllcdbutton();
                // No empties contorl's stores: buttons, cached buttons, time groups and
                // background.
                contorl.deleteallcachebutton();
                contorl.deletealllcdtime();
                contorl.deletelcdback();
                // The current backcolor is written back as it is.
                contorl.writelcdbackcolor(backcolor);
                // The border colour is reset to a record with transparent ARGB 0, 0, 0, 0, an
                // empty name and index -1.
                BEIJIANSEXUANZE.Colorandstruct tempobject2 = new BEIJIANSEXUANZE.Colorandstruct();
                tempobject2.color = Color.FromArgb(0, 0, 0, 0);
                tempobject2.name = "";
                tempobject2.index = -1;
                contorl.writelcdbordercolor(tempobject2);
                // The static working folder is deleted along with all component files.
                if (Directory.Exists(Form1.tempsavefloder)) Directory.Delete(Form1.tempsavefloder, true);
                FormClosing -= Form1_FormClosing;
                Application.Exit();
            }
            else
            {
                // Cancel on this last question stops the close, even if a save already ran above.
                e.Cancel = true;
            }


        }

        private void wIFIToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void 指令ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The menu must have been opened on a Panel. Owner is cast to ContextMenuStrip and
            // SourceControl to Panel, and either cast throws otherwise.
            ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
            Panel tempsourcecontrol = (Panel)((ContextMenuStrip)clickedItem.Owner).SourceControl;
            string sourcetemppanelname = tempsourcecontrol.Name;
            // The component's record is looked up by the panel's Name, which must match its record
            // name in contorl.
            Form1.struct_LCD_button tempbutton = contorl.readlcdbutton(sourcetemppanelname);

            // zhilingshezhi edits the com field, and its result is written back only on OK.
            zhilingshezhi zhiling = new zhilingshezhi(tempbutton.com);
            if (zhiling.ShowDialog() == DialogResult.OK)
            {
                tempbutton.com = zhiling.revalue();
                contorl.writelcdbutton(tempbutton);
            }
            // A synthetic left click at (0, 0), click count 1, is passed to selectpanel whatever
            // the dialog returned, so the panel is selected afterwards.
            MouseEventArgs tempmouseeventargs = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            selectpanel(tempsourcecontrol, tempmouseeventargs);
        }
    }//end Form1:Form
}//end CalriNia
