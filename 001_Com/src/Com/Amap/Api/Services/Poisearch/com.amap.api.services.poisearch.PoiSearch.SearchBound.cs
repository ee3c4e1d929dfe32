/*
 * Wraps a Java search-area object and exposes its shape name, center, corner points, polygon list,
 * range, sort flag and metre spans as read-only properties, plus a Clone. It can be built from a
 * point list, from two points, or from a point with an int and an optional bool. It follows the
 * same JNI pattern as Query: a lazily found class reference, lazily cached method IDs, virtual or
 * nonvirtual dispatch chosen by comparing GetType() with ThresholdType, and n_ callbacks with
 * handler factories that let Java call overrides in a managed subclass. The four shape-name
 * constants carry their values as compile-time strings.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Amap.Api.Services.Poisearch {

	public partial class PoiSearch  {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']"
		[global::Android.Runtime.Register ("com/amap/api/services/poisearch/PoiSearch$SearchBound", DoNotGenerateAcw=true)]
		public class SearchBound : global::Java.Lang.Object, global::Java.Lang.ICloneable {

			/// <summary>
			/// Register ties each constant to the Java static field named in it; as C# consts,
			/// their values are copied into calling code at compile time.
			/// </summary>
			[Register ("BOUND_SHAPE")]
			public const string BoundShape = "Bound";

			[Register ("ELLIPSE_SHAPE")]
			public const string EllipseShape = "Ellipse";

			[Register ("POLYGON_SHAPE")]
			public const string PolygonShape = "Polygon";

			[Register ("RECTANGLE_SHAPE")]
			public const string RectangleShape = "Rectangle";

			/// <summary>
			/// Global class reference for SearchBound, filled on the first class_ref read and
			/// reused for every method ID lookup.
			/// </summary>
			static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/amap/api/services/poisearch/PoiSearch$SearchBound", ref java_class_handle);
				}
			}

			/// <summary>
			/// Members compare GetType() with ThresholdType; when a managed subclass is running,
			/// they call these Java methods on ThresholdClass nonvirtually.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (SearchBound); }
			}

			/// <summary>
			/// Activation constructor, used when an existing Java SearchBound is wrapped, such as
			/// the result of Clone.
			/// </summary>
			protected SearchBound (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached ID of the list constructor; each SearchBound constructor signature has its
			/// own field.
			/// </summary>
			static IntPtr id_ctor_Ljava_util_List_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/constructor[@name='PoiSearch.SearchBound' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.amap.api.services.core.LatLonPoint&gt;']]"
			[Register (".ctor", "(Ljava/util/List;)V", "")]
			public unsafe SearchBound (System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.LatLonPoint> p0)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a Java object is already attached to this wrapper.
				if (Handle != IntPtr.Zero)
					return;

				// Builds a Java list from the managed points and returns a local reference to it;
				// the finally block releases that reference after the Java constructor has run.
				IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.LatLonPoint>.ToLocalJniHandle (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// Example: new SearchBound(points) takes the exact-type path below. An
					// instance of a managed subclass is instead created from that subclass's
					// registered Java class, so its overrides are visible to Java.
					if (GetType () != typeof (SearchBound)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/util/List;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/util/List;)V", __args);
						return;
					}

					if (id_ctor_Ljava_util_List_ == IntPtr.Zero)
						id_ctor_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/util/List;)V");
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_util_List_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_util_List_, __args);
				} finally {
					// Runs on both return paths and on exceptions, so the list reference is always
					// released.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			/// <summary>
			/// ID for the two-point constructor; which Java fields these points fill is decided by
			/// the Java constructor.
			/// </summary>
			static IntPtr id_ctor_Lcom_amap_api_services_core_LatLonPoint_Lcom_amap_api_services_core_LatLonPoint_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/constructor[@name='PoiSearch.SearchBound' and count(parameter)=2 and parameter[1][@type='com.amap.api.services.core.LatLonPoint'] and parameter[2][@type='com.amap.api.services.core.LatLonPoint']]"
			[Register (".ctor", "(Lcom/amap/api/services/core/LatLonPoint;Lcom/amap/api/services/core/LatLonPoint;)V", "")]
			public unsafe SearchBound (global::Com.Amap.Api.Services.Core.LatLonPoint p0, global::Com.Amap.Api.Services.Core.LatLonPoint p1)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// The two points cross as their existing JNI handles, so no new references are
				// made and there is no try/finally.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// Subclass path, chosen as in the list constructor.
				if (GetType () != typeof (SearchBound)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/amap/api/services/core/LatLonPoint;Lcom/amap/api/services/core/LatLonPoint;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/amap/api/services/core/LatLonPoint;Lcom/amap/api/services/core/LatLonPoint;)V", __args);
					return;
				}

				// Exact-type path: cache the constructor ID, start creation, bind the handle with
				// SetHandle, then finish construction with the same arguments.
				if (id_ctor_Lcom_amap_api_services_core_LatLonPoint_Lcom_amap_api_services_core_LatLonPoint_ == IntPtr.Zero)
					id_ctor_Lcom_amap_api_services_core_LatLonPoint_Lcom_amap_api_services_core_LatLonPoint_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/amap/api/services/core/LatLonPoint;Lcom/amap/api/services/core/LatLonPoint;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_amap_api_services_core_LatLonPoint_Lcom_amap_api_services_core_LatLonPoint_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_amap_api_services_core_LatLonPoint_Lcom_amap_api_services_core_LatLonPoint_, __args);
			}

			/// <summary>
			/// ID for the point-int-bool constructor; the JValue slots follow the Java signature
			/// order of LatLonPoint, int, boolean.
			/// </summary>
			static IntPtr id_ctor_Lcom_amap_api_services_core_LatLonPoint_IZ;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/constructor[@name='PoiSearch.SearchBound' and count(parameter)=3 and parameter[1][@type='com.amap.api.services.core.LatLonPoint'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
			[Register (".ctor", "(Lcom/amap/api/services/core/LatLonPoint;IZ)V", "")]
			public unsafe SearchBound (global::Com.Amap.Api.Services.Core.LatLonPoint p0, int p1, bool p2)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// Three slots: a point handle, an int and a bool. Only the point is a reference,
				// and it is borrowed.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () != typeof (SearchBound)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/amap/api/services/core/LatLonPoint;IZ)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/amap/api/services/core/LatLonPoint;IZ)V", __args);
					return;
				}

				if (id_ctor_Lcom_amap_api_services_core_LatLonPoint_IZ == IntPtr.Zero)
					id_ctor_Lcom_amap_api_services_core_LatLonPoint_IZ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/amap/api/services/core/LatLonPoint;IZ)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_amap_api_services_core_LatLonPoint_IZ, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_amap_api_services_core_LatLonPoint_IZ, __args);
			}

			/// <summary>
			/// ID for the point-int constructor, kept apart from the three-argument one because its
			/// signature lacks the trailing boolean.
			/// </summary>
			static IntPtr id_ctor_Lcom_amap_api_services_core_LatLonPoint_I;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/constructor[@name='PoiSearch.SearchBound' and count(parameter)=2 and parameter[1][@type='com.amap.api.services.core.LatLonPoint'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Lcom/amap/api/services/core/LatLonPoint;I)V", "")]
			public unsafe SearchBound (global::Com.Amap.Api.Services.Core.LatLonPoint p0, int p1)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// Same layout as the three-argument form, without the bool slot.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () != typeof (SearchBound)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/amap/api/services/core/LatLonPoint;I)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/amap/api/services/core/LatLonPoint;I)V", __args);
					return;
				}

				if (id_ctor_Lcom_amap_api_services_core_LatLonPoint_I == IntPtr.Zero)
					id_ctor_Lcom_amap_api_services_core_LatLonPoint_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/amap/api/services/core/LatLonPoint;I)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_amap_api_services_core_LatLonPoint_I, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_amap_api_services_core_LatLonPoint_I, __args);
			}

			/// <summary>
			/// Callback for getCenter, reached when Java calls it on a managed subclass's object;
			/// it returns the managed Center as a new local reference.
			/// </summary>
			static Delegate cb_getCenter;
#pragma warning disable 0169
			static Delegate GetGetCenterHandler ()
			{
				if (cb_getCenter == null)
					cb_getCenter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCenter);
				return cb_getCenter;
			}

			static IntPtr n_GetCenter (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Center);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for getCenter, looked up the first time the getter runs.
			/// </summary>
			static IntPtr id_getCenter;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='Center']"
			public virtual unsafe global::Com.Amap.Api.Services.Core.LatLonPoint Center {
				[Register ("getCenter", "()Lcom/amap/api/services/core/LatLonPoint;", "GetGetCenterHandler")]
				get {
					if (id_getCenter == IntPtr.Zero)
						id_getCenter = JNIEnv.GetMethodID (class_ref, "getCenter", "()Lcom/amap/api/services/core/LatLonPoint;");
					// The returned point reference is wrapped with TransferLocalRef, so the
					// wrapper takes over that local reference.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonPoint> (JNIEnv.CallObjectMethod (Handle, id_getCenter), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonPoint> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCenter", "()Lcom/amap/api/services/core/LatLonPoint;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Callback for isDistanceSort; the bool crosses JNI as a plain value.
			/// </summary>
			static Delegate cb_isDistanceSort;
#pragma warning disable 0169
			static Delegate GetIsDistanceSortHandler ()
			{
				if (cb_isDistanceSort == null)
					cb_isDistanceSort = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDistanceSort);
				return cb_isDistanceSort;
			}

			static bool n_IsDistanceSort (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsDistanceSort;
			}
#pragma warning restore 0169

			static IntPtr id_isDistanceSort;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='IsDistanceSort']"
			public virtual unsafe bool IsDistanceSort {
				[Register ("isDistanceSort", "()Z", "GetIsDistanceSortHandler")]
				get {
					if (id_isDistanceSort == IntPtr.Zero)
						id_isDistanceSort = JNIEnv.GetMethodID (class_ref, "isDistanceSort", "()Z");
					// Example: on a SearchBound this is a virtual isDistanceSort call. In a
					// managed subclass that overrides IsDistanceSort, base.IsDistanceSort calls
					// the Java method nonvirtually, which avoids a loop back through
					// n_IsDistanceSort.
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (Handle, id_isDistanceSort);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDistanceSort", "()Z"));
				}
			}

			/// <summary>
			/// Callback for getLatSpanInMeter; doubles also pass by value, so no reference handling
			/// is needed.
			/// </summary>
			static Delegate cb_getLatSpanInMeter;
#pragma warning disable 0169
			static Delegate GetGetLatSpanInMeterHandler ()
			{
				if (cb_getLatSpanInMeter == null)
					cb_getLatSpanInMeter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetLatSpanInMeter);
				return cb_getLatSpanInMeter;
			}

			static double n_GetLatSpanInMeter (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.LatSpanInMeter;
			}
#pragma warning restore 0169

			static IntPtr id_getLatSpanInMeter;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='LatSpanInMeter']"
			public virtual unsafe double LatSpanInMeter {
				[Register ("getLatSpanInMeter", "()D", "GetGetLatSpanInMeterHandler")]
				get {
					if (id_getLatSpanInMeter == IntPtr.Zero)
						id_getLatSpanInMeter = JNIEnv.GetMethodID (class_ref, "getLatSpanInMeter", "()D");
					// Calls the Java getter and returns its double unchanged; no conversion or
					// rounding happens on this side.
					if (GetType () == ThresholdType)
						return JNIEnv.CallDoubleMethod (Handle, id_getLatSpanInMeter);
					else
						return JNIEnv.CallNonvirtualDoubleMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLatSpanInMeter", "()D"));
				}
			}

			/// <summary>
			/// Same as LatSpanInMeter, for getLonSpanInMeter.
			/// </summary>
			static Delegate cb_getLonSpanInMeter;
#pragma warning disable 0169
			static Delegate GetGetLonSpanInMeterHandler ()
			{
				if (cb_getLonSpanInMeter == null)
					cb_getLonSpanInMeter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double>) n_GetLonSpanInMeter);
				return cb_getLonSpanInMeter;
			}

			static double n_GetLonSpanInMeter (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.LonSpanInMeter;
			}
#pragma warning restore 0169

			static IntPtr id_getLonSpanInMeter;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='LonSpanInMeter']"
			public virtual unsafe double LonSpanInMeter {
				[Register ("getLonSpanInMeter", "()D", "GetGetLonSpanInMeterHandler")]
				get {
					if (id_getLonSpanInMeter == IntPtr.Zero)
						id_getLonSpanInMeter = JNIEnv.GetMethodID (class_ref, "getLonSpanInMeter", "()D");
					// Dispatch is chosen as in LatSpanInMeter; the nonvirtual branch looks up its
					// method ID on every call rather than caching it.
					if (GetType () == ThresholdType)
						return JNIEnv.CallDoubleMethod (Handle, id_getLonSpanInMeter);
					else
						return JNIEnv.CallNonvirtualDoubleMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLonSpanInMeter", "()D"));
				}
			}

			/// <summary>
			/// Callback for getLowerLeft; it returns the managed LowerLeft point as a local
			/// reference.
			/// </summary>
			static Delegate cb_getLowerLeft;
#pragma warning disable 0169
			static Delegate GetGetLowerLeftHandler ()
			{
				if (cb_getLowerLeft == null)
					cb_getLowerLeft = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLowerLeft);
				return cb_getLowerLeft;
			}

			static IntPtr n_GetLowerLeft (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.LowerLeft);
			}
#pragma warning restore 0169

			static IntPtr id_getLowerLeft;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='LowerLeft']"
			public virtual unsafe global::Com.Amap.Api.Services.Core.LatLonPoint LowerLeft {
				[Register ("getLowerLeft", "()Lcom/amap/api/services/core/LatLonPoint;", "GetGetLowerLeftHandler")]
				get {
					if (id_getLowerLeft == IntPtr.Zero)
						id_getLowerLeft = JNIEnv.GetMethodID (class_ref, "getLowerLeft", "()Lcom/amap/api/services/core/LatLonPoint;");
					// Wraps the Java point returned by getLowerLeft; a null Java result yields
					// null.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonPoint> (JNIEnv.CallObjectMethod (Handle, id_getLowerLeft), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonPoint> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLowerLeft", "()Lcom/amap/api/services/core/LatLonPoint;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Callback for getPolyGonList: the managed IList becomes a Java list, returned as a
			/// local reference for Java to own.
			/// </summary>
			static Delegate cb_getPolyGonList;
#pragma warning disable 0169
			static Delegate GetGetPolyGonListHandler ()
			{
				if (cb_getPolyGonList == null)
					cb_getPolyGonList = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPolyGonList);
				return cb_getPolyGonList;
			}

			static IntPtr n_GetPolyGonList (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// JavaList.ToLocalJniHandle produces the java.util.List reference that the
				// getPolyGonList signature declares.
				return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.LatLonPoint>.ToLocalJniHandle (__this.PolyGonList);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for getPolyGonList.
			/// </summary>
			static IntPtr id_getPolyGonList;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='PolyGonList']"
			public virtual unsafe System.Collections.Generic.IList<global::Com.Amap.Api.Services.Core.LatLonPoint> PolyGonList {
				[Register ("getPolyGonList", "()Ljava/util/List;", "GetGetPolyGonListHandler")]
				get {
					if (id_getPolyGonList == IntPtr.Zero)
						id_getPolyGonList = JNIEnv.GetMethodID (class_ref, "getPolyGonList", "()Ljava/util/List;");
					// FromJniHandle wraps the returned java.util.List as a JavaList, so reads on
					// the returned IList go through JNI to that Java list.
					if (GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.LatLonPoint>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getPolyGonList), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::Com.Amap.Api.Services.Core.LatLonPoint>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPolyGonList", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Callback for getRange, returning an int by value.
			/// </summary>
			static Delegate cb_getRange;
#pragma warning disable 0169
			static Delegate GetGetRangeHandler ()
			{
				if (cb_getRange == null)
					cb_getRange = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRange);
				return cb_getRange;
			}

			static int n_GetRange (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Range;
			}
#pragma warning restore 0169

			static IntPtr id_getRange;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='Range']"
			public virtual unsafe int Range {
				[Register ("getRange", "()I", "GetGetRangeHandler")]
				get {
					if (id_getRange == IntPtr.Zero)
						id_getRange = JNIEnv.GetMethodID (class_ref, "getRange", "()I");
					// Returns the Java int as is; the range's units and meaning come from the Java
					// class.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (Handle, id_getRange);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRange", "()I"));
				}
			}

			/// <summary>
			/// Callback for getShape; the managed Shape string goes back as a new Java string
			/// reference.
			/// </summary>
			static Delegate cb_getShape;
#pragma warning disable 0169
			static Delegate GetGetShapeHandler ()
			{
				if (cb_getShape == null)
					cb_getShape = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetShape);
				return cb_getShape;
			}

			static IntPtr n_GetShape (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.Shape);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for getShape.
			/// </summary>
			static IntPtr id_getShape;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='Shape']"
			public virtual unsafe string Shape {
				[Register ("getShape", "()Ljava/lang/String;", "GetGetShapeHandler")]
				get {
					if (id_getShape == IntPtr.Zero)
						id_getShape = JNIEnv.GetMethodID (class_ref, "getShape", "()Ljava/lang/String;");
					// GetString with TransferLocalRef copies the Java string and releases its
					// local reference.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getShape), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getShape", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Callback for getUpperRight, the mirror of LowerLeft.
			/// </summary>
			static Delegate cb_getUpperRight;
#pragma warning disable 0169
			static Delegate GetGetUpperRightHandler ()
			{
				if (cb_getUpperRight == null)
					cb_getUpperRight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUpperRight);
				return cb_getUpperRight;
			}

			static IntPtr n_GetUpperRight (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.UpperRight);
			}
#pragma warning restore 0169

			static IntPtr id_getUpperRight;
			// Metadata.xml XPath property reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/property[@name='UpperRight']"
			public virtual unsafe global::Com.Amap.Api.Services.Core.LatLonPoint UpperRight {
				[Register ("getUpperRight", "()Lcom/amap/api/services/core/LatLonPoint;", "GetGetUpperRightHandler")]
				get {
					if (id_getUpperRight == IntPtr.Zero)
						id_getUpperRight = JNIEnv.GetMethodID (class_ref, "getUpperRight", "()Lcom/amap/api/services/core/LatLonPoint;");
					// Same wrapping as LowerLeft: the returned local reference is handed to the
					// new or found wrapper.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonPoint> (JNIEnv.CallObjectMethod (Handle, id_getUpperRight), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Core.LatLonPoint> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getUpperRight", "()Lcom/amap/api/services/core/LatLonPoint;")), JniHandleOwnership.TransferLocalRef);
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
				global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound __this = global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Clone ());
			}
#pragma warning restore 0169

			/// <summary>
			/// The Java clone signature returns SearchBound, and that type is part of the
			/// descriptor used for the ID lookup.
			/// </summary>
			static IntPtr id_clone;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.services.poisearch']/class[@name='PoiSearch.SearchBound']/method[@name='clone' and count(parameter)=0]"
			[Register ("clone", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;", "GetCloneHandler")]
			public virtual unsafe global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound Clone ()
			{
				if (id_clone == IntPtr.Zero)
					id_clone = JNIEnv.GetMethodID (class_ref, "clone", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;");
				// The clone reference is wrapped with TransferLocalRef, so the wrapper owns it
				// afterwards.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (JNIEnv.CallObjectMethod (Handle, id_clone), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Amap.Api.Services.Poisearch.PoiSearch.SearchBound> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clone", "()Lcom/amap/api/services/poisearch/PoiSearch$SearchBound;")), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
