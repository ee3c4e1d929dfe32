/*
 * Wraps the Java search object, which is built from an Android Context and a Query and holds a
 * current query, search bound and language. It runs searches either synchronously, returning a
 * result or an item, or through the ...Asyn methods, which return nothing. A nested interface and
 * its Invoker let .NET code call any Java listener object. The events at the end build one
 * implementor, pass it to SetOnPoiSearchListener, and add or remove delegates on it. All Java
 * calls follow the pattern also used by Query and SearchBound: a cached class reference and method
 * IDs, with virtual or nonvirtual dispatch depending on whether a managed subclass is running.
 */
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Poisearch {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']"
	[global::Android.Runtime.Register ("com/amap/api/services/poisearch/PoiSearch", DoNotGenerateAcw=true)]
	public partial class PoiSearch : global::Java.Lang.Object {

		/// <summary>
		/// Language-code constants whose values are fixed at compile time; Register links each one
		/// to the Java static field named in it.
		/// </summary>
		[Register ("CHINESE")]
		public const string Chinese = "zh-CN";

		[Register ("ENGLISH")]
		public const string English = "en";

		/// <summary>
		/// Shared class reference for PoiSearch, filled by the first class_ref read and reused by
		/// every method ID lookup below.
		/// </summary>
		static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amap/api/services/poisearch/PoiSearch", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used with ThresholdType by every member. If GetType() is exactly PoiSearch, calls are
		/// virtual; otherwise the Java PoiSearch methods are called nonvirtually on this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PoiSearch); }
		}

		/// <summary>
		/// Activation constructor, used when a Java PoiSearch reference is wrapped rather than
		/// created from .NET.
		/// </summary>
		protected PoiSearch (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Landroid_content_Context_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/constructor[@name='PoiSearch' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amap.api.services.poisearch.PoiSearch.Query']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/amap/api/services/poisearch/PoiSearch$Query;)V", "")]
		public unsafe PoiSearch (global::Android.Content.Context p0, global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// Skips creation when a Java object is already attached, as when the Java side built
			// this instance first.
			if (Handle != IntPtr.Zero)
				return;
			
			// Context and Query cross as their existing JNI handles. No new local references are
			// made, so unlike the string constructors there is no try/finally.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Example: new PoiSearch(ctx, q) takes the cached-constructor path below. An instance
			// of a managed subclass is instead created from that subclass's registered Java class,
			// so Java calls reach its overrides.
			if (GetType () != typeof (PoiSearch)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Lcom/amap/api/services/poisearch/PoiSearch$Query;)V", __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Lcom/amap/api/services/poisearch/PoiSearch$Query;)V", __args);
				return;
			}

			// The constructor ID is cached on first use; SetHandle binds the wrapper between
			// starting and finishing creation.
			if (id_ctor_Landroid_content_Context_Lcom_amap_api_services_poisearch_PoiSearch_Query_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_Lcom_amap_api_services_poisearch_PoiSearch_Query_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Lcom/amap/api/services/poisearch/PoiSearch$Query;)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Lcom_amap_api_services_poisearch_PoiSearch_Query_, __args),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Lcom_amap_api_services_poisearch_PoiSearch_Query_, __args);
		}

		/// <summary>
		/// Callback pair for the Bound property, used when Java calls getBound or setBound on a
		/// managed subclass's object.
		/// </summary>
		static Delegate cb_getBound;
#pragma warning disable 0169
		static Delegate GetGetBoundHandler ()
		{
			if (cb_getBound == null)
				cb_getBound = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBound);
			return cb_getBound;
		}

		static IntPtr n_GetBound (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the peer of the managed Bound value for Java to
			// own.
			return JNIEnv.ToLocalJniHandle (__this.Bound);
		}
#pragma warning restore 0169

		static Delegate cb_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_;
#pragma warning disable 0169
		static Delegate GetSetBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_Handler ()
		{
			if (cb_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_ == null)
				cb_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_);
			return cb_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_;
		}

		static void n_SetBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java's argument is wrapped without taking its reference, then assigned through the
			// property so a managed override runs.
			global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Bound = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Bound has two cached IDs, one for getBound and one for setBound.
		/// </summary>
		static IntPtr id_getBound;
		static IntPtr id_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_;
		// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/property[@name='Bound']"
		public virtual unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound Bound {
			[Register ("getBound", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;", "GetGetBoundHandler")]
			get {
				if (id_getBound == IntPtr.Zero)
					id_getBound = JNIEnv.GetMethodID (class_ref, "getBound", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;");
				// The returned SearchBound reference is wrapped with TransferLocalRef, so the
				// wrapper owns that local reference afterwards.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (JNIEnv.CallObjectMethod (Handle, id_getBound), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBound", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;")), JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setBound", "(Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;)V", "GetSetBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_Handler")]
			set {
				if (id_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_ == IntPtr.Zero)
					id_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_ = JNIEnv.GetMethodID (class_ref, "setBound", "(Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;)V");
				// The bound crosses as its JNI handle in one JValue; nothing is allocated that
				// needs releasing.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBound_Lcom_amap_api_services_poisearch_PoiSearch_SearchBound_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBound", "(Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;)V"), __args);
			}
		}

		/// <summary>
		/// Callback pair for Language. Strings cross as new local references toward Java and as
		/// borrowed ones coming from Java.
		/// </summary>
		static Delegate cb_getLanguage;
#pragma warning disable 0169
		static Delegate GetGetLanguageHandler ()
		{
			if (cb_getLanguage == null)
				cb_getLanguage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLanguage);
			return cb_getLanguage;
		}

		static IntPtr n_GetLanguage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Language);
		}
#pragma warning restore 0169

		static Delegate cb_setLanguage_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetLanguage_Ljava_lang_String_Handler ()
		{
			if (cb_setLanguage_Ljava_lang_String_ == null)
				cb_setLanguage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLanguage_Ljava_lang_String_);
			return cb_setLanguage_Ljava_lang_String_;
		}

		static void n_SetLanguage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Borrowed: the string reference belongs to the Java caller, so it is copied but not
			// released.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Language = p0;
		}
#pragma warning restore 0169

		static IntPtr id_getLanguage;
		static IntPtr id_setLanguage_Ljava_lang_String_;
		// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/property[@name='Language']"
		public virtual unsafe string Language {
			[Register ("getLanguage", "()Ljava/lang/String;", "GetGetLanguageHandler")]
			get {
				if (id_getLanguage == IntPtr.Zero)
					id_getLanguage = JNIEnv.GetMethodID (class_ref, "getLanguage", "()Ljava/lang/String;");
				// Example: for a plain PoiSearch this is a virtual getLanguage call. For a managed
				// subclass, the Java PoiSearch.getLanguage runs nonvirtually, since a virtual call
				// would reach n_GetLanguage and re-enter the override.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getLanguage), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLanguage", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}

			[Register ("setLanguage", "(Ljava/lang/String;)V", "GetSetLanguage_Ljava_lang_String_Handler")]
			set {
				if (id_setLanguage_Ljava_lang_String_ == IntPtr.Zero)
					id_setLanguage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLanguage", "(Ljava/lang/String;)V");
				// The local string reference created here is released in finally, after the Java
				// setter has returned or thrown.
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

		/// <summary>
		/// Callback for getPageLocal, which takes an int and returns a result object.
		/// </summary>
		static Delegate cb_getPageLocal_I;
#pragma warning disable 0169
		static Delegate GetGetPageLocal_IHandler ()
		{
			if (cb_getPageLocal_I == null)
				cb_getPageLocal_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetPageLocal_I);
			return cb_getPageLocal_I;
		}

		static IntPtr n_GetPageLocal_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int from Java is passed straight to the managed GetPageLocal, and its result is
			// returned as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GetPageLocal (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// GetPageLocal is protected, so from .NET only subclasses call it; the page int goes to
		/// Java unchecked.
		/// </summary>
		static IntPtr id_getPageLocal_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='getPageLocal' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getPageLocal", "(I)Lcom/amap/api/services/poisearch/PoiResult;", "GetGetPageLocal_IHandler")]
		protected virtual unsafe global::Com.Amap.Api.Services.Poisearch.PoiResult GetPageLocal (int p0)
		{
			if (id_getPageLocal_I == IntPtr.Zero)
				id_getPageLocal_I = JNIEnv.GetMethodID (class_ref, "getPageLocal", "(I)Lcom/amap/api/services/poisearch/PoiResult;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// The returned result reference is wrapped with TransferLocalRef, so the wrapper takes
			// it over.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiResult> (JNIEnv.CallObjectMethod (Handle, id_getPageLocal_I, __args), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiResult> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPageLocal", "(I)Lcom/amap/api/services/poisearch/PoiResult;"), __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback for getQuery, returning the managed GetQuery() result to Java.
		/// </summary>
		static Delegate cb_getQuery;
#pragma warning disable 0169
		static Delegate GetGetQueryHandler ()
		{
			if (cb_getQuery == null)
				cb_getQuery = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetQuery);
			return cb_getQuery;
		}

		static IntPtr n_GetQuery (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetQuery ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The query is exposed as a method pair, GetQuery and SetQuery, rather than as a property;
		/// both use their own cached IDs.
		/// </summary>
		static IntPtr id_getQuery;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='getQuery' and count(parameter)=0]"
		[Register ("getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;", "GetGetQueryHandler")]
		public virtual unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query GetQuery ()
		{
			if (id_getQuery == IntPtr.Zero)
				id_getQuery = JNIEnv.GetMethodID (class_ref, "getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (JNIEnv.CallObjectMethod (Handle, id_getQuery), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback for searchPOI on a managed subclass's object; the managed result is handed back
		/// as a local reference.
		/// </summary>
		static Delegate cb_searchPOI;
#pragma warning disable 0169
		static Delegate GetSearchPOIHandler ()
		{
			if (cb_searchPOI == null)
				cb_searchPOI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_SearchPOI);
			return cb_searchPOI;
		}

		static IntPtr n_SearchPOI (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SearchPOI ());
		}
#pragma warning restore 0169

		/// <summary>
		/// SearchPOI blocks the calling thread until the Java searchPOI call returns its result.
		/// </summary>
		static IntPtr id_searchPOI;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='searchPOI' and count(parameter)=0]"
		[Register ("searchPOI", "()Lcom/amap/api/services/poisearch/PoiResult;", "GetSearchPOIHandler")]
		public virtual unsafe global::Com.Amap.Api.Services.Poisearch.PoiResult SearchPOI ()
		{
			// Example: calling SearchPOI twice looks up the method ID only once, because the
			// second call finds id_searchPOI already nonzero.
			if (id_searchPOI == IntPtr.Zero)
				id_searchPOI = JNIEnv.GetMethodID (class_ref, "searchPOI", "()Lcom/amap/api/services/poisearch/PoiResult;");
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiResult> (JNIEnv.CallObjectMethod (Handle, id_searchPOI), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiResult> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "searchPOI", "()Lcom/amap/api/services/poisearch/PoiResult;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback for searchPOIAsyn, which takes and returns nothing.
		/// </summary>
		static Delegate cb_searchPOIAsyn;
#pragma warning disable 0169
		static Delegate GetSearchPOIAsynHandler ()
		{
			if (cb_searchPOIAsyn == null)
				cb_searchPOIAsyn = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SearchPOIAsyn);
			return cb_searchPOIAsyn;
		}

		static void n_SearchPOIAsyn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SearchPOIAsyn ();
		}
#pragma warning restore 0169

		/// <summary>
		/// SearchPOIAsyn returns as soon as the Java method returns and gives no value back to its
		/// caller.
		/// </summary>
		static IntPtr id_searchPOIAsyn;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='searchPOIAsyn' and count(parameter)=0]"
		[Register ("searchPOIAsyn", "()V", "GetSearchPOIAsynHandler")]
		public virtual unsafe void SearchPOIAsyn ()
		{
			if (id_searchPOIAsyn == IntPtr.Zero)
				id_searchPOIAsyn = JNIEnv.GetMethodID (class_ref, "searchPOIAsyn", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_searchPOIAsyn);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "searchPOIAsyn", "()V"));
		}

		/// <summary>
		/// Callback for searchPOIId: the Java string is borrowed, the managed SearchPOIId runs, and
		/// its item goes back as a new local reference.
		/// </summary>
		static Delegate cb_searchPOIId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSearchPOIId_Ljava_lang_String_Handler ()
		{
			if (cb_searchPOIId_Ljava_lang_String_ == null)
				cb_searchPOIId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SearchPOIId_Ljava_lang_String_);
			return cb_searchPOIId_Ljava_lang_String_;
		}

		static IntPtr n_SearchPOIId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SearchPOIId (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Single-item lookup by string; the string argument becomes a local reference that is
		/// released in finally.
		/// </summary>
		static IntPtr id_searchPOIId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='searchPOIId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("searchPOIId", "(Ljava/lang/String;)Lcom/amap/api/services/core/PoiItem;", "GetSearchPOIId_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Amap.Api.Services.Core.PoiItem SearchPOIId (string p0)
		{
			if (id_searchPOIId_Ljava_lang_String_ == IntPtr.Zero)
				id_searchPOIId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "searchPOIId", "(Ljava/lang/String;)Lcom/amap/api/services/core/PoiItem;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// The result is held in __ret so the finally block can release the argument string
				// after either dispatch branch.
				global::Com.Amap.Api.Services.Core.PoiItem __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.PoiItem> (JNIEnv.CallObjectMethod (Handle, id_searchPOIId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.PoiItem> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "searchPOIId", "(Ljava/lang/String;)Lcom/amap/api/services/core/PoiItem;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Runs after the return value is captured, and also if the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback for searchPOIIdAsyn; it borrows the Java string and forwards it.
		/// </summary>
		static Delegate cb_searchPOIIdAsyn_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSearchPOIIdAsyn_Ljava_lang_String_Handler ()
		{
			if (cb_searchPOIIdAsyn_Ljava_lang_String_ == null)
				cb_searchPOIIdAsyn_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SearchPOIIdAsyn_Ljava_lang_String_);
			return cb_searchPOIIdAsyn_Ljava_lang_String_;
		}

		static void n_SearchPOIIdAsyn_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SearchPOIIdAsyn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Void counterpart of SearchPOIId, with the same string marshaling and cleanup and no
		/// return value.
		/// </summary>
		static IntPtr id_searchPOIIdAsyn_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='searchPOIIdAsyn' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("searchPOIIdAsyn", "(Ljava/lang/String;)V", "GetSearchPOIIdAsyn_Ljava_lang_String_Handler")]
		public virtual unsafe void SearchPOIIdAsyn (string p0)
		{
			if (id_searchPOIIdAsyn_Ljava_lang_String_ == IntPtr.Zero)
				id_searchPOIIdAsyn_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "searchPOIIdAsyn", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_searchPOIIdAsyn_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "searchPOIIdAsyn", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback for setOnPoiSearchListener: the Java listener reference is wrapped as
		/// IOnPoiSearchListener without taking ownership and passed to the managed method.
		/// </summary>
		static Delegate cb_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_;
#pragma warning disable 0169
		static Delegate GetSetOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_Handler ()
		{
			if (cb_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_ == null)
				cb_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_);
			return cb_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_;
		}

		static void n_SetOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject yields the managed object if the listener is a .NET implementation, or an
			// Invoker around a plain Java listener.
			global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnPoiSearchListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// This is also the setter the events below call to install or clear their implementor, so
		/// direct calls and the events go through this one method.
		/// </summary>
		static IntPtr id_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='setOnPoiSearchListener' and count(parameter)=1 and parameter[1][@type='com.amap.api.services.poisearch.PoiSearch.OnPoiSearchListener']]"
		[Register ("setOnPoiSearchListener", "(Lcom/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener;)V", "GetSetOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_Handler")]
		public virtual unsafe void SetOnPoiSearchListener (global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener p0)
		{
			if (id_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_ == IntPtr.Zero)
				id_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_ = JNIEnv.GetMethodID (class_ref, "setOnPoiSearchListener", "(Lcom/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener;)V");
			JValue* __args = stackalloc JValue [1];
			// The listener crosses as its JNI handle; the events' remove path passes null here to
			// clear the listener.
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setOnPoiSearchListener_Lcom_amap_api_services_poisearch_PoiSearch_OnPoiSearchListener_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnPoiSearchListener", "(Lcom/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener;)V"), __args);
		}

		/// <summary>
		/// Callback pair for setQuery; the Query reference is borrowed and the managed SetQuery
		/// runs.
		/// </summary>
		static Delegate cb_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
#pragma warning disable 0169
		static Delegate GetSetQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_Handler ()
		{
			if (cb_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_ == null)
				cb_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_);
			return cb_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
		}

		static void n_SetQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amap.Api.Services.Poisearch.PoiSearch __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetQuery (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setQuery; the Query's handle is passed directly in one JValue.
		/// </summary>
		static IntPtr id_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/method[@name='setQuery' and count(parameter)=1 and parameter[1][@type='com.amap.api.services.poisearch.PoiSearch.Query']]"
		[Register ("setQuery", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;)V", "GetSetQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_Handler")]
		public virtual unsafe void SetQuery (global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query p0)
		{
			if (id_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_ == IntPtr.Zero)
				id_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_ = JNIEnv.GetMethodID (class_ref, "setQuery", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setQuery_Lcom_amap_api_services_poisearch_PoiSearch_Query_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setQuery", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;)V"), __args);
		}
		
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch']/interface[@name='PoiSearch.OnPoiSearchListener']"
		[Register ("com/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener", "", "Com.Amap.Api.Services.Poisearch.PoiSearch/IOnPoiSearchListenerInvoker")]
		public interface IOnPoiSearchListener : global::Android.Runtime.IJavaObject, IDisposable {
			
			/// <summary>
			/// Register maps this member to the Java onPoiItemSearched and names the Invoker's
			/// handler factory, so a .NET implementation can be called from Java.
			/// </summary>
			[Register ("onPoiItemSearched", "(Lcom/amap/api/services/core/PoiItem;I)V", "GetOnPoiItemSearched_Lcom_amap_api_services_core_PoiItem_IHandler:Com.Amap.Api.Services.Poisearch.PoiSearch/IOnPoiSearchListenerInvoker, amap")]
			void OnPoiItemSearched (global::Com.Amap.Api.Services.Core.PoiItem p0, int p1);

			/// <summary>
			/// Same mapping for onPoiSearched, with a result object and an int.
			/// </summary>
			[Register ("onPoiSearched", "(Lcom/amap/api/services/poisearch/PoiResult;I)V", "GetOnPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_IHandler:Com.Amap.Api.Services.Poisearch.PoiSearch/IOnPoiSearchListenerInvoker, amap")]
			void OnPoiSearched (global::Com.Amap.Api.Services.Poisearch.PoiResult p0, int p1);
			
		}
		
		/// <summary>
		/// Wraps a Java object that implements the listener so .NET code can call it; the runtime
		/// finds this type through the interface's Register attribute.
		/// </summary>
		[global::Android.Runtime.Register ("com/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener", DoNotGenerateAcw=true)]
		internal class IOnPoiSearchListenerInvoker : global::Java.Lang.Object, IOnPoiSearchListener {
			
			/// <summary>
			/// Interface class reference, resolved once when the type is initialized and used only
			/// by Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/amap/api/services/poisearch/PoiSearch$OnPoiSearchListener");

			/// <summary>
			/// Per-instance global reference to the wrapped object's own class, because different
			/// Java implementations have different classes; the method IDs below are per-instance
			/// for the same reason.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed object for the handle; transfer states whether the caller gives
			/// up its reference.
			/// </summary>
			public static IOnPoiSearchListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnPoiSearchListener> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles whose object does not implement the Java interface, naming both
			/// classes in the exception, before the base constructor takes the handle.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.amap.api.services.poisearch.PoiSearch.OnPoiSearchListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference and zeroes it, so a second Dispose does not
			/// delete it again.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs as part of the base call, so an invalid handle throws before any
			/// reference is stored.
			/// </summary>
			public IOnPoiSearchListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference is promoted to a global one that lives until Dispose,
				// then the local one is dropped.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The thresholds here are the object's own class and the Invoker type; the Invoker's
			/// methods always call virtually.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IOnPoiSearchListenerInvoker); }
			}

			/// <summary>
			/// Callback pair used when Java calls onPoiItemSearched on an object that implements
			/// the interface in .NET.
			/// </summary>
			static Delegate cb_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I;
#pragma warning disable 0169
			static Delegate GetOnPoiItemSearched_Lcom_amap_api_services_core_PoiItem_IHandler ()
			{
				if (cb_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I == null)
					cb_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I);
				return cb_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I;
			}

			static void n_OnPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				// Finds the .NET implementation behind the Java peer and the item argument, both
				// borrowed, and forwards the int unchanged.
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Amap.Api.Services.Core.PoiItem p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.PoiItem> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnPoiItemSearched (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Instance field, not static: the ID is looked up on this object's own class_ref.
			/// </summary>
			IntPtr id_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I;
			public unsafe void OnPoiItemSearched (global::Com.Amap.Api.Services.Core.PoiItem p0, int p1)
			{
				if (id_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I == IntPtr.Zero)
					id_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I = JNIEnv.GetMethodID (class_ref, "onPoiItemSearched", "(Lcom/amap/api/services/core/PoiItem;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// Always a virtual call, so the Java object's own implementation runs.
				JNIEnv.CallVoidMethod  (Handle, id_onPoiItemSearched_Lcom_amap_api_services_core_PoiItem_I, __args);
			}

			/// <summary>
			/// Same bridge as above for onPoiSearched, with a result argument.
			/// </summary>
			static Delegate cb_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I;
#pragma warning disable 0169
			static Delegate GetOnPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_IHandler ()
			{
				if (cb_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I == null)
					cb_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I);
				return cb_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I;
			}

			static void n_OnPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Amap.Api.Services.Poisearch.PoiResult p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiResult> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnPoiSearched (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance ID for onPoiSearched, for the same reason as the item callback.
			/// </summary>
			IntPtr id_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I;
			public unsafe void OnPoiSearched (global::Com.Amap.Api.Services.Poisearch.PoiResult p0, int p1)
			{
				if (id_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I == IntPtr.Zero)
					id_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I = JNIEnv.GetMethodID (class_ref, "onPoiSearched", "(Lcom/amap/api/services/poisearch/PoiResult;I)V");
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod  (Handle, id_onPoiSearched_Lcom_amap_api_services_poisearch_PoiResult_I, __args);
			}

		}

		/// <summary>
		/// Weak reference to the one implementor shared by both events; on its own it does not keep
		/// the implementor alive.
		/// </summary>
		WeakReference weak_implementor_SetOnPoiSearchListener;

		/// <summary>
		/// Adding the first handler creates an implementor through
		/// __CreateIOnPoiSearchListenerImplementor and installs it with SetOnPoiSearchListener.
		/// Later handlers, for either event, are added to that same implementor while the weak
		/// reference still finds it.
		/// </summary>
		public event EventHandler<PoiItemSearchedEventArgs> PoiItemSearched {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener, global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor> (
						ref weak_implementor_SetOnPoiSearchListener,
						__CreateIOnPoiSearchListenerImplementor,
						SetOnPoiSearchListener,
						(__h) => __h.OnPoiItemSearchedHandler += value
				);
			}
			// Removes the handler and, when __IsEmpty reports that neither event has handlers
			// left, clears the Java listener by passing null.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener, global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor>(
						ref weak_implementor_SetOnPoiSearchListener,
						global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor.__IsEmpty,
						(__v) => SetOnPoiSearchListener (null),
						(__h) => __h.OnPoiItemSearchedHandler -= value
				);
			}
		}

		/// <summary>
		/// Example: subscribing to PoiItemSearched and then PoiSearched installs one listener.
		/// Unsubscribing only PoiItemSearched keeps it; unsubscribing PoiSearched as well clears
		/// it.
		/// </summary>
		public event EventHandler<PoiSearchedEventArgs> PoiSearched {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener, global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor> (
						ref weak_implementor_SetOnPoiSearchListener,
						__CreateIOnPoiSearchListenerImplementor,
						SetOnPoiSearchListener,
						(__h) => __h.OnPoiSearchedHandler += value
				);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListener, global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor>(
						ref weak_implementor_SetOnPoiSearchListener,
						global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor.__IsEmpty,
						(__v) => SetOnPoiSearchListener (null),
						(__h) => __h.OnPoiSearchedHandler -= value
				);
			}
		}

		/// <summary>
		/// Factory handed to the event helper; it passes this PoiSearch as the sender that every
		/// raised event reports.
		/// </summary>
		global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor __CreateIOnPoiSearchListenerImplementor ()
		{
			return new global::Com.Amap.Api.Services.Poisearch.PoiSearch.IOnPoiSearchListenerImplementor (this);
		}
	}
}
