// Stands in for Xamarin.Android's Android.Runtime.ResourceIdManager: runs the application's Resource.UpdateIdValues() once,
// the designer found through [assembly: ResourceDesigner("…", IsApplication = true)] in the loaded assemblies.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static bool done;

        public static void UpdateIdValues()
        {
            if (done) return;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var designer = asm.GetCustomAttributes(typeof(ResourceDesignerAttribute), false).Cast<ResourceDesignerAttribute>().FirstOrDefault(a => a.IsApplication);
                var update = designer == null ? null : asm.GetType(designer.FullName)?.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (update == null) continue;
                done = true;
                update.Invoke(null, null);
                return;
            }
        }
    }
}
