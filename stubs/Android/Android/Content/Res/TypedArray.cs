// Stands in for Android.Content.Res.TypedArray: the values of the attributes a view or theme asked for, index by index. An app
// attribute id (Resource.Attribute.x) is read from the layout's app:x, a framework one (Android.Resource.Attribute.X) from
// android:x; a theme's from its style's items.
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
    public sealed class TypedArray : Java.Lang.Object
    {
        readonly Resources resources;
        readonly string[] raw;
        readonly string[] names;

        internal TypedArray(Resources resources, int[] attrs, IAttributeSet set, Dictionary<string, string> style)
        {
            this.resources = resources;
            raw = new string[attrs?.Length ?? 0];
            names = new string[raw.Length];
            for (int i = 0; i < raw.Length; i++)
            {
                var android = ResourceTable.AndroidAttrName(attrs[i]);
                var app = android == null ? ResourceTable.Name(attrs[i])?.name : null;
                names[i] = android ?? app;
                if (names[i] == null) continue;
                if (set is AttributeSet a) raw[i] = android != null ? a.Android(android) : a.App(app);
                if (raw[i] == null && style != null && (style.TryGetValue(android != null ? "android:" + android : app, out var v))) raw[i] = v;
            }
        }

        public bool HasValue(int index) => index >= 0 && index < raw.Length && raw[index] != null;

        string Value(int index) => HasValue(index) ? ResourceTable.Resolve(raw[index]) : null;

        public string GetString(int index) => Value(index);

        public bool GetBoolean(int index, bool defValue) => Value(index) is string s ? s == "true" : defValue;

        public int GetInt(int index, int defValue) => Value(index) is string s ? ResourceTable.EnumValue(names[index], s) : defValue;

        public int GetDimensionPixelSize(int index, int defValue) => Value(index) != null ? Resources.PixelSize(resources.ToPixels(raw[index])) : defValue;

        public Color GetColor(int index, int defValue) => Value(index) is string s ? Color.ParseColor(s) : new Color(defValue);

        public int GetResourceId(int index, int defValue)
        {
            var r = HasValue(index) ? ResourceTable.Reference(raw[index]) : null;
            if (r == null || r.Value.android) return defValue;
            var id = ResourceTable.Id(r.Value.type, r.Value.name);
            return id == 0 ? defValue : id;
        }

        public Drawable GetDrawable(int index)
        {
            if (!HasValue(index)) return null;
            var r = ResourceTable.Reference(raw[index]);
            if (r != null && !r.Value.android && r.Value.type != "color") return resources.GetDrawable(ResourceTable.Id(r.Value.type, r.Value.name));
            return Value(index) is string s && s.StartsWith("#") ? new ColorDrawable(Color.ParseColor(s)) : null;
        }

        /// <summary>
        /// Does nothing here, so the array stays readable after Recycle, whereas Android returns it
        /// to a pool and throws if it is recycled twice.
        /// </summary>
        public void Recycle() { }
    }
}
