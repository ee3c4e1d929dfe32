// Stands in for Android.Widget.IAdapter, IListAdapter, BaseAdapter and BaseAdapter<T>: the rows of a list view; a list made from
// one asks it for every row's view and rebuilds them after NotifyDataSetChanged.
using System;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Lacks Android's HasStableIds, RegisterDataSetObserver and UnregisterDataSetObserver. Lists
    /// here subscribe to BaseAdapter.DataSetChanged instead, so only BaseAdapter subclasses tell a
    /// list of changes.
    /// </summary>
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter() { }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Raised by NotifyDataSetChanged for the lists showing this adapter.</summary>
        internal event Action DataSetChanged;

        public abstract int Count { get; }
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public virtual bool HasStableIds => false;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool IsEnabled(int position) => true;

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    /// <summary>What a list view's Adapter returns once it has headers or footers: those rows around the app's adapter's.</summary>
    internal class HeaderViewListAdapter : Java.Lang.Object, IListAdapter
    {
        readonly ListView list;

        internal HeaderViewListAdapter(ListView list, IListAdapter adapter) { this.list = list; WrappedAdapter = adapter; }

        public IListAdapter WrappedAdapter { get; }

        int Headers => list.HeaderViewsCount;

        public int Count => Headers + WrappedAdapter.Count + list.FooterViewsCount;
        public bool IsEmpty => WrappedAdapter.IsEmpty;
        public int ViewTypeCount => WrappedAdapter.ViewTypeCount + 1;
        public Java.Lang.Object GetItem(int position) => Inner(position) is int i ? WrappedAdapter.GetItem(i) : null;
        public long GetItemId(int position) => Inner(position) is int i ? WrappedAdapter.GetItemId(i) : -1;
        public int GetItemViewType(int position) => Inner(position) is int i ? WrappedAdapter.GetItemViewType(i) : -2;
        public View GetView(int position, View convertView, ViewGroup parent) => Inner(position) is int i ? WrappedAdapter.GetView(i, convertView, parent) : position < Headers ? list.Headers[position] : list.Footers[position - Headers - WrappedAdapter.Count];
        public bool IsEnabled(int position) => !(Inner(position) is int i) || WrappedAdapter.IsEnabled(i);

        int? Inner(int position) => position >= Headers && position < Headers + WrappedAdapter.Count ? position - Headers : (int?)null;
    }
}
