/*
 * Shows a paged list of people near a given location and opens a user's detail page when a row is
 * tapped. OnActivityCreated resolves the location, wires a RecyclerViewX to the nested Adapter,
 * and issues the first FindHelper call. Later pages come from the list's MoreLoading event. The
 * activity and the adapter share one mHelpers list instance, so each change to it is followed by
 * an adapter notify call on the UI thread. Each request asks for MAX_ROW_COUNT rows, with the
 * offset derived from mPageIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Location;
using Helper.Mobile.Tasks;
using Helper.Mobile.Image;
using Helper.Mobile.Android.App.User;

namespace Helper.Mobile.Android.App.Tasks
{
    [Activity(Label = "附近的人", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.helper_list)]
    public class HelperListActivity : BaseActivity
    {
        /// <summary>
        /// Page size for each request; it also sets the row offset, so page 3 starts at (3 - 1) *
        /// 20 = 40.
        /// </summary>
        const int MAX_ROW_COUNT = 20;

        [ViewAttribute(Resource.Id.rvHelpers)]
        RecyclerViewX mRecyclerView;
        [ViewAttribute(Resource.Id.tvLoading)]
        TextView mLoadingView;
        [ViewAttribute(Resource.Id.tvEmpty)]
        TextView mEmptyView;
        [ViewAttribute(Resource.Id.vError)]
        ErrorView mErrorView;
        /// <summary>
        /// One-based page counter; it is incremented before a load-more request and reset to 1 by a
        /// Create load.
        /// </summary>
        int mPageIndex = 1;
        /// <summary>
        /// The same list instance is handed to the adapter, so rows are added to and cleared from
        /// it, never replaced.
        /// </summary>
        List<HelperInfo> mHelpers;
        Adapter mAdapter;

        LocationInfo mLocation;

        /// <summary>
        /// Passes the search origin to the activity under the "extra.data" key that
        /// OnActivityCreated reads back.
        /// </summary>
        public static void Start(Context context, LocationInfo location)
        {
            Intent intent = new Intent(context, typeof(HelperListActivity));
            intent.PutExtra("extra.data", location);
            context.StartActivity(intent);
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            //初始化数据
            mLocation = Intent.GetParcelableExtra("extra.data") as LocationInfo;
            // Without a location in the intent, the cached location from LocationManager becomes
            // the search origin.
            if (null == mLocation)
                mLocation = LocationManager.GetCacheLocation();

            mHelpers = new List<HelperInfo>();

            //设置视图
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            mRecyclerView.AddItemDecoration(new Helper.Mobile.Android.App.Adapter.DividerDecoration(this));
            // The adapter gets the location too, so each row can show its distance from this
            // search origin.
            mRecyclerView.SetAdapter(mAdapter = new Adapter(this, mHelpers, mLocation));

            //绑定事件
            BindViewEvents();

            //初始化帮我
            FindHelper(LoadAction.Create);
        }

        /// <summary>
        /// 绑定视图事件（代码形式绑定视图事件）
        /// </summary>
        void BindViewEvents()
        {
            // The page is advanced before the request, so the offset moves on to the next block of
            // MAX_ROW_COUNT rows.
            mRecyclerView.MoreLoading += (a, b) =>
            {
                mPageIndex++;
                FindHelper(LoadAction.More);
            };

            //加载失败后的点击事件
            mRecyclerView.LoadMoreErrorRetry += (a, b) =>
            {
                // The page index is not changed here: after a failed load-more it already points
                // at the page that failed, so the retry asks for the same rows again.
                FindHelper(LoadAction.More);
            };

            mAdapter.ItemClick += (o, e) =>
            {
                // Position indexes mHelpers directly, which lines up because the adapter shows
                // that same list in order. Subscribing here needs mAdapter to exist, which is why
                // BindViewEvents runs after SetAdapter.
                UserDetailActivity.Start(this, mHelpers[e.Position].UserId, false, false);
            };
        }

        /// <summary>
        /// 请求帮我的人
        /// </summary>
        void FindHelper(LoadAction action)
        {

            // Any previous error view is hidden before every request, whether it is a first load
            // or a load-more.
            mErrorView.Visibility = ViewStates.Gone;

            //第一次加载或重新加载数据
            if (action == LoadAction.Create)
            {
                mLoadingView.Visibility = ViewStates.Visible;
                mRecyclerView.Visibility = ViewStates.Gone;
                mEmptyView.Visibility = ViewStates.Gone;
                // A Create load always restarts at the first page and shows only the loading text
                // until the reply arrives.
                mPageIndex = 1;
            }

            var request = new FindHelperRequest(Constants.SERVER_TASK_FIND_HELPER)
            {
                AdCode = mLocation.AdCode,
                Latitude = mLocation.Latitude,
                Longitude = mLocation.Longitude,
                StartRowIndex = (mPageIndex - 1) * MAX_ROW_COUNT,
                MaxRowNum = MAX_ROW_COUNT
            };

            // The reply is handled on the UI thread because it touches views and the list the
            // adapter reads.
            request.PostAsync(r =>
            {
                RunOnUiThread(() =>
                {
                    mLoadingView.Visibility = ViewStates.Gone;

                    if (!r.IsSuccess)
                    {
                        switch (action)
                        {
                            case LoadAction.Create:
                                // A failed first load leaves the list hidden and shows the server
                                // message in the error view instead.
                                mErrorView.Visibility = ViewStates.Visible;
                                mErrorView.Text = r.ErrorMessage;
                                break;
                            case LoadAction.More:
                                // A failed load-more reports completion with false as the second
                                // argument and keeps the existing rows; the retry event can then
                                // request the page again.
                                mRecyclerView.NotifyLoadCompleted(true, false);
                                Toast.Show(this, r.ErrorMessage);
                                break;
                            default:
                                Toast.Show(this, r.ErrorMessage);
                                break;
                        }
                        return;
                    }

                    //反序列化
                    var helpers = r.ToObject<List<HelperInfo>>();
                    // Captured before AddRange so it marks where the new rows begin: with 20 rows
                    // held and 20 received, rows 20 to 39 are announced as inserted.
                    int lastIndex = mHelpers.Count;
                    if (action == LoadAction.More)
                    {
                        lastIndex = mHelpers.Count;
                        mHelpers.AddRange(helpers);
                    }
                    else
                    {
                        // Any load other than More replaces the whole list, so stale rows from
                        // earlier pages are dropped.
                        mHelpers.Clear();
                        mHelpers.AddRange(helpers);
                    }

                    // The first argument is true while fewer rows are held than the server's
                    // total: with 40 of 45 loaded it is true, and with 45 of 45 it is false.
                    mRecyclerView.NotifyLoadCompleted(mHelpers.Count < r.TotalRowCount, true);

                    if (action == LoadAction.More)
                        mAdapter.NotifyItemRangeInserted(lastIndex, helpers.Count);
                    else
                        mAdapter.NotifyDataSetChanged();

                    //第一次加载或重新加载数据后判断是否为空
                    if (action == LoadAction.Create)
                    {
                        // An empty first page shows the empty view and leaves the list hidden.
                        if (mHelpers.Count == 0)
                        {
                            mEmptyView.Visibility = ViewStates.Visible;
                            return;
                        }

                        mRecyclerView.Visibility = ViewStates.Visible;
                    }
                });
            });
        }

        /// <summary>
        /// Binds each HelperInfo to a helper_list_item row: nickname, address, a gender badge, the
        /// distance from the search origin and the avatar.
        /// </summary>
        class Adapter : RecyclerViewX.AdapterX<HelperInfo, Adapter.ViewHolder>
        {
            LocationInfo mLocation;
            public Adapter(Context context, IList<HelperInfo> datasource, LocationInfo location)
                : base(context, datasource)
            {
                mLocation = location;
            }

            protected override int GetLayoutId(int viewType)
            {
                return Resource.Layout.helper_list_item;
            }

            protected override void OnBindHolder(ViewHolder holder, int position)
            {
                var helper = DataSource[position];

                holder.UserNickName.Text = helper.UserNickName;
                holder.Address.Text = helper.Address;
                // Rows are recycled, so each branch sets the badge's visibility explicitly; any
                // gender other than male or female hides it.
                switch (helper.UserGender)
                {
                    case Genders.Male:
                        holder.UserGender.Visibility = ViewStates.Visible;
                        holder.UserGender.SetBackgroundResource(Resource.Drawable.male_bg_shape);
                        holder.UserGender.SetImageResource(Resource.Drawable.ic_male_tiny);
                        break;
                    case Genders.Female:
                        holder.UserGender.Visibility = ViewStates.Visible;
                        holder.UserGender.SetBackgroundResource(Resource.Drawable.female_bg_shape);
                        holder.UserGender.SetImageResource(Resource.Drawable.ic_female_tiny);
                        break;
                    default:
                        holder.UserGender.Visibility = ViewStates.Gone;
                        break;
                }

                // Distance is measured from the location the list was searched around to the
                // helper's coordinates, and it is shown after the prefix "约".
                double distance = LocationManager.GetDistance(mLocation.Latitude, mLocation.Longitude, helper.Latitude, helper.Longitude);
                holder.Distance.Text = "约" + AppUtils.FormatDistance(distance);

                // A blank image URL falls back to the bundled default avatar; otherwise the image
                // is loaded remotely at the square size USER_IMAGE_SIZE.
                if (helper.UserImageUrl.IsNullOrBlank())
                    holder.UserImage.SetImageResource(Resource.Drawable.ic_user_c);
                else
                    ImageLoader.Remote(holder.UserImage, helper.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
            }

            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new ViewHolder(itemView);
            }

            /// <summary>
            /// Each property carries the view id it is bound to in helper_list_item.
            /// </summary>
            public new class ViewHolder : RecyclerView.ViewHolder
            {
                [ViewAttribute(Resource.Id.ivUserImage)]
                public ImageView UserImage { get; set; }
                [ViewAttribute(Resource.Id.tvNickName)]
                public TextView UserNickName { get; set; }
                [ViewAttribute(Resource.Id.ivGender)]
                public ImageView UserGender { get; set; }
                [ViewAttribute(Resource.Id.tvAddress)]
                public TextView Address { get; set; }
                [ViewAttribute(Resource.Id.tvDistance)]
                public TextView Distance { get; set; }

                public ViewHolder(View itemView) :
                    base(itemView)
                { }
            }
        }
    }
}
