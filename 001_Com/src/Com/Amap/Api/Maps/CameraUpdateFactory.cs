/*
 * Exposes the Java CameraUpdateFactory's static methods to C# through JNI, and each of them
 * returns a CameraUpdate wrapper. Every method takes the same path: class_ref resolves and caches
 * the Java class, and a per-method static field caches the method ID on the first call. Arguments
 * go into a stack-allocated JValue array in signature order, and then the Java static method is
 * called. The local reference it returns goes to GetObject with TransferLocalRef, so the new
 * CameraUpdate wrapper owns it. The class handle and method IDs live in static fields that all
 * calls share.
 */
using System;
using Android.Runtime;

using Com.Amap.Api.Maps.Model;
using Android.Graphics;

namespace Com.Amap.Api.Maps {
	[Register ("com/amap/api/maps/CameraUpdateFactory", DoNotGenerateAcw=true)]
	public sealed class CameraUpdateFactory : Java.Lang.Object {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory'] "
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every static method and the constructor read this before making a JNI call, so whichever
		/// runs first triggers the class lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/amap/api/maps/CameraUpdateFactory", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this binding stands for, which lets it tell a managed subclass apart from
		/// this type itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (CameraUpdateFactory); }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		internal CameraUpdateFactory (IntPtr javaReference, JniHandleOwnership transfer) 
			: base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI ID of the no-argument Java constructor, looked up only on the first direct
		/// construction of this exact type.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/constructor[@name='CameraUpdateFactory' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public CameraUpdateFactory ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java instance is already bound to this object, so no
			// second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object is created from the subclass's own type with
			// the "()V" signature rather than from this class's cached constructor ID, so the Java
			// side matches the subclass.
			if (GetType () != typeof (CameraUpdateFactory)) {
				// Creation is split in two so the handle is set on this object before
				// FinishCreateInstance runs the Java constructor; TransferLocalRef makes this
				// object own the local reference it gets back.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The ID stays zero until the first construction of this exact type, and the lookup
			// happens only then.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Each id_ field below holds the JNI method ID for one Java overload, and zero means it
		/// has not been looked up yet.
		/// </summary>
		static IntPtr id_changeBearing_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='changeBearing' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("changeBearing", "(F)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ChangeBearing (float p0)
		{
			// The signature string must match the Java method exactly, including the CameraUpdate
			// return type, or the lookup finds no method.
			if (id_changeBearing_F == IntPtr.Zero)
				id_changeBearing_F = JNIEnv.GetStaticMethodID (class_ref, "changeBearing", "(F)Lcom/amap/api/maps/CameraUpdate;");
			// stackalloc keeps the argument array on this call's stack, which is why the method is
			// unsafe, and the array is valid only until the method returns.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// TransferLocalRef hands the local reference returned by Java to the new wrapper, so
			// it does not stay open in the current JNI frame.
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_changeBearing_F, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_changeLatLng_Lcom_amap_api_maps_model_LatLng_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='changeLatLng' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.LatLng']]"
		[Register ("changeLatLng", "(Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ChangeLatLng (Com.Amap.Api.Maps.Model.LatLng p0)
		{
			// The field name encodes the Java parameter type, which keeps it apart from the cached
			// IDs of other overloads.
			if (id_changeLatLng_Lcom_amap_api_maps_model_LatLng_ == IntPtr.Zero)
				id_changeLatLng_Lcom_amap_api_maps_model_LatLng_ = JNIEnv.GetStaticMethodID (class_ref, "changeLatLng", "(Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/CameraUpdate;");
			JValue* __args = stackalloc JValue [1];
			// new JValue(p0) stores the wrapper's JNI reference, so the Java method receives the
			// Java LatLng object behind p0.
			__args [0] = new JValue (p0);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_changeLatLng_Lcom_amap_api_maps_model_LatLng_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_changeTilt_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='changeTilt' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("changeTilt", "(F)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ChangeTilt (float p0)
		{
			if (id_changeTilt_F == IntPtr.Zero)
				id_changeTilt_F = JNIEnv.GetStaticMethodID (class_ref, "changeTilt", "(F)Lcom/amap/api/maps/CameraUpdate;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_changeTilt_F, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_newLatLng_Lcom_amap_api_maps_model_LatLng_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='newLatLng' and count(parameter)=1 and parameter[1][@type='com.amap.api.maps.model.LatLng']]"
		[Register ("newLatLng", "(Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate NewLatLng (Com.Amap.Api.Maps.Model.LatLng p0)
		{
			if (id_newLatLng_Lcom_amap_api_maps_model_LatLng_ == IntPtr.Zero)
				id_newLatLng_Lcom_amap_api_maps_model_LatLng_ = JNIEnv.GetStaticMethodID (class_ref, "newLatLng", "(Lcom/amap/api/maps/model/LatLng;)Lcom/amap/api/maps/CameraUpdate;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newLatLng_Lcom_amap_api_maps_model_LatLng_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_newLatLngZoom_Lcom_amap_api_maps_model_LatLng_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='newLatLngZoom' and count(parameter)=2 and parameter[1][@type='com.amap.api.maps.model.LatLng'] and parameter[2][@type='float']]"
		[Register ("newLatLngZoom", "(Lcom/amap/api/maps/model/LatLng;F)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate NewLatLngZoom (Com.Amap.Api.Maps.Model.LatLng p0, float p1)
		{
			if (id_newLatLngZoom_Lcom_amap_api_maps_model_LatLng_F == IntPtr.Zero)
				id_newLatLngZoom_Lcom_amap_api_maps_model_LatLng_F = JNIEnv.GetStaticMethodID (class_ref, "newLatLngZoom", "(Lcom/amap/api/maps/model/LatLng;F)Lcom/amap/api/maps/CameraUpdate;");
			// Two slots are filled in signature order: for NewLatLngZoom(point, 15f), __args[0]
			// holds point's Java reference and __args[1] holds 15f, matching
			// (Lcom/amap/api/maps/model/LatLng;F).
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newLatLngZoom_Lcom_amap_api_maps_model_LatLng_F, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_scrollBy_FF;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='scrollBy' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("scrollBy", "(FF)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ScrollBy (float p0, float p1)
		{
			if (id_scrollBy_FF == IntPtr.Zero)
				id_scrollBy_FF = JNIEnv.GetStaticMethodID (class_ref, "scrollBy", "(FF)Lcom/amap/api/maps/CameraUpdate;");
			// For ScrollBy(10f, -20f), __args[0] is 10f and __args[1] is -20f, and swapping them
			// would give each value to the other Java parameter.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_scrollBy_FF, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// ZoomBy is overloaded, and this ID and id_zoomBy_FLandroid_graphics_Point_ are cached
		/// separately because each signature resolves to a different Java method.
		/// </summary>
		static IntPtr id_zoomBy_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='zoomBy' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("zoomBy", "(F)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ZoomBy (float p0)
		{
			if (id_zoomBy_F == IntPtr.Zero)
				id_zoomBy_F = JNIEnv.GetStaticMethodID (class_ref, "zoomBy", "(F)Lcom/amap/api/maps/CameraUpdate;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_zoomBy_F, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_zoomBy_FLandroid_graphics_Point_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='zoomBy' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='android.graphics.Point']]"
		[Register ("zoomBy", "(FLandroid/graphics/Point;)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ZoomBy (float p0, Android.Graphics.Point p1)
		{
			if (id_zoomBy_FLandroid_graphics_Point_ == IntPtr.Zero)
				id_zoomBy_FLandroid_graphics_Point_ = JNIEnv.GetStaticMethodID (class_ref, "zoomBy", "(FLandroid/graphics/Point;)Lcom/amap/api/maps/CameraUpdate;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// The Android Point is passed as its Java reference in the second slot, after the
			// float, as the signature requires.
			__args [1] = new JValue (p1);
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_zoomBy_FLandroid_graphics_Point_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_zoomIn;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='zoomIn' and count(parameter)=0]"
		[Register ("zoomIn", "()Lcom/amap/api/maps/CameraUpdate;", "")]
		public static CameraUpdate ZoomIn ()
		{
			if (id_zoomIn == IntPtr.Zero)
				id_zoomIn = JNIEnv.GetStaticMethodID (class_ref, "zoomIn", "()Lcom/amap/api/maps/CameraUpdate;");
			// With no arguments, the call skips the JValue array, so this method needs no unsafe
			// context.
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_zoomIn), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_zoomOut;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='zoomOut' and count(parameter)=0]"
		[Register ("zoomOut", "()Lcom/amap/api/maps/CameraUpdate;", "")]
		public static CameraUpdate ZoomOut ()
		{
			// Same lazy lookup as ZoomIn, but with its own cached ID, since the Java method
			// differs.
			if (id_zoomOut == IntPtr.Zero)
				id_zoomOut = JNIEnv.GetStaticMethodID (class_ref, "zoomOut", "()Lcom/amap/api/maps/CameraUpdate;");
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_zoomOut), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_zoomTo_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.amap.api.maps']/class[@name='CameraUpdateFactory']/method[@name='zoomTo' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("zoomTo", "(F)Lcom/amap/api/maps/CameraUpdate;", "")]
		public static unsafe CameraUpdate ZoomTo (float p0)
		{
			if (id_zoomTo_F == IntPtr.Zero)
				id_zoomTo_F = JNIEnv.GetStaticMethodID (class_ref, "zoomTo", "(F)Lcom/amap/api/maps/CameraUpdate;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// ZoomTo differs from the single-float ZoomBy only in the Java method name, and p0 is
			// passed straight through as a float.
			return Java.Lang.Object.GetObject<CameraUpdate> (JNIEnv.CallStaticObjectMethod  (class_ref, id_zoomTo_F, __args), JniHandleOwnership.TransferLocalRef);
		}
	}
}
