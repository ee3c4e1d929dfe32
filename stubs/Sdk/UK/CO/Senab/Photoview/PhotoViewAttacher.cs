// Stands in for the PhotoView library's uk.co.senab.photoview.PhotoViewAttacher: zoom and tap handling attached to an image
// view; a tap on the picture raises PhotoTap, a tap on the view where there is no picture ViewTap (zooming is drawing).
using System;
using Android.Views;
using Android.Widget;

namespace UK.CO.Senab.Photoview
{
    public class PhotoViewAttacher : Java.Lang.Object
    {
        ImageView imageView;

        public PhotoViewAttacher(ImageView imageView)
        {
            this.imageView = imageView;
            imageView.Touch += OnTouch;
        }

        public event EventHandler<PhotoTapEventArgs> PhotoTap;
        public event EventHandler<ViewTapEventArgs> ViewTap;

        void OnTouch(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action != MotionEventActions.Up) return;
            if (imageView.Drawable != null) PhotoTap?.Invoke(this, new PhotoTapEventArgs(imageView, e.Event.GetX() / Math.Max(1, imageView.Width), e.Event.GetY() / Math.Max(1, imageView.Height)));
            else ViewTap?.Invoke(this, new ViewTapEventArgs(imageView, e.Event.GetX(), e.Event.GetY()));
        }

        protected override void Dispose(bool disposing)
        {
            if (imageView != null) imageView.Touch -= OnTouch;
            imageView = null;
            base.Dispose(disposing);
        }

        public class PhotoTapEventArgs : EventArgs
        {
            public PhotoTapEventArgs(View view, float x, float y) { View = view; X = x; Y = y; }
            public View View { get; }
            public float X { get; }
            public float Y { get; }
        }

        public class ViewTapEventArgs : EventArgs
        {
            public ViewTapEventArgs(View view, float x, float y) { View = view; X = x; Y = y; }
            public View View { get; }
            public float X { get; }
            public float Y { get; }
        }
    }
}
