using Android.Content;
using Android.OS;
using Android.Widget;

namespace Helper.Mobile.Android.App
{
    /// <summary>
    /// 提示消息。The device shows the text (its host's toast list); callers on other threads are
    /// marshalled to the UI thread.
    /// </summary>
    public static class Toast
    {
        public static void Show(Context context, string text)
        {
            Show(context, text, ToastLength.Short);
        }

        public static void Show(Context context, string text, ToastLength length)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
                global::Android.Host.AppHost.ShowToast(text);
            else
                new Handler(Looper.MainLooper).Post(() => global::Android.Host.AppHost.ShowToast(text));
        }

        /// <summary>
        /// 取消正在显示的提示
        /// </summary>
        public static void Clear()
        {
            global::Android.Host.AppHost.ClearToast();
        }
    }
}
