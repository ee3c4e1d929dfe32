/*
 * Runs the app's entry screen. It first makes sure the storage and location permissions are
 * granted, asking again through a dialog if needed. Then it starts the location service, checks
 * the database and then the user token, in that order. Each step can stop startup with a dialog
 * whose confirm closes the activity. A shared stopwatch keeps the screen up for at least
 * __MAX_WAIT_TIME before the next activity opens. A double back press sets mIsRunnable, which
 * stops that hand-off.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.Data;
using Helper.Mobile.Location;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "@string/app_name", Theme = "@style/StartupTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { "android.intent.action.MAIN" }, Categories = new[] { "android.intent.category.LAUNCHER" })]
    [ContentView(Resource.Layout.activity_startup)]
    public class StartupActivity : BaseActivity
    {
        // The same array goes to every check and request, so these two permissions are always
        // handled as one group.
        private static string[] __CHECK_PERMISSIONS =
        {
            global::Android.Manifest.Permission.WriteExternalStorage,
            global::Android.Manifest.Permission.AccessCoarseLocation
        };

        // Request code that OnRequestPermissionsResult matches; results with any other code are
        // ignored.
        private const int __REQUEST_PERMISSION = 255;
        // Minimum time in milliseconds the screen stays up; CheckUserToken sleeps off whatever the
        // database and token checks did not use.
        private const int __MAX_WAIT_TIME = 2000;

        // Cleared by a double back press so that a token check finishing later does not open the
        // next screen.
        private bool mIsRunnable = true;
        private DateTime mExitTime;

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Seeded far in the past so the first back press is always more than 2000 ms after it
            // and only shows the prompt.
            mExitTime = new DateTime(2000, 1, 1);
            AppUtils.HasPermissions(this, __CHECK_PERMISSIONS, result =>
            {
                if (!result)
                {
                    // When a rationale is due, the dialog explains first and requests on confirm;
                    // otherwise the system request goes out directly.
                    AppUtils.ShouldShowRequestPermissionRationale(this, __CHECK_PERMISSIONS, x =>
                    {
                        if (x)
                        {
                            ShowPermissionDialog();
                        }
                        else
                        {
                            ActivityCompat.RequestPermissions(this, __CHECK_PERMISSIONS, __REQUEST_PERMISSION);
                        }
                    });
                    return;
                }
                Startup();
            });
        }

        private void Startup()
        {
            Location.LocationService.StartService(ApplicationContext);

            Stopwatch watch = Stopwatch.StartNew();

            Database.CheckAndInitialize(result =>
            {
                RunOnUiThread(() =>
                {
                    // A non-blank result is an error message, and confirming it closes the
                    // activity instead of continuing.
                    if (!DataValidator.IsNullOrBlank(result))
                    {
                        Dialog.AlertDialog.ShowDialog(this, result, true).ConfirmClick += (a, b) => { Finish(); };
                        return;
                    }
                    CheckUserToken(watch);
                });
            });
        }

        private void CheckUserToken(Stopwatch watch)
        {
            UserToken.CheckToken(r =>
            {
                Intent intent;
                if (!r.IsSuccess)
                {
                    RunOnUiThread(() => { Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage, true).ConfirmClick += (a, b) => { Finish(); }; });
                    return;
                }

                // A valid token with Unknown gender leads to NewUserActivity and any other valid
                // token to MainActivity; an invalid token clears user data and also leads to
                // MainActivity.
                if (UserToken.CurrentToken.IsValid)
                {
                    intent = new Intent(this, UserToken.CurrentToken.Gender == Genders.Unknown ? typeof(NewUserActivity) : typeof(MainActivity));
                }
                else
                {
                    UserToken.ClearUserData();

                    intent = new Intent(this, typeof(MainActivity));
                }

                watch.Stop();

                // Pads the wait up to __MAX_WAIT_TIME: 600 ms elapsed gives a 1400 ms sleep, while
                // 2500 ms elapsed gives none.
                int elapsedMilliseconds = (int)watch.Elapsed.TotalMilliseconds;
                if (elapsedMilliseconds < __MAX_WAIT_TIME)
                {
                    Thread.Sleep(__MAX_WAIT_TIME - elapsedMilliseconds);
                }

                RunOnUiThread(() =>
                {
                    if (!mIsRunnable)
                    {
                        return;
                    }

                    if (!r.IsSuccess)
                    {
                        Toast.Show(this, r.ErrorMessage, global::Android.Widget.ToastLength.Long);
                    }

                    StartActivity(intent);
                    Finish();
                });
            });
        }

        private void ShowPermissionDialog()
        {
            PermissionDialog.ShowDialog(this, "为了保证APP能够正常运行，需要获取您扩展存储卡的读写和定位权限。", "拒绝或禁止授权后将无法正常运行。")
                .ConfirmClick += (a, b) => ActivityCompat.RequestPermissions(this, __CHECK_PERMISSIONS, __REQUEST_PERMISSION);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (__REQUEST_PERMISSION == requestCode)
            {
                // A denial shows the explanation dialog again, and its confirm repeats the
                // request, so startup continues only after a grant.
                AppUtils.OnRequestPermissionResults(grantResults, result =>
                {
                    if (!result)
                    {
                        ShowPermissionDialog();
                        return;
                    }
                    Startup();
                });
            }
        }

        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            // Exiting needs two presses within 2000 ms. A press at 0 ms shows the prompt, one at
            // 1500 ms exits, and one at 2500 ms would only show the prompt again.
            if (e.KeyCode == Keycode.Back)
            {
                TimeSpan elapsedSpan = (DateTime.Now - mExitTime);
                if (elapsedSpan.TotalMilliseconds > 2000.0)
                {
                    Toast.Show(this, "再按一次退出");
                    mExitTime = DateTime.Now;
                }
                else
                {
                    mIsRunnable = false;
                    Toast.Clear();
                    Finish();
                }
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        // Reports to BaseActivity that this screen needs no login and does not listen for user
        // state changes.
        protected override bool IsLoginRequired { get { return false; } }

        protected override bool IsListenUserStateChanged { get { return false; } }
    }
}
