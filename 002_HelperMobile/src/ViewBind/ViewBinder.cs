/*
 * Binds views into annotated members by reflection. The Activity and Dialog overloads first set
 * the layout named by ContentViewAttribute, which has to come first because FindViewById searches
 * the current content. Every overload then calls the private Bind, which walks the target's type
 * chain and assigns FindViewById results to each [View] field and property.
 */
using System;
using System.Reflection;
using Android.App;
using Android.Views;

namespace Helper.Mobile.ViewBind
{
    /// <summary>
    /// 视图绑定：按 [ContentView] 设置布局，再按 [View(id)] 给目标（含基类）的字段和属性赋值
    /// </summary>
    public static class ViewBinder
    {
        /// <summary>
        /// DeclaredOnly with the base-type walk visits each member once, on the type that declares
        /// it, including private members of base classes.
        /// </summary>
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Bind(Activity activity)
        {
            // This lookup also finds the attribute on a base class, in line with Inherited = true.
            var content = activity.GetType().GetCustomAttribute<ContentViewAttribute>();
            if (content != null)
            {
                activity.SetContentView(content.LayoutId);
            }
            Bind(activity, activity.FindViewById);
        }

        public static void Bind(Dialog dialog)
        {
            var content = dialog.GetType().GetCustomAttribute<ContentViewAttribute>();
            if (content != null)
            {
                dialog.SetContentView(content.LayoutId);
            }
            Bind(dialog, dialog.FindViewById);
        }

        /// <summary>
        /// 视图绑定自身的子视图
        /// </summary>
        public static void Bind(View view) => Bind(view, view.FindViewById);

        /// <summary>
        /// 从视图查找并绑定到目标（ViewHolder 等）
        /// </summary>
        public static void Bind(View source, object target) => Bind(target, source.FindViewById);

        /// <summary>
        /// Fragments load their own layout, so only member binding runs, against the inflated root.
        /// </summary>
        public static void Bind(Android.Support.V4.App.Fragment target, View source) => Bind(target, source.FindViewById);

        private static void Bind(object target, Func<int, View> findView)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(MEMBER_FLAGS))
                {
                    var attr = field.GetCustomAttribute<ViewAttribute>();
                    if (attr != null)
                    {
                        // An id not found stores null.
                        field.SetValue(target, findView(attr.Id));
                    }
                }
                foreach (var property in type.GetProperties(MEMBER_FLAGS))
                {
                    var attr = property.GetCustomAttribute<ViewAttribute>();
                    if (attr != null)
                    {
                        // The property needs a setter; SetValue on a get-only property throws.
                        property.SetValue(target, findView(attr.Id));
                    }
                }
            }
        }
    }
}
