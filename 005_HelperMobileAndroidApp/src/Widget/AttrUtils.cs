/*
 * Null-safe TypedArray readers for view attributes: each returns the given default when the array
 * is null or has no value at the index, and otherwise the array's own lookup result.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Helper.Mobile.Android.App.Widget
{
    public static class AttrUtils
    {
        public static Drawable Drawable(this TypedArray array, int id, Drawable def = null)
        {
            if (!array.Exists(id))
            {
                return def;
            }
            return array.GetDrawable(id);
        }

        public static int DimensionPixelSize(this TypedArray array, int id, int def = 0)
        {
            if (!array.Exists(id))
            {
                return def;
            }
            return array.GetDimensionPixelSize(id, def);
        }

        public static Color Color(this TypedArray array, int id, Color def)
        {
            if (!array.Exists(id))
            {
                return def;
            }
            // GetColor takes the default as a packed ARGB int, hence the cast.
            return array.GetColor(id, (int)def);
        }

        public static int Int(this TypedArray array, int id, int def = 0)
        {
            if (!array.Exists(id))
            {
                return def;
            }
            return array.GetInt(id, def);
        }

        public static bool Exists(this TypedArray array, int id)
        {
            // Returns false for a null array, so none of the readers ever call into a missing
            // array.
            return array != null && array.HasValue(id);
        }
    }
}
