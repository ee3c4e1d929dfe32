using System;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 新手客创建 Request
    /// </summary>
    public sealed class NewUserRequest : Request
    {
        public NewUserRequest(string url) : base(url)
        {
        }
        
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public Genders Gender { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 所在城市
        /// </summary>
        public string City { get; set; }
    }
}
