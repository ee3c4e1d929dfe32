/*
 * Adds a comment count, an accepter count and image URLs to the shared task data. These are
 * written to a parcel after the base fields and read back in the same order. Parse builds a task
 * from a NewTaskRequest.
 */
using Android.OS;
using Helper.Mobile.Serialization;
using Helper.Mobile.Tasks;
using System.Linq;

namespace Helper.Mobile.User
{
    public sealed class UserTask : TaskBase
    {
        public UserTask() { }

        public UserTask(Parcel parcel)
            : base(parcel)
        {
            this.CommentNum = parcel.ReadInt();
            this.AccepterNum = parcel.ReadInt();
            this.Images = JsonSerializer.FromJson<string[]>(parcel.ReadString());
        }

        public override void WriteToParcel(Parcel dest, Android.OS.ParcelableWriteFlags flags)
        {
            base.WriteToParcel(dest, flags);
            dest.WriteInt(this.CommentNum);
            dest.WriteInt(this.AccepterNum);
            dest.WriteString(JsonSerializer.ToJson(this.Images));
        }

        /// <summary>
        /// CommentNum and AccepterNum stay 0, and only each image's ImageUrl is kept. If the
        /// request's Images is null, Images is left null.
        /// </summary>
        public static UserTask Parse(NewTaskRequest task)
        {
            var result = new UserTask { Id = task.Id, Title = task.Title, Content = task.Content, Expires = task.Expires, DateCreated = task.DateCreated };
            if (task.Images != null)
                result.Images = task.Images.Select(x => x.ImageUrl).ToArray();
            return result;
        }

        public int CommentNum { get; set; }

        public int AccepterNum { get; set; }

        public string[] Images { get; set; }
    }
}
