/*
 * Shows one task's details and lets the user send an offer to take it. Start passes the task as a
 * parcelable extra; OnActivityCreated reads it, wires the click handlers, binds the detail views
 * and starts a location lookup whose callback rebinds the address line with a distance. Submitting
 * posts the amount and message. On success it adds the returned points to the current user token,
 * broadcasts a local notification, and closes once the confirmation alert is dismissed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Text.Style;
using Android.Text;
using Android.Graphics;
using Helper.Mobile.Android.App.Widget;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Tasks;
using Helper.Mobile.Android.App.Dialog;
using Helper.Mobile.Image;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Android.App.User;
using Helper.Mobile.User;


namespace Helper.Mobile.Android.App.Tasks
{
    /// <summary>
    /// Portrait only; the keyboard starts hidden and the layout resizes when it appears.
    /// </summary>
    [Activity(Label = "接单",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask)]
    [ContentView(Resource.Layout.TaskAccept)]
    public class TaskAcceptActivity : BaseActivity
    {
        [View(Resource.Id.iv_user_image)]
        private ImageView mIvUserImage;
        [View(Resource.Id.tv_user_nick_name)]
        private TextView mTvUserNickName;
        [View(Resource.Id.tv_title)]
        private TextView mTvTitle;
        [View(Resource.Id.tv_content)]
        private TextView mTvContent;
        [View(Resource.Id.image_grid)]
        private ImageGrid mImageGrid;
        [View(Resource.Id.tv_address)]
        private TextView mTvAddress;
        [View(Resource.Id.tv_time)]
        private TextView mTvTime;
        [View(Resource.Id.tv_remain_time)]
        private TextView mTvRemainTime;
        [View(Resource.Id.et_amount)]
        private EditText mEtAmount;
        [View(Resource.Id.et_content)]
        private EditText mEtContent;
        [View(Resource.Id.btn_submit)]
        private Button mBtnSubmit;

        /// <summary>
        /// Read once from the intent; if it is missing, the activity ends before any binding runs.
        /// </summary>
        private Task mTask;

        /// <summary>
        /// Null until the location callback fires, so BindDistance shows only the city until then.
        /// </summary>
        private LocationInfo mLocation;

        public static void Start(Context context, Task task)
        {
            var intent = new Intent(context, typeof(TaskAcceptActivity));
            // This key must match the one read back in OnActivityCreated.
            intent.PutExtra("extra.data", task);
            context.StartActivity(intent);
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            mTask = Intent.GetParcelableExtra("extra.data") as Task;

            // Without this check, every later binding would dereference a null task.
            if (mTask == null)
            {
                Toast.Show(this, "参数错误");
                Finish();
                return;
            }

            // Shrinks only the amount field's hint to font_small, leaving typed text at the
            // field's own size; false means the size is in pixels, and the span covers the whole
            // hint.
            var hint = SpannableString.ValueOf(mEtAmount.Hint);
            hint.SetSpan(new AbsoluteSizeSpan(Resources.GetDimensionPixelSize(Resource.Dimension.font_small), false), 0, hint.Length(), SpanTypes.ExclusiveExclusive);
            mEtAmount.HintFormatted = SpannedString.ValueOf(hint);

            mBtnSubmit.Click += DoAccept;

            mIvUserImage.Click += ShowUserDetail;
            mTvUserNickName.Click += ShowUserDetail;
            mTvAddress.Click += delegate
            {
                MapActivity.Start(this, mTask);
            };

            BindTaskDetail();
            // BindTaskDetail has already shown the city alone; this callback stores the fix and
            // rebinds the address with a distance.
            LocationManager.Start(r =>
            {
                mLocation = r;
                BindDistance();
            }, false);
        }

        private void BindTaskDetail()
        {
            mTvUserNickName.Text = mTask.UserNickName;
            if (DataValidator.IsNullOrBlank(mTask.UserImageUrl))
            {
                mIvUserImage.SetImageResource(Resource.Drawable.no_profile_photo);
            }
            else
            {
                ImageLoader.Remote(mIvUserImage, mTask.UserImageUrl, Constants.USER_IMAGE_SIZE, Constants.USER_IMAGE_SIZE);
            }

            mImageGrid.BindImages(mTask.Images);
            mTvTitle.Text = mTask.Title;
            mTvContent.Text = mTask.Content;
            mTvTime.Text = DataConverter.TextSinceNow(mTask.DateCreated);
            BindDistance();
            // Assigned or expired tasks disable submit and hide the remaining time. A task the
            // user already accepted also disables submit but still shows the remaining time.
            if (mTask.IsAssigned || mTask.IsExpired)
            {
                mBtnSubmit.Enabled = false;
                mBtnSubmit.Text = mTask.IsAssigned ? "已成交，不能再接单了" : "已过期";
                mTvRemainTime.Visibility = ViewStates.Gone;
            }
            else
            {
                if (mTask.IsSelfAccepted)
                {
                    mBtnSubmit.Enabled = false;
                    mBtnSubmit.Text = "您已接单";
                }
                mTvRemainTime.Text = mTask.RemainTimeText;
            }
        }

        private void BindDistance()
        {
            if (mLocation == null)
            {
                mTvAddress.Text = mTask.City;
            }
            else
            {
                double distance = LocationManager.GetDistance(mTask.Latitude, mTask.Longitude, mLocation.Latitude, mLocation.Longitude);
                // Produces the city followed by the formatted distance in parentheses.
                mTvAddress.Text = string.Format("{0}(距您约{1})", mTask.City, AppUtils.FormatDistance(distance));
            }
        }

        private void ShowUserDetail(object sender, EventArgs e)
        {
            UserDetailActivity.Start(this, mTask.UserId, false, false);
        }

        private void DoAccept(object sender, EventArgs e)
        {
            // Text that does not parse yields the fallback -1, and that value is sent as is.
            int amount = DataConverter.ToInt(mEtAmount.Text.Trim(), -1);
            LoadingDialog dialog = LoadingDialog.ShowDialog(this, null, false);
            new TaskAcceptRequest(Constants.SERVER_TASK_ACCEPT)
            {
                TaskId = mTask.Id,
                Amount = amount,
                Content = mEtContent.Text.Trim()
            }.PostAsync(r =>
            {
                // The response callback may not run on the UI thread, so the dialog and views are
                // only touched after switching to it.
                RunOnUiThread(() =>
                {
                    dialog.Dismiss();

                    // On failure only the error is shown; the activity stays open so the user can
                    // submit again.
                    if (!r.IsSuccess)
                    {
                        Toast.Show(this, r.ErrorMessage);
                        return;
                    }

                    var result = r.ToObject<TaskAcceptRequest.Result>();
                    // Adds the awarded points to the cached token, then persists it with Update.
                    UserToken.CurrentToken.TotalPoints += result.Points;
                    UserToken.CurrentToken.Update();

                    // Broadcasts the same trimmed text and amount that were posted, plus the
                    // creation time returned by the server.
                    var action = "local.task.accepted";
                    var data = new NotifyExtra();
                    data.Add("extra.id", mTask.Id);
                    data.Add("extra.text", mEtContent.Text.Trim());
                    data.Add("extra.value", amount);
                    data.Add("extra.time", result.DateCreated);
                    LocalNotification.Send(action, data);

                    // The activity closes only after the user confirms the alert.
                    Dialog.AlertDialog.ShowDialog(this, "接单信息已成功发送，等待对方回应", false).ConfirmClick += delegate
                    {
                        Finish();
                    };
                });
            });
        }
    }
}
