// The task jobs of the main screen's two tabs on the device, against the service replacement in-process: posting a task
// (NewTaskActivity), the "呼叫" tab (own tasks, helpers nearby, address line, unread tip), the "任务" feed (pages, popup, copy,
// banner, "my accepted"), the people nearby, the unread task messages and the accepted tasks. The device stands in
// Shanghai's 徐汇区, an area no other test uses. Other users act from devices of their own: the app's requests with their
// client. A post made in this process also reaches the running app's local events, so they post before it starts, but
// where the push of a new task is wanted.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Host;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Amap.Api.Location;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Msg;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Data;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Task = Helper.Mobile.Tasks.Task;

namespace Helper.Tests
{
    public class TaskFeedTests : IDisposable
    {
        readonly AMapLocation mDefault = AMapLocationClient.DeviceLocation;

        public TaskFeedTests()
        {
            TestDevice.Fresh();
            AMapLocationClient.DeviceLocation = new AMapLocation
            {
                Latitude = 31.1955, Longitude = 121.44342, Province = "上海市", City = "上海市", CityCode = "021",
                District = "徐汇区", AdCode = "310104", Street = "肇嘉浜路", StreetNum = "889号", PoiName = "徐家汇公园",
            };
        }

        public void Dispose() => AMapLocationClient.DeviceLocation = mDefault;

        [Fact]
        public void APostedTaskWithPicturesShowsAtHomeAndInTheFeedOfSomeoneNearby()
        {
            Open("13800080101");
            var gallery = Directory.CreateDirectory(Path.Combine(Application.DataDir, "gallery")).FullName;
            foreach (var name in new[] { "a.png", "b.png" })
                using (var bitmap = new System.Drawing.Bitmap(400, 300))
                    bitmap.Save(Path.Combine(gallery, name), ImageFormat.Png);
            Tap("btn_add_task");
            Until(() => AppHost.CurrentActivity is NewTaskActivity);
            AppHost.Type(AppHost.Find("etTitle"), "修电脑");
            AppHost.Type(AppHost.Find("etContent"), "笔记本开不了机");
            foreach (var (item, choice) in new[] { ("ibExpires", "3小时"), ("ibGender", "女"), ("ibAge", "18-25岁") })
            {
                Tap(item);
                Tap("\"" + choice + "\"");
            }
            Tap("rvHelpers#0/ibAdd");
            Until(() => AppHost.Find("id_recyclerview#2/check") != null);
            Tap("id_recyclerview#1/check");
            Tap("id_recyclerview#2/check");
            AppHost.ChooseMenu("action_save");
            Until(() => AppHost.Find("rvHelpers#2/ibAdd") != null);   // two pictures, then the add tile
            Tap("btnSubmit");
            Until(() => AppHost.CurrentActivity is MainActivity && Text("lv_home#1/tv_title") == "修电脑");
            Assert.DoesNotContain("您还没有呼叫过服务", AppHost.Render());

            Open("13800080102");
            Tap("\"任务\"");
            Until(() => Text("list_view#1/textViewTitle") == "修电脑");
            var task = Items<Task>("list_view")[0];
            Assert.Equal(("用户0101", "笔记本开不了机", 180, Genders.Female, 18, 25, 2),
                (task.UserNickName, task.Content, task.Expires, task.Gender, task.AgeMin, task.AgeMax, task.Images.Count));
            Assert.Equal(2, AppHost.Run(() => { var g = (ViewGroup)AppHost.Find("list_view#1/imgGridImages"); return Enumerable.Range(0, g.ChildCount).Count(n => g.GetChildAt(n).Visibility == ViewStates.Visible); }));
        }

        [Fact]
        public void PostingIsRefusedByTheToastOfTheFirstFieldAmiss()
        {
            AMapLocationClient.DeviceLocation = null;   // no fix: the "呼叫" tab hands on a place without a position
            Open("13800080111");
            Until(() => Text("tv_address") == "获取位置失败");
            Assert.Contains("定位失败，无法找到附近的人", AppHost.Toasts);
            Tap("btn_add_task");
            Until(() => AppHost.CurrentActivity is NewTaskActivity);
            foreach (var (title, content, toast) in new[]
            {
                (" ", "", "请输入找人帮您做什么"), ("修 电脑", "", "找人做什么只能是中文、英文或数字"),
                ("修电脑", " ", "请输入需求描述"), ("修电脑", "笔记本开不了机", "无法获取位置信息"),
            })
            {
                AppHost.Type(AppHost.Find("etTitle"), title);
                AppHost.Type(AppHost.Find("etContent"), content);
                Tap("btnSubmit");
                Assert.Equal(toast, AppHost.CurrentToast);
            }
            Assert.Empty(AppHost.Dialogs);   // nothing was sent
        }

        [Fact]
        public void ALoggedOutStartShowsTheHelpersNearbyAndTheFeed()
        {
            var poster = Other("13800080121");
            Locate(poster);
            Post(poster, "取快递");
            TestDevice.Fresh();
            TestDevice.StartApp();
            Until(() => Regex.IsMatch(Text("lv_home#0/tv_help_num") ?? "", @"^附近有[1-9]\d*人为您提供服务$"));
            Tap("\"任务\"");
            Until(() => Items<Task>("list_view").Any(t => t.Title == "取快递"));
            Assert.False(UserToken.CurrentToken.IsValid);
        }

        [Fact]
        public void TheFeedPopupOpensEachChoiceAndNotInterestedDropsTheTask()
        {
            var poster = Other("13800080131");
            var id = Post(poster, "遛狗");
            Open("13800080132");
            Tap("\"任务\"");
            Until(() => Text("list_view#1/textViewTitle") == "遛狗");

            Popup("btnAccept");
            Until(() => AppHost.CurrentActivity is TaskAcceptActivity);
            Assert.Equal(id, ((Task)AppHost.CurrentActivity.Intent.GetParcelableExtra("extra.data")).Id);
            AppHost.Back();
            Popup("btnComplaint");
            Until(() => AppHost.CurrentActivity is ComplaintActivity);
            Assert.Equal((id.ToString(), (int)ComplaintType.Task), (Extra("extra.id"), AppHost.CurrentActivity.Intent.GetIntExtra("extra.value", -1)));
            AppHost.Back();

            Popup("btnComment");
            AppHost.Type(AppHost.Find("input_comment/et_content"), "什么品种");
            Tap("input_comment/btn_submit");
            Until(() => AppHost.Find("list_view#1/commentView/\"用户0132：什么品种\"") != null);
            AppHost.LongPress(AppHost.Find("list_view#1/textViewContent"));
            Tap("\"复制\"");
            Assert.Equal("已复制", AppHost.CurrentToast);
            Assert.Equal("谁有空帮个忙", ((ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService)).Text);

            Popup("btnBad");
            Until(() => AppHost.CurrentActivity is TaskDontLikeActivity);
            Assert.Equal(("遛狗", poster.Id.ToString(), "用户0131"), (Extra("extra.text"), Extra("extra.id"), Extra("extra.value")));
            AppHost.Check(AppHost.Find("ck_tag"), true);
            Tap("btn_confirm");
            Until(() => AppHost.CurrentActivity is MainActivity);
            Assert.DoesNotContain(Items<Task>("list_view"), t => t.Id == id);
        }

        [Fact]
        public void AnOfferMarksTheFeedAndListsTheTaskUnderMyAccepted()
        {
            var id = Post(Other("13800080141"), "取快递");
            Open("13800080142");
            Tap("\"任务\"");
            Until(() => Text("list_view#1/textViewTitle") == "取快递");
            Popup("btnAccept");
            Until(() => AppHost.CurrentActivity is TaskAcceptActivity);
            AppHost.Type(AppHost.Find("et_amount"), "20");
            AppHost.Type(AppHost.Find("et_content"), "顺路");
            Tap("btn_submit");
            Until(() => AppHost.Find("confirm") != null);
            Tap("confirm");
            Until(() => AppHost.CurrentActivity is MainActivity && Text("list_view#1/textViewTips") == "您已接单");
            Tap("list_view#1/imageButtonOption");
            Assert.False(AppHost.Run(() => AppHost.Find("btnAccept").Enabled));
            AppHost.Back();

            Tap("item_my_accepted");
            Until(() => AppHost.CurrentActivity is UserAcceptedTaskActivity && Text("task_list#0/UserAcceptedBox") == "报价20元：顺路");
            Assert.Equal("取快递", Text("task_list#0/task_title"));
            Tap("task_list#0");
            Until(() => AppHost.CurrentActivity is TaskDetailActivity);
            Assert.Equal(id.ToString(), Extra("extra.id"));
        }

        [Fact]
        public void TheFeedLoadsByPagesAndTheNewTaskBannerRefreshesIt()
        {
            var poster = Other("13800080151");
            foreach (var n in Enumerable.Range(1, 21))
                Post(poster, "帮忙" + n);
            Open("13800080152");
            AppHost.Run(() => LocationService.StartService(AppHost.Application));   // as the start does: locate, then take the area's pushes
            var clientId = AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID);
            Until(() => TestDevice.Server.Push.Tagged("310104").Contains(clientId));
            Tap("\"任务\"");
            Until(() => Items<Task>("list_view").Count == 10);
            Assert.Equal("帮忙21", Items<Task>("list_view")[0].Title);
            AppHost.ScrollToEnd(AppHost.Find("list_view"));
            Until(() => Items<Task>("list_view").Count == 20);
            var toasts = AppHost.Toasts.Count;
            TestDevice.Offline(() =>   // a pull-down that fails keeps the two pages, and the next is the third
            {
                AppHost.PullToRefresh(AppHost.Find("refresh_layout"));
                Until(() => AppHost.Toasts.Count > toasts);
            });
            AppHost.ScrollToEnd(AppHost.Find("list_view"));
            Until(() => Items<Task>("list_view").Any(t => t.Title == "帮忙1"));
            Assert.True(Items<Task>("list_view").GroupBy(t => t.Id).All(g => g.Count() == 1));   // no page twice

            Post(poster, "帮忙22");
            Until(() => Text("tv_new_task") == "附近有新的呼叫，点击刷新");
            Tap("tv_new_task");
            Until(() => Items<Task>("list_view")[0].Title == "帮忙22" && AppHost.Find("tv_new_task") == null);
        }

        [Fact]
        public void HomeListsMyTasksByPagesAndCountsOffersCommentsAndTheAssignment()
        {
            var helper = Other("13800080161");
            var me = Open("13800080162");
            foreach (var n in Enumerable.Range(1, 11))
                Post(me, "我的呼叫" + n);
            AppHost.PullToRefresh(AppHost.Find("refresh_layout"));
            Until(() => Items<UserTask>("lv_home").Count == 10);

            var id = Items<UserTask>("lv_home")[0].Id;
            Call(helper, new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { TaskId = id, Amount = 30, Content = "我来" });
            Call(helper, new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { TaskId = id, Content = "急吗" });
            Until(() => Text("lv_home#1/tv_accepter_num") == "接单 1" && Text("lv_home#1/tv_comment_num") == "评论 1"
                && Text("tv_task_msg_tips") == "您有2条未读消息");
            Tap("lv_home#1");   // the task, its accepter, "指派给TA"
            Until(() => Shown("mLvAccepter#0"));
            Tap("mLvAccepter#0");
            Until(() => Text("nick_name") == "用户0161" && AppHost.Find("btn_confirm") != null);
            Tap("btn_confirm");
            Tap("confirm");
            Until(() => AppHost.CurrentActivity is TaskDetailActivity);
            AppHost.Back();
            Until(() => AppHost.CurrentActivity is MainActivity && Text("lv_home#1/tv_accepter_name") == "接单人：用户0161");

            Post(me, "我的呼叫12");   // put first by the app, so the next page starts a row early: 我的呼叫2 again
            AppHost.ScrollToEnd(AppHost.Find("lv_home"));
            Until(() => Items<UserTask>("lv_home").Count == 13);
            Call(helper, new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { TaskId = Items<UserTask>("lv_home")[11].Id, Content = "在吗" });
            Until(() => Items<UserTask>("lv_home")[10].CommentNum == 1);
        }

        [Fact]
        public void AnExtendedTaskMovesToTheTopOfHomeWithItsNewTime()
        {
            var me = Open("13800080171");
            var id = Post(me, "旧呼叫", 60);
            Post(me, "新呼叫");
            Until(() => Text("lv_home#2/tv_title") == "旧呼叫");
            // as the task's screen tells it after /task/expend-expires-time/: the new start, and 3 days
            AppHost.Run(() => LocalNotification.Send(LocalNotification.TASK_EXPAND_EXPIRES,
                new NotifyExtra { { Constants.EXTRA_ID, id }, { Constants.EXTRA_TIME, DateTime.Now }, { Constants.EXTRA_VALUE, 4320 } }));
            Until(() => Text("lv_home#1/tv_title") == "旧呼叫");
            Assert.Equal("剩余3天", Text("lv_home#1/tv_remain_time"));
        }

        [Fact]
        public void TheHelperStripOpensThePeopleNearbyByPages()
        {
            Other("13800080180");
            foreach (var n in Enumerable.Range(0, 21))
                Locate(TestDevice.SignIn("138000808" + n.ToString("D2")));
            AMapLocationClient.DeviceLocation.Latitude = 31.19594;   // the user looks from 港汇恒隆广场, 500 m away
            AMapLocationClient.DeviceLocation.Longitude = 121.43796;
            Open("13800080189");
            Until(() => Text("tv_help_num") == "附近有6人为您提供服务");
            Tap("lv_helpers#0");
            Until(() => AppHost.CurrentActivity is HelperListActivity && Helpers() == 20);
            AppHost.ScrollToEnd(AppHost.Find("rvHelpers"));
            Until(() => Helpers() > 20);
            var nick = Text("rvHelpers#0/tvNickName");
            Assert.Equal("约521米", Text("rvHelpers#0/tvDistance"));
            Tap("rvHelpers#0");
            Until(() => AppHost.CurrentActivity is UserDetailActivity && Text("nick_name") == nick);
        }

        [Fact]
        public void TheAddressLinePicksAPlaceForTheHelpersAndTheNextTask()
        {
            Open("13800080191");
            Until(() => Text("tv_address") == "上海市徐汇区肇嘉浜路889号");
            Tap("tv_address");
            Until(() => AppHost.CurrentActivity is LocationActivity);
            AppHost.Type(AppHost.Find("mEtKeyword"), "外滩");
            Until(() => Text("mRecyclerView#1/mTvName") == "外滩");
            Tap("mRecyclerView#1");
            Until(() => AppHost.CurrentActivity is MainActivity && Text("tv_address") == "上海市黄浦区中山东一路");
            Until(() => Text("tv_help_num").EndsWith("人为您提供服务"));
            Tap("btn_add_task");
            Until(() => AppHost.CurrentActivity is NewTaskActivity);
            Assert.Equal("上海市黄浦区中山东一路", Text("tvAddress/text"));
        }

        [Fact]
        public void UnreadTaskMessagesListTheirKindOpenTheTaskAndAreMarkedRead()
        {
            var other = Other("13800080192");
            var theirs = Post(other, "搬家");
            var me = Open("13800080193");
            var mine = Post(me, "修水管");
            Call(me, new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { TaskId = theirs, Amount = -1 });
            Call(me, new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { TaskId = theirs, Content = "我有车" });
            Call(other, new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { TaskId = theirs, ToUserId = me.Id, Content = "好的" });
            Call(other, new TaskAssignRequest(Constants.SERVER_TASK_ASSIGN) { TaskId = theirs, AccepterId = me.Id });
            Call(other, new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { TaskId = mine, Amount = -1 });
            Call(other, new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { TaskId = mine, Content = "几楼" });
            Until(() => UserTaskNotify.CountUnReadMsg(true) == 2 && UserTaskNotify.CountUnReadMsg(false) == 2);

            foreach (var (tab, entry, task, kinds) in new[]
            {
                ("\"呼叫\"", "tv_task_msg_tips", mine, new[] { "评论", "接单" }),
                ("\"任务\"", "tv_msg_tips", theirs, new[] { "评论" }),
                ("\"任务\"", "tv_badge_accepted", theirs, new[] { "成交" }),
            })
            {
                Tap(tab);
                Until(() => AppHost.Find(entry) != null);
                Tap(entry == "tv_badge_accepted" ? "item_my_accepted" : entry);
                Until(() => AppHost.CurrentActivity is UnReadMsgActivity && Rows("list_view") == kinds.Length);
                Assert.Equal(kinds, Enumerable.Range(0, kinds.Length).Select(n => Text("list_view#" + n + "/MsgType")));
                Tap("list_view#0");
                Until(() => AppHost.CurrentActivity is TaskDetailActivity);
                Assert.Equal(task.ToString(), Extra("extra.id"));
                AppHost.Back();
                Until(() => AppHost.CurrentActivity is UnReadMsgActivity && Rows("list_view") == kinds.Length - 1);
                AppHost.Back();
            }
            Until(() => AppHost.Find("tv_msg_tips") == null && AppHost.Find("tv_badge_accepted") == null);
            Tap("\"呼叫\"");
            Until(() => Text("tv_task_msg_tips") == "您有1条未读消息");
        }

        /// <summary>The app starts on a device of its own and the user signs in there (as the login screen does), with the
        /// device's push client bound to him; then his tasks are in.</summary>
        static UserToken Open(string phone)
        {
            TestDevice.Fresh();
            TestDevice.StartApp();
            Until(() => AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID) != "");
            var user = TestDevice.SignIn(phone);
            Assert.True(TestDevice.Wait(done => user.BindClientId(AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID), done)).IsSuccess);
            Until(() => AppHost.Find("loading_view") == null);   // the "呼叫" tab has loaded the user's tasks
            return user;
        }

        /// <summary>Another user, signed in on a device of his own where the app set up its database.</summary>
        static UserToken Other(string phone)
        {
            TestDevice.NewDevice();
            return TestDevice.SignIn(phone);
        }

        /// <summary>A request of the app's, sent by this user from his device.</summary>
        static Response Call(UserToken user, Request request)
        {
            request.Client = new ClientInfo(user);
            return TestDevice.Ok(request).Result;
        }

        /// <summary>The user's last position, as his app posts it: 徐家汇公园.</summary>
        static void Locate(UserToken user) => Call(user, new LocationRequest(Constants.SERVER_USER_LOCATION)
        { AdCode = "310104", Address = "上海市徐汇区肇嘉浜路889号", AddressTitle = "徐家汇公园", Latitude = 31.1955, Longitude = 121.44342 });

        static Guid Post(UserToken user, string title, int expires = 1440) => TestDevice.PostTask(
            new LocationInfo { AdCode = "310104", Address = "上海市徐汇区肇嘉浜路889号", AddressTitle = "徐家汇公园", Latitude = 31.1955, Longitude = 121.44342 },
            title, "谁有空帮个忙", expires, user).Result;

        /// <summary>Waits for what the screen should come to; the screen goes into the message of a failure.</summary>
        static void Until(Func<bool> condition) => Assert.True(AppHost.WaitFor(condition), AppHost.Render() + string.Join("\n", AppHost.Errors));

        static void Tap(string path) => AppHost.Tap(AppHost.Find(path));

        static bool Shown(string path) => AppHost.Find(path)?.IsShown == true;

        /// <summary>Opens the popup of the feed's first task and taps one of its choices.</summary>
        static void Popup(string choice)
        {
            Tap("list_view#1/imageButtonOption");
            Tap(choice);
        }

        static string Text(string path) => AppHost.Run(() => (AppHost.Find(path) as TextView)?.Text);

        static string Extra(string name) => AppHost.CurrentActivity.Intent.GetStringExtra(name);

        /// <summary>The items a list view shows, without its header and footer rows.</summary>
        static List<T> Items<T>(string list) where T : class => AppHost.Run(() =>
        {
            var adapter = ((ListView)AppHost.Find(list)).Adapter;
            return Enumerable.Range(0, adapter.Count).Select(n => adapter.GetItem(n) as T).Where(x => x != null).ToList();
        });

        static int Rows(string list) => AppHost.Run(() => AppHost.Find(list) is ListView l ? l.Adapter.Count - l.HeaderViewsCount - l.FooterViewsCount : 0);   // a list with nothing hides behind its empty view

        static int Helpers() => AppHost.Run(() => AppHost.Find("rvHelpers") is RecyclerView r ? r.GetAdapter().ItemCount - 1 : 0);   // less the load-more row
    }
}
