using Helper.Mobile.Serialization;
using System.Collections.Generic;

namespace Helper.Mobile.Tasks
{
    /// <summary>
    /// 任务有效期下拉列表资源信息
    /// </summary>
    public class TaskExpiresInfo
    {
        private const string RESOURCE_FILE_NAME = "task_expires.json";

        /// <summary>
        /// 有效期分钟
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 获取所有选项
        /// </summary>
        /// <returns></returns>
        public static IList<TaskExpiresInfo> GetAll() => AppUtils.GetResourceContent(RESOURCE_FILE_NAME).FromJson<List<TaskExpiresInfo>>();
    }
}
