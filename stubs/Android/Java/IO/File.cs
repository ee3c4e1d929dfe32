// Stands in for Xamarin.Android's Java.IO.File (java.io.File): a path.
using System.IO;
using Android.Runtime;

namespace Java.IO
{
    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object
    {
        public File(string pathname) { AbsolutePath = Path.GetFullPath(pathname); }

        public string AbsolutePath { get; }

        public override string ToString() => AbsolutePath;
    }
}
