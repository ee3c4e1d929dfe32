/*
 * Reads image bounds, decodes at a power-of-two sample size, and re-encodes as a JPEG under a size
 * limit. DecodeFile picks its sample from GetImageSize's bounds-only read. Compress(file) decodes
 * through DecodeFile, scales the result to fit exactly, then passes it to Compress(bitmap), which
 * lowers the quality in steps of 10 and overwrites the file.
 */
using System;
using System.IO;
using Android.Graphics;

namespace Helper.Mobile.Image
{
    /// <summary>
    /// 图片处理：尺寸、按采样率解码、压缩为不超过指定大小的JPEG
    /// </summary>
    public static class ImageUtils
    {
        /// <summary>
        /// 获取图片尺寸 {宽, 高}，读取失败时小于1
        /// </summary>
        public static int[] GetImageSize(string filePath)
        {
            // InJustDecodeBounds reads only the header, filling OutWidth and OutHeight without
            // decoding pixels.
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(filePath, options);
            return new[] { options.OutWidth, options.OutHeight };
        }

        /// <summary>
        /// 按采样率（2的幂）解码图片，解码后的宽高仍不小于指定宽高（小于1表示不限制），读取失败时返回null
        /// </summary>
        public static Bitmap DecodeFile(string filePath, int maxWidth, int maxHeight)
        {
            var size = GetImageSize(filePath);
            if (size[0] < 1 || size[1] < 1)
            {
                return null;
            }
            int sample = 1;
            // Halves while each limit set is still met at the next size: 4000×3000 with limits
            // 1000 and 0 goes to sample 2 (2000), then 4 (1000), and stops because 4000/8 = 500 <
            // 1000, giving 1000×750.
            while ((maxWidth > 0 || maxHeight > 0) && (maxWidth < 1 || size[0] / (sample * 2) >= maxWidth) && (maxHeight < 1 || size[1] / (sample * 2) >= maxHeight))
            {
                sample *= 2;
            }
            // The loop only yields powers of two, which the decoder takes as they are.
            return BitmapFactory.DecodeFile(filePath, new BitmapFactory.Options { InSampleSize = sample });
        }

        /// <summary>
        /// 压缩图片文件：缩小到最大宽高以内，再保存为不超过 maxKBytes 的JPEG（覆盖原文件）
        /// </summary>
        public static void Compress(string filePath, int maxWidth, int maxHeight, int maxKBytes)
        {
            var bitmap = DecodeFile(filePath, maxWidth, maxHeight) ?? throw new IOException("无法读取图片：" + filePath);
            // Sampling can leave up to twice the limit, so an exact ratio follows: 1000×750 with
            // limits 800×800 gives min(0.8, 1.067) = 0.8, or 800×600.
            var scale = Math.Min((float)maxWidth / bitmap.Width, (float)maxHeight / bitmap.Height);
            if (scale < 1)
            {
                // Math.Max keeps each side at least 1 pixel after rounding down.
                var scaled = Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true);
                // The sampled bitmap is recycled once the scaled copy exists.
                bitmap.Recycle();
                bitmap = scaled;
            }
            Compress(bitmap, maxKBytes, filePath);
            bitmap.Recycle();
        }

        /// <summary>
        /// 将图片保存为不超过 maxKBytes 的JPEG（逐步降低质量，最低10）
        /// </summary>
        public static void Compress(Bitmap bitmap, int maxKBytes, string outFilePath)
        {
            using (var stream = new MemoryStream())
            {
                int quality = 90;
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                // Tries quality 90, 80 and so on down to 10, then writes the last result even if
                // still too large; maxKBytes 200 means 204,800 bytes.
                while (stream.Length > maxKBytes * 1024L && quality > 10)
                {
                    quality -= 10;
                    // Clears the buffer so each attempt measures only its own output.
                    stream.SetLength(0);
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                }
                File.WriteAllBytes(outFilePath, stream.ToArray());
            }
        }
    }
}
