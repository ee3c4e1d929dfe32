// Stands in for Xamarin.Android's Java.Lang.String: a Java string as a Java.Lang.Object (what `(Java.Lang.Object)"text"` makes).
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value) { this.value = value; }

        public String(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { value = JNIEnv.GetString(handle, transfer); }

        public override bool Equals(Object obj) => obj is String s ? s.value == value : base.Equals(obj);
        public override string ToString() => value;
    }
}
