// Stands in for Xamarin.Android's Android.OS.Build, Build.VERSION and BuildVersionCodes: the device's make and system version
// (an Android 6.0 phone emulator).
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Build", DoNotGenerateAcw = true)]
    public class Build : Java.Lang.Object
    {
        public static readonly string Board = "goldfish_x86";
        public static readonly string Brand = "generic_x86";
        public static readonly string CpuAbi = "x86";
        public static readonly string Device = "generic_x86";
        public static readonly string Display = "sdk_google_phone_x86-userdebug 6.0 MASTER";
        public static readonly string Host = "device-standin";
        public static readonly string Id = "MASTER";
        public static readonly string Manufacturer = "unknown";
        public static readonly string Model = "Android SDK built for x86";
        public static readonly string Product = "sdk_google_phone_x86";
        public static readonly string Tags = "test-keys";
        public static readonly string Type = "userdebug";
        public static readonly string User = "android-build";

        [Register("android/os/Build$VERSION", DoNotGenerateAcw = true)]
        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
        }
    }

    public enum BuildVersionCodes
    {
        M = 23,
    }
}
