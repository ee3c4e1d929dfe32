/*
 * Lets a linear RecyclerView wrap its content. OnMeasure measures every item through the recycler
 * before layout and adds their sizes along the orientation. MeasureScrapChild fills the shared
 * mMeasuredDimension array with each item's decorated size, and only item 0 sets the cross-axis
 * size. An Exactly spec replaces the computed size before the final cap is applied.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

using System;

namespace Helper.Mobile.Android.App.Widget
{
    /// <summary>
    /// Linear layout manager that sizes the RecyclerView to the sum of its items along the
    /// orientation, capped at the parent's spec size unless that is Unspecified.
    /// </summary>
    public class WrapContentLinearManager : LinearLayoutManager
    {
        /// <summary>
        /// Scratch [width, height] holding the decorated size of the item just measured,
        /// overwritten for each position.
        /// </summary>
        int[] mMeasuredDimension = new int[2];

        public WrapContentLinearManager(Context context) : base(context)
        {
        }

        public WrapContentLinearManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        public WrapContentLinearManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected WrapContentLinearManager(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Vertical example: items 100, 120 and 80 px tall give a height of 300 and item 0's width.
        /// Under an AtMost height of 250 the result is 250, and under Exactly the spec size
        /// replaces the sum outright.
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
                    this.mMeasuredDimension
                    );

                // Only item 0 sets the cross-axis size, so wider or taller later items do not
                // enlarge it.
                if (this.Orientation == OrientationHelper.Horizontal)
                {
                    width += this.mMeasuredDimension[0];
                    if (i == 0)
                    {
                        height = this.mMeasuredDimension[1];
                    }
                }
                else
                {
                    height += this.mMeasuredDimension[1];
                    if (i == 0)
                    {
                        width = this.mMeasuredDimension[0];
                    }
                }
            }

            if (widthMode == MeasureSpecMode.Exactly)
            {
                width = widthSize;
            }
            if (heightMode == MeasureSpecMode.Exactly)
            {
                height = heightSize;
            }

            // The result is capped at the spec size unless the mode is Unspecified, whose size sets
            // no limit (a scrolling parent passes 0).
            SetMeasuredDimension(widthMode != MeasureSpecMode.Unspecified && width > widthSize ? widthSize : width,
                heightMode != MeasureSpecMode.Unspecified && height > heightSize ? heightSize : height);
        }

        /// <summary>
        /// Measures one item through a recycler view using the layout's padding and the item's
        /// layout params. It records the decorated size, which is the measured size plus item
        /// decoration insets without margins, then recycles the view. Any exception is swallowed
        /// and leaves the array with the previous item's size, which OnMeasure then counts again.
        /// </summary>
        private void MeasureScrapChild(RecyclerView.Recycler recycler, int position, int widthSpec, int heightSpec, int[] measuredDimension)
        {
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
                    measuredDimension[0] = base.GetDecoratedMeasuredWidth(view);
                    measuredDimension[1] = base.GetDecoratedMeasuredHeight(view);
                    recycler.RecycleView(view);
                }
            }
            catch
            {

            }
        }

    }
}
