// Stands in for Android.Text.Layout, StaticLayout and TextPaint: text laid out in lines of a given width, each character as wide
// as TextPaint measures it.
using Android.Graphics;

namespace Android.Text
{
    public class TextPaint : Paint
    {
        public TextPaint() { }
    }

    public abstract class Layout : Java.Lang.Object
    {
        public abstract int LineCount { get; }

        /// <summary>The lines text takes at a width: each paragraph takes as many lines as its width needs, at least one.</summary>
        internal static int CountLines(string text, Paint paint, int width)
        {
            int lines = 0;
            foreach (var paragraph in (text ?? "").Split('\n'))
                lines += width <= 0 ? 1 : System.Math.Max(1, (int)System.Math.Ceiling(paint.MeasureText(paragraph) / width));
            return lines;
        }

        public enum Alignment { AlignNormal }
    }

    public class StaticLayout : Layout
    {
        readonly int lines;

        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
        {
            lines = CountLines(source, paint, width);
        }

        public override int LineCount => lines;
    }
}
