// Stands in for Android.Graphics.Path: the outline a view draws, kept as its points.
using System.Collections.Generic;

namespace Android.Graphics
{
    public class Path : Java.Lang.Object
    {
        internal readonly List<float[]> Points = new List<float[]>();

        public Path() { }

        public void MoveTo(float x, float y) { Points.Clear(); Points.Add(new[] { x, y }); }
        public void LineTo(float x, float y) => Points.Add(new[] { x, y });
        public void Close() { }
        public void Reset() => Points.Clear();
    }
}
