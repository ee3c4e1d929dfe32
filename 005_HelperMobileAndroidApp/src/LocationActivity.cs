/*
 * Lets the user pick a place and returns it to the calling activity as a result. It first gets a
 * location, taking a fresh fix when the location cache has expired, and then runs paged POI
 * searches. A blank keyword searches a fixed set of categories around that point, and any other
 * text searches by keyword within the location's city. Results go into one list shared with the
 * adapter, whose first row is a null entry shown as "current location". DoSearch resets the search
 * state, MoreLoading moves to the next page, and the PoiSearched handler appends rows, but only
 * for the current query.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Com.Amap.Api.Services.Core;
using Com.Amap.Api.Services.Poisearch;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Location;
using Helper.Mobile.ViewBind;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "位置", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize, LaunchMode = LaunchMode.SingleTop)]
    [ContentView(Resource.Layout.activity_location)]
    public class LocationActivity : BaseActivity
    {

        /// <summary>
        /// Sets the number of POIs asked for per page. A page that comes back with at least this
        /// many items is taken to mean more pages may follow.
        /// </summary>
        private const int SEARCH_PAGE_SIZE = 20;

        /// <summary>
        /// Sets the radius of the search bound, which is applied only when the keyword is blank.
        /// </summary>
        private const int SEARCH_RANGE = 2000;

        [View(Resource.Id.mEtKeyword)]
        private EditText mEtKeyword;

        [View(Resource.Id.mRecyclerView)]
        private RecyclerViewX mRecyclerView;

        [View(Resource.Id.mEmptyView)]
        private TextView mEmptyView;

        [View(Resource.Id.mLoadingView)]
        private TextView mLoadingView;

        [View(Resource.Id.mErrorView)]
        private TextView mErrorView;

        /// <summary>
        /// The adapter is built with this same instance, so it must be set before the adapter is
        /// created.
        /// </summary>
        private LocationInfo mLocation;

        /// <summary>
        /// Holds the zero-based page number. Zero marks a fresh search, which also decides whether
        /// the current-location placeholder gets added.
        /// </summary>
        private int mPageIndex;

        private Adapter mAdapter;

        /// <summary>
        /// Tells a fresh search apart from a load-more, so that a failure on a later page leaves
        /// the visible list in place.
        /// </summary>
        private LoadAction mAction = LoadAction.Normal;

        private PoiSearch.Query mQuery;

        private PoiSearch mPoiSearch;

        /// <summary>
        /// Holds the latest result whose query matched mQuery. Its PageCount sets how far load-more
        /// can go.
        /// </summary>
        private PoiResult mPoiResult;

        /// <summary>
        /// This same list instance is handed to the adapter, so every change to it is followed by a
        /// notify call. The null entry at the start stands for the current location.
        /// </summary>
        private List<PoiItem> mPoiItems;



        /// <summary>
        /// The keyword fills the search box. On a pick, the caller gets "extra.data" holding a
        /// LocationInfo, plus "extra.value" holding the trimmed keyword when a POI row was chosen.
        /// </summary>
        public static void Strat(Activity activity, string keywrod, int requestCode)
        {
            var intent = new Intent(activity, typeof(LocationActivity));
            intent.PutExtra("extra.value", keywrod);
            activity.StartActivityForResult(intent, requestCode);
        }




        /// <summary>
        /// 在OnCreate返回后被调用
        /// </summary>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mEtKeyword.Text = Intent.GetStringExtra("extra.value");
            // The screen starts in its loading state until the first search result arrives.
            mLoadingView.Visibility = ViewStates.Visible;
            mRecyclerView.Visibility = mErrorView.Visibility = ViewStates.Gone;
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            mRecyclerView.AddItemDecoration(new DividerDecoration(this));
            mPoiItems = new List<PoiItem>();

            if (LocationManager.IsCacheExpired)
            {
                // The callback may arrive off the UI thread, so all of its work is posted through
                // RunOnUiThread.
                LocationManager.Start(info =>
                {
                    RunOnUiThread(() =>
                    {
                        mLocation = info;

                        // With no valid fix, no adapter or events are set up, so only the error
                        // text is shown.
                        if (!info.IsValid)
                        {
                            SetErrorMsg("获取位置失败，定位功能可能已被其他软件拦截");
                            return;
                        }

                        mRecyclerView.SetAdapter(mAdapter = new Adapter(this, mPoiItems, mLocation));
                        // This must run after the adapter is assigned, because it subscribes to
                        // mAdapter.ItemClick.
                        BindViewEvents();
                        DoSearch();
                    });
                }, false);
            }
            else
            {
                mLocation = new LocationInfo();
                mRecyclerView.SetAdapter(mAdapter = new Adapter(this, mPoiItems, mLocation));
                BindViewEvents();
                DoSearch();
            }
        }



        /// <summary>
        /// 绑定事件
        /// </summary>
        private void BindViewEvents()
        {
            // Each edit starts a new search from page zero, which replaces the query and the
            // search object.
            mEtKeyword.TextChanged += (a, b) => DoSearch();

            mRecyclerView.MoreLoading += (a, b) =>
            {
                mAction = LoadAction.LoadMore;

                // Does nothing until a first result exists for the current search.
                if (mQuery != null && mPoiSearch != null && mPoiResult != null)
                {
                    // For example, with PageCount 3, page index 0 loads page 1 and index 1 loads
                    // page 2. At index 2 the check 2 > 2 fails, so the list is told there is no
                    // more.
                    if (mPoiResult.PageCount - 1 > mPageIndex)
                    {
                        mPageIndex += 1;
                        mQuery.PageNum = mPageIndex;
                        mPoiSearch.SearchPOIAsyn();
                    }
                    else mRecyclerView.NotifyLoadCompleted(hasMore: false, isSuccess: true);
                }
            };

            mRecyclerView.LoadMoreErrorRetry += (a, b) =>
            {
                // Re-sends the query at its current PageNum, so a failed page is asked for again
                // without advancing mPageIndex.
                if (mQuery != null && mPoiSearch != null && mPoiResult != null) mPoiSearch.SearchPOIAsyn();
            };

            mAdapter.ItemClick += (o, e) =>
            {
                var intent = new Intent();
                // Adapter positions map straight to list indexes. Position 0 is the null
                // placeholder, which returns the device location without a keyword.
                var poiItem = mPoiItems[e.Position];
                if (poiItem == null)
                    intent.PutExtra("extra.data", mLocation);
                else
                {
                    intent.PutExtra("extra.data", new LocationInfo(poiItem));
                    intent.PutExtra("extra.value", mEtKeyword.Text.Trim());
                }

                SetResult(Result.Ok, intent);
                Finish();
            };
        }



        /// <summary>
        /// 查询
        /// </summary>
        private void DoSearch()
        {
            mLoadingView.Visibility = ViewStates.Visible;
            mRecyclerView.Visibility = mErrorView.Visibility = ViewStates.Gone;
            mAction = LoadAction.Normal;
            mPageIndex = 0;
            mPoiItems.Clear();

            // The old query is disposed before it is replaced, because every keystroke builds a
            // new one.
            mQuery?.Dispose();
            // A blank keyword searches by category type within the city, and any other text
            // searches by keyword with no type filter.
            mQuery = DataValidator.IsNullOrBlank(mEtKeyword.Text)
                ? new PoiSearch.Query("", "风景名胜|商务住宅|金融保险服务|住宿服务|政府机构及社会团体|影院|餐饮服务|购物服务|生活服务", mLocation.CityName)
                : new PoiSearch.Query(mEtKeyword.Text, "", mLocation.CityName);

            mQuery.PageSize = SEARCH_PAGE_SIZE;
            mQuery.PageNum = mPageIndex;

            if (mPoiSearch != null)
            {
                // Unsubscribing before the dispose stops the old search object from calling the
                // shared handler.
                mPoiSearch.PoiSearched -= MPoiSearch_PoiSearched;
                mPoiSearch.Dispose();
            }

            mPoiSearch = new PoiSearch(this, mQuery);
            mPoiSearch.PoiSearched += MPoiSearch_PoiSearched;

            // Only the category search is limited to a radius around the current coordinates.
            if (DataValidator.IsNullOrBlank(mEtKeyword.Text))
                mPoiSearch.Bound = new PoiSearch.SearchBound(new LatLonPoint(mLocation.Latitude, mLocation.Longitude), SEARCH_RANGE, true);

            mPoiSearch.SearchPOIAsyn();
        }



        /// <summary>
        /// Result code 0 is success. Any other code marks the load as failed, which lets the list
        /// offer LoadMoreErrorRetry; a fresh search, whose list is not shown yet, shows the error
        /// text instead.
        /// </summary>
        private void MPoiSearch_PoiSearched(object sender, PoiSearch.PoiSearchedEventArgs e)
        {
            // A fresh search has just cleared the list, so the placeholder lands at index 0 and
            // POIs follow from index 1.
            if (mPageIndex == 0 || mPoiItems.Count == 0) mPoiItems.Add(null);

            switch (e.P1)
            {
                case 0:
                    OnSearchResult(e.P0);
                    break;
                default:
                    if (mAction != LoadAction.LoadMore)
                        SetErrorMsg("搜索失败，请稍后重试");
                    mRecyclerView.NotifyLoadCompleted(hasMore: true, isSuccess: false);
                    break;
            }
        }

        /// <summary>
        /// 显示结果
        /// </summary>
        private void OnSearchResult(PoiResult result)
        {
            // Only a fresh search swaps the loading view for the list, and load-more keeps the
            // views as they are.
            if (mAction != LoadAction.LoadMore)
            {
                mRecyclerView.Visibility = ViewStates.Visible;
                mLoadingView.Visibility = ViewStates.Gone;
                mErrorView.Visibility = ViewStates.Gone;
            }

            // With no usable result, the refresh still shows the placeholder row, and the list
            // stops asking for more.
            if (result?.Query == null)
            {
                mAdapter.NotifyDataSetChanged();
                mRecyclerView.NotifyLoadCompleted(hasMore: false, isSuccess: true);
                return;
            }

            // Results from an older query are ignored, since typing can start a new search before
            // an earlier one returns.
            if (result.Query.Equals(mQuery))
            {
                mPoiResult = result;
                var pois = mPoiResult.Pois;

                if (pois == null || pois.Count == 0)
                {
                    mAdapter.NotifyDataSetChanged();
                    mRecyclerView.NotifyLoadCompleted(hasMore: false, isSuccess: true);
                }
                else
                {
                    // For example, with the placeholder plus 20 POIs the count is 21, so the next
                    // page of 20 is inserted at positions 21 to 40.
                    var positionStart = mPoiItems.Count;

                    mPoiItems.AddRange(pois);
                    mAdapter.NotifyItemRangeInserted(positionStart, pois.Count);
                    // A full page means more may exist. If it was really the last page, the next
                    // MoreLoading fails the PageCount check and ends loading.
                    mRecyclerView.NotifyLoadCompleted(hasMore: pois.Count >= SEARCH_PAGE_SIZE, isSuccess: true);
                }
            }
        }



        /// <summary>
        /// 设置错误内容
        /// </summary>
        private void SetErrorMsg(string msg)
        {
            mErrorView.Text = msg;
            mErrorView.Visibility = ViewStates.Visible;
            // The empty view is hidden as well, so only the error text is left on screen.
            mLoadingView.Visibility = mRecyclerView.Visibility = mEmptyView.Visibility = ViewStates.Gone;
        }



        /// <summary>
        /// Binds POI rows from the activity's shared list. A null entry is drawn as the
        /// current-location row, in the highlight colour with the device address.
        /// </summary>
        private class Adapter : RecyclerViewX.AdapterX<PoiItem, Adapter.ViewHolder>
        {
            private global::Android.Graphics.Color mColorNormal, mColorBlue;
            private LocationInfo mLocation;

            public Adapter(Context context, IList<PoiItem> datasource, LocationInfo location) : base(context, datasource)
            {
                mLocation = location;
                mColorNormal = context.Resources.GetColor(Resource.Color.dark);
                // Both colours are resolved once here rather than on every bind.
                mColorBlue = context.Resources.GetColor(Resource.Color.alioth);
            }



            /// <summary>
            /// 获取字布局ID
            /// </summary>
            protected override int GetLayoutId(int viewType)
            {
                return Resource.Layout.activity_location_listitem;
            }



            /// <summary>
            /// 绑定控件中的数据
            /// </summary>
            protected override void OnBindHolder(ViewHolder holder, int position)
            {
                var item = DataSource[position];
                // A null entry is the placeholder added by the search handler.
                if (item == null)
                {
                    holder.Name.Text = "当前位置";
                    holder.Name.SetTextColor(mColorBlue);
                    holder.Address.Text = mLocation.Address;
                }
                else
                {
                    holder.Name.Text = item.Title;
                    holder.Name.SetTextColor(mColorNormal);
                    // Joins CityName, AdName and Snippet with no separator.
                    holder.Address.Text = $"{item.CityName}{item.AdName}{item.Snippet}";
                }
            }



            /// <summary>
            /// 创建ViewHolider
            /// </summary>
            protected override ViewHolder OnCreateHolder(View view, int viewType)
            {
                return new ViewHolder(view);
            }



            /// <summary>
            /// Its two text views are filled through the View attributes from the row layout.
            /// </summary>
            public class ViewHolder : RecyclerView.ViewHolder
            {
                [View(Resource.Id.mTvName)]
                public TextView Name { get; set; }

                [View(Resource.Id.mTvAddress)]
                public TextView Address { get; set; }

                public ViewHolder(View itemView) : base(itemView)
                {
                }
            }
        }
    }
}
