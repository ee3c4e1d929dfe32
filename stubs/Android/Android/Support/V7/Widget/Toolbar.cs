// Stands in for the Support library's Android.Support.V7.Widget.Toolbar: a bar with a title and, once it has a navigation icon,
// an up button (id android.R.id.home, "home" on the device) that raises NavigationClick; as an activity's action bar it holds
// the action views of the options menu's items.
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        ImageButton navigation;

        public Toolbar(Context context) : this(context, null) { }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!(attrs is AttributeSet a)) return;
            if (a.App("title") is string t) Title = ResourceTable.Resolve(t);
            if (a.App("navigationIcon") != null) ShowNavigation(true);
        }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Title { get; set; }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public void SetNavigationIcon(int resId) => ShowNavigation(resId != 0);

        internal void ShowNavigation(bool show)
        {
            if (show && navigation == null)
            {
                navigation = new ImageButton(Context) { Id = Android.Resource.Id.Home };
                navigation.Click += (s, e) => NavigationClick?.Invoke(this, new NavigationClickEventArgs(navigation));
                AddView(navigation, 0);
            }
            else if (!show && navigation != null)
            {
                RemoveView(navigation);
                navigation = null;
            }
        }

        Views.Menu menu;

        /// <summary>The options menu of the activity whose action bar this is: its items' action views sit in the bar.</summary>
        internal void ShowMenu(Views.Menu menu)
        {
            foreach (var old in this.menu?.Items ?? new System.Collections.Generic.List<Views.MenuItem>())
                if (old.ActionView?.Parent == this) RemoveView(old.ActionView);
            this.menu = menu;
            foreach (var item in menu?.Items ?? new System.Collections.Generic.List<Views.MenuItem>())
                if (item.ActionView != null && item.ActionView.Parent == null) AddView(item.ActionView);
        }

        internal override bool ShowsChild(Android.Views.View child) => menu?.Items.Find(i => i.ActionView == child)?.IsVisible ?? true;

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(Android.Views.View view) { View = view; }
            public Android.Views.View View { get; }
        }
    }
}
