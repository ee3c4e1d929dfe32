// Stands in for Xamarin.Android's Android.OS.Parcel: values written in order and read back in the same order.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Parcel", DoNotGenerateAcw = true)]
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> values = new List<object>();
        int position;

        public void WriteString(string v) => values.Add(v);
        public void WriteInt(int v) => values.Add(v);
        public void WriteLong(long v) => values.Add(v);
        public void WriteDouble(double v) => values.Add(v);

        /// <summary>
        /// A read of another type than was written throws InvalidCastException here, where
        /// Android's byte buffer reinterprets the bytes.
        /// </summary>
        public string ReadString() => (string)Next();
        public int ReadInt() => (int)(Next() ?? 0);
        public long ReadLong() => (long)(Next() ?? 0L);
        public double ReadDouble() => (double)(Next() ?? 0d);

        object Next() => position < values.Count ? values[position++] : null;
    }
}
