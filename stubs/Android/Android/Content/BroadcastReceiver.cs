// Stands in for Xamarin.Android's Android.Content.BroadcastReceiver and BroadcastReceiverAttribute (a manifest receiver; the
// push stand-in makes it and calls OnReceive with the broadcast).
using System;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }
        public string Label { get; set; }
    }
}
