// Stands in for the push SDK's com.valbedor.sdk.PushConsts: the "action" extra of the broadcast the SDK sends the app's receiver
// (a message's payload, or the device's client id).
namespace Com.Valbedor.Sdk
{
    public static class PushConsts
    {
        public const int GET_MSG_DATA = 10001;
        public const int GET_CLIENTID = 10002;
    }
}
