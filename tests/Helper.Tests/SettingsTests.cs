// The settings screen (opened from the main screen's drawer): font size, update check, about us in the web page; and the
// crash logs the app writes and posts to the service.
using System.IO;
using System.Linq;
using Android.App;
using Android.Host;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Helper.Mobile;
using Helper.Mobile.Android.App;
using Helper.Mobile.User;
using Xunit;
using AppContext = Helper.Mobile.AppContext;
using Resource = Helper.Mobile.Android.App.Resource;

namespace Helper.Tests
{
    /// <summary>
    /// The in-process service keeps its users across tests while each test gets a new device
    /// folder, so every test signs in with a phone number of its own.
    /// </summary>
    public class SettingsTests
    {
        public SettingsTests() => TestDevice.Fresh();

        static void OpenSettings(string phone)
        {
            TestDevice.StartApp();
            TestDevice.SignIn(phone);   // with a profile, so that a restart opens the main screen
            // Committing a nickname and gender completes the profile; per StartApp, a signed-in
            // user with no gender would get the new-user screen instead of the main one.
            Assert.True(TestDevice.Wait(done => new NewUserRequest(Constants.SERVER_USER_NEWUSER) { NickName = "小李", Gender = Genders.Man }.PostAsync(done)).IsSuccess);
            // The drawer's user action opens the menu, and Settings is chosen in it; the wait
            // covers the new screen's start.
            AppHost.Tap(AppHost.Find("ActionUser"));
            AppHost.Tap(AppHost.Find("Settings"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is SettingsActivity));
        }

        /// <summary>
        /// Reads the text on the app's thread through AppHost.Run, with the path passed to
        /// AppHost.Find as it stands.
        /// </summary>
        static string Text(string path) => AppHost.Run(() => ((TextView)AppHost.Find(path)).Text);

        /// <summary>
        /// The drawer's UserBox text size is the measure the font-size test compares.
        /// </summary>
        static float UserBoxSize() => AppHost.Run(() => AppHost.CurrentActivity.FindViewById<TextView>(Resource.Id.UserBox).TextSize);

        [Fact]
        public void TheFontSizeSurvivesARestart()
        {
            OpenSettings("13700070201");
            Assert.Equal("正常", Text("ib_font_size/text"));
            AppHost.Tap(AppHost.Find("ib_font_size"));
            AppHost.Tap(AppHost.Find("\"大号\""));
            // Choosing a size returns to a single MainActivity, so the settings screen is no
            // longer on the stack when the size is measured.
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is MainActivity && AppHost.Activities.Count == 1));
            var large = UserBoxSize();

            // Restart clears only what the app holds in memory and keeps the data folder, so the
            // large size has to come back from stored settings.
            TestDevice.Restart();
            TestDevice.StartApp();
            Assert.Equal(large, UserBoxSize());
            AppHost.Tap(AppHost.Find("ActionUser"));
            AppHost.Tap(AppHost.Find("Settings"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is SettingsActivity));
            Assert.Equal("大号", Text("ib_font_size/text"));
            AppHost.Tap(AppHost.Find("ib_font_size"));
            AppHost.Tap(AppHost.Find("\"正常\""));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is MainActivity && AppHost.Activities.Count == 1));
            // Normal size is 0.85 of large, compared to 3 decimal places; for example, a large
            // size of 20 gives 17.
            Assert.Equal(large * 0.85f, UserBoxSize(), 3);
        }

        [Fact]
        public void AnUpdateCheckWithANewerVersionOffersTheDownload()
        {
            OpenSettings("13700070202");
            // Version 1 stands for the build installed, so this first check finds nothing newer
            // and only shows the current version.
            TestDevice.Server.SetVersion(1, "1.0", null);   // the installed one
            AppHost.Tap(AppHost.Find("ib_upgrade"));
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentToast == "当前已是最新版本"));
            Assert.Equal("当前版本：1.0", Text("ib_upgrade/text"));

            // The apk is placed in the service's files folder so that the URL given with version 2
            // can be downloaded.
            File.WriteAllText(Path.Combine(TestDevice.Server.DataDir, "files", "helper-1.1.apk"), "package");
            TestDevice.Server.SetVersion(2, "1.1", TestDevice.Server.BaseUrl + "/files/helper-1.1.apk");
            AppHost.Tap(AppHost.Find("ib_upgrade"));
            Assert.True(AppHost.WaitFor(() => AppHost.Find("confirm") != null));
            // The dialog's message, its confirm label and the settings row's label are compared as
            // one tuple.
            Assert.Equal(("有新版本更新：1.1", "立即更新", "有新版本：1.1"), (Text("text"), Text("confirm"), Text("ib_upgrade/text")));
            AppHost.Tap(AppHost.Find("confirm"));
            // The download ends in an external intent with the Android package MIME type, and the
            // saved file holds the bytes the service served.
            Assert.True(AppHost.WaitFor(() => AppHost.ExternalIntents.Any(i => i.Type == "application/vnd.android.package-archive")));
            Assert.Equal("package", File.ReadAllText(Path.Combine(AppContext.AppDownloadDir, "helper-1.1.apk")));
        }

        [Fact]
        public void CrashLogsReachTheServiceAndTheirFilesAreGone()
        {
            // A log from an earlier run is written before the app starts, in the logs folder under
            // the device data folder.
            var logs = Directory.CreateDirectory(Path.Combine(Application.DataDir, "files", "logs")).FullName;
            File.WriteAllText(Path.Combine(logs, "20000101000000.l"), "异常信息：上次运行 13700070203");
            TestDevice.StartApp();
            // An exception thrown on the main looper acts as a crash during this run.
            new Handler(Looper.MainLooper).Post(() => throw new System.InvalidOperationException("界面崩溃 13700070203"));
            // Posted looks for the text in any file of the service's logs folder.
            bool Posted(string text) => Directory.GetFiles(Path.Combine(TestDevice.Server.DataDir, "logs")).Any(f => File.ReadAllText(f).Contains(text));
            Assert.True(AppHost.WaitFor(() => Posted("上次运行 13700070203") && Posted("界面崩溃 13700070203")));
            // Once both logs are posted, the app's logs folder has to end up empty.
            Assert.True(AppHost.WaitFor(() => Directory.GetFiles(logs).Length == 0));
        }

        [Fact]
        public void AboutUsShowsThePageTitleDialsAndGoesBackThroughItsHistory()
        {
            // Title reads the toolbar title of the current activity, which follows the page shown
            // in the web view.
            string Title() => AppHost.Run(() => AppHost.CurrentActivity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolBar).Title);
            OpenSettings("13700070204");
            AppHost.Tap(AppHost.Find("ib_about_us"));
            Assert.True(AppHost.WaitFor(() => (AppHost.Find("wv_web") as WebView)?.Title == "关于我们"));
            // Following the phone link gives an external intent whose data is the tel: URI with
            // the dashes removed.
            AppHost.FollowLink(AppHost.Find("wv_web"), "400-800-1234");
            Assert.True(AppHost.WaitFor(() => AppHost.ExternalIntents.LastOrDefault()?.Data.ToString() == "tel:4008001234"));
            AppHost.FollowLink(AppHost.Find("wv_web"), "用户协议");
            Assert.True(AppHost.WaitFor(() => Title() == "用户协议"));
            // The first Back returns to the previous page in the web view; only the second leaves
            // the screen for settings.
            AppHost.Back();
            Assert.True(AppHost.WaitFor(() => Title() == "关于我们"));
            AppHost.Back();
            Assert.True(AppHost.WaitFor(() => AppHost.CurrentActivity is SettingsActivity));
        }
    }
}
