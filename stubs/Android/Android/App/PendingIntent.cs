// Stands in for Xamarin.Android's Android.App.PendingIntent and PendingIntentFlags: an intent to start an activity later (when a
// notification is tapped).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, Intent intent) { Context = context; Intent = intent; }

        public Context Context { get; }
        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, intent);
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent,
    }
}
