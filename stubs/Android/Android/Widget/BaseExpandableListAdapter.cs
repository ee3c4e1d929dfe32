// Stands in for Android.Widget.IExpandableListAdapter and BaseExpandableListAdapter: the groups and children of an expandable list.
using System;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Lacks members Android's interface has, such as IsEmpty, AreAllItemsEnabled, OnGroupExpanded,
    /// OnGroupCollapsed and the data set observer methods.
    /// </summary>
    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        protected BaseExpandableListAdapter() { }

        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal event Action DataSetChanged;

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke();
    }
}
