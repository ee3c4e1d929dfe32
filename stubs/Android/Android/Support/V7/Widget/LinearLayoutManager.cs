// Stands in for the Support library's Android.Support.V7.Widget.LinearLayoutManager, GridLayoutManager,
// StaggeredGridLayoutManager and OrientationHelper: how a recycler view lines up its items (a column or row, or a grid of
// SpanCount columns), and which of them one screen shows.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Support.V7.Widget
{
    public abstract class OrientationHelper : Java.Lang.Object
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

        /// <summary>
        /// reverseLayout is dropped in this stub, while the real LinearLayoutManager lays the items
        /// out from the end.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }

        /// <summary>
        /// The XML attributes are ignored and the orientation is always vertical (span count 1 for
        /// the grid below), while the real managers read orientation, reverseLayout and spanCount
        /// from the layout.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) { Orientation = Vertical; }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Orientation { get; set; }

        public int FindFirstVisibleItemPosition() => FirstVisible;

        public int FindLastVisibleItemPosition() => LastVisible;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }

        public GridLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { SpanCount = 1; }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int SpanCount { get; set; }

        internal override int VisibleItems => base.VisibleItems * Math.Max(1, SpanCount);
    }

    public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; }

        public int SpanCount { get; set; }

        internal override int VisibleItems => base.VisibleItems * Math.Max(1, SpanCount);

        public int[] FindFirstVisibleItemPositions(int[] into) => Spans(into, FirstVisible);

        public int[] FindLastVisibleItemPositions(int[] into) => Spans(into, LastVisible);

        int[] Spans(int[] into, int edge)
        {
            into = into ?? new int[SpanCount];
            // Every span gets the same position and an array of any length is filled, while the
            // real manager gives each span its own position and throws for an array shorter than
            // SpanCount.
            for (int i = 0; i < into.Length; i++) into[i] = edge < 0 ? -1 : edge;
            return into;
        }
    }
}
