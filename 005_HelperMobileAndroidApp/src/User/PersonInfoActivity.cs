/*
 * Shows the signed-in user's profile from UserToken.CurrentToken and routes each item to the
 * screen or dialog that edits it. BindUserDetail fills every item from the token, and
 * BindViewEvents sends taps to OnViewClick, which opens the image viewer, the image picker, editor
 * activities, the birthday dialog or the logout confirmation. Image and city picks come back
 * through OnActivityResult, told apart by the two request codes. A picked image goes on to the
 * crop screen, and a picked city is posted by SetUserCity. The screen opts into user-token change
 * notifications and rebinds every item in OnUserTokenChanged.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.User;
using Helper.Mobile.ViewBind;
using System;
using Helper.Mobile.Android.App.Image;
using Helper.User;
using AlertDialog = Helper.Mobile.Android.App.Dialog.AlertDialog;

namespace Helper.Mobile.Android.App.User
{
    /// <summary>
    /// 用户 -我
    /// </summary>
    [Activity(Label = "我", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.PersonInfo)]
    public class PersonInfoActivity : BaseActivity
    {
        /// <summary>
        /// 请求形象.
        /// </summary>
        private const int __REQUEST_IMAGE = 1;

        /// <summary>
        /// 请求城市.
        /// </summary>
        private const int __REQUEST_CITY = 2;

        #region Views
        /// <summary>
        /// Frame around the avatar. A tap on it opens the local image picker, while a tap on the
        /// avatar image itself, which has its own handler, opens the viewer.
        /// </summary>
        [View(Resource.Id.fl_user_image)]
        private View mUserImage;
        /// <summary>
        /// 用户头像
        /// </summary>
        [View(Resource.Id.iv_user_image)]
        private ImageView mIvImage;
        /// <summary>
        /// 用户昵称.
        /// </summary>
        [View(Resource.Id.ib_user_name)]
        private ItemBar mIbNickName;
        /// <summary>
        /// 用户手机号.
        /// </summary>
        [View(Resource.Id.ib_user_phone)]
        private ItemBar mIbPhone;
        /// <summary>
        /// 用户性别.
        /// </summary>
        [View(Resource.Id.ib_user_sex)]
        private ItemBar mIbGender;
        /// <summary>
        /// 用户城市.
        /// </summary>
        [View(Resource.Id.ib_user_city)]
        private ItemBar mIbCity;
        /// <summary>
        /// 用户生日.
        /// </summary>
        [View(Resource.Id.ib_user_birthday)]
        private ItemBar mIbBirthday;
        /// <summary>
        /// 用户身高.
        /// </summary>
        [View(Resource.Id.ib_user_height)]
        private ItemBar mIbHeight;
        /// <summary>
        /// 用户体重.
        /// </summary>
        [View(Resource.Id.ib_user_weight)]
        private ItemBar mIbWeight;
        /// <summary>
        /// 用户签名.
        /// </summary>
        [View(Resource.Id.ib_user_sign)]
        private ItemBar mIbSign;
        /// <summary>
        /// 退出按钮.
        /// </summary>
        [View(Resource.Id.btn_exit)]
        private Button mBtnExit;
        #endregion

        /// <summary>
        /// Created on the first birthday tap and reused afterwards, so its DateSet handler is
        /// attached only once.
        /// </summary>
        private DateDialog mDialogBirthday;

        /// <summary>
        /// Fills the items from the token first, then attaches the click handlers and starts the
        /// location lookup for the city item.
        /// </summary>
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            BindUserDetail();
            BindViewEvents();
        }

        /// <summary>
        /// Overwrites each item from UserToken.CurrentToken, so calling it again, as
        /// OnUserTokenChanged does, refreshes the whole screen.
        /// </summary>
        private void BindUserDetail()
        {
            var user = UserToken.CurrentToken;
            // With no image URL the bundled default avatar is shown; otherwise the image is
            // fetched remotely at a square of USER_IMAGE_SIZE.
            if (DataValidator.IsNullOrBlank(user.ImageUrl))
            {
                mIvImage.SetImageResource(Resource.Drawable.image_user_default);
            }
            else
            {
                ImageLoader.Remote(mIvImage, user.ImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
            }
            mIbNickName.ItemText = user.NickName;
            mIbPhone.ItemText = user.Phone;
            mIbGender.ItemText = DataConverter.Text(user.Gender);
            mIbSign.ItemText = user.Sign;

            // A null birthday leaves the item with null text; a set one is formatted as
            // yyyy-MM-dd, the same format the birthday dialog posts.
            mIbBirthday.ItemText = user.Birthday != null ? ((DateTime)user.Birthday).ToString("yyyy-MM-dd") : null;
            // The unit suffix is added only when a value is present: a height of "170" shows as
            // 170厘米, and a blank one as an empty string.
            mIbHeight.ItemText = DataValidator.IsNullOrBlank(user.Height) ? string.Empty : string.Format("{0}厘米", user.Height);
            mIbWeight.ItemText = DataValidator.IsNullOrBlank(user.Weight) ? string.Empty : string.Format("{0}公斤", user.Weight);
            mIbCity.ItemText = user.City;
        }

        /// <summary>
        /// mIbCity is not subscribed to OnViewClick; its handler is added only inside the location
        /// callback below.
        /// </summary>
        private void BindViewEvents()
        {
            mUserImage.Click += OnViewClick;
            mIvImage.Click += OnViewClick;
            mIbNickName.Click += OnViewClick;
            mIbBirthday.Click += OnViewClick;
            mIbHeight.Click += OnViewClick;
            mIbWeight.Click += OnViewClick;
            mIbSign.Click += OnViewClick;
            mBtnExit.Click += OnViewClick;

            // The city item becomes tappable only when the location callback runs. The located
            // r.CityCode is handed to CityActivity, whose result returns under __REQUEST_CITY.
            LocationManager.Start(r =>
                {
                    mIbCity.Click += (a, b) =>
                        {
                            CityActivity.Start(this, r.CityCode, __REQUEST_CITY);
                        };
                }, false);
        }

        /// <summary>
        /// Dispatches on the sender's view Id, so each case has to match the Id of a view
        /// subscribed in BindViewEvents.
        /// </summary>
        private void OnViewClick(object sender, System.EventArgs e)
        {
            switch (((View)sender).Id)
            {
                case Resource.Id.iv_user_image:
                    // Without an image URL there is nothing to view, so the tap is ignored.
                    if (DataValidator.IsNullOrBlank(UserToken.CurrentToken.ImageUrl))
                        break;
                    // Passes the requested thumbnail size, the avatar view's current on-screen
                    // size and the single image URL.
                    ImageViewerActivity.Start(this,
                        new ImageExtraInfo
                        {
                            SmallWidth = Constants.USER_IMAGE_SIZE,
                            SmallHeight = Constants.USER_IMAGE_SIZE,
                            SmallViewWidth = mIvImage.Width,
                            SmallViewHeight = mIvImage.Height,
                            Images = new string[] { UserToken.CurrentToken.ImageUrl }
                        });
                    break;
                case Resource.Id.fl_user_image:
                    {
                        // The picked file path comes back in OnActivityResult under
                        // __REQUEST_IMAGE.
                        LocalImageSingleActivity.Start(this, __REQUEST_IMAGE);
                    }
                    break;
                case Resource.Id.ib_user_name:
                    // Nickname, height, weight and sign open their own editors without asking for
                    // a result; their changes reach this screen only through the user token.
                    StartActivity(new Intent(this, typeof(UserNickNameActivity)));
                    break;
                case Resource.Id.ib_user_birthday:
                    SetUserBirthday();
                    break;
                case Resource.Id.ib_user_height:
                    StartActivity(new Intent(this, typeof(UserHeightActivity)));
                    break;
                case Resource.Id.ib_user_weight:
                    StartActivity(new Intent(this, typeof(UserWeightActivity)));
                    break;
                case Resource.Id.ib_user_sign:
                    StartActivity(new Intent(this, typeof(UserSignActivity)));
                    break;
                case Resource.Id.btn_exit:
                    {
                        // Logout starts only after the user confirms, and a loading dialog covers
                        // the wait.
                        var dialog = ConfirmDialog.ShowDialog(this, "确定要退出此账号吗？", true);
                        dialog.ConfirmClick += (a, b) =>
                        {
                            var loadingDialog = LoadingDialog.ShowDialog(this, null, false);
                            UserToken.Logout(() =>
                            {
                                // The logout callback is posted with RunOnUiThread, so the dialog
                                // and navigation steps run on the UI thread.
                                RunOnUiThread(() =>
                                    {
                                        // Any exception from Dismiss is swallowed, so the
                                        // notification, navigation and Finish after it still run.
                                        try { loadingDialog.Dismiss(); }
                                        catch (Exception) { }
                                        // Sends the logout notification locally, then returns to
                                        // MainActivity with the logout action and closes this
                                        // screen.
                                        LocalNotification.Send("local.user.logout", null);
                                        MainActivity.Start(this, "main.action.logout");
                                        Finish();
                                    });
                            });
                        };
                    }
                    break;
                // No work happens here because mIbCity is never subscribed to OnViewClick.
                case Resource.Id.ib_user_city:
                    break;
            }
        }

        /// <summary>
        /// Builds the date dialog once. Each call then shows it preset to the stored birthday, or
        /// to today's date when none is set.
        /// </summary>
        private void SetUserBirthday()
        {
            if (mDialogBirthday == null)
            {
                mDialogBirthday = new DateDialog(this);
                mDialogBirthday.DateSet += (object o, DateDialog.DateSetEventArgs e) =>
                    {
                        var birthday = e.DateValue.ToString("yyyy-MM-dd");
                        // Shows the new date right away, before the server answers; if the request
                        // fails the item goes back to the date the token keeps.
                        mIbBirthday.ItemText = birthday;
                        // Posts only the birthday field, as the same yyyy-MM-dd string.
                        var request = new UserUpdaterRequest(Constants.SERVER_USER_UPDATER)
                        {
                            ActionType = UserUpdateAction.Birthday,
                            Values = new string[] { birthday }
                        };
                        request.PostAsync(r =>
                            {
                                RunOnUiThread(() =>
                                    {
                                        if (!r.IsSuccess)
                                        {
                                            mIbBirthday.ItemText = UserToken.CurrentToken.Birthday?.ToString("yyyy-MM-dd");
                                            AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                                            return;
                                        }
                                        // The token changes only after the server accepts the
                                        // update, and then Update is called.
                                        UserToken.CurrentToken.Birthday = e.DateValue;
                                        UserToken.CurrentToken.Update();
                                    });
                            });
                    };
            }
            mDialogBirthday.Show();
            // DateValue is set on every call after Show, so an earlier pick that was never saved
            // is replaced by the stored value.
            mDialogBirthday.DateValue = UserToken.CurrentToken.Birthday ?? DateTime.Now.Date;
        }

        /// <summary>
        /// The caller has already put the name on the item. On failure only an alert is shown; on
        /// success the token takes the new city.
        /// </summary>
        private void SetUserCity(string city)
        {
            var request = new UserUpdaterRequest(Constants.SERVER_USER_UPDATER)
            {
                ActionType = UserUpdateAction.City,
                Values = new string[] { city }
            };
            request.PostAsync(r =>
                {
                    RunOnUiThread(() =>
                        {
                            if (!r.IsSuccess)
                            {
                                AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                                return;
                            }
                            UserToken.CurrentToken.City = city;
                            UserToken.CurrentToken.Update();
                        });
                });
        }

        protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Any result other than OK is ignored, so a cancelled picker changes nothing; data is
            // read only after this check.
            if (resultCode != global::Android.App.Result.Ok)
                return;
            if (requestCode == __REQUEST_IMAGE)
            {
                // The picker returns a local file path under extra.value. A blank path stops here;
                // otherwise the crop screen opens and takes over saving the avatar.
                var filePath = data.GetStringExtra("extra.value");
                if (DataValidator.IsNullOrBlank(filePath))
                    return;
                UserImageCropActivity.Start(this, filePath);
            }
            else if (requestCode == __REQUEST_CITY)
            {
                // The city comes back as a parcelable City under extra.data. A missing extra, or
                // one of another type, becomes null through the as cast and is ignored.
                var city = data.GetParcelableExtra("extra.data") as Helper.Mobile.Region.City;
                if (city == null) return;
                mIbCity.ItemText = city.Name;
                SetUserCity(city.Name);
            }
        }

        protected override void OnUserTokenChanged()
        {
            base.OnUserTokenChanged();
            // Rebinding is posted to the UI thread because BindUserDetail sets view properties.
            RunOnUiThread(() =>
                    {
                        BindUserDetail();
                    });
        }

        /// <summary>
        /// Returning true opts this screen into user-token change notifications from the base
        /// activity.
        /// </summary>
        protected override bool IsListenUserStateChanged { get { return true; } }
    }
}
