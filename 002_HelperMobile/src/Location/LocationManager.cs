/*
 * Runs one AMap location fix per Start, unless a valid fix from the last five minutes lets it
 * answer from the cache. The only shared state is _cacheTime, which the listener sets on each
 * valid fix and IsCacheExpired reads. The cached position is read by constructing LocationInfo
 * with no fix.
 */
using System;
using Android.App;
using Com.Amap.Api.Location;

namespace Helper.Mobile.Location
{
    /// <summary>
    /// 定位管理：一次高德定位，结果在主线程回调；有效的定位结果由 LocationInfo 保存为缓存
    /// </summary>
    public static class LocationManager
    {
        /// <summary>
        /// 缓存有效期（分钟）
        /// </summary>
        private const int CACHE_MINUTES = 5;

        /// <summary>
        /// MinValue marks no valid fix this run, so IsCacheExpired starts true.
        /// </summary>
        private static DateTime _cacheTime = DateTime.MinValue;

        /// <summary>
        /// 缓存的位置是否已过期（本次运行中没有有效定位，或已超过有效期）
        /// </summary>
        public static bool IsCacheExpired => _cacheTime.AddMinutes(CACHE_MINUTES) < DateTime.Now;

        /// <summary>
        /// 最后保存的位置
        /// </summary>
        public static LocationInfo GetCacheLocation() => new LocationInfo();

        /// <summary>
        /// 定位
        /// </summary>
        /// <param name="callback">定位结果在主线程回调，无效的定位也会回调（调用者检查 IsValid）</param>
        /// <param name="useCache">缓存未过期时直接回调缓存的位置</param>
        public static void Start(Action<LocationInfo> callback, bool useCache = true)
        {
            if (useCache && !IsCacheExpired)
            {
                // A cache hit calls back at once on the caller's thread.
                callback?.Invoke(GetCacheLocation());
                return;
            }
            // A new client per request; its listener destroys it after the first result.
            var client = new AMapLocationClient(Application.Context);
            client.SetLocationListener(new LocationListener(client, callback));
            client.StartLocation();
        }

        /// <summary>
        /// 两个坐标间的距离（米）
        /// </summary>
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            // Haversine formula on a sphere of radius 6,371,000 m: one degree of latitude apart
            // gives about 111,195 m.
            double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLng = (lng2 - lng1) * rad;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
        }

        private sealed class LocationListener : Java.Lang.Object, IAMapLocationListener
        {
            private readonly AMapLocationClient _client;
            private readonly Action<LocationInfo> _callback;

            public LocationListener(AMapLocationClient client, Action<LocationInfo> callback)
            {
                _client = client;
                _callback = callback;
            }

            public void OnLocationChanged(AMapLocation location)
            {
                // Destroyed on the first callback, so each client reports only once.
                _client.OnDestroy();
                var info = new LocationInfo(location);
                if (info.IsValid)
                {
                    // Only valid fixes refresh the cache time; invalid ones still reach the
                    // callback.
                    _cacheTime = DateTime.Now;
                }
                _callback?.Invoke(info);
            }
        }
    }
}
