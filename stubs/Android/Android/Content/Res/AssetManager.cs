// Stands in for Android.Content.Res.AssetManager: the app's Assets folder, copied next to the app's assembly.
using System.IO;
using Android.Host;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        AssetManager() { }

        static string Dir => Path.Combine(Path.GetDirectoryName(ResourceTable.Dir), "Assets");

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Dir, fileName));
    }
}
