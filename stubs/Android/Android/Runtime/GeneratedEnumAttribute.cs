// Stands in for Xamarin.Android's Android.Runtime.GeneratedEnumAttribute (a marker on parameters/returns of bound enums).
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
