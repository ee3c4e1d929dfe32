/*
 * Single-choice RecyclerView list that shows each item as a checkable text row and tracks one
 * checked index. Tapping a row moves the check there, raises CheckedIndexChanged and rebinds all
 * rows so only that row shows as checked.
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

using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Adapter
{
    public class CheckListAdapter<T> : BaseAdapter<T, CheckListAdapter<T>.ViewHolder>
    {
        /// <summary>
        /// -1 means nothing is checked.
        /// </summary>
        private int mCheckedIndex = -1;

        public CheckListAdapter(Context context, IList<T> datasource, Func<T, string> formatter = null) :
            base(context, datasource)
        {
            this.Formatter = formatter;
        }

        public event EventHandler<ItemEventArgs<ViewHolder>> CheckedIndexChanged;
        public Func<T, string> Formatter { get; set; }

        public int CheckedIndex
        {
            get
            {
                return this.mCheckedIndex;
            }
            set
            {
                // Only stores the index; rows show it the next time they are bound.
                this.mCheckedIndex = value;
            }
        }

        public T CheckedItem
        {
            get
            {
                // Any index outside the data, including the initial -1, reads as default(T).
                if (this.CheckedIndex < 0 || this.CheckedIndex >= this.DataSource.Count)
                {
                    return default(T);
                }
                else
                {
                    return this.DataSource[this.CheckedIndex];
                }
            }
            set
            {
                // IndexOf gives -1 for an item not in the list, which clears the check.
                this.CheckedIndex = this.DataSource.IndexOf(value);
            }
        }

        protected override int GetLayoutId(int viewType)
        {
            return Resource.Layout.adapter_checklist;
        }

        protected override void OnBindHolder(ViewHolder holder, int position)
        {
            var item = this.DataSource[position];

            holder.CheckedView.Text = (this.Formatter == null) ? item.ToString() : this.Formatter(item);
            // Only the row whose position equals CheckedIndex is checked.
            holder.CheckedView.Checked = position == this.CheckedIndex;
        }

        protected override ViewHolder OnCreateHolder(View itemView, int viewType)
        {
            var holder = new ViewHolder(itemView);
            // This handler is attached here, before the base adds its ItemClick handler.
            // AdapterPosition is read at click time because the holder is reused for other rows.
            holder.ItemView.Click += (sender, e) =>
            {
                // Tapping the row that is already checked changes nothing, so a row cannot be
                // unchecked by tapping it.
                if (this.CheckedIndex != holder.AdapterPosition)
                {
                    this.CheckedIndex = holder.AdapterPosition;
                    this.CheckedIndexChanged?.Invoke(itemView, new ItemEventArgs<ViewHolder>(holder, this.CheckedIndex));

                    // A full rebind clears the check mark from the previously checked row.
                    this.NotifyDataSetChanged();
                }
            };

            return holder;
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public ViewHolder(View itemView) : base(itemView)
            {

            }

            [View(Resource.Id.ListItemText)]
            public CheckedTextView CheckedView { get; set; }
        }
    }
}
