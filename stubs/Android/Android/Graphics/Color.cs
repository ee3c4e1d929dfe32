// Stands in for Xamarin.Android's Android.Graphics.Color: an ARGB colour value, converted to and from int as Xamarin does.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Gray => new Color(unchecked((int)0xff888888));

        /// <summary>#RRGGBB or #AARRGGBB (and the short #RGB/#ARGB of resource files).</summary>
        public static Color ParseColor(string colorString)
        {
            var s = colorString?.Trim();
            if (s == null || !s.StartsWith("#")) throw new ArgumentException("Unknown color " + colorString);
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4) s = string.Concat(Array.ConvertAll(s.ToCharArray(), c => new string(c, 2)));
            if (s.Length == 6) s = "ff" + s;
            if (s.Length != 8 || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) throw new ArgumentException("Unknown color " + colorString);
            return new Color(unchecked((int)v));
        }

        public static implicit operator int(Color c) => c.argb;

        public override string ToString() => "#" + ((uint)argb).ToString("x8");
    }
}
