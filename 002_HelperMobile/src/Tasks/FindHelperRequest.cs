using Helper.Mobile.Location;
using Helper.Mobile.User;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 获取帮助者列表请求
    /// </summary>
    public sealed class FindHelperRequest : RequestPaging
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public FindHelperRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// 区域编码
        /// </summary>
        public string AdCode { get; set; }
    }
}
