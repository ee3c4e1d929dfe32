// Stands in for Android.Views.Animations (Animation, AlphaAnimation, TranslateAnimation, Dimension, IInterpolator,
// DecelerateInterpolator): animations change nothing on the screen; starting one posts, after its duration, its
// end event to the UI thread, where code waits for them.
using System;
using Android.OS;
using Android.Runtime;

namespace Android.Views.Animations
{
    public enum Dimension { RelativeToSelf }

    public interface IInterpolator : IJavaObject
    {
    }

    public class DecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public DecelerateInterpolator() { }
    }

    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public IInterpolator Interpolator { get; set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Start() => new Handler(Looper.MainLooper).PostDelayed(() => AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this)), Duration);

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }
}
