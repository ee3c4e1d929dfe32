// Stands in for Xamarin.Android's Android.Runtime.JNINativeWrapper: the JNI stand-in calls connector delegates directly.
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
