/*
 * Version-check data and flow. CheckNewVersion posts to the version endpoint and, on success,
 * stores the raw response text under KEY_APP_NEW_VERSION, then hands the response to the callback.
 * GetCacheVersion later turns that stored JSON into an AppVersion, or returns null while nothing
 * is stored.
 */
using Helper.Mobile.Serialization;
using System;

namespace Helper.Mobile
{
    public sealed class AppVersion
    {
        /// <summary>
        /// 是否有新版本
        /// </summary>
        public static void CheckNewVersion(Action<Response> callback)
        {
            var request = new Request(Constants.SERVER_BASIC_APP_VERSION);
            request.PostAsync(r =>
            {
                if (r.IsSuccess)
                {
                    // A failed check leaves the previously cached version unchanged.
                    AppContext.SetLocalStorage(Constants.KEY_APP_NEW_VERSION, r.ResponseText);
                }
                callback?.Invoke(r);
            });
        }

        /// <summary>
        /// 获取缓存的版本
        /// </summary>
        /// <returns></returns>
        public static AppVersion GetCacheVersion()
        {
            var jsonText = AppContext.GetLocalStorage(Constants.KEY_APP_NEW_VERSION);
            return DataValidator.IsNullOrBlank(jsonText) ? null : JsonSerializer.FromJson<AppVersion>(jsonText);
        }

        /// <summary>
        /// 版本编号
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 版本名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// App下载地址
        /// </summary>
        public string Url { get; set; }
    }
}
