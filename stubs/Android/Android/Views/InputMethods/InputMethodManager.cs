// Stands in for Android.Views.InputMethods.InputMethodManager (with HideSoftInputFlags and ShowFlags): the soft keyboard, shown
// for a view or hidden; the device shows whether it is up (Android.Host.AppHost.KeyboardShown).
using System;
using Android.Host;
using Android.OS;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags { None }

    [Flags]
    public enum ShowFlags { Forced }

    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        InputMethodManager() { }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (view == null || !view.IsShown) return false;
            AppHost.KeyboardView = view;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || AppHost.KeyboardView == null || AppHost.KeyboardView.WindowToken != windowToken) return false;
            AppHost.KeyboardView = null;
            return true;
        }
    }
}
