using Android.Text;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 创建接单任务的请求
    /// </summary>
    public sealed class TaskAcceptRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public TaskAcceptRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 接单金额
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// 接单者留言
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 响应结果
        /// </summary>
        public class Result
        {
            /// <summary>
            /// 帮助者获得的积分奖励
            /// </summary>
            public int Points { get; set; }

            /// <summary>
            /// 接单时间
            /// </summary>
            public DateTime DateCreated { get; set; }
        }
    }
}
