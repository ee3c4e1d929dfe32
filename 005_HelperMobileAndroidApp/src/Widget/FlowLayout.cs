/*
 * Arranges child views left to right in rows and starts a new row when the next child would cross
 * the width minus the right padding. OnMeasure and OnLayout walk the children with the same wrap
 * test and spacing, so the measured height matches the rows OnLayout places. Both skip Gone
 * children. Spacing defaults to 16 through AppUtils.ToPixels and can be overridden by the
 * styleable attributes or by the two properties.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Helper.Mobile.Android.App;
using Android.Graphics;
using Android.Util;

using System;
using Android.Graphics.Drawables;
using System.Linq;
using Android.Content.Res;

namespace Helper.Mobile.Android.App.Widget
{
	public class FlowLayout : ViewGroup
	{
		/// <summary>
		/// Gap in pixels between neighbours on a row and between rows; InitView sets it and the
		/// properties below change it.
		/// </summary>
		private int mHorizontalSpacing;
		private int mVerticalSpacing;

		public FlowLayout (Context context) : this (context, null)
		{
		}

		public FlowLayout (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public FlowLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			InitView (attrs, defStyleAttr);
		}

		/// <summary>
		/// This constructor does not call InitView, so both spacings stay 0 here.
		/// </summary>
		protected FlowLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		private void InitView (IAttributeSet attrs, int defStyleAttr)
		{
			// The 16 default stays when attrs is null, and also when an attribute is absent,
			// because it is passed as the fallback to GetDimensionPixelSize.
			mHorizontalSpacing = mVerticalSpacing = AppUtils.ToPixels (Context, 16);

			if (attrs != null) {
				TypedArray array = Context.Theme.ObtainStyledAttributes (attrs, Resource.Styleable.FlowLayout, defStyleAttr, 0);
				try {
					mHorizontalSpacing = array.GetDimensionPixelSize (Resource.Styleable.FlowLayout_flHorizontalSpacing, mHorizontalSpacing);
					mVerticalSpacing = array.GetDimensionPixelSize (Resource.Styleable.FlowLayout_flVerticalSpacing, mVerticalSpacing);
				} finally {
					// The TypedArray is recycled in finally so that it is returned even if a read
					// throws.
					array.Recycle ();
				}
			}
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			// The measured width is the spec size, padding included, as OnLayout's width is.
			int maxWidth = MeasureSpec.GetSize (widthMeasureSpec);
			int left = PaddingLeft;
			int top = PaddingTop;
			int rowHeight = 0;
			for (int i = 0; i < ChildCount; i++) {
				View child = GetChildAt (i);
				if (child.Visibility == ViewStates.Gone) {
					continue;
				}
				// OnLayout does not measure again; it places each child using the MeasuredWidth
				// and MeasuredHeight set by this call.
				AppUtils.MeasureView (child);
				// The wrap test is the one OnLayout makes, against the full width.
				if (left + child.MeasuredWidth + PaddingRight > maxWidth) {
					left = PaddingLeft + child.MeasuredWidth + mHorizontalSpacing;
					// The height of the row just finished is added before rowHeight is reset to
					// the child that opens the next row; the first child opens no new row.
					if (i != 0) {
						top += mVerticalSpacing + rowHeight;
					}
					rowHeight = child.MeasuredHeight;
				} else {
					left += child.MeasuredWidth + mHorizontalSpacing;
				}
				rowHeight = Math.Max (child.MeasuredHeight, rowHeight);
			}
			// Example with no padding, spacing 10, width 100 and children 60x20, 30x40, 50x10: the
			// first two fit with left at 70 then 110 and rowHeight 40; the third wraps, so top
			// becomes 50 and rowHeight 10, which gives a height of 60.
			SetMeasuredDimension (maxWidth, top + rowHeight + PaddingBottom);
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			int width = r - l;
			int left = PaddingLeft;
			int top = PaddingTop;
			int rowHeight = 0;
			for (int i = 0; i < ChildCount; i++) {
				View child = GetChildAt (i);
				if (child.Visibility == ViewStates.Gone) {
					continue;
				}
				// This is the same test OnMeasure makes, so a child wraps here exactly when it
				// wrapped during measuring.
				if (left + child.MeasuredWidth + PaddingRight > width) {
					// Unlike OnMeasure, left is only reset here; it advances past the child after
					// the child is placed.
					left = PaddingLeft;
					if (i > 0) {
						top += mVerticalSpacing + rowHeight;
					}
					rowHeight = child.MeasuredHeight;
				}
				rowHeight = Math.Max (child.MeasuredHeight, rowHeight);
				// Each child gets its measured size at the current position.
				child.Layout (left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
				left += child.MeasuredWidth + mHorizontalSpacing;
			}
		}

		public int HorizontalSpacing {
			get {
				return mHorizontalSpacing;
			}
			set {
				mHorizontalSpacing = value;
				// Changing the spacing requests a new layout, so the children move at once.
				RequestLayout ();
			}
		}

		public int VerticalSpacing {
			get {
				return mVerticalSpacing;
			}
			set {
				mVerticalSpacing = value;
				// As with HorizontalSpacing, this triggers a new measure and layout pass.
				RequestLayout ();
			}
		}
	}
}
