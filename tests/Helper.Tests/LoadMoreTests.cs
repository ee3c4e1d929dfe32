// The load-more rules every paged list of the app rests on (LoadMoreListView and RecyclerViewX): scrolling to the end asks for
// the next page once, a failed page offers a tap to retry, and the last page stops the asking.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Widget;
using Xunit;

namespace Helper.Tests
{
    public class LoadMoreTests
    {
        /// <summary>
        /// Host activity whose whole content is the view built by Make. Make is static because the
        /// platform creates the activity from an Intent, so the test cannot pass the factory to it
        /// directly.
        /// </summary>
        sealed class Screen : Android.Support.V7.App.AppCompatActivity
        {
            internal static Func<Context, View> Make;
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Make(this));
            }
        }

        /// <summary>
        /// Opens Screen with the given factory and waits until the UI is idle. It then fetches the
        /// view on the UI thread by the lv_home id, which every factory must assign to its view.
        /// </summary>
        static V Open<V>(Func<Context, V> make) where V : View
        {
            Screen.Make = make;
            AppHost.Run(() => Android.App.Application.Context.StartActivity(new Intent(Android.App.Application.Context, typeof(Screen))));
            AppHost.WaitIdle();
            return (V)AppHost.Run(() => AppHost.CurrentActivity.FindViewById(Resource.Id.lv_home));
        }

        /// <summary>
        /// Reads the footer's text on the UI thread. The two list types use different footer ids,
        /// so each test passes its own.
        /// </summary>
        static string Footer(string id) => AppHost.Run(() => ((TextView)AppHost.Find(id)).Text);

        /// <summary>
        /// Twelve-row adapter. Items is exposed so the test can append the next page before it
        /// calls NotifyDataSetChanged.
        /// </summary>
        sealed class Rows : BaseAdapter<string>
        {
            readonly Context context;
            internal readonly List<string> Items = Enumerable.Range(0, 12).Select(i => "行 " + i).ToList();
            public Rows(Context context) { this.context = context; }
            public override string this[int position] => Items[position];
            public override int Count => Items.Count;
            public override long GetItemId(int position) => position;
            public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = Items[position] };
        }

        [Fact]
        public void LoadMoreListView_AsksOncePerEnd_RetriesAFailedPage_StopsAtTheLast()
        {
            int more = 0, retry = 0;
            Rows rows = null;
            var list = Open(c => { var l = new LoadMoreListView(c) { Id = Resource.Id.lv_home }; l.Adapter = rows = new Rows(c); l.MoreLoading += (s, e) => more++; l.ErrorRetry += (s, e) => retry++; return l; });
            // NotifyLoadCompleted(true) says more pages exist. The two scrolls that follow must
            // raise MoreLoading once, because the first request is still pending when the second
            // scroll reaches the end.
            AppHost.Run(() => list.NotifyLoadCompleted(true));
            AppHost.ScrollToEnd(list);
            AppHost.ScrollToEnd(list);
            Assert.Equal(1, more);
            Assert.Equal("正在加载更多……", Footer("prefrence_load_textview"));

            // (true, false) reports a failed page. The footer offers a retry, and scrolling to the
            // end no longer raises MoreLoading.
            AppHost.Run(() => list.NotifyLoadCompleted(true, false));
            AppHost.ScrollToEnd(list);
            Assert.Equal(1, more);
            Assert.Equal("加载失败，点击重试", Footer("prefrence_load_textview"));
            // Row 12 is the footer, which comes after the twelve adapter rows. Tapping it raises
            // ErrorRetry and puts the list back into its loading state.
            AppHost.Tap(AppHost.Find("lv_home#12"));
            Assert.Equal(1, retry);
            Assert.True(list.IsMoreLoading);

            // Two more rows arrive and NotifyLoadCompleted(false) marks them as the last page. The
            // final scroll must not ask again, and the footer shows the end text.
            AppHost.Run(() => { rows.Items.AddRange(new[] { "行 12", "行 13" }); rows.NotifyDataSetChanged(); list.NotifyLoadCompleted(false); });
            AppHost.WaitIdle();
            AppHost.ScrollToEnd(list);
            Assert.Equal(1, more);
            Assert.Equal("没有更多了", Footer("prefrence_load_textview"));
            Assert.Empty(AppHost.Errors);
            AppHost.Back();
        }

        sealed class Items : RecyclerViewX.AdapterX<string, Items.Holder>
        {
            public Items(Context context, IList<string> data) : base(context, data) { }
            protected override int GetLayoutId(int viewType) => Resource.Layout.adapter_simplelist;
            protected override Holder OnCreateHolder(View itemView, int viewType) => new Holder(itemView);
            protected override void OnBindHolder(Holder holder, int position) => ((TextView)holder.ItemView).Text = DataSource[position];
            internal sealed class Holder : RecyclerView.ViewHolder { public Holder(View v) : base(v) { } }
        }

        [Fact]
        public void RecyclerViewX_AsksOncePerEnd_RetriesAFailedPage_StopsAtTheLast()
        {
            int more = 0, retry = 0;
            // The adapter is handed this same list, so appending to it and then calling
            // NotifyItemRangeInserted adds the last page.
            var data = Enumerable.Range(0, 12).Select(i => "项 " + i).ToList();
            var list = Open(c =>
            {
                var r = new RecyclerViewX(c) { Id = Resource.Id.lv_home };
                r.SetLayoutManager(new LinearLayoutManager(c));
                r.SetAdapter(new Items(c, data));
                r.MoreLoading += (s, e) => more++;
                r.LoadMoreErrorRetry += (s, e) => retry++;
                return r;
            });
            AppHost.Run(() => list.NotifyLoadCompleted(true));
            AppHost.ScrollToEnd(list);
            AppHost.ScrollToEnd(list);
            Assert.Equal(1, more);
            Assert.Equal("正在加载更多……", Footer("text_tip"));

            AppHost.Run(() => list.NotifyLoadCompleted(true, false));
            AppHost.ScrollToEnd(list);
            Assert.Equal(1, more);
            Assert.Equal("加载失败，点击重试", Footer("text_tip"));
            AppHost.Tap(AppHost.Find("lv_home#12"));
            Assert.Equal(1, retry);
            // Here the retry is checked by the footer going back to its loading text, where the
            // ListView test reads IsMoreLoading instead.
            Assert.Equal("正在加载更多……", Footer("text_tip"));

            // The insert starts at 12, the old item count, and covers the two new items.
            AppHost.Run(() => { data.AddRange(new[] { "项 12", "项 13" }); list.GetAdapter().NotifyItemRangeInserted(12, 2); list.NotifyLoadCompleted(false); });
            AppHost.WaitIdle();
            AppHost.ScrollToEnd(list);
            Assert.Equal(1, more);
            Assert.Equal("没有更多了", Footer("text_tip"));
            Assert.Empty(AppHost.Errors);
            AppHost.Back();
        }
    }
}
