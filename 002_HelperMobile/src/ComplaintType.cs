namespace Helper.Mobile
{
    /// <summary>
    /// 投诉类型
    /// </summary>
    public enum ComplaintType
    {
        /// <summary>
        /// 任务
        /// </summary>
        Task
    }
}
