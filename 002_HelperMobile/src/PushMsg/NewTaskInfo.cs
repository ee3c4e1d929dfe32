using System;

namespace Helper.PushMsg
{
    /// <summary>
    /// 附近新任务广播
    /// </summary>
    public class NewTaskInfo
    {
        /// <summary>
        /// 发单人Id
        /// </summary>
        public Guid UserId { get; set; }

        public string Title { get; set; }
    }
}
