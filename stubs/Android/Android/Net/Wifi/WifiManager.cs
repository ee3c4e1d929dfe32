// Stands in for Xamarin.Android's Android.Net.Wifi.WifiManager and WifiInfo: the device's Wi-Fi connection. Since Android 6.0
// apps read the fixed MAC 02:00:00:00:00:00, as here.
using Android.Runtime;

namespace Android.Net.Wifi
{
    [Register("android/net/wifi/WifiManager", DoNotGenerateAcw = true)]
    public class WifiManager : Java.Lang.Object
    {
        internal static readonly WifiManager Instance = new WifiManager();

        public WifiInfo ConnectionInfo => new WifiInfo();
    }

    [Register("android/net/wifi/WifiInfo", DoNotGenerateAcw = true)]
    public class WifiInfo : Java.Lang.Object
    {
        public string MacAddress => "02:00:00:00:00:00";
    }
}
