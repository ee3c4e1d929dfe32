/*
 * A cancelable list of ListItemInfo options in a RecyclerView. Tapping one raises OptionSelected
 * with that item and closes the dialog. Items are added with Add, AddRange or Clear, and
 * NotifyDataSetChanged refreshes the list if it changes while shown.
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
    public class OptionDialog : BaseDialog
    {
        [View(Resource.Id.recyclerView)]
        private RecyclerView mRecyclerView;
        private List<ListItemInfo> mListItems;
        private SimpleListAdapter<ListItemInfo> mAdapter;

        public OptionDialog(Context context) : base(context)
        {
            mListItems = new List<ListItemInfo>();
            mAdapter = new SimpleListAdapter<ListItemInfo>(Context, mListItems);
            // The click handler is wired in the constructor, so it is in place before the dialog
            // is first shown.
            mAdapter.ItemClick += (o, e) =>
              {
                  // The position indexes mListItems, so the adapter's rows must line up with this
                  // list. For example, tapping the second row of A, B, C passes B.
                  OptionSelected?.Invoke(this, new OptionSelectedEventArgs(mListItems[e.Position]));
                  Dismiss();
              };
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
        /// These methods change the list without refreshing the view. Call NotifyDataSetChanged
        /// afterwards if the dialog is showing.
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

        public event EventHandler<OptionSelectedEventArgs> OptionSelected;
        /// <summary>
        /// Holds the chosen item; SelectedItem can be set only through the constructor.
        /// </summary>
        public class OptionSelectedEventArgs
        {
            public OptionSelectedEventArgs(ListItemInfo selectedItem)
            {
                this.SelectedItem = selectedItem;
            }

            public ListItemInfo SelectedItem { get; private set; }
        }

        public void NotifyDataSetChanged()
        {
            mAdapter.NotifyDataSetChanged();
        }
    }
}
