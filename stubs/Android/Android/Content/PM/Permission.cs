// Stands in for Xamarin.Android's Android.Content.PM.Permission (a permission check's result).
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied,
        Granted,
    }
}
