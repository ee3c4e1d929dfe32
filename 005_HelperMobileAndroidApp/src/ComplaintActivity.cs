/*
 * Complaint form about one target. Start packs the id as a string and the type as an int.
 * OnActivityCreated closes the screen when the id is empty; otherwise the radio group either picks
 * a preset reason or shows a text box for the custom option. Submitting takes the checked button's
 * label or the typed text and posts a ComplaintRequest behind a loading dialog. A success
 * confirmation finishes the screen when confirmed; an error leaves the form open.
 */
using Android.App;
using Android.Widget;
using Android.Views;
using System;
using Helper.Mobile.Android.App.Dialog;
using Android.Text;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "举报", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    [ContentView(Resource.Layout.bbs_complaint)]
    public class ComplaintActivity : BaseActivity
    {
        [ViewAttribute(Resource.Id.rgComplaintGroup)]
        private  RadioGroup mRadioGroup;
        [ViewAttribute(Resource.Id.rbCustom)]
        private  RadioButton mRbCustom;
        [ViewAttribute(Resource.Id.etCustomText)]
        private  EditText mEtContent;
        [ViewAttribute(Resource.Id.btn_submit)]
        private  Button mBtnSubmit;

        private ComplaintType mType;
        private Guid mTargetId;


        public static void Start(global::Android.Content.Context context, Guid targetId, ComplaintType type)
        {
            global::Android.Content.Intent intent = new global::Android.Content.Intent(context, typeof(ComplaintActivity));
            intent.PutExtra("extra.id", targetId.ToString());
            intent.PutExtra("extra.value", (int)type);
            context.StartActivity(intent);
        }

        protected override void OnActivityCreated(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // An id that converts to Guid.Empty ends the screen before any listener is attached; a
            // missing type extra defaults to 0.
            this.mTargetId = DataConverter.ToGuid(this.Intent.GetStringExtra("extra.id"));
            this.mType = (ComplaintType)this.Intent.GetIntExtra("extra.value", 0);
            if (mTargetId == Guid.Empty)
            {
                Toast.Show(this, "参数错误");
                this.Finish();
                return;
            }
            this.mEtContent.Visibility = ViewStates.Gone;
            // rbIllegal is checked before the listener is attached, so the handler doesn't run for
            // it; the text box is already hidden to match.
            this.mRadioGroup.Check(Resource.Id.rbIllegal);
            this.mRadioGroup.CheckedChange += (o, e) =>
            {
                Toast.Clear();
                this.mEtContent.Visibility = e.CheckedId == Resource.Id.rbCustom ? ViewStates.Visible : ViewStates.Gone;
            };
            this.mBtnSubmit.Click += (a, b) =>
            {
                this.SubmitComplaint();
            };
        }

        private void SubmitComplaint()
        {
            string content = string.Empty;
            if (this.mRadioGroup.CheckedRadioButtonId == Resource.Id.rbCustom)
            {
                content = this.mEtContent.Text.Trim();
            }
            else
            {
                // Preset reasons send the checked radio button's own label as the content.
                content = this.FindViewById<RadioButton>(this.mRadioGroup.CheckedRadioButtonId).Text.Trim();
            }
            // Blank content, such as a custom text of only spaces, stops here without sending a
            // request.
            if (DataValidator.IsNullOrBlank(content))
            {
                Toast.Show(this, "请输入举报描述");
                return;
            }
            var dialog = LoadingDialog.ShowDialog(this, null, false);
            var request = new ComplaintRequest(Constants.SERVER_BASIC_COMPLAINT) { TargetId = this.mTargetId, Type = this.mType, Content = content };
            request.PostAsync((Response r) =>
            {
                // The response is marshalled to the UI thread before the dialogs are touched.
                this.RunOnUiThread(() =>
                {
                    dialog.Dismiss();
                    if (!r.IsSuccess)
                    {
                        // On failure the form stays open so the user can resubmit.
                        Dialog.AlertDialog.ShowDialog(this, r.ErrorMessage, true);
                        return;
                    }
                    Dialog.AlertDialog.ShowDialog(this, "举报信息已提交！感谢您对我们工作的支持！", false)
                    .ConfirmClick += (a, b) => { this.Finish(); };
                });
            });
        }
    }
}
