/*
 * Image URL and pixel dimensions, with a helper that fits the image inside a square bound while
 * keeping its aspect ratio.
 */
using Newtonsoft.Json;

namespace Helper.Mobile
{
    public sealed class ImageInfo
    {
        /// <summary>
        /// 计算最佳尺寸
        /// </summary>
        /// <param name="max"></param>
        /// <returns></returns>
        public int[] GetBestSize(int max)
        {
            int maxWidth = this.Width;
            int maxHeight = this.Height;
            var scale = this.Scale;
            // Width is clamped first and height follows from the ratio; then height is clamped if
            // it is still too large. With max 800, 2000x1000 gives 800x400. 1000x3000 first
            // becomes 800x2400 and then 266x800, because the int casts truncate.
            if (maxWidth > max)
            {
                maxWidth = max;
                maxHeight = (int)(maxWidth / scale);
            }
            if (maxHeight > max)
            {
                maxHeight = max;
                maxWidth = (int)(maxHeight * scale);
            }
            return new int[] { maxWidth, maxHeight };
        }

        /// <summary>
        /// 获取图片比例
        /// </summary>
        [JsonIgnore]
        public float Scale => (float)Width / Height;

        /// <summary>
        /// URL地址
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }
    }
}
