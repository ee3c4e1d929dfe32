/*
 * Shows a one-message dialog with a confirm button. The static ShowDialog creates and shows it,
 * then fills in the message once the views exist. Pressing confirm raises ConfirmClick and then
 * dismisses. ConfirmDialog and PermissionDialog build on this class.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Dialog
{
    /// <summary>
    /// 气泡提醒
    /// </summary>
    [ContentView(Resource.Layout.dialog_alert)]
    public class AlertDialog : BaseDialog
    {
        [View(Resource.Id.text)]
        private TextView mTextView;

        [View(Resource.Id.confirm)]
        private Button mBtnConfirm;

        public static AlertDialog ShowDialog(Context context, string text, bool cancelable = true)
        {
            AlertDialog dialog = new AlertDialog(context);
            // Show must come first. Android runs OnCreate, where the view fields are bound, during
            // the first Show, so setting Text earlier would reach an unbound TextView.
            // SetCancelable is called last so that it overrides the value OnCreate sets.
            dialog.Show();
            dialog.Text = text;
            dialog.SetCancelable(cancelable);
            return dialog;
        }

        public AlertDialog(Context context) : base(context)
        {

        }

        /// <summary>
        /// Calls base first so the views are bound before the click handler is attached. It then
        /// makes the dialog cancelable, undoing BaseDialog's default of false.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetCancelable(true);

            mBtnConfirm.Click += (a, b) =>
            {
                // Handlers run before Dismiss, so they can still read the dialog's views.
                ConfirmClick?.Invoke(this, EventArgs.Empty);
                Dismiss();
            };
        }

        public event EventHandler ConfirmClick;


        /// <summary>
        /// Works only after the dialog has been shown, because mTextView is bound in OnCreate.
        /// </summary>
        public string Text
        {
            get
            {
                return mTextView.Text;
            }
            set
            {
                mTextView.Text = value;
            }
        }

        public string ButtonConfirmText
        {
            get
            {
                return mBtnConfirm.Text;
            }
            set
            {
                mBtnConfirm.Text = value;
            }
        }
    }
}
