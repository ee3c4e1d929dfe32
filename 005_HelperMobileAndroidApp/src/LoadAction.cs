namespace Helper.Mobile.Android.App
{
    /// <summary>
    /// Why a list loads. Each screen names its loads in its own words; names with one meaning share
    /// one value.
    /// </summary>
    public enum LoadAction
    {
        /// <summary>首次加载：从第一页开始，显示加载中</summary>
        Init = 0,
        Normal = Init,
        Create = Init,
        Loading = Init,
        FetchData = Init,

        /// <summary>刷新：重新加载第一页</summary>
        Refresh = 1,

        /// <summary>下拉刷新</summary>
        PullDownRefresh = 2,

        /// <summary>加载更多：下一页追加到列表</summary>
        LoadMore = 3,
        More = LoadMore,
        AppendData = LoadMore,
        PullUpRefresh = LoadMore,

        /// <summary>加载更多失败后重试同一页</summary>
        Retry = 4,
        LoadMoreRetry = Retry,
    }
}
