// Stand-in for Xamarin.Android.Net.AndroidClientHandler of Xamarin.Android: an HttpClientHandler (the
// device network, with the standard proxy and certificate settings) whose subclasses may give their own
// host-name check for HTTPS.
using System.Net.Http;
using System.Net.Security;
using Javax.Net.Ssl;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
        public AndroidClientHandler ()
        {
            // A certificate of a trusted chain passes when it names the host, or when the verifier (if any) accepts the host.
            ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) => {
                var connection = new HttpsURLConnection ();
                ConfigureCustomSSLSocketFactory (connection);
                var verifier = GetSSLHostnameVerifier (connection) ?? HttpsURLConnection.DefaultHostnameVerifier;
                return (errors & ~SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.None
                    && verifier.Verify (request.RequestUri.IdnHost, new SSLSession (certificate));
            };
        }

        /// <summary>A factory for the connection's sockets; null keeps the platform's.</summary>
        protected virtual SSLSocketFactory ConfigureCustomSSLSocketFactory (HttpsURLConnection connection) => null;

        /// <summary>The host-name check for the connection; null keeps the platform's.</summary>
        protected virtual IHostnameVerifier GetSSLHostnameVerifier (HttpsURLConnection connection) => null;
    }
}
