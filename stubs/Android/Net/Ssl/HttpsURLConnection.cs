// Stand-in for Javax.Net.Ssl.HttpsURLConnection of Mono.Android: an HTTPS connection, here the one an
// AndroidClientHandler request makes; its default host-name verifier accepts a certificate naming the host.
namespace Javax.Net.Ssl
{
    public class HttpsURLConnection : Java.Net.HttpURLConnection
    {
        internal HttpsURLConnection () { }

        public static IHostnameVerifier DefaultHostnameVerifier { get; } = new HostnameVerifier ();

        sealed class HostnameVerifier : Java.Lang.Object, IHostnameVerifier
        {
            public bool Verify (string hostname, ISSLSession session) => (session as SSLSession)?.Certificate?.MatchesHostname (hostname) == true;
        }
    }
}
