// Stands in for the AMap map SDK's com.amap.api.maps.AMap: a map that records its camera (a camera update made by amap's
// CameraUpdateFactory, read back through Sdk.Amap.CameraUpdate) and its markers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Amap.Api.Maps.Model;

namespace Com.Amap.Api.Maps
{
    public class AMap : Java.Lang.Object
    {
        internal AMap() { }

        public bool IsLoaded { get; private set; }
        public LatLng Target { get; private set; }
        public float Zoom { get; private set; } = 10;
        public IList<Marker> Markers { get; } = new List<Marker>();

        public event EventHandler MapLoaded;

        internal void Load()
        {
            if (IsLoaded) return;
            IsLoaded = true;
            MapLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Moves the camera: update is a Com.Amap.Api.Maps.CameraUpdate.</summary>
        public void MoveCamera(Java.Lang.Object update)
        {
            var camera = Sdk.Amap.CameraUpdate.Of(update) ?? throw new ArgumentException("Not a camera update: " + update);
            Target = camera.Target;
            Zoom = camera.Zoom;
        }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options.Position, options.Title, options.Icon);
            Markers.Add(marker);
            return marker;
        }

        static string F(double v) => v.ToString("0.######", CultureInfo.InvariantCulture);

        public override string ToString()
            => (IsLoaded ? "map" : "map (loading)") + (Target != null ? $" centre {F(Target.Latitude)},{F(Target.Longitude)} zoom {F(Zoom)}" : "")
               + string.Concat(Markers.Select(m => $" marker \"{m.Title}\" at {F(m.Position?.Latitude ?? 0)},{F(m.Position?.Longitude ?? 0)}"));
    }
}
