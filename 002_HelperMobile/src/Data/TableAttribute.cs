using System;

namespace Helper.Mobile.Data
{
    /// <summary>
    /// 表标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class TableAttribute : Attribute
    {
    }
}
