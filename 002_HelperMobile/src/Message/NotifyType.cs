namespace Helper.Mobile.Message
{
    /// <summary>
    /// 系统消息类型
    /// </summary>
    public enum NotifyType
    {
        /// <summary>
        /// 网页链接
        /// </summary>
        Web,
        /// <summary>
        /// 任务评论
        /// </summary>
        TaskComment
    }
}
