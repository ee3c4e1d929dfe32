// Stands in for Android.Widget.LinearLayout (with its LayoutParams and Orientation): children in a row or a column, the space
// left shared out by their weights.
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal, Vertical }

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
            float weights = 0;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                MeasureChildWithMargins(c, widthMeasureSpec, 0, heightMeasureSpec, 0);
                along += Along(c);
                weights += (c.LayoutParameters as LayoutParams)?.Weight ?? 0;
            }
            var spec = Vertical ? heightMeasureSpec : widthMeasureSpec;
            if (weights > 0 && MeasureSpec.GetMode(spec) != MeasureSpecMode.Unspecified)
            {
                // the space left is shared out by weight, as on Android
                var left = MeasureSpec.GetSize(spec) - (Vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight) - along;
                along = 0;
                foreach (var c in Children)
                {
                    if (c.Visibility == ViewStates.Gone) continue;
                    var w = (c.LayoutParameters as LayoutParams)?.Weight ?? 0;
                    if (w > 0)
                    {
                        // Each weighted child gets a truncated share with no remainder carried, so
                        // 100 pixels left over for three children of weight 1 gives 33 each and
                        // leaves 1 pixel unused, while Android hands the last child what remains
                        // (34).
                        var size = MeasureSpec.MakeMeasureSpec(Math.Max(0, (Vertical ? c.MeasuredHeight : c.MeasuredWidth) + (int)(left * w / weights)), MeasureSpecMode.Exactly);
                        if (Vertical) c.Measure(MeasureSpec.MakeMeasureSpec(c.MeasuredWidth, MeasureSpecMode.Exactly), size);
                        else c.Measure(size, MeasureSpec.MakeMeasureSpec(c.MeasuredHeight, MeasureSpecMode.Exactly));
                    }
                    along += Along(c);
                }
            }
            foreach (var c in Children)
                if (c.Visibility != ViewStates.Gone) across = Math.Max(across, Across(c));
            int width = (Vertical ? across : along) + PaddingLeft + PaddingRight, height = (Vertical ? along : across) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(DefaultSize(Math.Max(MinimumWidth, width), widthMeasureSpec), DefaultSize(Math.Max(MinimumHeight, height), heightMeasureSpec));
        }

        int Along(Android.Views.View c)
        {
            var m = c.LayoutParameters as MarginLayoutParams;
            return Vertical ? c.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0) : c.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0);
        }

        int Across(Android.Views.View c)
        {
            var m = c.LayoutParameters as MarginLayoutParams;
            return Vertical ? c.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0) : c.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0);
        }

        /// <summary>
        /// Children are placed one after another from the padding edge, and the cross-axis position
        /// ignores LayoutParams.Gravity, unlike Android, which applies layout_gravity and the
        /// layout's own gravity here.
        /// </summary>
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
