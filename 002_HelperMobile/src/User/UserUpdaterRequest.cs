/*
 * Sends a change to the current user's profile, with the kind of change in ActionType and its
 * arguments in Values. PostAsyncWait first validates Values. For an avatar change it then uploads
 * the local image at Values[0] and swaps that path for the returned URL before posting the change.
 * Any validation or upload error is returned, and the change is not sent.
 */
using Helper.Mobile.Location;
using Helper.User;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Helper.Mobile.User
{
    /// <summary>
    /// 用户信息更改请求
    /// </summary>
    public sealed class UserUpdaterRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public UserUpdaterRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 更改类型
        /// </summary>
        public UserUpdateAction ActionType { get; set; }

        /// <summary>
        /// 更改值组，按实际类型传递参数值组
        /// </summary>
        public string[] Values { get; set; }

        /// <summary>
        /// POST
        /// </summary>
        /// <returns></returns>
        public override async Task<Response> PostAsyncWait()
        {
            // CheckRequest returns an empty string when the values pass, and otherwise the message
            // to report.
            string err = CheckRequest();
            if (!err.IsNullOrBlank())
            {
                return Response.Error(err);
            }

            if (ActionType == UserUpdateAction.UpdateAvatar)
            {
                // A blank avatar path yields an error whose message is empty.
                if (Values[0].IsNullOrBlank())
                {
                    return Response.Error("");
                }

                // UploadImage rewrites Values[0], so the post below carries the server URL instead
                // of the local path.
                Response resp = await UploadImage();
                if (!resp.IsSuccess)
                {
                    return resp;
                }
            }

            return await base.PostAsyncWait();
        }

        /// <summary>
        /// 上传照片
        /// </summary>
        /// <returns></returns>
        private async Task<Response> UploadImage()
        {
            UploadRequest request = new UploadRequest(Constants.SERVER_BASIC_FILE_UPLOAD);
            // The upload field name is a hash key of the path, used below to pick this file's
            // entry out of the result list.
            string key = AppUtils.GetUrlHashKey(Values[0]);
            request.Files.Add(key, Values[0]);

            Response res = await request.PostAsyncWait();
            if (!res.IsSuccess)
            {
                return res;
            }

            // SingleOrDefault expects at most one entry with this key. No match becomes the error
            // "头像上传失败".
            UploadRequest.Result result = res.ToObject<List<UploadRequest.Result>>().SingleOrDefault(x => x.FieldName == key);
            if (result == null)
            {
                return Response.Error("头像上传失败");
            }

            // The upload response is returned here, and PostAsyncWait only checks its success
            // flag.
            Values[0] = result.FileUrl;
            return res;
        }

        /// <summary>
        /// 检查请求参数
        /// </summary>
        /// <returns></returns>
        private string CheckRequest()
        {
            // Values must pass IsNullOrBlank, and profile and phone changes need at least two
            // entries. No other action is checked for length.
            if (Values.IsNullOrBlank() ||
                (ActionType == UserUpdateAction.UpdateProfile && Values.Length < 2) ||
                (ActionType == UserUpdateAction.UpdatePhone && Values.Length < 2))
            {
                return "缺少修改参数";
            }

            // For a phone change, the first value must pass IsPhoneNumber.
            if (ActionType == UserUpdateAction.UpdatePhone && !Values[0].IsPhoneNumber())
            {
                return "手机号格式错误";
            }

            return string.Empty;
        }
    }
}
