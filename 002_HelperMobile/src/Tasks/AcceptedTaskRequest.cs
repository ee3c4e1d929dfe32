using Helper.Mobile.User;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 获取已接任务列表的请求
    /// </summary>
    public sealed class AcceptedTaskRequest : RequestPaging
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public AcceptedTaskRequest(string url)
            : base(url)
        {
        }

        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 是否返回成功任务
        /// </summary>
        public bool IsSuccessOnly { get; set; }  
    }
}
