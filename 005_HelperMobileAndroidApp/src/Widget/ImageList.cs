/*
 * Shows one ItemView per URL inside this LinearLayout, reusing existing children across binds and
 * adding children when the list grows. BindItemView shows a bitmap only when BitmapCache already
 * holds it, and stores the sized URL in the tag only in that case. LoadImages then calls
 * ImageLoader.Remote for each child whose tag differs from that URL. Sizes, spacing and background
 * color are public properties whose defaults come from InitView; they are read when children are
 * created or bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Views.Animations;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Image;

namespace Helper.Mobile.Android.App.Widget
{
	public class ImageList : LinearLayout
	{
		private List<string> mImages;
		/// <summary>
		/// Created on the first CreateItemView and then shared, so later changes to ImageViewWidth,
		/// ImageViewHeight or ImageSpacing do not reach it.
		/// </summary>
		private LayoutParams mImageLayoutParams;

		public ImageList (Context context) : this (context, null)
		{
		}

		public ImageList (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}

		public ImageList (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			InitView ();
		}

		protected ImageList (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		private void InitView ()
		{
			SetPadding (0, 0, 0, 0);

			ImageSpacing = AppUtils.ToPixels (Context, 8);
			// ImageWidth and ImageHeight are the size requested from ImageLoader, separate from
			// ImageViewWidth and ImageViewHeight, which size the views.
			ImageWidth = ImageHeight = Constants.TASK_IMAGE_SIZE_DEFAULT;
			ImageViewWidth = ImageViewHeight = AppUtils.ToPixels (Context, 48);
			ImageBackgroundColor = Resources.GetColor (Resource.Color.holo_green_light);

			Visibility = ViewStates.Gone;
		}

		public void BindImages (IEnumerable<string> list)
		{
			// An empty or null list hides the view but keeps the old children and mImages.
			if (list == null || list.Count () == 0) {
				Visibility = ViewStates.Gone;
				return;
			}
			Visibility = ViewStates.Visible;

			if (mImages == null) {
				mImages = new List<string> ();
			}
			// The previous count decides whether children are reused or added; for example, 3 old
			// and 5 new rebind children 0 to 2 and then append children 3 and 4.
			int oldCount = mImages.Count;
			int newCount = list.Count ();
			mImages.Clear ();
			mImages.AddRange (list);
			int deltaCount = oldCount - newCount;
			if(deltaCount > 0) {
				RemoveViews(newCount -1 , deltaCount);
				ResetItemViews(newCount);
			} else if (deltaCount < 0) {
				ResetItemViews (oldCount);
				AppendItemViews (oldCount, newCount);
			} else {
				// With an unchanged count, every existing child is rebound to the URL at its
				// index.
				ResetItemViews (newCount);
			}
		}

		public void LoadImages ()
		{
			if (mImages == null || mImages.Count == 0) {
				return;
			}

			for (int i=0; i< ChildCount ; i++) {
				ItemView child = GetChildAt (i) as ItemView;
				// The tag matches only when BindItemView found a cached bitmap, so only the other
				// children are fetched.
				if (child != null && ImageLoader.ParseImageUrl (mImages[i], ImageWidth, ImageHeight) != (string)child.GetTag (Resource.Id.image_url_key)) {
					ImageLoader.Remote (child, mImages[i], ImageWidth, ImageHeight, null);
				}
			}
		}

		private void AppendItemViews (int start, int end)
		{
			// Each new child's Index is its position, which maps it to mImages at the same index.
			for (int i = start; i < end; i ++) {
				ItemView view = CreateItemView (i);
				AddView (view);

				BindItemView (view);
			}
		}

		private void ResetItemViews (int count)
		{
			for (int i = 0; i < count; i++) {
				// The type pattern skips any child that is not an ItemView.
				if (GetChildAt (i) is ItemView view) {
					view.Index = i;
					BindItemView (view);
				}
			}
		}

		private void BindItemView (ItemView view)
		{
			string url = ImageLoader.ParseImageUrl (mImages [view.Index], ImageWidth, ImageHeight);
			Bitmap bmp = BitmapCache.Instance.Get (url);
			// On a cache miss the tag is empty and the image is cleared with null, which leaves
			// the child for LoadImages to fetch.
			view.SetTag (Resource.Id.image_url_key, bmp == null ? string.Empty : url);
			view.SetImageBitmap (bmp);
		}

		private ItemView CreateItemView (int index)
		{
			ItemView view = new ItemView (Context, index);
			view.SetBackgroundColor (ImageBackgroundColor);
			view.SetMaxHeight (ImageViewWidth);
			view.SetMaxWidth (ImageViewHeight);
			if (mImageLayoutParams == null) {
				mImageLayoutParams = new LayoutParams (ImageViewWidth, ImageViewHeight);
				// The right margin creates the spacing between neighbouring images.
				mImageLayoutParams.RightMargin = ImageSpacing;
			}
			view.LayoutParameters = mImageLayoutParams;

			return view;
		}

		private sealed class ItemView : ImageView
		{
			public ItemView (Context context, int index) : base (context)
			{
				Index = index;
				SetScaleType (ImageView.ScaleType.CenterCrop);
			}

			public int Index { get; set; }
		}

		public Color ImageBackgroundColor {
			get; set;
		}

		public int ImageSpacing {
			get; set;
		}

		public int ImageWidth {
			get; set;
		}

		public int ImageHeight {
			get; set;
		}

		public int ImageViewWidth {
			get; set;
		}

		public int ImageViewHeight {
			get;set;
		}
	}
}
