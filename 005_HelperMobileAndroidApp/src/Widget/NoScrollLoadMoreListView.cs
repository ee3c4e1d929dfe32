/*
 * A LoadMoreListView that is measured as tall as its content. OnMeasure replaces the height spec
 * with a very large AtMost limit, so the list does not clip to a given height.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Widget
{
	public class NoScrollLoadMoreListView : LoadMoreListView
	{
		protected NoScrollLoadMoreListView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public NoScrollLoadMoreListView (Context context) : base (context)
		{
		}

		public NoScrollLoadMoreListView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public NoScrollLoadMoreListView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			// The width spec passes through unchanged, and only the height limit is replaced.
			base.OnMeasure (widthMeasureSpec, MeasureSpec.MakeMeasureSpec (536870911, MeasureSpecMode.AtMost));
		}
	}
}
