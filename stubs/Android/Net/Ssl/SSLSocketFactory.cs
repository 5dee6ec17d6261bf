// Stand-in for Javax.Net.Ssl.SSLSocketFactory of Mono.Android: what makes an HTTPS connection's sockets.
namespace Javax.Net.Ssl
{
    public abstract class SSLSocketFactory : Java.Lang.Object { }
}
