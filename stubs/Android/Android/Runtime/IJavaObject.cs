// Stands in for Xamarin.Android's Android.Runtime.IJavaObject: anything that has a JNI handle.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
