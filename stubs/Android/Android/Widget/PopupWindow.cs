// Stands in for Android.Widget.PopupWindow: a window of its own over the screen (the device shows and taps it), opened next to an
// anchor view; it closes on Dismiss, and on Back or a tap outside when set so, raising DismissEvent.
using System;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        Window window;

        public PopupWindow(View contentView, int width, int height)
        {
            ContentView = contentView;
            Width = width;
            Height = height;
        }

        public View ContentView { get; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool OutsideTouchable { get; set; }
        public bool Focusable { get; set; }
        public int AnimationStyle { get; set; }
        public Drawable Background { get; private set; }
        public bool IsShowing => window != null;
        internal View Anchor { get; private set; }
        internal Window Window => window;

        public event EventHandler DismissEvent;

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public void ShowAsDropDown(View anchor, int xoff, int yoff)
        {
            if (window != null) return;
            Anchor = anchor;
            window = new Window(ContentView.Context, true);
            window.Attributes.Width = Width;
            window.Attributes.Height = Height;
            window.SetContentView(ContentView);
            window.Decor.DispatchAttach(true);
            AppHost.AddPopup(this);
        }

        public void Dismiss()
        {
            if (window == null) return;
            AppHost.RemovePopup(this);
            window.Decor.DispatchAttach(false);
            window.Decor.RemoveAllViews();
            window = null;
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
