// Stands in for the Android Support library's Android.Support.V4.App.ActivityCompat: permission requests and questions go to the
// activity (Activity.RequestPermissions, ShouldShowRequestPermissionRationale, which the activity host answers).
using Android.App;
using Android.Runtime;
using Android.Support.V4.Content;

namespace Android.Support.V4.App
{
    [Register("android/support/v4/app/ActivityCompat", DoNotGenerateAcw = true)]
    public class ActivityCompat : ContextCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);

        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
    }
}
