namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务分类
    /// </summary>
    public class CountTagInfo
    {
        /// <summary>
        /// 分类名
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 分类包含的任务数
        /// </summary>
        public int Num { get; set; }
    }

    /// <summary>
    /// 统计任务分类的请求
    /// </summary>
    public class CountTagRequest : Request
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="url"></param>
        public CountTagRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// 区域编码
        /// </summary>
        public string AdCode { get; set; }

        /// <summary>
        /// 需要统计的分类组
        /// </summary>
        public string[] Tags { get; set; }
    }
}
