// Stand-in for Android.Webkit.WebViewClient of Mono.Android: what a WebView asks and tells its app about
// loading. As on Android, the request forms of the questions hand on to the URL forms, and the defaults
// let the view go on.
using Android.Graphics;
using Android.Net.Http;

namespace Android.Webkit
{
    public class WebViewClient : Java.Lang.Object
    {
        /// <summary>Asked on the UI thread before a page's own navigation; true keeps the view where it is.</summary>
        public virtual bool ShouldOverrideUrlLoading (WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading (view, request.Url.ToString ());

        public virtual bool ShouldOverrideUrlLoading (WebView view, string url) => false;

        /// <summary>Asked off the UI thread before every fetch; a response given here is used instead.</summary>
        public virtual WebResourceResponse ShouldInterceptRequest (WebView view, IWebResourceRequest request) => ShouldInterceptRequest (view, request.Url.ToString ());

        public virtual WebResourceResponse ShouldInterceptRequest (WebView view, string url) => null;

        public virtual void OnPageStarted (WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished (WebView view, string url) { }

        public virtual void OnLoadResource (WebView view, string url) { }

        /// <summary>Told when a fetch failed on its certificate.</summary>
        public virtual void OnReceivedSslError (WebView view, SslErrorHandler handler, SslError error) => handler.Cancel ();
    }
}
