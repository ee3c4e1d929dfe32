/*
 * Exposes a Java PoiResult object to C# as read-only properties, each of which calls the matching
 * Java getter through JNI. class_ref resolves the Java class and caches its handle in
 * java_class_handle. Each getter looks up its method ID against that class on first use, caches it
 * in its own static field, then invokes it on this instance's Handle. Object results are wrapped
 * with GetObject and list results with JavaList.FromJniHandle, so callers get C# wrappers rather
 * than raw handles.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace Com.Amap.Api.Services.Poisearch
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']"
	[global::Android.Runtime.Register ("com/amap/api/services/poisearch/PoiResult", DoNotGenerateAcw=true)]
	public sealed class PoiResult : global::Java.Lang.Object
	{
		/// <summary>
		/// JNI class handle starts as IntPtr.Zero and is filled in by FindClass the first time
		/// class_ref is read; later reads reuse it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amap/api/services/poisearch/PoiResult", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and C#
		/// type this wrapper stands for, so base-class calls resolve against PoiResult.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PoiResult); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// reference or makes its own.
		/// </summary>
		internal PoiResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Each getter keeps its method ID in a static field like this one; IntPtr.Zero means the
		/// ID has not been looked up yet.
		/// </summary>
		static IntPtr id_getBound;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']/method[@name='getBound' and count(parameter)=0]"
		public unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound Bound {
			[global::Android.Runtime.Register ("getBound", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;", "GetGetBoundHandler")]
			get {
				if (id_getBound == IntPtr.Zero)
					id_getBound = JNIEnv.GetMethodID (class_ref, "getBound", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;");
				// TransferLocalRef hands the local reference returned by CallObjectMethod to the
				// wrapper, so each call does not leave a JNI local reference behind.
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (JNIEnv.CallObjectMethod  (Handle, id_getBound), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getPageCount;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']/method[@name='getPageCount' and count(parameter)=0]"
		public unsafe int PageCount {
			[global::Android.Runtime.Register ("getPageCount", "()I", "GetGetPageCountHandler")]
			get {
				if (id_getPageCount == IntPtr.Zero)
					id_getPageCount = JNIEnv.GetMethodID (class_ref, "getPageCount", "()I");
				// An int comes back as a primitive, so no wrapping or reference ownership is
				// involved.
				return JNIEnv.CallIntMethod (Handle, id_getPageCount);
			}
		}

		static IntPtr id_getPois;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']/method[@name='getPois' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.PoiItem> Pois {
			// The descriptor must match the Java method exactly or GetMethodID fails; here the
			// Java getter returns java.util.ArrayList even though the C# property is IList.
			[global::Android.Runtime.Register ("getPois", "()Ljava/util/ArrayList;", "GetGetPoisHandler")]
			get {
				if (id_getPois == IntPtr.Zero)
					id_getPois = JNIEnv.GetMethodID (class_ref, "getPois", "()Ljava/util/ArrayList;");
				return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.PoiItem>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getPois), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getQuery;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']/method[@name='getQuery' and count(parameter)=0]"
		public unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query Query {
			[global::Android.Runtime.Register ("getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;", "GetGetQueryHandler")]
			get {
				if (id_getQuery == IntPtr.Zero)
					id_getQuery = JNIEnv.GetMethodID (class_ref, "getQuery", "()Lcom/amap/api/services/poisearch/PoiSearch$Query;");
				return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.Query> (JNIEnv.CallObjectMethod  (Handle, id_getQuery), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getSearchSuggestionCitys;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']/method[@name='getSearchSuggestionCitys' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.SuggestionCity> SearchSuggestionCitys {
			// Unlike getPois, this getter is declared as returning java.util.List, so its
			// descriptor uses that type.
			[global::Android.Runtime.Register ("getSearchSuggestionCitys", "()Ljava/util/List;", "GetGetSearchSuggestionCitysHandler")]
			get {
				if (id_getSearchSuggestionCitys == IntPtr.Zero)
					id_getSearchSuggestionCitys = JNIEnv.GetMethodID (class_ref, "getSearchSuggestionCitys", "()Ljava/util/List;");
				return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.SuggestionCity>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getSearchSuggestionCitys), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getSearchSuggestionKeywords;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiResult']/method[@name='getSearchSuggestionKeywords' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<string> SearchSuggestionKeywords {
			[global::Android.Runtime.Register ("getSearchSuggestionKeywords", "()Ljava/util/List;", "GetGetSearchSuggestionKeywordsHandler")]
			get {
				if (id_getSearchSuggestionKeywords == IntPtr.Zero)
					id_getSearchSuggestionKeywords = JNIEnv.GetMethodID (class_ref, "getSearchSuggestionKeywords", "()Ljava/util/List;");
				// JavaList<string> presents the Java list of strings as a C# IList<string>.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getSearchSuggestionKeywords), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
