// Stands in for Xamarin.Android's Android.Runtime.JavaList<T>: turns a java/util/List handle into a managed list (a snapshot) and back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public class JavaList<T> : Java.Lang.Object
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero) return null;
            return ((System.Collections.IList)JavaVM.JavaObject(handle)).Cast<object>().Select(x => (T)JavaVM.ToManaged(x, typeof(T))).ToList();
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
            => items == null ? IntPtr.Zero : JavaVM.NewHandle(items.Select(x => JavaVM.ToJava(x)).ToList());
    }
}
