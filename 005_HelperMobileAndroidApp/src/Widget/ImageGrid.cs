/*
 * Shows up to nine images in a grid of ItemView children that are built in advance. BindImages
 * picks rows and columns from the image count, shows one child per image and hides the rest. It
 * stores the sized URL in a child's tag only when ImageLoader.Memory returns true. LoadImages
 * later starts a remote load for each visible child whose tag does not match that URL. OnMeasure
 * sizes the cells from the width, OnLayout places them by column, and a tap opens
 * ImageViewerActivity at the tapped index. The grid stays Gone until a non-empty list is bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Helper.Mobile.ViewBind;
using Helper.Mobile.Android.App.Image;
using Helper.Mobile.Image;

namespace Helper.Mobile.Android.App.Widget
{
	public class ImageGrid : ViewGroup
	{
		/// <summary>
		/// Copy of the last bound list; its indexes match child indexes, which LoadImages and the
		/// click handler rely on.
		/// </summary>
		private List<ImageInfo> mImages;
		private int mRows;
		private int mColumns;
		private int mImageViewWidth;
		private int mImageViewHeight;
		/// <summary>
		/// One instance is shared by all children; BindImages clears it so that OnLayout rebuilds
		/// it with the cell size from the next measure.
		/// </summary>
		private LayoutParams mImageLayoutParams;
		private Color mImageBackgroundColor;
		private int mImageSpacing;

		public ImageGrid (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public ImageGrid (Context context) : this (context, null)
		{
		}

		public ImageGrid (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public ImageGrid (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			InitView ();
		}

		private void InitView ()
		{
			// Padding is zeroed because OnMeasure and OnLayout place cells from 0 and use the full
			// width.
			SetPadding (0, 0, 0, 0);
			mImageSpacing = AppUtils.ToPixels (Context, 6);
			mImageBackgroundColor = Context.Resources.GetColor (Resource.Color.holo_green_light);
			// The color is read before this loop so CreateItemView can apply it; nine children are
			// made once, and BindImages only toggles their visibility.
			for (int i = 0; i < 9; i ++) {
				AddView (CreateItemView (i));
			}
			Visibility = ViewStates.Gone;
		}

		public void BindImages (IList<ImageInfo> list)
		{
			// An empty or null list hides the grid and zeroes rows and columns, but mImages keeps
			// the previous images.
			if (list == null || list.Count == 0) {
				mRows = 0;
				mColumns = 0;
				Visibility = ViewStates.Gone;
				return;
			}
			Visibility = ViewStates.Visible;
			mImageLayoutParams = null;

			if (mImages == null) {
				mImages = new List<ImageInfo> ();
			}
			// ResetGrid must run before GetImageSize, because the single-column case depends on
			// mColumns.
			ResetGrid (list.Count);
			mImages.Clear ();
			mImages.AddRange (list);
			int[] size = GetImageSize ();
			int nums = mImages.Count;
			for (int i = 0; i < ChildCount; i++) {
				ItemView child = GetChildAt (i) as ItemView;
				if (i < nums) {
					child.Visibility = ViewStates.Visible;
					child.Index = i;
					string url = ImageLoader.ParseImageUrl (mImages [i].ImageUrl, size [0], size [1]);
					// The tag holds the URL only when ImageLoader.Memory returns true; an empty
					// tag makes LoadImages fetch this child remotely.
					child.SetTag (Resource.Id.image_url_key, ImageLoader.Memory (child, url, null, null) ? url : string.Empty);
				} else {
					child.Visibility = ViewStates.Gone;
					child.SetTag (Resource.Id.image_url_key, string.Empty);
					// Hidden children lose their bitmap and tag, so no earlier image appears when
					// they are shown again.
					child.SetImageBitmap (null);
				}
			}
		}

		public void LoadImages ()
		{
			if (mImages == null || mImages.Count == 0) {
				return;
			}
			int[] size = GetImageSize ();
			for (int i = 0; i < ChildCount; i++) {
				ItemView child = GetChildAt (i) as ItemView;
				// The sized URL is rebuilt and compared with the tag, so children already showing
				// that URL are not loaded again.
				if (child != null && child.Visibility == ViewStates.Visible && ImageLoader.ParseImageUrl (mImages [i].ImageUrl, size [0], size [1]) != (string)child.GetTag (Resource.Id.image_url_key)) {
					ImageLoader.Remote (child, mImages [i].ImageUrl, size [0], size [1], null);
				}
			}
		}

		private int[] GetImageSize ()
		{
			// Only a count of 1 gives one column, so mImages[0] is the single image, and its best
			// size for TASK_IMAGE_SIZE_SINGLE is requested.
			if (mColumns == 1) {
				return mImages [0].GetBestSize (Constants.TASK_IMAGE_SIZE_SINGLE);
			}
			return new int[] { Constants.TASK_IMAGE_SIZE_DEFAULT, Constants.TASK_IMAGE_SIZE_DEFAULT };
		}

		private void ResetGrid (int count)
		{
			// Examples: 2 images give 1x2, 4 give 2x2, 5 give 2x3, and 7 or more give 3x3 with at
			// most nine shown.
			switch (count) {
				case 1:
				case 2:
				case 3:
					mRows = 1;
					mColumns = count;
					break;
				case 4:
				case 5:
				case 6:
					mRows = 2;
					if (!(count == 4)) {
						mColumns = 3;
					} else {
						mColumns = 2;
					}

					break;

				default:
					mRows = 3;
					mColumns = 3;
					break;
			}
		}

		private ItemView CreateItemView (int index)
		{
			ItemView view = new ItemView (Context, index);
			view.SetBackgroundColor (mImageBackgroundColor);
			// The sender is the tapped ItemView, and its Index becomes the viewer's DefaultIndex.
			view.Click += OnImageItemClick;
			return view;
		}

		private void OnImageItemClick (object sender, EventArgs e)
		{
			if (mImages == null || mImages.Count == 0) {
				return;
			}
			int[] size = GetImageSize ();
			// The viewer receives every URL, the requested image size and the cell size measured
			// by OnMeasure.
			ImageViewerActivity.Start (Context, new ImageExtraInfo {
				Images = mImages.Select (x => x.ImageUrl).ToArray (),
				DefaultIndex = ((ItemView)sender).Index,
				SmallWidth = size [0],
				SmallHeight = size [1],
				SmallViewWidth = mImageViewWidth,
				SmallViewHeight = mImageViewHeight
			});
		}

		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			int width = MeasureSpec.GetSize (widthMeasureSpec);

			int height;
			if (mImages == null || mImages.Count == 0) {
				height = 0;
				mImageViewWidth = 0;
				mImageViewHeight = 0;
			} else if (mImages.Count == 1) {
				// With a single image the best size is taken for three quarters of the width; for
				// example, width 400 passes 300 to GetBestSize.
				int size = (int)(width * 0.75f);
				int[] imageSize = mImages [0].GetBestSize (size);
				mImageViewWidth = imageSize [0];
				mImageViewHeight = imageSize [1];
				height = mImageViewHeight;
			} else {
				// Cells are a third of the width after two gaps, whatever the column count; for
				// example, width 318 and spacing 6 give 102, and two rows give 2*102+6 = 210.
				mImageViewWidth = (width - mImageSpacing * 2) / 3;
				mImageViewHeight = mImageViewWidth;
				height = mRows * mImageViewWidth + (mRows - 1) * mImageSpacing;
			}

			SetMeasuredDimension (width, height);
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			int top = 0;
			int left = 0;
			// The params are built on the first layout after a bind and reused on later layouts.
			if (mImageLayoutParams == null) {
				mImageLayoutParams = new LayoutParams (mImageViewWidth, mImageViewHeight);
			}

			for (int i = 0; i < ChildCount; i++) {
				View child = GetChildAt (i);
				child.LayoutParameters = mImageLayoutParams;
				// The child index modulo the column count starts each row; with 2 columns,
				// children 0, 2 and 4 begin rows.
				if (i % mColumns == 0) {
					left = 0;
					if (i > 0) {
						top += mImageViewHeight + mImageSpacing;
					}
				}
				child.Layout (left, top, left + mImageViewWidth, top + mImageViewHeight);
				left += mImageViewWidth + mImageSpacing;
			}
		}

		/// <summary>
		/// Index keeps the grid position for the click handler, and CenterCrop fills the cell.
		/// </summary>
		private sealed class ItemView : ClickableImageView
		{
			public ItemView (Context context, int index) : base (context)
			{
				Index = index;
				SetAdjustViewBounds (true);
				SetScaleType (ImageView.ScaleType.CenterCrop);
			}

			public int Index { get; set; }
		}
	}
}
