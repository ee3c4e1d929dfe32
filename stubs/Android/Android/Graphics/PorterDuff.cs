// Stands in for Android.Graphics.PorterDuff and ColorFilter: colour filters are kept on drawables and image views.
namespace Android.Graphics
{
    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode { SrcAtop, Multiply }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }

        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }
}
