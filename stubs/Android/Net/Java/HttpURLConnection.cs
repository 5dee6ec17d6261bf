// Stand-in for Java.Net.HttpURLConnection of Mono.Android: an HTTP connection (the base of
// Javax.Net.Ssl.HttpsURLConnection).
namespace Java.Net
{
    public abstract class HttpURLConnection : Java.Lang.Object { }
}
