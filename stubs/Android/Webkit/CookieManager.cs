// Stand-in for Android.Webkit.CookieManager of Mono.Android: the cookies all WebViews share, for the run.
// The views' fetches send and keep them through it (AngleSharp's loader), as does document.cookie.
using System.Net;
using AngleSharp.Io;

namespace Android.Webkit
{
    public class CookieManager : Java.Lang.Object, ICookieProvider
    {
        readonly CookieContainer cookies = new CookieContainer ();

        public static CookieManager Instance { get; } = new CookieManager ();

        /// <summary>Takes a Set-Cookie value for the URL; one already expired drops that cookie.</summary>
        public virtual void SetCookie (string url, string value)
        {
            try { cookies.SetCookies (new System.Uri (url), value); } catch (CookieException) { } catch (System.UriFormatException) { }
        }

        /// <summary>The Cookie header for the URL ("a=1; b=2"), or null when none.</summary>
        public virtual string GetCookie (string url)
        {
            try {
                var header = cookies.GetCookieHeader (new System.Uri (url));
                return header == "" ? null : header;
            } catch (System.UriFormatException) {
                return null;
            }
        }

        string ICookieProvider.GetCookie (AngleSharp.Dom.Url url) => GetCookie (url.Href) ?? "";

        void ICookieProvider.SetCookie (AngleSharp.Dom.Url url, string value) => SetCookie (url.Href, value);
    }
}
