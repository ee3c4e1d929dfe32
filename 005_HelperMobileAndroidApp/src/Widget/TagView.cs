/*
 * Draws a coloured right triangle filling one corner of the view, with a label rotated 45 degrees
 * along its diagonal. InitView reads text, colour and size from standard Android attributes and
 * the background, corner and offsets from the TagView styleable, then measures the text once;
 * OnMeasure sizes the view from those bounds and OnDraw builds the triangle and draws the rotated
 * label.
 */
using System;
using System.Text;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Helper.Mobile.Android.App;


namespace Helper.Mobile.Android.App.Widget
{
    public class TagView : View
    {


        /// <summary>
        /// Values matching the corner read from the styleable; any other value is treated as top
        /// right in OnDraw.
        /// </summary>
        public const int POSITION_TOP_LEFT = 0;
        public const int POSITION_TOP_RIGHT = 1;
        public const int POSITION_BOTTOM_LEFT = 2;
        public const int POSITION_BOTTOM_RIGHT = 3;

        private String mText = "";
        private Color mTextColor;
        private int mTextSize;
        private Color mBackgroundColor;

        private int mPosition = POSITION_TOP_RIGHT;

        private Paint mPaint;
        private Paint mPaintText;
        private Path mPath;

        private Rect mRectText;

        /// <summary>
        /// Shifts applied to the label's centre after rotation, so they act along the rotated axes.
        /// </summary>
        private int mTextXOffset;
        private int mTextYOffset;

        public TagView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public TagView(Context context) : this(context, null) { }

        public TagView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public TagView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitView(attrs, defStyleAttr);
        }

        private void InitView(IAttributeSet attrs, int defStyleAttr)
        {
            SetWillNotDraw(false);

            // 8 converted by AppUtils.ToPixels is used as padding on every side and is added to
            // the measured size.
            int padding = AppUtils.ToPixels(Context, 8);
            SetPadding(padding, padding, padding, padding);

            mBackgroundColor = Color.ParseColor("#42bd41");
            mTextColor = Color.White;
            mTextSize = AppUtils.ToPixels(Context, 12);
            mTextXOffset = AppUtils.ToPixels(Context, -1);
            mTextYOffset = AppUtils.ToPixels(Context, -8);

            // Indexes 0 to 2 follow the order of ATTRS: text size, text colour, text.
            TypedArray array = Context.Theme.ObtainStyledAttributes(attrs, ATTRS, defStyleAttr, 0);
            mTextSize = array.GetDimensionPixelSize(0, mTextSize);
            mTextColor = array.GetColor(1, (int)mTextColor);
            // GetString gives null when the attribute is absent, so the empty default is kept.
            mText = array.GetString(2) ?? mText;
            array.Recycle();

            array = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.TagView, defStyleAttr, 0);
            mBackgroundColor = array.GetColor(0, (int)mBackgroundColor);
            mPosition = array.GetInt(3, mPosition);
            mTextXOffset = array.GetDimensionPixelSize(1, mTextXOffset);
            mTextYOffset = array.GetDimensionPixelSize(2, mTextYOffset);
            array.Recycle();

            mPath = new Path();
            mPaint = new Paint()
            {
                AntiAlias = true,
                Color = mBackgroundColor
            };
            mPaint.SetStyle(Paint.Style.Fill);
            mPaintText = new Paint()
            {
                AntiAlias = true,
                TextSize = mTextSize,
                Color = mTextColor,
                TextAlign = Paint.Align.Center
            };

            mRectText = new Rect();
            // Text bounds are taken once here and only used by OnMeasure.
            mPaintText.GetTextBounds(mText, 0, mText.Length, mRectText);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The path is reused on every draw, so it is cleared first.
            mPath.Reset();
            int rotate;
            float offsetX;
            float offsetY;
            // Each case traces a triangle over one corner and picks a rotation so the label runs
            // along the triangle's diagonal; bottom corners also shift the label down by half the
            // height.
            switch (mPosition)
            {
                case POSITION_TOP_LEFT:
                    mPath.MoveTo(0, 0);
                    mPath.LineTo(Width, 0);
                    mPath.LineTo(0, Height);

                    rotate = -45;
                    offsetX = offsetY = 0;
                    break;
                case POSITION_BOTTOM_LEFT:
                    mPath.MoveTo(0, 0);
                    mPath.LineTo(0, Height);
                    mPath.LineTo(Width, Height);

                    rotate = 45;
                    offsetX = 0;
                    offsetY = Height / 2f;
                    break;
                case POSITION_BOTTOM_RIGHT:
                    mPath.MoveTo(Width, 0);
                    mPath.LineTo(Width, Height);
                    mPath.LineTo(0, Height);

                    rotate = -45;
                    offsetX = 0;
                    offsetY = Height / 2f;
                    break;
                default:
                    mPath.MoveTo(0, 0);
                    mPath.LineTo(Width, 0);
                    mPath.LineTo(Width, Height);

                    rotate = 45;
                    offsetX = 0;
                    offsetY = 0;
                    break;
            }
            mPath.Close();
            canvas.DrawPath(mPath, mPaint);

            // Save and Restore confine the rotation and shift to the label.
            canvas.Save();
            canvas.Rotate(rotate, Width / 2f, Height / 2f);
            canvas.Translate(offsetX, offsetY);
            // TextAlign is Center, so the x coordinate is the label's midpoint.
            canvas.DrawText(mText, Width / 2f + mTextXOffset, Height / 2f + mTextYOffset, mPaintText);
            canvas.Restore();
        }

        private static readonly int[] ATTRS = new int[] { global::Android.Resource.Attribute.TextSize,
        global::Android.Resource.Attribute.TextColor, global::Android.Resource.Attribute.Text };

        /// <summary>
        /// Ignores the parent's measure specs. The side is (text width + text height) * sin 45: a
        /// 40 by 14 label gives 54 * 0.707 = 38.18, truncated to 38, plus padding on each side.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int side = (int)(mRectText.Width() * Math.Sin(Math.PI / 4) + mRectText.Height()
                    * Math.Sin(Math.PI / 4));
            int width = side + PaddingLeft + PaddingRight;
            int height = side + PaddingTop + PaddingBottom;
            SetMeasuredDimension(width, height);
        }
    }
}
