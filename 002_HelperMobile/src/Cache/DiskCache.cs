/*
 * Keeps strings as encrypted files in the app cache directory, one file per hashed key, each with
 * its own lifetime in minutes. Set appends '?' and the lifetime to the content before encrypting
 * the whole text. Get decrypts it, splits it at the last '?', and deletes the file once its last
 * write time plus the lifetime has passed. Get<T> reads through Get and deserializes the result
 * from JSON.
 */
using Helper.Mobile.Serialization;
using System;
using System.IO;

namespace Helper.Mobile.Cache
{
    public static class DiskCache
    {
        /// <summary>
        /// Set and Get both use this key, so changing it leaves existing cache files unreadable by
        /// Get.
        /// </summary>
        private const string KEY = "CACHE_ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// 设置缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="content"></param>
        /// <param name="expires">缓存期限(分钟)</param>
        public static void Set(string key, string content, int expires = 60)
        {
            // 获取缓存文件Key
            string cacheKey = AppUtils.GetUrlHashKey(key);
            string filePath = Path.Combine(AppContext.AppCacheDir, cacheKey);
            // 加密内容
            string configContent = content + '?' + expires;
            // The lifetime is encrypted together with the content, so a file cannot be read or its
            // expiry judged without decrypting it.
            string value = (AES.Encrypt(KEY, configContent));
            File.WriteAllText(filePath, value);
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Get(string key)
        {
            // 获取缓存文件Key
            string cacheKey = AppUtils.GetUrlHashKey(key);
            FileInfo file = new FileInfo(Path.Combine(AppContext.AppCacheDir, cacheKey));
            // 缓存不存在
            if (!file.Exists)
                return null;
            string content = File.ReadAllText(file.FullName);
            // 缓存数据为空
            if (DataValidator.IsNullOrBlank(content))
                return null;
            // 解密内容
            content = AES.Decrypt(KEY, content);
            // 缓存失效
            int indexOf = content.LastIndexOf('?');
            // Splitting at the last '?' lets the content hold '?' itself: "a?b?60" gives the value
            // "a?b" and a lifetime of 60.
            int expires = DataConverter.ToInt(content.Substring(indexOf + 1));
            string value = content.Substring(0, indexOf);
            // Expiry counts from the file's last write time: a file written at 10:00 with 60
            // minutes is deleted by the first Get after 11:00.
            if (file.LastWriteTime.AddMinutes(expires) < DateTime.Now)
            {
                // 删除缓存文件
                File.Delete(file.FullName);
                return null;
            }
            // 缓存数据
            return value;
        }

        public static T Get<T>(string key)
        {
            string content = DiskCache.Get(key);
            // A missing, expired or blank entry yields default(T): null for reference types, zero
            // values for structs.
            if (DataValidator.IsNullOrBlank(content))
                return default(T);
            return JsonSerializer.FromJson<T>(content);
        }
    }
}
