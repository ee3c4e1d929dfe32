// Messages between users' devices: what one user does reaches the other's device through the service replacement and the push
// stand-in, is stored, counted on the main screen's tabs and shown as a notification whose tap opens its screen; the system
// notices' list; what is fetched at start. One app runs at a time: the other user signs in on a device of his own that stays
// off, and what he does goes out through the app's requests with his client.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;
using Com.Valbedor.Sdk;
using Helper.Mobile;
using Helper.Mobile.Android.App.Msg;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Data;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Serialization;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Helper.PushMsg;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Task = System.Threading.Tasks.Task;

namespace Helper.Tests
{
    /// <summary>
    /// The test class implements ILocalNotifyReceiver itself, so a test can bind it to local
    /// broadcasts and count them in heard.
    /// </summary>
    public class MessageTests : ILocalNotifyReceiver
    {
        /// <summary>
        /// Count of local broadcasts received while bound. It starts at zero in each test because
        /// xUnit creates a new instance per test.
        /// </summary>
        int heard;

        public MessageTests()
        {
            TestDevice.Fresh();
            // Clears the notifications left over by key, so Posted(id) sees only what this test's
            // device posts.
            if (NotificationManager.Posted.Any())   // what an earlier test's device left on the status bar
                AppUtils.ClearNotification(NotificationManager.Posted.Select(n => n.Key).ToArray());
        }

        void ILocalNotifyReceiver.OnNotifyReceive(string action, NotifyExtra extra) => heard++;

        static void NewDevice() => TestDevice.NewDevice();

        /// <summary>Another user, signed in on a device of his own: the client his requests go out with.</summary>
        static ClientInfo Other(string phone)
        {
            // NewDevice runs before sign-in, so the other user's session lives on a device of its
            // own that is never started.
            NewDevice();
            return new ClientInfo(TestDevice.SignIn(phone));
        }

        /// <summary>The user of the device under test, signed in with a profile; the app is not started yet.</summary>
        static async Task<UserToken> SignedIn(string phone)
        {
            NewDevice();
            var me = TestDevice.SignIn(phone);
            // The profile sets a gender and a city so the app opens on the main screen rather than
            // the profile form. The nickname takes the digits from the eighth on; for an
            // eleven-digit number that is the last four.
            await Ok(new NewUserRequest(Constants.SERVER_USER_NEWUSER) { NickName = "用户" + phone.Substring(7), Gender = Genders.Man, City = "北京市" });
            return me;
        }

        /// <summary>The app starts on the main screen and its push client is bound to the user.</summary>
        static void Start()
        {
            TestDevice.StartApp();
            // Waits until the push client id is stored. It then binds the id to the current user
            // and requires success, so pushes addressed to this user reach this device.
            Assert.True(AppHost.WaitFor(() => AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID) != ""));
            Assert.True(TestDevice.Wait(done => UserToken.CurrentToken.BindClientId(AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID), done)).IsSuccess);
        }

        static Task<Response> Ok(Request request) => TestDevice.Ok(request);

        static readonly LocationInfo Place = new LocationInfo { AdCode = "110114", Address = "北京市昌平区回龙观西大街", AddressTitle = "回龙观", Latitude = 40.07, Longitude = 116.33 };

        /// <summary>
        /// Posts a task as the current user at the fixed place with fixed content, and returns its
        /// id.
        /// </summary>
        static Task<Guid> Post(string title) => TestDevice.PostTask(Place, title, "周六上午需要两个人");

        /// <summary>
        /// Text of the status-bar notification posted under the given id, or null if there is none.
        /// The tests below find system notices under 1, offers under 3 and comments under 4.
        /// </summary>
        static string Posted(int id) => NotificationManager.Posted.FirstOrDefault(n => n.Key == id).Value?.ToString();

        /// <summary>The main screen's tabs as shown: each title, and its badge after it when one shows.</summary>
        static string Tabs() => AppHost.Run(() => string.Join(" ", Texts(AppHost.Find("TabStrip"))));

        /// <summary>
        /// Collects the texts of visible views depth-first, so a hidden badge adds nothing. For
        /// example, tabs with a badge of 1 on the first read as "呼叫 1 任务".
        /// </summary>
        static IEnumerable<string> Texts(View v) => v.Visibility != ViewStates.Visible ? new string[0] : v is TextView t ? new[] { t.Text }
            : v is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Texts(g.GetChildAt(i))) : new string[0];

        static string Text(string path) => AppHost.Run(() => ((TextView)AppHost.Find(path))?.Text);

        /// <summary>
        /// Reads the first page of stored system messages. FetchMsg answers by callback, which is
        /// waited on for up to ten seconds.
        /// </summary>
        static List<NotifyMessage> Stored()
        {
            var page = new BlockingCollection<List<NotifyMessage>>();
            NotifyMessage.FetchMsg(1, page.Add);
            Assert.True(page.TryTake(out var messages, 10000));
            return messages;
        }

        [Fact]
        public async Task AnOfferAndACommentReachTheOwnersDeviceAndANotificationOpensTheTask()
        {
            var helper = Other("13500120101");
            // The helper signs in on his own device first. The owner then signs in, posts and
            // starts the app, so the device under test is the owner's.
            await SignedIn("13500120102");
            var task = await Post("搬家");
            Start();

            await Ok(new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { Client = helper, TaskId = task, Amount = 50, Content = "我有车" });
            // The offer must show as notification 3 and put a badge of 1 on the first tab.
            Assert.True(AppHost.WaitFor(() => Posted(3)?.StartsWith("呼叫接单通知: ") == true && Tabs() == "呼叫 1 任务"));
            Assert.Equal(1, UserTaskNotify.CountUnReadMsg(true, TaskNotifyType.Accepted));
            await Ok(new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { Client = helper, TaskId = task, Content = "几点开始？" });
            // The comment arrives as notification 4 and raises the first tab's badge to 2.
            Assert.True(AppHost.WaitFor(() => Posted(4) == "您有一条新的消息: 几点开始？" && Tabs() == "呼叫 2 任务"));

            // Tapping the comment notification must open the task's detail with its id and the
            // comment tab selected.
            AppHost.TapNotification(4);
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity d && d.Intent.GetStringExtra(Constants.EXTRA_ID) == task.ToString()
                && d.Intent.GetIntExtra(Constants.EXTRA_VALUE, -1) == (int)TaskDetailActivity.TabIndex.Comment));
            AppHost.Back();
            Assert.True(AppHost.WaitFor(() => Tabs() == "呼叫 1 任务"));   // the comment tapped is read
        }

        [Fact]
        public async Task AReplyOnSomeoneElsesTaskCountsOnTheTaskTabWithoutANotification()
        {
            var owner = Other("13500120201");
            // The task is posted while the owner's device is current, so it belongs to the owner
            // and not to the user signed in next.
            var task = await Post("遛狗");
            var me = await SignedIn("13500120202");
            Start();

            // ToUserId addresses the reply to the device user. It is counted on the second tab and
            // must not post notification 4.
            await Ok(new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { Client = owner, TaskId = task, ToUserId = me.Id, Content = "明天有空吗？" });
            Assert.True(AppHost.WaitFor(() => Tabs() == "呼叫 任务 1"));
            Assert.Equal(1, UserTaskNotify.CountUnReadMsg(false, TaskNotifyType.Comment));
            Assert.Null(Posted(4));
        }

        [Fact]
        public async Task ASystemNoticeOpensTheMessageListReadAndItsMessagesCanBeDeletedAndCleared()
        {
            await SignedIn("13500120301");
            Start();
            TestDevice.Server.Notify("系统维护", "今晚十点系统维护");
            TestDevice.Server.Notify("新功能", "呼叫可以加图片了");
            // Both notices are counted as unread, and notification 1 shows the later one, so the
            // second replaces the first.
            Assert.True(AppHost.WaitFor(() => NotifyMessage.CountUnReadMsg() == 2 && Posted(1) == "新功能: 呼叫可以加图片了"));

            AppHost.TapNotification(1);
            // Waits for the second row's title, so both notices are listed before the rows are
            // read.
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is MsgActivity && Text("list_view#1/tv_title") != null));
            // The first row's time must start with the word for today.
            Assert.StartsWith("今天 ", Text("list_view#0/tv_time"));
            // Opening the list marks every message read.
            Assert.True(AppHost.WaitFor(() => NotifyMessage.CountUnReadMsg() == 0));

            var kept = Text("list_view#1/tv_title");
            // A long press on the first row and its delete item removes that row. The remaining
            // notice moves up, and the store keeps only it.
            AppHost.LongPress(AppHost.Find("list_view#0"));
            AppHost.Tap(AppHost.Find("\"删除此消息\""));
            Assert.Equal(kept, Text("list_view#0/tv_title"));
            Assert.Equal(new[] { kept }, Stored().Select(m => m.Title));

            // Clearing through the menu and its confirm dialog must empty both the list and the
            // store.
            AppHost.ChooseMenu("清空");
            AppHost.Tap(AppHost.Find("confirm"));
            Assert.NotNull(AppHost.Find("tv_empty"));
            Assert.Empty(Stored());
        }

        [Fact]
        public async Task ASystemNoticeOfATaskShowsItsPictureAndOpensTheTask()
        {
            await SignedIn("13500120311");
            // A 400×300 PNG is written and attached to a new task, so the notice can carry a real
            // uploaded image URL.
            var picture = System.IO.Path.Combine(Application.DataDir, "tree.png");
            using (var bitmap = new System.Drawing.Bitmap(400, 300))
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            var task = new NewTaskRequest(Constants.SERVER_TASK_NEW) { Location = Place, Title = "植树", Content = "周六上午需要两个人", Expires = 1440 };
            task.AddImage(picture);
            await Ok(task);
            Start();
            // The notice carries the task's id and the URL of its first image.
            TestDevice.Server.Notify("植树节", "一起去植树", task.Id.ToString(), task.Images[0].ImageUrl);
            Assert.True(AppHost.WaitFor(() => Posted(1) == "植树节: 一起去植树"));

            AppHost.TapNotification(1);
            Assert.True(AppHost.WaitFor(() => (AppHost.Find("list_view#0/iv_image") as ImageView)?.Drawable != null));
            AppHost.Tap(AppHost.Find("list_view#0"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity d && d.Intent.GetStringExtra(Constants.EXTRA_ID) == task.Id.ToString()));
        }

        [Fact]
        public async Task ANewTaskRaisesTheBannerUnlessItIsOwnOrFromABlockedUserOrADislikedTitle()
        {
            var poster = Other("13500120401");
            Other("13500120402");   // the user turns the poster and a title away on an earlier device
            await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { BlackUserId = poster.Id });
            await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { Tag = "遛狗" });
            var me = await SignedIn("13500120402");
            Start();
            Assert.True(AppHost.WaitFor(() => UserBlack.Exists(poster.Id) && UserBadTag.Exists("遛狗")));   // fetched at login
            AppHost.Tap(AppHost.Find("\"任务\""));

            // While bound, each nearby-task broadcast increments heard.
            LocalNotification.Bind(this, LocalNotification.NOTIFY_TASK_NEARBY_BROADCAST);
            var someone = Guid.NewGuid();
            // Four pushes arrive: from the blocked poster, with the disliked title, from the user
            // himself, and one ordinary. Only the last may raise the banner, so heard must end at
            // 1.
            foreach (var (from, title) in new[] { (poster.Id, "买菜"), (someone, "遛狗"), (me.Id, "买菜"), (someone, "买菜") })
            {
                // The payload is the JSON of a MessageEntity whose body is itself the JSON of a
                // NewTaskInfo. It goes out as UTF-8 bytes in the broadcast that the app's push
                // receiver reads.
                var payload = new MessageEntity { Type = MessageType.TASK_NEW, Body = new NewTaskInfo { UserId = from, Title = title }.ToJson() }.ToJson();
                AppHost.Run(() => Application.Context.SendBroadcast(new Intent("com.valbedor.sdk.action.YOUR_GETUI_APP_ID")
                    .PutExtra("action", PushConsts.GET_MSG_DATA).PutExtra("payload", System.Text.Encoding.UTF8.GetBytes(payload))));
            }
            // Waits for the banner before unbinding, so every broadcast has been handled before
            // heard is checked.
            Assert.True(AppHost.WaitFor(() => AppHost.Find("tv_new_task") != null));
            LocalNotification.UnBind(this);
            Assert.Equal(1, heard);
        }

        [Fact]
        public async Task WhatWasMissedWhileTheAppWasOffIsFetchedAtStartAndCounted()
        {
            var helper = Other("13500120501");
            var me = await SignedIn("13500120502");
            var task = await Post("取快递");
            await Ok(new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { Client = helper, TaskId = task, Amount = -1, Content = "我顺路" });
            TestDevice.Server.Notify("系统维护", "今晚十点系统维护");

            Start();
            // The offer made while the app was off is fetched at start and counted on the first
            // tab.
            Assert.True(AppHost.WaitFor(() => Tabs() == "呼叫 1 任务"));
            AppHost.Tap(AppHost.Find("ActionUser"));
            Assert.True(AppHost.WaitFor(() => Text("BadgeMsg") == "1"));
            // Items fetched at start must not post status-bar notifications.
            Assert.Empty(NotificationManager.Posted);

            // read on the device, then answered again by the service (as when a receipt was lost): they stay read
            NotifyMessage.UpdateReadState();
            // Marks all unread offers of the user's own tasks as read, using the ids the local
            // store reports.
            UserTaskNotify.UpdateReadState(true, UserTaskNotify.GetUnReadMsgId(true).ToArray());
            // Marks the user's notices on the service as not received, so the next sync returns
            // them again.
            TaskDetailTests.Service.User(me.Id).Notices.ForEach(n => n.Received = false);
            LocalNotification.Bind(this, LocalNotification.SYNC_MESSAGE_SYSTEM, LocalNotification.SYNC_MESSAGE_TASK);
            NotifyMessage.SyncMessage();
            UserTaskNotify.SyncMessage();
            // One broadcast is expected from each of the two syncs.
            Assert.True(AppHost.WaitFor(() => heard == 2));
            LocalNotification.UnBind(this);
            // The repeated items must not come back unread or duplicated: both counts stay zero
            // and the single stored message is still read.
            Assert.Equal((0, 0), (NotifyMessage.CountUnReadMsg(), UserTaskNotify.CountUnReadMsg(true)));
            Assert.True(Stored().Single().IsRead);
        }
    }
}
