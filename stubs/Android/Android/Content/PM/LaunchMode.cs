// Stands in for Xamarin.Android's Android.Content.PM.LaunchMode and ScreenOrientation (how an activity is started and shown).
namespace Android.Content.PM
{
    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }

    public enum ScreenOrientation { Portrait }
}
