// Stands in for Xamarin.Android's Java.Lang.Throwable: a managed exception that is also the peer of a "Java" throwable.
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject
    {
        IntPtr handle;

        /// <summary>
        /// Neither this nor the message constructor creates a Java throwable, so Handle stays zero,
        /// while Xamarin.Android's do create one.
        /// </summary>
        public Throwable() { }

        public Throwable(string message) : base(message) { }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero) SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;

        protected virtual IntPtr ThresholdClass => JNIEnv.FindClass(GetType());
        protected virtual Type ThresholdType => typeof(Throwable);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero) JavaVM.AttachPeer(value, this);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero) JavaVM.DetachPeer(handle, this);
            handle = IntPtr.Zero;
        }
    }
}
