using Helper.Mobile.Location;
using Helper.Mobile.User;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 获取任务信息请求
    /// </summary>
    public sealed class TaskRequest : RequestPaging
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public TaskRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 区域编码
        /// </summary>
        public string AdCode { get; set; }
    }
}
