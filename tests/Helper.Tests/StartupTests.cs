// The app as the device starts it: the launcher asks for its permissions, sets up the database, checks the token with the
// service, and opens the main screen.
using Android.Host;
using Android.Widget;
using Helper.Mobile.Android.App;
using Xunit;

namespace Helper.Tests
{
    public class StartupTests
    {
        public StartupTests() => TestDevice.Fresh();

        [Fact]
        public void FirstStartWithNoTokenReachesTheMainScreen()
        {
            AppHost.Start(typeof(MainActivity).Assembly);
            Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null));
            AppHost.Answer(true);
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is MainActivity));
            Assert.NotNull(AppHost.Find("\"呼叫\""));
            Assert.NotNull(AppHost.Find("\"任务\""));
            Assert.NotNull(AppHost.Find("btn_login"));
            AppHost.Tap(AppHost.Find("ActionUser"));
            Assert.Equal("登录", AppHost.Run(() => ((TextView)AppHost.Find("UserBox")).Text));
            Assert.Empty(AppHost.Errors);
        }
    }
}
