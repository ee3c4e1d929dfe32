// Stands in for Xamarin.Android's Android.Runtime.JniHandleOwnership.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
    }
}
