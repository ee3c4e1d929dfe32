/*
 * Extends TaskUserBase with a list of images and carries the list across Android parcels as one
 * JSON string written after the base fields. The parcel constructor must read in the order
 * WriteToParcel writes: base fields first, then the image JSON. Creator gives that constructor to
 * Android as the CREATOR field.
 */
using Android.OS;
using Helper.Mobile.Serialization;
using Helper.Mobile.Tasks;
using System.Collections.Generic;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 艺人任务响应详情
    /// </summary>
    public sealed class TAAcceptedTask : TaskUserBase
    {
        public TAAcceptedTask()
        {
        }

        public TAAcceptedTask(Parcel parcel) : base(parcel)
        {
            Images = JsonSerializer.FromJson<List<ImageInfo>>(parcel.ReadString());
        }

        public override void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            base.WriteToParcel(dest, flags);
            dest.WriteString(JsonSerializer.ToJson(Images));
        }
        
        [Java.Interop.ExportField("CREATOR")]
        public static ParcelCreator<TAAcceptedTask> Creator()
        {
            return ParcelCreator<TAAcceptedTask>.Create(
                p => new TAAcceptedTask(p)
            );
        }
        
        public IList<ImageInfo> Images { get; set; }
    }
}
