// Stands in for the push SDK's com.valbedor.sdk.Tag (a tag the device subscribes to).
using Android.Runtime;

namespace Com.Valbedor.Sdk
{
    [Register("com/valbedor/sdk/Tag", DoNotGenerateAcw = true)]
    public class Tag : Java.Lang.Object
    {
        public string Name { get; set; }
    }
}
