/*
 * Base for task objects. It holds the shared task fields, writes them to and reads them from an
 * Android Parcel, and derives display texts for expiry, view count, accepter and creation date.
 * Subclasses call base.WriteToParcel first and chain the Parcel constructor, so these fields
 * always lead the parcel. Expires is a number of minutes counted from DateCreated. A value of zero
 * or less means no time limit, which both IsExpired and GetRemainTime honour.
 */
using Android.OS;
using Helper.Mobile.Location;
using Helper.Mobile.User;
using Newtonsoft.Json;
using System;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务基础类
    /// </summary>
    public abstract class TaskBase : ParcelObject
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        protected TaskBase()
        {
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="parcel"></param>
        protected TaskBase(Parcel parcel) : base(parcel)
        {
            // The read order must match WriteToParcel exactly. Id travels as a string, and
            // DateCreated as the long produced by ToTimestamp.
            Id = parcel.ReadString().ToGuid();
            DateCreated = parcel.ReadLong().TimestampToDateTime();
            Title = parcel.ReadString();
            Content = parcel.ReadString();
            Expires = parcel.ReadInt();
            string accepterid = parcel.ReadString();
            // A null or blank string means no accepter. This matches WriteToParcel, which writes
            // null when AccepterId has no value.
            AccepterId = accepterid.IsNullOrBlank() ? (Guid?)null : accepterid.ToGuid();
            AccepterNickName = parcel.ReadString();
            ViewCount = parcel.ReadInt();
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="flags"></param>
        public override void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteString(Id.ToString());
            dest.WriteLong(DateCreated.ToTimestamp());
            dest.WriteString(Title);
            dest.WriteString(Content);
            dest.WriteInt(Expires);
            // The null-conditional writes a null string for an unassigned task, which the Parcel
            // constructor turns back into a null AccepterId.
            dest.WriteString(AccepterId?.ToString());
            dest.WriteString(AccepterNickName);
            dest.WriteInt(ViewCount);
        }

        /// <summary>
        /// 当前任务是否已分配
        /// </summary>
        [JsonIgnore]
        public bool IsAssigned => AccepterId.HasValue;

        /// <summary>
        /// 当前任务是否过期
        /// </summary>
        [JsonIgnore]
        public bool IsExpired => Expires > 0 && DateTime.Now >= DateCreated.AddMinutes(Expires);

        /// <summary>
        /// 当前时间到过期时间的剩余时间
        /// </summary>
        [JsonIgnore]
        public string RemainTimeText => GetRemainTime();

        /// <summary>
        /// 剩余时间描述
        /// </summary>
        /// <returns></returns>
        private string GetRemainTime()
        {
            // Expires below 1 means no time limit, so no text is shown.
            if (Expires < 1)
            {
                return string.Empty;
            }

            // Remaining time is the deadline (DateCreated plus Expires minutes) minus the current
            // local time.
            var timeDiff = DateCreated.AddMinutes(Expires) - DateTime.Now;
            if (timeDiff.TotalSeconds < 0)
            {
                return "已过期";
            }

            // The minute and hour buckets truncate. For example, 59.9 minutes gives "剩余59分钟" and
            // 23.9 hours gives "剩余23小时".
            if (timeDiff.TotalMinutes < 1)
            {
                return "1分钟内过期";
            }

            if (timeDiff.TotalMinutes < 60)
            {
                return $"剩余{(int)timeDiff.TotalMinutes}分钟";
            }

            if (timeDiff.TotalHours < 24)
            {
                return $"剩余{(int)timeDiff.TotalHours}小时";
            }

            // Days round to the nearest whole day once 24 hours or more remain. For example, 1.4
            // days gives "剩余1天" and 1.6 days gives "剩余2天".
            return $"剩余{(int)(timeDiff.TotalDays + 0.5)}天";
        }

        /// <summary>
        /// 浏览次数描述
        /// </summary>
        /// <returns></returns>
        public string ViewCountText => $"{ViewCount}人看过";

        /// <summary>
        /// 接单者昵称描述
        /// </summary>
        /// <returns></returns>
        public string AccepterViewText => $"接单人：{AccepterNickName}";

        /// <summary>
        /// 任务创建日期显示信息
        /// </summary>
        /// <returns></returns>
        public string DateCreatedText
        {
            get
            {
                // The comparison is by local calendar date, so a task created at 23:59 the
                // previous day shows "昨天".
                DateTime today = DateTime.Now.Date;
                if (DateCreated.Date == today)
                {
                    return "今天";
                }

                if (DateCreated.Date == today.AddDays(-1))
                {
                    return "昨天";
                }

                // The two-digit year appears only when the year differs and the date is neither
                // today nor yesterday. A task created on the last day of the previous year, viewed
                // on the first day of the new year, still shows "昨天".
                if (today.Year != DateCreated.Year)
                {
                    return DateCreated.ToString("yy年MM月dd日");
                }

                return DateCreated.ToString("MM月dd日");
            }
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public int Expires { get; set; }

        /// <summary>
        /// 任务创建时间
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 接单者用户Id
        /// </summary>
        public Guid? AccepterId { get; set; }

        /// <summary>
        /// 接单者昵称
        /// </summary>
        public string AccepterNickName { get; set; }

        /// <summary>
        /// 浏览次数
        /// </summary>
        public int ViewCount { get; set; }
    }
}
