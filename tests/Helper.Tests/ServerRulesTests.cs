// The service's rules the app's jobs rest on, through the app's own requests against the replacement in-process: sign-in,
// the task list of an area less what the user turned away, and the push messages of accept and assign. A second device is
// a second data folder (TestDevice.Fresh); going back to one is the app starting again there with what it kept.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Helper.Mobile;
using Helper.Mobile.Data;
using Helper.Mobile.Location;
using Helper.Mobile.Serialization;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Helper.PushMsg;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Task = System.Threading.Tasks.Task;

namespace Helper.Tests
{
    public class ServerRulesTests
    {
        public ServerRulesTests() => NewDevice();

        static void NewDevice() => TestDevice.NewDevice();

        static void BackTo(string device)
        {
            Application.DataDir = device;
            TestDevice.Restart();
        }

        static Response Wait(Action<Action<Response>> call) => TestDevice.Wait(call);

        static (string Code, Guid Id) SendCode(string phone) => TestDevice.SendCode(phone);

        /// <summary>Signs in on this device, whose push SDK gave it pushId (kept where RemoteNotifyReceiver keeps it), and waits for the binding.</summary>
        static UserToken SignIn(string phone, string pushId = "")
        {
            AppContext.SetLocalStorage(Constants.KEY_PUSH_CLIENT_ID, pushId);
            TestDevice.SignIn(phone);
            // Login binds the id without waiting; binding the same id again waits for it
            Assert.True(Wait(done => UserToken.CurrentToken.BindClientId(pushId, done)).IsSuccess);
            return UserToken.CurrentToken;
        }

        static Task<Guid> Post(string title, string adCode) => TestDevice.PostTask(
            new LocationInfo { AdCode = adCode, Address = "北京市东城区王府井大街", AddressTitle = "王府井", Latitude = 39.91, Longitude = 116.41 },
            title, "今天下午谁有空帮个忙");

        static async Task<Guid[]> List(string adCode)
        {
            var r = await Ok(new TaskRequest(Constants.SERVER_TASK_LIST) { AdCode = adCode, StartRowIndex = 0, MaxRowNum = 10 });
            return r.ToObject<List<Helper.Mobile.Tasks.Task>>().Select(t => t.Id).ToArray();
        }

        static Task<Response> Ok(Request request) => TestDevice.Ok(request);

        static string PushService(string path, string body = null)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
                return body == null ? web.DownloadString(TestDevice.Server.BaseUrl + path) : web.UploadString(TestDevice.Server.BaseUrl + path, body);
        }

        /// <summary>The queued messages of a push client: type, task and sender.</summary>
        static (MessageType, Guid, Guid)[] Fetch(string clientId) => PushService("/push/fetch?clientid=" + clientId).FromJson<string[]>()
            .Select(p => p.FromJson<MessageEntity>()).Select(m => (m.Type, m.Body.FromJson<TaskNotifyInfo>().TaskId, m.Body.FromJson<TaskNotifyInfo>().SenderId)).ToArray();

        [Fact]
        public async Task SignInTakesTheRightCodeOnceAndTurnsAStaleTokenAway()
        {
            const string phone = "13900000001";
            var (code, id) = SendCode(phone);
            var wrong = Wait(done => UserToken.Login(phone, ((int.Parse(code) + 1) % 1000000).ToString("D6"), id, done));
            Assert.Equal("验证码错误", wrong.ErrorMessage);
            Assert.False(UserToken.CurrentToken.IsValid);

            var login = Wait(done => UserToken.Login(phone, code, id, done));
            Assert.True(login.IsSuccess, login.ErrorMessage);
            Assert.True(login.ToObject<LoginRequest.Result>().IsNewUser);
            Assert.True(UserToken.CurrentToken.IsValid);
            Assert.Equal("验证码已失效，请重新获取", Wait(done => UserToken.Login(phone, code, id, done)).ErrorMessage);

            // the user signs in on another device: the token the first one keeps is stale
            var first = Application.DataDir;
            NewDevice();
            SignIn(phone);
            BackTo(first);
            Assert.True(UserToken.CurrentToken.IsValid);
            var stale = await new TaskRequest(Constants.SERVER_TASK_LIST) { AdCode = "110101" }.PostAsyncWait();
            Assert.Equal(Response.ServerErrorType.UnLogin, stale.ErrorType);
            Assert.Equal("登录已失效，请重新登录", stale.ErrorMessage);
            // the start-up check answers no user, and the device forgets the token
            Assert.True(Wait(done => UserToken.CheckToken(done)).IsSuccess);
            Assert.False(UserToken.CurrentToken.IsValid);
        }

        [Fact]
        public async Task TheTaskListShowsItsAreaNewestFirstLessDislikedTagsAndBlockedUsers()
        {
            var poster = SignIn("13900000002");
            var walk = await Post("遛狗", "110105");
            var parcel = await Post("取快递", "110105");
            SignIn("13900000003");
            Assert.Equal(new[] { parcel, walk }, await List("110105"));
            Assert.Empty(await List("310115"));

            await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { Tag = "遛狗" });
            Assert.Equal(new[] { parcel }, await List("110105"));
            await Ok(new DontLikeRequest(Constants.SERVER_USER_DONT_LIKE) { BlackUserId = poster.Id });
            Assert.Empty(await List("110105"));
        }

        [Fact]
        public async Task AcceptPushesToTheOwnerAndAssignToTheChosenAccepter()
        {
            string ownerPush = PushService("/push/register", "").FromJson<Dictionary<string, string>>()["ClientId"];
            string helperPush = PushService("/push/register", "").FromJson<Dictionary<string, string>>()["ClientId"];
            var owner = SignIn("13900000004", ownerPush);
            var ownerDevice = Application.DataDir;
            var task = await Post("搬家", "110108");

            NewDevice();
            var helper = SignIn("13900000005", helperPush);
            await Ok(new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT) { TaskId = task, Amount = 50, Content = "我有车" });
            Assert.Equal(new[] { (MessageType.TASK_ACCEPT, task, helper.Id) }, Fetch(ownerPush));
            Assert.Empty(Fetch(helperPush));

            BackTo(ownerDevice);
            await Ok(new TaskAssignRequest(Constants.SERVER_TASK_ASSIGN) { TaskId = task, AccepterId = helper.Id });
            Assert.Equal(new[] { (MessageType.TASK_ASSIGN, task, owner.Id) }, Fetch(helperPush));
            Assert.Empty(Fetch(ownerPush));
        }
    }
}
