// Stands in for the AMap search SDK's com.amap.api.services.core.LatLonPoint (a coordinate of a search).
using Android.Runtime;

namespace Com.Amap.Api.Services.Core
{
    [Register("com/amap/api/services/core/LatLonPoint", DoNotGenerateAcw = true)]
    public class LatLonPoint : Java.Lang.Object
    {
        public LatLonPoint(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }
}
