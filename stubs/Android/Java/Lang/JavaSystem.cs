// Stands in for Xamarin.Android's Java.Lang.JavaSystem (java.lang.System).
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/System", DoNotGenerateAcw = true)]
    public sealed class JavaSystem : Object
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
