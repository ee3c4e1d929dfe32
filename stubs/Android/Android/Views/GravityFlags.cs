// Stands in for Android.Views.GravityFlags: where a view sits in its space.
using System;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80,
        FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613,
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
