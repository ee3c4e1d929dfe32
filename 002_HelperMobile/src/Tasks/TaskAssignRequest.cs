using Helper.Mobile.User;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务分配请求
    /// </summary>
    public sealed class TaskAssignRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public TaskAssignRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 分配给接单者的Id
        /// </summary>
        public Guid AccepterId { get; set; }
    }
}
