// Stands in for Xamarin.Android's Android.Graphics.Bitmap and Bitmap.CompressFormat: an image in memory (a System.Drawing
// bitmap, on Mono's libgdiplus), scaled and encoded as JPEG or PNG.
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Android.Graphics
{
    [Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(System.Drawing.Bitmap image) { Image = image; }

        /// <summary>The pixels, for the drawing stand-in; null once recycled.</summary>
        public System.Drawing.Bitmap Image { get; private set; }

        public int Width => Image.Width;
        public int Height => Image.Height;
        public bool IsRecycled => Image == null;

        public void Recycle()
        {
            lock (this) Image?.Dispose();
            Image = null;
        }

        /// <summary>A copy of a rectangle of the source's pixels.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            lock (source) return new Bitmap(source.Image.Clone(new System.Drawing.Rectangle(x, y, width, height), source.Image.PixelFormat));
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // The filter argument is ignored in this stub; on Android it chooses bilinear
            // filtering when scaling.
            lock (src) return new Bitmap(new System.Drawing.Bitmap(src.Image, dstWidth, dstHeight));
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == format.Format.Guid);
            using (var p = new EncoderParameters(1))
            {
                p.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                lock (this) Image.Save(stream, codec, p);
            }
            // This stub returns true whenever nothing throws, unlike Android, where compress
            // returns false when encoding fails.
            return true;
        }

        [Register("android/graphics/Bitmap$CompressFormat", DoNotGenerateAcw = true)]
        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Jpeg = new CompressFormat(ImageFormat.Jpeg);
            public static readonly CompressFormat Png = new CompressFormat(ImageFormat.Png);

            CompressFormat(ImageFormat format) { Format = format; }

            internal ImageFormat Format { get; }
        }
    }
}
