using Helper.Mobile.Location;
using Helper.Mobile.User;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 加油者列表信息
    /// </summary>
    public sealed class HelperInfo
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        public string UserNickName { get; set; }

        /// <summary>
        /// 用户头像
        /// </summary>
        public string UserImageUrl { get; set; }

        /// <summary>
        /// 用户性别
        /// </summary>
        public Genders UserGender { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 用户地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 地址更新时间
        /// </summary>
        public System.DateTime? LastLocationTime { get; set; }
    }
}
