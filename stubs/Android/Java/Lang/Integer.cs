// Stands in for Xamarin.Android's Java.Lang.Integer: a boxed int as a Java.Lang.Object (what `(Java.Lang.Object)42` makes).
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Object
    {
        readonly int value;

        public Integer(int value) { this.value = value; }

        public override bool Equals(Object obj) => obj is Integer i ? i.value == value : base.Equals(obj);
        public override string ToString() => value.ToString();
    }
}
