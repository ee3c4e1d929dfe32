/*
 * The main screen hosts two fragments in a pager and a drawer of links, and keeps its badges and
 * user box current through local notifications. OnActivityCreated builds the fragments, wires the
 * clicks and binds the notifications; OnDestroy unbinds them. Notifications arrive on the sender's
 * thread, so each handler either switches to the UI thread or only calls code that does. Touches,
 * key presses and activity results are passed on to the fragments.
 */
using System;
using System.IO;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Msg;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App
{
    /// <summary>
    /// The main screen: the "呼叫" and "任务" tabs, and the drawer that opens the user's own screens.
    /// It is also open to a logged-out user; the screens that need a login ask for it.
    /// </summary>
    [Activity(Label = "@string/app_name", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Constants.NOTIFICATION_ACTION }, Categories = new[] { "android.intent.category.DEFAULT" })]
    [ContentView(Resource.Layout.main)]
    public class MainActivity : BaseActivity, ILocalNotifyReceiver
    {
        // Actions for Start, handled in OnNewIntent.
        const string ACTION_RESTART = "main.action.restart";
        const string ACTION_LOGOUT = "main.action.logout";

        // [View] marks these fields for ViewBinder, which assigns the FindViewById result for each
        // id.
        [View(Resource.Id.DrawerLayout)]
        DrawerLayout mDrawerLayout;
        [View(Resource.Id.MainLeftMenu)]
        View mLeftMenu;
        [View(Resource.Id.TabStrip)]
        PagerTabStrip mTabStrip;
        [View(Resource.Id.Viewpager)]
        ViewPager mViewPager;
        [View(Resource.Id.ActionUser)]
        View mActionUser;
        [View(Resource.Id.BadgeUserDot)]
        View mBadgeUserDot;
        [View(Resource.Id.BadgeMsg)]
        TextView mBadgeMsg;
        [View(Resource.Id.UserBox)]
        TextView mUserBox;
        [View(Resource.Id.UserPoints)]
        TextView mUserPoints;

        // Null until OnActivityCreated; the index of each fragment is its pager position.
        BaseFragment[] mFragments;

        /// <summary>
        /// Brings the main screen back over the others: "main.action.restart" makes it anew (after the
        /// font size changed), "main.action.logout" shows it logged out.
        /// </summary>
        public static void Start(Context context, string action)
        {
            var intent = new Intent(context, typeof(MainActivity));
            intent.SetAction(action);
            // With SingleTask, ClearTop finishes the screens above the existing main screen and
            // the intent arrives in OnNewIntent.
            intent.SetFlags(ActivityFlags.ClearTop);
            context.StartActivity(intent);
        }

        protected override bool IsLoginRequired
        {
            get { return false; }
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Order fixes each tab's index: 0 is 呼叫 and 1 is 任务, the indices UpdateView uses for
            // badges.
            mFragments = new BaseFragment[] { new HomeFragment { Title = "呼叫" }, new TaskFragment { Title = "任务" } };
            // The adapter hands out these instances, the same ones used for forwarding below.
            mViewPager.Adapter = new Adapter(SupportFragmentManager, mFragments);
            mTabStrip.ViewPager = mViewPager;

            mActionUser.Click += (a, b) => mDrawerLayout.OpenDrawer(mLeftMenu);
            mUserBox.Click += (a, b) => OpenScreen(typeof(PersonInfoActivity));
            FindViewById(Resource.Id.UserAlbum).Click += (a, b) => OpenScreen(typeof(UserAlbumActivity));
            FindViewById(Resource.Id.UserBadTag).Click += (a, b) => OpenScreen(typeof(UserBadTagActivity));
            FindViewById(Resource.Id.UserBlacks).Click += (a, b) => OpenScreen(typeof(UserBlackActivity));
            FindViewById(Resource.Id.ActionMsg).Click += (a, b) => OpenScreen(typeof(MsgActivity));
            FindViewById(Resource.Id.Settings).Click += (a, b) => OpenScreen(typeof(SettingsActivity));

            // Bound once per creation and unbound in OnDestroy; each action arrives in
            // OnNotifyReceive.
            LocalNotification.Bind(this, LocalNotification.USER_STATE_CHANGED,
                                         LocalNotification.USER_LOGIN,
                                         LocalNotification.USER_LOGOUT,
                                         LocalNotification.USER_LOGIN_OTHER_DEVICE,
                                         LocalNotification.APP_NEW_VERSION,
                                         LocalNotification.APP_DOWNLOAD,
                                         LocalNotification.NOTIFY_SYSTEM,
                                         LocalNotification.NOTIFY_TASK_COMMENT,
                                         LocalNotification.NOTIFY_TASK_ACCEPTED,
                                         LocalNotification.NOTIFY_TASK_ASSIGNED,
                                         LocalNotification.NOTIFY_MSG_READ,
                                         LocalNotification.SYNC_MESSAGE_SYSTEM,
                                         LocalNotification.SYNC_MESSAGE_TASK);
            // Fetches missed messages only when logged in; USER_LOGIN repeats it later.
            SyncMessage();
            // Only on a fresh start from a notification; a restored activity keeps the launch
            // intent it handled when first created.
            if (savedInstanceState == null && Intent.Action == Constants.NOTIFICATION_ACTION)
                OpenNotification(Intent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Skipped while the fragments are not built.
            if (mFragments != null)
                UpdateView();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            switch (intent.Action)
            {
                case ACTION_RESTART:
                    // The font scale is read when a screen is created.
                    Recreate();
                    break;
                // Logout leaves the drawer closed and the first tab showing.
                case ACTION_LOGOUT:
                    mDrawerLayout.CloseDrawers();
                    mViewPager.CurrentItem = 0;
                    break;
                // A notification tapped while this screen exists arrives here rather than in
                // OnActivityCreated.
                case Constants.NOTIFICATION_ACTION:
                    OpenNotification(intent);
                    break;
            }
        }

        protected override void OnDestroy()
        {
            LocalNotification.UnBind(this);
            base.OnDestroy();
        }

        void OpenScreen(Type type)
        {
            // The drawer is closed first, so it is shut when the user comes back.
            mDrawerLayout.CloseDrawers();
            StartActivity(new Intent(this, type));
        }

        /// <summary>
        /// 点击通知：系统消息打开消息列表，任务消息打开它的任务（该消息随之已读）
        /// </summary>
        void OpenNotification(Intent intent)
        {
            // The extra holds a MessageType name, compared with nameof, such as "TASK_COMMENT".
            var type = intent.GetStringExtra(Constants.NOTIFICATION_MESSAGE_TYPE);
            if (type == nameof(PushMsg.MessageType.NOTIFY))
            {
                OpenScreen(typeof(MsgActivity));
                return;
            }
            var msgId = intent.GetStringExtra(Constants.NOTIFICATION_MESSAGE_ID).ToGuid();
            var taskId = UserTaskNotify.GetTaskId(msgId);
            // A message with no known task opens nothing and stays unread.
            if (taskId == Guid.Empty)
                return;
            // Marked read before opening, so the badges drop when OnResume runs UpdateView on
            // return.
            UserTaskNotify.UpdateReadState(true, msgId);
            // TASK_COMMENT opens the comment tab; any other type, such as TASK_ACCEPT, opens the
            // accepter tab.
            TaskDetailActivity.Start(this, taskId, type == nameof(PushMsg.MessageType.TASK_COMMENT) ? TaskDetailActivity.TabIndex.Comment : TaskDetailActivity.TabIndex.Accepter);
        }

        /// <summary>
        /// 拉取离线期间错过的消息
        /// </summary>
        void SyncMessage()
        {
            if (!UserToken.CurrentToken.IsValid)
                return;
            // System messages and task messages sync separately.
            NotifyMessage.SyncMessage();
            UserTaskNotify.SyncMessage();
        }

        /// <summary>
        /// The drawer's user box and the badges: the tabs count what their tips count, the message entry
        /// the unread system messages, and the dot on the user button shows either or a new version.
        /// </summary>
        void UpdateView()
        {
            var token = UserToken.CurrentToken;
            // Logged out, the box reads 登录 and the points line is cleared.
            mUserBox.Text = token.IsValid ? token.NickName : "登录";
            mUserPoints.Text = token.IsValid ? string.Format("积分：{0}", token.TotalPoints) : null;

            var myTaskCount = UserTaskNotify.CountUnReadMsg(true, TaskNotifyType.Accepted, TaskNotifyType.Comment);
            var taskCount = UserTaskNotify.CountUnReadMsg(false, TaskNotifyType.Comment, TaskNotifyType.OtherAcceptSelfTask);
            // Three unread show "3"; zero hides the badge, though its text is still set to "0".
            mTabStrip.SetBadgeText(0, myTaskCount.ToString(), myTaskCount > 0);
            mTabStrip.SetBadgeText(1, taskCount.ToString(), taskCount > 0);

            var msgCount = NotifyMessage.CountUnReadMsg();
            mBadgeMsg.Text = msgCount.ToString();
            mBadgeMsg.Visibility = msgCount > 0 ? ViewStates.Visible : ViewStates.Gone;
            var version = AppVersion.GetCacheVersion();
            // A cached version newer than the installed one lights the dot: cached Code 12 over
            // installed 11 counts, an equal code does not.
            var hasNewVersion = version != null && version.Code > AppContext.VersionCode;
            // Only unread system messages or a new version show the dot; the tab counts do not.
            mBadgeUserDot.Visibility = msgCount > 0 || hasNewVersion ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The package is downloaded into the download folder and handed to the installer.
        /// </summary>
        void Download(AppVersion version)
        {
            Toast.Show(this, "正在下载新版本……");
            System.Threading.Tasks.Task.Run(() =>
            {
                // The name is the last segment of the URL's path, so a path ending in app-2.apk
                // saves as app-2.apk in the download folder.
                var file = Path.Combine(AppContext.AppDownloadDir, Path.GetFileName(new Uri(version.Url).LocalPath));
                try
                {
                    // Runs on a pool thread and catches only WebException; toasts and the
                    // installer launch go through RunOnUiThread.
                    using (var client = new WebClient())
                        client.DownloadFile(version.Url, file);
                }
                catch (WebException)
                {
                    RunOnUiThread(() => Toast.Show(this, "下载失败，请稍后重试"));
                    return;
                }
                RunOnUiThread(() =>
                {
                    var intent = new Intent(Intent.ActionView);
                    // A file Uri of the saved package with the APK MIME type, so the installer
                    // takes it.
                    intent.SetDataAndType(global::Android.Net.Uri.FromFile(new Java.IO.File(file)), Constants.APK_MIME_TYPE);
                    // NewTask is set on the Intent that opens the installer.
                    intent.SetFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                });
            });
        }

        /// <summary>
        /// Notifications come on the sender's thread, so the views are updated on the UI thread.
        /// </summary>
        void ILocalNotifyReceiver.OnNotifyReceive(string action, NotifyExtra extra)
        {
            // Cases that return skip the refresh; all others, including USER_STATE_CHANGED and
            // USER_LOGIN after their work, end with UpdateView on the UI thread.
            switch (action)
            {
                case LocalNotification.USER_STATE_CHANGED:
                    // Runs on the sender's thread, not the UI thread.
                    foreach (var fragment in mFragments)
                        fragment.OnUserTokenChanged();
                    break;
                case LocalNotification.USER_LOGIN:
                    SyncMessage();
                    break;
                case LocalNotification.USER_LOGIN_OTHER_DEVICE:
                    // The service no longer takes this login: the token check clears it, then the user
                    // logs in again.
                    if (!UserToken.CurrentToken.IsValid)
                        return;
                    // The result is handled on the UI thread; only a successful check that left
                    // the token invalid clears the data and opens the login screen.
                    UserToken.CheckToken(r => RunOnUiThread(() =>
                    {
                        if (!r.IsSuccess || UserToken.CurrentToken.IsValid)
                            return;
                        UserToken.ClearUserData();
                        Toast.Show(this, "您的账号已在其他设备登录，请重新登录");
                        LoginActivity.Start(this);
                    }));
                    return;
                case LocalNotification.APP_DOWNLOAD:
                    // The AppVersion to download comes in the extra under EXTRA_DATA.
                    RunOnUiThread(() => Download(extra.Get<AppVersion>(Constants.EXTRA_DATA)));
                    return;
            }
            RunOnUiThread(UpdateView);
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // The current page's fragment sees every touch before normal dispatch; its result is
            // not used.
            mFragments?[mViewPager.CurrentItem].DispatchTouch(ev);
            return base.DispatchTouchEvent(ev);
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // The fragment may take the key first; otherwise Back closes an open drawer before
            // default handling.
            if (mFragments != null && mFragments[mViewPager.CurrentItem].OnKeyDown(keyCode, e))
                return true;
            if (keyCode == Keycode.Back && mDrawerLayout.IsDrawerOpen(mLeftMenu))
            {
                mDrawerLayout.CloseDrawers();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Results of screens the fragments started through this activity (LocationActivity for
        /// HomeFragment) are passed on to them.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every fragment gets every result, so each has to filter by its own request code.
            foreach (var fragment in mFragments)
                fragment.OnActivityResult(requestCode, (int)resultCode, data);
        }

        // Serves the prebuilt fragments and uses each one's Title as its tab title.
        class Adapter : FragmentPagerAdapter
        {
            private BaseFragment[] mFragments;

            public Adapter(global::Android.Support.V4.App.FragmentManager fm, BaseFragment[] fragments) : base(fm)
            {
                mFragments = fragments;
            }

            public override int Count => mFragments.Length;

            /// <summary>
            /// Returns the shared instance at that position.
            /// </summary>
            public override global::Android.Support.V4.App.Fragment GetItem(int position) => mFragments[position];

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => new Java.Lang.String(mFragments[position].Title);
        }
    }
}
