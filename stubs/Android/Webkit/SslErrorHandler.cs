// Stand-in for Android.Webkit.SslErrorHandler of Mono.Android: the answer to a certificate error. The
// fetch has failed already; cancelling leaves it so.
namespace Android.Webkit
{
    public class SslErrorHandler : Java.Lang.Object
    {
        public virtual void Cancel () { }
    }
}
