// Stands in for Android.Widget.AdapterView, AbsListView (with ScrollState) and ListView: a list makes a view for every row by
// calling its adapter (GetView, reusing the row's previous view as convertView) when laid out after a change, so the device can
// show and tap all rows. A screen shows AppHost.VisibleRows rows from FirstVisiblePosition; the device scrolls it to the end,
// which raises Scroll and ScrollStateChanged as a user's fling would (Scroll also follows every layout of the list, as on Android).
// A tap on a row raises ItemClick, a long press ItemLongClick.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Android also has a Fling state. The device's scroll here reports only TouchScroll and then
    /// Idle.
    /// </summary>
    public enum ScrollState { Idle, TouchScroll }   // Idle first: the app counts 0 as idle

    public abstract class AdapterView : ViewGroup
    {
        View emptyView;
        internal int first;

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View EmptyView
        {
            get => emptyView;
            set { emptyView = value; UpdateEmptyStatus(); }
        }

        internal abstract bool AdapterEmpty { get; }

        internal void UpdateEmptyStatus()
        {
            if (emptyView == null) return;
            var empty = AdapterEmpty;
            emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Counts rows from AppHost.VisibleRows, not from the list's height as Android does. With
        /// 25 children, first at 20 and VisibleRows 10, this gives min(10, 5) = 5.
        /// </summary>
        internal int VisibleCount => Math.Min(AppHost.VisibleRows, Math.Max(0, ChildCount - first));

        public int FirstVisiblePosition => first;

        public int LastVisiblePosition => first + VisibleCount - 1;

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null) return false;
            var e = new ItemLongClickEventArgs(true, this, view, position, id);
            ItemLongClick(this, e);
            return e.Handled;
        }

        /// <summary>
        /// Does nothing here. Android declares this abstract, and each list moves to the row
        /// itself.
        /// </summary>
        public virtual void SetSelection(int position) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        IListAdapter adapter;
        bool dataChanged, scrollPending;
        internal readonly List<View> Headers = new List<View>(), Footers = new List<View>();

        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual IListAdapter Adapter
        {
            get => Wrapped;
            set
            {
                if (adapter is BaseAdapter old) old.DataSetChanged -= DataChanged;
                adapter = value;
                if (adapter is BaseAdapter now) now.DataSetChanged += DataChanged;
                first = 0;
                DataChanged();
            }
        }

        internal IListAdapter RawAdapter => adapter;

        internal virtual IListAdapter Wrapped => adapter;

        internal override bool AdapterEmpty => adapter == null || adapter.IsEmpty;

        internal void DataChanged()
        {
            dataChanged = true;
            RequestLayout();
            UpdateEmptyStatus();
        }

        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        /// <summary>All row views in order, made by the adapter (the previous views passed back for reuse).</summary>
        internal abstract List<View> BuildRows();

        /// <summary>A tap on a row (a direct child).</summary>
        internal virtual void RowTapped(View row)
        {
            var position = IndexOfChild(row);
            PerformItemClick(row, position, Wrapped?.GetItemId(position) ?? -1);
        }

        View RowOf(View v)
        {
            while (v != null && v.parent != this) v = v.parent;
            return v;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && e.Action == MotionEventActions.Up && !e.LongPressed && RowOf(e.Target) is View row) RowTapped(row);
            return true;
        }

        internal override bool LongPress(View pressed)
        {
            if (RowOf(pressed) is View row)
            {
                var position = IndexOfChild(row);
                if (PerformItemLongClick(row, position, Wrapped?.GetItemId(position) ?? -1)) return true;
            }
            return base.LongPress(pressed);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (dataChanged)
            {
                dataChanged = false;
                SetChildren(BuildRows());
                first = Math.Max(0, Math.Min(first, ChildCount - 1));
                scrollPending = true;
            }
            int height = 0, width = 0;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                c.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, c.LayoutParameters?.Width ?? ViewGroup.LayoutParams.MatchParent), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                height += c.MeasuredHeight;
                width = Math.Max(width, c.MeasuredWidth);
            }
            SetMeasuredDimension(DefaultSize(width + PaddingLeft + PaddingRight, widthMeasureSpec), DefaultSize(height + PaddingTop + PaddingBottom, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int y = PaddingTop;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                c.Layout(PaddingLeft, y, PaddingLeft + c.MeasuredWidth, y + c.MeasuredHeight);
                y += c.MeasuredHeight;
            }
            if (!scrollPending && !LayoutRequested) return;
            scrollPending = false;
            FireScroll();
        }

        void FireScroll() => Scroll?.Invoke(this, new ScrollEventArgs(this, first, VisibleCount, ChildCount));

        /// <summary>The device flings the list: rows from the given one (clamped) fill the screen.</summary>
        internal void ScrollToRow(int position)
        {
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, ScrollState.TouchScroll));
            first = Math.Max(0, Math.Min(position, ChildCount - AppHost.VisibleRows));
            FireScroll();
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(this, ScrollState.Idle));
        }

        public override void SetSelection(int position)
        {
            first = Math.Max(0, Math.Min(position, ChildCount - 1));
            FireScroll();
        }

        public void SmoothScrollToPosition(int position)
        {
            // Jumps at once and raises only Scroll. Android scrolls over time and reports scroll
            // state changes as it goes.
            if (position < first || position > LastVisiblePosition) SetSelection(position < first ? position : position - AppHost.VisibleRows + 1);
        }

        /// <summary>
        /// Ignores offset. Android puts the row that many pixels below the list's top.
        /// </summary>
        public void SmoothScrollToPositionFromTop(int position, int offset) => SetSelection(position);

        public void InvalidateViews() => DataChanged();

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState) { View = view; ScrollState = scrollState; }
            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }
    }

    public class ListView : AbsListView
    {
        HeaderViewListAdapter wrapped;

        public ListView(Context context) : this(context, null) { }

        public ListView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int HeaderViewsCount => Headers.Count;
        public int FooterViewsCount => Footers.Count;

        internal override IListAdapter Wrapped
        {
            get
            {
                var a = RawAdapter;
                if (a == null || Headers.Count + Footers.Count == 0) return a;
                return wrapped?.WrappedAdapter == a ? wrapped : wrapped = new HeaderViewListAdapter(this, a);
            }
        }

        public void AddHeaderView(View v) { Headers.Add(v); DataChanged(); }

        public void AddFooterView(View v) { Footers.Add(v); DataChanged(); }

        /// <summary>
        /// Ignored because this stub draws no dividers. Android's ListView uses the flag to decide
        /// whether to draw dividers after headers.
        /// </summary>
        public void SetHeaderDividersEnabled(bool headerDividersEnabled) { }

        public void SetFooterDividersEnabled(bool footerDividersEnabled) { }

        readonly Dictionary<View, int> rowTypes = new Dictionary<View, int>();

        internal override List<View> BuildRows()
        {
            var rows = new List<View>(Headers);
            var a = RawAdapter;
            var old = Children.Except(Headers).Except(Footers).ToList();
            for (int i = 0; a != null && i < a.Count; i++)
            {
                var type = a.GetItemViewType(i);
                // Only the old view at the same index is offered as convertView, and only when it
                // had the same view type. Android's recycler may hand back any scrapped view of
                // that type.
                var convert = i < old.Count && rowTypes.TryGetValue(old[i], out var t) && t == type ? old[i] : null;
                var row = a.GetView(i, convert, this);
                rowTypes[row] = type;
                rows.Add(row);
            }
            foreach (var v in old) if (!rows.Contains(v)) rowTypes.Remove(v);
            rows.AddRange(Footers);
            return rows;
        }
    }
}
