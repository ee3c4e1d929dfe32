/*
 * Shows another user's profile, loaded from the server by user id. Start encodes the id, two
 * display flags and an optional task id. OnActivityCreated reads them, sets which parts are
 * visible, binds the click handlers and starts FetchUserDetail. A successful fetch stores
 * mUserDetail and calls BindUserDetail to fill the views. The click handlers read mUserDetail, so
 * they depend on a completed fetch. The assign button asks for confirmation, then posts a
 * TaskAssignRequest and broadcasts the assignment.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Helper;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.Message;
using Helper.Mobile.Tasks;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App.User
{
	[Activity (Label = "TA的资料", ScreenOrientation = ScreenOrientation.Portrait), ContentView (Resource.Layout.UserDetail)]
	public class UserDetailActivity : BaseActivity
	{
		[View (Resource.Id.coverImage)]
		ImageView mCoverImage;

		[View (Resource.Id.image)]
		ImageView mIvImage;

		[View (Resource.Id.nick_name)]
		TextView mTvNickName;

		[View (Resource.Id.age)]
		TextView mTvAge;

		[View (Resource.Id.height)]
		TextView mTvHeight;

		[View (Resource.Id.weight)]
		TextView mTvWeight;

		[View (Resource.Id.sign)]
		TextView mTvSign;

		[View (Resource.Id.item_phone_number)]
		ItemBar mIbPhoneNumber;

		[View (Resource.Id.item_accepted)]
		View mItemAccepted;

		[View (Resource.Id.accepted_num)]
		TextView mTvAcceptedNum;

		[View (Resource.Id.item_task)]
		View mItemTask;

		[View (Resource.Id.task_image)]
		ImageView mIvTaskImage;

		[View (Resource.Id.task_title)]
		TextView mTvTaskTitle;

		[View (Resource.Id.task_content)]
		TextView mTvTaskContent;

		[View (Resource.Id.box_user_task)]
		View mViewUserTaskBox;

		[View (Resource.Id.empty)]
		TextView mEmptyView;

		[View (Resource.Id.item_album)]
		View mItemAlbum;

		[View (Resource.Id.layout_album)]
		LinearLayout mLayoutAlbum;

		[View (Resource.Id.album_empty)]
		TextView mAlbumEmpty;
        
        [View (Resource.Id.loading)]
		View mLoadingView;

		[View (Resource.Id.error_view)]
		ErrorView mErrorView;

		[View (Resource.Id.bottom_box)]
		View mViewBottom;

		[View (Resource.Id.btn_confirm)]
		Button mBtnAssign;
		
		/// <summary>
		/// Both flags default to hidden; taskId is needed for the assign bar to appear.
		/// </summary>
		public static void Start (Context context, Guid userId, bool showPhoneNumber = false, bool showAssignButton = false, Guid? taskId = null)
		{
			var intent = new Intent (context, typeof(UserDetailActivity));
			intent.PutExtra ("extra.id", userId.ToString ());
			intent.PutExtra ("extra.value", showPhoneNumber);
			intent.PutExtra ("extra.value.1", showAssignButton);
			// A missing task id is stored as a null string extra, and the reading side converts it
			// with ToGuid.
			intent.PutExtra ("extra.value.2", taskId.HasValue ? taskId.Value.ToString () : null);

			context.StartActivity (intent);
		}

		private Guid mUserId;

		/// <summary>
		/// Set only by a successful FetchUserDetail; every handler in BindViewEvents reads from it.
		/// </summary>
		private UserDetail mUserDetail;

		/// <summary>
		/// The age label's right padding as laid out, kept so BindUserDetail can put it back after
		/// zeroing it for users without an age.
		/// </summary>
		private int mAgePadding;

		/// <summary>
		/// Created once by CreateAlubmImage and shared by every album thumbnail.
		/// </summary>
		LinearLayout.LayoutParams mAlbumLayoutParams;

		private Guid? mTaskId;

		protected override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);

			mUserId = DataConverter.ToGuid (Intent.GetStringExtra ("extra.id"));
			bool showPhoneNumber = Intent.GetBooleanExtra ("extra.value", false);
			bool showAssingButtion = Intent.GetBooleanExtra ("extra.value.1", false);
			mTaskId = DataConverter.ToGuid (Intent.GetStringExtra ("extra.value.2"));

			// Captured before any binding changes the padding, so it holds the layout's value.
			mAgePadding = mTvAge.PaddingRight;

			mIbPhoneNumber.Visibility = showPhoneNumber ? ViewStates.Visible : ViewStates.Gone;
			// The assign bar needs the flag, a task id and a non-empty Guid; the comparison with
			// Guid.Empty covers an id that converted to empty.
			mViewBottom.Visibility = showAssingButtion && mTaskId != null && mTaskId.Value != Guid.Empty ? ViewStates.Visible : ViewStates.Gone;

			// Handlers are bound before the first fetch, and the error view's retry reuses
			// FetchUserDetail.
			BindViewEvents ();

			FetchUserDetail ();
		}

		private void BindViewEvents ()
		{
			mErrorView.RetryClick += (a, b) => FetchUserDetail ();
			
			mItemAccepted.Click += (a, b) => TAAcceptedTaskActivity.Start (this, mUserDetail.Id, mUserDetail.AcceptedNum, mUserDetail.AcceptedSuccNum);
			
			mItemTask.Click += (a, b) => TATaskActivity.Start (this, mUserDetail.Id);

			mItemAlbum.Click += (a, b) => TAAlbumActivity.Start (this, mUserDetail.Id);

			mIbPhoneNumber.Click += (a, b) => AppUtils.CallPhone (mUserDetail.Phone);

			// The viewer gets the single avatar URL plus the thumbnail size and the avatar view's
			// current on-screen size.
			mIvImage.Click += (a, b) => ImageViewerActivity.Start (
				this,
				new ImageExtraInfo {
					DefaultIndex = 0,
					Images = new string[]{ mUserDetail.ImageUrl },
					SmallHeight = Constants.USER_IMAGE_SIZE,
					SmallWidth = Constants.USER_IMAGE_SIZE,
					SmallViewHeight = mIvImage.Height,
					SmallViewWidth = mIvImage.Width
				});
			
			mBtnAssign.Click += (a, b) => {
				if (!mTaskId.HasValue) {
					return;
				}

				// The request is sent only after the user confirms in the dialog.
				var confirmDialog = ConfirmDialog.ShowDialog (this, "确定要指派订单给TA吗？", true);

				confirmDialog.ConfirmClick += (e, f) => {
					var loadingDialog = LoadingDialog.ShowDialog (this);

					new TaskAssignRequest (Constants.SERVER_TASK_ASSIGN) {
						TaskId = mTaskId.Value,
						AccepterId = mUserDetail.Id
					}.PostAsync (r => RunOnUiThread (() => {
						// The loading dialog is dismissed first, so it closes on both success and
						// failure.
						loadingDialog.Dismiss ();

						if (!r.IsSuccess) {
							AlertDialog.ShowDialog (this, r.ErrorMessage, true);

							return;
						}

						// The notification carries the task id, the accepter's id and nickname,
						// then the screen closes.
						var action = "local.task.assigned";

						var extra = new NotifyExtra ();

						extra.Add ("extra.id", mTaskId.Value);
						extra.Add ("extra.value", mUserDetail.Id);
						extra.Add ("extra.text", mUserDetail.NickName);

						LocalNotification.Send (action, extra);

						Finish ();						
					}));
				};
			};
		}

		private void FetchUserDetail ()
		{
			// Every attempt, including retries, shows loading and hides any earlier error.
			mLoadingView.Visibility = ViewStates.Visible;
			mErrorView.Visibility = ViewStates.Gone;
			new Request<Guid> (Constants.SERVER_USER_DETAIL) { Value = mUserId }.PostAsync (r => RunOnUiThread (() => {

				mLoadingView.Visibility = ViewStates.Gone;

				if (!r.IsSuccess) {
					mErrorView.Visibility = ViewStates.Visible;
					mErrorView.Text = r.ErrorMessage;

					return;
				}

				mUserDetail = r.ToObject<UserDetail> ();

				BindUserDetail ();				
			}));
		}

		private void BindUserDetail ()
		{
			if (DataValidator.IsNullOrBlank (mUserDetail.ImageUrl)) {
				mIvImage.SetImageResource (Resource.Drawable.default_image);
			} else {
				ImageLoader.Remote (mIvImage, mUserDetail.ImageUrl, imageWidth: Constants.USER_IMAGE_SIZE, imageHeight: Constants.USER_IMAGE_SIZE);
			}

			mTvNickName.Text = mUserDetail.NickName;

			mIbPhoneNumber.ItemText = mUserDetail.Phone;
			
			// Stays null for a gender other than male or female, which clears the icon and makes
			// the age background transparent.
			Drawable drawable = null;
			
			switch (mUserDetail.Gender) {
			case Genders.Male:
				drawable = Resources.GetDrawable (Resource.Drawable.icon_male);
				
				mTvAge.SetBackgroundResource (Resource.Drawable.box_male_sign);
				
				break;
			
			case Genders.Female:
				drawable = Resources.GetDrawable (Resource.Drawable.icon_female);
				
				mTvAge.SetBackgroundResource (Resource.Drawable.box_female_sign);
				
				break;
			
			default:
				
				mTvAge.SetBackgroundColor (Color.Transparent);
				
				break;
			}
			
			if (drawable != null) {
				// SetCompoundDrawables draws only drawables that have bounds, so the minimum size
				// is applied first.
				drawable.SetBounds (0, 0, drawable.MinimumWidth, drawable.MinimumHeight);
			}
			
			mTvAge.SetCompoundDrawables (drawable, null, null, null);
			
			// With an age, the text is shown with a gap of ToPixels(4) and the saved right
			// padding. Without one, the text is cleared, the gap is ToPixels(2) and the right
			// padding is zero, so only the icon shows.
			if (mUserDetail.Age > 0) {
				mTvAge.Text = mUserDetail.Age.ToString ();
				
				mTvAge.CompoundDrawablePadding = AppUtils.ToPixels (this, 4);
				
				mTvAge.SetPadding (mTvAge.PaddingLeft, mTvAge.PaddingTop, mAgePadding, mTvAge.PaddingBottom);
			} else {
				mTvAge.Text = null;
				mTvAge.CompoundDrawablePadding = AppUtils.ToPixels (this, 2);
				mTvAge.SetPadding (mTvAge.PaddingLeft, mTvAge.PaddingTop, 0, mTvAge.PaddingBottom);
			}

			// A blank signature falls back to a fixed placeholder text.
			mTvSign.Text = DataValidator.IsNullOrBlank (mUserDetail.Sign) ? "这家伙没有留下签名" : mUserDetail.Sign; 

			if (DataValidator.IsNullOrBlank (mUserDetail.Height)) {
				mTvHeight.Visibility = ViewStates.Gone;
			} else {
				mTvHeight.Visibility = ViewStates.Visible;

				mTvHeight.Text = string.Format ("H {0}", mUserDetail.Height);
			}

			if (DataValidator.IsNullOrBlank (mUserDetail.Weight)) {
				mTvWeight.Visibility = ViewStates.Gone;
			} else {
				mTvWeight.Visibility = ViewStates.Visible;

				mTvWeight.Text = string.Format ("W {0}", mUserDetail.Weight);
			}

			// Shown as successful over total, e.g. 3 of 5 accepted gives "3/5".
			mTvAcceptedNum.Text = string.Format ("{0}/{1}", mUserDetail.AcceptedSuccNum, mUserDetail.AcceptedNum);
			
			// A blank task title stands for no task: the empty label shows and the task box hides.
			if (DataValidator.IsNullOrBlank (mUserDetail.TaskTitle)) {
				mEmptyView.Visibility = ViewStates.Visible;
				mViewUserTaskBox.Visibility = ViewStates.Gone;
			} else {
				mEmptyView.Visibility = ViewStates.Gone;
				mViewUserTaskBox.Visibility = ViewStates.Visible;

				mTvTaskTitle.Text = mUserDetail.TaskTitle;
				mTvTaskContent.Text = mUserDetail.TaskContent;
				
				if (DataValidator.IsNullOrBlank (mUserDetail.TaskImageUrl)) {
					mIvTaskImage.Visibility = ViewStates.Gone;
				} else {
					mIvTaskImage.Visibility = ViewStates.Visible;
					ImageLoader.Remote (mIvTaskImage, mUserDetail.TaskImageUrl, imageWidth: Constants.TASK_IMAGE_SIZE_DEFAULT, imageHeight: Constants.TASK_IMAGE_SIZE_DEFAULT);
				}
			}

			// The cover image loads only when there is at least one album image and a default
			// album URL.
			if (mUserDetail.Albums.Length > 0) {
				mAlbumEmpty.Visibility = ViewStates.Gone;
				mLayoutAlbum.Visibility = ViewStates.Visible;
				
				// Old thumbnails are removed so that binding again, e.g. after a retry, does not
				// add duplicates.
				mLayoutAlbum.RemoveAllViews ();
				
				if (!DataValidator.IsNullOrBlank (mUserDetail.DefaultAlbumUrl)) {
					// The cover is requested at the full-screen width computed from the display
					// density.
					int width = AppUtils.GetFullScreenImageWidth (Resources.DisplayMetrics.Density);

					ImageLoader.Remote (mCoverImage, mUserDetail.DefaultAlbumUrl, imageWidth: width);
				}

				foreach (var imageUrl in mUserDetail.Albums) {
					var iv = CreateAlubmImage ();
					
					mLayoutAlbum.AddView (iv);
					
					ImageLoader.Remote (iv, imageUrl, imageWidth: Constants.ALBUM_IMAGE_SIZE, imageHeight: Constants.ALBUM_IMAGE_SIZE);
				}
			} else {
				mAlbumEmpty.Visibility = ViewStates.Visible;
				mLayoutAlbum.Visibility = ViewStates.Gone;
			}
		}
		
		private ImageView CreateAlubmImage ()
		{
			ImageView iv = new ImageView (this);
			
			// The layout params are built on the first call and reused for every later thumbnail.
			if (mAlbumLayoutParams == null) {
				int size = AppUtils.ToPixels (this, 55.5f);

				mAlbumLayoutParams = new LinearLayout.LayoutParams (size, size);
				
				mAlbumLayoutParams.RightMargin = AppUtils.ToPixels (this, 12);
			}
			
			iv.LayoutParameters = mAlbumLayoutParams;
			
			iv.SetBackgroundResource (Resource.Color.default_image_bg);
			
			iv.SetScaleType (ImageView.ScaleType.CenterCrop);
			
			return iv;
		}

	}
}
