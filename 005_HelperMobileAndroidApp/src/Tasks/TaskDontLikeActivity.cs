/*
 * Lets the user stop seeing content by a tag, by the user who published it, or both. Start packs
 * the tag, user id and user name into intent extras, and OnActivityCreated reads them back under
 * the same keys. If the parameters are bad, the activity closes before any view is set up. Submit
 * posts a DontLikeRequest with only the checked choices. On success it records them locally, sends
 * a local notification and finishes.
 */
using System;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App.Tasks
{
	[Activity (Label = "不感兴趣", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance), ContentView (Resource.Layout.TaskDontLike)]
	public class TaskDontLikeActivity : BaseActivity
	{
		/// <summary>
		/// Opens the screen; the extra keys here must match the ones read in OnActivityCreated.
		/// </summary>
		public static void Start (Context context, string tag, Guid userId, string userName)
		{
			var intent = new Intent (context, typeof(TaskDontLikeActivity));

			intent.PutExtra ("extra.text", tag);
			// The Guid travels as a string and is turned back into a Guid with
			// DataConverter.ToGuid.
			intent.PutExtra ("extra.id", userId.ToString ());
			intent.PutExtra ("extra.value", userName);

			context.StartActivity (intent);
		}

		[View (Resource.Id.item_tag)]
		View mItemTag;

		[View (Resource.Id.ck_tag)]
		CheckedTextView mCkTag;

		[View (Resource.Id.item_user)]
		View mItemUser;

		[View (Resource.Id.ck_user)]
		CheckedTextView mCkUser;

		[View (Resource.Id.btn_confirm)]
		Button mBtnSubmit;

		/// <summary>
		/// Tag from the extras; it is sent to the server only when the tag option is checked.
		/// </summary>
		string mTag;

		Guid mUserId;

		protected override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			mTag = Intent.GetStringExtra ("extra.text");
			mUserId = DataConverter.ToGuid (Intent.GetStringExtra ("extra.id"));
			var userName = Intent.GetStringExtra ("extra.value");

			// A blank tag or an empty user id shows a toast and finishes; the return stops any
			// handlers from being bound on a closing activity.
			if (DataValidator.IsNullOrBlank (mTag)
			    || mUserId == Guid.Empty) {
				Toast.Show (this, "参数错误");
				Finish ();
				return;
			}

			// HtmlEncode runs before Html.FromHtml so that markup characters in the tag are shown
			// as text instead of parsed; a tag like "a<b" appears literally.
			mCkTag.TextFormatted = Html.FromHtml (string.Format ("不关注关于“<font color='#da251c'>{0}</font>”的信息", WebUtility.HtmlEncode (mTag)));

			// Without a user name the option falls back to a plain generic label.
			if (DataValidator.IsNullOrBlank (userName)) {
				mCkUser.Text = "不看TA发布的信息";
			} else {
				mCkUser.TextFormatted = Html.FromHtml (string.Format ("不关注“<font color='#da251c'>{0}</font>”发布的信息", WebUtility.HtmlEncode (userName)));
			}

			// Tapping anywhere on the row toggles the check, not only the box itself.
			mItemTag.Click += (a, b) => mCkTag.Checked = !mCkTag.Checked;

			mItemUser.Click += (a, b) => mCkUser.Checked = !mCkUser.Checked;

			mBtnSubmit.Click += (a, b) => Submit ();
		}

		private void Submit ()
		{
			// At least one option is required; with neither checked nothing is sent.
			if (!mCkTag.Checked && !mCkUser.Checked) {
				Toast.Show (this, "请至少选择一项");
				return;
			}

			// Unchecked options become null, so the request carries only what was chosen; with
			// only the user option checked, Tag is null and BlackUserId is mUserId.
			var tag = mCkTag.Checked ? mTag : null;
			Guid? blackId = null;

			if (mCkUser.Checked) {
				blackId = mUserId;
			}

			var dialog = LoadingDialog.ShowDialog (this);

			new DontLikeRequest (Constants.SERVER_USER_DONT_LIKE) {
				Tag = tag,
				BlackUserId = blackId
			}.PostAsync (r => RunOnUiThread (() => {
				if (!r.IsSuccess) {
					dialog.Dismiss ();
					AlertDialog.ShowDialog (this, r.ErrorMessage, true);

					return;
				}

				var result = r.ToObject<DontLikeRequest.Result> ();
				
				// The tag is stored locally only when the server returns an id for it, together
				// with the server's creation date.
				if (result.BadTagId != null) {
					UserBadTag.Insert (result.BadTagId.Value, tag, result.DateCreated);
				}

				if (blackId != null) {
					UserBlack.Insert (blackId.Value);
				}

				// The id and the tag are both added even when one is null, so listeners can tell
				// which choice was made.
				var action = "local.user.dont.like.add";

				var extra = new NotifyExtra ();

				extra.Add ("extra.id", blackId);
				extra.Add ("extra.text", tag);
				
				LocalNotification.Send (action, extra);
				
				dialog.Dismiss ();
				Finish ();
			}));
		}
	}
}
