/*
 * Sorts each page load in the web view by its URL and sets up the screen and shared playback state
 * for that kind of page. OnPageStarted first hides the YouTube controls and the source button and
 * skips ignored URLs. It then calls the base handler, sets startLoading, and walks one long
 * if/else chain of substring tests in which only the first match acts. A matching branch sets
 * main.ChannelType and usually shows the loading page. Listing pages are handed to a
 * main.Get…DramaPage call with true. Play pages store CurrentURL, may clear or keep the client's
 * mainURL, record the episode and pick a tablet control layout. A few branches also pass a wait
 * value to StopLoading. Nothing in this method hides the loading page again.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;
using Org.Json;
using Android.Content;
using Android.Preferences;
using Java.Net;
using Android.Support.Annotation;
using Java.Lang;
using Android.Provider;
using System.Net.Http;
using IronSourceSDK;
using com.adcolony.sdk;
using Xamarin.Essentials;
using Java.Util;
using Android.Support.V7.App;
using Android.Net;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {

        public partial class HelloWebViewClient : WebViewClient
        {
            /// <summary>
            /// Picks the site by plain substring tests on the URL. The first branch that matches
            /// wins, so a broader test placed above a narrower one for the same site would take
            /// over its URLs. A URL that matches nothing keeps the previous ChannelType.
            /// </summary>
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                // Keeps the view that is currently loading, so later calls such as StopLoading act
                // on it.
                webview = view;

                // Both are hidden on every navigation, including the early returns below. They
                // come back only where a branch turns them on again.
                main.ShowYoutubeControls(false);
                // The source button is never turned back on in this method, so every page start
                // leaves it hidden.
                main.ShowSourceButton(false);

                // Returns before the base call and before startLoading is set, so these
                // navigations leave the loading state untouched.
                if (url == "about:blank")
                {
                    // Since this returns before any branch runs, ChannelType, CurrentURL and the
                    // loading page keep whatever the last real page set.
                    return;
                }

                // Any URL containing this text is ignored in the same way as a blank page.
                if (url.IndexOf("kubola") > -1)
                {
                    // The test matches anywhere in the URL, including the query string, so a link
                    // that merely carries this text as a parameter is skipped too.
                    return;
                }

                // Only URLs that pass both early checks reach the base handler.
                base.OnPageStarted(view, url, favicon);
                // Set only after the early exits, so it marks a real page start.
                startLoading = true;


                // Must come before the general youtube test. A results URL also contains
                // youtube.com, so it would otherwise get the player controls.
                if (url.IndexOf("youtube") > -1 && url.IndexOf("results") > -1)
                {
                    // The YouTube controls stay hidden here because they were cleared at the top,
                    // and no StopLoading is scheduled, unlike the plain YouTube branch.
                    main.ChannelType = "youtubeResults";
                    main.ShowLoadingPage(true);
                }
                else
                {
                    // Embedded player URLs are left out, so they fall through to the site checks
                    // below instead of getting the YouTube controls.
                    if (url.IndexOf("youtube.com") > -1 && url.IndexOf("youtube.com/embed") == -1)
                    {
                        // Any youtube.com URL except embed and results pages lands here, whatever
                        // its path.
                        main.ChannelType = "youtube";

                        // Resets the quality choice to the first entry for each new YouTube page.
                        main.spnQuality.SetSelection(0);

                        main.ShowLoadingPage(true);
                        // This is the only place in the method that shows the YouTube controls.
                        main.ShowYoutubeControls(true);
                        // The drama controls are hidden so the two sets of controls are never
                        // shown together.
                        main.ShowDramaControls(false);

                        // Same 20000 value as the have8tv video branch.
                        StopLoading(20000, webview, url);
                    }
                    else
                    {

                        // The category listing only hides the drama controls. It shows no loading
                        // page and keeps the earlier ChannelType.
                        if (url.IndexOf("iptv807.com/?tid=gt") > -1)
                        {
                            // No loading page is shown, so a category listing loads directly in
                            // the view.
                            main.ShowDramaControls(false);

                        }
                        else if (url.IndexOf("iptv807.com/?act=play") > -1)
                        {
                            // Only play URLs on this host get the loading page and the iptv type.
                            main.ShowLoadingPage(true);
                            // The iptv type is set only after the loading page is shown. Other
                            // branches use either order.
                            main.ChannelType = "iptv";
                            main.ShowDramaControls(false);

                        }
                        else if (url.IndexOf(DramaConfig.WebTV.domainURL) > -1 || url.IndexOf(DramaConfig.WebTV.domainURL2) > -1 || url.IndexOf(DramaConfig.WatchNewsLiveTV.domainURL) > -1)
                        {
                            // Any of the three configured domains leads here, so they all share
                            // the webtv type.
                            main.ShowLoadingPage(true);
                            // Keeps the webtv URL in mainURL. Several later branches clear mainURL
                            // instead.
                            mainURL = url;
                            main.ChannelType = "webtv";
                            // CurrentURL and mainURL end up holding the same URL for this branch.
                            main.CurrentURL = url;
                            main.ShowDramaControls(false);

                        }
                        else if (url.IndexOf("foxnews") > -1)
                        {
                            // Unlike webtv, this branch leaves CurrentURL and mainURL unchanged.
                            main.ChannelType = "foxnews";
                            main.ShowLoadingPage(true);
                            main.ShowDramaControls(false);

                        }
                        //自架影視
                        else if (url.IndexOf(DramaConfig.SelfHost.SelfHostURL) > -1 && url.Length > 0 && url.LastIndexOf("/") == url.Length - 1)
                        {
                            // The trailing slash marks a listing page. For example, host +
                            // "/show/" ends in '/', while host + "/show/ep1.mp4" does not and
                            // drops to the next branch.
                            main.ShowLoadingPage(true);

                            main.ChannelType = DramaConfig.SelfHost.DramaPageType;
                            // The listing is fetched with true, as in every other Get…DramaPage
                            // call from this method except the last one.
                            main.GetSelfHostDramaPage(url, true);
                        }
                        else if (url.IndexOf(DramaConfig.SelfHost.SelfHostURL) > -1 && (url.ToLower().IndexOf(".mp4") > -1 || url.ToLower().IndexOf(".m3u8") > -1 || url.ToLower().IndexOf(".ogg") > -1 || url.ToLower().IndexOf(".webm") > -1))
                        {
                            // Lower-casing the URL lets ".MP4" or ".M3U8" match as well. A URL
                            // that also ended in '/' was already taken by the branch above.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.SelfHost.channelType;

                        }
                        //Chinaq.TV
                        else if (url.IndexOf("chinaq") > -1 && url.IndexOf(".html") > -1)
                        {
                            // A chinaq URL with ".html" counts as a play page. Without ".html" and
                            // without "m3u8" it counts as a listing. One with "m3u8" but no
                            // ".html" matches neither branch and keeps falling through.
                            main.ChannelType = DramaConfig.ChinaqTV.channelType;
                            main.ShowLoadingPage(true);
                        }
                        else if (url.IndexOf("chinaq") > -1 && url.IndexOf(".html") == -1 && url.IndexOf("m3u8") == -1)
                        {
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.ChinaqTV.channelPageType;
                            // ChannelType is switched to the page type before the listing is
                            // fetched.
                            main.GetChinaqTVDramaPage(url, true);
                        }
                        else if (url.IndexOf(DramaConfig.have8tv.videoPageDomain) > -1 && url.IndexOf(".html") > -1)
                        {
                            // The video page test comes before the drama page test, so a URL that
                            // fits both domains and has ".html" is handled as video.
                            main.ChannelType = DramaConfig.have8tv.channelType;
                            // CurrentURL is stored so the same URL that goes to StopLoading below
                            // is also kept on main.
                            main.CurrentURL = url;
                            main.ShowLoadingPage(true);


                            StopLoading(20000, webview, url);
                        }
                        else if (url.IndexOf(DramaConfig.have8tv.dramaPageDomain) > -1 && url.IndexOf("list") == -1 && url.IndexOf("drama") == -1)
                        {
                            // Only a purely numeric remainder counts as a drama page. For example,
                            // domain + "/123/" strips down to "123" and matches. Anything else on
                            // this domain falls through with no loading page and no ChannelType
                            // change.
                            if (int.TryParse(url.Replace(DramaConfig.have8tv.dramaPageDomain, "").Replace("/", ""), out int result))
                            {
                                // The parsed number in result is not used further; only the
                                // success of the parse matters.
                                main.ChannelType = DramaConfig.have8tv.channelDramaPageType;
                                main.ShowLoadingPage(true);
                                main.GetHaveTVDramaPage(url, true);
                            }
                        }
                        else
                        if ((url.IndexOf(DramaConfig.tokensite.dramaPageDomain) > -1 || url.IndexOf(DramaConfig.tokensite.dramaPageDomain2) > -1) && url.IndexOf("vod-read") > -1)
                        {
                            // Here the listing is requested before the loading page is shown, the
                            // reverse of most other listing branches.
                            main.ChannelType = DramaConfig.tokensite.DramaPageType;
                            // A URL needs one of the two drama domains plus "vod-read" to get
                            // here. A "vod-play" URL without "vod-read" goes on to the next test.
                            main.GetTokensiteDramaPage(url, true);
                            main.ShowLoadingPage(true);
                        }
                        else
                        if (url.IndexOf(DramaConfig.tokensite.videoPageDomain) > -1 && url.IndexOf("vod-play") > -1 && url.IndexOf(".html") > -1)
                        {
                            // All three of videoPageDomain, "vod-play" and ".html" must be
                            // present.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.tokensite.channelType;
                            main.CurrentURL = url;
                            // The config is refreshed after ChannelType is set, so it uses the
                            // tokensite type.
                            main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                            // Layout 0 is shared with the gimyvod and riju97 play branches.
                            main.ShowTabletControl(0);
                            // The counter is raised first, and the preload receives the new value.
                            main.timerCounter++;
                            // The second argument is always 1 from this method.
                            this.preloadIframeVideo(main.timerCounter, 1);
                        }
                        else if (url.IndexOf("taijudetail") > -1 || url.IndexOf("rijula.com/rijula/") > -1)
                        {
                            // Either a "taijudetail" URL or the rijula listing path leads to the
                            // same taijumiPage type.
                            main.ShowLoadingPage(true);
                            main.ChannelType = "taijumiPage";
                            // This fetch passes an empty string as its middle argument, unlike the
                            // two-argument Get…DramaPage calls elsewhere.
                            main.GetTaijumiDramaPage(url, "", true);
                        }
                        else if ((url.IndexOf("taijumi") > -1 && url.IndexOf("taijuplay") > -1) || url.IndexOf("rijuplay") > -1)
                        {
                            // A play URL needs both "taijumi" and "taijuplay", or "rijuplay"
                            // alone. Detail URLs were already taken by the branch above.
                            main.ChannelType = "taijumi";
                            // The '#' is stripped before the URL is stored and handed to
                            // StopLoading. Both therefore see the same form of the URL with or
                            // without a fragment.
                            url = url.Replace("#", "");
                            main.CurrentURL = url;
                            main.ShowLoadingPage(true);

                            // Waits 30000, longer than the 20000 used for YouTube and have8tv and
                            // the 15000 used for riju97.
                            StopLoading(30000, webview, url);

                        }
                        else if (url.IndexOf("999drama") > -1 && url.IndexOf("play") > -1)
                        {
                            // No CurrentURL is kept here, so main keeps the previous play URL.
                            main.ChannelType = DramaConfig.SmallDuck.channelType;
                            main.ShowLoadingPage(true);


                        }
                        else
                        if (url.IndexOf("gimy.tv/vod-play") > -1)
                        {
                            // This is a plain substring match, so the host and path must appear
                            // exactly in this form.
                            main.ChannelType = DramaConfig.GimyTV.channelType;
                            // CurrentURL is set, but the episode is not added to the recent list.
                            main.CurrentURL = url;
                            main.ShowLoadingPage(true);

                        }
                        else
                        if (url.IndexOf("bigdramas") > -1 && url.IndexOf("html") == -1 && url.IndexOf("m3u8") == -1)
                        {
                            // A bigdramas URL with neither "html" nor "m3u8" is a listing. With
                            // "html" it is the video branch below. With "m3u8" alone it matches
                            // neither and falls through.
                            main.ChannelType = DramaConfig.BigDramas.DramaPageType;
                            main.ShowLoadingPage(true);
                            main.GetBigDramasDramaPage(url, true);

                        }
                        else if (url.IndexOf("bigdramas") > -1 && url.IndexOf("html") > -1)
                        {
                            // Unlike the listing branch, nothing is fetched here. Only the type
                            // and the loading page change.
                            main.ChannelType = DramaConfig.BigDramas.channelType;
                            main.ShowLoadingPage(true);


                        }
                        else
                        if (url.IndexOf(DramaConfig.GimyVod.domainURL) > -1 && url.IndexOf("/play") > -1)
                        {
                            //gimyvod
                            main.ChannelType = DramaConfig.GimyVod.channelType;
                            // Cleared here, unlike the webtv branch, which stores its URL in
                            // mainURL.
                            mainURL = null;


                            // CurrentURL is set before AddRecentDrama, so the recorded URL and the
                            // current one are the same.
                            main.CurrentURL = url;
                            // The episode is recorded as soon as it starts loading.
                            main.AddRecentDrama(url, true);
                            // This branch records the episode without calling SaveData, unlike the
                            // dramacool and aniwave play branches.
                            main.ShowTabletControl(0);
                            main.ShowLoadingPage(true);
                        }
                        else
                        if (url.IndexOf(DramaConfig.GimyVod.domainURL) > -1 && url.IndexOf("/detail") > -1)
                        {
                            // Reached only by gimyvod URLs that contain "/detail" but not "/play".
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.GimyVod.DramaPageType;
                            main.GetGimyVodDramaPage(url, true);

                        }
                        else if (url.IndexOf("news.now.com") > -1)
                        {
                            main.ChannelType = "now";
                            // As with foxnews, only the type and loading page change.
                            main.ShowLoadingPage(true);

                        }
                        else if (url.IndexOf("tvsbar.com") > -1)
                        {
                            // Any URL containing this host is treated the same way, whatever its
                            // path.
                            main.ChannelType = "tvsbar";
                            main.ShowLoadingPage(true);

                        }
                        else
                        if (url.IndexOf(DramaConfig.riju97.domainURL + "vodplay") > -1)
                        {
                            // The test joins domainURL and "vodplay", so "vodplay" must follow the
                            // configured domain string directly. A URL where it appears elsewhere
                            // does not match.
                            main.ChannelType = DramaConfig.riju97.channelType;
                            main.ShowLoadingPage(true);


                            // CurrentURL is stored before UpdateConfig and before StopLoading
                            // receives the same URL.
                            main.CurrentURL = url;
                            // As in the tokensite branch, the config is refreshed after
                            // ChannelType is set.
                            main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);

                            main.ShowTabletControl(0);

                            // Waits 15000, the shortest wait used in this method.
                            StopLoading(15000, webview, url);
                        }
                        else
                        if (url.IndexOf(DramaConfig.riju97.domainURL + "voddetail") > -1)
                        {
                            // This uses the same joined-string test as above, with "voddetail".
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.riju97.DramaPageType;
                            main.GetRiju97DramaPage(url, true);

                        }
                        else
                        if (url.IndexOf(DramaConfig.duonaolive.dramaPageDomain) > -1 && url.IndexOf("/detail") > -1)
                        {
                            // "/detail" is checked before "/play". A URL containing both is
                            // therefore handled as a listing.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.duonaolive.DramaPageType;
                            main.GetDuonaoDramaPage(url, true);

                        }
                        else
                        if (url.IndexOf(DramaConfig.duonaolive.dramaPageDomain) > -1 && url.IndexOf("/play") > -1)
                        {
                            // The play branch sets CurrentURL, but it does not record the episode
                            // or change the tablet layout.
                            main.ShowLoadingPage(true);
                            main.CurrentURL = url;
                            main.ChannelType = DramaConfig.duonaolive.channelType;


                        }
                        else
                            //米汗
                            if (url.IndexOf(DramaConfig.Mihan.channelType) > -1 && url.IndexOf("/Player") == -1 && url.IndexOf(DramaConfig.Mihan.domainURL) > -1)
                        {
                            // The channelType value is matched as URL text here. A listing also
                            // needs domainURL and must not contain "/Player".
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.Mihan.DramaPageType;
                            main.GetMihanDramaPage(url, true);

                        }
                        else if (url.IndexOf(DramaConfig.Mihan.channelType) > -1 && url.IndexOf("/Player") > -1)
                        {
                            // The player branch needs only the channelType text and "/Player", not
                            // domainURL.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.Mihan.channelType;


                        }

                        else
                        if (url.IndexOf("nekomeowmeow.com/") > -1)
                        {
                            // Looks at the character before the last one. A URL ending in "12/"
                            // gives '2', so it matches. The URL contains "nekomeowmeow.com/", so
                            // it is always long enough to index. ChannelType is left as it was.
                            if (Char.IsNumber(url[url.Length - 2]))
                            {
                                // Only CurrentURL and the loading page change here. Neither
                                // ChannelType nor mainURL is touched.
                                main.CurrentURL = url;
                                main.ShowLoadingPage(true);
                            }


                        }
                        else
                        if (url.IndexOf("dramacool") > -1 && url.IndexOf("drama-detail") > -1)
                        {
                            // The "drama-detail" test runs first, so a detail URL that also ends
                            // in ".html" is fetched as a listing rather than played.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.DramaCool.DramaPageType;
                            main.GetDramaCoolDramaPage(url, true);

                        }
                        else
                        if (url.IndexOf("dramacool") > -1 && url.IndexOf(".html") > -1)
                        {
                            // Clearing mainURL here, as in most later play branches, drops any URL
                            // kept by the webtv or kantv branches.
                            mainURL = null;
                            main.ChannelType = DramaConfig.DramaCool.channelType;

                            main.ShowLoadingPage(true);
                            main.CurrentURL = url;
                            // Saves before the episode is added to the recent list, and again in
                            // the other branches that follow this pattern.
                            main.SaveData();
                            // The episode is recorded only after CurrentURL is set, so it saves
                            // the current play URL.
                            main.AddRecentDrama(url, true);
                            // The video branches here pass 2. The tokensite, gimyvod and riju97
                            // branches pass 0.
                            main.ShowTabletControl(2);
                        }
                        else if (url.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1 && url.IndexOf("episode") > -1)
                        {
                            // These URLs on the new domain are handled like the ".html" play
                            // branch above, with the same channel type and layout 2.
                            mainURL = null;
                            main.CurrentURL = url;
                            main.ChannelType = DramaConfig.DramaCool.channelType;

                            main.ShowLoadingPage(true);
                            main.SaveData();
                            // AddRecentDrama receives the full episode URL as it is, fragment
                            // included.
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);
                        }
                        else if (url.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1)
                        {
                            // Any URL on the new domain without "episode" is fetched as a drama
                            // page.
                            mainURL = null;
                            // Because this test has no path condition, it catches every
                            // newDomainURL address that the episode branch let through.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.DramaCool.DramaPageType;
                            // The new domain has its own fetch call, separate from
                            // GetDramaCoolDramaPage.
                            main.GetDramaCool9DramaPage(url, true);

                        }
                        else
                        if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1 &&
                            (url.IndexOf("/episode/") > -1 || url.IndexOf("type=movie") > -1))
                        {
                            // A match needs the domain and either an "/episode/" path or a
                            // "type=movie" query.
                            mainURL = null;
                            main.ShowLoadingPage(true);
                            // CurrentURL is set twice here with the same value.
                            main.CurrentURL = url;
                            main.ChannelType = DramaConfig.DubbedAnime.channelType;
                            main.CurrentURL = url;
                            // Saves before recording, in the same order as the other layout 2 play
                            // branches.
                            main.SaveData();
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);
                        }
                        else
                       if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1 && (url.IndexOf("emb/play.php") == -1 && url.IndexOf("/filter-advance/") == -1 || url.IndexOf("type=dramapage") != -1))
                        {
                            // && binds tighter than ||, so this reads domain && ((no
                            // "emb/play.php" && no "/filter-advance/") || "type=dramapage"). For
                            // example, a "/filter-advance/?type=dramapage" URL still matches
                            // through the second part.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.DubbedAnime.DramaPageType;
                            // Every other DubbedAnime URL that is not an episode and not excluded
                            // above is fetched as a listing.
                            main.GetDubbedAnimeDramaPage(url, true);


                        }
                        else
                        //AnimeDao.CC
                        if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/anime/") > -1)
                        {
                            // The AnimeDao channelType value works as the URL text test. "/anime/"
                            // marks a listing.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.AnimeDao.DramaPageType;
                            main.GetAnimeDaoDramaPage(url, true);

                        }
                        else
                        if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/view/") > -1)
                        {
                            // "/view/" pages are played. Unlike most layout 2 branches, this one
                            // does not call SaveData or clear mainURL.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.AnimeDao.channelType;
                            main.CurrentURL = url;
                            // The view URL is recorded as it stands.
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);
                        }
                        else
                        //Aniwave
                        if (url.IndexOf(DramaConfig.Aniwave.videoPageURL) > -1)
                        {
                            // Any URL containing videoPageURL is played, with no further path
                            // check.
                            mainURL = null;
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.Aniwave.channelType;
                            main.CurrentURL = url;

                            main.SaveData();
                            // The order SaveData, AddRecentDrama, ShowTabletControl(2) matches the
                            // other full play branches.
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);
                        }
                        else
                        if (url.IndexOf(DramaConfig.Anihdplay.videoPageURL) > -1 && url.IndexOf("?dramapage") > -1)
                        {
                            // The "?dramapage" query has to be tested first, because the next
                            // branch matches every URL containing videoPageURL.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.Anihdplay.DramaPageType;
                            main.GetAnihdplayDramaPage(url, true);
                        }
                        else if (url.IndexOf(DramaConfig.Anihdplay.videoPageURL) > -1)
                        {
                            // Anihdplay URLs without "?dramapage" always end up here.
                            mainURL = null;
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.Anihdplay.channelType;
                            main.CurrentURL = url;

                            main.SaveData();
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);
                        }
                        else
                        if (url.IndexOf(DramaConfig.kantv.dramaPageDomain) > -1 && url.IndexOf("/hanju/detail/") > -1)
                        {
                            // ChannelType is not changed here, so the drama page keeps the
                            // previous type.
                            main.ShowLoadingPage(true);
                            // The drama domain is tested with "/hanju/detail/" and the video
                            // domain with "/hanju/play/". A URL needs the matching pair to be
                            // picked up.
                            main.GetKantvDramaPage(url, true);
                        }
                        else if (url.IndexOf(DramaConfig.kantv.videoPageDomain) > -1 && url.IndexOf("/hanju/play/") > -1)
                        {
                            // Keeps the play URL in mainURL, unlike the other play branches, which
                            // clear it.
                            mainURL = url;
                            // The kantv play URL is also set as CurrentURL and recorded, so all
                            // three hold the same value.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.kantv.channelType;
                            main.CurrentURL = url;
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);

                        }
                        else if ((url.IndexOf(DramaConfig.duboku.dramaPageDomain) > -1 || url.IndexOf("duboku.co") > -1 || url.IndexOf("duboku.tv") > -1 || url.IndexOf("gboku.com") > -1) && url.IndexOf("/voddetail/") > -1)
                        {
                            // Besides the configured domain, three fixed host strings are
                            // accepted, each with "/voddetail/" for listings.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.duboku.DramaPageType;
                            main.GetDubokuDramaPage(url, true);
                        }
                        else if ((url.IndexOf(DramaConfig.duboku.videoPageDomain) > -1 || url.IndexOf("duboku.co") > -1 || url.IndexOf("duboku.tv") > -1 || url.IndexOf("gboku.com") > -1) && url.IndexOf("/vodplay/") > -1)
                        {
                            // The play branch clears mainURL but does not set CurrentURL or record
                            // the episode.
                            mainURL = null;
                            // These are the same four hosts, with "/vodplay/" marking a play page.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.duboku.channelType;

                        }
                        else
                        if (url.IndexOf(DramaConfig.jiehua.domainURL) > -1 && url.IndexOf("vodplay") > -1)
                        {
                            // Only the type and the loading page change. CurrentURL and the recent
                            // list stay as they were.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.jiehua.channelType;
                        }
                        else if (url.IndexOf(DramaConfig.olevod.domainURL) == 0 && url.IndexOf("/vod/detail/") > -1)
                        {
                            // IndexOf == 0 requires the URL to begin with domainURL. A URL that
                            // only contains it later, for example in a query, fails this test but
                            // can still match the play branch below.
                            main.ShowLoadingPage(true);


                            // ChannelType takes the dramaPageDomain value here, not a
                            // DramaPageType field. The Tangrenjie and momovod branches do the
                            // same.
                            main.ChannelType = DramaConfig.olevod.dramaPageDomain;
                            // The listing fetch runs after ChannelType is set to the domain value.
                            main.GetOlevodDramaPage(url, true);
                        }
                        else
                       if (url.IndexOf(DramaConfig.olevod.domainURL) > -1 && url.IndexOf("/vod/play/") > -1)
                        {
                            // The play test only needs domainURL somewhere in the URL, not at the
                            // start.
                            mainURL = null;
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.olevod.channelType;
                            main.CurrentURL = url;


                            // CurrentURL is already stored when SaveData runs.
                            main.SaveData();
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);

                        }
                        else
                        if (url.IndexOf(DramaConfig.TangrenjieTV.domainURL) == 0 && url.IndexOf("/vod/detail/") > -1)
                        {

                            //唐人街
                            main.ShowLoadingPage(true);
                            // As with olevod, the listing needs the URL to start with domainURL,
                            // and ChannelType takes the dramaPageDomain value.
                            main.ChannelType = DramaConfig.TangrenjieTV.dramaPageDomain;
                            main.GetTangrenjieDramaPage(url, true);
                        }
                        else
                        if (url.IndexOf(DramaConfig.TangrenjieTV.domainURL) > -1 && url.IndexOf("/vod/play/") > -1)
                        {
                            // The play branch clears mainURL and uses layout 2, the same as the
                            // olevod play branch.
                            mainURL = null;
                            //唐人街
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.TangrenjieTV.channelType;
                            main.CurrentURL = url;

                            main.SaveData();
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);

                        }
                        else
                        if (url.IndexOf("nunuyy.cc") > -1 && url.IndexOf(".html") > -1)
                        {
                            // Only the loading page is shown. ChannelType and CurrentURL keep
                            // their earlier values.
                            main.ShowLoadingPage(true);
                        }
                        else
                        if (url.IndexOf(DramaConfig.donaotv.domainURL) > -1 && url.IndexOf("vod/detail") > -1)
                        {
                            // "vod/detail" is checked without a leading slash, so any URL
                            // containing that text on this domain counts as a listing.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.donaotv.DramaPageType;
                            main.GetDonaoTVDramaPage(url, true);
                        }
                        else
                        if (url.IndexOf(DramaConfig.donaotv.domainURL) > -1 && url.IndexOf("vod/play") > -1)
                        {
                            // This play branch sets only the type and the loading page.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.donaotv.channelType;
                        }
                        else
                        if (url.IndexOf("jumi.tv/play/") > -1 && url.IndexOf("next") == -1)
                        {
                            // Play URLs that contain "next" are left out and keep falling through
                            // the later tests.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.jumi.channelType;
                        }
                        else
                        //陌陌
                        if (url.IndexOf(DramaConfig.momovodtv.domainURL) == 0 && url.IndexOf("/vod/") > -1)
                        {

                            // The "/vod/" test comes before "/play/". A URL that starts with
                            // domainURL and contains both is therefore fetched as a listing.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.momovodtv.dramaPageDomain;
                            main.GetMomovodTVDramaPage(url, true);
                        }
                        else
                        if (url.IndexOf(DramaConfig.momovodtv.domainURL) == 0 && url.IndexOf("/play/") > -1)
                        {
                            // This also needs the URL to start with domainURL, unlike the olevod
                            // and Tangrenjie play tests.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.momovodtv.channelType;
                            main.CurrentURL = url;

                            main.SaveData();
                            main.AddRecentDrama(url, true);
                            main.ShowTabletControl(2);

                        }
                        else
                        if (url.IndexOf("ifsp.tv") > -1 && url.IndexOf("play") > -1 && url.IndexOf("detail") > -1)
                        {
                            // A URL with both "play" and "detail" is fetched as a listing. One
                            // with "detail" but no "play" matches neither branch.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.ifsptv.DramaPageType;
                            main.GetIfspTVDramaPage(url, true);
                        }
                        else
                        if (url.IndexOf("ifsp.tv") > -1 && url.IndexOf("play") > -1)
                        {
                            // Every other ifsp.tv URL containing "play" is played, with no
                            // CurrentURL stored.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.ifsptv.channelType;
                        }
                        else
                        if (url.IndexOf(DramaConfig.Dandanzan.domainURL) > -1 && url.IndexOf(".html") > -1 && url.IndexOf("?type=dramapage") > -1)
                        {
                            // All three conditions must hold. The "?type=dramapage" query is what
                            // separates this listing from the play branch below.
                            main.ShowLoadingPage(true);
                            main.ChannelType = DramaConfig.Dandanzan.DramaPageType;
                            main.GetDandanzanDramaPage(url, true);

                        }
                        else if (url.IndexOf(DramaConfig.Dandanzan.domainURL) > -1 && url.IndexOf(".html") > -1)
                        {
                            // Any Dandanzan ".html" URL without the dramapage query is treated as
                            // a play page.
                            mainURL = null;
                            main.ChannelType = DramaConfig.Dandanzan.channelType;

                            //Dandanzan
                            main.ShowLoadingPage(true);
                            main.CurrentURL = url;

                            // SaveData runs after CurrentURL is set and before the episode is
                            // recorded.
                            main.SaveData();
                            main.AddRecentDrama(url, true);
                            // Layout 2 is set before the listing request that follows.
                            main.ShowTabletControl(2);

                            // After the episode is recorded, the listing is also fetched for the
                            // play page, passing false instead of true.
                            main.GetDandanzanDramaPage(url, false);
                        }
                    }
                }
            }
        }
    }
}
