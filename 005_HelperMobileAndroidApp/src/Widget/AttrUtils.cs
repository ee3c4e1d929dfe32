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
        /// <summary>
        /// Each getter returns the default when the array is null or the attribute is unset, so
        /// callers may pass a null TypedArray.
        /// </summary>
        public static Drawable Drawable(this TypedArray a, int id, Drawable def = null)
        {
            if (!a.Exists(id))
            {
                return def;
            }
            return a.GetDrawable(id);
        }

        public static int DimensionPixelSize(this TypedArray a, int id, int def = 0)
        {
            if (!a.Exists(id))
            {
                return def;
            }
            return a.GetDimensionPixelSize(id, def);
        }

        public static Color Color(this TypedArray a, int id, Color def)
        {
            if (!a.Exists(id))
            {
                return def;
            }
            return a.GetColor(id, (int)def);
        }

        public static int Int(this TypedArray a, int id, int def = 0)
        {
            if (!a.Exists(id))
            {
                return def;
            }
            return a.GetInt(id, def);
        }

        public static bool Exists(this TypedArray a, int id)
        {
            return a != null && a.HasValue(id);
        }
    }
}
