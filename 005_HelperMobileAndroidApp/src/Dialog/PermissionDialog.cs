/*
 * An alert dialog that explains a permission request, with the main message plus a second tips
 * line. It cannot be cancelled with back or an outside touch.
 */
using Helper.Mobile.ViewBind;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace Helper.Mobile.Android.App.Dialog
{
    /// <summary>
    /// 申请权限提示框
    /// </summary>
    [ContentView(Resource.Layout.dialog_permission)]
    public class PermissionDialog : AlertDialog
    {
        [View(Resource.Id.tips)]
        private TextView mTvTips;
        public PermissionDialog(Context context) : base(context)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs after AlertDialog's SetCancelable(true) and turns it back off. ShowDialog does
            // not change it afterwards.
            SetCancelable(false);
        }

        /// <summary>
        /// Sets both texts after Show, once the views are bound. When no tips argument is given, a
        /// default warning text is used.
        /// </summary>
        public static PermissionDialog ShowDialog(Context context, string text, string tips = "拒绝或禁止授权后将无法正常运行。")
        {
            PermissionDialog dialog = new PermissionDialog(context);
            dialog.Show();
            dialog.Text = text;
            dialog.Tips = tips;
            return dialog;
        }

        public string Tips
        {
            get
            {
                return mTvTips.Text;
            }
            set
            {
                mTvTips.Text = value;
            }
        }
    }
}
