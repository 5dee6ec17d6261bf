// Stand-in for Android.Net.Http.SslError of Mono.Android: a certificate error that a WebView reports.
namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { }
}
