// Stands in for Android.Views.Window (with WindowManagerLayoutParams, WindowManagerFlags and SoftInput): the window of an
// activity or dialog, a decor view holding the content, the focused view, and the entry for touches and keys. It is also the
// window token views hand to the input method manager.
using System;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { TranslucentStatus = 1, TranslucentNavigation = 2 }

    [Flags]
    public enum SoftInput { StateHidden = 1, AdjustResize = 2, AdjustPan = 4 }

    public class Window : Java.Lang.Object, IBinder
    {
        internal View focused;

        internal Window(Context context, bool dialog)
        {
            Context = context;
            Decor = new FrameLayout(context) { Id = ContentId };
            Decor.window = this;
            Attributes = dialog ? new WindowManagerLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                : new WindowManagerLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        internal const int ContentId = Resource.IdBase;   // the decor's id, the first of the stand-in's framework ids

        internal Context Context { get; }

        internal FrameLayout Decor { get; }

        public View CurrentFocus => focused;

        public WindowManagerLayoutParams Attributes { get; }

        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; Decor.RequestLayout(); }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);

        public void SetContentView(View view)
        {
            Decor.RemoveAllViews();
            Decor.AddView(view, view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            FocusFirst();
        }

        public void SetContentView(int layoutResID)
        {
            Decor.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, Decor, true);
            FocusFirst();
        }

        /// <summary>As on a device in touch mode: the first view that takes focus in touch mode (an edit box, a web view) has it.</summary>
        void FocusFirst()
        {
            if (focused != null && focused.Root == Decor) return;
            focused = null;
            Find(Decor)?.RequestFocus();
            View Find(View v)
            {
                if (v.Visibility != ViewStates.Visible) return null;
                if (v.FocusableInTouchMode) return v;
                if (v is ViewGroup g && g.DescendantFocusability != DescendantFocusability.BlockDescendants)
                    foreach (var c in g.Children) if (Find(c) is View f) return f;
                return null;
            }
        }

        public View FindViewById(int id) => Decor.FindViewById(id);

        public virtual bool SuperDispatchTouchEvent(MotionEvent e) => Decor.DispatchTouchEvent(e);

        public virtual bool SuperDispatchKeyEvent(KeyEvent e) => focused != null && focused.Root == Decor && focused.DispatchKeyEvent(e);
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams(int width, int height) : base(width, height) { }

        public WindowManagerFlags Flags { get; set; }
    }
}
