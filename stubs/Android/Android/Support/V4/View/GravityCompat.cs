// Stands in for the Support library's Android.Support.V4.View.GravityCompat: the start and end edges.
namespace Android.Support.V4.View
{
    public sealed class GravityCompat : Java.Lang.Object
    {
        public const int Start = (int)Views.GravityFlags.Start;
        public const int End = (int)Views.GravityFlags.End;
    }
}
