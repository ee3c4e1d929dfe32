/*
 * Shared RecyclerView adapter base that holds the context, the data source and every created
 * holder. Subclasses call CacheHolder and BindItemEvent when they create holders. Clicks and long
 * clicks then surface as ItemClick and ItemLongClick, carrying the holder's current position. The
 * cache lets callers look up holders by adapter position.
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

using Android.Support.V7.Widget;

namespace Helper.Mobile.Android.App.Adapter
{
    public abstract class SupperAdapter<T, V> : RecyclerView.Adapter, IScrollObserver where V : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Holders are only added, never removed, so the list grows with each created holder.
        /// </summary>
        private List<V> mHolders;

        protected SupperAdapter(Context context, IList<T> datasource)
        {
            this.Context = context;
            this.DataSource = datasource;

            this.mHolders = new List<V>(10);
        }

        protected Context Context { get; }
        protected IList<T> DataSource { get; }

        public event EventHandler<ItemEventArgs<V>> ItemClick;
        public event EventHandler<ItemEventArgs<V>> ItemLongClick;

        protected void CacheHolder(V holder)
        {
            this.mHolders.Add(holder);
        }

        /// <summary>
        /// A null data source counts as an empty list.
        /// </summary>
        public override int ItemCount => DataSource?.Count ?? 0;

        protected virtual void OnItemClick(ItemEventArgs<V> e)
        {
            this.ItemClick?.Invoke(this, e);
        }

        protected virtual void OnItemLongClick(ItemEventArgs<V> e)
        {
            this.ItemLongClick?.Invoke(this, e);
        }

        /// <summary>
        /// Both enable checks run once per holder at creation, so changing the answer later does
        /// not affect existing rows.
        /// </summary>
        protected virtual bool IsItemClickEnabled(int viewType)
        {
            return true;
        }

        /// <summary>
        /// Long clicks are off by default.
        /// </summary>
        protected virtual bool IsItemLongClickEnabled(int viewType)
        {
            return false;
        }

        protected void BindItemEvent(V holder,int viewType)
        {
            if(this.IsItemClickEnabled(viewType))
            {
                holder.ItemView.Click += (sender, e) =>
                {
                    // AdapterPosition is read when the click happens, so a reused holder reports
                    // its current row.
                    this.OnItemClick(new ItemEventArgs<V>(holder, holder.AdapterPosition));
                };
            }

            if(this.IsItemLongClickEnabled(viewType))
            {
                holder.ItemView.LongClick += (sender, e) =>
                {
                    this.OnItemLongClick(new ItemEventArgs<V>(holder, holder.AdapterPosition));
                };
            }
        }

        public V GetViewHolder(int position)
        {
            // SingleOrDefault gives null when no cached holder is at the position and throws if
            // more than one is.
            return this.mHolders.SingleOrDefault(x => x.AdapterPosition == position);
        }

        public IList<V> GetViewHolders(int start, int end)
        {
            // The range is inclusive at both ends.
            return this.mHolders.Where(x => x.AdapterPosition >= start && x.AdapterPosition <= end).ToList();
        }

        protected bool IsScrolling { get; private set; }

        public virtual void OnScrollStateChanged(int state, int firstVisibleItemIndex, int lastVisibileItemIndex)
        {
            this.IsScrolling = (state != 0);
        }
    }
}
