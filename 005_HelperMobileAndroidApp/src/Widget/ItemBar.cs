/*
 * A row inflated from app_item_bar that holds icon, name, text, tips, arrow and badge views.
 * InitView copies the ItemBar styleable attributes into those views and into the divider flags.
 * OnDraw then paints optional top and bottom divider lines over the content. The arrow is visible
 * only when Enabled and mShowArrow are both true, and InitView, Enabled and IsShowArrow each
 * recompute it that way.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Helper.Mobile.Android.App;
using Helper.Mobile.ViewBind;
using Android.Util;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Helper.Mobile.Android.App.Widget
{
	public class ItemBar : RelativeLayout
	{
		/// <summary>
		/// These ids link each field to a view in app_item_bar for ViewBinder.Bind in InitView.
		/// </summary>
		[ViewAttribute (Resource.Id.icon)]
		private ImageView mIvIcon;
		[ViewAttribute (Resource.Id.name)]
		private TextView mTvName;
		[ViewAttribute (Resource.Id.text)]
		private TextView mTvText;
		[ViewAttribute (Resource.Id.tips)]
		private TextView mTvTips;
		[ViewAttribute (Resource.Id.arrow)]
		private ImageView mIvArrow;
		[ViewAttribute (Resource.Id.badge)]
		private View mViewBadge;

		/// <summary>
		/// These defaults hold when attrs is null or an attribute is missing, because they are
		/// passed as the fallbacks.
		/// </summary>
		private bool mShowTopLine = false;
		private bool mShowArrow = true;
		private bool mShowBottomLine = true;

		private int mDividerHeight;
		private Color mDividerColor;
		private Paint mPaint;

		public ItemBar (Context context) : this (context, null)
		{
		}

		public ItemBar (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public ItemBar (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			InitView (attrs, defStyleAttr);
		}

		protected ItemBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		private void InitView (IAttributeSet attrs, int defStyleAttr)
		{
			// A ViewGroup skips OnDraw by default; clearing the flag lets OnDraw paint the
			// dividers.
			SetWillNotDraw(false);

			// The layout is inflated with this bar as its root, so its views are children here
			// before Bind runs.
			LayoutInflater.From (Context).Inflate (Resource.Layout.app_item_bar, this);
			ViewBinder.Bind (this);

			if (attrs != null) {
				Color defaultNameColor = Resources.GetColor (Resource.Color.defaultNameColor);
				Color defaultTextColor = Resources.GetColor (Resource.Color.defaultTextColor);
				TypedArray array = Context.Theme.ObtainStyledAttributes (attrs, Resource.Styleable.ItemBar, defStyleAttr, 0);
				try {
					Drawable icon = array.GetDrawable (Resource.Styleable.ItemBar_ibIcon);
					// A missing icon drawable hides the icon view so that it takes no space.
					mIvIcon.Visibility = icon == null? ViewStates.Gone : ViewStates.Visible;
					mIvIcon.SetImageDrawable (icon); 
					mTvName.Text = array.GetString (Resource.Styleable.ItemBar_ibName);
					mTvName.SetTextColor (array.GetColor (Resource.Styleable.ItemBar_ibNameColor, defaultNameColor));

					// The size is applied only when the attribute is present, and in pixels
					// because GetDimensionPixelSize has already converted it.
					if (array.HasValue (Resource.Styleable.ItemBar_ibNameTextSize)) {
						mTvName.SetTextSize (ComplexUnitType.Px, array.GetDimensionPixelSize (Resource.Styleable.ItemBar_ibNameTextSize, (int)mTvName.TextSize));
					}
					mTvText.Text = array.GetString (Resource.Styleable.ItemBar_ibText);
					mTvText.SetTextColor (array.GetColor (Resource.Styleable.ItemBar_ibTextColor, defaultTextColor));
					mTvTips.Text = array.GetString (Resource.Styleable.ItemBar_ibTipsText);
					// Tips stay hidden unless ibShowTipsText is true.
					mTvTips.Visibility = array.GetBoolean (Resource.Styleable.ItemBar_ibShowTipsText, false) ? ViewStates.Visible : ViewStates.Gone;
					mShowArrow = array.GetBoolean(Resource.Styleable.ItemBar_ibShowArrow, mShowArrow);
					mShowBottomLine = array.GetBoolean (Resource.Styleable.ItemBar_ibShowBottomLine, mShowBottomLine);
					mShowTopLine = array.GetBoolean (Resource.Styleable.ItemBar_ibShowTopLine, mShowTopLine);
					// This uses Enabled as it is at construction; a later Enabled set recomputes
					// the arrow.
					mIvArrow.Visibility = Enabled && mShowArrow ? ViewStates.Visible : ViewStates.Gone;
				} finally {
					array.Recycle ();
				}
			}

			// The divider is 1 pixel high and uses the listDivider color.
			mDividerHeight = 1;
			mDividerColor = Resources.GetColor (Resource.Color.listDivider);
			mPaint = new Paint ();
			mPaint.AntiAlias = true;
			mPaint.SetStyle (Paint.Style.Fill);
		}

		public override bool Enabled {
			get {
				return base.Enabled;
			}
			set {
				base.Enabled = value;
				// Disabling the bar hides the arrow even when mShowArrow is true.
				mIvArrow.Visibility = value && mShowArrow ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		protected override void OnDraw (Canvas canvas)
		{
			base.OnDraw (canvas);

			if (!mShowTopLine && !mShowBottomLine) {
				return;
			}
			int height = Height;
			int width = Width;
			mPaint.Color = mDividerColor;
			if (mShowBottomLine) {
				// For example, at height 48 the bottom line covers y from 47 to 48 across the full
				// width.
				canvas.DrawRect (0, height - mDividerHeight, width, height, mPaint);
			}
			if(mShowTopLine) {
				canvas.DrawRect (0, 0, width, mDividerHeight, mPaint);
			}
		}

		public string ItemName {
			get {
				return mTvName.Text;
			}
			set {
				mTvName.Text = value;
			}
		}

		public string ItemText {
			get {
				return mTvText.Text;
			}
			set {
				mTvText.Text = value;
			}
		}

		public bool IsShowArrow {
			get {
				return mShowArrow;
			}
			set {
				mShowArrow = value;
				mIvArrow.Visibility = Enabled && mShowArrow? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public bool IsShowBottomLine {
			get {
				return mShowBottomLine;
			}
			set {
				mShowBottomLine = value;
				// Only a redraw is needed, because the lines are painted over the content and
				// change no sizes.
				Invalidate ();
			}
		}

		public bool IsShowTopLine {
			get {
				return mShowTopLine;
			}
			set {
				mShowTopLine = value;
				Invalidate ();
			}
		}

		public bool IsShowBadge {
			get {
				// Only Visible counts as shown; an Invisible badge reads false.
				return mViewBadge.Visibility == ViewStates.Visible;
			}
			set {
				mViewBadge.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}
	}
}
