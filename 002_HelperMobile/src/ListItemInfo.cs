namespace Helper.Mobile
{
    /// <summary>
	/// 自定义的列表项信息
	/// </summary>
	public class ListItemInfo
    {
        /// <summary>
        /// 自定义的列表项标识
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// 自定义的列表项文本
        /// </summary>
        public virtual string Text { get; set; }
        /// <summary>
        /// 自定义的列表项扩展数据
        /// </summary>
        public virtual object Tag { get; set; }

        /// <summary>
        /// 用于显示在Spinner中的字符
        /// </summary>
        public override string ToString()
        { 
            // Spinner adapters show each item's ToString(), so the item displays its Text.
            return this.Text;
        }
    }
}
