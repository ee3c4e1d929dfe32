// The task screens on the device with the service in-process: the detail with its tabs and countdown, comment and reply,
// the offer, the profile and the assignment, "not interested" and the report; then their rules. Users take turns on one
// device (each signs in as the login screen does); tasks are posted through the app's NewTaskRequest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Host;
using Android.Widget;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.Tasks;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Helper.Server;
using Xunit;
using Tab = Helper.Mobile.Android.App.Tasks.TaskDetailActivity.TabIndex;

namespace Helper.Tests
{
    /// <summary>
    /// The service keeps users and tasks across tests while each test gets a new device, so every
    /// test uses phone numbers of its own. The constructor starts the app so that each screen can
    /// be opened from the main one.
    /// </summary>
    public class TaskDetailTests
    {
        public TaskDetailTests()
        {
            TestDevice.Fresh();
            TestDevice.StartApp();
        }

        /// <summary>Another user signs in on the device, back on the main screen.</summary>
        static UserToken As(string phone)
        {
            // Skip(1) keeps the bottom activity, the main screen, while every screen above it is
            // finished before the sign-in switches user.
            AppHost.Run(() => { foreach (var a in AppHost.Activities.Skip(1)) a.Finish(); });
            AppHost.WaitIdle();
            return TestDevice.SignIn(phone);
        }

        /// <summary>
        /// Every task is posted at one fixed place, with its content being the title plus a fixed
        /// suffix that the detail screen is checked against; .Result blocks until the service
        /// answers.
        /// </summary>
        static Guid Post(string title) => TestDevice.PostTask(
            new LocationInfo { AdCode = "110101", Address = "北京市东城区东长安街", AddressTitle = "东单", Latitude = 39.908, Longitude = 116.418 },
            title, title + "，今天下午").Result;

        /// <summary>
        /// Blocks on TestDevice.Ok, which asserts success, so a refused request fails the test at
        /// once.
        /// </summary>
        static Response Ok(Request request) => TestDevice.Ok(request).Result;

        /// <summary>
        /// Reads the task as the service now holds it, to check what the screens changed.
        /// </summary>
        static Task Fetch(Guid id) => Ok(new Request<Guid>(Constants.SERVER_TASK_DETAIL, id)).ToObject<Task>();

        static void Accept(Guid task, int amount, string content) => Ok(new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { TaskId = task, Amount = amount, Content = content });

        /// <summary>Opens the detail as the app's lists do, and waits for the task.</summary>
        static void Open(Guid id, Tab tab = Tab.Accepter)
        {
            // Started on the app's thread from whatever screen is on top; the wait ends once the
            // title has text, that is, once the task has loaded.
            AppHost.Run(() => TaskDetailActivity.Start(AppHost.CurrentActivity, id, tab));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity && !string.IsNullOrEmpty(Text("mTvTitle"))));
        }

        /// <summary>Opens the offer screen as the feed's popup does.</summary>
        static void OpenOffer(Guid id)
        {
            // The task is fetched first because the offer screen is started with the task object,
            // not its id.
            var task = Fetch(id);
            AppHost.Run(() => TaskAcceptActivity.Start(AppHost.CurrentActivity, task));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskAcceptActivity && Text("tv_title") == task.Title));
        }

        static string Text(string path) => AppHost.Run(() => (AppHost.Find(path) as TextView)?.Text);

        /// <summary>
        /// A missing view throws with AppHost.Render's dump of the screen, so the failure shows
        /// what was there instead.
        /// </summary>
        static void Tap(string path) => AppHost.Tap(AppHost.Find(path) ?? throw new InvalidOperationException("No view " + path + "\n" + AppHost.Render()));

        /// <summary>
        /// Waits rather than reading once, since the text is set only after the service answers.
        /// </summary>
        static bool Shows(string path, string text) => AppHost.WaitFor(() => Text(path) == text);

        /// <summary>The service's state: time passes there when a task is made older.</summary>
        internal static State Service => (State)typeof(ServiceHost).GetField("S", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TestDevice.Server);

        /// <summary>Hears the app's local events.</summary>
        sealed class Heard : ILocalNotifyReceiver, IDisposable
        {
            /// <summary>
            /// Adds are locked because notifications may be delivered on another thread.
            /// </summary>
            public readonly List<NotifyExtra> Extras = new List<NotifyExtra>();
            /// <summary>
            /// Binding in the constructor and unbinding in Dispose limits the listening to a using
            /// block.
            /// </summary>
            public Heard(string action) => LocalNotification.Bind(this, action);
            void ILocalNotifyReceiver.OnNotifyReceive(string action, NotifyExtra extra) { lock (Extras) Extras.Add(extra); }
            public void Dispose() => LocalNotification.UnBind(this);
        }

        [Fact]
        public void TheOwnerSeesTheTaskItsOffersAndCommentsOnTwoTabsAndACountdown()
        {
            As("13800180001");
            var id = Post("修电脑");
            // As the helper, a comment and an offer of 80 are sent through requests, before the
            // owner views the task.
            var helper = As("13800180002");
            Ok(new TaskCommentRequest(Constants.SERVER_TASK_COMMENT) { TaskId = id, Content = "什么问题" });
            Accept(id, 80, "马上到");
            As("13800180001");
            Open(id);
            Assert.Equal("修电脑，今天下午", Text("mTvContent"));
            Assert.Equal("0人不感兴趣", Text("mTvBadCount"));
            Assert.Equal(helper.NickName, Text("mLvAccepter#0/mTvAccepterNickName"));
            Assert.Equal("80.00", Text("mLvAccepter#0/mTvAcceptAmount"));
            Assert.Null(AppHost.Find("mBottomView"));   // no offer on one's own task
            var waiting = Text("mTvWaiting");
            // PostTask's default expiry is 1440 minutes, 24 hours, so just after posting the
            // countdown reads 23:59 and some seconds.
            Assert.StartsWith("呼叫等待 (23:5", waiting);
            Assert.True(AppHost.WaitFor(() => Text("mTvWaiting") != waiting, 3000));   // it counts down every second

            Tap("mTabComment");
            Assert.Equal("什么问题", Text("mLvComment#0/mTvCommentContent"));
            // On the comment tab, the offers list is gone and the comment input shows.
            Assert.Null(AppHost.Find("mLvAccepter"));
            Assert.NotNull(AppHost.Find("mCommentInput"));
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void ACommentAndAReplyAreSentAndListed()
        {
            var owner = As("13800180011");
            var id = Post("取快递");
            var helper = As("13800180012");
            Open(id, Tab.Comment);
            // Heard collects TASK_COMMENT_SEND extras while the comment is sent; their data
            // carries the comment itself.
            using (var sent = new Heard(LocalNotification.TASK_COMMENT_SEND))
            {
                AppHost.Type(AppHost.Find("et_content"), "我顺路");
                Tap("btn_submit");
                Assert.True(Shows("mLvComment#0/mTvCommentContent", "我顺路"));
                // The comment count on the tab updates together with the list.
                Assert.Equal("1", Text("mTvCommentNum"));
                Assert.Equal("我顺路", sent.Extras.Single().Get<TaskComment>("extra.data").Content);
            }
            Assert.Null(AppHost.Find("mLvComment#0/mTvReply"));   // no reply to oneself

            As("13800180011");
            Open(id, Tab.Comment);
            // Replying to the helper's comment addresses the input to them, as its hint shows.
            Tap("mLvComment#0/mTvReply");
            Assert.Equal("回复：" + helper.NickName, AppHost.Run(() => ((EditText)AppHost.Find("et_content")).Hint));
            AppHost.Type(AppHost.Find("et_content"), "谢谢");
            Tap("btn_submit");
            Assert.True(Shows("mLvComment#0/mTvCommentContent", "回复" + helper.NickName + "：谢谢"));
            // The newest comment is first in the fetched list, and this one is the owner's reply.
            Assert.Equal(owner.Id, Fetch(id).Comments.First().UserId);

            // sent as the owner leaves the screen: the answer comes after it is gone
            AppHost.Type(AppHost.Find("et_content"), "几点到");
            // Submit and Back run in one AppHost.Run call, so the screen is gone before the answer
            // arrives; the comment must still be stored and no error raised.
            AppHost.Run(() => { Tap("btn_submit"); AppHost.Back(); });
            AppHost.WaitIdle();
            Assert.Equal("几点到", Fetch(id).Comments.First().Content);
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void AnOfferWithAnAmountAndATextIsSentAndShownAsMine()
        {
            As("13800180021");
            var id = Post("遛狗");
            var helper = As("13800180022");
            // Points are noted before the offer, which adds ServiceHost.ACCEPT_POINTS to the
            // user's total.
            int points = helper.TotalPoints;
            Open(id);
            Assert.Equal("我要接单", Text("mBtnAccept"));
            Tap("mBtnAccept");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskAcceptActivity));
            AppHost.Type(AppHost.Find("et_amount"), "30");
            AppHost.Type(AppHost.Find("et_content"), "我家也有狗");
            Tap("btn_submit");
            // The success dialog shows once the offer is sent, and CurrentToken already carries
            // the new points then.
            Assert.True(Shows("text", "接单信息已成功发送，等待对方回应"));
            Assert.Equal(points + ServiceHost.ACCEPT_POINTS, UserToken.CurrentToken.TotalPoints);
            // Confirming returns to the detail, where the offer is listed with its amount in two
            // decimals (30 as 30.00) and the accept button is disabled.
            Tap("confirm");
            Assert.True(Shows("mLvAccepter#0/mTvAcceptAmount", "30.00"));
            Assert.Equal("我家也有狗", Text("mLvAccepter#0/mTvAcceptContent"));
            Assert.Equal("您已接单", Text("mBtnAccept"));
            Assert.False(AppHost.Run(() => AppHost.Find("mBtnAccept").Enabled));

            OpenOffer(id);   // from the feed, a second time
            Assert.Equal("您已接单", Text("btn_submit"));
            Assert.False(AppHost.Run(() => AppHost.Find("btn_submit").Enabled));
        }

        [Fact]
        public void ThePosterAssignsTheTaskToAnAccepterFromTheirProfile()
        {
            As("13800180031");
            var id = Post("搬桌子");
            var helper = As("13800180032");
            // An amount of -1 with an empty text is sent, and the offer row then has no amount
            // view.
            Accept(id, -1, "");
            As("13800180031");
            Open(id);
            Assert.Null(AppHost.Find("mLvAccepter#0/mlayoutAcceptAmountInfo"));   // no amount offered
            // Tapping an offer opens the accepter's profile, from which the poster assigns the
            // task.
            Tap("mLvAccepter#0");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is UserDetailActivity && Text("nick_name") == helper.NickName));
            Assert.Equal("13800180032", Text("item_phone_number/text"));
            Tap("btn_confirm");
            Assert.Equal("确定要指派订单给TA吗？", Text("text"));
            // TASK_ASSIGNED carries the chosen accepter's id as its value.
            using (var assigned = new Heard(LocalNotification.TASK_ASSIGNED))
            {
                Tap("confirm");
                Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity));
                Assert.Equal(helper.Id, assigned.Extras.Single().Get<Guid>("extra.value"));
            }
            Assert.Equal("接单人：" + helper.NickName, Text("mTvAccepterName"));
            Assert.Equal("已成交", Text("mTvAssigned"));
            Assert.NotNull(AppHost.Find("mLvAccepter#0/mTvAccepterSuccess"));
            // Once the task is assigned, the countdown is gone and the service records the
            // accepter.
            Assert.Null(AppHost.Find("mTvWaiting"));
            Assert.Equal(helper.Id, Fetch(id).AccepterId);
        }

        [Fact]
        public void NotInterestedKeepsTheTagAndTheUserOnTheDevice()
        {
            var owner = As("13800180041");
            var id = Post("打扫卫生");
            As("13800180042");
            Open(id);
            // The not-interested screen offers the task's title as a tag and its poster as a user
            // to hide.
            AppHost.ChooseMenu("action_task_dont_like");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDontLikeActivity));
            Assert.Equal("不关注关于“打扫卫生”的信息", Text("ck_tag"));
            Assert.Equal("不关注“" + owner.NickName + "”发布的信息", Text("ck_user"));
            // Both items are ticked; confirming raises USER_DONT_LIKE_ADD with the tag as its
            // text.
            Tap("item_tag");
            Tap("item_user");
            using (var added = new Heard(LocalNotification.USER_DONT_LIKE_ADD))
            {
                Tap("btn_confirm");
                Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity));
                Assert.Equal("打扫卫生", added.Extras.Single().Get<string>("extra.text"));
            }
            // Both choices are then kept on the device, in UserBadTag and UserBlack.
            Assert.True(UserBadTag.Exists("打扫卫生"));
            Assert.True(UserBlack.Exists(owner.Id));
        }

        [Fact]
        public void AReportWithAPresetReasonIsThanked()
        {
            As("13800180051");
            var id = Post("代购");
            As("13800180052");
            Open(id);
            AppHost.ChooseMenu("action_task_complaint");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is ComplaintActivity));
            // Fraud is a preset reason; the service stores the complaint with the task id and the
            // reason's label.
            Tap("rbFraud");
            Tap("btn_submit");
            Assert.True(Shows("text", "举报信息已提交！感谢您对我们工作的支持！"));
            Assert.Contains(Service.Complaints, c => c.Contains(id.ToString()) && c.Contains("虚假诈骗"));
            Tap("confirm");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDetailActivity));
        }

        [Fact]
        public void AnExpiredTaskOffersTheExtensionToItsOwnerOnly()
        {
            As("13800180061");
            var id = Post("排队挂号");
            // Dating the task two days back puts it past its 1440-minute expiry.
            Service.Tasks.Single(t => t.Id == id).DateCreated = DateTime.Now.AddDays(-2);
            As("13800180062");
            Open(id, Tab.Comment);
            // Another user sees the expired task with no countdown and no bottom bar, and the
            // offer screen's button is disabled.
            Assert.Equal("已过期", Text("mTvRemainTime"));
            Assert.Null(AppHost.Find("mTvWaiting"));
            Assert.Null(AppHost.Find("mBottomView"));
            OpenOffer(id);
            Assert.Equal("已过期", Text("btn_submit"));
            Assert.False(AppHost.Run(() => AppHost.Find("btn_submit").Enabled));

            As("13800180061");
            Open(id, Tab.Comment);
            // The owner instead gets the extension offer on the countdown view.
            Assert.Equal("呼叫已过期，点击延长时间", Text("mTvWaiting"));
            Assert.Null(AppHost.Find("mBottomView"));
            Tap("mTvWaiting");
            // An hour's extension restarts the countdown below an hour, at 00:59 and some seconds,
            // with 59 minutes shown as remaining.
            Tap("\"1小时\"");
            Assert.True(AppHost.WaitFor(() => Text("mTvWaiting")?.StartsWith("呼叫等待 (00:5") == true));
            Assert.Equal(("刚刚", "剩余59分钟"), (Text("mTvTime"), Text("mTvRemainTime")));
            Assert.NotNull(AppHost.Find("mBottomView"));
            Assert.False(Fetch(id).IsExpired);
        }

        [Fact]
        public void ACountdownThatRunsOutOnScreenRunsAgainAfterTheExtension()
        {
            As("13800180101");
            var id = Post("买药");
            // Created 1440 minutes less 3 seconds ago, the task expires about 3 seconds after the
            // screen opens, so the countdown must switch to the extension prompt on its own.
            Service.Tasks.Single(t => t.Id == id).DateCreated = DateTime.Now.AddMinutes(-1440).AddSeconds(3);
            Open(id);
            Assert.True(Shows("mTvWaiting", "呼叫已过期，点击延长时间"));
            Tap("mTvWaiting");
            Tap("\"1小时\"");
            Assert.True(AppHost.WaitFor(() => Text("mTvWaiting")?.StartsWith("呼叫等待 (00:5") == true));
            var waiting = Text("mTvWaiting");
            Assert.True(AppHost.WaitFor(() => Text("mTvWaiting") != waiting, 3000));   // it counts down again
        }

        [Fact]
        public void ThePostersPhoneShowsToTheChosenAccepterOnly()
        {
            As("13800180071");
            var id = Post("接孩子");
            // Two users offer; the poster assigns the first one through the request directly.
            var chosen = As("13800180072");
            Accept(id, 20, "");
            As("13800180073");
            Accept(id, 10, "");
            As("13800180071");
            Ok(new TaskAssignRequest(Constants.SERVER_TASK_ASSIGN) { TaskId = id, AccepterId = chosen.Id });
            Open(id);
            // The poster does not see their own number.
            Assert.Null(AppHost.Find("mTvPhone"));

            As("13800180073");
            Open(id);
            // Another accepter sees no phone, and the offer screen refuses a new offer on the
            // assigned task.
            Assert.Null(AppHost.Find("mTvPhone"));
            OpenOffer(id);
            Assert.Equal("已成交，不能再接单了", Text("btn_submit"));

            As("13800180072");
            Open(id);
            // Only the chosen accepter sees the poster's number, and tapping it sends a tel:
            // intent.
            Assert.Equal("13800180071", Text("mTvPhone"));
            Tap("mTvPhone");
            Assert.True(AppHost.WaitFor(() => AppHost.ExternalIntents.LastOrDefault()?.Data.ToString() == "tel:13800180071"));
        }

        [Fact]
        public void NotInterestedAndReportRefuseAnEmptyChoice()
        {
            As("13800180081");
            var id = Post("修水管");
            As("13800180082");
            Open(id);
            AppHost.ChooseMenu("action_task_dont_like");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is TaskDontLikeActivity));
            // Confirming with nothing ticked shows a toast and keeps the screen open, storing no
            // tag.
            Tap("btn_confirm");
            Assert.Equal("请至少选择一项", AppHost.CurrentToast);
            Assert.True(AppHost.CurrentActivity is TaskDontLikeActivity);
            Assert.False(UserBadTag.Exists("修水管"));

            AppHost.Back();
            AppHost.ChooseMenu("action_task_complaint");
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is ComplaintActivity));
            Tap("rbCustom");
            // Whitespace alone counts as an empty description: it is refused, and no dialog opens.
            AppHost.Type(AppHost.Find("etCustomText"), "  ");
            Tap("btn_submit");
            Assert.Equal("请输入举报描述", AppHost.CurrentToast);
            Assert.Empty(AppHost.Dialogs);
        }

        [Fact]
        public void TheErrorViewsRetryLoadsTheTaskAgain()
        {
            As("13800180091");
            var id = Post("浇花");
            TestDevice.Offline(() =>
            {
                // With the service down, the detail fails to load and shows its error view;
                // Offline starts the service again before the retry.
                AppHost.Run(() => TaskDetailActivity.Start(AppHost.CurrentActivity, id, Tab.Accepter));
                Assert.True(AppHost.WaitFor(() => AppHost.Find("mErrorView") != null));
            });
            // Retry loads the task again now that the service answers, and the error view goes
            // away.
            Tap("btn_retry");
            Assert.True(Shows("mTvTitle", "浇花"));
            Assert.Null(AppHost.Find("mErrorView"));
        }
    }
}
