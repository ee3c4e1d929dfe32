// Stands in for the Support library's Android.Support.V7.Widget.RecyclerView (with Adapter, ViewHolder, LayoutManager,
// LayoutParams, ItemDecoration, OnScrollListener, Recycler, State): a list that makes a view holder for every item by calling
// its adapter (OnCreateViewHolder, then OnBindViewHolder), reusing holders by position and view type when the adapter reports a
// change, so the device can show and tap every item. Its layout manager's screen shows AppHost.VisibleRows rows from the first
// visible item; after each layout, and when the device scrolls it to the end, its scroll listeners hear OnScrolled.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;

        Adapter adapter;
        LayoutManager layout;
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ViewHolder> pool = new List<ViewHolder>();
        bool dataChanged, scrollPending;
        internal int first;

        public RecyclerView(Context context) : this(context, null) { }

        public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }

        public Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter adapter) => SwapAdapter(adapter, true);

        /// <summary>
        /// removeAndRecycleExistingViews is ignored and every holder is dropped, while the real
        /// RecyclerView keeps the existing views for the new adapter when it is false.
        /// </summary>
        public virtual void SwapAdapter(Adapter adapter, bool removeAndRecycleExistingViews)
        {
            if (this.adapter != null) this.adapter.DataSetChanged -= DataChanged;
            this.adapter = adapter;
            if (adapter != null) adapter.DataSetChanged += DataChanged;
            holders.Clear();
            pool.Clear();
            SetChildren(new List<Android.Views.View>());
            first = 0;
            DataChanged();
        }

        public LayoutManager GetLayoutManager() => layout;

        public void SetLayoutManager(LayoutManager layout)
        {
            // A layout manager already used by another RecyclerView is simply taken over here,
            // while the real RecyclerView throws IllegalArgumentException for it.
            if (layout != null) layout.owner = this;
            this.layout = layout;
            DataChanged();
        }

        public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); RequestLayout(); }

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        public virtual void OnScrollStateChanged(int state) { }

        public virtual void OnScrolled(int dx, int dy) { }

        void DataChanged()
        {
            dataChanged = true;
            RequestLayout();
        }

        /// <summary>
        /// A view that is not one of the item views gives NoPosition in this stub, while the real
        /// RecyclerView throws IllegalArgumentException for a view that is not its direct child.
        /// </summary>
        public int GetChildAdapterPosition(Android.Views.View child) => holders.FirstOrDefault(h => h.ItemView == child)?.AdapterPosition ?? NoPosition;

        /// <summary>
        /// Any bound position returns its holder, even one far off screen, while the real
        /// RecyclerView returns null for items that are not laid out.
        /// </summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < holders.Count ? holders[position] : null;

        /// <summary>The device flings the list to its end.</summary>
        internal void ScrollToEnd()
        {
            SetScrollState(ScrollStateDragging);
            var old = first;
            first = Math.Max(0, holders.Count - (layout?.VisibleItems ?? AppHost.VisibleRows));
            DispatchScrolled(0, first - old);
            SetScrollState(ScrollStateIdle);
        }

        void SetScrollState(int state)
        {
            OnScrollStateChanged(state);
            foreach (var l in scrollListeners.ToArray()) l.OnScrollStateChanged(this, state);
        }

        void DispatchScrolled(int dx, int dy)
        {
            OnScrolled(dx, dy);
            foreach (var l in scrollListeners.ToArray()) l.OnScrolled(this, dx, dy);
        }

        /// <summary>Makes or reuses a holder for every item and binds it (after a change), keeping unused holders for reuse.</summary>
        void Populate()
        {
            dataChanged = false;
            var count = adapter?.ItemCount ?? 0;
            var types = Enumerable.Range(0, count).Select(p => adapter.GetItemViewType(p)).ToList();
            var result = new ViewHolder[count];
            for (int p = 0; p < count && p < holders.Count; p++)
                if (holders[p].ItemViewType == types[p]) result[p] = holders[p];
            var spare = pool.Concat(holders.Where(h => !result.Contains(h))).ToList();
            // Every item gets a bound holder on every data change, while the real RecyclerView
            // creates and binds holders only for items about to be shown.
            for (int p = 0; p < count; p++)
            {
                if (result[p] == null)
                {
                    result[p] = spare.FirstOrDefault(h => h.ItemViewType == types[p]);
                    if (result[p] != null) spare.Remove(result[p]);
                    else
                    {
                        result[p] = adapter.OnCreateViewHolder(this, types[p]);
                        result[p].ItemViewType = types[p];
                    }
                }
                result[p].AdapterPosition = p;
                adapter.OnBindViewHolder(result[p], p);
            }
            foreach (var h in spare) h.AdapterPosition = NoPosition;
            pool.Clear();
            pool.AddRange(spare);
            holders = result.ToList();
            SetChildren(holders.Select(h => h.ItemView).ToList());
            first = Math.Max(0, Math.Min(first, count - 1));
            scrollPending = true;
        }

        internal Android.Views.View ViewForPosition(int position) => FindViewHolderForAdapterPosition(position)?.ItemView;

        internal int VisibleChildCount => Math.Min(layout?.VisibleItems ?? AppHost.VisibleRows, Math.Max(0, holders.Count - first));

        internal Rect Insets(Android.Views.View child)
        {
            var r = new Rect();
            foreach (var d in decorations)
            {
                var o = new Rect();
                d.GetItemOffsets(o, child, this, new State(this));
                r.Set(r.Left + o.Left, r.Top + o.Top, r.Right + o.Right, r.Bottom + o.Bottom);
            }
            return r;
        }

        public override void AddView(Android.Views.View child, int index, ViewGroup.LayoutParams @params)
            => base.AddView(child, index, @params as LayoutParams ?? new LayoutParams(@params));

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (dataChanged) Populate();
            if (layout != null) layout.OnMeasure(new Recycler(this), new State(this), widthMeasureSpec, heightMeasureSpec);
            else DefaultOnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        internal void DefaultOnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var horizontal = (layout as LinearLayoutManager)?.Orientation == LinearLayoutManager.Horizontal;
            var span = (layout as GridLayoutManager)?.SpanCount ?? 1;
            int along = 0, across = 0, i = 0, line = 0;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                var lp = c.LayoutParameters;
                c.Measure(horizontal ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, span > 1 ? ViewGroup.LayoutParams.WrapContent : lp.Width),
                    horizontal ? GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom, lp.Height) : MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                line = Math.Max(line, horizontal ? c.MeasuredWidth : c.MeasuredHeight);
                across = Math.Max(across, horizontal ? c.MeasuredHeight : c.MeasuredWidth * span);
                if (++i % span == 0) { along += line; line = 0; }
            }
            along += line;
            SetMeasuredDimension(DefaultSize((horizontal ? along : across) + PaddingLeft + PaddingRight, widthMeasureSpec),
                DefaultSize((horizontal ? across : along) + PaddingTop + PaddingBottom, heightMeasureSpec));
        }

        internal void SetMeasured(int width, int height) => SetMeasuredDimension(width, height);

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var horizontal = (layout as LinearLayoutManager)?.Orientation == LinearLayoutManager.Horizontal;
            var span = (layout as GridLayoutManager)?.SpanCount ?? 1;
            int x = PaddingLeft, y = PaddingTop, i = 0, line = 0;
            foreach (var c in Children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
                line = Math.Max(line, horizontal ? c.MeasuredWidth : c.MeasuredHeight);
                if (++i % span != 0) { if (horizontal) y += c.MeasuredHeight; else x += c.MeasuredWidth; continue; }
                if (horizontal) { x += line; y = PaddingTop; } else { y += line; x = PaddingLeft; }
                line = 0;
            }
            if (!scrollPending) return;
            scrollPending = false;
            DispatchScrolled(0, 0);
        }

        // ---- nested types ----

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter() { }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal event Action DataSetChanged;

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged() => DataSetChanged?.Invoke();
            /// <summary>
            /// These three redraw the whole list in this stub, while the real adapter updates only
            /// the named items and animates the change.
            /// </summary>
            public void NotifyItemChanged(int position) => DataSetChanged?.Invoke();
            public void NotifyItemRemoved(int position) => DataSetChanged?.Invoke();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => DataSetChanged?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public Android.Views.View ItemView { get; }
            public int AdapterPosition { get; internal set; } = NoPosition;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView owner;

            protected LayoutManager() { }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>The items one screen shows.</summary>
            internal virtual int VisibleItems => AppHost.VisibleRows;

            public int ChildCount => owner?.VisibleChildCount ?? 0;
            public int ItemCount => owner?.adapter?.ItemCount ?? 0;
            public int PaddingLeft => owner?.PaddingLeft ?? 0;
            public int PaddingTop => owner?.PaddingTop ?? 0;
            public int PaddingRight => owner?.PaddingRight ?? 0;
            public int PaddingBottom => owner?.PaddingBottom ?? 0;

            public int GetDecoratedMeasuredWidth(Android.Views.View child) { var r = owner.Insets(child); return child.MeasuredWidth + r.Left + r.Right; }

            public int GetDecoratedMeasuredHeight(Android.Views.View child) { var r = owner.Insets(child); return child.MeasuredHeight + r.Top + r.Bottom; }

            public void SetMeasuredDimension(int widthSize, int heightSize) => owner.SetMeasured(widthSize, heightSize);

            public virtual void OnMeasure(Recycler recycler, State state, int widthSpec, int heightSpec) => owner.DefaultOnMeasure(widthSpec, heightSpec);

            internal int FirstVisible => ChildCount == 0 ? NoPosition : owner.first;

            internal int LastVisible => ChildCount == 0 ? NoPosition : owner.first + ChildCount - 1;
        }

        public class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }

            public virtual void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, State state) => outRect.Set(0, 0, 0, 0);

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener() { }

            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public sealed class Recycler : Java.Lang.Object
        {
            readonly RecyclerView owner;

            internal Recycler(RecyclerView owner) { this.owner = owner; }

            /// <summary>
            /// Only an already bound item view is returned in this stub, while the real Recycler
            /// creates and binds one on demand and throws IndexOutOfBoundsException for a position
            /// outside the item count.
            /// </summary>
            public Android.Views.View GetViewForPosition(int position) => owner.ViewForPosition(position) ?? throw new IndexOutOfRangeException("Invalid item position " + position);

            /// <summary>
            /// Does nothing in this stub, while the real Recycler returns the view's holder to the
            /// pool for reuse.
            /// </summary>
            public void RecycleView(Android.Views.View view) { }
        }

        public class State : Java.Lang.Object
        {
            readonly RecyclerView owner;

            internal State(RecyclerView owner) { this.owner = owner; }

            public int ItemCount => owner.adapter?.ItemCount ?? 0;
        }
    }
}
