// Stands in for the Support library's Android.Support.V4.Widget.SwipeRefreshLayout: a frame the user pulls down to refresh
// (the device's PullToRefresh) which shows a spinner while Refreshing and raises Refresh.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : this(context, null) { }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Refreshing { get; set; }

        public event EventHandler Refresh;

        public void SetColorSchemeResources(params int[] colorResIds) { }

        internal void PullToRefresh()
        {
            if (Refreshing || !Enabled) return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
