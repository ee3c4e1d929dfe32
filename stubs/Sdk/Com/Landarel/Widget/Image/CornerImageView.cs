// Stands in for the Landarel image library's com.landarel.widget.image.CornerImageView: an image view with rounded corners
// (drawing, which the device does not do).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Landarel.Widget.Image
{
    public class CornerImageView : ImageView
    {
        public CornerImageView(Context p0) : base(p0) { }

        public CornerImageView(Context p0, IAttributeSet p1) : base(p0, p1) { }

        protected CornerImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
