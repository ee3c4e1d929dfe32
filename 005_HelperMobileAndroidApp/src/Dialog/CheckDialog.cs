/*
 * A cancelable dialog that lists ListItemInfo entries with one checked item, using a
 * CheckListAdapter inside a RecyclerView. Callers fill the list with Add, AddRange or Clear and
 * then call NotifyDataSetChanged. They can read or set the checked entry by index, item or Id, all
 * forwarded to the adapter. CheckedIndexChanged subscriptions attach straight to the adapter's
 * event.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Android.App.Adapter;
using Helper.Mobile.Android.App.Widget;

namespace Helper.Mobile.Android.App.Dialog
{
    [ContentView(Resource.Layout.dialog_options)]
    public class CheckDialog : BaseDialog
    {
        [View(Resource.Id.recyclerView)]
        private RecyclerView mRecyclerView;
        private List<ListItemInfo> mListItems;
        private CheckListAdapter<ListItemInfo> mAdapter;

        public CheckDialog(Context context) : base(context)
        {
            // The list and adapter are created in the constructor, before any view exists, so
            // items can be added before Show.
            mListItems = new List<ListItemInfo>();
            mAdapter = new CheckListAdapter<ListItemInfo>(Context, mListItems);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetCancelable(true);


            this.mRecyclerView.SetLayoutManager(new WrapContentLinearManager(Context));
            this.mRecyclerView.AddItemDecoration(new DividerDecoration(Context));
            this.mRecyclerView.SetAdapter(mAdapter);
        }

        /// <summary>
        /// None of the list methods refresh the RecyclerView. Call NotifyDataSetChanged after
        /// changing the list while the dialog is showing.
        /// </summary>
        public void Add(ListItemInfo item)
        {
            this.mListItems.Add(item);
        }

        public void AddRange(IEnumerable<ListItemInfo> items)
        {
            this.mListItems.AddRange(items);
        }

        public void Clear()
        {
            this.mListItems.Clear();
        }


        public int CheckedIndex
        {
            get
            {
                return mAdapter.CheckedIndex;
            }
            set
            {
                mAdapter.CheckedIndex = value;
            }
        }

        public ListItemInfo CheckedItem
        {
            get
            {
                return mAdapter.CheckedItem;
            }
            set
            {
                mAdapter.CheckedItem = value;
            }
        }

        public int CheckedId
        {
            get
            {
                // Returns -1 when no item is checked.
                return CheckedItem?.Id ?? -1;
            }
            set
            {
                // The Id is looked up by position in mListItems. With Ids 5, 7 and 9, setting 7
                // checks index 1. An Id that is not present makes FindIndex return -1, which is
                // passed on as the index.
                CheckedIndex = mListItems.FindIndex(x => x.Id == value);
            }
        }

        public void NotifyDataSetChanged()
        {
            mAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Handlers are added to and removed from the adapter's own event, so the sender and args
        /// come from the adapter, not from this dialog.
        /// </summary>
        public event EventHandler<ItemEventArgs<CheckListAdapter<ListItemInfo>.ViewHolder>> CheckedIndexChanged
        {
            add
            {
                mAdapter.CheckedIndexChanged += value;
            }
            remove
            {
                mAdapter.CheckedIndexChanged -= value;
            }
        }
    }
}
