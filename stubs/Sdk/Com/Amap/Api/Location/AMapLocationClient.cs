// Stands in for the AMap location SDK's com.amap.api.location.AMapLocationClient and AMapLocationListener, and for the device's
// position: each StartLocation gives the listener one fix, on the main thread, from the device setting DeviceLocation
// (default: 国贸大厦, 朝阳区 北京市, as in the POI data); no setting (null) gives a fix with no position or address.
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Com.Amap.Api.Location
{
    [Register("com/amap/api/location/AMapLocationClient", DoNotGenerateAcw = true)]
    public class AMapLocationClient : Java.Lang.Object
    {
        IAMapLocationListener listener;

        /// <summary>The device's position and address (a device setting).</summary>
        public static AMapLocation DeviceLocation { get; set; } = new AMapLocation
        {
            Latitude = 39.909604, Longitude = 116.459709, Province = "北京市", City = "北京市", CityCode = "010",
            District = "朝阳区", AdCode = "110105", Street = "建国门外大街", StreetNum = "1号", PoiName = "国贸大厦",
        };

        /// <summary>The fix at a place of the POI data (pois.tsv) by its name; null when there is none.</summary>
        public static AMapLocation At(string poiName) => Sdk.Amap.PoiSearch.Pois().Select(p => p.Item).Where(p => p.Title == poiName).Select(p => new AMapLocation
        {
            PoiName = p.Title, Street = p.Snippet, Province = p.ProvinceName, City = p.CityName, CityCode = p.CityCode, District = p.AdName, AdCode = p.AdCode,
            Latitude = p.LatLonPoint.Latitude, Longitude = p.LatLonPoint.Longitude,
        }).FirstOrDefault();

        public AMapLocationClient(Context context) { }

        public void SetLocationListener(IAMapLocationListener listener) => this.listener = listener;

        public void StartLocation()
        {
            var fix = DeviceLocation?.Copy() ?? new AMapLocation();
            var to = listener;
            JavaVM.PostToMainThread(() => to?.OnLocationChanged(fix));
        }

        public void OnDestroy() => listener = null;
    }

    [Register("com/amap/api/location/AMapLocationListener", DoNotGenerateAcw = true)]
    public interface IAMapLocationListener : IJavaObject
    {
        void OnLocationChanged(AMapLocation location);
    }
}
