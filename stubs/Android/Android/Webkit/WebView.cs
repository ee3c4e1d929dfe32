// Stands in for Android.Webkit.WebView, WebSettings, WebViewClient and WebChromeClient: a browser view that loads a page over HTTP
// (in the background), then reports its progress to the chrome client and the finished load (Title set) to the web view client;
// it keeps the page's text and links (for the device's screen) and a history for GoBack. Following a link (the device's
// FollowLink) asks the client's ShouldOverrideUrlLoading first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit
{
    public class WebView : AbsoluteLayout
    {
        WebViewClient client;
        WebChromeClient chrome;
        readonly List<string> history = new List<string>();
        int index = -1, loads;

        public WebView(Context context) : this(context, null) { }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            FocusableInTouchMode = true;
        }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Title { get; private set; }
        public string Url { get; private set; }
        internal string PageText { get; private set; }
        internal List<KeyValuePair<string, string>> Links { get; } = new List<KeyValuePair<string, string>>();

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void SetWebChromeClient(WebChromeClient client) => chrome = client;

        public void LoadUrl(string url)
        {
            if (index >= 0 && index < history.Count - 1) history.RemoveRange(index + 1, history.Count - index - 1);
            history.Add(url);
            index = history.Count - 1;
            Load(url);
        }

        public bool CanGoBack() => index > 0;

        public void GoBack()
        {
            if (!CanGoBack()) return;
            Load(history[--index]);
        }

        void Load(string url)
        {
            var load = ++loads;
            Url = url;
            chrome?.OnProgressChanged(this, 10);
            var work = AppHost.BeginWork();
            Task.Run(() => Fetch(url)).ContinueWith(t => new Handler(Looper.MainLooper).Post(() =>
            {
                work.Dispose();
                if (load != loads) return;
                Show(t.Result);
                chrome?.OnProgressChanged(this, 100);
                client?.OnPageFinished(this, url);
            }));
        }

        static string Fetch(string url)
        {
            try
            {
                using (var web = new WebClient { Encoding = Encoding.UTF8 }) return web.DownloadString(url);
            }
            catch (WebException e) when (e.Response is HttpWebResponse r)
            {
                using (var reader = new System.IO.StreamReader(r.GetResponseStream(), Encoding.UTF8)) return reader.ReadToEnd();
            }
            catch (Exception e)
            {
                return "<title>网页无法打开</title>" + WebUtility.HtmlEncode(url + ": " + e.Message);
            }
        }

        void Show(string html)
        {
            var title = Regex.Match(html, @"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value).Trim() : Url;
            Links.Clear();
            foreach (Match m in Regex.Matches(html, @"<a\s[^>]*href\s*=\s*[""']([^""']*)[""'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                Links.Add(new KeyValuePair<string, string>(Text(m.Groups[2].Value), WebUtility.HtmlDecode(m.Groups[1].Value)));
            // Scripts are removed, never run, whatever Settings.JavaScriptEnabled says. Android's
            // WebView runs them when it is true.
            var body = Regex.Replace(html, @"<(script|style|title)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            PageText = Text(body);
        }

        static string Text(string html) => Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), @"\s+", " ").Trim();

        /// <summary>The user follows a link of the page (by its text or address): the client may take it over, else it loads.</summary>
        internal void FollowLink(string link)
        {
            var href = Links.FirstOrDefault(l => l.Key == link || l.Value == link).Value ?? throw new ArgumentException("No link " + link);
            var target = Uri.TryCreate(new Uri(Url), href, out var abs) && !href.Contains(":") ? abs.ToString() : href;
            if (client == null || !client.ShouldOverrideUrlLoading(this, target)) LoadUrl(target);
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings() { }

        public bool AllowFileAccess { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool JavaScriptEnabled { get; set; }
        /// <summary>
        /// Starts false, and no shown code in this stub reads it. Android's WebSettings loads
        /// images automatically by default.
        /// </summary>
        public bool LoadsImagesAutomatically { get; set; }
        public bool SaveFormData { get; set; }

        /// <summary>
        /// Ignores its argument. Android's WebSettings records whether the view supports zooming.
        /// </summary>
        public void SetSupportZoom(bool support) { }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }

        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnCloseWindow(WebView window) { }
    }
}
