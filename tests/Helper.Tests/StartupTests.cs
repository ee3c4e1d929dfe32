// The app as the device starts it: the launcher asks for its permissions, sets up the database, checks the token with the
// service, and opens the main screen (or the new-user screen); login, also asked for by a screen that needs it.
using System;
using Android.Host;
using Android.Widget;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.User;
using Xunit;

namespace Helper.Tests
{
    /// <summary>
    /// Each test starts from a fresh device; some call AppHost.Start directly to check the
    /// permission prompt, others go through TestDevice.StartApp.
    /// </summary>
    public class StartupTests
    {
        public StartupTests() => TestDevice.Fresh();

        [Fact]
        public void FirstStartWithNoTokenReachesTheMainScreen()
        {
            // Started directly rather than through StartApp so that the permission prompt can be
            // asserted; answering true allows it.
            AppHost.Start(typeof(MainActivity).Assembly);
            Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null));
            AppHost.Answer(true);
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is MainActivity));
            Assert.NotNull(AppHost.Find("\"呼叫\""));
            Assert.NotNull(AppHost.Find("\"任务\""));
            // With no token, the main screen shows a login button and the drawer's UserBox reads
            // 登录.
            Assert.NotNull(AppHost.Find("btn_login"));
            AppHost.Tap(AppHost.Find("ActionUser"));
            Assert.Equal("登录", AppHost.Run(() => ((TextView)AppHost.Find("UserBox")).Text));
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void AScreenThatNeedsLoginOpensAfterLoginWithTheOutboxCode()
        {
            const string phone = "13700070101";
            // NewDevice runs the database set-up before the app starts, so the sign-in that
            // follows has its tables.
            TestDevice.NewDevice();
            TestDevice.SignIn(phone);   // a user with a profile, then logged out, before the app starts
            Assert.True(TestDevice.Wait(done => new NewUserRequest(Constants.SERVER_USER_NEWUSER) { NickName = "老王", Gender = Genders.Man }.PostAsync(done)).IsSuccess);
            // Logout answers through a plain callback, so it is wrapped to fit Wait's Response
            // callback with null.
            TestDevice.Wait(done => UserToken.Logout(() => done(null)));
            TestDevice.StartApp();

            AppHost.Tap(AppHost.Find("ActionUser"));
            AppHost.Tap(AppHost.Find("Settings"));
            // Settings needs login, so with no token the login screen opens in its place.
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is LoginActivity));
            // Ten digits is one too few for the phone-number check, so no code is requested.
            AppHost.Type(AppHost.Find("mEtPhone"), "1370007010");
            AppHost.Tap(AppHost.Find("mBtnCheckCode"));
            Assert.Equal("手机号格式不正确", AppHost.CurrentToast);
            // The toast is cleared so that the next assert cannot pass on the earlier, identical
            // message.
            AppHost.ClearToast();
            AppHost.Type(AppHost.Find("mEtPhone"), phone + "2");   // one digit too many
            AppHost.Tap(AppHost.Find("mBtnCheckCode"));
            Assert.Equal("手机号格式不正确", AppHost.CurrentToast);
            AppHost.Type(AppHost.Find("mEtPhone"), phone);
            AppHost.Tap(AppHost.Find("mBtnCheckCode"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentToast == "验证码已发送到您的手机"));
            // The code typed is the last one the service wrote to its outbox for this number.
            AppHost.Type(AppHost.Find("mEtCheckCode"), TestDevice.OutboxCode(phone));
            AppHost.Tap(AppHost.Find("mBtnLogin"));
            // After login, the screen that asked for it opens, and the token carries the profile
            // made before logout.
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is SettingsActivity));
            Assert.Equal("老王", UserToken.CurrentToken.NickName);
        }

        [Fact]
        public void ANewUsersProfileIsCommittedAndTheMainScreenFollows()
        {
            TestDevice.NewDevice();
            TestDevice.SignIn("13700070102");   // before the app starts, so no request of a logged-out app is under way
            // Restart drops the in-memory token so the start works from the saved one; with no
            // gender set yet, the new-user screen comes first.
            TestDevice.Restart();
            TestDevice.StartApp();
            Assert.IsType<NewUserActivity>(AppHost.CurrentActivity);
            // A name with a space and an exclamation mark is refused by the nickname check, and
            // the screen stays.
            AppHost.Type(AppHost.Find("new_user_name"), "a b!");
            AppHost.Tap(AppHost.Find("new_user_commit"));
            Assert.Equal("昵称格式不正确", AppHost.CurrentToast);
            AppHost.Type(AppHost.Find("new_user_name"), "小红");
            AppHost.Tap(AppHost.Find("new_user_gender"));
            AppHost.Tap(AppHost.Find("\"女\""));
            AppHost.Tap(AppHost.Find("new_user_commit"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is MainActivity));

            TestDevice.Restart();
            // After another restart, CheckToken loads the profile again, so the name and gender
            // asserted were stored beyond the app's memory.
            Assert.True(TestDevice.Wait(done => UserToken.CheckToken(done)).IsSuccess);
            Assert.Equal(("小红", Genders.Woman), (UserToken.CurrentToken.NickName, UserToken.CurrentToken.Gender));
        }

        [Fact]
        public void AFailedTokenCheckShowsTheErrorAndCloses()
        {
            TestDevice.Offline(() =>   // the service is unreachable
            {
                AppHost.Start(typeof(MainActivity).Assembly);
                Assert.True(AppHost.WaitFor(() => AppHost.Prompt != null));
                AppHost.Answer(true);
                // The token check fails, the error shows in a dialog, and confirming it closes the
                // app.
                Assert.True(AppHost.WaitFor(() => AppHost.Find("confirm") != null));
                Assert.Equal("当前无网络连接。", AppHost.Run(() => ((TextView)AppHost.Find("text")).Text));
                AppHost.Tap(AppHost.Find("confirm"));
                Assert.True(AppHost.WaitFor(() => AppHost.Closed));
            });
        }
    }
}
