// Push messages through the app as it starts on the device: the push stand-in registers with the service replacement and
// RemoteNotifyReceiver gets the client id and the queued messages as the SDK's broadcasts.
using System;
using System.Linq;
using Android.App;
using Android.Host;
using Com.Valbedor.Sdk;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Xunit;
using AppContext = Helper.Mobile.AppContext;

namespace Helper.Tests
{
    public class PushTests
    {
        public PushTests() => TestDevice.Fresh();

        [Fact]
        public void TheAppKeepsItsClientIdAndStoresAndShowsASystemNotice()
        {
            AppHost.Start(typeof(StartupActivity).Assembly);
            Assert.True(AppHost.WaitFor(() => AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID) != ""));
            var clientId = AppContext.GetLocalStorage(Constants.KEY_PUSH_CLIENT_ID);
            Assert.Equal(PushManager.Instance.GetClientid(Application.Context), clientId);
            Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null));
            AppHost.Answer(true);   // the start-up screen then sets up the database
            Assert.True(AppHost.WaitFor(() => !(AppHost.CurrentActivity is StartupActivity)));

            TestDevice.SignIn("13900000101");
            Assert.True(TestDevice.Wait(done => UserToken.CurrentToken.BindClientId(clientId, done)).IsSuccess);   // login binds it without waiting

            TestDevice.Server.Notify("系统维护", "今晚十点系统维护");
            Assert.True(AppHost.WaitFor(() => NotificationManager.Posted.Any(n => n.Key == 1 && n.Value.ToString() == "系统维护: 今晚十点系统维护")));
            Assert.Equal(1, NotifyMessage.CountUnReadMsg());
        }
    }
}
