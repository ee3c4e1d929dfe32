// Stands in for Android.Widget.LinearLayout (with its LayoutParams and Orientation): children in a row or a column.
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : this(context, null) { }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs is AttributeSet a && a.Android("orientation") == "vertical") Orientation = Orientation.Vertical;
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
            => Orientation == Orientation.Vertical ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        bool Vertical => Orientation == Orientation.Vertical;

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int along = 0, across = 0;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                MeasureChildWithMargins(c, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = c.LayoutParameters as MarginLayoutParams;
                int w = c.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0), h = c.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0);
                along += Vertical ? h : w;
                across = Math.Max(across, Vertical ? w : h);
            }
            int width = (Vertical ? across : along) + PaddingLeft + PaddingRight, height = (Vertical ? along : across) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(DefaultSize(Math.Max(MinimumWidth, width), widthMeasureSpec), DefaultSize(Math.Max(MinimumHeight, height), heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int x = PaddingLeft, y = PaddingTop;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                var m = c.LayoutParameters as MarginLayoutParams;
                int left = x + (m?.LeftMargin ?? 0), top = y + (m?.TopMargin ?? 0);
                c.Layout(left, top, left + c.MeasuredWidth, top + c.MeasuredHeight);
                if (Vertical) y = top + c.MeasuredHeight + (m?.BottomMargin ?? 0);
                else x = left + c.MeasuredWidth + (m?.RightMargin ?? 0);
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs is AttributeSet a && a.Android("layout_weight") is string w) Weight = float.Parse(w, System.Globalization.CultureInfo.InvariantCulture);
                Gravity = GravityOf(attrs as AttributeSet);
            }

            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }
}
