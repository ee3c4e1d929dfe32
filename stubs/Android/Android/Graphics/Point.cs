// Stands in for Xamarin.Android's Android.Graphics.Point (android.graphics.Point).
using System;
using Android.Runtime;

namespace Android.Graphics
{
    [Register("android/graphics/Point", DoNotGenerateAcw = true)]
    public class Point : Java.Lang.Object
    {
        /// <summary>
        /// This stub keeps no X or Y, unlike Android's Point, which has both.
        /// </summary>
        public Point() { }

        protected Point(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
