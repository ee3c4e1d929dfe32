/*
 * Wraps a Java settings object through JNI so .NET code can read and write its connection timeout,
 * SoTimeOut, protocol and language, and set an API key. Each accessor looks up a JNI method ID on
 * first use and caches it. It then calls into Java virtually when the runtime type is exactly this
 * class, or non-virtually against the Java class when a managed subclass is involved. The reverse
 * path starts at the Get...Handler methods named in the Register attributes: they build cached
 * delegates to the n_ methods, which find the managed peer and forward to the same virtual
 * members. Strings are turned into Java strings per call, and their local references are freed
 * afterwards.
 */
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Core
{
    /// <summary>
    /// Binds to a Java class that already exists under this JNI name; DoNotGenerateAcw keeps a Java
    /// callable wrapper from being generated for it.
    /// </summary>
    [global::Android.Runtime.Register ("com/amap/api/services/core/ServiceSettings", DoNotGenerateAcw=true)]
    public class ServiceSettings : global::Java.Lang.Object
    {
        /// <summary>
        /// These are compile-time copies of the Java constants named in Register, so callers read
        /// them without any JNI lookup.
        /// </summary>
        [global::Android.Runtime.Register ("HTTP")]
        public const int Http = 1;

        [global::Android.Runtime.Register ("HTTPS")]
        public const int Https = 2;

        /// <summary>
        /// The language constants are plain strings; handing one to the Language setter converts it
        /// to a new Java string for that call.
        /// </summary>
        [global::Android.Runtime.Register ("CHINESE")]
        public const string Chinese = "zh-CN";

        [global::Android.Runtime.Register ("ENGLISH")]
        public const string English = "en";

        /// <summary>
        /// Holds the class reference filled in by JNIEnv.FindClass on the first read of class_ref.
        /// It stays IntPtr.Zero until then, and all instances share it.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                // Passing the field by ref lets FindClass store the reference there, so later
                // reads reuse it instead of searching again.
                return JNIEnv.FindClass ("com/amap/api/services/core/ServiceSettings", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType together choose dispatch in every accessor: an exact
        /// type match uses a virtual Java call, and anything else means a managed subclass, which
        /// gets a non-virtual call on this class.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (ServiceSettings); }
        }

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java reference; transfer says
        /// whether the wrapper takes over the handle. Because no public constructor exists,
        /// instances come from Instance or from the runtime.
        /// </summary>
        protected ServiceSettings (IntPtr javaReference, JniHandleOwnership transfer)
            : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Each cb_ field holds a marshaling delegate built once by its Get...Handler, and each id_
        /// field holds a JNI method ID looked up on first use. Null or IntPtr.Zero means the lookup
        /// has not happened yet.
        /// </summary>
        static Delegate cb_getConnectionTimeOut;
        static Delegate cb_setConnectionTimeOut_I;
        static IntPtr id_getConnectionTimeOut;
        static IntPtr id_setConnectionTimeOut_I;
        static IntPtr id_getInstance;
        static Delegate cb_getLanguage;
        static Delegate cb_setLanguage_Ljava_lang_String_;
        static IntPtr id_getLanguage;
        static IntPtr id_setLanguage_Ljava_lang_String_;
        static Delegate cb_getProtocol;
        static Delegate cb_setProtocol_I;
        static IntPtr id_getProtocol;
        static IntPtr id_setProtocol_I;
        static Delegate cb_getSoTimeOut;
        static Delegate cb_setSoTimeOut_I;
        static IntPtr id_getSoTimeOut;
        static IntPtr id_setSoTimeOut_I;
        static Delegate cb_setApiKey_Ljava_lang_String_;
        static IntPtr id_setApiKey_Ljava_lang_String_;

        /// <summary>
        /// The getter's Register attribute names this handler. The runtime calls it when binding
        /// native methods for a Java-side subclass, and the delegate from
        /// JNINativeWrapper.CreateDelegate is built once and reused.
        /// </summary>
        static Delegate GetGetConnectionTimeOutHandler ()
        {
            if (cb_getConnectionTimeOut == null)
                cb_getConnectionTimeOut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetConnectionTimeOut);
            return cb_getConnectionTimeOut;
        }

        /// <summary>
        /// Java calls this when it invokes the method on a peer. GetObject uses DoNotTransfer
        /// because the Java caller still owns native__this, and reading the virtual property lets a
        /// C# override supply the value.
        /// </summary>
        static int n_GetConnectionTimeOut (IntPtr jnienv, IntPtr native__this)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ConnectionTimeOut;
        }

        static Delegate GetSetConnectionTimeOut_IHandler ()
        {
            if (cb_setConnectionTimeOut_I == null)
                cb_setConnectionTimeOut_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetConnectionTimeOut_I);
            return cb_setConnectionTimeOut_I;
        }

        static void n_SetConnectionTimeOut_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            // The int arrives as a plain value, so it goes straight to the virtual setter with no
            // conversion.
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ConnectionTimeOut = p0;
        }

        /// <summary>
        /// The getter and setter follow the same steps: cache the method ID, then pick virtual or
        /// non-virtual dispatch.
        /// </summary>
        public unsafe virtual int ConnectionTimeOut {
            [global::Android.Runtime.Register ("getConnectionTimeOut", "()I", "GetGetConnectionTimeOutHandler")]
            get {
                if (id_getConnectionTimeOut == IntPtr.Zero)
                    id_getConnectionTimeOut = JNIEnv.GetMethodID (class_ref, "getConnectionTimeOut", "()I");
                // For a plain ServiceSettings, GetType() equals typeof(ServiceSettings), so
                // CallIntMethod dispatches normally. For a C# subclass, the non-virtual call runs
                // the Java implementation itself; a virtual call would come back through the
                // registered handler into the override. This branch looks up its method ID on
                // every call instead of caching it.
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getConnectionTimeOut);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getConnectionTimeOut", "()I"));
            }
            [global::Android.Runtime.Register ("setConnectionTimeOut", "(I)V", "GetSetConnectionTimeOut_IHandler")]
            set {
                if (id_setConnectionTimeOut_I == IntPtr.Zero)
                    id_setConnectionTimeOut_I = JNIEnv.GetMethodID (class_ref, "setConnectionTimeOut", "(I)V");
                // Space is made on the stack for the single int argument; it lives only until the
                // setter returns.
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (value);
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod  (Handle, id_setConnectionTimeOut_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setConnectionTimeOut", "(I)V"), __args);
            }
        }

        /// <summary>
        /// Calls the static Java getInstance and wraps the result. TransferLocalRef hands the
        /// returned local reference to GetObject, which takes charge of releasing it.
        /// </summary>
        public static unsafe Com.Amap.Api.Services.Core.ServiceSettings Instance {
            [global::Android.Runtime.Register ("getInstance", "()Lcom/amap/api/services/core/ServiceSettings;", "GetGetInstanceHandler")]
            get {
                if (id_getInstance == IntPtr.Zero)
                    id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/amap/api/services/core/ServiceSettings;");
                return global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetLanguageHandler ()
        {
            if (cb_getLanguage == null)
                cb_getLanguage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLanguage);
            return cb_getLanguage;
        }

        /// <summary>
        /// The managed string is turned into a new Java string and given back to the Java caller as
        /// its return value.
        /// </summary>
        static IntPtr n_GetLanguage (IntPtr jnienv, IntPtr native__this)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.Language);
        }

        static Delegate GetSetLanguage_Ljava_lang_String_Handler ()
        {
            if (cb_setLanguage_Ljava_lang_String_ == null)
                cb_setLanguage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLanguage_Ljava_lang_String_);
            return cb_setLanguage_Ljava_lang_String_;
        }

        static void n_SetLanguage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer leaves the argument reference with the Java caller; only its text is
            // copied into a managed string.
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Language = p0;
        }

        public unsafe virtual string Language {
            [global::Android.Runtime.Register ("getLanguage", "()Ljava/lang/String;", "GetGetLanguageHandler")]
            get {
                if (id_getLanguage == IntPtr.Zero)
                    id_getLanguage = JNIEnv.GetMethodID (class_ref, "getLanguage", "()Ljava/lang/String;");
                if (GetType () == ThresholdType)
                    return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLanguage), JniHandleOwnership.TransferLocalRef);
                else
                    return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLanguage", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setLanguage", "(Ljava/lang/String;)V", "GetSetLanguage_Ljava_lang_String_Handler")]
            set {
                if (id_setLanguage_Ljava_lang_String_ == IntPtr.Zero)
                    id_setLanguage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLanguage", "(Ljava/lang/String;)V");
                // NewString makes a Java string local reference for the call. Deleting it in
                // finally frees it even if the Java call throws, so repeated sets do not pile up
                // local references.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_value);
                    if (GetType () == ThresholdType)
                        JNIEnv.CallVoidMethod  (Handle, id_setLanguage_Ljava_lang_String_, __args);
                    else
                        JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLanguage", "(Ljava/lang/String;)V"), __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        static Delegate GetGetProtocolHandler ()
        {
            if (cb_getProtocol == null)
                cb_getProtocol = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetProtocol);
            return cb_getProtocol;
        }

        static int n_GetProtocol (IntPtr jnienv, IntPtr native__this)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Protocol;
        }

        static Delegate GetSetProtocol_IHandler ()
        {
            if (cb_setProtocol_I == null)
                cb_setProtocol_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetProtocol_I);
            return cb_setProtocol_I;
        }

        static void n_SetProtocol_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Protocol = p0;
        }

        /// <summary>
        /// Follows the same cache-then-dispatch pattern as ConnectionTimeOut, passing the value
        /// through as a plain int.
        /// </summary>
        public unsafe virtual int Protocol {
            [global::Android.Runtime.Register ("getProtocol", "()I", "GetGetProtocolHandler")]
            get {
                if (id_getProtocol == IntPtr.Zero)
                    id_getProtocol = JNIEnv.GetMethodID (class_ref, "getProtocol", "()I");
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getProtocol);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getProtocol", "()I"));
            }
            [global::Android.Runtime.Register ("setProtocol", "(I)V", "GetSetProtocol_IHandler")]
            set {
                if (id_setProtocol_I == IntPtr.Zero)
                    id_setProtocol_I = JNIEnv.GetMethodID (class_ref, "setProtocol", "(I)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (value);
                // Same exact-type test as the other setters; a subclass goes non-virtual so a C#
                // override is not re-entered from Java.
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod  (Handle, id_setProtocol_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setProtocol", "(I)V"), __args);
            }
        }

        static Delegate GetGetSoTimeOutHandler ()
        {
            if (cb_getSoTimeOut == null)
                cb_getSoTimeOut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSoTimeOut);
            return cb_getSoTimeOut;
        }

        static int n_GetSoTimeOut (IntPtr jnienv, IntPtr native__this)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.SoTimeOut;
        }

        static Delegate GetSetSoTimeOut_IHandler ()
        {
            if (cb_setSoTimeOut_I == null)
                cb_setSoTimeOut_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSoTimeOut_I);
            return cb_setSoTimeOut_I;
        }

        static void n_SetSoTimeOut_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SoTimeOut = p0;
        }

        /// <summary>
        /// Follows the same pattern as ConnectionTimeOut, with its own cached method ID and handler
        /// delegates.
        /// </summary>
        public unsafe virtual int SoTimeOut {
            [global::Android.Runtime.Register ("getSoTimeOut", "()I", "GetGetSoTimeOutHandler")]
            get {
                if (id_getSoTimeOut == IntPtr.Zero)
                    id_getSoTimeOut = JNIEnv.GetMethodID (class_ref, "getSoTimeOut", "()I");
                if (GetType () == ThresholdType)
                    return JNIEnv.CallIntMethod  (Handle, id_getSoTimeOut);
                else
                    return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSoTimeOut", "()I"));
            }
            [global::Android.Runtime.Register ("setSoTimeOut", "(I)V", "GetSetSoTimeOut_IHandler")]
            set {
                if (id_setSoTimeOut_I == IntPtr.Zero)
                    id_setSoTimeOut_I = JNIEnv.GetMethodID (class_ref, "setSoTimeOut", "(I)V");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (value);
                // The stack-allocated argument carries the int value into either dispatch branch.
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod  (Handle, id_setSoTimeOut_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSoTimeOut", "(I)V"), __args);
            }
        }

        static Delegate GetSetApiKey_Ljava_lang_String_Handler ()
        {
            if (cb_setApiKey_Ljava_lang_String_ == null)
                cb_setApiKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetApiKey_Ljava_lang_String_);
            return cb_setApiKey_Ljava_lang_String_;
        }

        /// <summary>
        /// Java calls this to reach a managed override of SetApiKey; the string argument is copied
        /// without taking ownership of its reference.
        /// </summary>
        static void n_SetApiKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            Com.Amap.Api.Services.Core.ServiceSettings __this = global::Java.Lang.Object.GetObject<Com.Amap.Api.Services.Core.ServiceSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetApiKey (p0);
        }

        /// <summary>
        /// The key is exposed as a method with no getter, so managed code can set it but never read
        /// it back through this binding.
        /// </summary>
        [global::Android.Runtime.Register ("setApiKey", "(Ljava/lang/String;)V", "GetSetApiKey_Ljava_lang_String_Handler")]
        public unsafe virtual void SetApiKey (string p0)
        {
            if (id_setApiKey_Ljava_lang_String_ == IntPtr.Zero)
                id_setApiKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setApiKey", "(Ljava/lang/String;)V");
            // Uses the same string lifetime as the Language setter: one local reference is created
            // per call and deleted in finally.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                if (GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod  (Handle, id_setApiKey_Ljava_lang_String_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setApiKey", "(Ljava/lang/String;)V"), __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

    }
}
