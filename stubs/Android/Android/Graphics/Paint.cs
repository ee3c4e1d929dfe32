// Stands in for Android.Graphics.Paint: the style a drawing is made with (kept, nothing is rasterised), and text measuring.
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        public Paint() { }

        public Color Color { get; set; }
        public bool AntiAlias { get; set; }
        public bool FakeBoldText { get; set; }
        public float TextSize { get; set; } = 12;
        public Align TextAlign { get; set; }
        public Style PaintStyle { get; private set; }

        public void SetStyle(Style style) => PaintStyle = style;

        /// <summary>Each character is taken as TextSize wide when it is wide (CJK) and half of it otherwise.</summary>
        public float MeasureText(string text)
        {
            float w = 0;
            foreach (var c in text ?? "") w += c > 0x2e7f ? TextSize : TextSize / 2;
            return w;
        }

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, -(int)TextSize, (int)MeasureText(text.Substring(start, end - start)), 0);
        }

        public enum Align { Center }

        public enum Style { Fill }
    }
}
