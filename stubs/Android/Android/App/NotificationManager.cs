// Stands in for Xamarin.Android's Android.App.NotificationManager: the device's status bar, the notifications posted by id
// (the device prints them; a newer one with the same id replaces the older).
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.App
{
    [Register("android/app/NotificationManager", DoNotGenerateAcw = true)]
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        static readonly SortedDictionary<int, Notification> posted = new SortedDictionary<int, Notification>();

        /// <summary>The notifications on the status bar, by id.</summary>
        public static IReadOnlyList<KeyValuePair<int, Notification>> Posted
        {
            get { lock (posted) return posted.ToList(); }
        }

        public void Notify(int id, Notification notification)
        {
            lock (posted) posted[id] = notification;
        }

        public void Cancel(int id)
        {
            lock (posted) posted.Remove(id);
        }
    }
}
