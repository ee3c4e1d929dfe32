/*
 * Extends the alert dialog with a cancel button on its own layout. Confirm raises ConfirmClick and
 * cancel raises CancelClick, and either one then dismisses.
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
    /// 确认框
    /// </summary>
    [ContentView(Resource.Layout.dialog_confirm)]
    public sealed class ConfirmDialog : AlertDialog
    {
        [View(Resource.Id.cancel)]
        private Button mBtnCancel;

        public ConfirmDialog(Context context) : base(context)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base OnCreate binds the views and wires the confirm button, so only the cancel
            // button is wired here.
            base.OnCreate(savedInstanceState);

            mBtnCancel.Click += (a, b) =>
            {
                CancelClick?.Invoke(this, EventArgs.Empty);
                Dismiss();
            };
        }

        /// <summary>
        /// Hides AlertDialog.ShowDialog so the caller gets a ConfirmDialog. It keeps the same
        /// order: show first, then set the text and cancelability.
        /// </summary>
        public static new ConfirmDialog ShowDialog(Context context, string text, bool cancelable = true)
        {
            ConfirmDialog dialog = new ConfirmDialog(context);
            dialog.Show();
            dialog.Text = text;
            dialog.SetCancelable(cancelable);
            return dialog;
        }

        public event EventHandler CancelClick;

        /// <summary>
        /// Like Text, this works only once the dialog has been shown.
        /// </summary>
        public string ButtonCancelText
        {
            get
            {
                return mBtnCancel.Text;
            }
            set
            {
                mBtnCancel.Text = value;
            }
        }
    }
}
