// Stands in for the Support library's Android.Support.V7.App.AppCompatActivity (and its ActionBar): an activity whose action bar
// is a toolbar in its layout (SetSupportActionBar); the toolbar then shows the title and the options menu.
using System;
using Android.Runtime;
using Android.Support.V4.App;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : FragmentActivity
    {
        public AppCompatActivity() { }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Widget.Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar);
            if (toolbar != null && toolbar.Title == null) toolbar.Title = Title;
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(Widget.Toolbar toolbar) { Toolbar = toolbar; }

        internal Widget.Toolbar Toolbar { get; }

        public string Title
        {
            get => Toolbar.Title;
            set => Toolbar.Title = value;
        }
    }
}
