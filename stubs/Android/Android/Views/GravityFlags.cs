// Stands in for Android.Views.GravityFlags: where a view sits in its space.
using System;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        /// <summary>
        /// These values differ from Android's Gravity constants: there Left is 3 and Top is 48.
        /// </summary>
        Left = 1, Right = 2, Top = 4, Bottom = 8, CenterHorizontal = 16, CenterVertical = 32, Center = CenterHorizontal | CenterVertical,
        Start = 64, End = 128,
    }

    internal static class GravityFlagsParser
    {
        internal static GravityFlags Parse(string value)
        {
            GravityFlags g = 0;
            foreach (var part in (value ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                if (Enum.TryParse(part.Trim().Replace("_", ""), true, out GravityFlags p)) g |= p;
            return g;
        }
    }
}
