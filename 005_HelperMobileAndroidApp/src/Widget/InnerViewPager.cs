/*
 * A ViewPager whose height equals its tallest child. OnMeasure measures each child with the given
 * width spec and an unspecified height, then passes an exact height of that maximum to the base
 * measure.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Helper.Mobile.Android.App.Widget
{
	public class InnerViewPager : ViewPager
	{
		public InnerViewPager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public InnerViewPager (Context context) : base (context)
		{
		}

		public InnerViewPager (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int maxHeight = 0;
			for(int i=0; i<ChildCount ; i++) {
				View child = GetChildAt (i);
				child.Measure (widthMeasureSpec, MeasureSpec.MakeMeasureSpec (0, MeasureSpecMode.Unspecified));
				maxHeight = Math.Max (maxHeight, child.MeasuredHeight);
			}
			// With no children the pager is measured exactly 0 tall.
			maxHeight = MeasureSpec.MakeMeasureSpec (maxHeight, MeasureSpecMode.Exactly);
			base.OnMeasure (widthMeasureSpec, maxHeight);
		}
	}
}
