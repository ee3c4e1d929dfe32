/*
 * Event data that pairs a RecyclerView holder with an item position, used by the adapters' click
 * and checked-index events.
 */
using System;

using Android.Support.V7.Widget;

namespace Helper.Mobile.Android.App.Adapter
{
    public class ItemEventArgs<V> : EventArgs where V : RecyclerView.ViewHolder
    {
        public ItemEventArgs(V viewHolder, int position)
        {
            this.ViewHolder = viewHolder;
            this.Position = position;
        }

        public V ViewHolder { get; }

        public int Position { get; }
    }
}
