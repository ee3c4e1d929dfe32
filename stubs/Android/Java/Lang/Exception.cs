// Stands in for Xamarin.Android's Java.Lang.Exception (java.lang.Exception).
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Throwable
    {
        /// <summary>
        /// Neither constructor creates a Java object here, unlike Xamarin.Android's.
        /// </summary>
        public Exception() { }

        public Exception(string message) : base(message) { }

        protected Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
