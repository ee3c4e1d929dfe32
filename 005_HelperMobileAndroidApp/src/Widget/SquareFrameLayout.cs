/*
 * A FrameLayout whose height always follows its width: OnMeasure hands the width measure spec to
 * the base for both dimensions, so the height gets the same constraints as the width.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Helper.Mobile.Android.App.Widget
{
	public class SquareFrameLayout: FrameLayout
	{
		public SquareFrameLayout(Context context) : base(context)
		{
		}

		public SquareFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public SquareFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public SquareFrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected SquareFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// The heightMeasureSpec from the parent is not used.
			base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
		}
	}
}
