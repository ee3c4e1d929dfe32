/*
 * Caches the article font-size string from local storage. The getter reads storage only while the
 * cache is blank, and the setter saves to storage before updating the cache.
 */
namespace Helper.Mobile
{
    /// <summary>
    /// App设置
    /// </summary>
    public static class AppSettings
    {
        private static string _CacheFontSize;
        /// <summary>
        /// 文章视图字体大小
        /// </summary>
        public static string FontSize
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_CacheFontSize))
                {
                    _CacheFontSize = AppContext.GetLocalStorage(Constants.KEY_FONT_SIZE);
                }
                return _CacheFontSize;
            }
            set
            {
                AppContext.SetLocalStorage(Constants.KEY_FONT_SIZE, value);
                _CacheFontSize = value;
            }
        }
    }
}
