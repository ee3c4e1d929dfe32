// Stands in for Android.Views.ViewGroup (with its LayoutParams, MarginLayoutParams and DescendantFocusability): a view with
// children, the default measure (children by their layout parameters, the group around them) and layout (children at the top
// left, inside padding and margins), and touch delivery down to the aimed-at child.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum DescendantFocusability { BeforeDescendants, BlockDescendants }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public int IndexOfChild(View child) => children.IndexOf(child);

        internal IReadOnlyList<View> Children => children;

        /// <summary>Whether a child is on the screen when this group is (false for a pager's other pages, a closed drawer).</summary>
        internal virtual bool ShowsChild(View child) => true;

        public void AddView(View child) => AddView(child, -1);

        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());

        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.parent != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            child.parent = this;
            // An index past the end appends the child here. Android throws
            // IndexOutOfBoundsException for an index above the child count.
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
            if (attached) child.DispatchAttach(true);
            RequestLayout();
        }

        public void RemoveView(View view)
        {
            var i = children.IndexOf(view);
            if (i >= 0) RemoveViews(i, 1);
        }

        public void RemoveAllViews() => RemoveViews(0, children.Count);

        public void RemoveViews(int start, int count)
        {
            for (int i = Math.Min(start + count, children.Count) - 1; i >= start && i >= 0; i--)
            {
                var child = children[i];
                children.RemoveAt(i);
                var w = Root.window;
                if (w != null && w.focused != null && (w.focused == child || IsAncestor(child, w.focused))) w.focused = null;
                child.parent = null;
                if (attached) child.DispatchAttach(false);
            }
            RequestLayout();
        }

        /// <summary>Makes these views the children, in this order, keeping (not detaching) the ones already here.</summary>
        internal void SetChildren(IList<View> views)
        {
            for (int i = children.Count - 1; i >= 0; i--)
                if (!views.Contains(children[i])) RemoveViews(i, 1);
            for (int i = 0; i < views.Count; i++)
            {
                var v = views[i];
                if (i < children.Count && children[i] == v) continue;
                if (v.parent == this) { children.Remove(v); children.Insert(i, v); }
                else AddView(v, i, v.LayoutParameters ?? GenerateDefaultLayoutParams());
            }
        }

        static bool IsAncestor(View ancestor, View v)
        {
            for (; v != null; v = v.parent) if (v == ancestor) return true;
            return false;
        }

        /// <summary>
        /// Android's ViewGroup returns plain LayoutParams here. This stub returns
        /// MarginLayoutParams, so layout margins are read for any group that does not override it.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var c in children.ToArray())
            {
                var v = c.FindViewTraversal(id);
                if (v != null) return v;
            }
            return null;
        }

        internal override void DispatchAttach(bool attach)
        {
            base.DispatchAttach(attach);
            foreach (var c in children.ToArray()) c.DispatchAttach(attach);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>Delivers a touch aimed at a descendant: parents may intercept it on the way down, then it goes to the aimed-at
        /// view and bubbles up until a view consumes it (the consumer of a Down gets the rest of the gesture).</summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // The child is chosen by the device's Target, not by hit-testing coordinates, and
            // every group on the path is asked to intercept each event. Android asks only on Down
            // or while a child holds the gesture, and it sends Cancel to that child once the
            // gesture is intercepted.
            var target = e.Consumer ?? e.Target;
            if (target == null || target == this || !IsAncestor(this, target)) return DeliverTo(this, e);
            var path = new List<View>();
            for (var v = target; v != this; v = v.parent) path.Insert(0, v);
            path.Insert(0, this);
            foreach (var v in path)
            {
                if (v == target || !(v is ViewGroup g)) break;
                e.Locate(g);
                if (g.OnInterceptTouchEvent(e)) return DeliverTo(g, e);
            }
            if (e.Consumer != null) return DeliverTo(target, e);
            for (int i = path.Count - 1; i >= 0; i--)
                if (DeliverTo(path[i], e)) return true;
            return false;
        }

        static bool DeliverTo(View v, MotionEvent e)
        {
            e.Locate(v);
            var handled = v is ViewGroup g ? g.SelfTouch(e) : v.DispatchTouchEvent(e);
            if (handled && e.Action == MotionEventActions.Down) e.Consumer = v;
            return handled;
        }

        bool SelfTouch(MotionEvent e) => base.DispatchTouchEvent(e);

        // ---- measure and layout ----

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Android's ViewGroup leaves measuring to View's default. This stub measures every
            // child that is not gone and wraps the largest one, as a frame would.
            int w = 0, h = 0;
            foreach (var c in children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                MeasureChildWithMargins(c, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = c.LayoutParameters as MarginLayoutParams;
                w = Math.Max(w, c.MeasuredWidth + (m?.LeftMargin + m?.RightMargin ?? 0));
                h = Math.Max(h, c.MeasuredHeight + (m?.TopMargin + m?.BottomMargin ?? 0));
            }
            SetMeasuredDimension(DefaultSize(Math.Max(MinimumWidth, w + PaddingLeft + PaddingRight), widthMeasureSpec),
                DefaultSize(Math.Max(MinimumHeight, h + PaddingTop + PaddingBottom), heightMeasureSpec));
        }

        protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            var m = lp as MarginLayoutParams;
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin + m?.RightMargin ?? 0) + widthUsed, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin + m?.BottomMargin ?? 0) + heightUsed, lp.Height));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // OnLayout is abstract in Android. Here each child is placed at the top left, inside
            // the padding and its margins.
            foreach (var c in children)
            {
                if (c.Visibility == ViewStates.Gone) continue;
                var m = c.LayoutParameters as MarginLayoutParams;
                int x = PaddingLeft + (m?.LeftMargin ?? 0), y = PaddingTop + (m?.TopMargin ?? 0);
                c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
            }
        }

        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var mode = MeasureSpec.GetMode(spec);
            var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (childDimension == LayoutParams.MatchParent)
                return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, mode);
            return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                var a = attrs as AttributeSet;
                Width = Size(c, a?.Android("layout_width"));
                Height = Size(c, a?.Android("layout_height"));
            }

            public int Width { get; set; }
            public int Height { get; set; }

            static int Size(Context c, string value)
            {
                switch (value)
                {
                    // A missing layout_width or layout_height becomes wrap_content here. Android
                    // throws when a layout file leaves either one out.
                    case null: case "wrap_content": return WrapContent;
                    case "match_parent": case "fill_parent": return MatchParent;
                    default: return Android.Content.Res.Resources.PixelSize((c?.Resources ?? Android.Content.Res.Resources.System).ToPixels(value));
                }
            }

            internal static int Dimension(Context c, AttributeSet a, string name, int def)
                => a?.Android(name) is string v ? Android.Content.Res.Resources.PixelSize((c?.Resources ?? Android.Content.Res.Resources.System).ToPixels(v)) : def;

            /// <summary>android:layout_gravity as GravityFlags (0 if unset).</summary>
            internal static GravityFlags GravityOf(AttributeSet a, string name = "layout_gravity") => GravityFlagsParser.Parse(a?.Android(name));
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var a = attrs as AttributeSet;
                // Here a side's own margin overrides layout_margin, and Left wins over Start. On
                // Android, layout_margin, when set, overrides every side, and a Start or End
                // margin takes precedence over Left or Right.
                var all = Dimension(c, a, "layout_margin", 0);
                LeftMargin = Dimension(c, a, "layout_marginLeft", Dimension(c, a, "layout_marginStart", all));
                TopMargin = Dimension(c, a, "layout_marginTop", all);
                RightMargin = Dimension(c, a, "layout_marginRight", Dimension(c, a, "layout_marginEnd", all));
                BottomMargin = Dimension(c, a, "layout_marginBottom", all);
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }
}
