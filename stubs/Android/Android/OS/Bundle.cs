// Stands in for Xamarin.Android's Android.OS.Bundle: named values (the UI stand-in's lifecycle methods take one; fragments keep
// their Arguments in one).
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }

        public void PutInt(string key, int value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
    }
}
