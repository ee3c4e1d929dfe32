// Stands in for Xamarin.Android's Android.App.ApplicationAttribute (marks the app's Application class; the device finds it).
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
        public bool HardwareAccelerated { get; set; }
        public bool LargeHeap { get; set; }
        public bool Persistent { get; set; }
        public bool SupportsRtl { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
    }
}
