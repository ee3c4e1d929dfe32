// Stands in for Xamarin.Android's Java.Lang.ICloneable (java.lang.Cloneable, a marker).
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Cloneable", DoNotGenerateAcw = true)]
    public interface ICloneable : IJavaObject
    {
    }
}
