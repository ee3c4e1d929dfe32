// Stands in for Android.Content.Res.Resources and Resources.Theme: the app's resources (Android.Host.ResourceTable: values from
// Resources/values/*.xml, drawables by name), the device's display metrics and configuration (one for the whole device, as the
// app shares one Resources object), and the theme's styled attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        /// <summary>
        /// One object for every Context, so the app's own values, drawables and styles are read
        /// through it, whereas Android's Resources.System holds only framework resources.
        /// </summary>
        static Resources system;

        /// <summary>The device's one Resources object.</summary>
        public static Resources System => system ?? (system = new Resources());

        public Resources() { }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; private set; } = new Configuration();

        /// <summary>
        /// The metrics argument is ignored and only ScaledDensity is recomputed from the new
        /// FontScale, whereas Android also applies the passed DisplayMetrics when it is not null.
        /// </summary>
        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            Configuration = new Configuration(config);
            DisplayMetrics.ScaledDensity = DisplayMetrics.Density * config.FontScale;
        }

        public string GetString(int id) => ResourceTable.Value(id) ?? throw new NotFoundException(id);

        public Color GetColor(int id) => ParseColor(ResourceTable.Value(id) ?? throw new NotFoundException(id));

        public float GetDimension(int id) => ToPixels(ResourceTable.Value(id) ?? throw new NotFoundException(id));

        public int GetDimensionPixelSize(int id) => PixelSize(GetDimension(id));

        public Drawable GetDrawable(int id)
        {
            var n = ResourceTable.Name(id);
            if (n == null) throw new NotFoundException(id);
            if (n.Value.type == "color") return new ColorDrawable(GetColor(id));
            return new BitmapDrawable(this, n.Value.name, ResourceTable.File(id));
        }

        internal Theme NewTheme(string style) => new Theme(this, style);

        internal static Color ParseColor(string value) => Color.ParseColor(ResourceTable.Resolve(value));

        internal static int PixelSize(float px) => px == 0 ? 0 : Math.Max(1, (int)(px + 0.5f)) * Math.Sign(px);

        /// <summary>"12sp", "8dp", "1px", "10dip", or a reference to one, in pixels.</summary>
        internal float ToPixels(string value)
        {
            var s = ResourceTable.Resolve(value)?.Trim() ?? throw new FormatException("No dimension " + value);
            int i = s.Length;
            while (i > 0 && char.IsLetter(s[i - 1])) i--;
            var v = float.Parse(s.Substring(0, i), CultureInfo.InvariantCulture);
            switch (s.Substring(i))
            {
                case "dp": case "dip": return v * DisplayMetrics.Density;
                case "sp": return v * DisplayMetrics.ScaledDensity;
                case "pt": return v * DisplayMetrics.Xdpi / 72;
                case "in": return v * DisplayMetrics.Xdpi;
                case "mm": return v * DisplayMetrics.Xdpi / 25.4f;
                default: return v;
            }
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(int id) : base("Resource ID #0x" + id.ToString("x")) { }
        }

        /// <summary>A theme: the style named by the activity's Theme (or AppTheme), read through TypedArrays.</summary>
        public sealed class Theme : Java.Lang.Object
        {
            readonly Resources resources;

            internal Theme(Resources resources, string style) { this.resources = resources; Style = style; }

            internal string Style { get; }

            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(resources, attrs, null, ResourceTable.Style(Style));

            public TypedArray ObtainStyledAttributes(int resid, int[] attrs)
            {
                var n = ResourceTable.Name(resid);
                return new TypedArray(resources, attrs, null, n == null ? new Dictionary<string, string>() : ResourceTable.Style(n.Value.name));
            }

            /// <summary>
            /// defStyleAttr and defStyleRes are ignored and no theme style is consulted, so only
            /// values written in the layout are found, unlike Android, which falls back to the
            /// default style and then the theme.
            /// </summary>
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
                => new TypedArray(resources, attrs, set, new Dictionary<string, string>());
        }
    }
}
