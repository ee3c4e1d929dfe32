// Stands in for Android.Views.View (and IViewParent, ViewStates, MeasureSpec): a view keeps its state (id, text of subclasses,
// visibility, enabled, selected, focus, tags, layout parameters, bounds), raises its events when the device (Android.Host.AppHost)
// taps, long-presses or types, and is measured and laid out by a simple pass after each UI message. Touches are delivered to the
// view the device aims at (through the parents' OnInterceptTouchEvent), then bubble up to the parents until one consumes them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public enum ViewStates { Visible, Invisible, Gone }

    public enum MeasureSpecMode { Unspecified, Exactly, AtMost }   // MeasureSpec keeps the mode in a spec's top two bits

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        ViewStates visibility;
        bool enabled = true;
        Dictionary<int, Java.Lang.Object> keyedTags;
        EventHandler click;
        EventHandler<LongClickEventArgs> longClick;
        ViewGroup.LayoutParams layoutParameters;
        internal ViewGroup parent;
        internal Window window;
        internal bool attached;
        int measuredWidth, measuredHeight;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        /// <summary>
        /// The default style attribute and the style resource are ignored here. Android also
        /// applies theme and style values before the layout's own attributes.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
            if (attrs is AttributeSet a) ApplyAttributes(a);
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        void ApplyAttributes(AttributeSet a)
        {
            Id = a.IdAttributeResourceValue(NoId);
            if (a.Android("visibility") is string v) visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (a.Android("enabled") == "false") enabled = false;
            if (a.Android("clickable") is string c) Clickable = c == "true";
            if (a.Android("focusableInTouchMode") is string f) FocusableInTouchMode = f == "true";
            if (a.Android("tag") is string tag) Tag = ResourceTable.Resolve(tag);
            if (a.Android("background") is string bg) Background = DrawableOf(bg);
            var p = Dimension(a.Android("padding"), 0);
            SetPadding(Dimension(a.Android("paddingLeft"), p), Dimension(a.Android("paddingTop"), p), Dimension(a.Android("paddingRight"), p), Dimension(a.Android("paddingBottom"), p));
            MinimumHeight = Dimension(a.Android("minHeight"), 0);
            MinimumWidth = Dimension(a.Android("minWidth"), 0);
        }

        internal int Dimension(string value, int def) => value == null ? def : Android.Content.Res.Resources.PixelSize(Resources.ToPixels(value));

        internal Drawable DrawableOf(string value)
        {
            var r = ResourceTable.Reference(value);
            if (r != null && !r.Value.android && r.Value.type != "color") return Resources.GetDrawable(ResourceTable.Id(r.Value.type, r.Value.name));
            var s = ResourceTable.Resolve(value);
            return s != null && s.StartsWith("#") ? new ColorDrawable(Color.ParseColor(s)) : null;
        }

        public Context Context { get; }

        public Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.System;

        public int Id { get; set; } = NoId;

        public Java.Lang.Object Tag { get; set; }

        public void SetTag(int key, Java.Lang.Object tag) => (keyedTags ?? (keyedTags = new Dictionary<int, Java.Lang.Object>()))[key] = tag;

        public Java.Lang.Object GetTag(int key) => keyedTags != null && keyedTags.TryGetValue(key, out var t) ? t : null;

        public ViewStates Visibility
        {
            get => visibility;
            // In this stub, hiding a focused view leaves the window's focus on it. Android clears
            // focus when a view becomes gone or invisible.
            set { if (visibility == value) return; visibility = value; RequestLayout(); }
        }

        public virtual bool Enabled
        {
            get => enabled;
            set { enabled = value; }
        }

        internal bool Clickable { get; set; }
        internal bool LongClickable { get; set; }
        internal bool FocusableInTouchMode { get; set; }
        public float Alpha { get; set; } = 1f;
        internal int MinimumHeight { get; set; }
        internal int MinimumWidth { get; set; }

        public IViewParent Parent => parent;

        /// <summary>Shown on the screen: visible itself and in all its parents (and the part of a pager or drawer that shows).</summary>
        public bool IsShown
        {
            get
            {
                View v = this;
                for (; v != null; v = v.parent)
                {
                    if (v.visibility != ViewStates.Visible) return false;
                    if (v.parent != null && !v.parent.ShowsChild(v)) return false;
                    if (v.parent == null && !v.attached) return false;
                }
                return true;
            }
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParameters;
            set { layoutParameters = value; RequestLayout(); }
        }

        public Drawable Background { get; set; }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Resources.GetDrawable(resid);
        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
            RequestLayout();
        }

        // ---- events ----

        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add { longClick += value; LongClickable = true; }
            remove { longClick -= value; }
        }

        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public virtual bool PerformClick()
        {
            if (click == null) return false;
            click(this, EventArgs.Empty);
            return true;
        }

        public bool PerformLongClick()
        {
            if (longClick == null) return false;
            var e = new LongClickEventArgs(true);
            longClick(this, e);
            return e.Handled;
        }

        /// <summary>A long press that reached this view on its way up from the pressed view (a list handles its rows').</summary>
        internal virtual bool LongPress(View pressed) => LongClickable && PerformLongClick();

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null && enabled)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            var clickable = Clickable || LongClickable;
            if (!enabled) return clickable;
            if (!clickable) return false;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    if (FocusableInTouchMode && !IsFocused) RequestFocus();
                    break;
                case MotionEventActions.Up:
                    // Up clicks wherever the finger lifts, and Cancel does nothing. Android clicks
                    // only when the press is still inside the view.
                    if (!e.LongPressed) PerformClick();
                    break;
            }
            return true;
        }

        /// <summary>A key event for the focused view: its KeyPress handlers, then OnKeyDown for a key going down.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (KeyPress != null && enabled)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled) return true;
            }
            // Only a key going down reaches a handler method here. Android also calls OnKeyUp for
            // a key going up.
            return e.Action == KeyEventActions.Down && OnKeyDown(e.KeyCode, e);
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        // ---- focus ----

        internal View Root
        {
            get { var v = this; while (v.parent != null) v = v.parent; return v; }
        }

        public bool IsFocused => Root.window?.focused == this;

        public bool RequestFocus()
        {
            // Only FocusableInTouchMode and the view's own visibility are checked. Android also
            // refuses focus when a parent blocks its descendants or is not visible, but
            // DescendantFocusability is not consulted here.
            if (!FocusableInTouchMode || visibility != ViewStates.Visible) return false;
            var w = Root.window;
            if (w == null) return false;
            w.focused = this;
            return true;
        }

        public IBinder WindowToken => attached ? Root.window : null;

        // ---- finding ----

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        // ---- measure and layout ----

        public int MeasuredWidth => measuredWidth;
        public int MeasuredHeight => measuredHeight;
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        internal int ScrollX { get; private set; }
        internal int ScrollY { get; private set; }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(DefaultSize(Math.Max(MinimumWidth, ContentWidth(widthMeasureSpec)), widthMeasureSpec), DefaultSize(Math.Max(MinimumHeight, ContentHeight(widthMeasureSpec)), heightMeasureSpec));

        /// <summary>The size a wrap_content view wants (its text or picture, with padding); 0 for a plain view.</summary>
        internal virtual int ContentWidth(int widthMeasureSpec) => 0;
        internal virtual int ContentHeight(int widthMeasureSpec) => 0;

        /// <summary>
        /// For AtMost this returns the smaller of the wanted size and the limit, so a plain view
        /// wraps its content. Android's View.getDefaultSize returns the full limit for AtMost, as
        /// it does for Exactly. For a size of 40 under AtMost 300, this gives 40 where Android
        /// gives 300.
        /// </summary>
        internal static int DefaultSize(int size, int spec)
        {
            switch (MeasureSpec.GetMode(spec))
            {
                case MeasureSpecMode.Exactly: return MeasureSpec.GetSize(spec);
                case MeasureSpecMode.AtMost: return Math.Min(size, MeasureSpec.GetSize(spec));
                default: return size;
            }
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            this.measuredWidth = measuredWidth;
            this.measuredHeight = measuredHeight;
        }

        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l; Top = t; Right = r; Bottom = b;
            OnLayout(changed, l, t, r, b);
            LayoutRequested = false;
            if (changed) LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b));
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        /// <summary>Set by RequestLayout on the view and its parents until the view is laid out again.</summary>
        internal bool LayoutRequested { get; private set; }

        public void RequestLayout()
        {
            for (var v = this; v != null; v = v.parent) v.LayoutRequested = true;
            AppHost.RequestLayout();
        }

        /// <summary>
        /// Nothing is drawn in this stub, so Invalidate and SetWillNotDraw do nothing and this
        /// class never calls OnDraw. On Android they schedule or skip a redraw.
        /// </summary>
        public void Invalidate() { }

        public void SetWillNotDraw(bool willNotDraw) { }

        protected virtual void OnDraw(Canvas canvas) { }

        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }

        public void GetLocationInWindow(int[] location)
        {
            int x = 0, y = 0;
            for (var v = this; v != null; v = v.parent) { x += v.Left - (v.parent?.ScrollX ?? 0); y += v.Top - (v.parent?.ScrollY ?? 0); }
            location[0] = x;
            location[1] = y;
        }

        // ---- window attachment ----

        internal virtual void DispatchAttach(bool attach)
        {
            if (attached == attach) return;
            attached = attach;
            if (attach) OnAttachedToWindow(); else OnDetachedFromWindow();
        }

        protected virtual void OnAttachedToWindow() { }

        protected virtual void OnDetachedFromWindow() { }

        protected virtual IParcelable OnSaveInstanceState() => BaseSavedState.EmptyState;

        protected virtual void OnRestoreInstanceState(IParcelable state) { }

        // ---- posting and animation ----

        static Handler handler;
        static Handler MainHandler => handler ?? (handler = new Handler(Looper.MainLooper));

        /// <summary>
        /// Post goes straight to the main looper, even before the view is attached. Android holds
        /// such actions until the view is attached.
        /// </summary>
        public bool Post(Action action) => MainHandler.Post(action);

        public bool PostDelayed(Action action, long delayMillis) => MainHandler.PostDelayed(action, delayMillis);

        public void StartAnimation(Animation animation) => animation.Start();

        public override string ToString() => GetType().Name + (ResourceTable.IdName(Id) is string n ? "#" + n : "");

        // ---- nested types ----

        public static class MeasureSpec
        {
            const int ModeShift = 30, ModeMask = 0x3 << ModeShift;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode << ModeShift);
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)((uint)measureSpec >> ModeShift);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
        }

        public class BaseSavedState : AbsSavedState
        {
            public BaseSavedState(IParcelable superState) : base(superState) { }
            public BaseSavedState(Parcel source) : base(source) { }
            protected BaseSavedState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }
}
