/*
 * Feeds ImageViews from BitmapCache, then from a cache file named after the sized URL, then from
 * the network. Remote and Local first call Memory, which records the key as the view's latest
 * request. On a miss a background task downloads the file if needed and hands it to Load, which
 * decodes it, stores the bitmap in the cache and posts the result to the view. The recorded key
 * lets Load skip setting a view that has since asked for another image; the callback still runs
 * either way.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;
using Helper.Mobile.Http;

namespace Helper.Mobile.Image
{
    /// <summary>
    /// 图片加载：内存缓存 → 磁盘缓存（图片缓存目录）→ 网络，在主线程设置到ImageView；回调 (图片, null) 或 (null, 错误信息)
    /// </summary>
    public static class ImageLoader
    {
        /// <summary>
        /// 每个ImageView最后请求的图片，列表复用时先前请求的图片不会覆盖它
        /// </summary>
        private static readonly ConditionalWeakTable<ImageView, StrongBox<string>> _requests = new ConditionalWeakTable<ImageView, StrongBox<string>>();

        /// <summary>
        /// 带尺寸的图片地址（也是缓存的键）；尺寸写在查询参数里，服务端忽略它，地址仍然有效
        /// </summary>
        public static string ParseImageUrl(string url, int width, int height)
        {
            // With no size the URL is its own key: width 0 and height 0 return url unchanged.
            if (DataValidator.IsNullOrBlank(url) || (width < 1 && height < 1))
            {
                return url;
            }
            // ("a.jpg", 200, 0) gives "a.jpg?w=200&h=0"; ("a.jpg?v=1", 200, 100) gives
            // "a.jpg?v=1&w=200&h=100".
            return string.Format("{0}{1}w={2}&h={3}", url, url.Contains("?") ? "&" : "?", width, height);
        }

        /// <summary>
        /// 只从内存缓存设置图片，命中时返回true
        /// </summary>
        public static bool Memory(ImageView imageView, string url, Bitmap defaultImage = null, Action<Bitmap, string> callback = null)
        {
            // Recorded before the lookup, so even a miss marks this key as the view's latest
            // request, and Load compares against it.
            _requests.GetOrCreateValue(imageView).Value = url;
            var bitmap = BitmapCache.Instance.Get(url);
            if (bitmap == null)
            {
                // On a miss the default image, if given, shows until the load ends; the callback
                // is not called here.
                if (defaultImage != null)
                {
                    imageView.SetImageBitmap(defaultImage);
                }
                return false;
            }
            imageView.SetImageBitmap(bitmap);
            // On a hit the callback runs at once on the caller's thread.
            callback?.Invoke(bitmap, null);
            return true;
        }

        /// <summary>
        /// 加载网络图片，宽高为0表示不限制
        /// </summary>
        public static void Remote(ImageView imageView, string url, int imageWidth = 0, int imageHeight = 0, Action<Bitmap, string> callback = null)
        {
            if (DataValidator.IsNullOrBlank(url))
            {
                callback?.Invoke(null, "图片地址为空");
                return;
            }
            // 本地文件（如相册里刚上传的照片）直接读取
            if (File.Exists(url))
            {
                Local(imageView, url, imageWidth, imageHeight, callback);
                return;
            }
            var key = ParseImageUrl(url, imageWidth, imageHeight);
            // No default image is passed, so on a miss the view keeps what it shows.
            if (Memory(imageView, key, null, callback))
            {
                return;
            }
            Task.Factory.StartNew(async () =>
            {
                // The file name is derived from the sized key, so each size of one URL gets its
                // own cache file.
                var file = System.IO.Path.Combine(AppContext.AppImageCacheDir, AppUtils.GetUrlHashKey(key));
                // An existing file skips the download; a null error means the file is there to
                // decode.
                var error = File.Exists(file) ? null : await Download(key, file);
                Load(imageView, key, file, imageWidth, imageHeight, error, callback);
            });
        }

        /// <summary>
        /// 加载本地图片文件（缓存的键为文件路径）
        /// </summary>
        public static void Local(ImageView imageView, string filePath, int imageWidth, int imageHeight, Action<Bitmap, string> callback = null)
        {
            if (Memory(imageView, filePath, null, callback))
            {
                return;
            }
            // A local path is both the cache key and the file to decode, so no download step runs.
            Task.Factory.StartNew(() => Load(imageView, filePath, filePath, imageWidth, imageHeight, null, callback));
        }

        /// <summary>
        /// 把本地文件作为网络图片的缓存（如刚上传的头像），之后加载该地址时不用再下载
        /// </summary>
        public static void CacheToLocal(string imageUrl, string filePath, int width, int height)
        {
            var key = ParseImageUrl(imageUrl, width, height);
            // Overwrites any file cached for that key.
            File.Copy(filePath, System.IO.Path.Combine(AppContext.AppImageCacheDir, AppUtils.GetUrlHashKey(key)), true);
            // Drops the in-memory bitmap so the next load decodes the new file.
            BitmapCache.Instance.Remove(key);
        }

        private static void Load(ImageView imageView, string key, string file, int width, int height, string error, Action<Bitmap, string> callback)
        {
            Bitmap bitmap = null;
            // Decoding and caching run on the background thread; only the view update and the
            // callback go through Post.
            if (error == null)
            {
                bitmap = ImageUtils.DecodeFile(file, width, height);
                if (bitmap == null)
                {
                    error = "图片加载失败";
                }
                else
                {
                    BitmapCache.Instance.Put(key, bitmap);
                }
            }
            imageView.Post(() =>
            {
                // Set only if the view still wants this key; a stale result is dropped.
                if (bitmap != null && _requests.GetOrCreateValue(imageView).Value == key)
                {
                    imageView.SetImageBitmap(bitmap);
                }
                // The callback runs for stale results too, on the view's thread.
                callback?.Invoke(bitmap, error);
            });
        }

        private static async Task<string> Download(string url, string file)
        {
            var response = await Http.HttpClient.GetAsync(new ImageRequest(url));
            // Disposed only when the response implements IDisposable; otherwise the cast yields
            // null and nothing is disposed.
            using (response as IDisposable)
            {
                if (!DataValidator.IsNullOrBlank(response.ErrorMessage))
                {
                    return response.ErrorMessage;
                }
                try
                {
                    // The GUID suffix keeps concurrent downloads of one key from writing the same
                    // temporary file.
                    var temp = file + "." + Guid.NewGuid().ToString("N");
                    File.WriteAllBytes(temp, await response.Body.ReadAsByteArrayAsync());
                    // 同一图片可能同时被多个ImageView下载：整个文件一次移入缓存，先下载完的保留，读取者不会读到写了一半的文件
                    try
                    {
                        File.Move(temp, file);
                    }
                    catch (IOException) when (File.Exists(file))
                    {
                        // Another download already moved its file in; this copy is deleted and the
                        // call still succeeds.
                        File.Delete(temp);
                    }
                    return null;
                }
                catch (IOException)
                {
                    // A failed write or move comes back as an error message, not as an exception.
                    return "图片保存失败";
                }
            }
        }

        private sealed class ImageRequest : IHttpRequest
        {
            public ImageRequest(string url)
            {
                Url = url;
            }

            public string Url { get; private set; }

            /// <summary>
            /// Image requests carry no body.
            /// </summary>
            public HttpContent Body => null;
        }
    }
}
