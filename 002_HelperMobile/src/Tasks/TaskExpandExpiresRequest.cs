using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务延期请求
    /// </summary>
    public sealed class TaskExpandExpiresRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public TaskExpandExpiresRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 延期分钟
        /// </summary>
        public int Minutes { get; set; }
    }
}
