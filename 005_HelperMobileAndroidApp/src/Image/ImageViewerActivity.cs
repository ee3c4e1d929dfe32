/*
 * A full-screen, portrait image browser. Start packs an ImageExtraInfo into Intent extras, and
 * OnActivityCreated reads them back, finishing at once when no image URLs are given. A ViewPager
 * shows one ImageFragment per URL through ImagePagerAdapter, which builds each fragment on first
 * request and keeps it in the activity's mFragments array. A circle indicator tracks the current
 * page and starts at DefaultIndex. ImageViewerPager treats errors raised while intercepting
 * touches as no interception, and SingleImageExtraInfo carries one URL with the shared size
 * values.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Helper;
using Helper.Mobile;
using Helper.Mobile.ViewBind;
using Helper.Mobile.Image;
using Helper.Mobile.Android;
using Helper.Mobile.Android.App;

namespace Helper.Mobile.Android.App.Image
{
    /// <summary>
    /// 图片浏览
    /// </summary>
    [Activity(Label = "照片浏览", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/FullWindowTheme")]
    [ContentView(Resource.Layout.activity_image_viewer)]
    public class ImageViewerActivity : BaseActivity
    {
        /// <summary>
        /// The extra keys written here must match those read in OnActivityCreated. Images is sent
        /// as a string array.
        /// </summary>
        public static void Start(Context context, ImageExtraInfo info)
        {
            Intent intent = new Intent(context, typeof(ImageViewerActivity));
            intent.PutExtra("SmallWidth", info.SmallWidth);
            intent.PutExtra("SmallHeight", info.SmallHeight);
            intent.PutExtra("SmallViewWidth", info.SmallViewWidth);
            intent.PutExtra("SmallViewHeight", info.SmallViewHeight);
            intent.PutExtra("Images", info.Images);
            intent.PutExtra("DefaultIndex", info.DefaultIndex);
            context.StartActivity(intent);
        }

        [View(Resource.Id.viewPager)]
        private ViewPager mViewPager;

        [View(Resource.Id.indicator)]
        private Com.Viewpagerindicator.CirclePageIndicator mIndicator;

        /// <summary>
        /// Nested so it can read the activity's private mExtraInfo and mFragments directly. Both
        /// must be set before the ViewPager asks for pages.
        /// </summary>
        private class ImagePagerAdapter : FragmentStatePagerAdapter
        {
            private ImageViewerActivity mContext;
            public ImagePagerAdapter(ImageViewerActivity context) : base(context.SupportFragmentManager)
            {
                mContext = context;
            }
            public override int Count
            {
                get
                {
                    // The page count equals the number of image URLs, which OnActivityCreated
                    // ensures is at least one.
                    return mContext.mExtraInfo.Images.Length;
                }
            }
            public override global::Android.Support.V4.App.Fragment GetItem(int position)
            {
                // mFragments caches each page's fragment by position, so a page that is asked for
                // again gets the same instance rather than a new one.
                var fragment = mContext.mFragments[position];
                if (fragment == null)
                {
                    var data = mContext.mExtraInfo;
                    // Each fragment gets its own URL plus the size values shared by all pages.
                    fragment = ImageFragment.CreateInstance(new SingleImageExtraInfo
                    {
                        ImageUrl = data.Images[position],
                        SmallWidth = data.SmallWidth,
                        SmallHeight = data.SmallHeight,
                        SmallViewWidth = data.SmallViewWidth,
                        SmallViewHeight = data.SmallViewHeight
                    });
                    mContext.mFragments[position] = fragment;
                }

                return fragment;
            }
        }

        private ImageExtraInfo mExtraInfo;
        private ImageFragment[] mFragments;
        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

#pragma warning disable 618
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 19)
            {
                Window.SetFlags(WindowManagerFlags.TranslucentStatus, WindowManagerFlags.TranslucentStatus);
                Window.SetFlags(WindowManagerFlags.TranslucentNavigation, WindowManagerFlags.TranslucentNavigation);
            }
#pragma warning restore 618

            // Missing extras fall back to 200 by 200 for the small size, 100 by 100 for the small
            // view size, and page 0.
            mExtraInfo = new ImageExtraInfo
            {
                SmallWidth = Intent.GetIntExtra("SmallWidth", 200),
                SmallHeight = Intent.GetIntExtra("SmallHeight", 200),
                SmallViewWidth = Intent.GetIntExtra("SmallViewWidth", 100),
                SmallViewHeight = Intent.GetIntExtra("SmallViewHeight", 100),
                Images = Intent.GetStringArrayExtra("Images"),
                DefaultIndex = Intent.GetIntExtra("DefaultIndex", 0)
            };

            // With no images there is nothing to page through, so the activity shows a message and
            // closes. The return stops setup before the pager is created.
            if (mExtraInfo.Images == null || mExtraInfo.Images.Length == 0)
            {
                Toast.Show(this, "请求参数不正确");
                Finish();
                return;
            }

            // One empty slot per image, filled lazily by ImagePagerAdapter.GetItem.
            mFragments = new ImageFragment[mExtraInfo.Images.Length];

            mViewPager.Adapter = new ImagePagerAdapter(this);
            // The adapter is set before the indicator is linked to the pager; the indicator then
            // selects DefaultIndex.
            mIndicator.SetViewPager(mViewPager);
            mIndicator.SetCurrentItem(mExtraInfo.DefaultIndex);
        }

        /// <summary>
        /// Both of these base-activity flags are answered false for this viewer.
        /// </summary>
        protected override bool IsListenUserStateChanged
        {
            get
            {
                return false;
            }
        }

        protected override bool IsLoginRequired
        {
            get
            {
                return false;
            }
        }
    }

    public class ImageViewerPager : ViewPager
    {
        public ImageViewerPager(Context context) : base(context) { }
        public ImageViewerPager(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        protected ImageViewerPager(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Any exception from the base method is swallowed and reported as not intercepting, so the
        /// touch stays with the child view instead of the exception propagating.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            try
            {
                return base.OnInterceptTouchEvent(ev);
            }
            catch (Exception)
            {
                return false;
            }

        }
    }

    /// <summary>
    /// Per-page arguments for ImageFragment: the size fields from ImageExtraBase plus one image
    /// URL.
    /// </summary>
    public class SingleImageExtraInfo : ImageExtraBase
    {
        public string ImageUrl { get; set; }
    }
}
