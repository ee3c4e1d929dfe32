using Helper.Mobile.User;
using System;

namespace Helper.Mobile
{
    /// <summary>
    /// 登录的请求实体
    /// </summary>
    public sealed class LoginRequest : Request
    {
        /// <summary>
        /// Sends Phone, CheckCode and CodeId along with Client. A reply can be read as Result,
        /// which is a UserToken plus IsNewUser.
        /// </summary>
        public LoginRequest(string url) : base(url) { }

        /// <summary>
        /// 手机号码
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string CheckCode { get; set; }

        /// <summary>
        /// 验证码ID
        /// </summary>
        public Guid CodeId { get; set; }

        /// <summary>
        /// 登录请求的实体
        /// </summary>
        public sealed class Result : UserToken
        {
            /// <summary>
            /// 是否是新用户
            /// </summary>
            public bool IsNewUser { get; set; }
        }
    }
}
