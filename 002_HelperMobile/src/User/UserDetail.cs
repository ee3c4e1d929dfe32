/*
 * Extends the shared user profile with album and task fields and carries them across Android
 * parcels. The constructor reads after the base fields in exactly the order WriteToParcel writes
 * them. Creator exposes the parcel factory under the CREATOR field name that Android looks for.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Helper.Mobile.Serialization;

namespace Helper.Mobile.User
{
    public sealed class UserDetail : UserInfoBase
    {
        public UserDetail() { }

        public UserDetail(Parcel parcel)
            : base(parcel)
        {
            this.DefaultAlbumUrl = parcel.ReadString();
            // Albums travel as one JSON string and are parsed back into an array.
            this.Albums = JsonSerializer.FromJson<string[]>(parcel.ReadString());
            this.AcceptedNum = parcel.ReadInt();
            this.AcceptedSuccNum = parcel.ReadInt();
            this.TaskTitle = parcel.ReadString();
            this.TaskContent = parcel.ReadString();
            this.TaskImageUrl = parcel.ReadString();
        }

        /// <summary>
        /// Base fields must be written first, because the parcel constructor calls the base
        /// constructor before it reads these.
        /// </summary>
        public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            base.WriteToParcel(dest, flags);
            dest.WriteString(this.DefaultAlbumUrl);
            dest.WriteString(JsonSerializer.ToJson(this.Albums));
            dest.WriteInt(this.AcceptedNum);
            dest.WriteInt(this.AcceptedSuccNum);
            dest.WriteString(this.TaskTitle);
            dest.WriteString(this.TaskContent);
            dest.WriteString(this.TaskImageUrl);
        }

        [ExportField("CREATOR")]
        public static ParcelCreator<UserDetail> Creator()
        {
            return ParcelCreator<UserDetail>.Create(p => new UserDetail(p));
        }

        public string DefaultAlbumUrl { get; set; }

        public string[] Albums { get; set; }

        public int AcceptedNum { get; set; }

        public int AcceptedSuccNum { get; set; }

        public string TaskTitle { get; set; }

        public string TaskContent { get; set; }

        public string TaskImageUrl { get; set; }
    }
}
