// Stands in for Xamarin.Android's Android.App.Result (an activity's result code).
namespace Android.App
{
    public enum Result
    {
        Canceled,
        Ok = -1,   // the app's TakeCamera (002) checks a camera result against -1
    }
}
