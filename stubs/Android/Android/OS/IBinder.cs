// Stands in for Xamarin.Android's Android.OS.IBinder (e.g. a window token).
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/IBinder", DoNotGenerateAcw = true)]
    public interface IBinder : IJavaObject
    {
    }
}
