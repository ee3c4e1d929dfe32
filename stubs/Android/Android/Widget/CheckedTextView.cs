// Stands in for Android.Widget.CheckedTextView: a text view with a checked state (set by code; a tap does not change it).
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : this(context, null) { }

        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is AttributeSet a) Checked = a.Android("checked") == "true";
        }

        protected CheckedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Checked { get; set; }
    }
}
