/*
 * Draws solid divider bars between RecyclerView rows or columns and reserves room for them.
 * GetItemOffsets gives each item a gap of DividerHeight before it: above it, or to its left when
 * vertical. OnDraw paints a bar of that thickness after each visible child, into the gap the next
 * item reserved. ShowHeaderDivider and ShowFooterDivider add bars before the first item and after
 * the last.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Support.V7.Widget;
using Android.Graphics;

namespace Helper.Mobile.Android.App.Adapter
{
    public class DividerDecoration : RecyclerView.ItemDecoration
    {
        private Paint mPaint;

        public DividerDecoration(Context context) : this(context, DividerOrientation.Horizontal) { }

        /// <summary>
        /// The default color is the Gray color resource.
        /// </summary>
        public DividerDecoration(Context context, DividerOrientation orientation) : this(context, orientation, new Color(context.Resources.GetColor(Resource.Color.Gray))) { }

        /// <summary>
        /// The default thickness is the value AppUtils.ToPixels returns for 0.5.
        /// </summary>
        public DividerDecoration(Context context, DividerOrientation orientation, Color color) : this(context, orientation, color, AppUtils.ToPixels(context, 0.5f)) { }

        public DividerDecoration(Context context, DividerOrientation orientation, Color color, int height)
        {
            this.Orientation = orientation;
            this.DividerColor = color;
            this.DividerHeight = height;

            this.mPaint = new Paint();
            this.mPaint.AntiAlias = true;
            // Fill style makes DrawRect paint solid rectangles.
            this.mPaint.SetStyle(Paint.Style.Fill);
        }

        public DividerOrientation Orientation { get; set; }

        public Color DividerColor { get; set; }

        public int DividerHeight { get; set; }

        public bool ShowHeaderDivider { get; set; }

        public bool ShowFooterDivider { get; set; }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Only the first adapter item depends on ShowHeaderDivider; every other item always
            // gets the gap.
            if (parent.GetChildAdapterPosition(view) == 0)
            {
                if (this.ShowHeaderDivider == true)
                {
                    outRect.Top = this.DividerHeight;
                }
            }
            else
            {
                outRect.Top = DividerHeight;
            }
            // Set below overwrites all four sides, so for DividerHeight 2 the vertical offsets end
            // up as left 2 and 0 on every other side.
            if (this.Orientation == DividerOrientation.Vertical)
            {
                // A vertical bar takes its gap at the item's left side instead of its top.
                outRect.Set(outRect.Top, 0, 0, 0);
            }
        }

        public override void OnDraw(Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            // The color is applied on every draw, so a changed DividerColor shows on the next
            // redraw.
            this.mPaint.Color = this.DividerColor;
            // An Orientation value outside the two enum members matches no case, and nothing is
            // drawn.
            switch (this.Orientation)
            {
                case DividerOrientation.Horizontal:
                    this.DrawHorizontal(canvas, parent, state);
                    break;
                case DividerOrientation.Vertical:
                    this.DrawVertical(canvas, parent, state);
                    break;
            }
        }

        private void DrawVertical(Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            var minY = parent.PaddingTop;
            // Bars span the list's padded height, from the top padding to the height minus the
            // bottom padding.
            var maxY = parent.MeasuredHeight - parent.PaddingBottom;

            if (this.ShowHeaderDivider)
            {
                // The header bar is fixed at the left edge, from x 0 to DividerHeight.
                canvas.DrawRect(0, minY, this.DividerHeight, maxY, this.mPaint);
            }

            for (int i = 0, childCount = parent.ChildCount; i < childCount; i++)
            {
                // The last attached child gets no bar unless ShowFooterDivider is set.
                if (i == childCount - 1 && !this.ShowFooterDivider)
                {
                    continue;
                }
                var child = parent.GetChildAt(i);
                // Invisible and gone children get no bar.
                if (child.Visibility == ViewStates.Visible)
                {
                    var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

                    // Each bar sits just right of its child. For example, Right 100 and margin 8
                    // give x 108 to 108 + DividerHeight.
                    var minX = child.Right + layoutParams.RightMargin;
                    var maxX = minX + this.DividerHeight;
                    canvas.DrawRect(minX, minY, maxX, maxY, this.mPaint);
                }
            }
        }

        private void DrawHorizontal(Canvas canvas, RecyclerView parent, RecyclerView.State state)
        {
            var minX = parent.PaddingLeft;
            var maxX = parent.MeasuredWidth - parent.PaddingRight;

            if (this.ShowHeaderDivider)
            {
                // The header bar is drawn across the padded width, from y 0 to DividerHeight.
                canvas.DrawRect(minX, 0, maxX, this.DividerHeight, this.mPaint);
            }

            for (int i = 0, childCount = parent.ChildCount; i < childCount; i++)
            {
                if (i == childCount - 1 && !this.ShowFooterDivider)
                {
                    continue;
                }
                var child = parent.GetChildAt(i);
                if (child.Visibility == ViewStates.Visible)
                {
                    var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

                    // For example, Bottom 200 and margin 4 with DividerHeight 2 give a bar from y
                    // 204 to 206.
                    var minY = child.Bottom + layoutParams.BottomMargin;
                    var maxY = minY + this.DividerHeight;
                    canvas.DrawRect(minX, minY, maxX, maxY, this.mPaint);
                }
            }
        }

        public enum DividerOrientation
        {
            Horizontal = 1,
            Vertical = 2
        }
    }
}
