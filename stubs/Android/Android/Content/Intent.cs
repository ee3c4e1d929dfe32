// Stands in for Xamarin.Android's Android.Content.Intent and ActivityFlags: an action, data and extras (kept as the values
// given; the stand-in passes intents within one process).
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public Intent(Context packageContext, System.Type type) { ComponentType = type; }

        /// <summary>The activity class an explicit intent names (the UI stand-in's host starts it).</summary>
        internal System.Type ComponentType { get; set; }

        public string Action { get; set; }
        public Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetDataAndType(Net.Uri data, string type) { Data = data; Type = type; return this; }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, byte[] value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value);

        public string GetStringExtra(string name) => Get(name) as string;
        public int GetIntExtra(string name, int defaultValue) => Get(name) is int i ? i : defaultValue;
        public byte[] GetByteArrayExtra(string name) => Get(name) as byte[];
        public bool GetBooleanExtra(string name, bool defaultValue) => Get(name) is bool b ? b : defaultValue;
        public string[] GetStringArrayExtra(string name) => Get(name) as string[];
        public IList<string> GetStringArrayListExtra(string name) => Get(name) as IList<string>;
        public Java.Lang.Object GetParcelableExtra(string name) => Get(name) as Java.Lang.Object;

        Intent Put(string name, object value)
        {
            lock (extras) extras[name] = value;
            return this;
        }

        object Get(string name)
        {
            lock (extras) return extras.TryGetValue(name, out var v) ? v : null;
        }

        public int DescribeContents() => 0;

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(Action);
            dest.WriteString(Data?.ToString());
        }

        public override string ToString()
        {
            lock (extras) return $"Intent {{ act={Action} dat={Data} typ={Type} flg=0x{(int)Flags:x} extras={string.Join(", ", extras.Keys)} }}";
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 1,
        NewTask = 2,
    }
}
