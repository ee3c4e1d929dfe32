/*
 * Wraps a Java search-query object so .NET code can build it from two or three strings, read its
 * strings, flags and paging numbers, set some of them, clone it and compare it with another query.
 * Every member forwards to the Java object through JNI. Method IDs are looked up once on the
 * shared class reference and cached in static fields. Each call chooses virtual or nonvirtual
 * dispatch by comparing the runtime type with ThresholdType. The static n_ methods and their
 * Get...Handler factories carry calls the other way, letting Java code reach a managed subclass
 * that overrides these members.
 */
using System;
using Android.Runtime;

namespace Com.Amap.Api.Services.Poisearch {
	public partial class PoiSearch  {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']"
		[global::Android.Runtime.Register ("com/amap/api/services/poisearch/PoiSearch$Query", DoNotGenerateAcw=true)]
		public class Query : global::Java.Lang.Object, global::Java.Lang.ICloneable {
			/// <summary>
			/// Global class reference, filled on the first class_ref read; FindClass takes it by
			/// ref, so the lookup runs only while it is still zero.
			/// </summary>
			static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/amap/api/services/poisearch/PoiSearch$Query", ref java_class_handle);
				}
			}

			/// <summary>
			/// ThresholdClass and ThresholdType mark this binding level: members compare GetType()
			/// with ThresholdType, and when a managed subclass is running they call the Java
			/// implementation on ThresholdClass nonvirtually.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Query); }
			}

			/// <summary>
			/// Used when the runtime wraps an existing Java Query, such as the one returned by
			/// Clone; transfer tells the base whether this wrapper takes over that JNI reference.
			/// </summary>
			protected Query (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached ID of the two-string Java constructor; each constructor signature has its own
			/// field, because the ID depends on the signature.
			/// </summary>
			static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/constructor[@name='PoiSearch.Query' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe Query (string p0, string p1)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Handle is already set when the Java side created this object first and the
				// runtime is now building its managed peer, so no second Java instance is made.
				if (Handle != IntPtr.Zero)
					return;

				// Both strings become JNI local references here and are released in the finally
				// block, whichever branch returns.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					// Two JValue slots on the stack, one per constructor argument, in the order of
					// the Java signature.
					JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (native_p0);
					__args [1] = new JValue (native_p1);
					// Example: for class MyQuery : Query, GetType() is MyQuery, so the instance is
					// created from MyQuery's own registered Java class, which lets Java see its
					// overrides; for a plain new Query("a", "b") this branch is skipped.
					if (GetType () != typeof (Query)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;)V", __args);
						return;
					}

					// Exact-type path: the constructor ID is cached, StartCreateInstance obtains
					// the Java object, SetHandle binds this wrapper to it, and
					// FinishCreateInstance completes construction with the same arguments.
					if (id_ctor_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
						id_ctor_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;)V");
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_, __args);
				} finally {
					// Runs on every path, including the early subclass return and a thrown
					// exception, so neither string reference is left behind.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}

			/// <summary>
			/// Same two-step creation as the two-string constructor, with its own cached ID because
			/// the Java signature takes three strings.
			/// </summary>
			static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/constructor[@name='PoiSearch.Query' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe Query (string p0, string p1, string p2)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// Three local string references, all released in the finally block below.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				IntPtr native_p2 = JNIEnv.NewString (p2);
				try {
					JValue* __args = stackalloc JValue [3];
					__args [0] = new JValue (native_p0);
					__args [1] = new JValue (native_p1);
					__args [2] = new JValue (native_p2);
					// Subclass path, chosen exactly as in the two-string constructor.
					if (GetType () != typeof (Query)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
						return;
					}

					if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
						id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}

			/// <summary>
			/// Delegate cache for the Java-to-managed getCategory callback; GetGetCategoryHandler
			/// builds it once.
			/// </summary>
			static Delegate cb_getCategory;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute on Category's getter. The runtime calls it when
			/// registering native methods for a managed subclass, and JNINativeWrapper wraps
			/// n_GetCategory for the native transition.
			/// </summary>
			static Delegate GetGetCategoryHandler ()
			{
				if (cb_getCategory == null)
					cb_getCategory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCategory);
				return cb_getCategory;
			}

			/// <summary>
			/// Runs when Java calls getCategory on a managed subclass's object. It finds the
			/// managed peer without taking the reference, reads the possibly overridden Category,
			/// and returns the string as a new local reference for Java to own.
			/// </summary>
			static IntPtr n_GetCategory (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.Category);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for getCategory, cached the first time the getter runs.
			/// </summary>
			static IntPtr id_getCategory;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='Category']"
			public virtual unsafe string Category {
				[Register ("getCategory", "()Ljava/lang/String;", "GetGetCategoryHandler")]
				get {
					if (id_getCategory == IntPtr.Zero)
						id_getCategory = JNIEnv.GetMethodID (class_ref, "getCategory", "()Ljava/lang/String;");
					// Example: on a plain Query, GetType() equals ThresholdType, so the call is
					// virtual and reaches any Java override. On a managed subclass, a virtual call
					// would land in n_GetCategory and come back into the override, so the Java
					// base method is called nonvirtually instead, with its ID looked up on every
					// such call.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getCategory), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCategory", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same callback pattern as Category, for City, which has only a getter.
			/// </summary>
			static Delegate cb_getCity;
#pragma warning disable 0169
			static Delegate GetGetCityHandler ()
			{
				if (cb_getCity == null)
					cb_getCity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCity);
				return cb_getCity;
			}

			/// <summary>
			/// The reference to the Java object belongs to the Java caller, hence DoNotTransfer;
			/// the wrapper only borrows it.
			/// </summary>
			static IntPtr n_GetCity (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.City);
			}
#pragma warning restore 0169

			static IntPtr id_getCity;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='City']"
			public virtual unsafe string City {
				[Register ("getCity", "()Ljava/lang/String;", "GetGetCityHandler")]
				get {
					// GetString with TransferLocalRef copies the Java string into a .NET string
					// and releases the returned local reference.
					if (id_getCity == IntPtr.Zero)
						id_getCity = JNIEnv.GetMethodID (class_ref, "getCity", "()Ljava/lang/String;");
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getCity), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCity", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Bridge for getCityLimit; booleans cross JNI as plain values, so no reference
			/// conversion is needed in either direction.
			/// </summary>
			static Delegate cb_getCityLimit;
#pragma warning disable 0169
			static Delegate GetGetCityLimitHandler ()
			{
				if (cb_getCityLimit == null)
					cb_getCityLimit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetCityLimit);
				return cb_getCityLimit;
			}

			static bool n_GetCityLimit (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.CityLimit;
			}
#pragma warning restore 0169

			/// <summary>
			/// Setter callback: when Java passes a bool to setCityLimit on a managed subclass's
			/// object, the call lands here and assigns CityLimit, which reaches any managed
			/// override.
			/// </summary>
			static Delegate cb_setCityLimit_Z;
#pragma warning disable 0169
			static Delegate GetSetCityLimit_ZHandler ()
			{
				if (cb_setCityLimit_Z == null)
					cb_setCityLimit_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetCityLimit_Z);
				return cb_setCityLimit_Z;
			}

			static void n_SetCityLimit_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.CityLimit = p0;
			}
#pragma warning restore 0169

			static IntPtr id_getCityLimit;
			/// <summary>
			/// CityLimit has separate cached IDs for its Java getter and its setter.
			/// </summary>
			static IntPtr id_setCityLimit_Z;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='CityLimit']"
			public virtual unsafe bool CityLimit {
				[Register ("getCityLimit", "()Z", "GetGetCityLimitHandler")]
				get {
					if (id_getCityLimit == IntPtr.Zero)
						id_getCityLimit = JNIEnv.GetMethodID (class_ref, "getCityLimit", "()Z");
					// Dispatch is chosen exactly as in Category, here returning the Java boolean
					// directly.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_getCityLimit);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCityLimit", "()Z"));
				}

				[Register ("setCityLimit", "(Z)V", "GetSetCityLimit_ZHandler")]
				set {
					if (id_setCityLimit_Z == IntPtr.Zero)
						id_setCityLimit_Z = JNIEnv.GetMethodID (class_ref, "setCityLimit", "(Z)V");
					// One JValue holds the bool. No local reference is created, so unlike the
					// QueryLanguage setter there is no try/finally.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setCityLimit_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCityLimit", "(Z)V"), __args);
				}
			}

			/// <summary>
			/// IsRequireSubPois has only a getter here; RequireSubPois(bool) below is a separate
			/// Java method taking a flag.
			/// </summary>
			static Delegate cb_isRequireSubPois;
#pragma warning disable 0169
			static Delegate GetIsRequireSubPoisHandler ()
			{
				if (cb_isRequireSubPois == null)
					cb_isRequireSubPois = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsRequireSubPois);
				return cb_isRequireSubPois;
			}

			static bool n_IsRequireSubPois (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsRequireSubPois;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for isRequireSubPois, looked up the first time the getter runs.
			/// </summary>
			static IntPtr id_isRequireSubPois;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='IsRequireSubPois']"
			public virtual unsafe bool IsRequireSubPois {
				[Register ("isRequireSubPois", "()Z", "GetIsRequireSubPoisHandler")]
				get {
					if (id_isRequireSubPois == IntPtr.Zero)
						id_isRequireSubPois = JNIEnv.GetMethodID (class_ref, "isRequireSubPois", "()Z");
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isRequireSubPois);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isRequireSubPois", "()Z"));
				}
			}

			/// <summary>
			/// PageNum and PageSize follow the CityLimit pattern with ints: get and set callbacks,
			/// two cached IDs, and a single-value JValue in the setter.
			/// </summary>
			static Delegate cb_getPageNum;
#pragma warning disable 0169
			static Delegate GetGetPageNumHandler ()
			{
				if (cb_getPageNum == null)
					cb_getPageNum = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPageNum);
				return cb_getPageNum;
			}

			static int n_GetPageNum (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.PageNum;
			}
#pragma warning restore 0169

			static Delegate cb_setPageNum_I;
#pragma warning disable 0169
			static Delegate GetSetPageNum_IHandler ()
			{
				if (cb_setPageNum_I == null)
					cb_setPageNum_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPageNum_I);
				return cb_setPageNum_I;
			}

			/// <summary>
			/// Whatever int Java passes is assigned unchanged; the managed side does not check its
			/// range.
			/// </summary>
			static void n_SetPageNum_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.PageNum = p0;
			}
#pragma warning restore 0169

			static IntPtr id_getPageNum;
			/// <summary>
			/// Separate IDs for getPageNum and setPageNum, each cached on first use.
			/// </summary>
			static IntPtr id_setPageNum_I;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='PageNum']"
			public virtual unsafe int PageNum {
				[Register ("getPageNum", "()I", "GetGetPageNumHandler")]
				get {
					if (id_getPageNum == IntPtr.Zero)
						id_getPageNum = JNIEnv.GetMethodID (class_ref, "getPageNum", "()I");
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getPageNum);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPageNum", "()I"));
				}

				[Register ("setPageNum", "(I)V", "GetSetPageNum_IHandler")]
				set {
					if (id_setPageNum_I == IntPtr.Zero)
						id_setPageNum_I = JNIEnv.GetMethodID (class_ref, "setPageNum", "(I)V");
					// Nothing here checks the range; the int goes straight to the Java setter as
					// one JValue.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setPageNum_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPageNum", "(I)V"), __args);
				}
			}

			/// <summary>
			/// Same structure as PageNum, for the page size.
			/// </summary>
			static Delegate cb_getPageSize;
#pragma warning disable 0169
			static Delegate GetGetPageSizeHandler ()
			{
				if (cb_getPageSize == null)
					cb_getPageSize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPageSize);
				return cb_getPageSize;
			}

			static int n_GetPageSize (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.PageSize;
			}
#pragma warning restore 0169

			static Delegate cb_setPageSize_I;
#pragma warning disable 0169
			static Delegate GetSetPageSize_IHandler ()
			{
				if (cb_setPageSize_I == null)
					cb_setPageSize_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPageSize_I);
				return cb_setPageSize_I;
			}

			static void n_SetPageSize_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Forwards Java's int to the managed PageSize setter, so an override in a subclass
				// sees every value Java sets.
				__this.PageSize = p0;
			}
#pragma warning restore 0169

			static IntPtr id_getPageSize;
			static IntPtr id_setPageSize_I;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='PageSize']"
			public virtual unsafe int PageSize {
				[Register ("getPageSize", "()I", "GetGetPageSizeHandler")]
				get {
					if (id_getPageSize == IntPtr.Zero)
						id_getPageSize = JNIEnv.GetMethodID (class_ref, "getPageSize", "()I");
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getPageSize);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPageSize", "()I"));
				}

				[Register ("setPageSize", "(I)V", "GetSetPageSize_IHandler")]
				set {
					if (id_setPageSize_I == IntPtr.Zero)
						id_setPageSize_I = JNIEnv.GetMethodID (class_ref, "setPageSize", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setPageSize_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPageSize", "(I)V"), __args);
				}
			}

			/// <summary>
			/// QueryLanguage is protected, so from .NET only subclasses can read or write it; its
			/// callbacks still let Java reach a subclass override.
			/// </summary>
			static Delegate cb_getQueryLanguage;
#pragma warning disable 0169
			static Delegate GetGetQueryLanguageHandler ()
			{
				if (cb_getQueryLanguage == null)
					cb_getQueryLanguage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetQueryLanguage);
				return cb_getQueryLanguage;
			}

			static IntPtr n_GetQueryLanguage (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed value becomes a new Java string whose local reference is returned
				// for Java to own.
				return JNIEnv.NewString (__this.QueryLanguage);
			}
#pragma warning restore 0169

			static Delegate cb_setQueryLanguage_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetQueryLanguage_Ljava_lang_String_Handler ()
			{
				if (cb_setQueryLanguage_Ljava_lang_String_ == null)
					cb_setQueryLanguage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetQueryLanguage_Ljava_lang_String_);
				return cb_setQueryLanguage_Ljava_lang_String_;
			}

			static void n_SetQueryLanguage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// DoNotTransfer: the string reference belongs to the Java caller, so it is copied
				// but not released.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.QueryLanguage = p0;
			}
#pragma warning restore 0169

			/// <summary>
			/// Separate cached IDs for getQueryLanguage and setQueryLanguage.
			/// </summary>
			static IntPtr id_getQueryLanguage;
			static IntPtr id_setQueryLanguage_Ljava_lang_String_;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='QueryLanguage']"
			protected virtual unsafe string QueryLanguage {
				[Register ("getQueryLanguage", "()Ljava/lang/String;", "GetGetQueryLanguageHandler")]
				get {
					if (id_getQueryLanguage == IntPtr.Zero)
						id_getQueryLanguage = JNIEnv.GetMethodID (class_ref, "getQueryLanguage", "()Ljava/lang/String;");
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getQueryLanguage), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getQueryLanguage", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				}

				[Register ("setQueryLanguage", "(Ljava/lang/String;)V", "GetSetQueryLanguage_Ljava_lang_String_Handler")]
				set {
					if (id_setQueryLanguage_Ljava_lang_String_ == IntPtr.Zero)
						id_setQueryLanguage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setQueryLanguage", "(Ljava/lang/String;)V");
					// The new string is a local reference; the try/finally releases it even if the
					// Java call throws.
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JValue* __args = stackalloc JValue [1];
						__args [0] = new JValue (native_value);
						if (GetType () == ThresholdType)
							JNIEnv.CallVoidMethod  (Handle, id_setQueryLanguage_Ljava_lang_String_, __args);
						else
							JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setQueryLanguage", "(Ljava/lang/String;)V"), __args);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Getter-only string property, handled with the same pattern as Category.
			/// </summary>
			static Delegate cb_getQueryString;
#pragma warning disable 0169
			static Delegate GetGetQueryStringHandler ()
			{
				if (cb_getQueryString == null)
					cb_getQueryString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetQueryString);
				return cb_getQueryString;
			}

			static IntPtr n_GetQueryString (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.QueryString);
			}
#pragma warning restore 0169

			static IntPtr id_getQueryString;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/property[@name='QueryString']"
			public virtual unsafe string QueryString {
				[Register ("getQueryString", "()Ljava/lang/String;", "GetGetQueryStringHandler")]
				get {
					if (id_getQueryString == IntPtr.Zero)
						id_getQueryString = JNIEnv.GetMethodID (class_ref, "getQueryString", "()Ljava/lang/String;");
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getQueryString), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getQueryString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Clone callback: Java calling clone on a managed subclass's object receives a local
			/// reference to the managed Clone() result.
			/// </summary>
			static Delegate cb_clone;
#pragma warning disable 0169
			static Delegate GetCloneHandler ()
			{
				if (cb_clone == null)
					cb_clone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Clone);
				return cb_clone;
			}

			static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle gives Java a new local reference to the peer of the returned
				// Query.
				return JNIEnv.ToLocalJniHandle (__this.Clone ());
			}
#pragma warning restore 0169

			/// <summary>
			/// The Java clone method declares a Query return type, and that type is part of the
			/// descriptor used for the ID lookup.
			/// </summary>
			static IntPtr id_clone;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/method[@name='clone' and count(parameter)=0]"
			[Register ("clone", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;", "GetCloneHandler")]
			public virtual unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query Clone ()
			{
				if (id_clone == IntPtr.Zero)
					id_clone = JNIEnv.GetMethodID (class_ref, "clone", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;");
				// The returned reference is wrapped with TransferLocalRef, so the wrapper takes
				// over that local reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (JNIEnv.CallObjectMethod (Handle, id_clone), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clone", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;")), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Callback for queryEquals; it converts both references to managed Query peers before
			/// calling the managed method.
			/// </summary>
			static Delegate cb_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
#pragma warning disable 0169
			static Delegate GetQueryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_Handler ()
			{
				if (cb_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_ == null)
					cb_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_QueryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_);
				return cb_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
			}

			static bool n_QueryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The argument reference also belongs to the Java caller, hence DoNotTransfer here
				// as well.
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query p0 = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.QueryEquals (p0);
			}
#pragma warning restore 0169

			static IntPtr id_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/method[@name='queryEquals' and count(parameter)=1 and parameter[1][@type='com.amap.api.services.poisearch.PoiSearch.Query']]"
			[Register ("queryEquals", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;)Z", "GetQueryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_Handler")]
			public virtual unsafe bool QueryEquals (global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query p0)
			{
				if (id_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_ == IntPtr.Zero)
					id_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_ = JNIEnv.GetMethodID (class_ref, "queryEquals", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;)Z");
				// The comparison itself runs in Java: p0 crosses as its JNI handle, and the result
				// comes back as a plain bool.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				bool __ret;
				// The result is stored in __ret so both dispatch branches share one return.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod  (Handle, id_queryEquals_Lcom_amap_api_services_poisearch_PoiSearch_Query_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "queryEquals", "(Lcom/amap/api/services/poisearch/PoiSearch$Query;)Z"), __args);
				return __ret;
			}

			/// <summary>
			/// Callback for requireSubPois; routes a Java call on a subclass's object to the
			/// managed RequireSubPois.
			/// </summary>
			static Delegate cb_requireSubPois_Z;
#pragma warning disable 0169
			static Delegate GetRequireSubPois_ZHandler ()
			{
				if (cb_requireSubPois_Z == null)
					cb_requireSubPois_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_RequireSubPois_Z);
				return cb_requireSubPois_Z;
			}

			static void n_RequireSubPois_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.RequireSubPois (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the void requireSubPois method.
			/// </summary>
			static IntPtr id_requireSubPois_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.Query']/method[@name='requireSubPois' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("requireSubPois", "(Z)V", "GetRequireSubPois_ZHandler")]
			public virtual unsafe void RequireSubPois (bool p0)
			{
				if (id_requireSubPois_Z == IntPtr.Zero)
					id_requireSubPois_Z = JNIEnv.GetMethodID (class_ref, "requireSubPois", "(Z)V");
				// The flag travels in one JValue; no reference is created, so nothing needs
				// releasing.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_requireSubPois_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "requireSubPois", "(Z)V"), __args);
			}
		}
	}
}
