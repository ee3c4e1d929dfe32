// Stands in for Android.Graphics.Drawables.Drawable, BitmapDrawable and ColorDrawable: what a view shows as its picture or
// background, kept with the resource name it came from (so the screen can name it) and its colour filter.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual int MinimumWidth => 0;
        public virtual int MinimumHeight => 0;
        public ColorFilter ColorFilter { get; private set; }
        public Rect Bounds { get; } = new Rect();

        public Drawable Mutate() => this;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void ClearColorFilter() => ColorFilter = null;
        public void SetBounds(int left, int top, int right, int bottom) => Bounds.Set(left, top, right, bottom);
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }

        internal BitmapDrawable(Resources res, string name, string file) { Name = name; File = file; }

        public Bitmap Bitmap { get; }

        /// <summary>The drawable or mipmap resource name, for a drawable made from a resource.</summary>
        internal string Name { get; }
        internal string File { get; }

        public override int MinimumWidth => 24;
        public override int MinimumHeight => 24;

        public override string ToString() => Name ?? (Bitmap != null ? "bitmap" : "empty");
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; }

        public override string ToString() => Color.ToString();
    }
}
