/*
 * Shows one web page inside the app under a toolbar and a progress bar. Start packs the URL and
 * title into the intent, and OnActivityCreated reads them back, configures the WebView and loads
 * the page. WebClient routes tel: links to the phone dialer and shows the page's title.
 * ChromeClient drives the progress bar and the mIsLoading flag, with different handling for
 * history steps that the back key starts.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Helper.Mobile.ViewBind;

namespace Helper.Mobile.Android.App
{
    [Activity(Label = "Web")]
    [ContentView(Resource.Layout.activity_web)]
    public class WebActivity : BaseActivity
    {
        [View(Resource.Id.progress_bar)]
        private ProgressBar mProgressBar;
        [View(Resource.Id.wv_web)]
        private WebView mWebView;

        private string mUrl;
        private string mTitle;
        /// <summary>
        /// Set by a back key that steps through page history; OnProgressChanged then never marks
        /// that navigation as loading, and clears this flag at 100%.
        /// </summary>
        private bool mIsGoBack;
        /// <summary>
        /// Whether a normal page load is in progress; each change is followed by
        /// InvalidateOptionsMenu so the menu is rebuilt.
        /// </summary>
        private bool mIsLoading;

        /// <summary>
        /// The extra keys written here must match the ones OnActivityCreated reads.
        /// </summary>
        public static void Start(Context context, string url, string title = null)
        {
            Intent intent = new Intent(context, typeof(WebActivity));
            intent.PutExtra("extra.value", url);
            intent.PutExtra("extra.text", title);
            context.StartActivity(intent);
        }

        protected override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            mUrl = Intent.GetStringExtra("extra.value");
            mTitle = Intent.GetStringExtra("extra.text");

            // The caller's title shows first and may be null; OnPageFinished replaces it with the
            // page's own title when that is not blank.
            mToolBar.Title = mTitle;

            mWebView.Settings.BuiltInZoomControls = false;
            mWebView.Settings.SetSupportZoom(false);
            mWebView.Settings.AllowFileAccess = false;
            mWebView.Settings.SaveFormData = true;
            mWebView.Settings.LoadsImagesAutomatically = true;
            mWebView.Settings.JavaScriptEnabled = true;

            mWebView.SetWebViewClient(new WebClient(this));
            mWebView.SetWebChromeClient(new ChromeClient(this));

            // Back steps back in page history while there is any; otherwise the event stays
            // unhandled and reaches the activity.
            mWebView.KeyPress += (o, e) =>
            {
                e.Handled = false;
                if (e.Event.Action == KeyEventActions.Down)
                {
                    if (e.KeyCode == Keycode.Back && mWebView.CanGoBack())
                    {
                        mIsGoBack = true;
                        mWebView.GoBack();
                        e.Handled = true;
                    }
                }
            };
            mWebView.LoadUrl(mUrl);
        }

        protected override bool IsLoginRequired { get { return false; } }
                
        class WebClient : WebViewClient
        {
            private WebActivity mContext;

            public WebClient(WebActivity context)
            {
                mContext = context;
            }

            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                // A tel: link dials what follows the four-character prefix, so "tel:12345" calls
                // "12345". Every other link loads in this same WebView, and returning true keeps
                // the system from handling it.
                if (url.StartsWith("tel:", StringComparison.OrdinalIgnoreCase))
                {
                    AppUtils.CallPhone(url.Substring(4));
                }
                else
                {
                    view.LoadUrl(url);
                }
                return true;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                view.ScrollTo(0, 0);

                if (!DataValidator.IsNullOrBlank(view.Title))
                {
                    mContext.mToolBar.Title = view.Title;
                }
            }
        }

        class ChromeClient : WebChromeClient
        {
            private WebActivity mContext;

            public ChromeClient(WebActivity context)
            {
                mContext = context;
            }

            /// <summary>
            /// Normal loads show the bar below 100% and hide it at 100%, and the menu is rebuilt
            /// only when mIsLoading changes. A history step shows and hides the bar the same way,
            /// but it forces mIsLoading false and clears mIsGoBack once it reaches 100%.
            /// </summary>
            public override void OnProgressChanged(WebView view, int newProgress)
            {
                mContext.mProgressBar.Progress = newProgress;

                if (!mContext.mIsGoBack)
                {
                    if (newProgress >= 100)
                    {
                        if (mContext.mIsLoading)
                        {
                            mContext.mIsLoading = false;
                            mContext.InvalidateOptionsMenu();
                        }
                        mContext.mProgressBar.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        if (!mContext.mIsLoading)
                        {
                            mContext.mIsLoading = true;
                            mContext.InvalidateOptionsMenu();
                        }
                        mContext.mProgressBar.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    if (newProgress >= 100)
                    {
                        mContext.mProgressBar.Visibility = ViewStates.Gone;
                        mContext.mIsGoBack = false;
                    }
                    else
                    {
                        mContext.mProgressBar.Visibility = ViewStates.Visible;
                    }

                    if (mContext.mIsLoading)
                    {
                        mContext.mIsLoading = false;
                        mContext.InvalidateOptionsMenu();
                    }
                }
                base.OnProgressChanged(view, newProgress);
            }

            /// <summary>
            /// A page script closing its window closes the activity.
            /// </summary>
            public override void OnCloseWindow(WebView window)
            {
                mContext.Finish();
            }
        }
    }
}
