// Stands in for Android.Graphics.Canvas: a drawing surface that keeps what is drawn on it as lines of text (what a view's OnDraw
// draws when the host renders it) instead of pixels.
using System.Collections.Generic;
using System.Globalization;

namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        readonly Stack<float[]> saved = new Stack<float[]>();
        float dx, dy, rotation;

        public Canvas() { }

        /// <summary>What was drawn, one entry per call.</summary>
        public List<string> Drawn { get; } = new List<string>();

        static string F(float v) => v.ToString("0.#", CultureInfo.InvariantCulture);

        public int Save() { saved.Push(new[] { dx, dy, rotation }); return saved.Count; }

        public void Restore()
        {
            if (saved.Count == 0) return;
            var s = saved.Pop();
            dx = s[0]; dy = s[1]; rotation = s[2];
        }

        public void Translate(float x, float y) { dx += x; dy += y; }

        public void Rotate(float degrees, float px, float py) => rotation += degrees;

        public void DrawRect(float left, float top, float right, float bottom, Paint paint) =>
            Drawn.Add($"rect {F(left + dx)},{F(top + dy)} {F(right - left)}x{F(bottom - top)} {paint.Color}");

        public void DrawPath(Path path, Paint paint) => Drawn.Add($"path {path.Points.Count} points {paint.Color}");

        public void DrawText(string text, float x, float y, Paint paint) => Drawn.Add($"text \"{text}\" at {F(x + dx)},{F(y + dy)}" + (rotation != 0 ? $" rotated {F(rotation)}" : ""));

    }
}
