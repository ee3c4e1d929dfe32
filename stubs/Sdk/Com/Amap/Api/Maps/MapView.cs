// Stands in for the AMap map SDK's com.amap.api.maps.MapView: the map's view. It follows its activity's lifecycle (OnCreate,
// OnResume, ...); once created, its map (AMap) is loaded and raises MapLoaded. The device shows the camera and the markers.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Amap.Api.Maps
{
    public class MapView : FrameLayout
    {
        public MapView(Context context) : this(context, null) { }

        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected MapView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public AMap Map { get; } = new AMap();

        public void OnCreate(Bundle savedInstanceState) => new Handler(Looper.MainLooper).Post(Map.Load);

        public void OnResume() { }

        public void OnPause() { }

        public void OnSaveInstanceState(Bundle outState) { }

        public void OnDestroy() { }

        public override string ToString() => Map.ToString();
    }
}
