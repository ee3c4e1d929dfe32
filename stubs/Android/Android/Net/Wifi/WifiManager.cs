// Stands in for Xamarin.Android's Android.Net.Wifi.WifiManager and WifiInfo: the device's Wi-Fi connection, whose MAC is the
// address of this machine's network interface (the first one up; null when it has none).
using System.Linq;
using System.Net.NetworkInformation;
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
        public string MacAddress => NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6)
            .OrderBy(n => n.OperationalStatus == OperationalStatus.Up ? 0 : 1)
            .Select(n => string.Join(":", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2")))).FirstOrDefault();
    }
}
