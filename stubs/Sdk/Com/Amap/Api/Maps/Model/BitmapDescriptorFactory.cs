// Stands in for the AMap map SDK's com.amap.api.maps.model.BitmapDescriptorFactory and BitmapDescriptor: a marker icon, here the
// app resource it is made from.
namespace Com.Amap.Api.Maps.Model
{
    public sealed class BitmapDescriptorFactory : Java.Lang.Object
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) { ResourceId = resourceId; }

        public int ResourceId { get; }
    }
}
