/*
 * Lists the service requests that a given user has called, 10 per page, in a load-more list, and
 * opens a task's detail page on tap. Paging is one-based here: a refresh sets page 1, MoreLoading
 * increments the page before calling FetchTask, and the row offset is (page − 1) × 10. A
 * successful response replaces the list on a refresh and appends to it on More. The adapter then
 * redraws, and the list is told whether rows remain by comparing the loaded count with the server
 * total. Row images are bound on every bind but loaded only while the list is not scrolling.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.User
{
    [Activity(Label = "TA呼叫的服务", ScreenOrientation = ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.taxxx_task)]
    public class TATaskActivity : BaseActivity
    {
        const int __MAX_ROW_NUM = 10;
        [View(Resource.Id.task_list)]
        LoadMoreListView mLvTask;
        [View(Resource.Id.empty)]
        TextView mEmptyView;
        [View(Resource.Id.loading)]
        View mLoadingView;
        [View(Resource.Id.error_view)]
        ErrorView mErrorView;
        Guid mUserId;
        Adapter mAdapter;
        /// <summary>
        /// Shared with the adapter, so changes here followed by NotifyDataSetChanged are what the
        /// list shows.
        /// </summary>
        List<TATask> mTasks;
        int mPageIndex;

        public static void Start(Context context, Guid userId)
        {
            var intent = new Intent(context, typeof(TATaskActivity));
            intent.PutExtra("extra.id", userId.ToString());
            context.StartActivity(intent);
        }


        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mUserId = DataConverter.ToGuid(this.Intent.GetStringExtra("extra.id"));
            // Built before the adapter, because the adapter is given this list to read from.
            mTasks = new List<Mobile.User.TATask>();
            mAdapter = new Adapter(this, mTasks);
            mLvTask.Adapter = mAdapter;
            mLvTask.EmptyView = mEmptyView;
            BindViewEvents();
            FetchTask(LoadAction.Refresh);
        }

        void FetchTask(LoadAction action)
        {
            // Hidden at the start of every fetch, so a retry from the error view clears the old
            // message.
            mErrorView.Visibility = ViewStates.Gone;
            if (action == LoadAction.Refresh)
            {
                // Page 1 gives a row offset of 0.
                mPageIndex = 1;
                mLoadingView.Visibility = ViewStates.Visible;
                mLvTask.Visibility = ViewStates.Gone;
            }
            RequestPaging<Guid> request = new RequestPaging<Guid>(Constants.SERVER_USER_TA_TASK)
            {
                Value = mUserId,
                StartRowIndex = (mPageIndex - 1) * __MAX_ROW_NUM,
                MaxRowNum = __MAX_ROW_NUM
            };
            request.PostAsync(r =>
            {
                RunOnUiThread(() =>
                {
                    // Hidden for every action; the list's own footer handles state for More.
                    mLoadingView.Visibility = ViewStates.Gone;
                    if (!r.IsSuccess)
                    {
                        // Only Refresh and More are passed in this class, so the default branch is
                        // not reached here. A failed refresh shows the full error view; a failed
                        // More keeps the rows already loaded.
                        switch (action)
                        {
                            case LoadAction.Refresh:
                                mErrorView.Visibility = ViewStates.Visible;
                                mErrorView.Text = r.ErrorMessage;
                                break;
                            case LoadAction.More:
                                mLvTask.NotifyLoadCompleted(true, false);
                                Toast.Show(this, r.ErrorMessage);
                                break;
                            default:
                                Toast.Show(this, r.ErrorMessage);
                                break;
                        }
                        return;
                    }
                    var tasks = r.ToObject<List<TATask>>();
                    // Refresh drops the old rows so that reloading does not duplicate them.
                    if (action != LoadAction.More)
                    {
                        mTasks.Clear();
                    }
                    mTasks.AddRange(tasks);
                    mAdapter.NotifyDataSetChanged();
                    // Example: with 25 rows in all, 20 loaded means more remain; after the third
                    // page, 25 loaded ends paging.
                    mLvTask.NotifyLoadCompleted(mTasks.Count < r.TotalRowCount,true);
                });
            });
        }
        void BindViewEvents()
        {
            mLvTask.ItemClick += (o, e) =>
             {
                 TaskDetailActivity.Start(this, mTasks[e.Position].Id, TaskDetailActivity.TabIndex.Accepter);
             };
            mLvTask.MoreLoading += (a, b) =>
            {
                // Incremented here and not in FetchTask, so ErrorRetry, which calls FetchTask
                // directly, re-requests the same page that failed.
                mPageIndex++;
                FetchTask(LoadAction.More);
            };
            mLvTask.ErrorRetry += (a, b) => FetchTask(LoadAction.More);
            mErrorView.RetryClick += (a, b) => FetchTask(LoadAction.Refresh);
        }
        class Adapter : BaseListAdapter<TATask, Adapter.ViewHolder>
        {
            public Adapter(Context context, IList<TATask> datasource) : base(context, datasource)
            {
            }

            protected override int LayoutId => Resource.Layout.taxxx_item;

            /// <summary>
            /// Runs once per new holder. The click handler reads holder.Position at click time, so
            /// it still points at the right task after the row is reused.
            /// </summary>
            protected override void OnViewCreated(ViewHolder holder, int position)
            {
                base.OnViewCreated(holder, position);
                holder.Images.ImageWidth = holder.Images.ImageHeight = Constants.TASK_IMAGE_SIZE_DEFAULT;
                holder.Images.ImageViewWidth = holder.Images.ImageViewHeight = AppUtils.ToPixels(Context, 40);
                holder.AccepterName.Click += (a, b) =>
                {
                    var item = this[holder.Position];
                    if (item.IsAssigned)
                    {
                        // AccepterId is read only for assigned tasks.
                        UserDetailActivity.Start(Context, item.AccepterId.Value);
                    }
                };
            }
            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                var item = this[holder.Position];
                holder.Title.Text = item.Title;
                holder.Content.Text = item.Content;
                holder.Time.Text = DataConverter.TextSinceNow(item.DateCreated);
                // An assigned task shows its accepter's name; an unassigned one shows the
                // remaining-time text instead.
                if (item.IsAssigned)
                {
                    holder.AccepterName.Visibility = ViewStates.Visible;
                    holder.AccepterName.Text = item.AccepterViewText;
                    holder.RemainTime.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.AccepterName.Visibility = ViewStates.Gone;
                    // Cleared so a reused row keeps no old accepter text while hidden.
                    holder.AccepterName.Text = null;
                    holder.RemainTime.Visibility = ViewStates.Visible;
                    holder.RemainTime.Text = item.RemainTimeText;
                }
                // Images are bound on every bind, but loading waits until scrolling stops;
                // OnScrollStateChanged then loads the visible rows.
                holder.Images.BindImages(item.Images);
                if (!IsScrolling)
                {
                    holder.Images.LoadImages();
                }
            }
            public override void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
            {
                base.OnScrollStateChanged(state, firstVisibleItemIndex, lastVisibileItemIndex);
                if (!IsScrolling)
                {
                    foreach (var vh in GetViewHolders(firstVisibleItemIndex, lastVisibileItemIndex))
                    {
                        vh.Images.LoadImages();
                    }
                }
            }

            public class ViewHolder : BaseListAdapter<TATask, ViewHolder>.BaseViewHolder
            {
                [View(Resource.Id.task_title)]
                public TextView Title;
                [View(Resource.Id.task_content)]
                public TextView Content;
                [View(Resource.Id.task_details_assigned_userName)]
                public TextView AccepterName;
                [View(Resource.Id.task_time)]
                public TextView Time;
                [View(Resource.Id.task_images)]
                public Helper.Mobile.Android.App.Widget.ImageList Images;
                [View(Resource.Id.task_details_assignment_message)]
                public TextView RemainTime { get; set; }
            }
        }
    }
}
