// Stands in for Xamarin.Android's Java.Lang.Object: the managed peer of a "Java" object of the JNI stand-in (Android.Runtime.JavaVM).
// A plain C# subclass made with `new` needs no JNI: its handle is made only when something reads Handle
// (a "managed-backed" Java object whose Java class is the nearest [Register] name of its type).
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IDisposable
    {
        IntPtr handle;
        bool lazy, disposed;

        public Object()
        {
            lazy = true;
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            // a binding class (it overrides ThresholdType) made with IntPtr.Zero creates its Java object itself
            if (handle == IntPtr.Zero) lazy = ThresholdType == typeof(Object);
            else SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero && lazy && !disposed)
                    lock (this) if (handle == IntPtr.Zero) SetHandle(JavaVM.NewHandle(this), JniHandleOwnership.TransferLocalRef);
                return handle;
            }
        }

        protected virtual IntPtr ThresholdClass => JNIEnv.FindClass(GetType());
        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero) JavaVM.AttachPeer(value, this);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T)JavaVM.GetPeer(handle, typeof(T));

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // the Java object stays (an older reference to it can still be wrapped); only this peer lets go of it
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;
            disposed = true;
            if (handle != IntPtr.Zero) JavaVM.DetachPeer(handle, this);
            handle = IntPtr.Zero;
        }

        // java.lang.Object.equals: a call into the Java object when both sides have one, identity otherwise
        public virtual bool Equals(Object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null || handle == IntPtr.Zero || obj.handle == IntPtr.Zero) return false;
            return JNIEnv.CallBooleanMethod(handle, JNIEnv.GetMethodID(JNIEnv.GetObjectClass(handle), "equals", "(Ljava/lang/Object;)Z"), new JValue(obj));
        }


        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static explicit operator string(Object value) => value?.ToString();
    }
}
