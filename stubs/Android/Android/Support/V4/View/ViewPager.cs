// Stands in for the Support library's Android.Support.V4.View.ViewPager (with IOnPageChangeListener and its event args): a view
// group that shows one page of its adapter at a time. Setting the adapter instantiates every page at once (a fragment adapter
// adds its fragments) and makes the current one primary; SetCurrentItem switches pages, raising PageSelected and PageScrolled.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    [Register("android/support/v4/view/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        readonly List<Java.Lang.Object> items = new List<Java.Lang.Object>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        int current;

        public ViewPager(Context context) : this(context, null) { }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.DataSetChanged -= Populate;
                    adapter.StartUpdate(this);
                    for (int i = 0; i < items.Count; i++) adapter.DestroyItem(this, i, items[i]);
                    adapter.FinishUpdate(this);
                    items.Clear();
                }
                adapter = value;
                current = 0;
                if (adapter == null) return;
                adapter.DataSetChanged += Populate;
                Populate();
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, false);
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);

        void Populate()
        {
            adapter.StartUpdate(this);
            var count = adapter.Count;
            while (items.Count > count) { adapter.DestroyItem(this, items.Count - 1, items[items.Count - 1]); items.RemoveAt(items.Count - 1); }
            while (items.Count < count) items.Add(adapter.InstantiateItem(this, items.Count));
            current = Math.Max(0, Math.Min(current, count - 1));
            if (count > 0) adapter.SetPrimaryItem(this, current, items[current]);
            adapter.FinishUpdate(this);
            RequestLayout();
        }

        /// <summary>
        /// smoothScroll is ignored: the page changes at once, where the real ViewPager animates the
        /// move when it is true.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == current) return;
            current = item;
            adapter.StartUpdate(this);
            adapter.SetPrimaryItem(this, current, items[current]);
            adapter.FinishUpdate(this);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(current));
            foreach (var l in listeners.ToArray()) l.OnPageSelected(current);
            // One PageScrolled with zero offset follows the selection, and
            // OnPageScrollStateChanged is never raised in this stub, while the real ViewPager
            // reports scroll state changes and repeated scroll offsets as a drag or smooth scroll
            // moves.
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(current, 0, 0));
            foreach (var l in listeners.ToArray()) l.OnPageScrolled(current, 0, 0);
            RequestLayout();
        }

        internal override bool ShowsChild(Android.Views.View child) => current < items.Count && adapter.IsViewFromObject(child, items[current]);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            foreach (var c in Children)
                if (c.Visibility != ViewStates.Gone) c.Measure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(DefaultSize(0, widthMeasureSpec), DefaultSize(0, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var c in Children)
                if (c.Visibility != ViewStates.Gone) c.Layout(0, 0, c.MeasuredWidth, c.MeasuredHeight);
        }

        [Register("android/support/v4/view/ViewPager$OnPageChangeListener", DoNotGenerateAcw = true)]
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels) { Position = position; PositionOffset = positionOffset; PositionOffsetPixels = positionOffsetPixels; }
            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
