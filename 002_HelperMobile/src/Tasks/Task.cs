/*
 * Holds a published task for lists and maps: its publisher, target gender and age range, location,
 * images, comments and accepters. It crosses Android components as a Parcel. The private
 * constructor reads fields in exactly the order WriteToParcel writes them, after TaskBase and
 * TaskUserBase have handled their own fields, and the three lists travel as JSON strings. The
 * explicit ILocation members let the same object feed map markers. GetLocationDistance builds a
 * city-plus-distance caption relative to a reference location.
 */
using Helper.Mobile.Location;
using Helper.Mobile.Serialization;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 发布的任务
    /// </summary>
    public sealed class Task : TaskUserBase, ILocation
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public Task()
        {
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="parcel"></param>
        private Task(Android.OS.Parcel parcel) : base(parcel)
        {
            // These reads must mirror WriteToParcel field by field. Adding, removing or reordering
            // a field on one side only shifts every later read.
            UserPhone = parcel.ReadString();
            // Gender travels as its underlying int value.
            Gender = (Genders)parcel.ReadInt();
            AgeMin = parcel.ReadInt();
            AgeMax = parcel.ReadInt();
            City = parcel.ReadString();
            Address = parcel.ReadString();
            AddressTitle = parcel.ReadString();
            Latitude = parcel.ReadDouble();
            Longitude = parcel.ReadDouble();
            // Each list is stored as one JSON string. How a null list round-trips depends on
            // ToJson and FromJson.
            Images = parcel.ReadString().FromJson<List<ImageInfo>>();
            Comments = parcel.ReadString().FromJson<List<TaskComment>>();
            Accepters = parcel.ReadString().FromJson<List<TaskAccepter>>();
            // Booleans are written as 1 or 0, and any other int reads back as false.
            IsSelfAccepted = parcel.ReadInt() == 1;
            CommentNum = parcel.ReadInt();
            AccepterNum = parcel.ReadInt();
            BadCount = parcel.ReadInt();
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="dest"></param>
        /// <param name="flags"></param>
        public override void WriteToParcel(Android.OS.Parcel dest, Android.OS.ParcelableWriteFlags flags)
        {
            // The base classes write first, matching the constructor chain, which reads the base
            // fields before these.
            base.WriteToParcel(dest, flags);
            dest.WriteString(UserPhone);
            dest.WriteInt((int)Gender);
            dest.WriteInt(AgeMin);
            dest.WriteInt(AgeMax);
            dest.WriteString(City);
            dest.WriteString(Address);
            dest.WriteString(AddressTitle);
            dest.WriteDouble(Latitude);
            dest.WriteDouble(Longitude);
            dest.WriteString(Images.ToJson());
            dest.WriteString(Comments.ToJson());
            dest.WriteString(Accepters.ToJson());
            dest.WriteInt(IsSelfAccepted ? 1 : 0);
            dest.WriteInt(CommentNum);
            dest.WriteInt(AccepterNum);
            dest.WriteInt(BadCount);
        }

        /// <summary>
        /// 应答消息解析
        /// </summary>
        [Java.Interop.ExportField("CREATOR")]
        public static ParcelCreator<Task> Creator() => ParcelCreator<Task>.Create(p => new Task(p));

        #region ILocation Implementation

        /// <summary>
        /// ILocation is implemented explicitly. The marker title is the publisher's nickname, the
        /// image is the publisher's avatar and the tag is the task title, while the public Title
        /// and Content keep their own meaning for other callers.
        /// </summary>
        string ILocation.Title => UserNickName;

        string ILocation.Content => Content;

        string ILocation.ImageUrl => UserImageUrl;

        string ILocation.Tag => Title;

        double ILocation.Latitude => Latitude;

        double ILocation.Longitude => Longitude;

        #endregion ILocation Implementation

        /// <summary>
        /// For example, BadCount 3 gives "3人不感兴趣".
        /// </summary>
        public string BadCountText => $"{BadCount}人不感兴趣";

        /// <summary>
        /// 发单人手机号
        /// </summary>
        public string UserPhone { get; set; }

        /// <summary>
        /// 加油者性别
        /// </summary>
        public Genders Gender { get; set; }

        /// <summary>
        /// 加油者年龄段最小值
        /// </summary>
        public int AgeMin { get; set; }

        /// <summary>
        /// 加油者年龄段最大值
        /// </summary>
        public int AgeMax { get; set; }

        /// <summary>
        /// 发单位置城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 发单位置标题
        /// </summary>
        public string AddressTitle { get; set; }

        /// <summary>
        /// 发单位置地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 发单人纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 发单人经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 图片组
        /// </summary>
        public IList<ImageInfo> Images { get; set; }

        /// <summary>
        /// 该任务下的评论组
        /// </summary>
        public IList<TaskComment> Comments { get; set; }

        /// <summary>
        /// 该任务下接单者组
        /// </summary>
        public IList<TaskAccepter> Accepters { get; set; }

        /// <summary>
        /// 当前任务的接单者是否为自己
        /// </summary>
        public bool IsSelfAccepted { get; set; }

        /// <summary>
        /// 该任务下的评论数
        /// </summary>
        public int CommentNum { get; set; }

        /// <summary>
        /// 接受者数量
        /// </summary>
        public int AccepterNum { get; set; }

        public int BadCount { get; set; }

        /// <summary>
        /// 获取含有区域及距离的位置信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public string GetLocationDistance(LocationInfo info)
        {
            // With no reference location, or one whose IsValid is false, only City is returned,
            // with no distance.
            if (info == null || !info.IsValid)
            {
                return City;
            }

            // The distance runs from this task's coordinates to the reference point. The result is
            // City, then " / ", then the formatted distance.
            double distance = LocationManager.GetDistance(Latitude, Longitude, info.Latitude, info.Longitude);
            return $"{City} / {AppUtils.FormatDistance(distance)}";
        }
    }
}
