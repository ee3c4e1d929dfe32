// Stands in for the Landarel image library's com.landarel.widget.image.ClipImageView: an image view with a square clip frame in
// its middle; the picture starts scaled to cover the frame, centred, so Clip crops the centred square of the picture.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Landarel.Widget.Image
{
    public class ClipImageView : ImageView
    {
        public ClipImageView(Context p0) : base(p0) { }

        public ClipImageView(Context p0, IAttributeSet p1) : base(p0, p1) { }

        protected ClipImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The part of the picture inside the clip frame, as a new bitmap; null without a picture.</summary>
        public Bitmap Clip()
        {
            var bitmap = (Drawable as BitmapDrawable)?.Bitmap;
            if (bitmap == null) return null;
            var side = Math.Min(bitmap.Width, bitmap.Height);
            return Bitmap.CreateBitmap(bitmap, (bitmap.Width - side) / 2, (bitmap.Height - side) / 2, side, side);
        }
    }
}
