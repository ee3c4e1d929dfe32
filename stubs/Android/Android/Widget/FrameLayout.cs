// Stands in for Android.Widget.FrameLayout (with its LayoutParams): children stacked on one another.
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : this(context, null) { }

        public FrameLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Gravity = GravityOf(attrs as AttributeSet); }

            /// <summary>
            /// Gravity starts at 0 here, where Android's FrameLayout.LayoutParams starts at
            /// UNSPECIFIED_GRAVITY (-1) when none is given.
            /// </summary>
            public GravityFlags Gravity { get; set; }
        }
    }
}
