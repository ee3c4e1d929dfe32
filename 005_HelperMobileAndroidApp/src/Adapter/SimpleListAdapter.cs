/*
 * Minimal RecyclerView list that shows each item as one line of text. It uses Formatter when one
 * is set and ToString otherwise, and adds no behavior beyond the base adapter's create, bind and
 * click flow.
 */
using System;
using System.Collections.Generic;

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
    public class SimpleListAdapter<T> : BaseAdapter<T, SimpleListAdapter<T>.ViewHolder>
    {
        public SimpleListAdapter(Context context, IList<T> datasource, Func<T,String> formatter = null) : base(context, datasource)
        {
            this.Formatter = formatter;
        }

        public Func<T, string> Formatter { get; set; }

        protected override void OnBindHolder(ViewHolder holder, int position)
        {
            var item = this.DataSource[position];
            // Formatter is checked on every bind, so assigning it later affects rows as they are
            // rebound.
            holder.TextView.Text = (this.Formatter == null) ? item.ToString() : this.Formatter(item);
        }

        protected override ViewHolder OnCreateHolder(View view, int viewType)
        {
            return new ViewHolder(view);
        }

        protected override int GetLayoutId(int viewType)
        {
            return Resource.Layout.adapter_simplelist;
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public ViewHolder(View itemView) : base(itemView)
            {

            }

            /// <summary>
            /// The attribute ties this property to the ListItemText view in the row layout.
            /// </summary>
            [View(Resource.Id.ListItemText)]
            public TextView TextView { get; set; }
        }
    }
}
