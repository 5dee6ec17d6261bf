// Stand-in for Javax.Net.Ssl.IHostnameVerifier and ISSLSession of Mono.Android: the host-name check of an
// HTTPS connection, and the TLS session it judges (holding the server's certificate).
using System.Security.Cryptography.X509Certificates;

namespace Javax.Net.Ssl
{
    public interface IHostnameVerifier
    {
        bool Verify (string hostname, ISSLSession session);
    }

    public interface ISSLSession { }

    sealed class SSLSession : Java.Lang.Object, ISSLSession
    {
        internal SSLSession (X509Certificate2 certificate) => Certificate = certificate;

        internal X509Certificate2 Certificate { get; }
    }
}
