using System;

namespace Helper.Mobile
{
    /// <summary>
    /// Sent as JSON holding Client, Type, TargetId and Content. Url is not included.
    /// </summary>
    public class ComplaintRequest : Request
    {
        public ComplaintRequest(string url) : base(url) { }

        /// <summary>
        /// 投诉对象的类型
        /// </summary>
        public ComplaintType Type { get; set; }

        /// <summary>
        /// 投诉对象
        /// </summary>
        public Guid TargetId { get; set; }

        /// <summary>
        /// 投诉原因
        /// </summary>
        public string Content { get; set; }
    }
}
