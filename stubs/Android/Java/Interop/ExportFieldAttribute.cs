// Stands in for Xamarin.Android's Java.Interop.ExportFieldAttribute: a static method exported as a Java static field (e.g. CREATOR).
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}
