// Stands in for the Java side of the AMap search SDK's POI search (com.amap.api.services.poisearch.PoiSearch, its Query,
// SearchBound and PoiResult) and for the AMap search service: it searches the POI data file pois.tsv next to this assembly
// by keyword, or by type list, in a city, within the bound's circle (nearest first when asked), a 0-based page at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Runtime;
using Com.Amap.Api.Services.Core;

namespace Sdk.Amap
{
    [JavaClass("com/amap/api/services/poisearch/PoiSearch")]
    public sealed class PoiSearch
    {
        const int Ok = 0, ErrorCodeIo = 21;   // result codes as the app reads them (0 success) and AMapException's I/O code

        static List<(PoiItem Item, string Type)> pois;
        readonly PoiSearchQuery query;
        PoiSearchBound bound;
        IntPtr listener;

        /// <summary>
        /// The context argument is ignored here, while AMap's PoiSearch uses it to reach its online
        /// service.
        /// </summary>
        [JavaMethod("<init>", "(Landroid/content/Context;Lcom/amap/api/services/poisearch/PoiSearch$Query;)V")]
        PoiSearch(object context, PoiSearchQuery query)
        {
            this.query = query;
        }

        [JavaMethod("setBound", "(Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;)V")]
        void SetBound(PoiSearchBound bound) => this.bound = bound;

        [JavaMethod("setOnPoiSearchListener", "(Lcom/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener;)V")]
        void SetOnPoiSearchListener(IntPtr listener) => this.listener = listener;

        // searches the query's current page now; the listener set at delivery time gets onPoiSearched on the main thread
        [JavaMethod("searchPOIAsyn", "()V")]
        void SearchPOIAsyn()
        {
            PoiResult result = null;
            int code = Ok;
            // Unlike AMap, which searches on a worker thread, the search runs here on the caller's
            // thread before searchPOIAsyn returns, and only the listener call is posted to the
            // main thread.
            try { result = Search(query.Clone(), bound); }
            catch (IOException) { code = ErrorCodeIo; }
            JavaVM.PostToMainThread(() =>
            {
                var to = listener;
                if (to == IntPtr.Zero) return;
                var id = JNIEnv.GetMethodID(JNIEnv.GetObjectClass(to), "onPoiSearched", "(Lcom/amap/api/services/poisearch/PoiResult;I)V");
                JNIEnv.CallVoidMethod(to, id, new JValue(JavaVM.ToHandle(result)), new JValue(code));
            });
        }

        static PoiResult Search(PoiSearchQuery query, PoiSearchBound bound)
        {
            var types = query.Category.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            var found = Pois().Where(x => (query.Keyword.Length == 0 || x.Item.Title.Contains(query.Keyword) || x.Item.Snippet.Contains(query.Keyword) || x.Type.Contains(query.Keyword))
                && (types.Length == 0 || types.Any(x.Type.Contains))
                && (query.City.Length == 0 || query.City == x.Item.CityName || query.City == x.Item.CityCode || query.City == x.Item.AdCode)
                && (bound == null || Distance(bound.Center, x.Item.LatLonPoint) <= bound.Range)).Select(x => x.Item).ToList();
            if (bound != null && bound.DistanceSort) found = found.OrderBy(p => Distance(bound.Center, p.LatLonPoint)).ToList();
            return new PoiResult(query, (found.Count + query.PageSize - 1) / query.PageSize, found.Skip(query.PageNum * query.PageSize).Take(query.PageSize).ToList());
        }

        internal static List<(PoiItem Item, string Type)> Pois()
        {
            lock (typeof(PoiSearch))
            {
                if (pois != null) return pois;
                var file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(PoiSearch).Assembly.CodeBase).LocalPath), "pois.tsv");
                var list = new List<(PoiItem, string)>();
                foreach (var line in File.ReadAllLines(file).Where(l => l.Length > 0 && l[0] != '#'))
                {
                    var f = line.Split('\t');
                    var poi = new PoiItem(new LatLonPoint(double.Parse(f[8], CultureInfo.InvariantCulture), double.Parse(f[9], CultureInfo.InvariantCulture)), f[0], f[2])
                    {
                        ProvinceName = f[3], CityName = f[4], CityCode = f[5], AdName = f[6], AdCode = f[7],
                    };
                    list.Add((poi, f[1]));
                }
                return pois = list;
            }
        }

        // metres along the earth's surface
        static double Distance(LatLonPoint a, LatLonPoint b)
        {
            double rad = Math.PI / 180, dLat = (b.Latitude - a.Latitude) * rad, dLon = (b.Longitude - a.Longitude) * rad;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.Latitude * rad) * Math.Cos(b.Latitude * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(h));
        }
    }

    [JavaClass("com/amap/api/services/poisearch/PoiSearch$Query")]
    public sealed class PoiSearchQuery
    {
        internal string Keyword, Category, City;
        internal int PageNum, PageSize = 20;

        [JavaMethod("<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V")]
        PoiSearchQuery(string keyword, string category, string city)
        {
            Keyword = keyword ?? "";
            Category = category ?? "";
            City = city ?? "";
        }

        internal PoiSearchQuery Clone() => (PoiSearchQuery)MemberwiseClone();

        [JavaMethod("setPageNum", "(I)V")]
        void SetPageNum(int pageNum) => PageNum = pageNum;

        [JavaMethod("setPageSize", "(I)V")]
        void SetPageSize(int pageSize) => PageSize = pageSize;

        [JavaMethod("equals", "(Ljava/lang/Object;)Z")]
        bool JavaEquals(object other) => other is PoiSearchQuery q && q.Keyword == Keyword && q.Category == Category && q.City == City && q.PageNum == PageNum && q.PageSize == PageSize;
    }

    [JavaClass("com/amap/api/services/poisearch/PoiSearch$SearchBound")]
    public sealed class PoiSearchBound
    {
        internal readonly LatLonPoint Center;
        internal readonly int Range;
        internal readonly bool DistanceSort;

        [JavaMethod("<init>", "(Lcom/amap/api/services/core/LatLonPoint;IZ)V")]
        PoiSearchBound(LatLonPoint center, int range, bool distanceSort)
        {
            Center = center;
            Range = range;
            DistanceSort = distanceSort;
        }
    }

    [JavaClass("com/amap/api/services/poisearch/PoiResult")]
    public sealed class PoiResult
    {
        readonly PoiSearchQuery query;
        readonly int pageCount;
        readonly List<PoiItem> pois;

        internal PoiResult(PoiSearchQuery query, int pageCount, List<PoiItem> pois)
        {
            this.query = query;
            this.pageCount = pageCount;
            this.pois = pois;
        }

        [JavaMethod("getPageCount", "()I")]
        int GetPageCount() => pageCount;

        [JavaMethod("getPois", "()Ljava/util/ArrayList;")]
        List<PoiItem> GetPois() => pois;

        // the query as it was searched (its page), so a result is equal only to a query still asking for that page
        [JavaMethod("getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;")]
        PoiSearchQuery GetQuery() => query;
    }
}
