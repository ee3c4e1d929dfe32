/*
 * Shows one ILocation on an AMap MapView. Start passes the location as a parcelable extra, and
 * OnActivityCreated finishes when it is absent. Otherwise the screen waits for MapLoaded to center
 * the map at zoom 17 and add a titled marker there. Save, resume, pause and destroy are relayed to
 * the MapView.
 */
using Android.App;
using Com.Amap.Api.Maps;
using Helper.Mobile.Location;
using Helper.Mobile.ViewBind;
using Com.Amap.Api.Maps.Model;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "位置", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask, ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    [ContentView(Resource.Layout.activity_map)]
    public class MapActivity : BaseActivity 
    {
        [ViewAttribute(Resource.Id.mapView)]
        private MapView mMapView;

        ILocation mLocation;
        public static void Start(global::Android.Content.Context context, ILocation location)
        {
            var intent = new global::Android.Content.Intent(context, typeof(MapActivity));
            intent.PutExtra("extra.data", location);
            context.StartActivity(intent);
        }

        protected override void OnActivityCreated(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            this.mLocation = this.Intent.GetParcelableExtra("extra.data") as ILocation;
            if (mLocation == null)
            {
                Toast.Show(this,"参数错误");
                this.Finish();
                return;
            }

            // The MapView gets the saved state before the map is used; the handler is attached
            // before the map finishes loading.
            mMapView.OnCreate(savedInstanceState);
            mMapView.Map.MapLoaded += OnMapLoaded;
        }

        private void OnMapLoaded(object sender, System.EventArgs e)
        {
            // Camera and marker are set only after MapLoaded fires.
            mMapView.Map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(mLocation.Latitude, mLocation.Longitude), 17));

            var markerOption = new MarkerOptions();
            markerOption.InvokePosition(new LatLng(mLocation.Latitude, mLocation.Longitude));
            markerOption.InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Mipmap.ic_maker));
            markerOption.InvokeTitle(mLocation.Title);
            mMapView.Map.AddMarker(markerOption);
        }

        protected override void OnSaveInstanceState(global::Android.OS.Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            mMapView.OnSaveInstanceState(outState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            mMapView.OnResume();
        }
        protected override void OnPause()
        {
            base.OnPause();
            mMapView.OnPause();
        }
        protected override void OnDestroy()
        {
            // The MapView is torn down before the activity's own OnDestroy.
            mMapView.OnDestroy();
            base.OnDestroy();
        }
    }
}
