// Stands in for the Android Support library's Android.Support.V4.App.ActivityCompat: permission questions go to the activity
// (Activity.ShouldShowRequestPermissionRationale, which the activity host answers).
using Android.App;
using Android.Runtime;
using Android.Support.V4.Content;

namespace Android.Support.V4.App
{
    [Register("android/support/v4/app/ActivityCompat", DoNotGenerateAcw = true)]
    public class ActivityCompat : ContextCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
    }
}
