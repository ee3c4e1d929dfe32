// Stands in for Android.Widget.ProgressBar: a progress value (0 to Max), or an indeterminate spinner.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : this(context, null) { }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Progress is kept as given, while Android clamps it to the range up to Max.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;

        internal override int ContentWidth(int widthMeasureSpec) => 48;
        internal override int ContentHeight(int widthMeasureSpec) => 48;
    }
}
