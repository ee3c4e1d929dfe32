// Stands in for Android.Widget.RelativeLayout (with its LayoutParams and LayoutRules): children placed by rules (kept; laid out
// like a frame, which is all the device's screen needs).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum LayoutRules
    {
        AlignParentLeft, AlignParentTop, AlignParentRight, AlignParentBottom, CenterInParent,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : this(context, null) { }

        public RelativeLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            /// <summary>
            /// Rule attributes such as layout_alignParentTop are not read into Rules here, while
            /// Android's constructor takes them from the layout XML.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }

            internal Dictionary<LayoutRules, int> Rules { get; } = new Dictionary<LayoutRules, int>();

            public void AddRule(LayoutRules verb) => Rules[verb] = -1;
        }
    }
}
