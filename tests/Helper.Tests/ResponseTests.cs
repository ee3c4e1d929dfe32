/*
 * Checks that a logout request sent with no one signed in (Fresh leaves no token in memory) fails
 * with the UnLogin error type. It also checks that the failure raises USER_LOGIN_OTHER_DEVICE
 * once, which the test class hears as its own ILocalNotifyReceiver.
 */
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
            // The list is locked because the notification may be delivered on a thread other than
            // the test's.
            lock (received) received.Add(action);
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
                // UnBind runs even when an assert fails, so later tests do not deliver
                // notifications to this instance.
                LocalNotification.UnBind(this);
            }
        }
    }
}
