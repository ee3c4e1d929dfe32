/*
 * Sizes a grid RecyclerView to fit its content by measuring every item through the recycler before
 * layout. OnMeasure has MeasureScrapChild measure each position into the shared mMeasuredDimension
 * array. It then adds one item size per row or column and multiplies item 0's cross-axis size by
 * SpanCount. An Exactly spec on either axis replaces the computed value; otherwise the sum is used
 * without a cap.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using System;

namespace Helper.Mobile.Android.App.Widget
{
    public class WrapContentGridManager : GridLayoutManager
    {
        /// <summary>
        /// Scratch [width, height] for one item including its margins, overwritten for each
        /// position measured.
        /// </summary>
        int[] mMeasuredDimension = new int[2];

        public WrapContentGridManager(Context context, int spanCount) : base(context, spanCount)
        {

        }

        public WrapContentGridManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        public WrapContentGridManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, spanCount, orientation, reverseLayout)
        {

        }

        protected WrapContentGridManager(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Along the scroll axis, only the first item of each row or column adds to the total:
        /// vertically, 7 items with SpanCount 3 add the heights of items 0, 3 and 6. With no items
        /// both sizes stay 0 unless a spec is Exactly.
        /// </summary>
        public override void OnMeasure(RecyclerView.Recycler recycler, RecyclerView.State state, int widthSpec, int heightSpec)
        {
            var widthMode = View.MeasureSpec.GetMode(widthSpec);
            var heightMode = View.MeasureSpec.GetMode(heightSpec);
            var widthSize = View.MeasureSpec.GetSize(widthSpec);
            var heightSize = View.MeasureSpec.GetSize(heightSpec);

            var width = 0;
            var height = 0;

            for (var i = 0; i < this.ItemCount; i++)
            {
                this.MeasureScrapChild(
                    recycler,
                    i,
                    View.MeasureSpec.MakeMeasureSpec(i, MeasureSpecMode.Unspecified),
                    View.MeasureSpec.MakeMeasureSpec(i, MeasureSpecMode.Unspecified),
                    this.mMeasuredDimension);

                if (this.Orientation == OrientationHelper.Horizontal)
                {
                    if (i % this.SpanCount == 0)
                    {
                        width = width + this.mMeasuredDimension[0];
                    }
                    // The cross-axis size is item 0's times the span count, a full column.
                    if (i == 0)
                    {
                        height = this.mMeasuredDimension[1] * this.SpanCount;
                    }
                }
                else
                {
                    if (i % this.SpanCount == 0)
                    {
                        height = height + this.mMeasuredDimension[1];
                    }
                    if (i == 0)
                    {
                        width = this.mMeasuredDimension[0] * this.SpanCount;
                    }
                }
            }

            // An Exactly spec wins over the content size; AtMost and Unspecified keep the computed
            // size.
            if (widthMode == MeasureSpecMode.Exactly)
            {
                width = widthSize;
            }
            if (heightMode == MeasureSpecMode.Exactly)
            {
                height = heightSize;
            }

            SetMeasuredDimension(width, height);
        }

        /// <summary>
        /// Measures one item through a recycler view using the layout's padding and the item's
        /// layout params, records its size plus margins, then returns the view to the recycler.
        /// Out-of-range positions are skipped and any exception is swallowed; both cases leave the
        /// array with the previous item's values.
        /// </summary>
        private void MeasureScrapChild(RecyclerView.Recycler recycler, int position, int widthSpec, int heightSpec, int[] measuredDimension)
        {
            if (position >= this.ItemCount) return;

            try
            {
                var view = recycler.GetViewForPosition(position);
                if (view != null)
                {
                    RecyclerView.LayoutParams layoutParams = (RecyclerView.LayoutParams)view.LayoutParameters;
                    int childWidthSpec = ViewGroup.GetChildMeasureSpec(widthSpec,
                            this.PaddingLeft + PaddingRight, layoutParams.Width);
                    int childHeightSpec = ViewGroup.GetChildMeasureSpec(heightSpec,
                            this.PaddingTop + PaddingBottom, layoutParams.Height);
                    view.Measure(childWidthSpec, childHeightSpec);
                    measuredDimension[0] = view.MeasuredWidth + layoutParams.LeftMargin + layoutParams.RightMargin;
                    measuredDimension[1] = view.MeasuredHeight + layoutParams.BottomMargin + layoutParams.TopMargin;
                    recycler.RecycleView(view);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
