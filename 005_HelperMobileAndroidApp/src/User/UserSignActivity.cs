/*
 * Edits the current user's signature. The button is enabled only for non-blank text that differs
 * from the stored value. A successful UserUpdaterRequest writes the trimmed text into
 * UserToken.CurrentToken and saves it.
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
	[Activity (Label = "@string/sign", LaunchMode = LaunchMode.SingleInstance, ScreenOrientation = ScreenOrientation.Portrait), ContentView (Resource.Layout.UserSign)]
	public class UserSignActivity: ActionButtonActivity
	{
		[View (Resource.Id.sign)]
		EditText mEditText;

		protected override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			ActionButtonEnabled = false;

			mEditText.Text = UserToken.CurrentToken.Sign;
			mEditText.SelectAll ();

			// This enabling rule is the only check on the input; the click handler itself does not
			// check the text.
			mEditText.TextChanged += (a, b) => ActionButtonEnabled = !DataValidator.IsNullOrBlank (mEditText.Text) 
				&& mEditText.Text != UserToken.CurrentToken.Sign;
		}

		protected override void OnActionButtonClick ()
		{
			// The text is trimmed but not validated before it is sent.
			var dialog = LoadingDialog.ShowDialog (this);

			new UserUpdaterRequest (Constants.SERVER_USER_UPDATER) {
				ActionType = UserUpdateAction.Sign,
				Values = new string[]{ mEditText.Text.Trim () }
			}.PostAsync (r => RunOnUiThread (() => {
				dialog.Dismiss ();

				if (!r.IsSuccess) {
					AlertDialog.ShowDialog (this, r.ErrorMessage, true);

					return;
				}

				// The token is updated only after the server accepts the change, then saved with
				// Update.
				UserToken.CurrentToken.Sign = mEditText.Text.Trim ();
				UserToken.CurrentToken.Update ();

				Finish ();
			}));
		}
	}
}
