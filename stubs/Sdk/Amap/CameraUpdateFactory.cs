// Stands in for the Java side of the AMap map SDK's com.amap.api.maps.CameraUpdateFactory and CameraUpdate (a camera move),
// which the map stand-in reads back through CameraUpdate.Of.
using Android.Runtime;
using Com.Amap.Api.Maps.Model;

namespace Sdk.Amap
{
    [JavaClass("com/amap/api/maps/CameraUpdateFactory")]
    public static class CameraUpdateFactory
    {
        [JavaMethod("newLatLngZoom", "(Lcom/amap/api/maps/model/LatLng;F)Lcom/amap/api/maps/CameraUpdate;")]
        static CameraUpdate NewLatLngZoom(LatLng target, float zoom) => new CameraUpdate(target, zoom);
    }

    [JavaClass("com/amap/api/maps/CameraUpdate")]
    public sealed class CameraUpdate
    {
        internal CameraUpdate(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }
        public float Zoom { get; }

        /// <summary>The camera position a Com.Amap.Api.Maps.CameraUpdate (from amap) stands for.</summary>
        public static CameraUpdate Of(IJavaObject update) => update == null ? null : JavaVM.JavaObject(update.Handle) as CameraUpdate;
    }
}
