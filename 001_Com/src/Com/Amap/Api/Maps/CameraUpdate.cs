/*
 * Wraps the Java CameraUpdate class; outside this assembly its instances come only from existing
 * Java references, such as the factory results.
 */
using System;

using Android.Runtime;

using Com.Amap.Api.Maps.Model;
using Android.Graphics;

namespace Com.Amap.Api.Maps {
	[Register ("com/amap/api/maps/CameraUpdate", DoNotGenerateAcw=true)]
	public sealed class CameraUpdate : Java.Lang.Object {

		/// <summary>
		/// This internal constructor is the only one, so an instance is built around a Java
		/// reference it is given.
		/// </summary>
		internal CameraUpdate(IntPtr javaReference, JniHandleOwnership transfer) 
			: base(javaReference, transfer) {}
	}
}
