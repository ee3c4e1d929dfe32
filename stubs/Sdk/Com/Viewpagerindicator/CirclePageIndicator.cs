// Stands in for the ViewPagerIndicator library's com.viewpagerindicator.CirclePageIndicator: a row of dots that follows a view
// pager's current page (shown on the device as "page n of N").
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Com.Viewpagerindicator
{
    public class CirclePageIndicator : View, IPageIndicator
    {
        ViewPager pager;
        ViewPager.IOnPageChangeListener listener;
        int current;

        public CirclePageIndicator(Context context) : this(context, null) { }

        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected CirclePageIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetViewPager(ViewPager view)
        {
            if (pager == view) return;
            pager?.RemoveOnPageChangeListener(this);
            if (view.Adapter == null) throw new InvalidOperationException("ViewPager does not have adapter instance.");
            pager = view;
            pager.AddOnPageChangeListener(this);
            current = pager.CurrentItem;
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            SetViewPager(view);
            SetCurrentItem(initialPosition);
        }

        public void SetCurrentItem(int item)
        {
            if (pager == null) throw new InvalidOperationException("ViewPager has not been bound.");
            pager.SetCurrentItem(item, false);
            current = item;
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener) => this.listener = listener;

        /// <summary>
        /// Empty here, where the library's version redraws the dots; this stub draws nothing.
        /// </summary>
        public void NotifyDataSetChanged() { }

        public void OnPageScrollStateChanged(int state) => listener?.OnPageScrollStateChanged(state);

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) => listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);

        /// <summary>
        /// Here the page is taken at once, whereas the library's version takes it only when
        /// snapping or when the pager is idle.
        /// </summary>
        public void OnPageSelected(int position)
        {
            current = position;
            listener?.OnPageSelected(position);
        }

        public override string ToString() => $"page {current + 1} of {pager?.Adapter?.Count ?? 0}";
    }
}
