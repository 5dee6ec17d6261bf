// Stand-in for Android.Webkit.IWebResourceRequest and WebResourceResponse of Mono.Android: a fetch the
// WebView is about to make, and the answer a client may give for it instead.
using System.IO;

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        internal WebResourceRequest (string url) => Url = new Android.Net.Uri (url);

        public Android.Net.Uri Url { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse (string mimeType, string encoding, Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }

        public string Encoding { get; }

        public Stream Data { get; }
    }
}
