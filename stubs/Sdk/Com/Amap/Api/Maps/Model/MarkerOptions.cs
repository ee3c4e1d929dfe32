// Stands in for the AMap map SDK's com.amap.api.maps.model.MarkerOptions and Marker: a marker's position, title and icon.
namespace Com.Amap.Api.Maps.Model
{
    public sealed class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public BitmapDescriptor Icon { get; private set; }

        public MarkerOptions InvokePosition(LatLng position) { Position = position; return this; }
        public MarkerOptions InvokeTitle(string title) { Title = title; return this; }
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(LatLng position, string title, BitmapDescriptor icon) { Position = position; Title = title; Icon = icon; }

        /// <summary>
        /// These are read-only here, while AMap's Marker can be changed later through setPosition,
        /// setTitle and setIcon.
        /// </summary>
        public LatLng Position { get; }
        public string Title { get; }
        public BitmapDescriptor Icon { get; }
    }
}
