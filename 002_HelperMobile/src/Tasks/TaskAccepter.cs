using Helper.Mobile.User;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 接单后的接单者的信息
    /// </summary>
    public sealed class TaskAccepter
    {
        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid TaskId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 用户手机号
        /// </summary>
        public string UserPhone { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        public string UserNickName { get; set; }

        /// <summary>
        /// 用户头像
        /// </summary>
        public string UserImageUrl { get; set; }

        /// <summary>
        /// 接单人创建时间
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 接单金额
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// 接单人留言
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 接单人地址
        /// </summary>
        public string Address { get; set; }
    }
}
