/*
 * Posts an album entry after optionally uploading one image. AddImage stores a local file path.
 * When that path is set, PostAsyncWait compresses and uploads the file, copies the returned URL
 * into ImageUrl, and then sends the request itself. A compression error or a failed upload is
 * returned as the response, and the album request is not sent.
 */
using Helper.Mobile;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 艺人相册添加 Request
    /// </summary>
    public sealed class AddUserAlbumRequest : Request
    {
        public AddUserAlbumRequest(string url) : base(url)
        {
        }
        
        private string mFile;
        
        public string ImageUrl
        {
            get; set;
        }

        private async Task<Response> UploadFiles()
        {
            UploadRequest upload = new UploadRequest(Constants.SERVER_BASIC_FILE_UPLOAD);
            string err = await upload.CompressImages(new List<string> { mFile });
            if (!err.IsNullOrBlank())
            {
                return Response.Error(err);
            }
            // 上传文件
            Response response;
            if (!(response = await upload.PostAsyncWait()).IsSuccess)
            {
                // 上传文件失败
                return response;
            }
            var fileObjs = response.ToObject<List<UploadRequest.Result>>();
            // 图片附件放入返回值
            if (fileObjs.Count == 1)
            {
                ImageUrl = fileObjs[0].FileUrl;
            }
            return response;
        }

        public async override Task<Response> PostAsyncWait()
        {
            Response response;
            // A blank path skips the upload, and the request is sent as is.
            if (!mFile.IsNullOrBlank() && !(response = await UploadFiles()).IsSuccess)
                return response;
            return await base.PostAsyncWait();
        }

        public override void Dispose()
        {
            base.Dispose();
            mFile = null;
            ImageUrl = null;
        }

        public void AddImage(string file)
        {
            mFile = file;
        }
    }
}
