/*
 * Takes a fresh location fix, ignoring the cache, and passes the result to UserToken.PostLocation.
 */
using Android.Content;
using Helper.Mobile.User;

namespace Helper.Mobile.Location
{
    /// <summary>
    /// 位置上报：定位后上传当前用户位置（UserToken.PostLocation 随后按城市和区县绑定推送标签）
    /// </summary>
    public sealed class LocationService
    {
        public static void StartService(Context context)
        {
            LocationManager.Start(UserToken.PostLocation, false);
        }
    }
}
