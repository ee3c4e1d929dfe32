/*
 * Applies the same conventions as BaseDialog to support-library DialogFragments. The layout comes
 * from the subclass's ContentView attribute and is inflated and bound in OnCreateView. The dialog
 * window is sized to 78% of screen width in OnStart, and Show runs the fragment transaction at
 * once instead of leaving it queued.
 */
using System.Reflection;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Dialog
{
    public abstract class BaseDialogFragment : DialogFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The style is set in OnCreate because DialogFragment reads it when it builds the
            // dialog, which happens after OnCreate.
            this.SetStyle(DialogFragment.StyleNormal, Resource.Style.NotTitleBarFullScreenTheme);
            this.Cancelable = false;
        }



        /// <summary>
        /// Sealed so that subclasses can supply their layout only through ContentViewAttribute. A
        /// subclass without that attribute gets a null view and so no content.
        /// </summary>
        public sealed override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ContentViewAttribute contentViewAttr = GetType().GetCustomAttribute<ContentViewAttribute>();
            if (contentViewAttr == null)
                return null;

            // attachToRoot is false because the fragment manager adds the returned view itself.
            var view = inflater.Inflate(contentViewAttr.LayoutId, container, false);
            ViewBinder.Bind(this, view);
            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            var displayMetrics = this.Context.Resources.DisplayMetrics;

            this.Dialog.Window.SetLayout((int)(displayMetrics.WidthPixels * 0.78), this.Dialog.Window.Attributes.Height);
        }

        public override void Dismiss()
        {
            if (this.Activity.CurrentFocus != null)
                AppUtils.HideKeyboard(this.Activity.CurrentFocus);

            base.Dismiss();
        }

        public override void Show(FragmentManager manager, string tag)
        {
            base.Show(manager, tag);
            // Executing pending transactions means the fragment is already added when Show
            // returns, so callers can use it immediately.
            FragmentManager.ExecutePendingTransactions();
        }

        public override int Show(FragmentTransaction transaction, string tag)
        {
            var id = base.Show(transaction, tag);
            FragmentManager.ExecutePendingTransactions();
            return id;
        }
    }
}
