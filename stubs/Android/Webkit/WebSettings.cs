// Stand-in for Android.Webkit.WebSettings of Mono.Android: a WebView's settings. JavaScriptEnabled (off at
// first) decides whether the next page runs scripts; UserAgentString is sent with the view's requests.
namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        bool supportMultipleWindows;

        public virtual bool JavaScriptEnabled { get; set; }

        public virtual bool DomStorageEnabled { get; set; }

        public virtual bool MediaPlaybackRequiresUserGesture { get; set; } = true;

        public virtual string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 11; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/120.0.6099.144 Mobile Safari/537.36";

        public virtual void SetSupportMultipleWindows (bool support) => supportMultipleWindows = support;
    }
}
