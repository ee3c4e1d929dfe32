/*
 * Logs a user in with a phone number and a check code sent to that phone. The send-code button
 * checks the number, disables itself and requests a code. On success it stores the returned code
 * id and starts a 60-second countdown that re-enables the button. The login button checks both
 * fields, shows a loading dialog and sends the phone, code and code id. On success it posts a
 * local login notification, then opens the new-user screen or the intent saved from the caller,
 * and finishes; OnDestroy releases the timer and dialog.
 */
using System;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "登陆", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize, LaunchMode = LaunchMode.SingleTask)]
    [ContentView(Resource.Layout.activity_login)]
    public class LoginActivity : BaseActivity
    {

        /// <summary>
        /// Sets the countdown length in timer ticks; each tick is one second, as set in StartTimer.
        /// </summary>
        private const int __CHECK_CODE_WAIT_TIME = 60;

        [View(Resource.Id.mEtPhone)]
        private EditText mEtPhone;

        [View(Resource.Id.mEtCheckCode)]
        private EditText mEtCheckCode;

        [View(Resource.Id.mBtnLogin)]
        private Button mBtnLogin;

        [View(Resource.Id.mBtnCheckCode)]
        private Button mBtnCheckCode;

        /// <summary>
        /// Holds the id returned with a code request, which is sent along with the login. It is
        /// reset to Guid.Empty when the request fails.
        /// </summary>
        private Guid mCodeId;

        /// <summary>
        /// Raises Elapsed on a thread-pool thread, so every button update is posted through
        /// RunOnUiThread.
        /// </summary>
        private System.Timers.Timer mTimer;

        private int mTimeCounter;

        private LoadingDialog mLoadingDialog;

        /// <summary>
        /// Holds the intent to open after a successful login for an existing user. It is null when
        /// the activity was started without one.
        /// </summary>
        private Intent mOrgIntent;



        public static void Start(Activity activity)
        {
            Start(activity, null);
        }

        public static void Start(Activity activity, Intent orgIntent)
        {
            var intent = new Intent(activity, typeof(LoginActivity));
            // The caller's intent travels as a parcelable extra and is read back in
            // OnActivityCreated.
            intent.PutExtra("extra.value", orgIntent);
            activity.StartActivity(intent);
        }



        /// <summary>
        /// 在Activity创建后被调用
        /// </summary>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mOrgIntent = Intent.GetParcelableExtra("extra.value") as Intent;

            mBtnCheckCode.Text = "发送验证码";

            mBtnCheckCode.Click += (a, b) =>
            {
                if (DataValidator.IsNullOrBlank(mEtPhone.Text) || !DataValidator.IsPhoneNumber(mEtPhone.Text))
                {
                    Toast.Show(this, "手机号格式不正确");
                    mEtPhone.RequestFocus();
                    return;
                }

                // 禁止按钮，等待倒数结束
                mBtnCheckCode.Enabled = false;

                // The button stays disabled while the request runs, so repeated taps cannot send a
                // second request.
                UserToken.GetLoginCheckCode(mEtPhone.Text.Trim(), r =>
                {
                    RunOnUiThread(() =>
                    {
                        if (!r.IsSuccess)
                        {
                            mBtnCheckCode.Enabled = true;
                            mCodeId = Guid.Empty; // 将codeId 置为空 
                            AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                        }
                        else
                        {
                            // The countdown starts before the code id is stored, and both run on
                            // the UI thread.
                            StartTimer();
                            mCodeId = r.ResponseText.ToGuid();
                            Toast.Show(this, "验证码已发送到您的手机");
                        }
                    });
                });
            };



            mBtnLogin.Click += (a, b) =>
            {
                if (DataValidator.IsNullOrBlank(mEtPhone.Text) || !DataValidator.IsPhoneNumber(mEtPhone.Text))
                {
                    Toast.Show(this, "手机号格式不正确");
                    mEtPhone.RequestFocus();
                    return;
                }

                if (DataValidator.IsNullOrBlank(mEtCheckCode.Text))
                {
                    Toast.Show(this, "请输入验证码");
                    mEtCheckCode.RequestFocus();
                    return;
                }

                // 正在登陆
                if (mLoadingDialog == null)
                    mLoadingDialog = new LoadingDialog(this) { IsFinishOnBackKeyDown = true };
                mLoadingDialog.Show();

                // mCodeId is still Guid.Empty if no code request has succeeded, and it is sent as
                // it is.
                UserToken.Login(mEtPhone.Text.Trim(), mEtCheckCode.Text.Trim(), mCodeId, r =>
                {
                    RunOnUiThread(() =>
                    {
                        if (!r.IsSuccess)
                        {
                            mLoadingDialog.Dismiss();
                            AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                        }
                        else
                        {
                            var result = r.ToObject<LoginRequest.Result>();
                            // Other parts of the app are notified of the login before this screen
                            // closes.
                            LocalNotification.Send("local.user.login", null);
                            mLoadingDialog.Dismiss();

                            // A new user goes to NewUserActivity even when an original intent was
                            // saved. The activity finishes on every successful login.
                            if (result.IsNewUser)
                                StartActivity(new Intent(this, typeof(User.NewUserActivity)));
                            else if (mOrgIntent != null)
                                StartActivity(mOrgIntent);

                            Finish();
                        }
                    });
                });
            };
        }



        /// <summary>
        /// 启动倒数
        /// </summary>
        private void StartTimer()
        {
            // The counter resets on every start. After 59 ticks the button has shown 59 down to 1,
            // and the 60th tick brings it to 0, restores the text and stops.
            mTimeCounter = __CHECK_CODE_WAIT_TIME;

            if (mTimer == null)
            {
                // The timer is built once and its handler attached only once, so a restart does
                // not add a second handler.
                mTimer = new System.Timers.Timer(1000);
                mTimer.Elapsed += (a, b) =>
                {
                    mTimeCounter -= 1;

                    // 倒数结束
                    if (mTimeCounter == 0)
                    {
                        RunOnUiThread(() =>
                        {
                            mBtnCheckCode.Text = "发送验证码";
                            mBtnCheckCode.Enabled = true;
                        });
                        // The timer is stopped, not disposed, so the next StartTimer can start it
                        // again.
                        mTimer.Stop();
                        return;
                    }

                    RunOnUiThread(() => { mBtnCheckCode.Text = $"发送验证码({mTimeCounter})"; });
                };
            }
            mTimer.Start();
        }



        /// <summary>
        /// 停止倒数
        /// </summary>
        private void StopTimer()
        {
            // The timer is disposed and cleared here, so a later StartTimer would build a new one.
            if (mTimer == null) return;
            mTimer.Stop();
            mTimer.Dispose();
            mTimer = null;
        }



        /// <summary>
        /// Activity销毁前被调用
        /// </summary>
        protected override void OnDestroy()
        {
            // The countdown is stopped before the base teardown, so no more ticks post text
            // updates to this activity.
            StopTimer();
            mLoadingDialog?.Dismiss();
            base.OnDestroy();
        }



        /// <summary>
        /// 获取一个值，通过该值告知自动登录拦截器当前Activity是否需要登录后才能打开
        /// </summary>
        protected override bool IsLoginRequired => false;



        /// <summary>
        /// 返回一个值，通过该值告知用户身份校验拦截器当前Activity是否需要监听用户状态改变
        /// </summary>
        protected override bool IsListenUserStateChanged => false;
    }
}
