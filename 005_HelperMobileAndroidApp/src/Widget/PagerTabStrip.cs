/*
 * Draws a row of equal-width tab labels bound to a ViewPager, with an underline along the bottom,
 * dividers between tabs, a sliding indicator on the current tab and an optional badge on each tab.
 * Assigning ViewPager subscribes to the pager's scroll and selection events and calls UpdateView,
 * which rebuilds one TabItemView per adapter page; UpdateTabStyle then applies text colours, sizes
 * and badge layout to those children. Scroll events store the page index and fraction so OnDraw
 * can slide the indicator between two tabs, while selection events only recolour the labels. Badge
 * methods and UpdateTabStyle read children by index up to mTabCount, so they rely on UpdateView
 * having run first.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Android.App;
using Android.Text.Style;
using Java.Interop;

namespace Helper.Mobile.Android.App.Widget
{
    /// <summary>
    /// A FrameLayout whose single child is a horizontal LinearLayout of tabs; the strip itself
    /// paints the underline, dividers and indicator over that container.
    /// </summary>
    public class PagerTabStrip : FrameLayout
    {

        /// <summary>
        /// -1 means no size was configured: text sizes are only applied when the value is positive,
        /// so the TextView keeps its own default otherwise.
        /// </summary>
        private int mTabTextSize = -1;
        private Color mTabTextColor = Color.ParseColor("#212121");
        private Color mTabCurrentTextColor = Color.ParseColor("#188bca");

        private Drawable mBadgeBackground;
        private int mBadgeTextSize = -1;
        private Color mBadgeTextColor = Color.White;
        /// <summary>
        /// -1 leaves the badge at wrap-content; a positive value makes it a square of that many
        /// pixels.
        /// </summary>
        private int mBadgeSize = -1;
        private int mBadgeLeftMargin;
        private int mBadgeRightMargin;
        private int mBadgeTopMargin;
        private int mBadgeBottomMargin;

        private Color mIndicatorColor = Color.ParseColor("#188bca");
        private int mIndicatorHeight = 2;
        /// <summary>
        /// Not initialised, so it starts as the first enum value, TopLeft, unless the attribute
        /// sets it.
        /// </summary>
        private BadgePosition mBadgePosition;
        private IndicatorPosition mIndicatorPosition = IndicatorPosition.Bottom;

        private Color mUnderlineColor = Color.ParseColor("#1A000000");
        private int mUnderlineHeight = 1;

        private Color mDividerColor = Color.ParseColor("#1A000000");
        private int mDividerWidth = 1;
        private int mDividerTopMargin = 0;
        private int mDividerBottomMargin = 0;

        private Paint mPaint;

        /// <summary>
        /// Number of pages, copied from the adapter in UpdateView; every loop and range check over
        /// the tabs uses it.
        /// </summary>
        private int mTabCount;
        /// <summary>
        /// Index and fraction from the latest scroll event; OnDraw uses them to place the
        /// indicator.
        /// </summary>
        private int mCurrentIndex;
        private float mCurrentOffset;
        /// <summary>
        /// Index from the latest selection event; UpdateTabStyle uses it to pick the highlighted
        /// text colour.
        /// </summary>
        private int mSelectedPosition;
        private LinearLayout mTabContainer;
        private ViewPager mViewPager;

        public PagerTabStrip(Context context) : this(context, null) { }

        public PagerTabStrip(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public PagerTabStrip(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitView(attrs, defStyleAttr);
        }

        protected PagerTabStrip(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void InitView(IAttributeSet attrs, int defStyleAttr)
        {
            // A ViewGroup skips OnDraw by default, so without this the underline, dividers and
            // indicator would never be painted.
            SetWillNotDraw(false);

            // Default badge drawable; the badge background attribute read later replaces it when
            // present.
            mBadgeBackground = Context.Resources.GetDrawable(Resource.Drawable.badge_background);

            // Underline and divider start at 0.5 converted by AppUtils.ToPixels and the indicator
            // at twice that, replacing the field initialisers; these serve as fallbacks for the
            // attributes read below.
            mDividerWidth = mUnderlineHeight = AppUtils.ToPixels(Context, 0.5f);
            mIndicatorHeight = mUnderlineHeight * 2;

            mTabContainer = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal
            };
            // Tabs are added to this container, never directly to the strip.
            AddView(mTabContainer);

            // The numeric indexes are positions in the PagerTabStrip styleable; each read passes
            // the current field as fallback, so an absent attribute keeps the default.
            TypedArray array = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.PagerTabStrip, defStyleAttr, 0);
            mTabTextSize = AttrUtils.DimensionPixelSize(array, 0, mTabTextSize);
            mTabTextColor = AttrUtils.Color(array, 1, mTabTextColor);
            mTabCurrentTextColor = AttrUtils.Color(array, 2, mTabCurrentTextColor);

            mIndicatorColor = AttrUtils.Color(array, 16, mIndicatorColor);
            mIndicatorHeight = AttrUtils.DimensionPixelSize(array, 17, mIndicatorHeight);
            mIndicatorPosition = (IndicatorPosition)array.GetInt(18, (int)mIndicatorPosition);

            mUnderlineColor = AttrUtils.Color(array, 19, mUnderlineColor);
            mUnderlineHeight = AttrUtils.DimensionPixelSize(array, 20, mUnderlineHeight);

            mDividerColor = AttrUtils.Color(array, 13, mDividerColor);
            mDividerWidth = AttrUtils.DimensionPixelSize(array, 12, mDividerWidth);
            mDividerBottomMargin = AttrUtils.DimensionPixelSize(array, 15, mDividerBottomMargin);
            mDividerTopMargin = AttrUtils.DimensionPixelSize(array, 14, mDividerTopMargin);

            mBadgeBackground = AttrUtils.Drawable(array, 3, mBadgeBackground);
            mBadgeBottomMargin = AttrUtils.DimensionPixelSize(array, 10, mBadgeBottomMargin);
            mBadgeLeftMargin = AttrUtils.DimensionPixelSize(array, 7, mBadgeLeftMargin);
            mBadgeRightMargin = AttrUtils.DimensionPixelSize(array, 8, mBadgeRightMargin);
            mBadgeTopMargin = AttrUtils.DimensionPixelSize(array, 9, mBadgeTopMargin);
            mBadgePosition = (BadgePosition)AttrUtils.Int(array, 11, (int)mBadgePosition);
            mBadgeSize = AttrUtils.DimensionPixelSize(array, 6, mBadgeSize);
            mBadgeTextColor = AttrUtils.Color(array, 5, mBadgeTextColor);
            mBadgeTextSize = AttrUtils.DimensionPixelSize(array, 4, mBadgeTextSize);

            // Recycled only after every read, since a TypedArray must not be used once recycled.
            array.Recycle();

            // One paint is shared by all fills in OnDraw; its colour is switched before each
            // shape.
            mPaint = new Paint();
            mPaint.AntiAlias = true;
            mPaint.SetStyle(Paint.Style.Fill);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (mUnderlineHeight > 0)
            {
                mPaint.Color = mUnderlineColor;  /// 设置画布画刷颜色
                // Underline spans the full width along the bottom edge.
                canvas.DrawRect(0, Height - mUnderlineHeight, Width, Height, mPaint);
            }

            if (mDividerWidth > 0 && mTabCount > 1)
            {
                mPaint.Color = mDividerColor;  /// 设置画布画刷颜色
                // A divider follows every tab but the last, drawn from the tab's right edge for
                // mDividerWidth pixels and inset by the top and bottom margins.
                for (int i = 0; i < mTabCount - 1; i++)
                {
                    View tab = mTabContainer.GetChildAt(i);
                    canvas.DrawRect(tab.Right, mDividerTopMargin, tab.Right + mDividerWidth, Height - mDividerBottomMargin,
                            mPaint);
                }
            }

            if (mIndicatorHeight > 0 && mTabCount > 0)
            {
                mPaint.Color = mIndicatorColor;  /// 设置画布画刷颜色
                // The indicator starts from the current tab's horizontal bounds.
                View currentTab = mTabContainer.GetChildAt(mCurrentIndex);
                float ltop = currentTab.Top;
                float lleft = currentTab.Left;
                float lright = currentTab.Right;
                // While scrolling towards the next tab, both edges are blended by the offset: with
                // offset 0.25, current tab 0..100 and next tab 101..201, left = 0.25*101 + 0.75*0
                // = 25.25 and right = 0.25*201 + 0.75*100 = 125.25. No blending happens on the
                // last tab, which has no successor.
                if (mCurrentOffset > 0f && mCurrentIndex < (mTabCount - 1))
                {
                    View nextTab = mTabContainer.GetChildAt(mCurrentIndex + 1);
                    lleft = mCurrentOffset * nextTab.Left + (1f - mCurrentOffset) * lleft;
                    lright = mCurrentOffset * nextTab.Right + (1f - mCurrentOffset) * lright;
                }
                // Top places the indicator at the tab's top edge; any other value draws it on the
                // strip's bottom edge.
                if (mIndicatorPosition == IndicatorPosition.Top)
                {
                    canvas.DrawRect(lleft, ltop, lright, ltop + mIndicatorHeight, mPaint);
                }
                else
                {
                    canvas.DrawRect(lleft, Height - mIndicatorHeight, lright, Height, mPaint);
                }
            }
        }

        protected override void OnRestoreInstanceState(IParcelable state)
        {
            // When the state is not a SavedState it goes to the base class unchanged and the
            // current index is kept.
            SavedState savedState = state as SavedState;
            base.OnRestoreInstanceState(savedState?.SuperState ?? state);
            mCurrentIndex = savedState?.CurrentIndex ?? mCurrentIndex;
            // Requests a new layout so the restored index is reflected.
            RequestLayout();
        }

        protected override IParcelable OnSaveInstanceState()
        {
            // Wraps the base state so the superclass can restore its own part, and adds the
            // current index.
            return new SavedState(base.OnSaveInstanceState())
            {
                CurrentIndex = mCurrentIndex
            };
        }

        public void UpdateView()
        {
            // Clearing first lets the method be called again after the adapter changes without
            // duplicating tabs.
            mTabContainer.RemoveAllViews();

            PagerAdapter adapter = mViewPager.Adapter;
            mTabCount = adapter.Count;
            for (int i = 0; i < mTabCount; i++)
            {
                TabItemView itemView = new TabItemView(Context);
                itemView.Index = i;
                // Width 0 with weight 1 gives each tab an equal share of the container's width.
                LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent)
                {
                    Weight = 1,
                    Width = 0
                };
                // The first tab gets no margins and the last no right margin; with a divider width
                // of 3 each inner tab gets 1 pixel on each side, since 3 / 2 rounds down to 1.
                if (i > 0)
                {
                    int margin = mDividerWidth / 2;
                    lp.LeftMargin = margin;
                    lp.RightMargin = i == mTabCount - 1 ? 0 : margin;
                }
                itemView.LayoutParameters = lp;
                itemView.TextView.Text = adapter.GetPageTitle(i);
                // Each new tab gets the click handler, which scrolls the pager to the tab's Index.
                itemView.Click += OnTabItemClick;
                mTabContainer.AddView(itemView);
            }

            // Fresh children have no styling yet, so colours, sizes and badge layout are applied
            // straight away.
            UpdateTabStyle();
        }

        private void OnTabItemClick(object sender, EventArgs e)
        {
            // Clicks do nothing until a pager has been assigned.
            if (mViewPager == null)
            {
                return;
            }

            TabItemView tab = sender as TabItemView;

            if (tab == null)
            {
                return;
            }

            // Smooth scroll; the pager's own scroll and selection events then move the indicator
            // and recolour the labels.
            mViewPager.SetCurrentItem(tab.Index, true);
        }

        public ViewPager ViewPager
        {
            get
            {
                return mViewPager;
            }
            set
            {
                // Detaches from the previous pager so it no longer drives this strip.
                if (mViewPager != null)
                {
                    mViewPager.PageScrolled -= OnViewPagerScrolled;
                    mViewPager.PageSelected -= OnViewPagerSelected;
                }

                mViewPager = value;
                // The pager needs an adapter before it is assigned, because UpdateView reads the
                // page count and titles from it.
                if (mViewPager.Adapter == null)
                {
                    throw new Exception("ViewPager does not have adapter");
                }
                mViewPager.PageScrolled += OnViewPagerScrolled;
                mViewPager.PageSelected += OnViewPagerSelected;
                // Builds the tabs for the new pager's pages.
                UpdateView();
            }
        }

        private void OnViewPagerSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // Only the highlighted label changes on selection; the indicator follows the scroll
            // events.
            mSelectedPosition = e.Position;
            UpdateTabStyle();
        }

        private void OnViewPagerScrolled(object sender, ViewPager.PageScrolledEventArgs e)
        {
            // Position is the page at the left and PositionOffset the fraction scrolled towards
            // the next page, which OnDraw blends between.
            mCurrentIndex = e.Position;
            mCurrentOffset = e.PositionOffset;
            Invalidate();
        }

        /// <summary>
        /// Restyles every tab; called after UpdateView, on selection, and from every setter for a
        /// value held by the child views.
        /// </summary>
        private void UpdateTabStyle()
        {
            for (int i = 0; i < mTabCount; i++)
            {
                TabItemView tab = mTabContainer.GetChildAt(i) as TabItemView;


                if (mTabTextSize > 0)
                {
                    tab.TextView.SetTextSize(ComplexUnitType.Px, mTabTextSize);
                }
                // Only the tab at mSelectedPosition gets the current-text colour; all others get
                // the normal colour.
                tab.TextView.SetTextColor(i == mSelectedPosition ? mTabCurrentTextColor : mTabTextColor);


                tab.BadgeView.SetBackgroundDrawable(mBadgeBackground);
                if (mBadgeTextSize > 0)
                {
                    tab.BadgeView.SetTextSize(ComplexUnitType.Px, mBadgeTextSize);
                }
                tab.BadgeView.SetTextColor(mBadgeTextColor);

                // New layout params on every call, so alignment rules from an earlier badge
                // position never pile up with the new ones.
                RelativeLayout.LayoutParams lp = new RelativeLayout.LayoutParams(
                        ViewGroup.LayoutParams.WrapContent,
                        ViewGroup.LayoutParams.WrapContent);
                if (mBadgeSize > 0)
                {
                    lp.Width = lp.Height = mBadgeSize;
                }
                lp.LeftMargin = mBadgeLeftMargin;
                lp.RightMargin = mBadgeRightMargin;
                lp.TopMargin = mBadgeTopMargin;
                lp.BottomMargin = mBadgeBottomMargin;

                switch (mBadgePosition)
                {
                    case BadgePosition.TopRight:
                        lp.AddRule(LayoutRules.AlignParentTop);
                        lp.AddRule(LayoutRules.AlignParentRight);
                        break;
                    case BadgePosition.BottomLeft:
                        lp.AddRule(LayoutRules.AlignParentBottom);
                        lp.AddRule(LayoutRules.AlignParentLeft);
                        break;
                    case BadgePosition.BottomRight:
                        lp.AddRule(LayoutRules.AlignParentBottom);
                        lp.AddRule(LayoutRules.AlignParentRight);
                        break;
                    case BadgePosition.Center:
                        lp.AddRule(LayoutRules.CenterInParent);
                        break;
                    // TopLeft and any value outside the enum both align the badge to the top-left
                    // corner.
                    default:
                        lp.AddRule(LayoutRules.AlignParentTop);
                        lp.AddRule(LayoutRules.AlignParentLeft);
                        break;
                }
                tab.BadgeView.LayoutParameters = lp;
            }
        }

        /// <summary>
        /// Setters for label and badge values restyle every tab through UpdateTabStyle, since these
        /// values live in the child views.
        /// </summary>
        public int TabTextSize
        {
            get { return mTabTextSize; }
            set
            {
                mTabTextSize = value;
                UpdateTabStyle();
            }
        }

        public Color TabTextColor
        {
            get { return mTabTextColor; }
            set
            {
                mTabTextColor = value;
                UpdateTabStyle();
            }
        }

        public Color TabCurrentTextColor
        {
            get { return mTabCurrentTextColor; }
            set
            {
                mTabCurrentTextColor = value;
                UpdateTabStyle();
            }
        }

        public Drawable BadgeBackground
        {
            get { return mBadgeBackground; }
            set
            {
                mBadgeBackground = value;
                UpdateTabStyle();
            }
        }

        public Color BadgeTextColor
        {
            get { return mBadgeTextColor; }
            set
            {
                mBadgeTextColor = value;
                UpdateTabStyle();
            }
        }

        public int BadgeSize
        {
            get { return mBadgeSize; }
            set
            {
                mBadgeSize = value;
                UpdateTabStyle();
            }
        }

        public int BadgeLeftMargin
        {
            get { return mBadgeLeftMargin; }
            set
            {
                mBadgeLeftMargin = value;
                UpdateTabStyle();
            }
        }

        public int BadgeRightMargin
        {
            get { return mBadgeRightMargin; }
            set
            {
                mBadgeRightMargin = value;
                UpdateTabStyle();
            }
        }

        public int BadgeTopMargin
        {
            get { return mBadgeTopMargin; }
            set
            {
                mBadgeTopMargin = value;
                UpdateTabStyle();
            }
        }

        public int BadgeBottomMargin
        {
            get { return mBadgeBottomMargin; }
            set
            {
                mBadgeBottomMargin = value;
                UpdateTabStyle();
            }
        }

        public BadgePosition BadgeViewPosition
        {
            get { return mBadgePosition; }
            set
            {
                mBadgePosition = value;
                UpdateTabStyle();
            }
        }

        /// <summary>
        /// Indicator, underline and divider values are only painted in OnDraw, so their setters
        /// just invalidate.
        /// </summary>
        public Color IndicatorColor
        {
            get { return mIndicatorColor; }
            set
            {
                mIndicatorColor = value;
                Invalidate();
            }
        }

        public int IndicatorHeight
        {
            get { return mIndicatorHeight; }
            set
            {
                mIndicatorHeight = value;
                Invalidate();
            }
        }

        public IndicatorPosition IndicatorViewPosition
        {
            get { return mIndicatorPosition; }
            set
            {
                mIndicatorPosition = value;
                Invalidate();
            }
        }

        public Color UnderlineColor
        {
            get { return mUnderlineColor; }
            set
            {
                mUnderlineColor = value;
                Invalidate();
            }
        }

        public int UnderlineHeight
        {
            get { return mUnderlineHeight; }
            set
            {
                mUnderlineHeight = value;
                Invalidate();
            }
        }

        public Color DividerColor
        {
            get { return mDividerColor; }
            set
            {
                mDividerColor = value;
                Invalidate();
            }
        }

        public int DividerWidth
        {
            get { return mDividerWidth; }
            set
            {
                mDividerWidth = value;
                Invalidate();
            }
        }

        public int DividerBottomMargin
        {
            get { return mDividerBottomMargin; }
            set
            {
                mDividerBottomMargin = value;
                Invalidate();
            }
        }

        public int DividerTopMargin
        {
            get { return mDividerTopMargin; }
            set
            {
                mDividerTopMargin = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Out-of-range positions are ignored. isVisible defaults to false, so setting text without
        /// passing true also hides the badge.
        /// </summary>
        public void SetBadgeText(int position, String text, bool isVisible = false)
        {
            if (position < 0 || position >= mTabCount)
            {
                return;
            }

            TabItemView tab = mTabContainer.GetChildAt(position) as TabItemView;

            tab.BadgeView.Text = text;
            tab.BadgeView.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Out-of-range positions are ignored; the badge shows whatever text it last received.
        /// </summary>
        public void ShowBadge(int position)
        {
            if (position < 0 || position >= mTabCount)
            {
                return;
            }

            TabItemView tab = mTabContainer.GetChildAt(position) as TabItemView;
            tab.BadgeView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Gone rather than Invisible, so the hidden badge takes no space in the tab.
        /// </summary>
        public void HideBadge(int position)
        {
            if (position < 0 || position >= mTabCount)
            {
                return;
            }

            TabItemView tab = mTabContainer.GetChildAt(position) as TabItemView;
            tab.BadgeView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// TopLeft comes first, so it is the value mBadgePosition has when no attribute sets it.
        /// </summary>
        public enum BadgePosition
        {
            TopLeft, TopRight, BottomLeft, BottomRight, Center
        }

        /// <summary>
        /// Bottom is 0, matching the fallback passed when the attribute is read as an int.
        /// </summary>
        public enum IndicatorPosition
        {
            Bottom, Top
        }

        /// <summary>
        /// One tab cell: a centred label filling the cell, with a badge that UpdateTabStyle
        /// positions by RelativeLayout rules. Index is the page this tab selects when clicked.
        /// </summary>
        private class TabItemView : RelativeLayout
        {
            public int Index { get; set; }

            public TextView TextView { get; }
            public TextView BadgeView { get; }

            protected TabItemView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public TabItemView(Context context) : base(context)
            {
                TextView = new TextView(context)
                {
                };

                // The badge starts hidden until ShowBadge or SetBadgeText makes it visible.
                BadgeView = new TextView(context)
                {
                    Gravity = GravityFlags.Center,
                    Visibility = ViewStates.Gone
                };
                BadgeView.Paint.FakeBoldText = true;

                TextView.LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                TextView.Gravity = GravityFlags.Center;
                this.AddView(TextView);
                // Added after the label, so the badge is drawn on top of it.
                this.AddView(BadgeView);
            }
        }

        /// <summary>
        /// Carries the current index across state save and restore, on top of the base view state.
        /// </summary>
        private class SavedState : BaseSavedState
        {
            public int CurrentIndex { get; set; }

            public SavedState(IParcelable superState) : base(superState) { }

            /// <summary>
            /// Reads the index after the base data, in the same order WriteToParcel writes it.
            /// </summary>
            public SavedState(Parcel source) : base(source)
            {
                CurrentIndex = source.ReadInt();
            }

            protected SavedState(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public override void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
            {
                // The base state must be written first so the Parcel constructor can read it back
                // before the index.
                base.WriteToParcel(dest, flags);
                dest.WriteInt(CurrentIndex);
            }

            /// <summary>
            /// Exposes a static Java field named CREATOR, which Android looks up to rebuild this
            /// parcelable from a parcel.
            /// </summary>
            [ExportField("CREATOR")]
            public static SavedStateCreator Creater()
            {
                return new SavedStateCreator();
            }
        }

        /// <summary>
        /// Factory returned through CREATOR; it builds a SavedState from a parcel or an empty typed
        /// array of the requested size.
        /// </summary>
        private class SavedStateCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                return new SavedState(source);
            }

            public Java.Lang.Object[] NewArray(int size)
            {
                return new SavedState[size];
            }
        }
    }
}
