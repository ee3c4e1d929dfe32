// Stands in for the Landarel image library's com.landarel.widget.image.ScaleImageView: an image view (its scaling is drawing,
// which the device does not do).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Landarel.Widget.Image
{
    public class ScaleImageView : ImageView
    {
        public ScaleImageView(Context p0) : base(p0) { }

        public ScaleImageView(Context p0, IAttributeSet p1) : base(p0, p1) { }

        public ScaleImageView(Context p0, IAttributeSet p1, int p2) : base(p0, p1, p2) { }

        protected ScaleImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
