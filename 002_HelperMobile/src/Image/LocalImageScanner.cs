/*
 * Lists image files under the device's public Pictures folder and all its subfolders on a
 * background task. The files are sorted newest first by last write time, and each photo's album is
 * the name of the folder that holds it. The callback runs on that background thread, so callers
 * that update views must switch threads themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;

namespace Helper.Mobile.Image
{
    /// <summary>
    /// 扫描本机图片（设备的图片目录及其子目录，子目录即相册），在后台线程回调，按时间从新到旧
    /// </summary>
    public static class LocalImageScanner
    {
        /// <summary>
        /// Compared with the lower-cased extension, so ".JPG" matches as well.
        /// </summary>
        private static readonly string[] IMAGE_EXTENSIONS = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        public static void StartScan(Context context, Action<IList<PhotoInfo>> callback)
        {
            Task.Factory.StartNew(() =>
            {
                var dir = new DirectoryInfo(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath);
                // The whole tree is read before sorting; with no images the list is empty.
                IList<PhotoInfo> photos = dir.EnumerateFiles("*", SearchOption.AllDirectories)
                    .Where(x => IMAGE_EXTENSIONS.Contains(x.Extension.ToLowerInvariant()))
                    .OrderByDescending(x => x.LastWriteTime)
                    .Select(x => new PhotoInfo { FileName = x.FullName, AlbumName = x.Directory.Name })
                    .ToList();
                callback?.Invoke(photos);
            });
        }

        /// <summary>
        /// 本机图片
        /// </summary>
        public class PhotoInfo
        {
            /// <summary>
            /// 文件完整路径
            /// </summary>
            public string FileName { get; set; }

            /// <summary>
            /// 相册名（所在目录名）
            /// </summary>
            public string AlbumName { get; set; }
        }
    }
}
