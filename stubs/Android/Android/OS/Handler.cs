// Stands in for Android.OS.Handler: posts actions to a looper's queue (the main looper's, unless another is given).
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper) { }

        public Handler(Looper looper) { this.looper = looper; }

        public bool Post(Action action) { looper.Enqueue(action, 0); return true; }

        public bool PostDelayed(Action action, long delayMillis) { looper.Enqueue(action, delayMillis); return true; }
    }
}
