// Stands in for Xamarin.Android's Android.Content.PM.PackageManager, PackageInfo and PackageInfoFlags: the installed app's
// package, read from its AndroidManifest.xml (copied next to the running program, or in Properties/ there).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.PM
{
    [Register("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
    public class PackageManager : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static XElement manifest;

        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>The app's manifest element.</summary>
        public static XElement Manifest
        {
            get
            {
                if (manifest != null) return manifest;
                var dir = AppDomain.CurrentDomain.BaseDirectory;
                var file = new[] { Path.Combine(dir, "AndroidManifest.xml"), Path.Combine(dir, "Properties", "AndroidManifest.xml") }.FirstOrDefault(File.Exists)
                    ?? throw new FileNotFoundException("PackageManager stand-in: no AndroidManifest.xml next to the program", Path.Combine(dir, "AndroidManifest.xml"));
                return manifest = XDocument.Load(file).Root;
            }
        }

        internal static ICollection<string> RequestedPermissions
            => Manifest.Elements("uses-permission").Select(e => (string)e.Attribute(android + "name")).ToList();

        /// <summary>
        /// packageName and flags are ignored, so this stub always describes the app's own manifest,
        /// where Android looks up the named package and throws PackageManager.NameNotFoundException
        /// when it is not installed.
        /// </summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
            => new PackageInfo { VersionCode = (int?)Manifest.Attribute(android + "versionCode") ?? 0, VersionName = (string)Manifest.Attribute(android + "versionName") };
    }

    [Register("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
    public class PackageInfo : Java.Lang.Object
    {
        public int VersionCode { get; internal set; }
        public string VersionName { get; internal set; }
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }
}
