/*
 * Shows one user's album as a three-column grid, loaded 15 images at a time, and opens a
 * full-screen viewer on tap. FetchData serves the first load, each next page and retries. The page
 * index and server total live in mPageIndex and mTotalRowCount. Images build up in mImages, the
 * same list the adapter reads, so appending to it and notifying the adapter grows the grid. While
 * the grid scrolls, the adapter only draws images already in memory; when the scroll state
 * changes, it rebinds the visible cells and requests remote images once scrolling has stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.Region;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.User
{
    [Activity(Label = "TA的相册", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    [ContentView(Resource.Layout.taxxx_abum)]
    public class TAAlbumActivity : BaseActivity
    {
        /// <summary>
        /// Used as the request size, in the row offset, and in the check for whether another page
        /// can exist.
        /// </summary>
        const int __PAGE_SIZE = 15;
        const int __COL_COUNT = 3;
        [View(Resource.Id.recyclerView)]
        RecyclerViewX mRecyclerView;
        [View(Resource.Id.loadingView)]
        TextView mLoadingView;
        [View(Resource.Id.emptyView)]
        View mEmptyView;
        [View(Resource.Id.error_view)]
        ErrorView mErrorView;
        Guid mUserId;
        /// <summary>
        /// Zero-based page number; page n starts at row n × 15.
        /// </summary>
        int mPageIndex;
        int mTotalRowCount;
        List<ImageInfo> mImages = new List<ImageInfo>();
        Adapter mAdapter;

        /// <summary>
        /// The id travels as a string extra under "extra.id" and is parsed back with
        /// DataConverter.ToGuid in OnActivityCreated.
        /// </summary>
        public static void Start(Activity activity, Guid userId)
        {
            Intent intent = new Intent(activity, typeof(TAAlbumActivity));
            intent.PutExtra("extra.id", userId.ToString());
            activity.StartActivity(intent);
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mUserId = DataConverter.ToGuid(this.Intent.GetStringExtra("extra.id"));
            mRecyclerView.SetLayoutManager(new GridLayoutManager(this, __COL_COUNT));
            // The adapter is given mImages itself, so FetchData only has to append and notify.
            mRecyclerView.SetAdapter(mAdapter = new Adapter(this, mImages));
            BindViewEvents();
            FetchData(LoadAction.Refresh);
        }

        void BindViewEvents()
        {
            mRecyclerView.MoreLoading += (a, b) => FetchData(LoadAction.More);
            // LoadMoreRetry leaves mPageIndex alone, so it re-requests the page that failed rather
            // than skipping to the next.
            mRecyclerView.LoadMoreErrorRetry += (a, b) => FetchData(LoadAction.LoadMoreRetry);
            mAdapter.ItemClick += (o, e) =>
            {
                ShowImage(e.Position);
            };
            mErrorView.RetryButton.Click += (a, b) => FetchData(LoadAction.Refresh);
        }

        void FetchData(LoadAction action)
        {
            // Refresh resets paging and shows only the loading view until the response decides
            // between the grid, the empty view and the error view.
            if (action == LoadAction.Refresh)
            {
                mPageIndex = 0;
                mTotalRowCount = 0;
                mLoadingView.Visibility = ViewStates.Visible;
                mRecyclerView.Visibility = ViewStates.Gone;
                mEmptyView.Visibility = ViewStates.Gone;
                mErrorView.Visibility = ViewStates.Gone;
            }
            else if (action == LoadAction.More)
            {
                mPageIndex++;
            }
            // Applied only to More, because on a refresh the total is still 0. Example: with 30
            // rows in all, after page 1 (rows 15–29), More moves to page 2; 2 × 15 = 30 is not
            // below 30, so it reports the end without a request.
            if (mPageIndex * __PAGE_SIZE >= mTotalRowCount && action == LoadAction.More)
            {
                mRecyclerView.NotifyLoadCompleted(false, true);
                return;
            }
            // Page 2, for example, asks for rows starting at 30, at most 15 of them.
            TAAlbumRequest request = new TAAlbumRequest(Constants.SERVER_TA_ALBUMS)
            {
                StartRowIndex = mPageIndex * __PAGE_SIZE,
                MaxRowNum = __PAGE_SIZE,
                UserId = mUserId
            };
            request.PostAsync(r =>
            {
                RunOnUiThread(() =>
                {
                    // A failed first load replaces the screen with the error view; a failed later
                    // page leaves the grid in place and reports the failure through
                    // NotifyLoadCompleted instead.
                    if (action == LoadAction.Refresh)
                    {
                        mLoadingView.Visibility = ViewStates.Gone;
                        if (!r.IsSuccess)
                        {
                            mErrorView.Visibility = ViewStates.Visible;
                            mErrorView.Text = r.ErrorMessage;
                            return;
                        }
                    }
                    else
                    {
                        if (!r.IsSuccess)
                        {
                            mRecyclerView.NotifyLoadCompleted(true, false);
                            return;
                        }
                    }
                    List<ImageInfo> list = r.ToObject<List<ImageInfo>>();
                    // Refreshed from every successful response; the next More uses it for the
                    // end-of-data check.
                    mTotalRowCount = r.TotalRowCount;
                    if (list.Count > 0)
                    {
                        // Taking the old count first makes the insert notice cover only the new
                        // items. Example: 15 shown plus 15 new gives an insert at 15 of length 15.
                        int pos = mImages.Count;
                        mImages.AddRange(list);
                        mAdapter.NotifyItemRangeInserted(pos, list.Count);
                        // A full page of 15 means another may follow; a shorter page ends paging.
                        mRecyclerView.NotifyLoadCompleted(list.Count >= __PAGE_SIZE, true);
                    }
                    else
                    {
                        mAdapter.NotifyDataSetChanged();
                        mRecyclerView.NotifyLoadCompleted(false, true);
                    }
                    // The grid or the empty view is chosen by the server total, not by how many
                    // items this response held.
                    if (mTotalRowCount > 0)
                    {
                        mRecyclerView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        mEmptyView.Visibility = ViewStates.Visible;
                    }
                });
            });
        }
        /// <summary>
        /// Passes every loaded image URL with the tapped index as the start, plus the thumbnail
        /// size and the grid's current size.
        /// </summary>
        void ShowImage(int position)
        {
            var extra = new ImageExtraInfo()
            {
                Images = mImages.Select(x => x.ImageUrl).ToArray(),
                DefaultIndex = position,
                SmallHeight = Constants.ALBUM_IMAGE_SIZE,
                SmallWidth = Constants.ALBUM_IMAGE_SIZE,
                SmallViewHeight = mRecyclerView.Height,
                SmallViewWidth = mRecyclerView.Width
            };
            ImageViewerActivity.Start(this, extra);
        }
        class Adapter : RecyclerViewX.AdapterX<ImageInfo, Adapter.ViewHolder>
        {
            public bool IsSelecting { get; set; }
            public Adapter(Context context, IList<ImageInfo> datasource) : base(context, datasource)
            {

            }

            public override int ItemCount
            {
                get
                {
                    // One position more than there are images. OnBindHolder hides that trailing
                    // cell: with 4 images there are 5 positions, and position 4 is hidden.
                    return base.ItemCount + 1;
                }
            }
            protected override ViewHolder OnCreateHolder(View itemView, int viewType)
            {
                return new ViewHolder(itemView, viewType);
            }

            protected override int GetLayoutId(int viewType)
            {
                return Resource.Layout.taxxx_album_item;
            }

            public override int GetItemViewType(int position)
            {
                return 0;
            }

            protected override void OnBindHolder(ViewHolder holder, int position)
            {
                // Covers the extra trailing cell and any position outside the list.
                if (position < 0 || position >= DataSource.Count)
                {
                    holder.ItemView.Visibility = ViewStates.Gone;
                    return;
                }
                holder.ItemView.Visibility = ViewStates.Visible;
                var item = DataSource[position];
                // While scrolling, only the in-memory copy at the album thumbnail size is drawn;
                // the remote load waits until scrolling stops.
                if (!IsScrolling)
                {
                    ImageLoader.Remote(holder.ImageView, item.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE);
                }
                else
                {
                    ImageLoader.Memory(holder.ImageView, ImageLoader.ParseImageUrl(item.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE), null);
                }
            }

            /// <summary>
            /// When the scroll state changes, the visible holders are rebound by the same rules as
            /// OnBindHolder, so cells drawn from memory while scrolling get their remote images
            /// once scrolling stops.
            /// </summary>
            public override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
            {
                base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);

                foreach (var vh in GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex))
                {
                    int pos = vh.AdapterPosition;
                    // AdapterPosition can be -1 for a holder with no position, and it can also
                    // point at the extra trailing cell; both are hidden.
                    if (pos < 0 || pos >= DataSource.Count)
                    {
                        vh.ItemView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        vh.ItemView.Visibility = ViewStates.Visible;
                        var item = DataSource[pos];
                        if (!IsScrolling)
                        {
                            ImageLoader.Remote(vh.ImageView, item.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE);
                        }
                        else
                        {
                            ImageLoader.Memory(vh.ImageView, ImageLoader.ParseImageUrl(item.ImageUrl, Constants.ALBUM_IMAGE_SIZE, Constants.ALBUM_IMAGE_SIZE), null);
                        }
                    }

                }
            }
            public class ViewHolder : RecyclerView.ViewHolder
            {
                [Helper.Mobile.ViewBind.View(Resource.Id.content)]
                public ImageView ImageView { get; private set; }
                public ViewHolder(View itemView, int viewType) : base(itemView)
                {
                    // Fills the ImageView property from the View attribute on the inflated item
                    // layout.
                    ViewBinder.Bind(itemView, this);
                }
            }
        }
    }
}
