using Android.Runtime;

[assembly: global::Android.Runtime.ResourceDesignerAttribute ("Amap.Resource", IsApplication=false)]
