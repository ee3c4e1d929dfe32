// Stands in for Android.Widget.AbsoluteLayout (the base of WebView).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class AbsoluteLayout : ViewGroup
    {
        /// <summary>
        /// Android's AbsoluteLayout also has a constructor taking only a context.
        /// </summary>
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
