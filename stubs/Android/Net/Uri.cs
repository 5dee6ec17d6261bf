// Stand-in for Android.Net.Uri of Mono.Android: a URI reference (the URL of a WebView's request).
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        internal Uri (string text) => this.text = text;

        public override string ToString () => text;
    }
}
