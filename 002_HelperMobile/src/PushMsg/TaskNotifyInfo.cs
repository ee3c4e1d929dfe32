using System;

namespace Helper.PushMsg
{
    /// <summary>
    /// 任务消息（呼叫、成交）
    /// </summary>
    public class TaskNotifyInfo
    {
        /// <summary>
        /// 消息Id
        /// </summary>
        public Guid Id { get; set; }

        public Guid TaskId { get; set; }

        /// <summary>
        /// 发单人Id
        /// </summary>
        public Guid TaskUserId { get; set; }

        /// <summary>
        /// 发送人Id
        /// </summary>
        public Guid SenderId { get; set; }

        public string Content { get; set; }
    }
}
