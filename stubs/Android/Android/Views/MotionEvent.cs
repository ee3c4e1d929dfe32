// Stands in for Android.Views.MotionEvent and MotionEventActions: a touch the device makes on a view. It is aimed at that view
// (Target); GetX/GetY are relative to the view it is being delivered to, RawX/RawY to the window.
using Android.Runtime;

namespace Android.Views
{
    public enum MotionEventActions { Down, Up, Cancel, Outside }

    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;

        internal MotionEvent(MotionEventActions action, View target, float rawX, float rawY)
        {
            Action = action; Target = target; RawX = rawX; RawY = rawY; x = rawX; y = rawY;
        }

        public MotionEventActions Action { get; }
        public float RawX { get; }
        public float RawY { get; }
        public float GetX() => x;
        public float GetY() => y;

        /// <summary>The view the device aims at, the view that consumed the gesture's Down, whether a long press was handled.</summary>
        internal View Target { get; }
        internal View Consumer { get; set; }
        internal bool LongPressed { get; set; }

        /// <summary>Makes the coordinates relative to a view (null: to the window).</summary>
        internal void Locate(View v)
        {
            var loc = new int[2];
            v?.GetLocationInWindow(loc);
            x = RawX - loc[0];
            y = RawY - loc[1];
        }
    }
}
