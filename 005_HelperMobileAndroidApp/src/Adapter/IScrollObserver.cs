/*
 * Declares the scroll-state callback that both adapter bases implement to track whether their list
 * is scrolling.
 */
namespace Helper.Mobile.Android.App.Adapter
{
    using AbsListView = global::Android.Widget.AbsListView;
    using RecyclerView = global::Android.Support.V7.Widget.RecyclerView;

    public interface IScrollObserver
    {
        void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex);
    }
}
