// Stands in for Xamarin.Android's Android.Net.Uri (android.net.Uri): a URI string (file:, tel:, http:, content:).
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Net
{
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public abstract class Uri : Java.Lang.Object, IParcelable
    {
        readonly string value;

        Uri(string value) { this.value = value; }

        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromFile(Java.IO.File file) => new StringUri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public int DescribeContents() => 0;

        /// <summary>
        /// Writes only the string; Android's StringUri writes an int type id first, then the
        /// string.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) => dest.WriteString(value);

        public override string ToString() => value;

        sealed class StringUri : Uri
        {
            public StringUri(string value) : base(value) { }
        }
    }
}
