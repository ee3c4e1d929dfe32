// Stands in for the AMap search SDK's com.amap.api.services.core.PoiItem (one place found by a POI search).
using Android.Runtime;

namespace Com.Amap.Api.Services.Core
{
    [Register("com/amap/api/services/core/PoiItem", DoNotGenerateAcw = true)]
    public class PoiItem : Java.Lang.Object
    {
        public PoiItem(LatLonPoint latLonPoint, string title, string snippet)
        {
            LatLonPoint = latLonPoint;
            Title = title;
            Snippet = snippet;
        }

        public LatLonPoint LatLonPoint { get; }
        public string Title { get; }
        public string Snippet { get; }
        public string ProvinceName { get; set; }
        public string CityName { get; set; }
        public string CityCode { get; set; }
        public string AdName { get; set; }
        public string AdCode { get; set; }
    }
}
