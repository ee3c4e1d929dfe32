// Stands in for Xamarin.Android's Android.Provider.Settings and Settings.Secure: the device's secure settings. ANDROID_ID is made
// at random on the device's first read and kept in its data folder (android_id), as a device makes it on first boot.
using System;
using System.IO;
using Android.Content;
using Android.Runtime;

namespace Android.Provider
{
    [Register("android/provider/Settings", DoNotGenerateAcw = true)]
    public sealed class Settings : Java.Lang.Object
    {
        [Register("android/provider/Settings$Secure", DoNotGenerateAcw = true)]
        public sealed class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                var file = Path.Combine(App.Application.DataDir, AndroidId);
                lock (typeof(Secure))
                {
                    if (!File.Exists(file))
                    {
                        Directory.CreateDirectory(App.Application.DataDir);
                        File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                    }
                    return File.ReadAllText(file);
                }
            }
        }
    }
}
