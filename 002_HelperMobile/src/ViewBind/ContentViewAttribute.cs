using System;

namespace Helper.Mobile.ViewBind
{
    /// <summary>
    /// 界面布局标记：Activity、Dialog 在 ViewBinder.Bind 时设置该布局，Fragment 自行加载
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentViewAttribute : Attribute
    {
        public ContentViewAttribute(int layoutId)
        {
            LayoutId = layoutId;
        }

        /// <summary>
        /// 布局资源Id
        /// </summary>
        public int LayoutId { get; private set; }
    }
}
