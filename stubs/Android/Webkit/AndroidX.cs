// Stand-in for the AndroidX.WebKit namespace of the AndroidX WebKit binding: the app imports it and calls
// none of its types, so it holds none that others can see.
namespace AndroidX.WebKit
{
    static class WebViewCompat { }
}
