// Stands in for Xamarin.Android's Android.OS.Environment: the device's external storage (always mounted), sdcard/ in the
// device's data folder, and its picture gallery, gallery/ there (see Android.App.Application).
using System.IO;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Environment", DoNotGenerateAcw = true)]
    public class Environment : Java.Lang.Object
    {
        public const string MediaMounted = "mounted";
        public static readonly string DirectoryPictures = "Pictures";

        public static string ExternalStorageState => MediaMounted;

        public static Java.IO.File ExternalStorageDirectory => Dir("sdcard");

        /// <summary>The device's gallery, where the photos the app can pick are (the device's camera/gallery folder).</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Dir("gallery");

        static Java.IO.File Dir(string name)
        {
            var dir = Path.Combine(App.Application.DataDir, name);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}
