// Stands in for the Android Support library's Android.Support.V4.Content.ContextCompat: the permission check asks the context
// (Context.CheckSelfPermission, which the activity host answers with the device user's grants).
using Android.Content;
using Android.Content.PM;
using Android.Runtime;

namespace Android.Support.V4.Content
{
    [Register("android/support/v4/content/ContextCompat", DoNotGenerateAcw = true)]
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }
}
