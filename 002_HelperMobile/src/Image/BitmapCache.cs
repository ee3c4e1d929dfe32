/*
 * Keeps decoded bitmaps in memory under a byte budget and evicts the least recently used first. A
 * linked list holds the entries in order of use, and a dictionary maps each key to its list node,
 * so a lookup, a move to the front or a removal needs no scan. Every operation locks the list, so
 * background loads and UI-thread reads can share the single instance.
 */
using System.Collections.Generic;
using Android.Graphics;

namespace Helper.Mobile.Image
{
    /// <summary>
    /// 内存图片缓存（LRU，按图片占用的内存限制大小），键为 ImageLoader.ParseImageUrl 的地址或本地文件路径
    /// </summary>
    public sealed class BitmapCache
    {
        /// <summary>
        /// 最大占用内存（字节）
        /// </summary>
        private const long MAX_BYTES = 32 * 1024 * 1024;

        /// <summary>
        /// Most recently used at the head; eviction takes from the tail.
        /// </summary>
        private readonly LinkedList<KeyValuePair<string, Bitmap>> _list = new LinkedList<KeyValuePair<string, Bitmap>>();
        private readonly Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>> _nodes = new Dictionary<string, LinkedListNode<KeyValuePair<string, Bitmap>>>();
        /// <summary>
        /// Estimated bytes of all entries, added in Put and subtracted in Remove through SizeOf.
        /// </summary>
        private long _bytes;

        private BitmapCache()
        {
        }

        public static BitmapCache Instance { get; } = new BitmapCache();

        /// <summary>
        /// 获取缓存的图片，没有时返回null
        /// </summary>
        public Bitmap Get(string key)
        {
            lock (_list)
            {
                // A null key, an absent key or a recycled bitmap counts as a miss; a recycled
                // entry stays in the cache.
                if (key == null || !_nodes.TryGetValue(key, out var node) || node.Value.Value.IsRecycled)
                {
                    return null;
                }
                // A hit moves the node to the head, so it is evicted last.
                _list.Remove(node);
                _list.AddFirst(node);
                return node.Value.Value;
            }
        }

        internal void Put(string key, Bitmap bitmap)
        {
            lock (_list)
            {
                // Replacing a key first subtracts the old bitmap's size, so _bytes never counts
                // one key twice.
                Remove(key);
                _nodes[key] = _list.AddFirst(new KeyValuePair<string, Bitmap>(key, bitmap));
                _bytes += SizeOf(bitmap);
                // Evicts from the tail but always keeps the entry just added: a 3000×3000 bitmap
                // (36,000,000 bytes) stays alone even though it exceeds 33,554,432.
                while (_bytes > MAX_BYTES && _list.Count > 1)
                {
                    Remove(_list.Last.Value.Key);
                }
            }
        }

        internal void Remove(string key)
        {
            lock (_list)
            {
                if (_nodes.TryGetValue(key, out var node))
                {
                    _nodes.Remove(key);
                    _list.Remove(node);
                    _bytes -= SizeOf(node.Value.Value);
                }
            }
        }

        /// <summary>
        /// Counts 4 bytes per pixel, so 100×50 gives 20,000; a recycled bitmap counts 0.
        /// </summary>
        private static long SizeOf(Bitmap bitmap) => bitmap.IsRecycled ? 0 : 4L * bitmap.Width * bitmap.Height;
    }
}
