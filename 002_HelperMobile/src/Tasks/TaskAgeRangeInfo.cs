using Helper.Mobile.Serialization;
using System.Collections.Generic;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务年龄段下拉列表资源信息
    /// </summary>
    public class TaskAgeRangeInfo
    {
        /// <summary>
        /// Every GetAll call parses this bundled JSON again and returns a new list; nothing is
        /// cached here.
        /// </summary>
        private const string RESOURCE_FILE_NAME = "task_age.json";

        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 年龄段最小值
        /// </summary>
        public int Min { get; set; }

        /// <summary>
        /// 年龄段最大值
        /// </summary>
        public int Max { get; set; }

        /// <summary>
        /// 加载所有选项
        /// </summary>
        /// <returns></returns>
        public static IList<TaskAgeRangeInfo> GetAll() => AppUtils.GetResourceContent(RESOURCE_FILE_NAME).FromJson<List<TaskAgeRangeInfo>>();
    }
}
