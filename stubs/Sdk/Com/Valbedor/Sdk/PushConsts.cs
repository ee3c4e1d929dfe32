// Stands in for the push SDK's com.valbedor.sdk.PushConsts: the "action" extra of the broadcast the SDK sends the app's receiver
// (a message's payload, or the device's client id). The numbers are the stand-in's own; the app reads them from here (its
// receiver's fallback for a missing extra is -999).
namespace Com.Valbedor.Sdk
{
    public static class PushConsts
    {
        public const int GET_MSG_DATA = 1;
        public const int GET_CLIENTID = 2;
    }
}
