// Stands in for Xamarin.Android's Android.Content.Context (android.content.Context): the app's folders, preferences, package and
// system services, all under the device's data folder (Android.App.Application.DataDir).
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WifiService = "wifi";

        public Context() { }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string PackageName => PackageManager.Manifest.Attribute("package")?.Value;

        public virtual Context ApplicationContext => App.Application.Context;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Java.IO.File FilesDir => Dir("files");

        public virtual Java.IO.File CacheDir => Dir("cache");

        /// <summary>The device's display (a fixed 1080x1920 phone screen); the UI stand-in supplies the rest of the app's resources.</summary>
        public virtual Resources Resources => Resources.System;

        /// <summary>The app's Assets folder, copied next to the app.</summary>
        public virtual AssetManager Assets => AssetManager.Instance;

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
            => SharedPreferences.Open(Path.Combine(App.Application.DataDir, "shared_prefs", name + ".xml"));

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ClipboardService: return ClipboardManager.Instance;
                case NotificationService: return App.NotificationManager.Instance;
                case TelephonyService: return Telephony.TelephonyManager.Instance;
                case WifiService: return Net.Wifi.WifiManager.Instance;
                case "input_method": return Views.InputMethods.InputMethodManager.Instance;
                case "layout_inflater": return Views.LayoutInflater.From(this);
            }
            return null;
        }

        /// <summary>Granted for the permissions the app's manifest declares and, for a dangerous one, the device user allowed.</summary>
        public virtual Permission CheckSelfPermission(string permission) => Host.AppHost.CheckPermission(permission);

        /// <summary>Started by the activity host (the UI stand-in, Android.Host.AppHost), from no activity.</summary>
        public virtual void StartActivity(Intent intent) => Host.AppHost.StartActivity(null, intent, -1);

        /// <summary>Delivered by the activity host to the app's receivers whose [IntentFilter] names the action, on the main thread.</summary>
        public virtual void SendBroadcast(Intent intent) => Host.AppHost.Broadcast(this, intent);

        /// <summary>The application's theme (its [Application(Theme)] style, else AppTheme).</summary>
        public virtual Resources.Theme Theme => Resources.NewTheme(Host.AppHost.AppTheme);

        static Java.IO.File Dir(string name)
        {
            var dir = Path.Combine(App.Application.DataDir, name);
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }
    }
}
