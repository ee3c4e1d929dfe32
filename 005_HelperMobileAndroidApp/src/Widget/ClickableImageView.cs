/*
 * Image view that darkens its picture while pressed. On touch down it multiplies the drawable by
 * gray, and on up, cancel or outside it removes the filter. Every event is still passed on to the
 * base scaling view.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Landarel.Widget.Image;

namespace Helper.Mobile.Android.App.Widget
{
    public class ClickableImageView : ScaleImageView
    {
        public ClickableImageView(Context p0, IAttributeSet p1, int p2)
            : base(p0, p1, p2)
        {
        }

        public ClickableImageView(Context p0, IAttributeSet p1)
            : base(p0, p1)
        {
        }

        public ClickableImageView(Context p0)
            : base(p0)
        {
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object.
        /// </summary>
        protected ClickableImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // Mutate gives this view its own drawable state, so the tint does not reach
                    // other views that share the same image.
                    Drawable?.Mutate().SetColorFilter(Color.Gray, PorterDuff.Mode.Multiply);
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                case MotionEventActions.Outside:
                    Drawable?.Mutate().ClearColorFilter();
                    break;
            }
            return base.OnTouchEvent(e);
        }
    }
}
