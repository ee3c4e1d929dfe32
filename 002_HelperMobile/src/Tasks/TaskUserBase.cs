using Android.OS;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 以用户为基础的任务类
    /// </summary>
    public abstract class TaskUserBase : TaskBase
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        protected TaskUserBase()
        {
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="parcel"></param>
        protected TaskUserBase(Parcel parcel) : base(parcel)
        {
            // These fields are read after the TaskBase fields and before the Task fields. The
            // order must match WriteToParcel.
            UserId = parcel.ReadString().ToGuid();
            UserNickName = parcel.ReadString();
            UserImageUrl = parcel.ReadString();
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="flags"></param>
        public override void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            // The base fields must be written first to match the read order in the parcel
            // constructor.
            base.WriteToParcel(dest, flags);
            dest.WriteString(UserId.ToString());
            dest.WriteString(UserNickName);
            dest.WriteString(UserImageUrl);
        }

        /// <summary>
        /// 任务用户Id
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// 任务用户昵称
        /// </summary>
        public string UserNickName { get; set; }

        /// <summary>
        /// 任务用户头像
        /// </summary>
        public string UserImageUrl { get; set; }     
    }
}
