// Stands in for Xamarin.Android's Android.App.Notification, Notification.Builder and NotificationDefaults: what a posted
// notification shows (title, text, time) and the intent a tap sends.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    [Register("android/app/Notification", DoNotGenerateAcw = true)]
    public class Notification : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public long When { get; private set; }
        public bool AutoCancel { get; private set; }
        public PendingIntent ContentIntent { get; private set; }

        public override string ToString() => $"{Title}: {Text}";

        [Register("android/app/Notification$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();

            public Builder(Context context) { }

            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetDefaults(NotificationDefaults defaults) => this;
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetWhen(long when) { n.When = when; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }

            public Notification Build() => (Notification)n.MemberwiseClone();

            [Obsolete("deprecated")]
            public Notification Notification => Build();
        }
    }

    [Flags]
    public enum NotificationDefaults
    {
        All,
    }
}
