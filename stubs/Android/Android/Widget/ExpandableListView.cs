// Stands in for Android.Widget.ExpandableListView: a list of groups, each followed by its children while expanded. A tap on a
// group raises GroupClick and, unless handled, expands or collapses it (a child row handles its own taps).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ExpandableListView : ListView
    {
        IExpandableListAdapter adapter;
        readonly HashSet<int> expanded = new HashSet<int>();
        readonly List<(int group, int child)> rows = new List<(int, int)>();

        public ExpandableListView(Context context) : this(context, null) { }

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (this.adapter is BaseExpandableListAdapter old) old.DataSetChanged -= DataChanged;
            this.adapter = adapter;
            if (adapter is BaseExpandableListAdapter now) now.DataSetChanged += DataChanged;
            first = 0;
            DataChanged();
        }

        internal override bool AdapterEmpty => adapter == null || adapter.GroupCount == 0;

        public event EventHandler<GroupClickEventArgs> GroupClick;

        /// <summary>
        /// Expanding or collapsing raises no GroupExpand or GroupCollapse event in this stub, while
        /// Android tells those listeners each time a group opens or closes.
        /// </summary>
        public bool ExpandGroup(int groupPos)
        {
            if (!expanded.Add(groupPos)) return false;
            DataChanged();
            return true;
        }

        public bool CollapseGroup(int groupPos)
        {
            if (!expanded.Remove(groupPos)) return false;
            DataChanged();
            return true;
        }

        public void SetSelectedGroup(int groupPosition)
        {
            var i = rows.IndexOf((groupPosition, -1));
            if (i >= 0) SetSelection(i);
        }

        internal override List<View> BuildRows()
        {
            var old = new Dictionary<(int, int), View>();
            for (int i = 0; i < rows.Count && i < ChildCount; i++) old[rows[i]] = GetChildAt(i);
            rows.Clear();
            var views = new List<View>();
            for (int g = 0; adapter != null && g < adapter.GroupCount; g++)
            {
                old.TryGetValue((g, -1), out var convert);
                views.Add(adapter.GetGroupView(g, expanded.Contains(g), convert, this));
                rows.Add((g, -1));
                if (!expanded.Contains(g)) continue;
                for (int c = 0, n = adapter.GetChildrenCount(g); c < n; c++)
                {
                    old.TryGetValue((g, c), out convert);
                    views.Add(adapter.GetChildView(g, c, c == n - 1, convert, this));
                    rows.Add((g, c));
                }
            }
            return views;
        }

        internal override void RowTapped(View row)
        {
            var (group, child) = rows[IndexOfChild(row)];
            // A tap on a child row raises nothing in this stub, unlike Android's
            // ExpandableListView, which passes it to the child-click listener (ChildClick) when
            // one is set.
            if (child >= 0) return;
            var e = new GroupClickEventArgs(true, this, row, group, adapter.GetGroupId(group));
            GroupClick?.Invoke(this, e);
            if (GroupClick != null && e.Handled) return;
            if (!CollapseGroup(group)) ExpandGroup(group);
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id) { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }
    }
}
