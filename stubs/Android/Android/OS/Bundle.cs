// Stands in for Xamarin.Android's Android.OS.Bundle (minimal: the UI stand-in's lifecycle methods take one).
namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        public Bundle() { }
    }
}
