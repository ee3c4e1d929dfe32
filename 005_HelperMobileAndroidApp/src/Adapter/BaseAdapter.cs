/*
 * Base for typed RecyclerView adapters: sealed overrides turn the untyped create and bind
 * callbacks into typed hooks. Creating a holder runs a fixed order: inflate the layout for the
 * view type, build the holder, bind its views, cache it, wire click events, then call
 * OnItemViewCreated.
 */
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
    public abstract class BaseAdapter<T, V> : SupperAdapter<T, V>
        where V : RecyclerView.ViewHolder
    {
        protected abstract V OnCreateHolder(View itemView, int viewType);

        protected abstract int GetLayoutId(int viewType);

        protected abstract void OnBindHolder(V holder, int position);

        protected BaseAdapter(Context context, IList<T> datasource) : base(context, datasource) { }

        public sealed override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because every holder this adapter receives was built by
            // OnCreateHolder.
            this.OnBindHolder((V)holder, position);
        }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot is false because RecyclerView attaches the row itself.
            var view = LayoutInflater.From(Context).Inflate(GetLayoutId(viewType), parent, false);

            var holder = OnCreateHolder(view, viewType);
            ViewBinder.Bind(view, holder);

            CacheHolder(holder);

            BindItemEvent(holder, viewType);

            OnItemViewCreated(holder);

            return holder;
        }

        protected virtual void OnItemViewCreated(V holder)
        {

        }
    }
}
