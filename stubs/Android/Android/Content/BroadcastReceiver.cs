// Stands in for Xamarin.Android's Android.Content.BroadcastReceiver and BroadcastReceiverAttribute (a manifest receiver; for a
// broadcast sent with Context.SendBroadcast, e.g. by the push stand-in, the activity host makes it and calls OnReceive).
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
