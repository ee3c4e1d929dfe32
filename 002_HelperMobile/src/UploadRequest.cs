/*
 * Multipart upload request. CompressImages copies each chosen image into the temp directory if it
 * is not already there, compresses it and registers it in Files under a hash key of its path.
 * GetContentBody then sends the normal JSON body as a "data" part plus one file part per existing
 * path. CompressImages must finish before posting for the prepared images to be included.
 */
using Helper.Mobile.Image;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.IO;
using Helper.Mobile.Serialization;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Helper.Mobile
{
    /// <summary>
    /// 文件上传请求实体
    /// </summary>
    public sealed class UploadRequest : Request
    {
        public UploadRequest(string url) : base(url)
        {
            Files = new Dictionary<string, string>();
        }

        /// <summary>
        /// 要上传的文件 Key:文件的键名 Value:文件路径
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, string> Files { get; private set; }

        protected override HttpContent GetContentBody()
        {
            var multipartContent = new MultipartFormDataContent();
            // The base JSON, including Client, goes in as the form field "data". Files is marked
            // [JsonIgnore], so the paths are not repeated there.
            multipartContent.Add(base.GetContentBody(), "data");

            foreach (var keyValue in this.Files)
            {
                // A path that no longer exists is skipped without failing the upload.
                if (File.Exists(keyValue.Value))
                {
                    // Each stream is owned by its StreamContent part, and disposing the multipart
                    // content disposes those parts.
                    var fileStream = File.OpenRead(keyValue.Value);
                    multipartContent.Add(new StreamContent(fileStream), keyValue.Key, Path.GetFileName(keyValue.Value));
                }
            }
            return multipartContent;
        }

        public override void Dispose()
        {
            // Files is cleared and set to null after the base cleanup, so no member may use Files
            // once the request is disposed.
            base.Dispose();
            this.Files.Clear();
            this.Files = null;
        }

        /// <summary>
        /// 压缩图像
        /// </summary>
        /// <returns>返回处理失败的图像（文件不存在或加载失败等）</returns>
        public async Task<string> CompressImages(IList<string> localImages)
        {
            // Errors are returned as text instead of thrown; an empty string means every image was
            // prepared.
            if (localImages == null || localImages.Count == 0)
            {
                return "请选择要上传的图片";
            }
            var result = await Task.Factory.StartNew(() =>
             {
                 try
                 {
                     var tempDir = AppContext.AppTempDir;
                     for (int i = 0, len = localImages.Count; i < len; i++)
                     {
                         var fileName = localImages[i];
                         var dest = Path.Combine(tempDir, fileName);
                         // An image already inside the temp directory is compressed where it is.
                         // Any other image is copied there under a new GUID name with its
                         // extension, so originals outside the temp directory are not modified.
                         if (!localImages[i].StartsWith(tempDir, StringComparison.OrdinalIgnoreCase))
                         {
                             fileName = string.Format("{0}{1}", Guid.NewGuid(), Path.GetExtension(localImages[i]));
                             dest = Path.Combine(tempDir, fileName);
                             if (!File.Exists(localImages[i]))
                             {
                                 // A missing file stops processing at that image, but images
                                 // handled earlier remain in Files.
                                 return string.Format("图片“{0}”不存在或已删除", localImages[i]);
                             }
                             File.Copy(localImages[i], dest, true);
                         }
                         // Compression is applied to the temp path using the upload limits for
                         // width, height and byte size.
                         ImageUtils.Compress(dest, Constants.IMAGE_UPLOAD_MAX_PIXELS, Constants.IMAGE_UPLOAD_MAX_PIXELS, Constants.IMAGE_UPLOAD_MAX_BYTES);

                         var fileKeyName = AppUtils.GetUrlHashKey(dest);
                         // Dictionary.Add throws on a duplicate key, for example the same temp
                         // path listed twice. That exception reaches the catch below and fails the
                         // whole call.
                         Files.Add(fileKeyName, dest);
                     }
                 }
                 catch (Exception ex)
                 {
                     // Unexpected errors go to the crash log through HandleException, and the
                     // caller gets a generic message.
                     AppContext.HandleException(ex);
                     return "图片处理失败，无法完成上传";
                 }
                 return string.Empty;
             });
            return result;
        }

        /// <summary>
        /// 获取图片返回值的结果集
        /// </summary>
        public class Result
        {
            /// <summary>
            /// 字段名
            /// </summary>
            public string FieldName { get; set; }
            /// <summary>
            /// 文件路径
            /// </summary>
            public string FileUrl { get; set; }
        }
    }
}
