/*
 * Publishes a new task. Any queued local image paths are compressed and uploaded first, and the
 * returned URLs and pixel sizes refill Images; only then is the task itself posted. On success,
 * the server-assigned Id and DateCreated are copied back onto the request, which is turned into a
 * UserTask and broadcast as a local TASK_NEW notification. A failed upload returns the upload's
 * response, and the task is not posted. mFiles is the state shared by AddImage, ClearImages and
 * the upload step. Dispose sets both lists to null, so any later call to AddImage, ClearImages or
 * PostAsyncWait dereferences null.
 */
using Helper.Mobile.Image;
using Helper.Mobile.Location;
using Helper.Mobile.Message;
using Helper.Mobile.Serialization;
using Helper.Mobile.User;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 发布新任务请求
    /// </summary>
    public sealed class NewTaskRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public NewTaskRequest(string url) : base(url)
        {
            // Both lists start empty with a preset capacity. mFiles holds local paths waiting for
            // upload; Images holds the uploaded results.
            mFiles = new List<string>(9);
            Images = new List<ImageInfo>(9);
        }

        /// <summary>
        /// 请求
        /// </summary>
        /// <returns></returns>
        public override async Task<Response> PostAsyncWait()
        {
            // With no queued paths the upload is skipped, and Images keeps whatever the caller
            // set, an empty list by default.
            if (mFiles.Count > 0)
            {
                // The upload runs first so that Images holds server URLs by the time
                // base.PostAsyncWait sends this request. An upload error is returned unchanged.
                Response resp = await UploadFiles();
                if (!resp.IsSuccess)
                {
                    return resp;
                }
            }

            Response response = await base.PostAsyncWait();
            if (response.IsSuccess)
            {
                // Id and DateCreated have private setters and are filled only here, from the
                // server's Result. CityName in the result is not copied.
                Result result = response.ToObject<Result>();
                Id = result.Id;
                DateCreated = result.DateCreated;

                // UserTask.Parse reads this request after Id and DateCreated are set, so the
                // notification carries the server values.
                var userTask = UserTask.Parse(this);
                LocalNotification.Send(LocalNotification.TASK_NEW, new NotifyExtra { { Constants.EXTRA_DATA, userTask } });
            }

            return response;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        private async Task<Response> UploadFiles()
        {
            // CompressImages returns an error text on failure and a blank text on success. A
            // non-blank text becomes an error Response and nothing is posted.
            var upload = new UploadRequest(Constants.SERVER_BASIC_FILE_UPLOAD);
            string result = await upload.CompressImages(mFiles);
            if (!result.IsNullOrBlank())
            {
                return Response.Error(result);
            }

            Response response = await upload.PostAsyncWait();
            if (response.IsSuccess)
            {
                // The response holds one result per uploaded field. Each FieldName is looked up in
                // upload.Files to find the local file whose pixel size is measured.
                var data = response.ToObject<List<UploadRequest.Result>>();
                // Clearing before refilling means that calling PostAsyncWait again re-uploads the
                // same mFiles without appending duplicates to Images.
                Images.Clear();
                foreach (var item in data)
                {
                    // GetImageSize gives the width at index 0 and the height at index 1, as used
                    // below.
                    int[] size = ImageUtils.GetImageSize(upload.Files[item.FieldName]);
                    var img = new ImageInfo
                    {
                        Width = size[0],
                        Height = size[1],
                        ImageUrl = item.FileUrl
                    };

                    Images.Add(img);
                }
            }

            return response;
        }

        /// <summary>
        /// 文件路径列表
        /// </summary>
        private List<string> mFiles;

        /// <summary>
        /// 添加需要上传的图片
        /// </summary>
        /// <param name="files"></param>
        public void AddImage(params string[] files)
        {
            // Paths accumulate across calls and are not de-duplicated, so a path added twice is
            // kept twice.
            mFiles.AddRange(files);
        }

        /// <summary>
        /// 清除需要上传的图片
        /// </summary>
        public void ClearImages() => mFiles.Clear();

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            mFiles.Clear();
            mFiles = null;
            Images.Clear();
            Images = null;
        }

        /// <summary>
        /// 任务Id
        /// </summary>
        [JsonIgnore]
        public Guid Id { get; private set; }

        /// <summary>
        /// 任务创建时间
        /// </summary>
        [JsonIgnore]
        public DateTime DateCreated { get; private set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 图片资源
        /// </summary>
        public List<ImageInfo> Images { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        public int Expires { get; set; }

        /// <summary>
        /// 发单人位置信息
        /// </summary>
        public LocationInfo Location { get; set; }

        /// <summary>
        /// 加油者性别
        /// </summary>
        public Genders Gender { get; set; }

        /// <summary>
        /// 加油者年龄段最小值
        /// </summary>
        public int AgeMin { get; set; }

        /// <summary>
        /// 加油者年龄段最大值
        /// </summary>
        public int AgeMax { get; set; }

        /// <summary>
        /// 响应结果
        /// </summary>
        public class Result
        {
            public Guid Id { get; set; }

            public DateTime DateCreated { get; set; }

            public string CityName { get; set; }
        }
    }
}
