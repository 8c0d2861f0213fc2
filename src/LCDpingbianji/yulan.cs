/*
 * Implements a modal open dialog that browses folders and previews the images packed in .dat
 * files. On load it builds a Desktop root and a My Computer root in the tree, then LoadPath walks
 * down to the starting folder, filling each level as it goes. Tree selection is pinned to
 * selecttreenode, which only the load handler, LoadPath and mouse-down set; an accepted selection
 * sets currentPath and, while SHOWListViewShow is true, refills the list with the folder's
 * decodable .dat files. Selecting a list item shows its preview, and OK or a double-click stores
 * currentPath plus the item name in the static outpath and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LCDpingbianji
{
    public partial class yulan : Form
    {
        /// <summary>
        /// Win32 shell call that fills SHFILEINFO for a path; with SHGFI_SYSICONINDEX its return
        /// value is the handle of the system image list instead of a success code.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Shell32.dll")]
        public static  extern  IntPtr SHGetFileInfo(
                string pszPath,
                uint dwFileAttributes,
                ref SHFILEINFO psfi, int cbfileInfo, uint uFlags);

        /// <summary>
        /// Bit flags OR-ed together into the uFlags argument of SHGetFileInfo; the methods below
        /// use SHGFI_SYSICONINDEX with the size flags.
        /// </summary>
        public static uint SHGFI_ICON = 0x000000100;     // get icon
        public static uint SHGFI_DISPLAYNAME = 0x000000150;     // get display name, 
        public static uint SHGFI_TYPENAME = 0x000000400;     // get type name
        public static uint SHGFI_ATTRIBUTES = 0x000000800;     // get attributes
        public static uint SHGFI_ICONLOCATION = 0x000001000;     // get icon location
        public static uint SHGFI_EXETYPE = 0x000001500;     // return exe type
        public static uint SHGFI_SYSICONINDEX = 0x000004000;     // get system icon index
        public static uint SHGFI_LINKOVERLAY = 0x000008000;     // put a link overlay on icon
        public static uint SHGFI_SELECTED = 0x000010000;     // show icon in selected state
        public static uint SHGFI_LARGEICON = 0x0;     // get large icon
        public static uint SHGFI_SMALLICON = 0x000000001;     // get small icon
        public static uint SHGFI_OPENICON = 0x000000002;     // get open icon
        public static uint SHGFI_SHELLICONSIZE = 0x000000004;     // get shell size icon
        public static uint SHGFI_PIDL = 0x000000008;     // pszPath is a pidl
        public static uint SHGFI_USEFILEATTRIBUTES = 0x000000010;     // use passed dwFileAttribute
        public static uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        /// <summary>
        /// Out-structure filled by SHGetFileInfo; of its fields only iIcon, the system image list
        /// index, is read in this class.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public int dwAttributes;
            public string szDisplayName;
            public string szTypeName;
        };

        /// <summary>
        /// LVM_SETIMAGELIST is 0x1000 + 3 = 0x1003; LVSIL_NORMAL selects the large-icon list and
        /// LVSIL_SMALL the small-icon list of a list view.
        /// </summary>
        public static uint LVM_FIRST = 0x1000;
        public static uint LVM_SETIMAGELIST = LVM_FIRST + 3;
        public static uint LVSIL_NORMAL = 0;
        public static uint LVSIL_SMALL = 1;

        [System.Runtime.InteropServices.DllImport("User32.DLL")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Folder whose contents the list shows; after a tree selection it always ends with a
        /// backslash, so an item name can be appended directly.
        /// </summary>
        string currentPath = "";
        /// <summary>
        /// Starting folder for LoadPath; stays empty when the constructor argument is not an
        /// existing directory.
        /// </summary>
        string firstpath = "";
        /// <summary>
        /// The one node the tree is allowed to have selected; treeView_AfterSelect reverts any
        /// other selection back to it.
        /// </summary>
        TreeNode selecttreenode;
        /// <summary>
        /// Cleared by LoadPath while it selects intermediate nodes so each step does not reload the
        /// list; set back to true before every return.
        /// </summary>
        bool SHOWListViewShow = true;
        /// <summary>
        /// True when the list holds .dat previews, false when it holds a plain folder listing whose
        /// image indexes are system icon indexes.
        /// </summary>
        bool listShowsPreviews = false;
        /// <summary>
        /// Decoded preview bitmaps, appended in lockstep with imageList_Large so an item's
        /// ImageIndex is also its index here.
        /// </summary>
        List<Image> imagelist_yulan = new List<Image>();
        /// <summary>
        /// Static, so the chosen path survives the form and is returned by OutPath.
        /// </summary>
        public static string outpath = "";
        /// <summary>
        /// The path is accepted only if the directory exists; otherwise the dialog opens on the
        /// expanded My Computer node.
        /// </summary>
        public yulan(string initpath)
        {
            InitializeComponent();
            if (System.IO.Directory.Exists(initpath))
            {
                firstpath = initpath;
            }
        }

        /// <summary>
        /// Points both image lists of a list view at the shell's system image list, so the indexes
        /// returned by FileIconIndex can be used as item images.
        /// </summary>
        public void ListViewSysImages(ListView AListView)
        {
            SHFILEINFO FileInfo;
            IntPtr iSysImgList = default(IntPtr);
            FileInfo = new SHFILEINFO();
            // An empty path with SHGFI_SYSICONINDEX yields the handle of the whole large system
            // image list, which is then attached as the normal list.
            iSysImgList = SHGetFileInfo("", 0, ref FileInfo, System.Runtime.InteropServices.Marshal.SizeOf(FileInfo), SHGFI_SHELLICONSIZE | SHGFI_SYSICONINDEX | SHGFI_LARGEICON);
            SendMessage(AListView.Handle, LVM_SETIMAGELIST, (IntPtr)LVSIL_NORMAL, iSysImgList);
            // Same call with the small-icon flag, attached as the small list.
            iSysImgList = SHGetFileInfo("", 0, ref FileInfo, System.Runtime.InteropServices.Marshal.SizeOf(FileInfo), SHGFI_SHELLICONSIZE | SHGFI_SYSICONINDEX | SHGFI_SMALLICON);
            SendMessage(AListView.Handle, LVM_SETIMAGELIST, (IntPtr)LVSIL_SMALL, iSysImgList);
        }

        /// <summary>
        /// Returns the system image list index of a file's or folder's icon; the handle returned by
        /// the call itself is not needed here.
        /// </summary>
        public int FileIconIndex(string AFileName)
        {
            SHFILEINFO FileInfo;
            FileInfo = new SHFILEINFO();
            SHGetFileInfo(AFileName, 0, ref FileInfo,
                          System.Runtime.InteropServices.Marshal.SizeOf(FileInfo),
                          SHGFI_SYSICONINDEX);
            return FileInfo.iIcon;
        }

        /// <summary>
        /// Sets the UI language, builds both roots, then tries to open the tree at firstpath.
        /// </summary>
        private void yulan_Load(object sender, EventArgs e)
        {
            int lg = 0;
            // The returned code picks the language in changelanguage; unknown codes fall back to
            // English.
            lg = CalriNia.contorl.readlanguage();
            changelanguage(lg);
            //创建新的TreeNode为TreeView根节点 `Desktop`
            TreeNode DeskNode = new TreeNode();
            //treeView.Nodes是treeView根节点集合
            treeView.Nodes.Add(DeskNode);
            DeskNode.Text = "Desktop";
            // The Desktop root lists the real desktop folder's subdirectories, since
            // InitialTreeView treats an existing-directory Tag as a folder.
            DeskNode.Tag = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            DeskNode.ImageIndex = 5;
            DeskNode.SelectedImageIndex = 5;

            //创建新的TreeNode为TreeView根节点 `My Computer`
            TreeNode MyNode = new TreeNode();
            //treeView.Nodes是treeView根节点集合
            treeView.Nodes.Add(MyNode);
            MyNode.Text = "My Computer";
            // An empty Tag makes InitialTreeView list logical drives, and LoadPath recognises this
            // root by its Text.
            MyNode.Tag = "";
            MyNode.ImageIndex = 0;
            MyNode.SelectedImageIndex = 0;
            // My Computer must be filled before LoadPath, which searches its drive children by
            // name.
            InitialTreeView(MyNode);            //初始化树形控件，显示盘符	
            InitialTreeView(DeskNode);     
            // Only the My Computer branch is searched, so a starting folder under the desktop is
            // reached through its drive letter.
            TreeNode tn = LoadPath(MyNode, firstpath);
            // Null means the path was empty, missing or not matched; the drives are then shown by
            // expanding the root.
            if (tn == null)
            {
                if(MyNode.IsExpanded==false)MyNode.Expand();
            }
            else
            {
                selecttreenode = tn;
                treeView.SelectedNode = tn;
                tn.Expand();
            }
            

            // Shows the count and path left by whatever selection LoadPath made.
            toolStripStatusLabel_count.Text = listView1.Items.Count.ToString();
            toolStripStatusLabel3_path.Text = this.currentPath;
            toolStripStatusLabel3_path.ToolTipText = this.currentPath;
        }
        #region 显示磁盘和驱动盘
        /// <summary>
        /// Adds to a root node either the logical drives (Tag null, empty or not a directory) or
        /// the subdirectories of its Tag folder, and under each one its first level of non-hidden
        /// subdirectories so the node can be expanded.
        /// </summary>
        private void InitialTreeView(TreeNode rootNode)
        {
            //树形图根节点的Tag为空表示默认目录"我的电脑",显示盘符
            string[] sDrivers = null; //盘符名数组
            // The drive/folder decision is re-tested inside the loop with the same Tag, so it
            // stays the same for every child.
            if (rootNode.Tag == null || string.IsNullOrWhiteSpace( rootNode.Tag.ToString()) || !System.IO.Directory.Exists(rootNode.Tag.ToString()))
            {   // 显示盘符
                sDrivers = Directory.GetLogicalDrives(); //获得盘符
            }
            else  //显示目录
            {
                sDrivers = Directory.GetDirectories(rootNode.Tag.ToString(), "*", SearchOption.TopDirectoryOnly);
            }

            for (int i = 0; i < sDrivers.GetLength(0); i++)   //初始化树节点
            {
                TreeNode aNode;
                if (string.IsNullOrWhiteSpace(rootNode.Tag.ToString()) || !System.IO.Directory.Exists(rootNode.Tag.ToString()))
                {
                    // Drive roots come back as e.g. "C:\"; trimming gives the text "C:", which
                    // matches the first segment LoadPath splits from "C:\Data".
                    aNode = new TreeNode(sDrivers[i].ToString().TrimEnd('\\', '/'));
                }
                else
                {
                    // Keeps the last path segment, e.g. "C:\Users\me\Desktop\Work" becomes "Work".
                    aNode = new TreeNode(sDrivers[i].ToString().Substring(sDrivers[i].ToString().LastIndexOf("\\") + 1));
                }
                aNode.Tag = sDrivers[i];
                // Drive type only matters for drive children: CD-ROMs get image 2, other drives 1,
                // folders always 3.
                DriveInfo aDriveInfo = new DriveInfo(sDrivers[i]);   //获取类型
                if (rootNode.Tag == null || string.IsNullOrWhiteSpace(rootNode.Tag.ToString()) || !System.IO.Directory.Exists(rootNode.Tag.ToString()))
                {
                    if (aDriveInfo.DriveType == DriveType.CDRom)
                    {
                        aNode.ImageIndex = 2;  //设置该驱动盘的显示图像
                        aNode.SelectedImageIndex = 2;
                    }
                    else
                    {
                        aNode.ImageIndex = 1;  //设置文件夹未展开时的显示图像
                        aNode.SelectedImageIndex = 1;
                    }

                }
                else
                {
                    aNode.ImageIndex = 3;  //设置文件夹未展开时的显示图像
                    aNode.SelectedImageIndex = 3;
                }
                rootNode.Nodes.Add(aNode);  //添加树节点

                // 添加时,添加第一层目录
                string sPath = sDrivers[i];
                // Reading a drive or folder can throw, for instance on a drive that is not ready;
                // the node is then kept with no children.
                string[] sDirs = null;
                //获取磁盘下的子目录
                try
                {
                    sDirs = System.IO.Directory.GetDirectories(sPath, "*.*", SearchOption.TopDirectoryOnly);
                }
                catch (Exception)
                {
                    sDirs = null;
                }
                if (sDirs != null)
                {
                    //向该磁盘节点下添加子节点
                    for (int j = 0; j < sDirs.Length; j++)
                    {
                        // Hidden subfolders are left out of the tree here, and also out of the
                        // folder listing of ListViewShow(string).
                        if ((File.GetAttributes(sDirs[j]) & FileAttributes.Hidden) == FileAttributes.Hidden) continue;
                        // Splits on either slash so a Tag with forward slashes still yields the
                        // last segment.
                        TreeNode bNode = new TreeNode(sDirs[j].ToString().Substring(sDirs[j].ToString().LastIndexOfAny(new[] { '\\', '/' }) + 1));
                        bNode.Tag = sDirs[j];  //保存完整目录
                        bNode.ImageIndex = 3;  //设置文件夹未展开时的显示图像
                        bNode.SelectedImageIndex = 3;
                        rootNode.Nodes[i].Nodes.Add(bNode);  // 添加节点
                    }
                }
            }
        }

        /// <summary>
        /// Recursively selects and fills tree nodes along loadpath starting at tnode, returning the
        /// node whose Tag equals loadpath, or null if any segment has no matching child.
        /// </summary>
        private TreeNode LoadPath(TreeNode tnode, string loadpath)
        {
            // Lowered for the whole walk so the intermediate selections below do not refill the
            // list.
            SHOWListViewShow = false;
            if (tnode == null || !System.IO.Directory.Exists(loadpath)) 
            {
                SHOWListViewShow = true;
                return null;
            }
            string[] path;
            // A node with a folder Tag can only continue the walk if loadpath starts with that
            // Tag.
            if (tnode.Tag != null && !string.IsNullOrWhiteSpace(tnode.Tag.ToString()))
            {
                // The prefix test compares against the Tag with forward slashes turned into
                // backslashes.
                if (loadpath.Length >= tnode.Tag.ToString().Length && loadpath.Substring(0, tnode.Tag.ToString().Length) == tnode.Tag.ToString().Replace('/', '\\'))
                {
                    // Equal length means this node is the target; the flag is raised before
                    // selecting so this final selection does fill the list.
                    if (loadpath.Length == tnode.Tag.ToString().Length)
                    {
                        SHOWListViewShow = true;
                        selecttreenode = tnode;
                        treeView.SelectedNode = tnode;
                        return tnode;
                    }
                    selecttreenode = tnode;
                    treeView.SelectedNode = tnode;
                    // Cuts the Tag prefix and the next backslash, then splits the rest. For Tag
                    // "C:\Data" and loadpath "C:\Data\Proj": Substring(6) is "a\Proj", after the
                    // first backslash "Proj", so path[0] is "Proj".
                    path = loadpath.Substring(tnode.Tag.ToString().Length - 1).Substring(loadpath.Substring(tnode.Tag.ToString().Length - 1).IndexOf("\\") + 1).Split(new char[] { '\\' });
                }
                else
                {
                    SHOWListViewShow = true;
                    return null;
                }
            }
            else if (tnode.Text == "My Computer")
            {
                // The My Computer root has an empty Tag, so the whole path is split and path[0] is
                // the drive, e.g. "C:" from "C:\Data\Proj".
                selecttreenode = tnode;
                treeView.SelectedNode = tnode;
                path = loadpath.Split(new char[] { '\\' });
            }
            else
            {
                SHOWListViewShow = true;
                return null;
            }
            // Stays null when no child text equals path[0], which ends the walk without a match.
            TreeNode temptreen = null;
           
                // Only the first child whose text matches is followed.
                for (int i = 0; i < tnode.Nodes.Count; i++)
                {
                    if (tnode.Nodes[i].Text == path[0])
                    {
                        // Filling the matched child's children first lets the recursive call find
                        // the next segment among them.
                        TreeViewShow(tnode.Nodes[i]);
                        temptreen = LoadPath(tnode.Nodes[i], loadpath);
                        break;
                    }
                }

            // Raised on the way out of every level, so it is true again once the outermost call
            // returns.
            SHOWListViewShow = true;
            return temptreen;
        }

        /// <summary>
        /// Rebuilds the children of each child of NodeDir from disk, one level below what is
        /// already shown, and picks an image for each new node from whether it has subfolders.
        /// </summary>
        private void TreeViewShow(TreeNode NodeDir)
        {
            try
            {
                String[] dir = null;   //子目录数组
                for (int i = 0; i < NodeDir.Nodes.Count; i++)
                {
                    try
                    {
                        // The Tag is cast to string, so every child is expected to carry its full
                        // path; a child that cannot be read keeps its old children.
                        dir = Directory.GetDirectories((string)(NodeDir.Nodes[i].Tag));
                    }
                    catch
                    {
                        dir = null;
                    }
                    if (dir != null)
                    {
                        // Clearing first keeps repeated expansions from adding duplicate nodes.
                        NodeDir.Nodes[i].Nodes.Clear();
                        //显示当前目录所有一级子目录
                        for (int j = 0; j < dir.Length; j++)
                        {
                            TreeNode newNode1 = new TreeNode(dir[j].ToString().Substring(dir[j].ToString().LastIndexOfAny(new[] { '\\', '/' }) + 1));
                            newNode1.Tag = dir[j];  //保存完整目录
                            try
                            {
                                // 判断是否含有下级目录
                                //判断新添加节点（当前目录）下有没有子文件夹(文件夹的节点图标结构:有子文件夹时为+号,无子文件夹时为文件夹)
                                if ((Directory.GetDirectories((string)(newNode1.Tag))).Count() > 0)
                                {
                                    // Image 3 for a folder with subfolders, 8 for one without, 10
                                    // when its subfolders cannot be read.
                                    newNode1.ImageIndex = 3;  //设置文件夹未展开时的显示图像
                                    newNode1.SelectedImageIndex = 3;
                                }
                                else
                                {
                                    //无子文件夹时为文件夹
                                    newNode1.ImageIndex = 8;  //设置文件夹未展开时的显示图像
                                    newNode1.SelectedImageIndex = 8;
                                }
                            }
                            catch
                            {
                                //设置无权限文件夹的图片
                                newNode1.ImageIndex = 10;
                                newNode1.SelectedImageIndex = 10;
                            }
                            NodeDir.Nodes[i].Nodes.Add(newNode1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-folder tries are reported in a dialog instead of being
                // thrown.
                selfmessagebox kuang = new selfmessagebox(e.Message + CalriNia.Form1.errorstr + "218)");
                kuang.ShowDialog();
                kuang.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Accepts a selection only when it is selecttreenode; any other selection is put back with
        /// the handler detached so the reset does not re-enter it.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(treeView.SelectedNode!=selecttreenode)
            {
                treeView.AfterSelect -= treeView_AfterSelect;
                treeView.SelectedNode = selecttreenode;
                treeView.AfterSelect += treeView_AfterSelect;

            }
            else
            {
                // Tag is the node's full path; "C:\" already ends in a backslash, "C:\Data"
                // becomes "C:\Data\".
                this.currentPath = (string)e.Node.Tag;
                if(this.currentPath!=null)
                {
                    if (!this.currentPath.EndsWith("\\"))
                    {
                        this.currentPath = this.currentPath + "\\";
                    }
                }
                toolStripStatusLabel3_path.Text = this.currentPath;
                toolStripStatusLabel3_path.ToolTipText = this.currentPath;
                //顺带显示目录下的文件
                if (SHOWListViewShow) ListViewShow(e.Node);
            }

        }

        /// <summary>
        /// Fills the next level below the expanded node and swaps its collapsed image for the
        /// paired expanded one: 3 to 4, 0 to 6, 1 to 7, 2 to 9.
        /// </summary>
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            //第一次扩展时添加新的子目录
            if(e.Node.Parent != null)
            {
            // Roots are skipped because InitialTreeView already loaded two levels under them.
            TreeViewShow(e.Node);
            }
            if(e.Node.ImageIndex==3)
            {
                e.Node.ImageIndex = 4;
                e.Node.SelectedImageIndex = 4;
            }
            else if (e.Node.ImageIndex == 0)
            {
                e.Node.ImageIndex = 6;
                e.Node.SelectedImageIndex = 6;
            }
            else if (e.Node.ImageIndex == 1)
            {
                e.Node.ImageIndex = 7;
                e.Node.SelectedImageIndex = 7;
            }
            else if (e.Node.ImageIndex == 2)
            {
                e.Node.ImageIndex = 9;
                e.Node.SelectedImageIndex = 9;
            }

        }

        /// <summary>
        /// Inverse of the swaps in treeView_AfterExpand, so an expand followed by a collapse
        /// restores the original image.
        /// </summary>
        private void treeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {

            if (e.Node.ImageIndex == 4)
            {
                e.Node.ImageIndex = 3;
                e.Node.SelectedImageIndex = 3;
            }
            else if (e.Node.ImageIndex == 6)
            {
                e.Node.ImageIndex = 0;
                e.Node.SelectedImageIndex = 0;
            }
            else if (e.Node.ImageIndex == 7)
            {
                e.Node.ImageIndex = 1;
                e.Node.SelectedImageIndex = 1;
            }
            else if (e.Node.ImageIndex == 9)
            {
                e.Node.ImageIndex = 2;
                e.Node.SelectedImageIndex = 2;
            }
        }

        //在ListView中显示目录下的dat文件及其预览图
        private void ListViewShow(TreeNode NodeDir)
        {
            // Lists the folder's .dat files that decode into a preview image, with name, modified
            // time and size rounded up to whole KB.
            listShowsPreviews = true;
            int count = 0;//统计文件总数
           

            //创建列名
            listView1.Clear();//重建时先清空
            listView1.Columns.Add("名称", 150, HorizontalAlignment.Center);
            listView1.Columns.Add("修改日期", 150, HorizontalAlignment.Center);
            listView1.Columns.Add("大小", 100, HorizontalAlignment.Center);
            try
            {
                // Parentless nodes other than Desktop, such as My Computer, get only the column
                // headers; this return also skips the count update at the end.
                if (NodeDir.Parent == null && NodeDir.Text != "Desktop") return;//My Computer/drivers
                //读取图片
                string[] dir = Directory.GetFiles((string)NodeDir.Tag,"*.dat",SearchOption.TopDirectoryOnly);//获取文件夹里的dat文件名
                for (int i = 0; i < dir.Length; i++)
                {
                    string xulie = dir[i];
                    // Null marks a file whose header is not accepted by the unpacker; it is
                    // skipped without being counted.
                    MemoryStream stream = Packer.Unpackyulan(xulie);
                    if (stream == null) continue;//头数据不对
                    Bitmap image;
                    // The bitmap is copied so it no longer depends on the stream, which is
                    // disposed right after.
                    using (Bitmap decoded = new Bitmap(stream))
                    {
                        image = new Bitmap(decoded);
                    }
                    stream.Dispose();
                    FileInfo fileInfo = new FileInfo(xulie);
                    ListViewItem item = new ListViewItem(xulie.Substring(xulie.LastIndexOfAny(new[] { '\\', '/' }) + 1));
                    item.SubItems.Add(fileInfo.LastWriteTime.ToString());
                    // Rounds up: 1024 bytes shows 1 KB, 1025 bytes shows 2 KB, an empty file 0 KB.
                    long temp = fileInfo.Length / 1024;
                    if (fileInfo.Length % 1024 != 0) temp += 1;
                    item.SubItems.Add(temp + " KB");
                    // Each image is added to both lists and to imagelist_yulan together, which
                    // keeps the three indexes equal; none of them is cleared by listView1.Clear.
                    item.ImageIndex = imageList_Large.Images.Add(image, Color.FromArgb(0, 0, 0, 0));
                    //小图标
                    imageList_Small.Images.Add(image, Color.FromArgb(0, 0, 0, 0));
                    imagelist_yulan.Add(image);
                    item.Tag = xulie;
                    listView1.Items.Add(item);
                    count++;
                }
            }
            catch
            {

            }
            // If an exception stopped the loop, the count covers only the items added before it.
            toolStripStatusLabel_count.Text = count.ToString();
        }


        //在ListView中显示目录(文件夹&&文件)
        public void ListViewShow( string DirFileName)
        {
            // Lists non-hidden subfolders then non-hidden files of a folder path, using shell icon
            // indexes as item images, which is why preview lookup is turned off.
            listShowsPreviews = false;
            int count = 0;//统计文件总数
           
            //创建列名
            listView1.Clear();//重建时先清空
            listView1.Columns.Add("名称", 150, HorizontalAlignment.Center);
            listView1.Columns.Add("修改日期", 150, HorizontalAlignment.Center);
            listView1.Columns.Add("大小", 100, HorizontalAlignment.Center);
            try
            {
                //读取文件夹
                string[] dir = Directory.GetDirectories(DirFileName);//获取文件夹里子文件夹
                for (int i = 0; i < dir.Length; i++)
                {
                    string xulie = dir[i];
                    if ((File.GetAttributes(xulie) & FileAttributes.Hidden) == FileAttributes.Hidden) continue;
                    FileInfo fileInfo = new FileInfo(xulie);
                    ListViewItem item = new ListViewItem(xulie.Substring(xulie.LastIndexOf("\\") + 1));
                    item.SubItems.Add(fileInfo.LastWriteTime.ToString());
                    // The index comes from the system image list, not from imageList_Small or
                    // imageList_Large.
                    item.ImageIndex = FileIconIndex(xulie);
                    item.Tag = xulie;
                    listView1.Items.Add(item);
                    count++;
                }
                //读取文件
                dir = Directory.GetFiles(DirFileName);//获取文件夹里文件名
                for (int i = 0; i < dir.Length; i++)
                {
           
                    string xulie = dir[i];
                    if ((File.GetAttributes(xulie) & FileAttributes.Hidden) == FileAttributes.Hidden) continue;
                    FileInfo fileInfo = new FileInfo(xulie);
                    ListViewItem item = new ListViewItem(xulie.Substring(xulie.LastIndexOf("\\") + 1));
                    item.SubItems.Add(fileInfo.LastWriteTime.ToString());
                    long temp = fileInfo.Length / 1024;
                    // Rounds down but never shows below 1 KB: 1023 bytes shows 1 KB, 2047 bytes
                    // also 1 KB.
                    if (temp == 0) temp = 1;
                    item.SubItems.Add(temp + " KB");
                    item.ImageIndex = FileIconIndex(xulie);
                    item.Tag = xulie;
                    listView1.Items.Add(item);
                    count++;
                }
            }
            catch
            {

            }
            toolStripStatusLabel_count.Text = count.ToString();
        }
        /// <summary>
        /// 双击进入下一级目录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // currentPath ends in a backslash, so "C:\Data\" plus item "Proj" gives
            // "C:\Data\Proj"; items that are files fail the Exists test and do nothing.
            string directPath = this.currentPath + listView1.FocusedItem.Text;//获取要打开的目录
            if (System.IO.Directory.Exists(directPath))
            {
                this.currentPath = directPath + "\\";//更改当前路径
                directPath = directPath + "\\";
                ListViewShow(directPath);//打开目录
                toolStripStatusLabel3_path.Text = this.currentPath;
                toolStripStatusLabel3_path.ToolTipText = this.currentPath;
            }
        }

        /// <summary>
        /// Moves currentPath one folder up. "C:\Data\Proj\" loses two characters to "C:\Data\Pro"
        /// and is cut after its last backslash to "C:\Data\"; "C:\" becomes "C" with no backslash,
        /// so the My Computer branch runs.
        /// </summary>
        private void parentDir_Click(object sender, EventArgs e)
        {
            if (this.currentPath != "" && this.currentPath != null)
            {
                this.currentPath = this.currentPath.Substring(0, Math.Max(0, this.currentPath.Length - 2));//去除当前目录后，再去除父目录

                if (this.currentPath.LastIndexOf('\\') > 0)//不为磁盘根目录
                {
                    this.currentPath = this.currentPath.Substring(0, this.currentPath.LastIndexOf('\\') + 1);//定位到父目录
                    toolStripStatusLabel3_path.Text = this.currentPath;
                    toolStripStatusLabel3_path.ToolTipText = this.currentPath;
                    ListViewShow(this.currentPath);//打开父目录
                }
                else//打开"我的电脑"
                {
                    // An empty path stands for My Computer; the parentless "My" node makes
                    // ListViewShow(TreeNode) show an empty list.
                    listView1.Items.Clear();
                    this.currentPath = "";
                    toolStripStatusLabel3_path.Text = this.currentPath;
                    toolStripStatusLabel3_path.ToolTipText = this.currentPath;
                    TreeNode tn_path = new TreeNode("My");
                    ListViewShow(tn_path);
                }
            }
        }

        /// <summary>
        /// Right-click menu appears only when a folder path is current, not at the My Computer
        /// level.
        /// </summary>
        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && this.currentPath != "" && this.currentPath != null)//listView1Menu菜单仅在非"我的电脑"中显示
            {
                Point tempPoint = new Point(e.X, e.Y);
                listView1Menu.Show(listView1, tempPoint);
            }
        }

        /// <summary>
        /// Selects the node under the mouse and toggles its expansion, since the tree shows no
        /// plus/minus buttons.
        /// </summary>
        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode clickednode = this.treeView.GetNodeAt(e.X, e.Y);
            if (clickednode == null) return;
            // Setting selecttreenode before SelectedNode lets treeView_AfterSelect accept this
            // selection.
            selecttreenode = clickednode;
            if (sender as TreeView != null)
            {
                if (this.treeView.SelectedNode != selecttreenode)
                {
                    this.treeView.SelectedNode = selecttreenode;
                }
                if (((TreeView)sender).SelectedNode.IsExpanded)
                {
                    ((TreeView)sender).SelectedNode.Collapse();
                }
                else
                {
                    ((TreeView)sender).SelectedNode.Expand();
                }
            }
        }

        /// <summary>
        /// Returns the static path set by OK or double-click, or an empty string if neither ran in
        /// this process.
        /// </summary>
        public string OutPath()
        {
            return outpath;
        }
        /// <summary>
        /// 在listView上选中文件时，将其预览图显示在panel_yulan上
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the preview of a single selected item and its full path in the status bar.
            if (listView1.SelectedItems.Count == 1)
            {
                // In a folder listing the ImageIndex is a shell icon index, so no preview is
                // looked up; the bound check also covers indexes past the stored previews.
                if(!listShowsPreviews || listView1.SelectedItems[0].ImageIndex>=imagelist_yulan.Count)
                {
                    return;
                }
                panel_yulan.BackgroundImage = imagelist_yulan[listView1.SelectedItems[0].ImageIndex];
                toolStripStatusLabel3_path.Text = this.currentPath + listView1.SelectedItems[0].Text;
                toolStripStatusLabel3_path.ToolTipText = this.currentPath + listView1.SelectedItems[0].Text;
            }

        }

        /// <summary>
        /// Keeps count and path widths summing to 1028; a count label 28 wide leaves 1000 for the
        /// path.
        /// </summary>
        private void toolStripStatusLabel_count_TextChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel3_path.Size = new Size(1028 - toolStripStatusLabel_count.Size.Width, toolStripStatusLabel3_path.Size.Height) ;
        }

        private void toolStripMenuItem_detail_Click(object sender, EventArgs e)
        {
            listView1.View = View.Details;
        }

        private void toolStripMenuItem_largeicon_Click(object sender, EventArgs e)
        {
            listView1.View = View.LargeIcon;
        }

        /// <summary>
        /// Re-reads the .dat previews of the selected tree node; new bitmaps are appended to the
        /// image lists.
        /// </summary>
        private void toolStripMenuItem_refress_Click(object sender, EventArgs e)
        {
               
                ListViewShow(treeView.SelectedNode);
         
        }

        /// <summary>
        /// A double-click on an item accepts it like OK; clicks on empty space are ignored.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo info = this.listView1.HitTest(e.X, e.Y);
            if (info.Item != null)
            {
                ListViewItem tempitem = info.Item;
                // The item text is appended to the current folder, e.g. "C:\Data\" and "a.dat"
                // give "C:\Data\a.dat".
                outpath = this.currentPath + tempitem.Text;
                // Setting DialogResult on a modal form closes it with that result.
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Maps a language code to a text set: 1 simplified Chinese, 2 traditional Chinese, 0 and
        /// any other value English.
        /// </summary>
        private void changelanguage(int lg)
        {
            switch (lg)
            {
                case 1:
                    language_simple();
                    break;
                case 2:
                    language_Traditional();
                    break;
                case 0:
                    language_english();
                    break;
                default:
                    language_english();
                    break;
            }
        }
        private void language_english()
        {
            this.Text = "Open Project";
            button_Cancel.Text = "Cancel";
            button_OK.Text = "OK";
            toolStripMenuItem_showstype.Text = "Presentation mode";
            toolStripMenuItem_refress.Text = "Refresh";
            toolStripMenuItem_detail.Text = "Detail";
            toolStripMenuItem_largeicon.Text = "Large icon";
        }
        private void language_simple()
        {

            this.Text = "打开项目";
            button_Cancel.Text = "取消";
            button_OK.Text = "确定";
            toolStripMenuItem_showstype.Text = "显示模式";
            toolStripMenuItem_refress.Text = "刷新";
            toolStripMenuItem_detail.Text = "细节";
            toolStripMenuItem_largeicon.Text = "大图标";
        }
        private void language_Traditional()
        {
            this.Text = "打開項目";
            button_Cancel.Text = "取消";
            button_OK.Text = "確定";
            toolStripMenuItem_showstype.Text = "显示模式";
            toolStripMenuItem_refress.Text = "刷新";
            toolStripMenuItem_detail.Text = "細節";
            toolStripMenuItem_largeicon.Text = "大圖標";
        }

        /// <summary>
        /// Without a selected item OK does nothing and the dialog stays open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if(listView1.SelectedItems.Count>0)
            {
                // Uses the first selected item; the list allows more than one selection.
                outpath = this.currentPath + listView1.SelectedItems[0].Text;
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Leaves outpath as it was and closes with Cancel.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
