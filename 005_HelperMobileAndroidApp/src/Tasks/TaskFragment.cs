/*
 * Shows a paged list of tasks near the user, with a header holding a new-task banner, an
 * unread-comment tip and an accepted-task badge, plus pull-to-refresh, load-more and an inline
 * comment box. An Init load first waits for a location from LocationManager and stores it; after
 * that, Refresh and LoadMore reuse its AdCode. mIsTaskLoading lets only one request run at a time.
 * Local notifications bound on creation recount badges, mark tasks as accepted, insert comments,
 * show the banner or filter out disliked tasks, all by changing the mTasks list shared with the
 * adapter. Touching outside the comment box or pressing Back dismisses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Tasks;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Tasks
{
	[ContentView(Resource.Layout.task_fragment)]
	public class TaskFragment : BaseFragment, ILocalNotifyReceiver
	{
		/// <summary>
		/// Page size; a page's first row is (page − 1) × 10.
		/// </summary>
		private const int MAX_ROW_COUNT = 10;
		/// <summary>
		/// One-based page number; MoreLoading increments it before fetching.
		/// </summary>
		private int mPageIndex = 1;
		/// <summary>
		/// List position of the task being commented on; it stays -1 until the first comment
		/// starts, and the Showing handler skips scrolling while it is negative.
		/// </summary>
		private int mCommentPosition = -1;

		#region UI组件
		[View(Resource.Id.layout_root)]
		private global::Android.Views.View mViewRoot;
		private global::Android.Views.View mViewAccepted;
		private TextView mTvMsgTips;
		private TextView mTvNewTaskBroadcast;
		private TextView mTvBadgeAccepted;
		[View(Resource.Id.refresh_layout)]
		private global::Android.Support.V4.Widget.SwipeRefreshLayout mRefreshLayout;
		[View(Resource.Id.list_view)]
		private TaskListView mListView;
		[View(Resource.Id.tv_empty)]
		private TextView mEmptyView;
		[View(Resource.Id.layout_loading)]
		private global::Android.Views.View mLoadingView;
		[View(Resource.Id.view_error)]
		private ErrorView mErrorView;

		[View(Resource.Id.input_comment)]
		private CommentInputView mCommentInput;
		#endregion UI组件

		/// <summary>
		/// Set when Fetch starts and cleared in the request callback; while it is true, Fetch
		/// returns without queuing anything.
		/// </summary>
		private bool mIsTaskLoading;
		private List<Task> mTasks;
		private TaskListView.TaskAdapter mAdapter;
		/// <summary>
		/// Null until the first location callback; GetDistance returns an empty string until then.
		/// </summary>
		private LocationInfo mLocation;
		/// <summary>
		/// Unread counts that decide whether tapping the header items opens the unread-message
		/// list.
		/// </summary>
		private int mCommentMsgCount;
		private int mAcceptedTaskCount;

		/// <summary>
		/// Height of the row being commented on, as reported by the adapter event; it sets the
		/// scroll offset when the comment box shows.
		/// </summary>
		private int mCommentItemHeight;

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			mTasks = new List<Task>();
			mAdapter = new TaskListView.TaskAdapter(Activity, mTasks, GetDistance);
			mListView.Adapter = mAdapter;
			mRefreshLayout.SetColorSchemeResources(global::Android.Resource.Color.HoloBlueBright, global::Android.Resource.Color.HoloGreenLight, global::Android.Resource.Color.HoloOrangeLight, global::Android.Resource.Color.HoloRedLight);
			// Order matters: InitHeaderView creates the header views that the Check methods below
			// write to.
			InitComment();
			InitHeaderView();

			BindViewEvents();

			CheckCommentMsg();
			CheckTaskAcceptedMsg();

			Fetch(LoadAction.Init);

			// Bound once here and unbound in OnDestroy.
			LocalNotification.Bind(this, LocalNotification.NOTIFY_TASK_NEARBY_BROADCAST
				, LocalNotification.NOTIFY_TASK_COMMENT
				, LocalNotification.NOTIFY_TASK_ASSIGNED
				, LocalNotification.NOTIFY_MSG_READ
				, LocalNotification.SYNC_MESSAGE_TASK
				, LocalNotification.TASK_ACCEPTED
				, LocalNotification.TASK_COMMENT_SEND
				, LocalNotification.USER_DONT_LIKE_ADD);
		}

		

		private void Fetch(LoadAction action)
		{
			if (mIsTaskLoading)
				return;
			mIsTaskLoading = true;
			// Pull-to-refresh is disabled while loading so that a swipe can't start a second
			// request.
			mRefreshLayout.Enabled = false;
			mEmptyView.Visibility = global::Android.Views.ViewStates.Gone;
			mErrorView.Visibility = global::Android.Views.ViewStates.Gone;
			

			if (action == LoadAction.Init)
			{
				mPageIndex = 1;
				mLoadingView.Visibility = global::Android.Views.ViewStates.Visible;
				// Init makes its request only inside the location callback, so mLocation is set
				// before DoFetch reads its AdCode.
				LocationManager.Start((location) =>
				{
					mLocation = location;
					DoFetch(action);
				});
			}
			else
			{
				DoFetch(action);
			}
		}

		private void DoFetch(LoadAction action)
		{
			new TaskRequest(Constants.SERVER_TASK_LIST)
			{
				AdCode = mLocation.AdCode,
				StartRowIndex = (action == LoadAction.LoadMore ? mPageIndex - 1 : 0) * MAX_ROW_COUNT,
				MaxRowNum = MAX_ROW_COUNT
			}.PostAsync(r =>
			{
				// Cleared on the request callback before switching to the UI thread, so a new
				// Fetch may start before this result is drawn. A fragment detached meanwhile has no
				// Activity and drops the result.
				mIsTaskLoading = false;
				// When Activity is null, the `?.` skips this block, so the result is never drawn.
				Activity?.RunOnUiThread(() =>
				{
					mLoadingView.Visibility = global::Android.Views.ViewStates.Gone;
					mRefreshLayout.Refreshing = false;
					if (!r.IsSuccess)
					{
						switch (action)
						{
							// A failed first load shows the error view and leaves refresh
							// disabled; only its retry button starts a new Init.
							case LoadAction.Init: //加载失败
								mRefreshLayout.Enabled = false;
								mErrorView.Visibility = global::Android.Views.ViewStates.Visible;
								mErrorView.Text = r.ErrorMessage;
								break;
							case LoadAction.LoadMore: //加载更多
								mRefreshLayout.Enabled = true;
								// The footer is set to a failed state; mPageIndex keeps its
								// incremented value, so ErrorRetry fetches the same page again.
								mListView.NotifyLoadCompleted(true, false);
								Toast.Show(Activity, r.ErrorMessage);
								break;
							default://更新提示
								mRefreshLayout.Enabled = true;
								Toast.Show(Activity, r.ErrorMessage);
								break;
						}
						return;
					}
					var tasks = r.ToObject<List<Task>>();
					// Init and Refresh replace the list, start the pages again and hide the new-task
					// banner; LoadMore appends. A failed refresh keeps the pages and their index.
					if (action != LoadAction.LoadMore)
					{
						mPageIndex = 1;
						mTasks.Clear();
						mTvNewTaskBroadcast.Visibility = global::Android.Views.ViewStates.Gone;
					}
					mTasks.AddRange(tasks);
					// More remain while the loaded count is below the server total; for example,
					// 20 loaded of 25 keeps load-more on.
					mListView.NotifyLoadCompleted(mTasks.Count < r.TotalRowCount, true);
					mAdapter.NotifyDataSetChanged();
					mRefreshLayout.Enabled = true;
					// The empty view appears only after a successful load that leaves no tasks.
					mEmptyView.Visibility = mTasks.Count > 0 ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
				});
			});
		}

		/// <summary>
		/// 初始化ListView头部，仅在onCreate调用1次
		/// </summary>
		private void InitHeaderView()
		{
			// Inflated and added as a header, so it takes list position 0 and shifts task rows
			// down by one.
			var header = LayoutInflater.From(Context).Inflate(Resource.Layout.task_list_header, null);
			mListView.AddHeaderView(header);

			mTvNewTaskBroadcast = header.FindViewById<TextView>(Resource.Id.tv_new_task); //任务广播
			mTvMsgTips = header.FindViewById<TextView>(Resource.Id.tv_msg_tips);//评论，吐槽
			mViewAccepted = header.FindViewById(Resource.Id.item_my_accepted);//我接的任务
			mTvBadgeAccepted = header.FindViewById<TextView>(Resource.Id.tv_badge_accepted);

			mTvNewTaskBroadcast.Visibility = ViewStates.Gone;
			mTvMsgTips.Visibility = ViewStates.Gone;
			mTvBadgeAccepted.Visibility = ViewStates.Gone;
			mListView.SetHeaderDividersEnabled(false);

			// With unread accepted-task messages, this opens the unread list; otherwise it hides
			// the badge and opens the accepted-task screen.
			mViewAccepted.Click += (a, b) =>
			{
				if (mAcceptedTaskCount > 0)
				{
					Msg.UnReadMsgActivity.Start(Activity, Msg.UnReadMsgActivity.MsgType.MyAcceptTask);
				}
				else
				{
					mTvBadgeAccepted.Visibility = ViewStates.Gone; //点击以后清除接单红点
					StartActivity(new global::Android.Content.Intent(Activity, typeof(User.UserAcceptedTaskActivity)));
				}
			};

			mTvNewTaskBroadcast.Click += (a, b) =>
			{
				// A tap during a load would be dropped by Fetch, so the banner stays for later.
				if (mIsTaskLoading)
					return;
				// The spinner is turned on by hand because this refresh does not come from a
				// swipe.
				mRefreshLayout.Refreshing = true;
				Fetch(LoadAction.Refresh);
				mTvNewTaskBroadcast.Visibility = ViewStates.Gone;
			};

			mTvMsgTips.Click += (a, b) =>
			{
				if (mCommentMsgCount > 0)
				{
					Msg.UnReadMsgActivity.Start(Activity, Msg.UnReadMsgActivity.MsgType.TaskComment);
				}
				else
				{
					mTvMsgTips.Visibility = ViewStates.Gone;
				}
			};
		}

		/// <summary>
		/// 加载ListView事件
		/// </summary>
		private void BindViewEvents()
		{
			// A swipe calls Fetch directly; when a load is already running, the call is dropped.
			mRefreshLayout.Refresh += (a, b) =>
			{
				Fetch(LoadAction.Refresh);
			};
			mListView.MoreLoading += (a, b) =>
			{
				mPageIndex++;
				Fetch(LoadAction.LoadMore);
			};
			// Retries the failed page without incrementing mPageIndex.
			mListView.ErrorRetry += (a, b) =>
			{
				Fetch(LoadAction.LoadMore);
			};
			mErrorView.RetryButton.Click += (a, b) =>
			{
				Fetch(LoadAction.Init);
			};

			mAdapter.TaskItemEvent += (o, e) =>
			{
				switch (e.EventType)
				{
					case TaskListView.EventType.Accept: //接单
						TaskAcceptActivity.Start(Activity, e.Task);
						break;
					case TaskListView.EventType.Comment: //发表评论
						// Expired or already assigned tasks do not open the comment box.
						if (e.Task.IsExpired || e.Task.IsAssigned)
							return;
						mCommentPosition = e.Position;
						mCommentItemHeight = e.ItemHeight;
						mCommentInput.Show(e.Task, e.TaskComment);
						break;
					case TaskListView.EventType.DontLike: //不喜欢
						TaskDontLikeActivity.Start(Activity, e.Task.Title, e.Task.UserId, e.Task.UserNickName);
						break;
					case TaskListView.EventType.Complaint:// 举报
						ComplaintActivity.Start(Activity, e.Task.Id, ComplaintType.Task);
						break;

				}
			};
		}

		private void InitComment()
		{
			mCommentInput.Showing += (a, b) =>
			{
				if (mCommentPosition < 0 || mCommentInput.IsKeyboardShowing)
					return;
				var bottom = mViewRoot.MeasuredHeight - mCommentInput.MeasuredHeight;
				// Adds 1 for the header row; the offset puts the row's bottom edge just above the
				// comment box, for example root 1000, input 200 and item 150 give a top of 650.
				mListView.SmoothScrollToPositionFromTop(mCommentPosition + 1, bottom - mCommentItemHeight);
			};
			mCommentInput.Saved += (o, e) =>
			{
				// Two loaded tasks can share an Id if paging returns overlapping rows, so the
				// first is taken.
				var task = mTasks.FirstOrDefault(x => x.Id == e.Data.TaskId);
				if (task == null)
					return;
				// The new comment goes first and the count goes up, matching the notification path
				// for TASK_COMMENT_SEND.
				task.Comments.Insert(0, e.Data);
				task.CommentNum++;
				mAdapter.NotifyDataSetChanged();
			};
		}

		public override void DispatchTouch(MotionEvent e)
		{
			base.DispatchTouch(e);
			// After normal dispatch, a touch outside the box's window rectangle hides the keyboard
			// and dismisses the box.
			if (mCommentInput.Visibility == ViewStates.Visible)
			{
				int[] location = new int[2];
				mCommentInput.GetLocationInWindow(location);
				int left = location[0];
				int top = location[1];
				int bottom = top + mCommentInput.Height;
				int right = left + mCommentInput.Width;

				var x = e.GetX();
				var y = e.GetY();

				if (x >= left && x <= right && y >= top && y <= bottom)
				{
					// 点击的是输入框区域，保留点击EditText的事件
				}
				else
				{
					AppUtils.HideKeyboard(Activity.CurrentFocus);
					mCommentInput.Dismiss(true, null);
				}
			}
		}

		public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			//还没创建视图先调用父类OnKeyDown方法会crash
			if (IsViewCreated && keyCode == Keycode.Back && mCommentInput.Visibility == ViewStates.Visible)
			{
				mCommentInput.Dismiss(true, null);
				return true;
			}
			return base.OnKeyDown(keyCode, e);
		}

		/// <summary>
		/// 格式化距离
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private string GetDistance(Task data)
		{
			if (mLocation == null)
				return string.Empty;

			// Distance between the task's coordinates and the stored location, formatted for
			// display.
			return AppUtils.FormatDistance(LocationManager.GetDistance(data.Latitude, data.Longitude, mLocation.Latitude, mLocation.Longitude));
		}

		public override void OnDestroy()
		{
			// Unbinding stops notifications from reaching the fragment after it is destroyed.
			LocalNotification.UnBind(this);
			base.OnDestroy();
		}

		/// <summary>
		/// 检查未读消息
		/// </summary>
		private void CheckCommentMsg()
		{
			mCommentMsgCount = Mobile.User.UserTaskNotify.CountUnReadMsg(false, TaskNotifyType.Comment);
			if (mCommentMsgCount > 0)
			{
				// The tip shows the count, and the header tap opens the unread comment list while
				// the count is above zero.
				mTvMsgTips.Text = string.Format("您有{0}条未读消息", mCommentMsgCount);
				mTvMsgTips.Visibility = ViewStates.Visible;
			}
			else
			{
				mTvMsgTips.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// 检查接任务消息
		/// </summary>
		private void CheckTaskAcceptedMsg()
		{
			mAcceptedTaskCount = Mobile.User.UserTaskNotify.CountUnReadMsg(false, TaskNotifyType.OtherAcceptSelfTask);
			if (mAcceptedTaskCount > 0)
			{
				mTvBadgeAccepted.Visibility = ViewStates.Visible;
				mTvBadgeAccepted.Text = mAcceptedTaskCount.ToString();
			}
			else
			{
				mTvBadgeAccepted.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Each case changes only tasks already loaded; events for tasks not in mTasks are ignored.
		/// </summary>
		void ILocalNotifyReceiver.OnNotifyReceive(string action, Mobile.Message.NotifyExtra extra)
		{
			switch (action)
			{
				case LocalNotification.TASK_ACCEPTED:
					{
						// Get returns a Guid, so taskId is null only when extra itself is null.
						var taskId = extra?.Get<Guid>("extra.id");
						if (taskId == null)
							return;
						var task = mTasks.FirstOrDefault(x => x.Id == taskId);
						if (task == null)
							return;
						task.IsSelfAccepted = true;
						mAdapter.NotifyDataSetChanged();
						break;
					}
				case LocalNotification.TASK_COMMENT_SEND:
					{
						var comment = extra?.Get<TaskComment>("extra.data");
						if (comment == null)
							return;
						var task = mTasks.FirstOrDefault(x => x.Id == comment.TaskId);
						if (task == null)
							return;
						task.Comments.Insert(0, comment);
						task.CommentNum++;
						mAdapter.NotifyDataSetChanged();
						break;
					}
				case LocalNotification.NOTIFY_TASK_NEARBY_BROADCAST: //任务广播
					{
						if (mTvNewTaskBroadcast != null)
						{
							mTvNewTaskBroadcast.Visibility = ViewStates.Visible;
						}
						break;
					}
				case LocalNotification.NOTIFY_TASK_COMMENT: //任务评论
					{
						var ntfComment = extra?.Get<PushMsg.TaskCommentNotifyInfo>("extra.data");
						// Skipped when the task's user id equals the current user's id; other
						// comments recount the tip even if the task isn't loaded.
						if (ntfComment == null || ntfComment.TaskUserId == Mobile.User.UserToken.CurrentToken.Id)
							return;
						CheckCommentMsg();

						var task = mTasks.FirstOrDefault(x => x.Id == ntfComment.TaskId);
						if (task == null)
							return;
						task.Comments.Insert(0, TaskComment.Parse(ntfComment));
						task.CommentNum++;
						mAdapter.NotifyDataSetChanged();
						break;
					}
				case LocalNotification.NOTIFY_TASK_ASSIGNED: //任务被选中
					{
						CheckTaskAcceptedMsg();
						break;
					}
				case LocalNotification.NOTIFY_MSG_READ: //信息已读
					{
						CheckCommentMsg();
						CheckTaskAcceptedMsg();
						break;
					}
				case LocalNotification.SYNC_MESSAGE_TASK:
					{
						// This case posts both recounts to the UI thread.
						Activity.RunOnUiThread(() =>
						{
							CheckCommentMsg();
							CheckTaskAcceptedMsg();
						});
						break;
					}
				case LocalNotification.USER_DONT_LIKE_ADD:
					{
						var tag = extra?.Get<string>("extra.text");
						var blackUserId = extra?.Get<Guid?>("extra.id");
						if (mTasks.Count > 0)
						{
							// A task stays only when its title differs from the tag and its user
							// id differs from the given id; the list is rebuilt in place because
							// the adapter holds this instance.
							var list = mTasks.Where(x => x.Title != tag && x.UserId != blackUserId).Select(x => x).ToList();
							mTasks.Clear();
							mTasks.AddRange(list);
							// Reapplies the current HasMore so the footer matches the shorter
							// list.
							mListView.NotifyLoadCompleted(mListView.HasMore, true); //重设已加载全部的显示
							mAdapter.NotifyDataSetChanged();
						}
						break;
					}
			}
		}
	}
}
