// Stands in for Xamarin.Android's Android.OS.Build, Build.VERSION and BuildVersionCodes: the device's make and system version
// (the device program's stand-in, reporting the system version of Android 6.0).
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Build", DoNotGenerateAcw = true)]
    public class Build : Java.Lang.Object
    {
        public static readonly string Board = "standin";
        public static readonly string Brand = "helper";
        public static readonly string CpuAbi = "mono";
        public static readonly string Device = "helper-device";
        public static readonly string Display = "helper device stand-in 6.0";
        public static readonly string Host = "device-standin";
        public static readonly string Id = "STANDIN";
        public static readonly string Manufacturer = "Helper";
        public static readonly string Model = "device stand-in";
        public static readonly string Product = "helper_device";
        public static readonly string Tags = "standin";
        public static readonly string Type = "standin";
        public static readonly string User = "helper";

        [Register("android/os/Build$VERSION", DoNotGenerateAcw = true)]
        public class VERSION : Java.Lang.Object
        {
            /// <summary>
            /// Fixed at M (23); on a device it is the API level of the running system.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
        }
    }

    /// <summary>
    /// Has only M; Xamarin.Android's enum names every API level.
    /// </summary>
    public enum BuildVersionCodes
    {
        M = 23,
    }
}
