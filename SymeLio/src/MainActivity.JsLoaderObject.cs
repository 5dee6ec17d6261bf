/*
 * Page JavaScript passes a page's URL and HTML to JsLoaderObject.showSource, which picks a
 * MainActivity parser by testing the URL for substrings. Most branches run their parser on the UI
 * thread. The nested client handler checks HTTPS host names through PlatformHostnameVerifier,
 * which hands each check to HttpsURLConnection's default verifier.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using Android.Webkit;
using System;
using Xamarin.Android.Net;
using Javax.Net.Ssl;
using Android.Support.V7.App;

namespace SymeLio
{

  public partial class MainActivity : AppCompatActivity
  {
    #region Phone Component

    public sealed partial class InJavaScriptLocalObj : Java.Lang.Object
    {
    }

    public sealed class JsLoaderObject : Java.Lang.Object
    {
      /// <summary>
      /// Used only to post work in the YouTube video-page branch.
      /// </summary>
      public WebView webview;
      public string html;
      /// <summary>
      /// Must be assigned before page script calls showSource, because every branch that matches
      /// dereferences it.
      /// </summary>
      public MainActivity main;

      /// <summary>
      /// These attributes expose the method to page JavaScript, which calls it off the UI thread,
      /// so most branches marshal their work back with RunOnUiThread.
      /// </summary>
      [Java.Interop.Export]
      [Android.Webkit.JavascriptInterface]
      public void showSource(string url, string html, string elementID)
      {
        // Keeps the most recent page source on the object, replaced on every call.
        this.html = html;
        
        // Branches are tested in order and the first match wins; a URL matching none of them is
        // ignored, and a null URL throws here.
        if (url.IndexOf("iptv") > -1)
        {
          // Webtv Channel
          this.main.RunOnUiThread(() =>
          {
            main.GetIPTVChannelLink(html, false, elementID);
          });
        }
        else if (url.IndexOf(DramaConfig.WatchNewsLiveTV.domainURL) > -1)
        {
          // USA Channel
          List<Drama> channelDramaList = new List<Drama>();
          main.ParseUSATVChannelListingPage(channelDramaList, html, false, elementID);
        }
        else if (url.IndexOf("youtube.com") > -1 && url.IndexOf("featured") > -1)
        {
          // Youtube Channel
          this.main.RunOnUiThread(() =>
          {
            main.GetYoutubeChannelHomepageVideos(url, html, false, false, "", elementID);
          });
        }
        else if (url.IndexOf("youtube") > -1)
        { 
          // Youtube Video Page
          webview.Post(() => 
          {
            // Passes the configured YouTube domain instead of the received URL, and queues the
            // work through the WebView's Post.
            main.GetYoutubeVideoPage(DramaConfig.Youtube.domainURL, true, html);
          }); 
        }
        else if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1 && url.IndexOf("/filter-advance/") > -1)
        {
          // Dubbedanimeus Filter Advance Search
          this.main.RunOnUiThread(() =>
          {
            List<Drama> channelDramaList = new List<Drama>();
          });
        }
        else if (url.IndexOf(DramaConfig.DubbedAnime.searchURL) > -1)
        {
          // Dubbedanimeus Search
          this.main.RunOnUiThread(() =>
          {
            main.ParseDubbedAnimeSearchResult(url, html);
          });
        }
        else if (url.IndexOf(DramaConfig.DubbedAnime.channelType) > -1)
        {
          //Dubbedanimeus Drama Page
          this.main.RunOnUiThread(() =>
          {
            main.GetDubbedAnimeDramaPage(url, html, false);
          });
        }
        else if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/animelist/") > -1)
        {
          // Animedao Listing Page
          this.main.RunOnUiThread(() =>
          {
            // Reads the current year and type spinner selections, which is safe here because the
            // code runs on the UI thread.
            main.ParseAnimeDaoListingSource(url, html, main.spnYear.SelectedItem.ToString(), main.spnType.SelectedItem.ToString(), false);
          });
        }
        else if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/anime/") > -1)
        {
          // Animedao Drama Page
          this.main.RunOnUiThread(() =>
          {
            main.ParseAnimeDaoDramaSource(url, html, false);
          });
        }
      }
    }

    public class newClientHandler : AndroidClientHandler
    {
      protected override SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection)
      {
        return base.ConfigureCustomSSLSocketFactory(connection);
      }

      protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
      {
        // A new verifier is returned for each connection; it keeps no state of its own.
        return new PlatformHostnameVerifier();
      }
    }

    internal class PlatformHostnameVerifier : Java.Lang.Object, IHostnameVerifier
    {
      public bool Verify(string hostname, ISSLSession session)
      {
        return HttpsURLConnection.DefaultHostnameVerifier.Verify(hostname, session);
      }
    }

    #endregion
  }
}
