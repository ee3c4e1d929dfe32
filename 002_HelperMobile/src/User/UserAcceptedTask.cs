/*
 * Extends TaskUserBase with an offered amount, a note and a time, written to the parcel after the
 * base fields in a fixed order. The private parcel constructor reads them back in the same order,
 * and Creator exposes it to Android as CREATOR.
 */
using Android.OS;
using System;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 执行任务响应列表
    /// </summary>
    public sealed class UserAcceptedTask : Tasks.TaskUserBase
    {
        public UserAcceptedTask()
        {
        }
        
        /// <summary>
        /// Private, so within the shown code only Creator builds instances from a Parcel.
        /// </summary>
        private UserAcceptedTask(Parcel parcel) : base(parcel)
        {
            AcceptAmount = parcel.ReadInt();
            AcceptContent = parcel.ReadString();
            // The time travels as a long from ToTimestamp and is turned back by
            // TimestampToDateTime, so these two must stay inverses.
            AcceptDateTime = parcel.ReadLong().TimestampToDateTime();
        }

        public override void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            base.WriteToParcel(dest, flags);
            // Order must match the constructor: amount, then note, then time.
            dest.WriteInt(AcceptAmount);
            dest.WriteString(AcceptContent);
            dest.WriteLong(AcceptDateTime.ToTimestamp());
        }

        [Java.Interop.ExportField("CREATOR")]
        public static ParcelCreator<UserAcceptedTask> Creator()
        {
            return ParcelCreator<UserAcceptedTask>.Create(p => new UserAcceptedTask(p));
        }

        /// <summary>
        /// 任务响应报价
        /// </summary>
        public int AcceptAmount { get; set; }

        /// <summary>
        /// 响应报价申述
        /// </summary>
        public string AcceptContent { get; set; }

        /// <summary>
        /// 响应报价时间
        /// </summary>
        public DateTime AcceptDateTime { get; set; }
    }
}
