// Stands in for Android.Content.Res.Configuration: the device configuration the app changes (its font scale).
namespace Android.Content.Res
{
    public sealed class Configuration : Java.Lang.Object
    {
        public Configuration() { }

        public Configuration(Configuration o) { FontScale = o.FontScale; }

        public float FontScale { get; set; } = 1f;
    }
}
