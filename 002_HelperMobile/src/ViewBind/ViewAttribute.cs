using System;

namespace Helper.Mobile.ViewBind
{
    /// <summary>
    /// 视图绑定标记：ViewBinder.Bind 用 FindViewById(Id) 的结果给字段或属性赋值
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class ViewAttribute : Attribute
    {
        public ViewAttribute(int id)
        {
            Id = id;
        }

        /// <summary>
        /// 视图的资源Id
        /// </summary>
        public int Id { get; private set; }
    }
}
