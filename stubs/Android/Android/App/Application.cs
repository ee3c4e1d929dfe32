// Stands in for Xamarin.Android's Android.App.Application (android.app.Application), and holds the device's data folder setting.
//
// Data folder. Everything the app writes lives under DataDir, one folder per device (the device program sets it; tests set a
// fresh one per test): files/ (Context.FilesDir, where an app's SpecialFolder.Personal is on Android), cache/ (CacheDir),
// shared_prefs/<name>.xml (GetSharedPreferences), sdcard/ (Environment.ExternalStorageDirectory), gallery/ (the device's
// pictures: Environment.GetExternalStoragePublicDirectory(DirectoryPictures), where the device puts photos to pick), and the
// device's own ids (android_id). Context and Environment read DataDir at every call, so changing it moves them all.
// Finding: Mono reads HOME once when the process starts; Environment.SetEnvironmentVariable("HOME", …) later does not change
// Environment.GetFolderPath(SpecialFolder.Personal/MyDocuments). So the app's files folder is read from Context.FilesDir.
using System;
using System.IO;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : ContextWrapper
    {
        static Context context;

        /// <summary>The device's data folder (a device setting); default: helper-device in the temp folder.</summary>
        public static string DataDir { get; set; } = Path.Combine(Path.GetTempPath(), "helper-device");

        public Application() { context = this; }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { context = this; }

        /// <summary>The application context: the last Application made (the device makes the app's [Application] class), else a plain one.</summary>
        public static Context Context => context ?? new Application();

        public virtual void OnCreate() { }
    }
}
