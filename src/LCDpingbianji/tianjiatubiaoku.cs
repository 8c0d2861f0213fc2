namespace LCDpingbianji
{
    /// <summary>
    /// Asks the name of a new icon library; the caller creates a folder of that name in the icon
    /// folder.
    /// </summary>
    public class tianjiatubiaoku : secaiming
    {
        public tianjiatubiaoku() : base(new[] { "New List", "新建图标库", "新建圖標庫" }, new[] { "Icon list name:", "图标库名称：", "圖標庫名稱：" })
        {
        }

        /// <summary>
        /// The name typed, without leading or trailing spaces. Read only after OK.
        /// </summary>
        public string rename()
        {
            return retrurn_name();
        }
    }
}
