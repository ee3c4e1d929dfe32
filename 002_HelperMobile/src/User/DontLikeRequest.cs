using System;
using Helper.Mobile;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 屏蔽 Request
    /// </summary>
    public class DontLikeRequest : Request
    {
        public DontLikeRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// Tag 名称
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 黑名单用户 Id
        /// </summary>
        public Guid? BlackUserId { get; set; }
        
        /// <summary>
        /// 请求结果
        /// </summary>
        public class Result
        {
            /// <summary>
            /// 不喜标签Id
            /// </summary>
            public Guid? BadTagId { get; set; }

            /// <summary>
            /// 创建时间
            /// </summary>
            public DateTime DateCreated { get; set; }
        }
    }
}
