// Stands in for the Android Support library's Android.Support.V4.View.ViewPager (android.support.v4.view.ViewPager).
using System;
using Android.Runtime;

namespace Android.Support.V4.View
{
    [Register("android/support/v4/view/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : Java.Lang.Object
    {
        public ViewPager() { }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        [Register("android/support/v4/view/ViewPager$OnPageChangeListener", DoNotGenerateAcw = true)]
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
    }
}
