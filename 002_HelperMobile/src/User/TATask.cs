/*
 * Extends TaskBase with an array of image strings, sent through a Parcel as one JSON string after
 * the base fields. The parcel constructor reads them back in that same order, and the exported
 * CREATOR lets Android rebuild instances from a Parcel.
 */
using Android.OS;
using Helper.Mobile.Serialization;
using static Helper.Mobile.Tasks.TaskBase;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 艺人任务详情
    /// </summary>
    public sealed class TATask : Tasks.TaskBase
    {
        public TATask()
        {
        }

        public TATask(Parcel parcel) : base(parcel)
        {
            Images = JsonSerializer.FromJson<string[]>(parcel.ReadString());
        }

        public override void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            base.WriteToParcel(dest, flags);
            dest.WriteString(JsonSerializer.ToJson(Images));
        }
        
        [Java.Interop.ExportField("CREATOR")]
        public static ParcelCreator<TATask> Creator()
        {
            return ParcelCreator<TATask>.Create(
                p => new TATask(p)
            );
        }

        /// <summary>
        /// 任务图片
        /// </summary>
        public string[] Images { get; set; }
    }
}
