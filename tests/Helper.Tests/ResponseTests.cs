using System.Collections.Generic;
using System.Threading.Tasks;
using Helper.Mobile;
using Helper.Mobile.Message;
using Xunit;

namespace Helper.Tests
{
    public class ResponseTests : ILocalNotifyReceiver
    {
        readonly List<string> received = new List<string>();

        public ResponseTests() => TestDevice.Fresh();

        void ILocalNotifyReceiver.OnNotifyReceive(string action, NotifyExtra extra)
        {
            lock (received) received.Add(action);
        }

        [Fact]
        public async Task TheServiceAnswerIsParsed()
        {
            var error = await new Request<string>(Constants.SERVER_USER_LOGIN_CHECK_CODE, "12345").PostAsyncWait();
            Assert.False(error.IsSuccess);
            Assert.Equal("手机号格式不正确", error.ErrorMessage);

            TestDevice.Server.SetVersion(2, "1.1", "http://127.0.0.1/helper.apk");
            var version = await new Request(Constants.SERVER_BASIC_APP_VERSION).PostAsyncWait();
            Assert.True(version.IsSuccess, version.ErrorMessage);
            Assert.Equal(2, version.ToObject<AppVersion>().Code);
            Assert.Equal("1.1", version.ToObject<AppVersion>().Name);
        }

        [Fact]
        public async Task ACallThatNeedsLoginWithoutOneTellsTheAppToLogInAgain()
        {
            LocalNotification.Bind(this, LocalNotification.USER_LOGIN_OTHER_DEVICE);
            try
            {
                var r = await new Request(Constants.SERVER_USER_LOGOUT).PostAsyncWait();
                Assert.False(r.IsSuccess);
                Assert.Equal(Response.ServerErrorType.UnLogin, r.ErrorType);
                Assert.Equal(new[] { LocalNotification.USER_LOGIN_OTHER_DEVICE }, received);
            }
            finally
            {
                LocalNotification.UnBind(this);
            }
        }
    }
}
