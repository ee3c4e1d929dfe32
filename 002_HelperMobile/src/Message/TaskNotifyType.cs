namespace Helper.Mobile.Message
{
    /// <summary>
    /// 任务消息类型，中文名与英文名是同一个值
    /// </summary>
    public enum TaskNotifyType
    {
        /// <summary>
        /// 有人呼叫（接单）
        /// </summary>
        Accepted = 0,
        /// <summary>
        /// 成交（自己接的任务被指派）
        /// </summary>
        OtherAcceptSelfTask = 1,
        /// <summary>
        /// 评论
        /// </summary>
        Comment = 2,
        呼叫 = Accepted,
        成交 = OtherAcceptSelfTask,
        评论 = Comment
    }
}
