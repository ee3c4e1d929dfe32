/*
 * A waiting dialog with an optional message. It ignores the back key, unless IsFinishOnBackKeyDown
 * is set, in which case back dismisses it and finishes its owner activity. Text passed to the
 * constructor is held until OnCreate, when the TextView exists.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;


namespace Helper.Mobile.Android.App.Dialog
{
    /// <summary>
    /// 等待框
    /// </summary>
    [ContentView(Resource.Layout.dialog_loading)]
    public class LoadingDialog : BaseDialog, IDialogInterfaceOnKeyListener
    {
        [View(Resource.Id.text)]
        private TextView mTextView;
        private string mText;
        public LoadingDialog(Context context, string text = null, bool isFinishOnBackKeyDown = false) : base(context)
        {
            // Stored rather than applied, because mTextView is bound only in OnCreate.
            mText = text;
            IsFinishOnBackKeyDown = isFinishOnBackKeyDown;
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The dialog acts as its own key listener; see OnKey.
            this.SetOnKeyListener(this);

            // Null or blank text leaves the layout's default message in place.
            if (!DataValidator.IsNullOrBlank(mText))
            {
                mTextView.Text = mText;
            }
        }

        public static LoadingDialog ShowDialog(Context context, string text = null, bool isFinishOnBackKeyDown = false)
        {
            LoadingDialog dialog = new LoadingDialog(context, text)
            {
                IsFinishOnBackKeyDown = isFinishOnBackKeyDown
            };
            dialog.Show();
            return dialog;
        }

        bool IDialogInterfaceOnKeyListener.OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
        {
            // Back is consumed by returning true, so it never cancels the dialog through the
            // default path. With IsFinishOnBackKeyDown set, it also closes the dialog and finishes
            // OwnerActivity if one is set. Other keys return false and get normal handling.
            if (e.KeyCode == Keycode.Back)
            {
                if (IsFinishOnBackKeyDown)
                {
                    Dismiss();
                    OwnerActivity?.Finish();
                }
                return true;
            }
            return false;
        }



        public bool IsFinishOnBackKeyDown { get; set; }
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
    }
}
