/*
 * Edits the current user's nickname. The action button starts disabled and turns on only when the
 * text is not blank and differs from the stored nickname. On click, the name is trimmed and
 * validated, then posted as a UserUpdaterRequest. On success the trimmed text is written to
 * UserToken.CurrentToken, saved with Update, and the screen finishes.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Helper;
using Helper.User;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Android.App.Dialog;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App.User
{
	[Activity (Label = "@string/nickname", LaunchMode = LaunchMode.SingleInstance, ScreenOrientation = ScreenOrientation.Portrait), ContentView (Resource.Layout.UserNickname)]
	public class UserNickNameActivity: ActionButtonActivity
	{
		[View (Resource.Id.nick_name)]
		EditText mEditText;

		protected override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			ActionButtonEnabled = false;

			mEditText.Text = UserToken.CurrentToken.NickName;
			mEditText.SelectAll ();

			// The comparison uses the untrimmed text, so a trailing space alone is enough to
			// enable the button.
			mEditText.TextChanged += (a, b) => ActionButtonEnabled = !DataValidator.IsNullOrBlank (mEditText.Text) 
				&& mEditText.Text != UserToken.CurrentToken.NickName;
		}

		protected override void OnActionButtonClick ()
		{
			// Trimmed before the checks, so a name of only spaces fails the blank check.
			var name = mEditText.Text.Trim ();

			if (DataValidator.IsNullOrBlank (name)) {
				Toast.Show (this, "请输入昵称");
				return;
			}

			if (!DataValidator.IsValidUserName (name)) {
				Toast.Show (this, "昵称格式不正确");
				return;
			}

			var dialog = LoadingDialog.ShowDialog (this);

			new UserUpdaterRequest (Constants.SERVER_USER_UPDATER) {
				ActionType = UserUpdateAction.NickName,
				Values = new string[]{ name }
			}.PostAsync (r => RunOnUiThread (() => {
				dialog.Dismiss ();

				if (!r.IsSuccess) {
					AlertDialog.ShowDialog (this, r.ErrorMessage, true);
					
					return;
				}

				// The field is read and trimmed again here instead of reusing name.
				UserToken.CurrentToken.NickName = mEditText.Text.Trim ();
				UserToken.CurrentToken.Update ();

				Finish ();
			}));
		}
	}
}
