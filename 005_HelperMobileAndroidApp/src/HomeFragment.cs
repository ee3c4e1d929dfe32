/*
 * Runs the home page fragment: a header with the current address, a horizontal strip of nearby
 * helpers and an unread-message tip, above a paged list of the user's tasks. Location comes from
 * LocationManager or from LocationActivity via OnActivityResult, and each valid fix feeds
 * FindHelper, which posts a helper search and refills mHelpers; a five-minute timer repeats this
 * quietly. FetchTask loads tasks ten at a time into mTasks, driven by view creation, token
 * changes, pager visibility and the refresh, load-more and retry events wired in BindViewEvents.
 * LocalNotification pushes edit mTasks in place and update the unread count, and OnDestroy unbinds
 * them and stops the timer.
 */
namespace Helper.Mobile.Android.App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Android.Views;
    using global::Android.Widget;
    using Helper.Mobile.Android.App.Adapter;
    using Helper.Mobile.Android.App.Tasks;
    using Helper.Mobile.Android.App.Widget;
    using Helper.Mobile.Location;
    using Helper.Mobile.Tasks;
    using Helper.Mobile.User;
    using Helper.Mobile.ViewBind;
    using Java.Lang;
    using global::Android.Support.V4.Widget;
    using global::Android.Support.V7.Widget;
    using Helper.Mobile.Android.App.Msg;
    using Helper.Mobile.Message;
    using Helper.PushMsg;
    using Helper;
    using System.Timers;

    [ContentView(Resource.Layout.home)]
    public partial class HomeFragment : BaseFragment, ILocalNotifyReceiver
    {
        /// <summary>
        /// Period of the background location refresh in milliseconds: 5000 * 60 = 300000, so the
        /// timer in OnViewCreated fires every five minutes.
        /// </summary>
        const int __FIND_HELPER_INTERVAL = 5000 * 60;
        /// <summary>
        /// Request code handed to LocationActivity; OnActivityResult reads a picked location back
        /// only when this code comes with an Ok result.
        /// </summary>
        const int __REQUEST_LOCATION = 2;
        /// <summary>
        /// Page size of the task list; a pull-up for page 3 asks for rows from (3 - 1) * 10 = 20,
        /// ten rows at most.
        /// </summary>
        const int __MAX_ROW_NUM = 10;

        [View(Resource.Id.refresh_layout)]
        SwipeRefreshLayout mRefreshLayout;
        /// <summary>
        /// The header widgets from here to mTaskMsgTips carry no View attribute: InitHeaderView
        /// finds them in the inflated header layout.
        /// </summary>
        TextView mTvAddress;
        TextView mHelperNum;
        TextView mHelperEmptyView;
        RecyclerView mRvHelpers;
        Button mBtnAdd;
        TextView mTaskMsgTips;
        [View(Resource.Id.lv_home)]
        LoadMoreListView mLvTask;

        [View(Resource.Id.tv_empty_view)]
        TextView mEmptyView;
        [View(Resource.Id.loading_view)]
        View mLoadingView;
        [View(Resource.Id.error_view)]
        ErrorView mErrorView;

        [View(Resource.Id.login_view)]
        View mLoginView;
        [View(Resource.Id.btn_login)]
        Button mBtnLogin;

        LocationInfo mLocationInfo;
        List<HelperInfo> mHelpers;
        HelperAdapter mHelperAdapter;
        /// <summary>
        /// Becomes true on the first FindHelper call and is not cleared in this class, so after
        /// that OnViewCreated and the visibility setter stop starting location, and only the timer
        /// and the address picker search again.
        /// </summary>
        bool mIsFindHelper;
        /// <summary>
        /// True while a FetchTask request is out; token and visibility changes skip a new refresh
        /// while it is set, but the list's own pull and retry events do not check it.
        /// </summary>
        bool mIsFetchTask;

        /// <summary>
        /// 1-based index of the last requested task page; MoreLoading increments it before the
        /// request, and a Refresh or any successful non-pull-up load resets it to 1.
        /// </summary>
        int mPageIndex;
        Adapter mTaskAdapter;
        List<UserTask> mTasks;
        Timer mTimer;
        /// <summary>
        /// Unread accepted and comment messages, kept by CheckTaskMsg and read by the tip's click
        /// handler.
        /// </summary>
        int mTaskMsgCount;

        public override void OnViewCreated(View view, global::Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            mRefreshLayout.SetColorSchemeResources(
                 global::Android.Resource.Color.HoloOrangeLight,
                 global::Android.Resource.Color.HoloBlueLight,
                 global::Android.Resource.Color.HoloGreenLight,
                 global::Android.Resource.Color.HoloRedLight);

            // Must run before the helper strip is set up, since mRvHelpers and the other header
            // fields are assigned only there.
            InitHeaderView();
            mHelpers = new List<HelperInfo>();
            mRvHelpers.SetLayoutManager(new LinearLayoutManager(Activity) { Orientation = LinearLayoutManager.Horizontal });
            // FindHelper refills this same mHelpers list in place and then calls
            // NotifyDataSetChanged rather than building a new adapter.
            mRvHelpers.SetAdapter(mHelperAdapter = new HelperAdapter(Activity, mHelpers));
            mRvHelpers.HasFixedSize = true;

            mTasks = new List<UserTask>();
            mTaskAdapter = new Adapter(Activity, mTasks);
            mLvTask.Adapter = mTaskAdapter;

            // Needs mHelperAdapter created above, since it subscribes to its ItemClick.
            BindViewEvents();
            // Writes to mTaskMsgTips, which exists only after InitHeaderView.
            CheckTaskMsg();
            if (!mIsFindHelper)
            {
                StartLocation();
            }

            // One timer per fragment instance: if the view is created again, the existing timer
            // keeps running and no second one is made.
            if (mTimer == null)
            {
                mTimer = new Timer(__FIND_HELPER_INTERVAL);
                // Elapsed is raised on a thread-pool thread, so the search is posted to the UI
                // thread and run in background mode, which leaves the header texts alone on
                // failure.
                mTimer.Elapsed += (a, b) =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        StartLocation(isBackground: true);
                    });
                };

                mTimer.Start();
            }

            // A fetch starts only when the page is visible to the user; otherwise the visibility
            // setter starts it once the pager shows this page.
            if (UserToken.CurrentToken.IsValid)
            {
                if (!mIsFetchTask && this.UserVisibleHint)
                {
                    FetchTask(LoadAction.Refresh);
                }
            }
            else
            {
                mTasks.Clear();
                mTaskAdapter.NotifyDataSetChanged();
            }

            if (UserToken.CurrentToken.IsValid)
            {
                mLoginView.Visibility = ViewStates.Gone;
            }
            else
            {
                mLoginView.Visibility = ViewStates.Visible;
            }

            // Receives the eight listed actions through ILocalNotifyReceiver.OnNotifyReceive until
            // OnDestroy unbinds them.
            LocalNotification.Bind(this, LocalNotification.NOTIFY_TASK_ACCEPTED,
                                         LocalNotification.NOTIFY_TASK_COMMENT,
                                         LocalNotification.NOTIFY_MSG_READ,
                                         LocalNotification.SYNC_MESSAGE_TASK,
                                         LocalNotification.TASK_NEW,
                                         LocalNotification.TASK_COMMENT_SEND,
                                         LocalNotification.TASK_EXPAND_EXPIRES,
                                         LocalNotification.TASK_ASSIGNED);
        }

        void InitHeaderView()
        {
            // Inflated without a parent and added as the task list's header, so the list reports
            // it as position 0 and the item-click handler subtracts one.
            var root = Activity.LayoutInflater.Inflate(Resource.Layout.home_header, null);
            mTvAddress = root.FindViewById<TextView>(Resource.Id.tv_address);
            mHelperNum = root.FindViewById<TextView>(Resource.Id.tv_help_num);
            mRvHelpers = root.FindViewById<RecyclerView>(Resource.Id.lv_helpers);
            mHelperEmptyView = root.FindViewById<TextView>(Resource.Id.tv_empty_view);
            mBtnAdd = root.FindViewById<Button>(Resource.Id.btn_add_task);
            mTaskMsgTips = root.FindViewById<TextView>(Resource.Id.tv_task_msg_tips);
            // Hidden until CheckTaskMsg finds unread messages.
            mTaskMsgTips.Visibility = ViewStates.Gone;
            mLvTask.AddHeaderView(root);

            mBtnAdd.Click += (a, b) =>
            {
                NewTaskActivity.Start(Activity, mLocationInfo);
            };

            // Tapping the empty or failed helper placeholder retries the search; FindHelper
            // disables it while a foreground search runs, so taps during a search do nothing.
            mHelperEmptyView.Click += (a, b) => FindHelper();

            mTvAddress.Click += (a, b) =>
                {
                    // Opens the location picker; the chosen location returns through
                    // OnActivityResult with __REQUEST_LOCATION.
                    LocationActivity.Strat(Activity, null, __REQUEST_LOCATION);
                };

            mTaskMsgTips.Click += (a, b) =>
                {
                    if (mTaskMsgCount > 0)
                    {
                        UnReadMsgActivity.Start(Activity, UnReadMsgActivity.MsgType.MyTask);
                    }
                };
        }

        void StartLocation(bool isBackground = false)
        {
            // Only a foreground request shows the progress text and disables the address until the
            // callback; background refreshes leave the header as it is.
            if (!isBackground)
            {
                mTvAddress.Text = "正在获取位置……";
                mTvAddress.Enabled = false;
            }

            LocationManager.Start(info =>
            {
                mLocationInfo = info;
                // Re-enabled on every answer, valid or not, so the user can pick a location by
                // hand after a failure.
                mTvAddress.Enabled = true;
                if (mLocationInfo.IsValid)
                {
                    // A valid fix goes straight to a helper search in the same mode; an invalid
                    // one in background mode is dropped silently.
                    FindHelper(isBackground);
                }
                else if (!isBackground)
                {
                    mTvAddress.Text = "获取位置失败";
                    Toast.Show(Activity, "定位失败，无法找到附近的人");
                }
            }, false);
        }

        void FindHelper(bool isBackground = false)
        {
            mIsFindHelper = true;
            // The address shows whatever mLocationInfo holds, whether it came from the locator or
            // from the picker.
            mTvAddress.Text = mLocationInfo.Address;
            if (!isBackground)
            {
                mHelperNum.Text = "附近有...人";
                mHelperEmptyView.Text = "正在搜索附近的人……";
                mHelperEmptyView.Enabled = false;
                mHelperEmptyView.Visibility = ViewStates.Visible;
                mRvHelpers.Visibility = ViewStates.Gone;
            }

            // Asks for at most six helpers near the coordinates, starting at row 0; this search
            // has no paging.
            var request = new FindHelperRequest(Constants.SERVER_TASK_FIND_HELPER)
            {
                AdCode = mLocationInfo.AdCode,
                Latitude = mLocationInfo.Latitude,
                Longitude = mLocationInfo.Longitude,
                StartRowIndex = 0,
                MaxRowNum = 6
            };

            request.PostAsync(response =>
                {
                    // A fragment detached meanwhile has no Activity and drops the answer.
                    Activity?.RunOnUiThread(() =>
                        {
                            // On failure the old helper list stays; only a foreground search shows
                            // the error in the placeholder, which is re-enabled so a tap retries.
                            if (!response.IsSuccess)
                            {
                                if (!isBackground)
                                {
                                    mHelperEmptyView.Enabled = true;
                                    mHelperEmptyView.Text = response.ErrorMessage;
                                }

                                return;
                            }

                            // The list is replaced, not merged, so a background refresh drops
                            // helpers the server no longer returns.
                            mHelpers.Clear();
                            mHelpers.AddRange(response.ToObject<List<HelperInfo>>());
                            mHelperNum.Text = string.Format("附近有{0}人为您提供服务", mHelpers.Count);
                            if (!isBackground)
                            {
                                if (mHelpers.Count < 1)
                                {
                                    mHelperEmptyView.Text = "找不到附近的人，点击重试";
                                    mHelperEmptyView.Enabled = true;
                                }
                                else
                                {
                                    mHelperEmptyView.Visibility = ViewStates.Gone;
                                    mRvHelpers.Visibility = ViewStates.Visible;
                                }

                                // Sized to the helpers exactly: each takes
                                // AppUtils.ToPixels(Activity, 52), so three helpers get three
                                // times that width; background refreshes keep the previous width.
                                mRvHelpers.LayoutParameters.Width = AppUtils.ToPixels(Activity, 52) * mHelpers.Count;
                            }

                            // Runs in both modes, so a background refresh updates the strip's
                            // items even though its visibility is left alone.
                            mHelperAdapter.NotifyDataSetChanged();
                        });
                });
        }

        void FetchTask(LoadAction action)
        {
            // Set here and cleared when the answer comes, failed or not, so later token or
            // visibility changes fetch again.
            mIsFetchTask = true;
            // Pull-down is disabled while the request runs, so a second pull cannot start an
            // overlapping fetch.
            mRefreshLayout.Enabled = false;
            mErrorView.Visibility = ViewStates.Gone;
            mEmptyView.Visibility = ViewStates.Gone;
            if (action == LoadAction.Refresh)
            {
                // Only a full Refresh restarts from page 1 and shows the loading view; pull-down
                // and pull-up show no loading view.
                mPageIndex = 1;
                mLoadingView.Visibility = ViewStates.Visible;
            }

            // Only pull-up uses the page index: with mPageIndex = 2 it requests rows 10 to 19,
            // while Refresh and PullDownRefresh always start at row 0.
            var request = new RequestPaging(Constants.SERVER_USER_TASK)
            {
                StartRowIndex = (action == LoadAction.PullUpRefresh ? mPageIndex - 1 : 0) * __MAX_ROW_NUM,
                MaxRowNum = __MAX_ROW_NUM
            };

            request.PostAsync(r =>
            {
                // A fragment detached meanwhile has no Activity and drops the answer.
                Activity?.RunOnUiThread(() =>
                {
                    mLoadingView.Visibility = ViewStates.Gone;
                    mRefreshLayout.Refreshing = false;
                    if (!r.IsSuccess)
                    {
                        // A failed full refresh shows the error view with its own retry, a failed
                        // pull-up reports to mLvTask through NotifyLoadCompleted(true, false) and
                        // shows a toast, and other actions only toast; mPageIndex is left as it
                        // was in every case.
                        switch (action)
                        {
                            case LoadAction.Refresh:
                                mRefreshLayout.Enabled = false;
                                mErrorView.Visibility = ViewStates.Visible;
                                mErrorView.Text = r.ErrorMessage;
                                break;
                            case LoadAction.PullUpRefresh:
                                mRefreshLayout.Enabled = true;
                                mLvTask.NotifyLoadCompleted(true, false);
                                Toast.Show(Activity, r.ErrorMessage);
                                break;
                            default:
                                mRefreshLayout.Enabled = true;
                                Toast.Show(Activity, r.ErrorMessage);
                                break;
                        }

                        mIsFetchTask = false;
                        return;
                    }

                    var data = r.ToObject<List<UserTask>>();
                    // Pull-up appends the next page; every other action replaces the list and starts
                    // the pages again, so a failed pull-down keeps the pages and their index.
                    if (action != LoadAction.PullUpRefresh)
                    {
                        mPageIndex = 1;
                        mTasks.Clear();
                    }

                    mTasks.AddRange(data);
                    mTaskAdapter.NotifyDataSetChanged();
                    // The first argument says whether rows remain on the server: with 20 tasks
                    // loaded and TotalRowCount 25 it is true, at 25 of 25 it is false.
                    mLvTask.NotifyLoadCompleted(mTasks.Count < r.TotalRowCount, true);
                    mRefreshLayout.Enabled = true;
                    // The empty view depends on the whole list, not just this page, so an empty
                    // last page leaves it hidden.
                    mEmptyView.Visibility = mTasks.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                    mLvTask.SetBackgroundColor(global::Android.Graphics.Color.White);
                    mIsFetchTask = false;
                });
            });
        }

        void BindViewEvents()
        {
            mHelperAdapter.ItemClick += (o, e) =>
            {
                HelperListActivity.Start(Activity, mLocationInfo);
            };

            mRefreshLayout.Refresh += (a, b) =>
            {
                // Pull-down, load-more and retry all require a valid token; without one the event
                // does nothing.
                if (UserToken.CurrentToken.IsValid)
                {
                    FetchTask(LoadAction.PullDownRefresh);
                }
            };

            mLvTask.MoreLoading += (a, b) =>
            {
                if (UserToken.CurrentToken.IsValid)
                {
                    // The page index is advanced before the request, so FetchTask computes the
                    // next page's start row from it.
                    mPageIndex++;
                    FetchTask(LoadAction.PullUpRefresh);
                }
            };

            mLvTask.ErrorRetry += (a, b) =>
            {
                // Retry repeats the pull-up without incrementing mPageIndex, so it asks again for
                // the page that failed.
                if (UserToken.CurrentToken.IsValid)
                {
                    FetchTask(LoadAction.PullUpRefresh);
                }
            };

            mErrorView.RetryClick += (a, b) =>
            {
                if (UserToken.CurrentToken.IsValid)
                {
                    FetchTask(LoadAction.Refresh);
                }
            };

            mLvTask.ItemClick += (o, e) =>
            {
                var position = e.Position - 1; // 排除 Header View Position
                // Clicks outside the task rows are ignored: the header gives -1 here, and any
                // position past the last task is skipped as well.
                if (position < 0 || position >= mTasks.Count)
                {
                    return;
                }

                TaskDetailActivity.Start(Activity, mTasks[position].Id, TaskDetailActivity.TabIndex.Accepter);
            };

            mBtnLogin.Click += (a, b) =>
            {
                LoginActivity.Start(Activity);
            };
        }

        public override void OnActivityResult(int requestCode, int resultCode, global::Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed result is ignored for every request code.
            if (resultCode != (int)global::Android.App.Result.Ok)
            {
                return;
            }

            if (requestCode == __REQUEST_LOCATION)
            {
                // The picked location replaces the located one, and a foreground helper search
                // follows, which also writes its address to the header.
                mLocationInfo = data.GetParcelableExtra(Constants.EXTRA_DATA) as LocationInfo;
                this.FindHelper();
            }
        }

        internal override void OnUserTokenChanged()
        {
            // All view work runs on the UI thread; signing out clears the list at once, while
            // signing in reloads it only if the page is visible and no fetch is pending.
            Activity.RunOnUiThread(() =>
            {
                CheckTaskMsg();
                if (UserToken.CurrentToken.IsValid)
                {
                    if (!mIsFetchTask && this.UserVisibleHint)
                    {
                        FetchTask(LoadAction.Refresh);
                    }
                }
                else
                {
                    mTasks.Clear();
                    mTaskAdapter.NotifyDataSetChanged();
                }

                if (UserToken.CurrentToken.IsValid)
                {
                    mLoginView.Visibility = ViewStates.Gone;
                }
                else
                {
                    mLoginView.Visibility = ViewStates.Visible;
                }
            });
        }

        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }
            set
            {
                base.UserVisibleHint = value;
                // Fires for pager visibility; each time the page is shown, tasks are reloaded
                // unless a fetch is pending. Before the view exists OnViewCreated does this.
                if (value && IsViewCreated)
                {
                    // Each time the page is shown, locating is retried until a helper search has
                    // started once.
                    if (!mIsFindHelper)
                    {
                        StartLocation();
                    }
                    if (UserToken.CurrentToken.IsValid)
                    {
                        if (!mIsFetchTask)
                        {
                            FetchTask(LoadAction.Refresh);
                        }
                    }
                    else
                    {
                        mTasks.Clear();
                        mTaskAdapter.NotifyDataSetChanged();
                    }
                }
            }
        }

        public override void OnDestroy()
        {
            // Unbinds notifications and stops and disposes the timer before the base call, so the
            // timer no longer raises Elapsed and this receiver is no longer bound.
            LocalNotification.UnBind(this);
            if (mTimer != null)
            {
                mTimer.Stop();
                mTimer.Dispose();
            }
            base.OnDestroy();
        }

        void CheckTaskMsg()
        {
            // Counts only unread Accepted and Comment notifications; the tip is hidden whenever
            // the count is zero.
            mTaskMsgCount = UserTaskNotify.CountUnReadMsg(true, TaskNotifyType.Accepted, TaskNotifyType.Comment);
            mTaskMsgTips.Text = string.Format("您有{0}条未读消息", mTaskMsgCount);
            mTaskMsgTips.Visibility = mTaskMsgCount > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        void ILocalNotifyReceiver.OnNotifyReceive(string action, NotifyExtra extra)
        {
            switch (action)
            {
                // A comment the user sent bumps the matching task's comment count; a missing
                // payload or a task not among the loaded pages is ignored.
                case LocalNotification.TASK_COMMENT_SEND:
                    var comment = extra.Get<TaskComment>(Constants.EXTRA_DATA);
                    if (comment == null)
                    {
                        return;
                    }

                    // The same task id can appear twice in the list, so the first is taken.
                    var task = mTasks.FirstOrDefault(x => x.Id == comment.TaskId);
                    if (task == null)
                    {
                        return;
                    }

                    task.CommentNum++;
                    mTaskAdapter.NotifyDataSetChanged();
                    break;
                case LocalNotification.TASK_NEW:
                    var data = extra.Get<UserTask>(Constants.EXTRA_DATA);
                    if (data == null)
                    {
                        return;
                    }

                    // A newly created task goes on top of the list, and the empty view is hidden
                    // since the list now has at least one entry.
                    mTasks.Insert(0, data);
                    Activity.RunOnUiThread(() =>
                        {
                            mEmptyView.Visibility = ViewStates.Gone;
                            mTaskAdapter.NotifyDataSetChanged();
                        });
                    break;
                case LocalNotification.TASK_EXPAND_EXPIRES:
                    var taskId = extra.Get<System.Guid>(Constants.EXTRA_ID);
                    task = mTasks.FirstOrDefault(x => x.Id == taskId);
                    if (task == null)
                    {
                        return;
                    }

                    // An extended task takes its new creation time and expiry, and moves to the top.
                    task.DateCreated = extra.Get<DateTime>(Constants.EXTRA_TIME);
                    task.Expires = extra.Get<int>(Constants.EXTRA_VALUE);
                    mTasks.Remove(task);
                    mTasks.Insert(0, task);
                    mTaskAdapter.NotifyDataSetChanged();
                    break;
                case LocalNotification.TASK_ASSIGNED:
                    // An assignment records the accepter's id and nickname on the matching task.
                    taskId = extra.Get<System.Guid>(Constants.EXTRA_ID);
                    task = mTasks.FirstOrDefault(x => x.Id == taskId);
                    if (task == null)
                    {
                        return;
                    }
                    task.AccepterId = extra.Get<System.Guid>(Constants.EXTRA_VALUE);
                    task.AccepterNickName = extra.Get<string>(Constants.EXTRA_TEXT);
                    mTaskAdapter.NotifyDataSetChanged();
                    break;
                case LocalNotification.NOTIFY_TASK_COMMENT:
                    var commentNotify = extra.Get<TaskCommentNotifyInfo>(Constants.EXTRA_DATA);
                    // Only a comment on a task whose TaskUserId equals the current user's id is
                    // handled; any other leaves the tip and the list unchanged.
                    if (commentNotify == null || commentNotify.TaskUserId != UserToken.CurrentToken.Id)
                    {
                        return;
                    }

                    CheckTaskMsg();
                    commentNotify = extra.Get<TaskCommentNotifyInfo>(Constants.EXTRA_DATA);
                    if (commentNotify == null)
                    {
                        return;
                    }

                    task = mTasks.FirstOrDefault(x => x.Id == commentNotify.TaskId);
                    if (task == null)
                    {
                        return;
                    }

                    task.CommentNum++;
                    mTaskAdapter.NotifyDataSetChanged();
                    break;
                case LocalNotification.NOTIFY_TASK_ACCEPTED:
                    // The unread tip is refreshed before the payload check, so it updates even
                    // when the payload is missing or the task is not loaded.
                    CheckTaskMsg();
                    var acceptedNotify = extra.Get<TaskNotifyInfo>(Constants.EXTRA_DATA);
                    if (acceptedNotify == null)
                    {
                        return;
                    }

                    task = mTasks.FirstOrDefault(x => x.Id == acceptedNotify.TaskId);
                    if (task == null)
                    {
                        return;
                    }

                    task.AccepterNum++;
                    mTaskAdapter.NotifyDataSetChanged();
                    break;
                case LocalNotification.NOTIFY_MSG_READ:
                    CheckTaskMsg();
                    break;
                case LocalNotification.SYNC_MESSAGE_TASK:
                    // Only the unread tip is refreshed, posted to the UI thread.
                    Activity.RunOnUiThread(() =>
                    {
                        CheckTaskMsg();
                    });
                    break;
            }
        }
    }
}
