// Stands in for Android.Util.DisplayMetrics: the device's screen, a 1080x1920 phone at density 3 (xxhdpi).
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public DisplayMetrics() { }

        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
        public float ScaledDensity { get; set; } = 3f;
        public float Xdpi { get; set; } = 480f;
    }
}
