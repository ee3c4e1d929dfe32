/*
 * Exposes a Java push-management class to managed code through JNI, with calls going in both
 * directions. Each managed member looks up a Java method ID once, caches it in a static field
 * keyed on the cached class reference, and packs its arguments into a stack-allocated JValue
 * array. It then invokes the Java method and converts strings, arrays and returned objects between
 * the two runtimes. For every Java method there is also a cached delegate, returned by the handler
 * named in the Register attribute, and a static n_ callback that Java uses to reach a managed
 * override; it rebuilds managed objects from raw handles and then calls the virtual member.
 * Instances come from the static Instance property, since the only constructor wraps an existing
 * Java reference.
 */
using System;
using System.Text;

using Android.Runtime;

namespace Com.Valbedor.Sdk {
	/// <summary>
	/// Push management class of the lorleto push Android client.
	/// </summary>
	[Register ("com/valbedor/sdk/PushManager", DoNotGenerateAcw = true)]
	public class PushManager : Java.Lang.Object {
		/// <summary>
		/// Holds the Java class reference that FindClass stores on the first read of class_ref; it
		/// stays IntPtr.Zero until then, and later reads reuse it instead of resolving the class
		/// again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup in this class goes through this property, so the Java class name
		/// string must match the Register attribute on the class exactly, or every member fails on
		/// first use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/valbedor/sdk/PushManager", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class that the nonvirtual branch of each member targets when the managed object
		/// is a subclass; returning class_ref means that branch always runs the Java PushManager
		/// implementation itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every member: when they are equal the object is exactly
		/// PushManager, and an ordinary virtual JNI call is enough.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PushManager); }
		}

		/// <summary>
		/// Wraps an existing Java object handle rather than creating a Java object; transfer tells
		/// the base class whether it takes over the reference (TransferLocalRef releases the
		/// caller's local ref) or leaves it alone (DoNotTransfer).
		/// </summary>
		protected PushManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI static method ID for getInstance; IntPtr.Zero means it has not been looked up
		/// yet.
		/// </summary>
		static IntPtr id_getInstance;
		/// <summary>
		/// Gets the global push instance on behalf of the class object.
		/// </summary>
		/// <value>Global push instance on behalf of the class object</value>
		public static PushManager Instance {
			[Register (
			 "getInstance",
			 "()Lcom/valbedor/sdk/PushManager;",
			 "GetGetInstanceHandler")]
			get {
				// Lazy lookup on first read. Two threads racing here may both call
				// GetStaticMethodID, but JNI returns the same ID for the same class and signature,
				// so the outcome is unaffected.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/valbedor/sdk/PushManager;");
				// The static call returns a new local reference; TransferLocalRef lets GetObject
				// wrap it and then release it, so repeated reads of Instance do not pile up local
				// references on the current thread.
				return GetObject<PushManager> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate, built on first request and then reused; keeping it in a static
		/// field also keeps it reachable for as long as Java may call through it.
		/// </summary>
		static Delegate cb_getVerifyCode;
		/// <summary>
		/// Named as the handler in the Register attribute on VerifyCode's getter; the runtime calls
		/// it to get the delegate that lets Java reach a managed override of VerifyCode.
		/// </summary>
		static Delegate GetGetVerifyCodeHandler ()
		{
			// CreateDelegate wraps n_GetVerifyCode for the native boundary; the cast fixes its
			// shape as (env, this) returning a handle, matching the Java signature
			// ()Ljava/lang/String;.
			if (cb_getVerifyCode == null)
				cb_getVerifyCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVerifyCode);
			return cb_getVerifyCode;
		}

		/// <summary>
		/// Java-to-managed entry point: it turns raw handles into managed objects, calls the
		/// virtual property so any override runs, and turns the result back into a handle.
		/// </summary>
		static IntPtr n_GetVerifyCode (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this handle belongs to the calling Java frame; the wrapper
			// must not delete it.
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string becomes a new Java local reference that is returned to Java,
			// whose frame then owns it.
			return JNIEnv.NewString (__this.VerifyCode);
		}

		/// <summary>
		/// Cached instance method ID for getVerifyCode, filled on the first read of VerifyCode.
		/// </summary>
		static IntPtr id_getVerifyCode;
		/// <summary>
		/// Gets the current app verify code.
		/// </summary>
		/// <value>The verify code.</value>
		public virtual string VerifyCode {
			[Register ("getVerifyCode", "()Ljava/lang/String;", "GetGetVerifyCodeHandler")]
			get {
				if (id_getVerifyCode == IntPtr.Zero)
					id_getVerifyCode = JNIEnv.GetMethodID (class_ref, "getVerifyCode", "()Ljava/lang/String;");
				// Example: for a managed subclass that overrides VerifyCode and calls base, a
				// virtual Java call would dispatch back through n_GetVerifyCode into the override
				// and loop. The nonvirtual call on ThresholdClass runs Java's own getVerifyCode
				// instead. That branch looks the method ID up again on each call instead of using
				// the cached field.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVerifyCode), Android.Runtime.JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVerifyCode", "()Ljava/lang/String;")), Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed BindAlias override, built once by the
		/// handler below.
		/// </summary>
		static Delegate cb_bindAlias_Landroid_content_Context_Ljava_lang_String_;
		static Delegate GetBindAlias_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			if (cb_bindAlias_Landroid_content_Context_Ljava_lang_String_ == null)
				cb_bindAlias_Landroid_content_Context_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_BindAlias_Landroid_content_Context_Ljava_lang_String_);
			return cb_bindAlias_Landroid_content_Context_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback Java uses when BindAlias is overridden in managed code; every incoming
		/// reference is borrowed from the Java caller.
		/// </summary>
		static bool n_BindAlias_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Context handle without taking ownership, for the same reason as
			// the this handle.
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string; DoNotTransfer leaves the caller's
			// reference intact.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.BindAlias (p0, p1);
		}

		/// <summary>
		/// Cached method ID for bindAlias, shared by every PushManager instance.
		/// </summary>
		static IntPtr id_bindAlias_Landroid_content_Context_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='bindAlias' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("bindAlias", "(Landroid/content/Context;Ljava/lang/String;)Z", "GetBindAlias_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual unsafe bool BindAlias (global::Android.Content.Context p0, string p1)
		{
			// The ID is resolved against class_ref, so it refers to the Java PushManager
			// declaration even when called on a subclass.
			if (id_bindAlias_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
				id_bindAlias_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "bindAlias", "(Landroid/content/Context;Ljava/lang/String;)Z");
			// Creates a Java string local reference for p1 before the try block, so the finally
			// block only ever deletes a reference that was actually created.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Two stack slots in the same order as the JNI signature: the Context first, then
				// the string; the memory disappears on return, so nothing needs pinning or
				// freeing.
				JValue* __args = stackalloc JValue [2];
				// Passes the Context's Java handle; no copy of the object is made.
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				bool __ret;
				// Same dispatch rule as VerifyCode: exact type uses the cached ID with a virtual
				// call, a subclass uses a nonvirtual call so a managed override is not re-entered.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_bindAlias_Landroid_content_Context_Ljava_lang_String_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "bindAlias", "(Landroid/content/Context;Ljava/lang/String;)Z"), __args);
				return __ret;
			} finally {
				// Runs even when the Java call throws, so the string local reference is released.
				// JNI local reference tables are bounded, and a thread that calls this repeatedly
				// without returning to Java would otherwise exhaust it.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed GetClientid override.
		/// </summary>
		static Delegate cb_getClientid_Landroid_content_Context_;
		static Delegate GetGetClientid_Landroid_content_Context_Handler ()
		{
			if (cb_getClientid_Landroid_content_Context_ == null)
				cb_getClientid_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetClientid_Landroid_content_Context_);
			return cb_getClientid_Landroid_content_Context_;
		}

		static IntPtr n_GetClientid_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a new local Java string handed back to the Java caller.
			return JNIEnv.NewString (__this.GetClientid (p0));
		}

		/// <summary>
		/// Cached method ID for getClientid.
		/// </summary>
		static IntPtr id_getClientid_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='getClientid' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getClientid", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetClientid_Landroid_content_Context_Handler")]
		public virtual unsafe string GetClientid (global::Android.Content.Context p0)
		{
			if (id_getClientid_Landroid_content_Context_ == IntPtr.Zero)
				id_getClientid_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getClientid", "(Landroid/content/Context;)Ljava/lang/String;");
			// A single slot holds the Context, the only argument in the signature.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			string __ret;
			// In either branch the returned Java string is a local reference; TransferLocalRef
			// lets GetString convert it and then free it, so only the managed copy remains.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getClientid_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getClientid", "(Landroid/content/Context;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed GetVersion override.
		/// </summary>
		static Delegate cb_getVersion_Landroid_content_Context_;
		static Delegate GetGetVersion_Landroid_content_Context_Handler ()
		{
			if (cb_getVersion_Landroid_content_Context_ == null)
				cb_getVersion_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetVersion_Landroid_content_Context_);
			return cb_getVersion_Landroid_content_Context_;
		}

		/// <summary>
		/// Same shape as the GetClientid callback: it borrows the Context, calls the virtual method
		/// and returns a new Java string.
		/// </summary>
		static IntPtr n_GetVersion_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetVersion (p0));
		}

		/// <summary>
		/// Cached method ID for getVersion.
		/// </summary>
		static IntPtr id_getVersion_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='getVersion' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getVersion", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetVersion_Landroid_content_Context_Handler")]
		public virtual unsafe string GetVersion (global::Android.Content.Context p0)
		{
			if (id_getVersion_Landroid_content_Context_ == IntPtr.Zero)
				id_getVersion_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getVersion", "(Landroid/content/Context;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			string __ret;
			// The result is converted the same way as in GetClientid; the local reference is
			// released after the managed string is built.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getVersion_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVersion", "(Landroid/content/Context;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed Initialize override.
		/// </summary>
		static Delegate cb_initialize_Landroid_content_Context_;
		static Delegate GetInitialize_Landroid_content_Context_Handler ()
		{
			if (cb_initialize_Landroid_content_Context_ == null)
				cb_initialize_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Initialize_Landroid_content_Context_);
			return cb_initialize_Landroid_content_Context_;
		}

		/// <summary>
		/// Unwraps the borrowed this and Context handles and forwards them to the virtual
		/// Initialize; there is no result to convert back.
		/// </summary>
		static void n_Initialize_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Initialize (p0);
		}

		/// <summary>
		/// Cached method ID for initialize.
		/// </summary>
		static IntPtr id_initialize_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='initialize' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("initialize", "(Landroid/content/Context;)V", "GetInitialize_Landroid_content_Context_Handler")]
		public virtual unsafe void Initialize (global::Android.Content.Context p0)
		{
			if (id_initialize_Landroid_content_Context_ == IntPtr.Zero)
				id_initialize_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "initialize", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Void calls have no result to convert, but the same exact-type test decides between
			// virtual and nonvirtual dispatch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_initialize_Landroid_content_Context_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "initialize", "(Landroid/content/Context;)V"), __args);
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed IsPushTurnedOn override.
		/// </summary>
		static Delegate cb_isPushTurnedOn_Landroid_content_Context_;
		static Delegate GetIsPushTurnedOn_Landroid_content_Context_Handler ()
		{
			if (cb_isPushTurnedOn_Landroid_content_Context_ == null)
				cb_isPushTurnedOn_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsPushTurnedOn_Landroid_content_Context_);
			return cb_isPushTurnedOn_Landroid_content_Context_;
		}

		/// <summary>
		/// A JNI boolean maps straight to a managed bool, so the result is returned without
		/// conversion.
		/// </summary>
		static bool n_IsPushTurnedOn_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.IsPushTurnedOn (p0);
		}

		/// <summary>
		/// Cached method ID for isPushTurnedOn.
		/// </summary>
		static IntPtr id_isPushTurnedOn_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='isPushTurnedOn' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isPushTurnedOn", "(Landroid/content/Context;)Z", "GetIsPushTurnedOn_Landroid_content_Context_Handler")]
		public virtual unsafe bool IsPushTurnedOn (global::Android.Content.Context p0)
		{
			if (id_isPushTurnedOn_Landroid_content_Context_ == IntPtr.Zero)
				id_isPushTurnedOn_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "isPushTurnedOn", "(Landroid/content/Context;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			bool __ret;
			// CallBooleanMethod matches the Z return type; using a different Call variant would
			// read the wrong return type.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod (Handle, id_isPushTurnedOn_Landroid_content_Context_, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isPushTurnedOn", "(Landroid/content/Context;)Z"), __args);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed SendFeedbackMessage override.
		/// </summary>
		static Delegate cb_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I;
		static Delegate GetSendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_IHandler ()
		{
			if (cb_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I == null)
				cb_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, bool>) n_SendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I);
			return cb_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts the Context and both strings from borrowed handles; p3 is forwarded unchanged.
		/// </summary>
		static bool n_SendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, int p3)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			return __this.SendFeedbackMessage (p0, p1, p2, p3);
		}

		/// <summary>
		/// Cached method ID for sendFeedbackMessage.
		/// </summary>
		static IntPtr id_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='sendFeedbackMessage' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int']]"
		[Register ("sendFeedbackMessage", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;I)Z", "GetSendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_IHandler")]
		public virtual unsafe bool SendFeedbackMessage (global::Android.Content.Context p0, string p1, string p2, int p3)
		{
			if (id_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I == IntPtr.Zero)
				id_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "sendFeedbackMessage", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;I)Z");
			// Two Java local strings are created here, one per string argument; both are deleted
			// in the finally block below.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Four slots in signature order: Context, first string, second string, then the
				// int.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				// Primitive ints go into the JValue by value; no conversion or cleanup is needed
				// for them.
				__args [3] = new JValue (p3);
				bool __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_sendFeedbackMessage_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_I, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendFeedbackMessage", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;I)Z"), __args);
				return __ret;
			} finally {
				// Both string references are deleted whether the call returned or threw.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed SendMessage override.
		/// </summary>
		static Delegate cb_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB;
		static Delegate GetSendMessage_Landroid_content_Context_Ljava_lang_String_arrayBHandler ()
		{
			if (cb_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB == null)
				cb_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_SendMessage_Landroid_content_Context_Ljava_lang_String_arrayB);
			return cb_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB;
		}

		static bool n_SendMessage_Landroid_content_Context_Ljava_lang_String_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java byte array into a new managed array, so the override works
			// on a copy rather than on the Java array itself.
			byte[] p2 = (byte[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendMessage (p0, p1, p2);
			// Copies the managed bytes back after the override runs, so any change it made to p2
			// reaches the Java caller; a null array is skipped because there is nothing to copy.
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
			return __ret;
		}

		/// <summary>
		/// Cached method ID for sendMessage.
		/// </summary>
		static IntPtr id_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='sendMessage' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='byte[]']]"
		[Register ("sendMessage", "(Landroid/content/Context;Ljava/lang/String;[B)Z", "GetSendMessage_Landroid_content_Context_Ljava_lang_String_arrayBHandler")]
		public virtual unsafe bool SendMessage (global::Android.Content.Context p0, string p1, byte[] p2)
		{
			if (id_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB == IntPtr.Zero)
				id_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB = JNIEnv.GetMethodID (class_ref, "sendMessage", "(Landroid/content/Context;Ljava/lang/String;[B)Z");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// NewArray copies p2 into a new Java byte array; the Java method sees that copy, not
			// the managed array.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				bool __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_sendMessage_Landroid_content_Context_Ljava_lang_String_arrayB, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendMessage", "(Landroid/content/Context;Ljava/lang/String;[B)Z"), __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// Only for a non-null p2: the Java array is copied back into p2 before it is
				// deleted, so bytes the Java method changed show up in the caller's array. The
				// order matters, since the copy needs the reference still alive.
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed SetHeartbeatInterval override.
		/// </summary>
		static Delegate cb_setHeartbeatInterval_Landroid_content_Context_I;
		static Delegate GetSetHeartbeatInterval_Landroid_content_Context_IHandler ()
		{
			if (cb_setHeartbeatInterval_Landroid_content_Context_I == null)
				cb_setHeartbeatInterval_Landroid_content_Context_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, bool>) n_SetHeartbeatInterval_Landroid_content_Context_I);
			return cb_setHeartbeatInterval_Landroid_content_Context_I;
		}

		/// <summary>
		/// Only the Context needs unwrapping; p1 arrives as a plain int and is forwarded as is.
		/// </summary>
		static bool n_SetHeartbeatInterval_Landroid_content_Context_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SetHeartbeatInterval (p0, p1);
		}

		/// <summary>
		/// Cached method ID for setHeartbeatInterval.
		/// </summary>
		static IntPtr id_setHeartbeatInterval_Landroid_content_Context_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='setHeartbeatInterval' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("setHeartbeatInterval", "(Landroid/content/Context;I)Z", "GetSetHeartbeatInterval_Landroid_content_Context_IHandler")]
		public virtual unsafe bool SetHeartbeatInterval (global::Android.Content.Context p0, int p1)
		{
			if (id_setHeartbeatInterval_Landroid_content_Context_I == IntPtr.Zero)
				id_setHeartbeatInterval_Landroid_content_Context_I = JNIEnv.GetMethodID (class_ref, "setHeartbeatInterval", "(Landroid/content/Context;I)Z");
			// Two slots: the Context, then the int, matching (Landroid/content/Context;I)Z.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod (Handle, id_setHeartbeatInterval_Landroid_content_Context_I, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeartbeatInterval", "(Landroid/content/Context;I)Z"), __args);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed SetSilentTime override.
		/// </summary>
		static Delegate cb_setSilentTime_Landroid_content_Context_II;
		static Delegate GetSetSilentTime_Landroid_content_Context_IIHandler ()
		{
			if (cb_setSilentTime_Landroid_content_Context_II == null)
				cb_setSilentTime_Landroid_content_Context_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int, bool>) n_SetSilentTime_Landroid_content_Context_II);
			return cb_setSilentTime_Landroid_content_Context_II;
		}

		/// <summary>
		/// Both int arguments are forwarded in the order Java passed them; swapping p1 and p2
		/// anywhere in this chain would silently change meaning.
		/// </summary>
		static bool n_SetSilentTime_Landroid_content_Context_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SetSilentTime (p0, p1, p2);
		}

		/// <summary>
		/// Cached method ID for setSilentTime.
		/// </summary>
		static IntPtr id_setSilentTime_Landroid_content_Context_II;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='setSilentTime' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("setSilentTime", "(Landroid/content/Context;II)Z", "GetSetSilentTime_Landroid_content_Context_IIHandler")]
		public virtual unsafe bool SetSilentTime (global::Android.Content.Context p0, int p1, int p2)
		{
			if (id_setSilentTime_Landroid_content_Context_II == IntPtr.Zero)
				id_setSilentTime_Landroid_content_Context_II = JNIEnv.GetMethodID (class_ref, "setSilentTime", "(Landroid/content/Context;II)Z");
			// Three slots in signature order: the Context, then p1, then p2, matching the II in
			// the signature.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod (Handle, id_setSilentTime_Landroid_content_Context_II, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSilentTime", "(Landroid/content/Context;II)Z"), __args);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed SetSocketTimeout override.
		/// </summary>
		static Delegate cb_setSocketTimeout_Landroid_content_Context_I;
		static Delegate GetSetSocketTimeout_Landroid_content_Context_IHandler ()
		{
			if (cb_setSocketTimeout_Landroid_content_Context_I == null)
				cb_setSocketTimeout_Landroid_content_Context_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, bool>) n_SetSocketTimeout_Landroid_content_Context_I);
			return cb_setSocketTimeout_Landroid_content_Context_I;
		}

		/// <summary>
		/// Same pattern as the heartbeat callback: it unwraps the borrowed Context and passes the
		/// int through.
		/// </summary>
		static bool n_SetSocketTimeout_Landroid_content_Context_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.SetSocketTimeout (p0, p1);
		}

		/// <summary>
		/// Cached method ID for setSocketTimeout.
		/// </summary>
		static IntPtr id_setSocketTimeout_Landroid_content_Context_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='setSocketTimeout' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[Register ("setSocketTimeout", "(Landroid/content/Context;I)Z", "GetSetSocketTimeout_Landroid_content_Context_IHandler")]
		public virtual unsafe bool SetSocketTimeout (global::Android.Content.Context p0, int p1)
		{
			if (id_setSocketTimeout_Landroid_content_Context_I == IntPtr.Zero)
				id_setSocketTimeout_Landroid_content_Context_I = JNIEnv.GetMethodID (class_ref, "setSocketTimeout", "(Landroid/content/Context;I)Z");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			bool __ret;
			// Returns the Java boolean unchanged; no value checking happens on the managed side.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod (Handle, id_setSocketTimeout_Landroid_content_Context_I, __args);
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSocketTimeout", "(Landroid/content/Context;I)Z"), __args);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed SetTag override.
		/// </summary>
		static Delegate cb_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_;
		static Delegate GetSetTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_Handler ()
		{
			if (cb_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_ == null)
				cb_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_SetTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_);
			return cb_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_;
		}

		static int n_SetTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed Tag array of wrappers for the Java array's elements,
			// without taking ownership of the array reference.
			global::Com.Valbedor.Sdk.Tag[] p1 = (global::Com.Valbedor.Sdk.Tag[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Valbedor.Sdk.Tag));
			int __ret = __this.SetTag (p0, p1);
			if (p1 != null)
				JNIEnv.CopyArray<global::Com.Valbedor.Sdk.Tag> (p1, native_p1);
			return __ret;
		}

		/// <summary>
		/// Cached method ID for setTag.
		/// </summary>
		static IntPtr id_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='setTag' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.valbedor.sdk.Tag[]']]"
		[Register ("setTag", "(Landroid/content/Context;[Lcom/valbedor/sdk/Tag;)I", "GetSetTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_Handler")]
		public virtual unsafe int SetTag (global::Android.Content.Context p0, global::Com.Valbedor.Sdk.Tag[] p1)
		{
			if (id_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_ == IntPtr.Zero)
				id_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_ = JNIEnv.GetMethodID (class_ref, "setTag", "(Landroid/content/Context;[Lcom/valbedor/sdk/Tag;)I");
			// NewArray builds a Java Tag array from the managed elements' handles; the Java method
			// receives that array, not p1 itself.
			IntPtr native_p1 = JNIEnv.NewArray<global::Com.Valbedor.Sdk.Tag> (p1);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				int __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallIntMethod (Handle, id_setTag_Landroid_content_Context_arrayLcom_valbedor_sdk_Tag_, __args);
				else
					__ret = JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTag", "(Landroid/content/Context;[Lcom/valbedor/sdk/Tag;)I"), __args);
				return __ret;
			} finally {
				// Only for a non-null p1: Java-side element changes are copied back into p1, then
				// the array local reference is deleted, in that order.
				if (p1 != null) {
					JNIEnv.CopyArray<global::Com.Valbedor.Sdk.Tag> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed StopService override.
		/// </summary>
		static Delegate cb_stopService_Landroid_content_Context_;
		static Delegate GetStopService_Landroid_content_Context_Handler ()
		{
			if (cb_stopService_Landroid_content_Context_ == null)
				cb_stopService_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StopService_Landroid_content_Context_);
			return cb_stopService_Landroid_content_Context_;
		}

		/// <summary>
		/// Void callback: it unwraps the borrowed handles and calls the virtual StopService.
		/// </summary>
		static void n_StopService_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StopService (p0);
		}

		/// <summary>
		/// Cached method ID for stopService.
		/// </summary>
		static IntPtr id_stopService_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='stopService' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("stopService", "(Landroid/content/Context;)V", "GetStopService_Landroid_content_Context_Handler")]
		public virtual unsafe void StopService (global::Android.Content.Context p0)
		{
			if (id_stopService_Landroid_content_Context_ == IntPtr.Zero)
				id_stopService_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "stopService", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// Same exact-type dispatch test as the other void members.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_stopService_Landroid_content_Context_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopService", "(Landroid/content/Context;)V"), __args);
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed TurnOffPush override.
		/// </summary>
		static Delegate cb_turnOffPush_Landroid_content_Context_;
		static Delegate GetTurnOffPush_Landroid_content_Context_Handler ()
		{
			if (cb_turnOffPush_Landroid_content_Context_ == null)
				cb_turnOffPush_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TurnOffPush_Landroid_content_Context_);
			return cb_turnOffPush_Landroid_content_Context_;
		}

		/// <summary>
		/// Forwards the borrowed Context to the virtual TurnOffPush; nothing is returned.
		/// </summary>
		static void n_TurnOffPush_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TurnOffPush (p0);
		}

		/// <summary>
		/// Cached method ID for turnOffPush.
		/// </summary>
		static IntPtr id_turnOffPush_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='turnOffPush' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("turnOffPush", "(Landroid/content/Context;)V", "GetTurnOffPush_Landroid_content_Context_Handler")]
		public virtual unsafe void TurnOffPush (global::Android.Content.Context p0)
		{
			if (id_turnOffPush_Landroid_content_Context_ == IntPtr.Zero)
				id_turnOffPush_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "turnOffPush", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_turnOffPush_Landroid_content_Context_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "turnOffPush", "(Landroid/content/Context;)V"), __args);
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed TurnOnPush override.
		/// </summary>
		static Delegate cb_turnOnPush_Landroid_content_Context_;
		static Delegate GetTurnOnPush_Landroid_content_Context_Handler ()
		{
			if (cb_turnOnPush_Landroid_content_Context_ == null)
				cb_turnOnPush_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TurnOnPush_Landroid_content_Context_);
			return cb_turnOnPush_Landroid_content_Context_;
		}

		/// <summary>
		/// Mirrors the TurnOffPush callback for the turnOnPush Java method.
		/// </summary>
		static void n_TurnOnPush_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TurnOnPush (p0);
		}

		/// <summary>
		/// Cached method ID for turnOnPush.
		/// </summary>
		static IntPtr id_turnOnPush_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='turnOnPush' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("turnOnPush", "(Landroid/content/Context;)V", "GetTurnOnPush_Landroid_content_Context_Handler")]
		public virtual unsafe void TurnOnPush (global::Android.Content.Context p0)
		{
			if (id_turnOnPush_Landroid_content_Context_ == IntPtr.Zero)
				id_turnOnPush_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "turnOnPush", "(Landroid/content/Context;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_turnOnPush_Landroid_content_Context_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "turnOnPush", "(Landroid/content/Context;)V"), __args);
		}

		/// <summary>
		/// Cached delegate for Java calls into a managed UnBindAlias override.
		/// </summary>
		static Delegate cb_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z;
		static Delegate GetUnBindAlias_Landroid_content_Context_Ljava_lang_String_ZHandler ()
		{
			if (cb_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z == null)
				cb_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool, bool>) n_UnBindAlias_Landroid_content_Context_Ljava_lang_String_Z);
			return cb_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Converts the borrowed Context and string; the boolean p2 is forwarded as is.
		/// </summary>
		static bool n_UnBindAlias_Landroid_content_Context_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			PushManager __this = GetObject<PushManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.UnBindAlias (p0, p1, p2);
		}

		/// <summary>
		/// Cached method ID for unBindAlias.
		/// </summary>
		static IntPtr id_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.valbedor.sdk']/class[@name='PushManager']/method[@name='unBindAlias' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("unBindAlias", "(Landroid/content/Context;Ljava/lang/String;Z)Z", "GetUnBindAlias_Landroid_content_Context_Ljava_lang_String_ZHandler")]
		public virtual unsafe bool UnBindAlias (global::Android.Content.Context p0, string p1, bool p2)
		{
			if (id_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z == IntPtr.Zero)
				id_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "unBindAlias", "(Landroid/content/Context;Ljava/lang/String;Z)Z");
			// Creates the Java string for p1 before the try block; it is deleted in the finally
			// block on every exit path.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// The bool goes into the third slot by value, matching the Z parameter in the
				// signature.
				__args [2] = new JValue (p2);
				bool __ret;
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod (Handle, id_unBindAlias_Landroid_content_Context_Ljava_lang_String_Z, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "unBindAlias", "(Landroid/content/Context;Ljava/lang/String;Z)Z"), __args);
				return __ret;
			} finally {
				// Frees the string local reference even if the Java call threw, the same cleanup
				// as in BindAlias.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}
	}
}
