/*
 * Lets the user edit their height and save it to the server. The action button stays disabled
 * until the text is non-blank and differs from the token's height. A tap posts the trimmed text;
 * only on success is the token updated and the screen closed.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using Helper.User;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App.User
{
    /// <summary>
    /// 用户身高.
    /// </summary>
    [Activity(Label = "@string/user_height", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.UserHeight)]
    public class UserHeightActivity : ActionButtonActivity
    {
        [View(Resource.Id.ib_user_height)]
        private EditText mEditText;

        /// <summary>
        /// 绑定事件.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Starts disabled because the field is prefilled with the unchanged stored height.
            ActionButtonEnabled = false;
            mEditText.Text = UserToken.CurrentToken.Height;
            // Selects the prefilled value so that typing replaces it.
            mEditText.SelectAll();
            mEditText.TextChanged += (a, b) =>
            {
                // The comparison uses the untrimmed text, so "170 " against a stored "170" enables
                // the button, and the trimmed "170" is what gets posted.
                ActionButtonEnabled = !DataValidator.IsNullOrBlank(mEditText.Text) &&
                    mEditText.Text != UserToken.CurrentToken.Height;
            };
        }

        /// <summary>
        /// 保存.
        /// </summary>
        protected override void OnActionButtonClick()
        {
            var dialog = LoadingDialog.ShowDialog(this, null, false);
            var request = new UserUpdaterRequest(Constants.SERVER_USER_UPDATER)
            {
                ActionType = UserUpdateAction.Height,
                Values = new string[] { mEditText.Text.Trim() }
            };
            request.PostAsync(r =>
                {
                    RunOnUiThread(() =>
                        {
                            // Dismissed before the result check so it closes on both outcomes. On
                            // failure the screen stays open with the text kept for another try.
                            dialog.Dismiss();
                            if (!r.IsSuccess)
                            {
                                AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                                return;
                            }
                            UserToken.CurrentToken.Height = mEditText.Text.Trim();
                            UserToken.CurrentToken.Update();
                            Finish();
                        });
                });
        }
    }
}
