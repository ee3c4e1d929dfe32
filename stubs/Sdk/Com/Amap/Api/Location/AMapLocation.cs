// Stands in for the AMap location SDK's com.amap.api.location.AMapLocation: one position fix with its address.
using Android.Runtime;

namespace Com.Amap.Api.Location
{
    /// <summary>
    /// Derives from Java.Lang.Object here, while AMap's AMapLocation extends
    /// android.location.Location.
    /// </summary>
    [Register("com/amap/api/location/AMapLocation", DoNotGenerateAcw = true)]
    public class AMapLocation : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string CityCode { get; set; }
        public string District { get; set; }
        public string AdCode { get; set; }
        public string Street { get; set; }
        public string StreetNum { get; set; }
        public string PoiName { get; set; }

        internal AMapLocation Copy() => (AMapLocation)MemberwiseClone();
    }
}
