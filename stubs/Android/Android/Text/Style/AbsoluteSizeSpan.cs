// Stands in for Android.Text.Style.AbsoluteSizeSpan: a text size span (kept; the device shows plain text).
namespace Android.Text.Style
{
    public class AbsoluteSizeSpan : Java.Lang.Object
    {
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }

        public int Size { get; }
        public bool Dip { get; }
    }
}
