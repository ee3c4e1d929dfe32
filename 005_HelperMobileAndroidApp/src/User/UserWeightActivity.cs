/*
 * Edits the current user's weight as free text. The button is enabled only for non-blank text that
 * differs from the stored value. A successful UserUpdaterRequest writes the trimmed text into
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
	[Activity (Label = "@string/user_weight", LaunchMode = LaunchMode.SingleInstance, ScreenOrientation = ScreenOrientation.Portrait), ContentView (Resource.Layout.UserWeight)]
	public class UserWeightActivity: ActionButtonActivity
	{
		[View (Resource.Id.weight)]
		EditText mEditText;

		protected override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			ActionButtonEnabled = false;

			// The weight is kept as a string on the token, so the field shows it unchanged.
			mEditText.Text = UserToken.CurrentToken.Weight;
			mEditText.SelectAll ();

			// The comparison is on raw text, so "60 " and "60" count as different.
			mEditText.TextChanged += (a, b) => ActionButtonEnabled = !DataValidator.IsNullOrBlank (mEditText.Text) 
				&& mEditText.Text != UserToken.CurrentToken.Weight;
		}

		protected override void OnActionButtonClick ()
		{
			// No format check runs here; whatever the field holds is trimmed and sent.
			var dialog = LoadingDialog.ShowDialog (this);

			new UserUpdaterRequest (Constants.SERVER_USER_UPDATER) {
				ActionType = UserUpdateAction.Weight,
				Values = new string[]{ mEditText.Text.Trim () }
			}.PostAsync (r => RunOnUiThread (() => {
				dialog.Dismiss ();

				if (!r.IsSuccess) {
					AlertDialog.ShowDialog (this, r.ErrorMessage, true);

					return;
				}

				// The token changes only on success, then Update saves it before the screen
				// closes.
				UserToken.CurrentToken.Weight = mEditText.Text.Trim ();
				UserToken.CurrentToken.Update ();

				Finish ();
			}));
		}
	}
}
