/*
 * Adapter for ListView-style lists that reuses rows through convertView and a holder stored in the
 * view's Tag. It keeps its own list of every holder so callers can find the one showing a
 * position. GetView creates or reuses the holder, updates its Position and its place in that list,
 * then calls OnBindViewHolder. OnViewCreated runs once per new row, before that row's first bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Adapter
{
    public abstract class BaseListAdapter<T, V> : BaseAdapter<T> , IScrollObserver where V : BaseListAdapter<T, V>.BaseViewHolder, new()
    {
        private IList<V> mHolders;

        protected BaseListAdapter(Context context, IList<T> datasource)
        {
            this.Context = context;
            this.DataSource = datasource;

            // Holders are added in GetView and afterwards only reordered, never dropped.
            this.mHolders = new List<V>(10);
        }

        protected Context Context { get; }
        protected IList<T> DataSource { get; }

        protected abstract int LayoutId { get; }

        public override T this[int position]
        {
            // With no data source every position reads as default(T); otherwise the position goes
            // straight to the list's indexer.
            get { return DataSource != null ? DataSource[position] : default(T); }
        }

        public override int Count => DataSource?.Count ?? 0;

        public override long GetItemId(int position)
        {
            // Ids are positions, so they are not tied to items when the list changes.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            V holder;
            if(convertView == null)
            {
                // The new() constraint lets the adapter build holders itself; Position is set
                // before binding so lookups already see it.
                holder = new V() { Position = position };

                convertView = LayoutInflater.From(this.Context).Inflate(this.LayoutId, parent, false);
                ViewBinder.Bind(convertView, holder);
                // Tag takes a Java object, which BaseViewHolder is, so the holder travels with the
                // recycled view.
                convertView.Tag = holder;

                // Every created holder is kept for the adapter's lifetime, in the order they were
                // last bound. A recycled holder carries its latest position, so the last holder
                // with a position is the view now showing that row.
                mHolders.Add(holder);

                this.OnViewCreated(holder, position);
            }
            else
            {
                holder = (V)convertView.Tag;
                holder.Position = position;
                mHolders.Remove(holder);
                mHolders.Add(holder);
            }

            this.OnBindViewHolder(holder, position);

            return convertView;
        }

        public V GetViewHolder(int position)
        {
            // A scrapped holder may still report the position; the last bound one shows it.
            return this.mHolders.LastOrDefault(x => x.Position == position);
        }

        public IList<V> GetViewHolders(int startPosition, int endPosition)
        {
            return this.mHolders.Where(x => x.Position >= startPosition && x.Position <= endPosition).ToList();
        }

        protected virtual void OnViewCreated(V holder, int position)
        {

        }

        protected bool IsScrolling { get; private set; }

        public virtual void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
        {
            // Zero is the idle scroll state, so any other state counts as scrolling.
            this.IsScrolling = (state != 0);
        }

        protected abstract void OnBindViewHolder(V holder, int position);

        public abstract class BaseViewHolder : Java.Lang.Object
        {
            protected BaseViewHolder()
            {
            }

            public int Position { get; set; }
        }
    }
}
