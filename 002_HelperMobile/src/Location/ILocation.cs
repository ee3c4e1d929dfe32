/*
 * A map marker's text, image and coordinates; as IParcelable it can be passed in Intents.
 */
using Android.OS;

namespace Helper.Mobile.Location
{
    /// <summary>
    /// 可以在地图上标记的位置
    /// </summary>
    public interface ILocation : IParcelable
    {
        string Title { get; }

        string Content { get; }

        string ImageUrl { get; }

        string Tag { get; }

        double Latitude { get; }

        double Longitude { get; }
    }
}
