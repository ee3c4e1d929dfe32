// Stands in for Xamarin.Android's Android.Telephony.TelephonyManager: the device's phone (an emulator's all-zero IMEI).
using Android.Runtime;

namespace Android.Telephony
{
    [Register("android/telephony/TelephonyManager", DoNotGenerateAcw = true)]
    public class TelephonyManager : Java.Lang.Object
    {
        internal static readonly TelephonyManager Instance = new TelephonyManager();

        public string DeviceId => "000000000000000";
    }
}
