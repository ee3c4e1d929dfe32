/*
 * Shows one remote picture full-screen inside a fragment. CreateInstance packs the preview sizes
 * and URL into the Arguments bundle, and OnCreate reads them back into mExtraInfo. OnViewCreated
 * then sizes the view to the preview box, shows the progress bar and starts loading. When the
 * full-size result arrives, a PhotoViewAttacher is set up on the UI thread, the progress bar is
 * hidden, and the view is either stretched to fill its parent or a toast reports the failure. A
 * tap on the view, a photo or the attacher's view area closes the hosting activity, and OnDestroy
 * disposes the attacher.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Helper.Mobile.Image;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App.Image
{
	/// <summary>
	/// 显示单张图片界面
	/// </summary>
	[ContentViewAttribute(Resource.Layout.fragmnet_image)]
	public class ImageFragment : BaseFragment
	{
		[ViewAttribute(Resource.Id.id_imageview)]
		private ImageView mImageView;
		[ViewAttribute(Resource.Id.id_progressbar)]
		private ProgressBar mProgressBar;
		private UK.CO.Senab.Photoview.PhotoViewAttacher mPhotoViewAttacher;
		private SingleImageExtraInfo mExtraInfo;

		/// <summary>
		/// 工厂函数
		/// </summary>
		public static ImageFragment CreateInstance(SingleImageExtraInfo info)
		{
			// Values travel through Arguments rather than fields, because Android restores the
			// bundle when it re-creates the fragment through its parameterless constructor.
			var fragment = new ImageFragment () { Arguments = new Bundle () };
			fragment.Arguments.PutInt ("SmallWidth", info.SmallWidth);
			fragment.Arguments.PutInt ("SmallHeight", info.SmallHeight);
			fragment.Arguments.PutInt ("SmallViewWidth", info.SmallViewWidth);
			fragment.Arguments.PutInt ("SmallViewHeight", info.SmallViewHeight);
			fragment.Arguments.PutString ("ImageUrl", info.ImageUrl);
			return fragment;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// The keys here must match the ones written in CreateInstance exactly, or GetInt
			// silently returns 0.
			mExtraInfo = new SingleImageExtraInfo () {
				SmallWidth = Arguments.GetInt("SmallWidth"),
				SmallHeight = Arguments.GetInt("SmallHeight"),
				SmallViewWidth = Arguments.GetInt("SmallViewWidth"),
				SmallViewHeight = Arguments.GetInt("SmallViewHeight"),
				ImageUrl = Arguments.GetString("ImageUrl")
			};
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			//显示正在加载的ProgressBar
			mProgressBar.Visibility = ViewStates.Visible;

			//已经显示出来的图片视图，再次点击返回图片预览列表
			mImageView.Click += delegate
			{
				Activity.Finish();
			};

			// Only a width is derived for the full-size request; the height passed with it is 0.
			int bigImageViewWidth = AppUtils.GetFullScreenImageWidth (Resources.DisplayMetrics.Density);
			//普通的预览图显示画面设置小时均设置为图片(宽,高)的大小
			var param = (FrameLayout.LayoutParams)mImageView.LayoutParameters;
			// These values go into the layout params as they are, without any density conversion,
			// so the preview keeps the thumbnail's box size.
			param.Width = mExtraInfo.SmallViewWidth;
			param.Height = mExtraInfo.SmallViewHeight;
			mImageView.LayoutParameters = param;
			// Two-step load: the small preview is fetched first, and only its callback starts the
			// full-size request. The first callback's result is not checked. A fragment the viewer
			// has let go of by the time the full-size image comes has no Activity and skips it.
			ImageLoader.Remote (mImageView, mExtraInfo.ImageUrl, mExtraInfo.SmallWidth, mExtraInfo.SmallHeight, (smallBitmap, smallError) => {
				ImageLoader.Remote(mImageView, mExtraInfo.ImageUrl, bigImageViewWidth, 0, (bitmap, error) => {
					Activity?.RunOnUiThread(() => {
						// The attacher is made on the first completion only, so the tap handlers
						// are not added twice.
						if(mPhotoViewAttacher == null) {
							mPhotoViewAttacher = new UK.CO.Senab.Photoview.PhotoViewAttacher(mImageView);
							mPhotoViewAttacher.PhotoTap += delegate {
								Activity.Finish();
							};
							mPhotoViewAttacher.ViewTap += delegate {
								Activity.Finish();
							};
						}

						mProgressBar.Visibility = ViewStates.Gone;
						//图片下载失败，显示失败信息
						if(bitmap == null || !DataValidator.IsNullOrBlank(error)) {
							// The loader's own error text is shown when present; otherwise a
							// generic load-failed message is shown.
							Toast.Show(Activity, DataValidator.IsNullOrBlank(error) ? "加载图片失败" : error);
							return;
						}

						//显示大图
						param.Width = LinearLayout.LayoutParams.MatchParent;
						param.Height = LinearLayout.LayoutParams.MatchParent;
						mImageView.LayoutParameters = param;
					});
				});
			});
		}

		public override void OnDestroy()
		{
			// The attacher exists only if a full-size load completed before the fragment went
			// away.
			if (mPhotoViewAttacher != null)
				mPhotoViewAttacher.Dispose();
			base.OnDestroy();
		}
	}
}
