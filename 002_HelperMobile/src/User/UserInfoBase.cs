/*
 * Holds the profile fields shared by user types and reads and writes them to an Android Parcel in
 * one fixed order. Subclasses write these fields first and then append their own. Age is computed
 * from Birthday.
 */
using System;
using Android.OS;
using Android.Runtime;

namespace Helper.Mobile.User
{
    public abstract class UserInfoBase : ParcelObject
    {
        protected UserInfoBase()
        {
        }

        protected UserInfoBase(Parcel parcel)
            : base(parcel)
        {
            // Id is carried as its string form and parsed back into a Guid.
            this.Id = parcel.ReadString().ToGuid();
            this.Phone = parcel.ReadString();
            this.NickName = parcel.ReadString();
            this.Gender = (Genders)parcel.ReadInt();
            this.ImageUrl = parcel.ReadString();
            this.Sign = parcel.ReadString();
            this.Height = parcel.ReadString();
            this.Weight = parcel.ReadString();
            // A value of -1 marks a missing birthday, matching the -1 that WriteToParcel writes
            // when Birthday is null.
            var date = parcel.ReadLong();
            this.Birthday = date == -1 ? (DateTime?)null : DataConverter.TimestampToDateTime(date);
            this.City = parcel.ReadString();
        }

        public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(this.Id.ToString());
            dest.WriteString(this.Phone);
            dest.WriteString(this.NickName);
            // Gender is sent as its int value and cast back to Genders when read.
            dest.WriteInt((int)this.Gender);
            dest.WriteString(this.ImageUrl);
            dest.WriteString(this.Sign);
            dest.WriteString(this.Height);
            dest.WriteString(this.Weight);
            dest.WriteLong(this.Birthday == null ? -1L : DataConverter.ToTimestamp(this.Birthday.Value));
            dest.WriteString(this.City);
        }

        /// <summary>
        /// Counts calendar years only. For example, a birthday in December 1990 gives 30 throughout
        /// 2020, even before that December. Without a birthday the result is 0.
        /// </summary>
        public int Age
        {
            get
            {
                if (!this.Birthday.HasValue)
                    return 0;
                return DateTime.Now.Year - this.Birthday.Value.Year;
            }
        }

        public Guid Id { get; set; }

        public string Phone { get; set; }

        public string NickName { get; set; }

        public Genders Gender { get; set; }

        public string ImageUrl { get; set; }

        public string Sign { get; set; }

        public string Height { get; set; }

        public string Weight { get; set; }

        public DateTime? Birthday { get; set; }

        public string City { get; set; }
    }
}
