// Stands in for Android.Widget.ImageView (with ScaleType) and ImageButton: a view showing a drawable (a resource picture, a
// decoded bitmap or a colour), with its scale type and colour filter.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : this(context, null) { }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs is AttributeSet a && a.Android("src") is string src) Drawable = DrawableOf(src);
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }

        public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; RequestLayout(); }

        public virtual void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));

        public virtual void SetImageResource(int resId) => SetImageDrawable(resId == 0 ? null : Resources.GetDrawable(resId));

        /// <summary>
        /// Scale type, adjust-view-bounds and the max width and height are ignored in this stub, so
        /// a view's size comes only from the drawable's minimum size plus padding; Android applies
        /// all four.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        public void SetAdjustViewBounds(bool adjustViewBounds) { }

        public void SetMaxHeight(int maxHeight) { }

        public void SetMaxWidth(int maxWidth) { }

        public ColorFilter ColorFilter { get; private set; }

        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);

        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;

        internal override int ContentWidth(int widthMeasureSpec) => (Drawable?.MinimumWidth ?? 0) + PaddingLeft + PaddingRight;

        internal override int ContentHeight(int widthMeasureSpec) => (Drawable?.MinimumHeight ?? 0) + PaddingTop + PaddingBottom;

        public enum ScaleType { CenterCrop }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : this(context, null) { }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
