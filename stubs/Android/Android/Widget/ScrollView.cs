// Stands in for Android.Widget.ScrollView: a frame whose one child may be taller than it (measured without a height limit).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : this(context, null) { }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Height goes unbounded with a size hint of 0, whereas Android's ScrollView hints the
            // parent's remaining height.
            foreach (var c in Children)
                if (c.Visibility != ViewStates.Gone)
                    c.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, c.LayoutParameters?.Width ?? ViewGroup.LayoutParams.MatchParent), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
        }
    }
}
