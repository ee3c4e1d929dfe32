/*
 * Shows one task fetched from the server by id, with the poster's profile, content, images,
 * distance, expiry, and two tabs listing comments and accepters above a bottom bar for commenting
 * or accepting. Start packs the id and the opening tab into the intent, and OnActivityCreated
 * reads them back, wires the view events, starts location and fetches the task. The fetch callback
 * stores mTask and BindTaskDetail fills every view, then runs the same update methods (assign
 * state, tab, bottom bar, countdown) that later events call again. Location and fetch can finish
 * in either order, so both call BindDistance. Local notifications for accepted and assigned tasks
 * change mTask in place and refresh through those methods, and OnDestroy unbinds them and stops
 * the countdown timer.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Timers;

namespace Helper.Mobile.Android.App.Tasks
{
    //查看详情
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize,
        Label = "查看详情")]
    [ContentView(Resource.Layout.Activity_Task_detail)]
    public class TaskDetailActivity : BaseActivity, ILocalNotifyReceiver
    {
        /// <summary>
        /// The two tabs. Accepter has the value 0, which is also the fallback when the intent
        /// carries no tab extra, so a plain Start opens the accepter list.
        /// </summary>
        public enum TabIndex
        {
            Accepter,
            Comment
        }

        /// <summary>
        /// Shown only while the task is assigned; UpdateTaskAssignState toggles it together with
        /// mTvAccepterName.
        /// </summary>
        [View(Resource.Id.mTvAssigned)]
        private TextView mTvAssigned { get; set; }

        #region ViewBinds

        //倒计时
        [View(Resource.Id.mTvWaiting)]
        private TextView mTvWaiting;

        //用户图像
        [View(Resource.Id.mIvUserImage)]
        private ImageView mIvUserImage;

        //用户昵称
        [View(Resource.Id.mTvUserNickName)]
        private TextView mTvUserNickName;

        //用户电话
        [View(Resource.Id.mTvPhone)]
        private TextView mTvPhone;

        //line
        [View(Resource.Id.mLine)]
        private View mLine;

        //浏览次数
        [View(Resource.Id.mTvViewCount)]
        private TextView mTvViewCount;

        //的意见次数
        [View(Resource.Id.mTvBadCount)]
        private TextView mTvBadCount;

        //标题
        [View(Resource.Id.mTvTitle)]
        private TextView mTvTitle;

        //内容
        [View(Resource.Id.mTvContent)]
        private TextView mTvContent;

        //任务图片
        [View(Resource.Id.mImageGrid)]
        private ImageGrid mImageGrid;

        //位置
        [View(Resource.Id.mTvAddress)]
        private TextView mTvAddress;

        //时间
        [View(Resource.Id.mTvTime)]
        private TextView mTvTime;

        //任务过期时间
        [View(Resource.Id.mTvRemainTime)]
        private TextView mTvRemainTime;

        //评论界面
        [View(Resource.Id.mTabComment)]
        private View mTabComment;

        //接单界面
        [View(Resource.Id.mTabAccepter)]
        private View mTabAccepter;

        //评论人数
        [View(Resource.Id.mTvCommentNum)]
        private TextView mTvCommentNum;

        //接单人数
        [View(Resource.Id.mTvAccepterNum)]
        private TextView mTvAccepterNum;

        //评论
        [View(Resource.Id.mTvTabCommentTitle)]
        private TextView mTvTabCommentTitle;

        //接
        [View(Resource.Id.mTvTabAccepterTitle)]
        private TextView mTvTabAccepterTitle;

        //底部评论列表
        [View(Resource.Id.mLvComment)]
        private ListView mLvComment;

        //底部接单者列表
        [View(Resource.Id.mLvAccepter)]
        private ListView mLvAccepter;

        //加载界面
        [View(Resource.Id.mLoadingView)]
        private View mLoadingView;

        //错误界面
        [View(Resource.Id.mErrorView)]
        private ErrorView mErrorView;

        //“我要评论/我要接单”布局
        [View(Resource.Id.mBottomView)]
        private View mBottomView;

        //“我要评论”
        [View(Resource.Id.mCommentInput)]
        private CommentInputView mCommentInput;

        //“我要接单”
        [View(Resource.Id.mBtnAccept)]
        private Button mBtnAccept;

        /// <summary>
        /// Holds AccepterViewText once the task is assigned; a tap opens the accepter's user detail
        /// when AccepterId is set.
        /// </summary>
        [View(Resource.Id.mTvAccepterName)]
        private TextView mTvAccepterName { get; set; }

        #endregion ViewBinds

        /// <summary>
        /// True when the loaded task's UserId equals the current user's id. Set in BindTaskDetail,
        /// it decides whether the phone, bad count, countdown and assigned notifications apply and
        /// hides the bottom bar on the Accepter tab.
        /// </summary>
        private bool mIsSelfTask;

        //任务ID
        private Guid mId;

        //任务实体
        private Task mTask;

        //所在位置
        private LocationInfo mLocation;

        //评论列表适配器
        private CommentAdapter mCommentAdapter;

        /// <summary>
        /// Built over mTask.Accepters itself, so adding to or reordering that list followed by
        /// NotifyDataSetChanged refreshes the rows.
        /// </summary>
        private AccepterAdapter mAccepterAdapter;

        //当前界面
        private TabIndex mTabIndex;

        /// <summary>
        /// Both colours are read once in OnActivityCreated; UpdateTabState paints the selected
        /// tab's title and count blue and the other gray.
        /// </summary>
        private global::Android.Graphics.Color mTabColorGray;
        private global::Android.Graphics.Color mTabColorBlue;

        //倒计时Timer
        private System.Timers.Timer mTimer;

        //延长任务过期时间对话框
        private OptionDialog mExpandExpiresDialog;

        /// <summary>
        /// The tab last applied to the views. It stays null until the first UpdateTabState call,
        /// which lets the starting tab be applied even when it equals mTabIndex.
        /// </summary>
        private TabIndex? mShownTabIndex;

        /// <summary>
        /// The id goes in as a string under extra.id and the tab as an int under extra.value;
        /// OnActivityCreated reads both keys back and converts them.
        /// </summary>
        public static void Start(global::Android.Content.Context context, Guid taskId, TabIndex index = TabIndex.Accepter)
        {
            var intent = new global::Android.Content.Intent(context, typeof(TaskDetailActivity));
            intent.PutExtra("extra.id", taskId.ToString());
            intent.PutExtra("extra.value", (int)index);
            context.StartActivity(intent);
        }

        /// <summary>
        /// When the id extra gives Guid.Empty the screen toasts and finishes before any view event,
        /// location or request is started, so no later method runs with an empty id.
        /// </summary>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            mId = Intent.GetStringExtra("extra.id").ToGuid();
            // A missing tab extra reads as 0, which is TabIndex.Accepter.
            mTabIndex = (TabIndex)Intent.GetIntExtra("extra.value", 0);
            if (mId == Guid.Empty)
            {
                Toast.Show(this, "请求参数错误");
                this.Finish();
                return;
            }

            mTabColorGray = this.Resources.GetColor(Resource.Color.Text_lightgray);
            mTabColorBlue = this.Resources.GetColor(Resource.Color.Text_blue);

            mCommentInput.IsAutoHidden = false;
            // The countdown stays hidden and untappable until UpdateWaiting shows it for the
            // poster's own task.
            mTvWaiting.Visibility = ViewStates.Gone;
            mTvWaiting.Enabled = false;

            // Events are wired before the fetch starts, so the retry button of the error view
            // already works if the first request fails.
            BindViewEvents();
            StartLocation();
            FetchTask();

            // Registers for the two actions handled in OnNotifyReceive; OnDestroy removes this
            // binding.
            LocalNotification.Bind(this, "local.task.accepted", "local.task.assigned");
        }

        //请求任务
        private void FetchTask()
        {
            // Also used by the retry button, so it first clears a previous error before showing
            // the loading view.
            mErrorView.Visibility = ViewStates.Gone;
            mLoadingView.Visibility = ViewStates.Visible;

            new Request<Guid>(Constants.SERVER_TASK_DETAIL, Guid.Empty)
            {
                Value = mId
            }.PostAsync((r) =>
            {
                // The response handling is posted to the UI thread with RunOnUiThread because
                // every branch below changes views.
                RunOnUiThread(() =>
                {
                    mLoadingView.Visibility = ViewStates.Gone;

                    //请求结果
                    if (!r.IsSuccess)
                    {
                        // On failure mTask keeps its previous value, which is null on the first
                        // load; the menu handler checks for that before using it.
                        mErrorView.Text = r.ErrorMessage;
                        mErrorView.Visibility = ViewStates.Visible;
                        return;
                    }
                    // The whole screen is rebuilt from the new object, so a retry after an error
                    // fills every view the same way as a first success.
                    mTask = r.ToObject<Task>();
                    BindTaskDetail();
                });
            });
        }

        //获取当前位置
        private void StartLocation()
        {
            // Each location result is stored and the distance text is rebuilt; if the task has not
            // arrived yet BindDistance returns and the later task binding uses the stored
            // location.
            LocationManager.Start((r) =>
            {
                mLocation = r;
                BindDistance();
            }, false);
        }

        #region 界面布局

        //根据数据源，绑定界面布局内容
        private void BindTaskDetail()
        {
            //判断是否是当前用户的任务
            mIsSelfTask = mTask.UserId == UserToken.CurrentToken.Id;

            //底部评论列表
            mCommentInput.Setup(mTask);

            //用户昵称
            mTvUserNickName.Text = mTask.UserNickName;

            //头像
            if (mTask.UserImageUrl.IsNullOrBlank())
            {
                // A null or blank image URL falls back to the launcher icon; otherwise the avatar
                // loads remotely at USER_IMAGE_SIZE by USER_IMAGE_SIZE.
                mIvUserImage.SetImageResource(Resource.Drawable.ic_launcher);
            }
            else
            {
                ImageLoader.Remote(mIvUserImage, mTask.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
            }

            //号码
            if (!mIsSelfTask && mTask.AccepterId == UserToken.CurrentToken.Id && !mTask.UserPhone.IsNullOrBlank())
            {
                // The phone and its separator show only when the current user is the task's
                // accepter but not its poster, and the phone is not blank; the tap handler checks
                // the accepter and phone conditions again before dialing.
                mTvPhone.Visibility = ViewStates.Visible;
                mLine.Visibility = ViewStates.Visible;
                mTvPhone.Text = mTask.UserPhone;
            }
            else
            {
                mTvPhone.Visibility = ViewStates.Gone;
                mLine.Visibility = ViewStates.Gone;
                mTvPhone.Text = string.Empty;
            }

            //图片
            mImageGrid.BindImages(mTask.Images);
            // Images are bound to the grid first and then loaded, in that order.
            mImageGrid.LoadImages();

            //标题
            mTvTitle.Text = mTask.Title;

            //内容
            mTvContent.Text = mTask.Content;

            //创建时间
            mTvTime.Text = mTask.DateCreated.TextSinceNow();

            //浏览人数
            mTvViewCount.Text = mTask.ViewCountText;

            //反对数
            if (mIsSelfTask)
            {
                // Only the poster sees the bad count; for anyone else the view is hidden and its
                // text is left unset.
                mTvBadCount.Text = mTask.BadCountText;
            }
            else
            {
                mTvBadCount.Visibility = ViewStates.Gone;
            }

            //距离信息
            BindDistance();

            //评论人数
            mTvCommentNum.Text = mTask.CommentNum.ToString();

            //接单人数
            mTvAccepterNum.Text = mTask.AccepterNum.ToString();

            //评论列表
            mCommentAdapter = new CommentAdapter(this, mTask.Comments, () =>
            {
                //最后响应
                return !mTask.IsAssigned && !mTask.IsExpired;//评论列表中“回复功能”是否可用
            });
            // The reply predicate is evaluated each time a row binds, so reply links follow later
            // changes to IsAssigned or IsExpired once the adapter is notified, which
            // UpdateBottomViewState does at its end.
            mLvComment.Adapter = mCommentAdapter;

            //接单者列表
            mAccepterAdapter = new AccepterAdapter(this, mTask.Accepters, mTask);
            // The adapter also gets mTask so each row can compare its user with the task's
            // AccepterId.
            mLvAccepter.Adapter = mAccepterAdapter;

            //任务状态（未分配/已分配）
            UpdateTaskAssignState();

            //根据当前界面状态（评论/接单）来显示界面布局
            UpdateTabState(mTabIndex);

            //个人呼叫则显示“倒计时界面”
            if (mIsSelfTask)
            {
                // The countdown applies only to the poster's own task; for other users mTvWaiting
                // stays hidden as set at creation.
                UpdateWaiting();
            }
        }

        //更新任务状态
        private void UpdateTaskAssignState()
        {
            // Assigned tasks show the assigned label and accepter name and hide both time texts;
            // unassigned tasks show the creation time and let UpdateExpiredState decide the
            // remaining-time text. Called at binding, after extending the expiry and on an
            // assigned notification.
            if (mTask.IsAssigned)
            {
                mTvAssigned.Visibility = ViewStates.Visible;
                mTvAccepterName.Visibility = ViewStates.Visible;
                mTvRemainTime.Visibility = ViewStates.Gone;
                mTvTime.Visibility = ViewStates.Gone;
                mTvAccepterName.Text = mTask.AccepterViewText;
            }
            else
            {
                mTvTime.Visibility = ViewStates.Visible;
                mTvTime.Text = mTask.DateCreated.TextSinceNow();
                mTvAssigned.Visibility = ViewStates.Gone;
                mTvAccepterName.Visibility = ViewStates.Gone;
                UpdateExpiredState();
            }
        }

        //更新任务过期状态
        private void UpdateExpiredState()
        {
            // Three cases: expired shows a fixed expired text, a positive Expires shows
            // RemainTimeText, and Expires of zero or less on a task that is not expired hides the
            // view.
            if (mTask.IsExpired)
            {
                mTvRemainTime.Visibility = ViewStates.Visible;
                mTvRemainTime.Text = "已过期";
            }
            else if (mTask.Expires > 0)
            {
                mTvRemainTime.Visibility = ViewStates.Visible;
                mTvRemainTime.Text = mTask.RemainTimeText;
            }
            else
            {
                mTvRemainTime.Visibility = ViewStates.Gone;
            }
        }

        //更新倒计时状态
        private void UpdateWaiting()
        {
            // Assigned hides the countdown and releases the timer; expired shows it enabled, so a
            // tap can extend, and releases the timer; otherwise it shows it disabled, writes the
            // text now and starts a timer only when none exists, so repeated calls never stack
            // timers.
            if (mTask.IsAssigned)
            {
                mTvWaiting.Visibility = ViewStates.Gone;
                if (mTimer != null)
                {
                    mTimer.Stop();
                    mTimer.Dispose();
                    mTimer = null;
                }
                return;
            }

            mTvWaiting.Visibility = ViewStates.Visible;
            if (mTask.IsExpired)
            {
                mTvWaiting.Enabled = true;
                mTvWaiting.Text = "呼叫已过期，点击延长时间";
                if (mTimer != null)
                {
                    mTimer.Stop();
                    mTimer.Dispose();
                    mTimer = null;
                }
                return;
            }
            else
            {
                mTvWaiting.Enabled = false;
                SetWaitingText();

                if (mTimer == null)
                {
                    //实例化Timer类
                    mTimer = new System.Timers.Timer(1000);

                    //到达时间的时候执行事件
                    mTimer.Elapsed += new ElapsedEventHandler((a, b) =>
                    {
                        RunOnUiThread(() =>
                        {
                            SetWaitingText();
                        });
                    });
                    mTimer.Start();
                }
            }
        }

        //“倒计时界面”数据
        private void SetWaitingText()
        {
            // Runs on each tick as well, so a task that expires while the screen is open switches
            // to the expired state here and becomes tappable without another UpdateWaiting call.
            if (mTask.IsExpired)
            {
                mTvWaiting.Enabled = true;
                // The timer is released here, so UpdateWaiting creates a new one when the request
                // is extended.
                if (mTimer != null)
                {
                    mTimer.Stop();
                    mTimer.Dispose();
                    mTimer = null;
                }
                mTvWaiting.Text = "呼叫已过期，点击延长时间";
                return;
            }

            // Remaining time is DateCreated plus Expires minutes minus now. For example created
            // 10:00 with Expires 90 and now 10:15 gives 1:15:00, shown as "呼叫等待 (01:15:00)".
            var timespan = mTask.DateCreated.AddMinutes(mTask.Expires) - DateTime.Now;

            var caption = "呼叫等待 (";
            // TimeSpan.Hours runs 0 to 23, so whole days are written separately: 1 day 2 h 3 min 4
            // s shows as "呼叫等待 (1天02:03:04)".
            if (timespan.Days >= 1)
                caption += string.Format("{0}天", timespan.Days);
            caption += string.Format("{0}:{1}:{2})",
                timespan.Hours.ToString().PadLeft(2, '0'),
                timespan.Minutes.ToString().PadLeft(2, '0'),
                timespan.Seconds.ToString().PadLeft(2, '0'));
            mTvWaiting.Text = caption;
        }

        //绑定位置信息
        private void BindDistance()
        {
            // Called from both the location callback and the task binding, so it returns quietly
            // until the task exists.
            if (mTask == null)
            {
                return;
            }
            if (mLocation == null)
            {
                // Without a location fix only the task's city is shown.
                mTvAddress.Text = mTask.City;
                return;
            }

            //计算距离
            var distance = LocationManager.GetDistance(
                mTask.Latitude,
                mTask.Longitude,
                mLocation.Latitude,
                mLocation.Longitude);

            // The city followed by the distance between the task's and the device's coordinates,
            // formatted by AppUtils.FormatDistance inside the bracketed text.
            mTvAddress.Text = string.Format("{0}(距您约{1})", mTask.City, AppUtils.FormatDistance(distance));
        }

        #endregion 界面布局

        //事件绑定
        private void BindViewEvents()
        {
            // Every tap, the content long-press and the retry are routed to OnViewClick, which
            // picks the action by the sender's view id.
            mTvWaiting.Click += OnViewClick;
            mIvUserImage.Click += OnViewClick;
            mTvUserNickName.Click += OnViewClick;
            mTvPhone.Click += OnViewClick;
            mTvAccepterName.Click += OnViewClick;
            mTvAddress.Click += OnViewClick;
            mTvContent.LongClick += OnViewClick;
            mTabComment.Click += OnViewClick;
            mTabAccepter.Click += OnViewClick;
            mBtnAccept.Click += OnViewClick;
            mErrorView.RetryClick += OnViewClick;

            mLvAccepter.ItemClick += (o, e) =>
            {
                // The row position indexes mTask.Accepters directly; this matches the list rows
                // because the adapter is built over the same list.
                var info = mTask.Accepters[e.Position];

                UserDetailActivity.Start(this, info.UserId, mIsSelfTask, !mTask.IsAssigned, mTask.Id);
            };

            //评论回调
            mCommentInput.Saved += (o, e) =>
            {
                // The new comment goes to the front of the shared list and the count is raised by
                // one, matching the top row the list scrolls to below.
                mTask.Comments.Insert(0, e.Data);
                mTask.CommentNum += 1;
                mTvCommentNum.Text = mTask.CommentNum.ToString();

                mCommentAdapter.NotifyDataSetChanged();
                mLvComment.PostDelayed(() =>
                {
                    // The selection is posted with a short delay so the list has rebound after the
                    // insert before it scrolls to the new first row.
                    mLvComment.SetSelection(0);
                }, 20);

                // Other screens learn of the new comment through this broadcast, which carries the
                // comment under extra.data.
                LocalNotification.Send("local.task.comment.send",
                    new NotifyExtra() { { "extra.data", e.Data } });
            };
        }

        //控件点击事件
        private void OnViewClick(object sender, EventArgs e)
        {
            // A sender that is not a View maps to -1 and matches no case. The retry button reports
            // the id btn_retry.
            switch ((sender as View)?.Id ?? -1)
            {
                case Resource.Id.btn_retry:
                    FetchTask();
                    break;

                case Resource.Id.mIvUserImage:
                case Resource.Id.mTvUserNickName://跳往用户详情
                    // The third argument is true when the current user is the task's accepter.
                    UserDetailActivity.Start(this,
                        mTask.UserId,
                        mTask.AccepterId == UserToken.CurrentToken.Id,
                        false);
                    break;

                case Resource.Id.mTvPhone://拨打电话
                    // The accepter and phone conditions are checked again here before dialing.
                    if (mTask.AccepterId == UserToken.CurrentToken.Id && !mTask.UserPhone.IsNullOrBlank())
                    {
                        AppUtils.CallPhone(mTask.UserPhone);
                    }
                    break;

                case Resource.Id.mTvAccepterName://跳往接单者详情
                    // AccepterId is nullable; with no accepter the tap does nothing.
                    if (mTask.AccepterId != null)
                    {
                        UserDetailActivity.Start(this,
                            mTask.AccepterId.Value,
                            mIsSelfTask,
                            !mTask.IsAssigned,
                            mTask.Id);
                    }
                    break;

                case Resource.Id.mTvContent://长按“任务内容”
                    CopyContent(mTask.Content);
                    break;

                case Resource.Id.mTvWaiting://点击“倒计时”
                    // mTvWaiting is enabled only in the expired state, and a disabled view does
                    // not raise Click, so this is reached only for an expired task.
                    ExpandTaskExpiresTime();
                    break;

                case Resource.Id.mTvAddress://查看地图
                    MapActivity.Start(this, mTask);
                    break;

                case Resource.Id.mTabComment:
                    UpdateTabState(TabIndex.Comment);
                    break;

                case Resource.Id.mTabAccepter:
                    UpdateTabState(TabIndex.Accepter);
                    break;

                case Resource.Id.mBtnAccept:
                    TaskAcceptActivity.Start(this, mTask);
                    break;
            }
        }

        //拉长任务过期时间对话框
        private void ExpandTaskExpiresTime()
        {
            // The options dialog is built once on first use and reused; each option's Id is the
            // value from TaskExpiresInfo, which is sent as the minutes.
            if (mExpandExpiresDialog == null)
            {
                mExpandExpiresDialog = new OptionDialog(this);

                var options = TaskExpiresInfo.GetAll();
                mExpandExpiresDialog.AddRange(
                    options.Select(x => new ListItemInfo() { Id = x.Value, Text = x.Text }));

                mExpandExpiresDialog.OptionSelected += (o, e) =>
                {
                    // A loading dialog covers the request and is dismissed in the callback before
                    // either branch runs.
                    var dialog = LoadingDialog.ShowDialog(this, null, false);
                    var minutes = e.SelectedItem.Id;

                    new TaskExpandExpiresRequest(Constants.SERVER_TASK_EXPEND_EXPIRES)
                    {
                        Id = mTask.Id,
                        Minutes = minutes
                    }
                    .PostAsync((r) =>
                    {
                        RunOnUiThread(() =>
                        {
                            dialog.Dismiss();
                            if (!r.IsSuccess)
                            {
                                Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                                return;
                            }

                            // The server's response text is parsed as the new creation time and
                            // the chosen minutes become Expires, so the countdown restarts from
                            // the server's time with the new length.
                            mTask.DateCreated = DataConverter.ToDateTime(r.ResponseText);
                            mTask.Expires = minutes;

                            // Refresh the bottom bar before the countdown, because an expired task
                            // hides the bar and a newly extended one shows it again; then the time
                            // and remaining-time texts.
                            UpdateBottomViewState();
                            UpdateWaiting();
                            UpdateTaskAssignState();

                            // Broadcasts the task id, new creation time and minutes so other
                            // screens can update the same task.
                            LocalNotification.Send("local.task.expand.expires",
                                new NotifyExtra()
                                {
                                    { "extra.id", mTask.Id },
                                    { "extra.time", mTask.DateCreated },
                                    { "extra.value", minutes }
                                });
                        });
                    });
                };
            }
            mExpandExpiresDialog.Show();
        }

        //(更新)根据用户点击界面切换
        private void UpdateTabState(TabIndex index)
        {
            // mShownTabIndex is null on the first call, so the tab chosen at start is always applied.
            // Later taps on the tab that is already shown do nothing.
            if (mShownTabIndex != null && mShownTabIndex.Value == index)
            {
                return;
            }

            // mTabIndex and mShownTabIndex stay equal after every applied switch.
            // UpdateBottomViewState reads mTabIndex.
            mShownTabIndex = mTabIndex = index;

            // Only the Comment branch sets mBottomView visible; in both cases
            // UpdateBottomViewState below makes the final visibility decision.
            switch (mTabIndex)
            {
                case TabIndex.Comment://点击 “评论”
                    mLvComment.Visibility = ViewStates.Visible;
                    mLvAccepter.Visibility = ViewStates.Gone;
                    mCommentInput.Visibility = ViewStates.Visible;
                    mBtnAccept.Visibility = ViewStates.Gone;
                    mBottomView.Visibility = ViewStates.Visible;

                    mTvAccepterNum.SetTextColor(mTabColorGray);
                    mTvCommentNum.SetTextColor(mTabColorBlue);

                    mTvTabAccepterTitle.SetTextColor(mTabColorGray);
                    mTvTabCommentTitle.SetTextColor(mTabColorBlue);

                    mTabComment.SetBackgroundResource(Resource.Drawable.bg_white_title_underline);
                    mTabAccepter.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
                    break;

                case TabIndex.Accepter://点击 “接”
                    mLvComment.Visibility = ViewStates.Gone;
                    mLvAccepter.Visibility = ViewStates.Visible;
                    mCommentInput.Visibility = ViewStates.Gone;
                    mBtnAccept.Visibility = ViewStates.Visible;

                    mTvAccepterNum.SetTextColor(mTabColorBlue);
                    mTvCommentNum.SetTextColor(mTabColorGray);

                    mTvTabAccepterTitle.SetTextColor(mTabColorBlue);
                    mTvTabCommentTitle.SetTextColor(mTabColorGray);

                    mTabComment.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
                    mTabAccepter.SetBackgroundResource(Resource.Drawable.bg_white_title_underline);
                    break;
            }
            // Runs after every applied switch, so the bar and the accept button match the tab just
            // shown.
            UpdateBottomViewState();
        }

        //任务状态：已分配或已过期时
        private void UpdateBottomViewState()
        {
            // Assigned or expired tasks hide the bar on both tabs. Otherwise it is hidden only for
            // the poster on the Accepter tab, and on that tab the button is disabled once the user
            // has accepted. For example a non-poster who accepted sees the bar with a disabled
            // "您已接单" button.
            if (mTask.IsAssigned || mTask.IsExpired)
            {
                mBottomView.Visibility = ViewStates.Gone;
            }
            else
            {
                mBottomView.Visibility = (mIsSelfTask && mTabIndex == TabIndex.Accepter) ?
                    ViewStates.Gone : ViewStates.Visible;

                if (mTabIndex == TabIndex.Accepter && mTask.IsSelfAccepted)
                {
                    mBtnAccept.Text = "您已接单";
                    mBtnAccept.Enabled = false;
                }
                else
                {
                    mBtnAccept.Text = "我要接单";
                    mBtnAccept.Enabled = true;
                }
            }
            // Rebinding the comment rows re-runs the reply predicate, so reply links vanish once
            // the task is assigned or expired.
            mCommentAdapter.NotifyDataSetChanged();
        }

        //文本复制
        private void CopyContent(string text)
        {
            // A new one-option dialog is created on each call; selecting the option copies the
            // text and toasts.
            var dialog = new OptionDialog(this);
            dialog.Add(new ListItemInfo() { Id = 1, Text = "复制" });
            dialog.OptionSelected += (a, b) =>
            {
                AppUtils.CopyToClipboard(text);
                Toast.Show(this, "已复制");
            };
            dialog.Show();
        }

        #region menu菜单

        //右上角状态栏菜单
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The menu holds the dislike and complaint actions handled below.
            this.MenuInflater.Inflate(Resource.Menu.task_detail, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        //菜单点击事件
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Before the task has loaded the menu actions have no data, so they fall through to
            // the base handling.
            if (mTask == null)
            {
                return base.OnOptionsItemSelected(item);
            }

            switch (item.ItemId)
            {
                case Resource.Id.action_task_dont_like:
                    TaskDontLikeActivity.Start(this,
                        mTask.Title,
                        mTask.UserId,
                        mTask.UserNickName);
                    break;

                case Resource.Id.action_task_complaint:
                    ComplaintActivity.Start(this, mTask.Id, ComplaintType.Task);
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        #endregion menu菜单

        //释放资源（本地广播和倒计时）
        protected override void OnDestroy()
        {
            // The notification binding is removed before the timer stops, so no notification
            // handler runs during teardown.
            LocalNotification.UnBind(this);
            if (mTimer != null)
            {
                mTimer.Stop();
                mTimer.Dispose();
            }
            base.OnDestroy();
        }

        //界面触摸事件处理
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // On a press, a touch outside the comment input's window rectangle hides the keyboard
            // and dismisses the input; the press is still dispatched, so the tapped view handles
            // it too. For example an input at left 0, top 1500, size 1080 by 150 counts y from
            // 1500 to 1650 as inside.
            if (ev.Action == MotionEventActions.Down && mCommentInput != null)
            {
                int[] location = new int[2];
                mCommentInput.GetLocationInWindow(location);//获取在整个屏幕内的绝对坐标

                int left = location[0];
                int top = location[1];
                int bottom = top + mCommentInput.Height;
                int right = left + mCommentInput.Width;

                float x = ev.GetX();
                float y = ev.GetY();
                if (x >= left && x <= right && y >= top && y <= bottom)
                {
                    return base.DispatchTouchEvent(ev);
                }

                AppUtils.HideKeyboard(this.CurrentFocus);
                mCommentInput.Dismiss(false, null);

                return base.DispatchTouchEvent(ev);
            }
            // Other actions go to the window first and to OnTouchEvent only when nothing consumed
            // them.
            if (this.Window.SuperDispatchTouchEvent(ev))
            {
                return true;
            }
            return this.OnTouchEvent(ev);
        }

        #region 本地广播回调

        /// <summary>
        /// Handles the two actions bound in OnActivityCreated, each only for the task shown here.
        /// </summary>
        void ILocalNotifyReceiver.OnNotifyReceive(string action, NotifyExtra extra)
        {
            switch (action)
            {
                case "local.task.accepted":
                    {
                        // With a null extra the id is null, and an id for another task is ignored
                        // too.
                        var taskId = extra?.Get<Guid>("extra.id");
                        if (taskId == null || taskId != mTask.Id)
                        {
                            break;
                        }
                        var user = UserToken.CurrentToken;
                        // The entry is built from the current user's profile and the extra's time,
                        // amount and text, and appended at the end of the shared accepter list.
                        mTask.Accepters.Add(new TaskAccepter()
                        {
                            TaskId = taskId.Value,
                            UserId = user.Id,
                            UserImageUrl = user.ImageUrl,
                            UserNickName = user.NickName,
                            DateCreated = extra.Get<DateTime>("extra.time"),
                            Amount = extra.Get<int>("extra.value"),
                            Content = extra.Get<string>("extra.text")
                        });
                        mTask.AccepterNum += 1;
                        // Marking the task self-accepted makes UpdateBottomViewState disable the
                        // accept button on the Accepter tab.
                        mTask.IsSelfAccepted = true;
                        mTvAccepterNum.Text = mTask.AccepterNum.ToString();

                        mAccepterAdapter.NotifyDataSetChanged();
                        UpdateBottomViewState();
                    }
                    break;

                case "local.task.assigned":
                    {
                        var taskId = extra?.Get<Guid>("extra.id");
                        var accepterId = extra?.Get<Guid>("extra.value");
                        // Only the poster's screen reacts, and only for this task with an accepter
                        // id present.
                        if (!mIsSelfTask || taskId == null || taskId != mTask.Id || accepterId == null)
                        {
                            break;
                        }

                        mTask.AccepterId = accepterId;
                        mTask.AccepterNickName = extra?.Get<string>("extra.text");

                        // The assign state is updated before the countdown. Once assigned,
                        // UpdateWaiting hides the countdown and disposes the timer; the bottom bar
                        // and the comment rows' reply go too.
                        UpdateTaskAssignState();
                        UpdateWaiting();
                        UpdateBottomViewState();

                        // When the chosen accepter is in the list it is moved to the first row,
                        // where its row shows the success marker because AccepterId now matches.
                        var accepter = mTask.Accepters.SingleOrDefault(x => x.UserId == accepterId);
                        if (accepter != null)
                        {
                            mTask.Accepters.Remove(accepter);
                            mTask.Accepters.Insert(0, accepter);
                            mAccepterAdapter.NotifyDataSetChanged();
                        }
                    }
                    break;
            }
        }

        #endregion 本地广播回调

        #region 评论适配器

        /// <summary>
        /// 评论列表适配器
        /// </summary>
        private class CommentAdapter : BaseListAdapter<TaskComment, CommentAdapter.ViewHolder>
        {
            /// <summary>
            /// Row views are bound through the View attribute ids of the Item_CommentList layout.
            /// </summary>
            public class ViewHolder : BaseListAdapter<TaskComment, CommentAdapter.ViewHolder>.BaseViewHolder
            {
                [View(Resource.Id.mIvImage)]
                public ImageView ImageView { get; set; }

                [View(Resource.Id.mTvCommentNickName)]
                public TextView UserNickName { get; set; }

                [View(Resource.Id.mTvCreateTime)]
                public TextView Time { get; set; }

                [View(Resource.Id.mTvCommentContent)]
                public TextView Content { get; set; }

                [View(Resource.Id.mTvReply)]
                public TextView Reply { get; set; }
            }

            //回复功能触摸则显示评论界面
            private Func<bool> fReplyEnabled;

            //当前用户ID
            private Guid mUserId;

            /// <summary>
            /// The current user's id is read once when the adapter is built and used on every bind
            /// to hide the reply link on the user's own comments.
            /// </summary>
            public CommentAdapter(global::Android.Content.Context context, IList<TaskComment> datasource, Func<bool> replyEnabled)
                : base(context, datasource)
            {
                this.mUserId = UserToken.CurrentToken.Id;
                this.fReplyEnabled = replyEnabled;
            }

            protected override int LayoutId => Resource.Layout.Item_CommentList;

            /// <summary>
            /// The reply link shows only on comments by other users and only while the activity's
            /// predicate returns true.
            /// </summary>
            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                var info = this[position];

                //用户头像
                if (info.UserImageUrl.IsNullOrBlank())
                {
                    holder.ImageView.SetImageResource(Resource.Drawable.ic_launcher);
                }
                else
                {
                    ImageLoader.Remote(holder.ImageView, info.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
                }

                //用户昵称
                holder.UserNickName.Text = info.UserNickName;
                //评论时间信息
                holder.Time.Text = info.DateCreated.TextSinceNow();

                //“回复”功能是否可用
                holder.Reply.Visibility = (info.UserId != mUserId && fReplyEnabled()) ?
                    ViewStates.Visible : ViewStates.Gone;

                //评论内容
                if (info.ReplyTo.IsNullOrBlank())
                {
                    // A comment without ReplyTo is set as plain text, with no HTML parsing.
                    holder.Content.Text = info.Content;
                }
                else
                {
                    // ReplyTo is wrapped in a coloured font tag and rendered as HTML. For example,
                    // ReplyTo "A" with content "ok" shows "回复A：ok" with A in blue. Both texts are
                    // escaped first, so markup in them shows as typed.
                    var text = string.Format("回复{0}：{1}",
                        string.Format("<font color='#596c96'>{0}</font>", WebUtility.HtmlEncode(info.ReplyTo)),
                        WebUtility.HtmlEncode(info.Content));

                    // The escaped markup is parsed so only the font tag built above takes effect.
                    holder.Content.TextFormatted = global::Android.Text.Html.FromHtml(text);
                }
            }

            /// <summary>
            /// Handlers are attached once per created row and read the item through holder.Position
            /// when clicked, rather than capturing an item at creation.
            /// </summary>
            protected override void OnViewCreated(ViewHolder holder, int positon)
            {
                //“回复”功能“界面触摸”事件
                holder.Reply.Click += (a, b) =>
                {
                    // The expired and assigned state is checked again on tap before the input
                    // opens preset for the tapped comment.
                    var context = this.Context as TaskDetailActivity;
                    if (context == null || context.mTask.IsExpired || context.mTask.IsAssigned)
                    {
                        return;
                    }
                    //显示评论界面
                    context.mCommentInput.Show(context.mTask, this[holder.Position]);
                };

                //“评论内容”界面“长按”事件
                holder.Content.LongClick += (a, b) =>
                {
                    (this.Context as TaskDetailActivity)?.CopyContent(this[holder.Position].Content);
                };

                //“昵称”界面“触摸”事件
                holder.UserNickName.Click += (a, b) =>
                {
                    // Only the user id is passed here, unlike the accepter taps on the activity.
                    UserDetailActivity.Start(this.Context, this[holder.Position].UserId);
                };

                //“头像”界面“触摸”事件
                holder.ImageView.Click += (a, b) =>
                {
                    UserDetailActivity.Start(this.Context, this[holder.Position].UserId);
                };
            }
        }

        #endregion 评论适配器

        #region 接单适配器

        /// <summary>
        /// 接单列表适配器
        /// </summary>
        private class AccepterAdapter : BaseListAdapter<TaskAccepter, AccepterAdapter.ViewHolder>
        {
            /// <summary>
            /// Row views are bound through the View attribute ids of the Item_TaskAccepterList
            /// layout.
            /// </summary>
            public class ViewHolder : BaseListAdapter<TaskAccepter, AccepterAdapter.ViewHolder>.BaseViewHolder
            {
                [View(Resource.Id.mIvAccepterImage)]
                public ImageView ImageView { get; set; }

                [View(Resource.Id.mTvAccepterNickName)]
                public TextView UserNickName { get; set; }

                [View(Resource.Id.mTvAccepterTime)]
                public TextView Time { get; set; }

                [View(Resource.Id.mTvAccepterSuccess)]
                public TextView AccepterSuccess { get; set; }

                [View(Resource.Id.mlayoutAcceptAmountInfo)]
                public View TaskAcceptAmountInfo { get; set; }

                [View(Resource.Id.mTvAcceptAmount)]
                public TextView TaskAcceptAmount { get; set; }

                [View(Resource.Id.mTvAcceptContent)]
                public TextView TaskAcceptContent { get; set; }
            }

            //当前任务
            private Task mTask;

            /// <summary>
            /// The task is the activity's own object, so a later change to its AccepterId shows
            /// here after NotifyDataSetChanged.
            /// </summary>
            public AccepterAdapter(global::Android.Content.Context context, IList<TaskAccepter> datasource, Task task)
                : base(context, datasource)
            {
                this.mTask = task;
            }

            protected override int LayoutId => Resource.Layout.Item_TaskAccepterList;

            /// <summary>
            /// The avatar loads remotely with no blank-URL fallback, unlike the comment rows.
            /// </summary>
            protected override void OnBindViewHolder(ViewHolder holder, int position)
            {
                var info = this[position];

                //头像
                ImageLoader.Remote(holder.ImageView, info.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);

                //昵称
                holder.UserNickName.Text = info.UserNickName;
                //接单时间
                holder.Time.Text = info.DateCreated.TextSinceNow();
                //接单成功
                holder.AccepterSuccess.Visibility = mTask?.AccepterId == info.UserId ?
                    ViewStates.Visible : ViewStates.Gone;
                // A zero or positive amount is shown with two decimals, so 15 becomes "15.00"; a
                // negative amount hides the whole amount section.
                if (info.Amount >= 0)
                {
                    holder.TaskAcceptAmountInfo.Visibility = ViewStates.Visible;
                    holder.TaskAcceptAmount.Text = info.Amount.ToString("F2");
                }
                else
                {
                    holder.TaskAcceptAmountInfo.Visibility = ViewStates.Gone;
                    holder.TaskAcceptAmount.Text = "";
                }

                // Accepter text shows only when it is not blank.
                if (!info.Content.IsNullOrBlank())
                {
                    holder.TaskAcceptContent.Visibility = ViewStates.Visible;
                    holder.TaskAcceptContent.Text = info.Content;
                }
                else
                {
                    holder.TaskAcceptContent.Visibility = ViewStates.Gone;
                }
            }
        }

        #endregion 接单适配器
    }
}
