/*
 * Base for the app's dialogs. It applies a title-less full-screen theme, binds views in OnCreate
 * and starts each dialog as non-cancelable. It also hides the soft keyboard on dismiss and sizes
 * the window on start.
 */
using Android.Content;
using Android.OS;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Dialog
{
    public abstract class BaseDialog : global::Android.App.Dialog
    {
        protected BaseDialog(Context context) : this(context, Resource.Style.NotTitleBarFullScreenTheme) { }

        protected BaseDialog(Context context, int themeResId) : base(context, themeResId) { }

        protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewBinder.Bind(this);

            // The default is non-cancelable. Subclasses that call base.OnCreate first can switch
            // it back on afterwards.
            this.SetCancelable(false);
        }



        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
        }


        public override void Dismiss()
        {
            // The keyboard is hidden before base.Dismiss, while the focused view is still
            // attached.
            if (this.CurrentFocus != null)
                AppUtils.HideKeyboard(this.CurrentFocus);

            base.Dismiss();
        }




        protected override void OnStart()
        {
            base.OnStart();

            var displayMetrics = base.Context.Resources.DisplayMetrics;


            // The width is 78% of the screen, truncated: a 1080-pixel-wide screen gives 842. The
            // height keeps the window's current value.
            Window.SetLayout((int)(displayMetrics.WidthPixels * 0.78), Window.Attributes.Height);

        }
    }
}
