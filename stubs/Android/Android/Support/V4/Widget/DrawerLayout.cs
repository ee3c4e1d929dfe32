// Stands in for the Support library's Android.Support.V4.Widget.DrawerLayout: content with drawers at its edges (children whose
// layout_gravity is start/end/left/right), shown only while open.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        readonly HashSet<Android.Views.View> open = new HashSet<Android.Views.View>();

        public DrawerLayout(Context context) : this(context, null) { }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        static bool IsDrawer(Android.Views.View v)
            => v.LayoutParameters is LayoutParams p && (p.Gravity & (GravityFlags.Start | GravityFlags.End | GravityFlags.Left | GravityFlags.Right)) != 0;

        internal override bool ShowsChild(Android.Views.View child) => !IsDrawer(child) || open.Contains(child);

        public void OpenDrawer(Android.Views.View drawerView)
        {
            // Any view is accepted as a drawer in this stub, unlike the real DrawerLayout, which
            // throws IllegalArgumentException for a view that is not a sliding drawer.
            if (!open.Add(drawerView)) return;
            RequestLayout();
            // The drawer opens at once and the event fires right away, while the real DrawerLayout
            // animates the slide and raises DrawerOpened only when it has finished.
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawerView));
        }

        public void CloseDrawer(Android.Views.View drawerView)
        {
            if (!open.Remove(drawerView)) return;
            RequestLayout();
            DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawerView));
        }

        public void CloseDrawers()
        {
            foreach (var d in open.ToList()) CloseDrawer(d);
        }

        public bool IsDrawerOpen(Android.Views.View drawer) => open.Contains(drawer);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Gravity = GravityOf(attrs as AttributeSet); }

            public GravityFlags Gravity { get; set; }
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(Android.Views.View drawerView) { DrawerView = drawerView; }
            public Android.Views.View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(Android.Views.View drawerView) { DrawerView = drawerView; }
            public Android.Views.View DrawerView { get; }
        }
    }
}
