// Stands in for Xamarin.Android's Android.Content.PM.LaunchMode and ScreenOrientation (how an activity is started and shown).
namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}
