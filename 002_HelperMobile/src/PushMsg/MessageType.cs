namespace Helper.PushMsg
{
    /// <summary>
    /// 推送消息类型，名称写入通知的Intent，数值发送给服务端
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// 系统通知
        /// </summary>
        NOTIFY,
        /// <summary>
        /// 账号在其他设备登录
        /// </summary>
        SERVER_TOKEN_CHANGED,
        /// <summary>
        /// 任务评论
        /// </summary>
        TASK_COMMENT,
        /// <summary>
        /// 任务呼叫（接单）
        /// </summary>
        TASK_ACCEPT,
        /// <summary>
        /// 附近新任务
        /// </summary>
        TASK_NEW,
        /// <summary>
        /// 任务指派（成交）
        /// </summary>
        TASK_ASSIGN
    }
}
