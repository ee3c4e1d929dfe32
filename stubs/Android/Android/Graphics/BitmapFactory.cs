// Stands in for Xamarin.Android's Android.Graphics.BitmapFactory and BitmapFactory.Options: decodes an image file or app resource
// (bounds only, or down-sampled by a power of two), with System.Drawing; an unreadable file gives null and -1 bounds, as on Android.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Android.Graphics
{
    [Register("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
    public class BitmapFactory : Java.Lang.Object
    {
        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        /// <summary>Decodes a drawable or mipmap of the app (its file under Resources/); null when there is none.</summary>
        public static Bitmap DecodeResource(Content.Res.Resources res, int id) => Host.ResourceTable.File(id) is string f ? DecodeFile(f) : null;

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            try
            {
                using (var stream = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))   // Android locks no file
                using (var image = System.Drawing.Image.FromStream(stream, false, false))
                {
                    if (opts != null && opts.InJustDecodeBounds)
                    {
                        opts.OutWidth = image.Width;
                        opts.OutHeight = image.Height;
                        return null;
                    }
                    int sample = 1;
                    while (sample * 2 <= (opts?.InSampleSize ?? 1)) sample *= 2;
                    var bitmap = new System.Drawing.Bitmap(image, Math.Max(1, image.Width / sample), Math.Max(1, image.Height / sample));
                    if (opts != null)
                    {
                        opts.OutWidth = bitmap.Width;
                        opts.OutHeight = bitmap.Height;
                    }
                    return new Bitmap(bitmap);
                }
            }
            catch (Exception e) when (e is IOException || e is ArgumentException || e is OutOfMemoryException || e is ExternalException || e is UnauthorizedAccessException)
            {
                if (opts != null) opts.OutWidth = opts.OutHeight = -1;
                return null;
            }
        }

        [Register("android/graphics/BitmapFactory$Options", DoNotGenerateAcw = true)]
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }
    }
}
