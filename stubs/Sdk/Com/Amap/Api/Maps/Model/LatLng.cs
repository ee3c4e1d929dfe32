// Stands in for the AMap map SDK's com.amap.api.maps.model.LatLng (a position on the map).
using Android.Runtime;

namespace Com.Amap.Api.Maps.Model
{
    [Register("com/amap/api/maps/model/LatLng", DoNotGenerateAcw = true)]
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }
}
