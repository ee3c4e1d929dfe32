using System.Collections.Concurrent;
using System.Linq;
using Com.Amap.Api.Services.Poisearch;
using Xunit;

namespace Helper.Tests
{
    public class PoiSearchTests
    {
        [Fact]
        public void KeywordSearchPagesThroughTheMatchesInTheCity()
        {
            var results = new BlockingCollection<PoiSearch.PoiSearchedEventArgs>();
            var query = new PoiSearch.Query("咖啡", "", "北京市") { PageSize = 3, PageNum = 0 };
            var search = new PoiSearch(new Android.Content.Context(), query);
            search.PoiSearched += (s, e) => results.Add(e);

            search.SearchPOIAsyn();
            Assert.True(results.TryTake(out var first, 5000));
            Assert.Equal(0, first.P1);
            Assert.True(first.P0.Query.Equals(query));
            Assert.Equal(2, first.P0.PageCount);
            Assert.Equal(new[] { "星巴克(国贸商城店)", "瑞幸咖啡(万达广场店)", "星巴克(王府井店)" }, first.P0.Pois.Select(p => p.Title));

            query.PageNum = 1;
            search.SearchPOIAsyn();
            Assert.True(results.TryTake(out var second, 5000));
            Assert.Equal(new[] { "星巴克(中关村店)" }, second.P0.Pois.Select(p => p.Title));
            Assert.Equal("海淀区", second.P0.Pois[0].AdName);
            Assert.False(first.P0.Query.Equals(query));
        }
    }
}
