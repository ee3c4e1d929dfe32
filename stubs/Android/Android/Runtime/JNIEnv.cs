// Stands in for Xamarin.Android's Android.Runtime.JNIEnv: the JNI calls of the binding libraries, served by the "Java" of
// Android.Runtime.JavaVM (handle table and Java classes written in C#; see there). Method ids stand for (name, signature);
// a virtual call dispatches on the receiver's own class, a nonvirtual one on the given class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        public static IntPtr FindClass(string classname) => JavaVM.ClassHandle(classname);

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero) cachedJniClassHandle = FindClass(classname);
            return cachedJniClassHandle;
        }

        public static IntPtr FindClass(Type type) => JavaVM.NewHandle(JavaVM.ClassOfType(type));

        /// <summary>
        /// The class handle is ignored and the id depends only on name and signature; JNI gives an
        /// id for that class and fails when the class has no such method.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => JavaVM.MethodId(name, signature);
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => JavaVM.MethodId(name, signature);
        public static IntPtr GetObjectClass(IntPtr jobject) => JavaVM.NewHandle(JavaVM.ClassOf(JavaVM.JavaObject(jobject)));
        public static string GetClassNameFromInstance(IntPtr jobject) => JavaVM.ClassOf(JavaVM.JavaObject(jobject)).Name;
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => JavaVM.IsInstanceOf(JavaVM.JavaObject(obj), JavaVM.ClassOfHandle(clazz));

        /// <summary>
        /// Gives back the same handle, and both deletes do nothing; Xamarin.Android's NewGlobalRef
        /// makes a new global reference and the deletes free references.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static void DeleteLocalRef(IntPtr jobject) { }

        public static IntPtr NewString(string text) => JavaVM.ToHandle(text);
        /// <summary>
        /// The ownership argument is ignored, so nothing is released as
        /// JniHandleOwnership.TransferLocalRef releases it in Xamarin.Android.
        /// </summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => JavaVM.JavaObject(value)?.ToString();
        /// <summary>
        /// Returns the object's own handle instead of a new local reference.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        // ---- arrays: object[] of Java objects, or a copy of a primitive array ----

        public static IntPtr NewArray<T>(T[] array)
        {
            if (array == null) return IntPtr.Zero;
            return JavaVM.NewHandle(typeof(T).IsPrimitive ? array.Clone() : array.Select(x => JavaVM.ToJava(x)).ToArray());
        }

        public static IntPtr NewArray(byte[] array) => NewArray<byte>(array);

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
            => array_ptr == IntPtr.Zero ? null : (Array)JavaVM.ToManaged(JavaVM.JavaObject(array_ptr), element_type.MakeArrayType());

        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            var java = (Array)JavaVM.JavaObject(src);
            for (int i = 0; i < dest.Length; i++) dest[i] = (T)JavaVM.ToManaged(java.GetValue(i), typeof(T));
        }

        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            var java = (Array)JavaVM.JavaObject(dest);
            for (int i = 0; i < src.Length; i++) java.SetValue(typeof(T).IsPrimitive ? src[i] : JavaVM.ToJava(src[i]), i);
        }

        public static void CopyArray(IntPtr src, byte[] dest) => CopyArray<byte>(src, dest);
        public static void CopyArray(byte[] src, IntPtr dest) => CopyArray<byte>(src, dest);

        // ---- calls ----

        static JValue[] Args(IntPtr methodId, JValue* parms) => Args(JavaVM.MethodSignature(methodId), parms);

        /// <summary>
        /// Copies the arguments out of the pointer before the call, counting them from the method's
        /// signature; Xamarin.Android passes the pointer to JNI as it is.
        /// </summary>
        static JValue[] Args(string signature, JValue* parms)
        {
            var args = new JValue[JavaVM.Signature(signature).Length - 1];
            for (int i = 0; i < args.Length; i++) args[i] = parms[i];
            return args;
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, IntPtr.Zero, jmethod, parms).l;
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => CallObjectMethod(jobject, jmethod, Args(jmethod, parms));
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, IntPtr.Zero, jmethod, parms).z != 0;
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => CallBooleanMethod(jobject, jmethod, Args(jmethod, parms));
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, IntPtr.Zero, jmethod, parms).i;
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => CallIntMethod(jobject, jmethod, Args(jmethod, parms));
        public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, IntPtr.Zero, jmethod, parms).d;
        public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => CallDoubleMethod(jobject, jmethod, Args(jmethod, parms));
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, IntPtr.Zero, jmethod, parms);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => CallVoidMethod(jobject, jmethod, Args(jmethod, parms));

        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, jclass, jmethod, parms).l;
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallNonvirtualObjectMethod(jobject, jclass, jmethod, Args(jmethod, parms));
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, jclass, jmethod, parms).z != 0;
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallNonvirtualBooleanMethod(jobject, jclass, jmethod, Args(jmethod, parms));
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, jclass, jmethod, parms).i;
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallNonvirtualIntMethod(jobject, jclass, jmethod, Args(jmethod, parms));
        public static double CallNonvirtualDoubleMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, jclass, jmethod, parms).d;
        public static double CallNonvirtualDoubleMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallNonvirtualDoubleMethod(jobject, jclass, jmethod, Args(jmethod, parms));
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JavaVM.Call(jobject, jclass, jmethod, parms);
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallNonvirtualVoidMethod(jobject, jclass, jmethod, Args(jmethod, parms));

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JavaVM.CallStatic(jclass, jmethod, parms).l;
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => CallStaticObjectMethod(jclass, jmethod, Args(jmethod, parms));

        // ---- construction: Start creates the Java object (Finish has nothing left to do) ----

        public static IntPtr StartCreateInstance(IntPtr jniClass, IntPtr constructorId, params JValue[] constructorParameters)
            => JavaVM.New(JavaVM.ClassOfHandle(jniClass), JavaVM.MethodSignature(constructorId), constructorParameters, false);
        public static IntPtr StartCreateInstance(IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters)
            => StartCreateInstance(jniClass, constructorId, Args(constructorId, constructorParameters));
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
            => JavaVM.New(type, jniCtorSignature, constructorParameters);
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters)
            => StartCreateInstance(type, jniCtorSignature, Args(jniCtorSignature, constructorParameters));
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters)
            => JavaVM.New(JavaVM.Class(jniClassName), jniCtorSignature, constructorParameters, true);

        public static void FinishCreateInstance(IntPtr instance, IntPtr jniClass, IntPtr constructorId, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jniClass, IntPtr constructorId, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
    }
}
