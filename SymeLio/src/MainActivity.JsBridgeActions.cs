/*
 * Hides unwanted player controls on web video pages and exposes the Java-bridge methods that page
 * scripts call back into. HideUnusedButtons re-runs its hiding scripts once a second for a fixed
 * number of passes. InJavaScriptLocalObj receives calls from page JavaScript on a thread other
 * than the UI thread. Each method hands the real work to MainActivity through webview.Post or
 * main.RunOnUiThread. Both field references, webview and main, must be set before any page script
 * calls in; a null reference fails inside the callback.
 */
using Android.Support.V7.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Java.Interop;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        public partial class HelloWebViewClient : WebViewClient
        {
            /// <summary>
            /// Each pass runs the branch's hiding scripts, waits 1000 ms and calls itself with
            /// counter minus one. With the default of 120, the controls are hidden again about once
            /// a second for roughly two minutes. Re-running matters because the player can rebuild
            /// its controls after the first pass. A positive count gives that many passes, and zero
            /// does nothing. Every pass first checks that main.ChannelType still equals
            /// channelType, so the loop ends as soon as the user switches channel.
            /// </summary>
            public async void HideUnusedButtons(String channelType, int counter = 120)
            {
                // The first branch applies on phones and TVs alike; every later branch also
                // requires main.isTV().
                if (main.ChannelType == channelType && (channelType == DramaConfig.DramaCool.channelType || channelType == DramaConfig.Anihdplay.channelType))
                {
                    if (counter != 0)
                    {
                        // Each selector goes in its own EvaluateJavascript call, so a missing
                        // element throws only inside that one script and the other controls are
                        // still hidden.
                        webview.EvaluateJavascript("document.getElementById('list-server-more').style.display='none';", null);
                        webview.EvaluateJavascript("[...document.querySelectorAll('.jw-slider-container')].map((e)=>{e.style.display='none';})", null);
                        webview.EvaluateJavascript("[...document.querySelectorAll('.jw-icon')].map((e)=>{e.style.display='none';})", null);
                        webview.EvaluateJavascript("[...document.querySelectorAll('.jw-controls-backdrop')].map((e)=>{e.style.display='none';})", null);
                        webview.EvaluateJavascript("document.querySelectorAll('div[button=download]')[0].style.display='none'", null);
                        counter--;
                        await Task.Delay(1000);
                        HideUnusedButtons(channelType, counter);
                    }
                }
                else if (main.isTV() && main.ChannelType == channelType && channelType == DramaConfig.DubbedAnime.channelType)
                {
                    // Channels using this player only have their controls hidden on TV.
                    if (counter != 0)
                    {
                        webview.EvaluateJavascript("document.getElementById('list-server-more').style.display='none';", null);
                        webview.EvaluateJavascript("document.querySelectorAll('button[data-plyr=fast-forward]')[0].style.display='none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('plyr__controls__item plyr__volume')[0].style.display='none';", null);
                        webview.EvaluateJavascript("document.querySelectorAll('a[data-plyr=download]')[0].style.display='none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('plyr__controls__item plyr__menu')[0].style.display='none';", null);
                        webview.EvaluateJavascript("document.querySelectorAll('button[data-plyr=fullscreen]')[0].style.display='none';", null);
                        counter--;
                        await Task.Delay(1000);
                        HideUnusedButtons(channelType, counter);
                    }
                }
                else if (main.isTV() && main.ChannelType == channelType && (channelType == DramaConfig.have8tv.channelType || channelType == DramaConfig.riju97.channelType || channelType == DramaConfig.ChinaqTV.channelType || channelType == "taijumi"))
                {
                    if (counter != 0)
                    {
                        // Besides hiding the settings and fullscreen buttons, this branch turns
                        // off the native controls of the first video element.
                        webview.EvaluateJavascript("document.getElementsByClassName('dplayer-setting')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('dplayer-full')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                        counter--;
                        await Task.Delay(1000);
                        HideUnusedButtons(channelType, counter);
                    }
                }
                else if (main.isTV() && main.ChannelType == channelType && (channelType == DramaConfig.tokensite.channelType))
                {
                    if (counter != 0)
                    {
                        // This branch hides the fullscreen, setting and volume buttons but leaves
                        // the video element's native controls alone.
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-fullscreen-btn')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-setting-btn')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-volume')[0].style.display = 'none';", null);
                        counter--;
                        await Task.Delay(1000);
                        HideUnusedButtons(channelType, counter);
                    }
                }
                else if (main.isTV() && main.ChannelType == channelType && (channelType == DramaConfig.duonaolive.channelType))
                {
                    if (counter != 0)
                    {

                        // Same three buttons as the branch above, plus native video controls
                        // switched off.
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-fullscreen-btn')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-setting-btn')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-volume')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                        counter--;
                        await Task.Delay(1000);
                        HideUnusedButtons(channelType, counter);
                    }
                }
                else if (main.isTV() && main.ChannelType == channelType && (channelType == DramaConfig.donaotv.channelType))
                {
                    if (counter != 0)
                    {

                        webview.EvaluateJavascript("document.getElementsByClassName('prism-fullscreen-btn')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-setting-btn')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByClassName('prism-volume')[0].style.display = 'none';", null);
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                        counter--;
                        await Task.Delay(1000);
                        HideUnusedButtons(channelType, counter);
                    }
                }
            }
        }
        public sealed partial class InJavaScriptLocalObj : Java.Lang.Object
        {
            /// <summary>
            /// webview is used for Post and EvaluateJavascript; main receives all the forwarded
            /// work.
            /// </summary>
            public WebView webview;
            /// <summary>
            /// Holds the page source from the most recent showSource call, overwritten on every
            /// call.
            /// </summary>
            public string html;
            public MainActivity main;
            [JavascriptInterface]
            [Export]
            public void showSource(string url, string html)
            {
                // The URL is matched by substring, first match wins, so the order of these
                // branches matters. "iptvList" is tested before "iptv", and "youtubePlaylist"
                // before "youtube", because the shorter key also occurs inside the longer one. For
                // example, a URL containing "iptvList" would otherwise fall into the "iptv"
                // branch.
                this.html = html;
                if (url.IndexOf("iptvList") > -1)
                {
                    Action action = () =>
                    {
                        // Only the channel list is parsed here, with GetIPTVChannelLink's default
                        // second argument.
                        main.GetIPTVChannelLink(html);
                    };
                    webview.Post(action);
                }
                else if (url.IndexOf("iptv") > -1)
                {

                    // The channel asked for (DetermineIPTVProcess keeps its name as the drama
                    // title) is opened again, now that its link is in the list.
                    Action action = () => { main.GetIPTVChannelLink(html, false); main.ChangeChannel(main.currentDrama?.dramaTitle ?? ""); };
                    webview.Post(action);
                }
                else if (url.IndexOf("youtubePlaylist") > -1)
                {
                    // Playlist pages are parsed as a listing; the final true is passed straight
                    // through to ParseYoutubeListpage.
                    Action action = () =>
                    {
                        main.ParseYoutubeListpage(url, html, true);
                    };
                    webview.Post(action);
                }
                else if (url.IndexOf("youtube") > -1)
                {
                    Action action = () =>
                    {
                        // Any other matching URL is treated as a video page; the configured domain
                        // URL is passed instead of the page's own URL.
                        main.GetYoutubeVideoPage(DramaConfig.Youtube.domainURL, true, html);
                    };
                    webview.Post(action);
                }
                else if (url.IndexOf(DramaConfig.DubbedAnime.searchURL) > -1)
                {
                    Action action = () =>
                    {
                        main.ParseDubbedAnimeSearchResult(url, html);
                    };
                    webview.Post(action);
                }
                else if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1 && url.IndexOf("/browse/") > -1)
                {
                    // Browse pages of this domain match here and are stopped before the broader
                    // channel-type branch below.
                    Action action = () =>
                    {

                    };
                    main.RunOnUiThread(action);
                }
                else if (url.IndexOf(DramaConfig.DubbedAnime.channelType) > -1)
                {
                    Action action = () =>
                    {
                        main.GetDubbedAnimeDramaPage(url, html, true);
                    };
                    main.RunOnUiThread(action);
                }
                else if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/anime/") > -1)
                {
                    Action action = () =>
                    {
                        main.ParseAnimeDaoDramaSource(url, html, true);
                    };
                    main.RunOnUiThread(action);
                }
                else if (url == "https://animedao.to/")
                {
                    Action action = () =>
                    {
                        main.ParseAnimeDaoListingSource(url, html, "", "");
                    };
                    main.RunOnUiThread(action);
                }
                else if (url.IndexOf(DramaConfig.AnimeDao.searchURL) > -1)
                {
                    Action action = () =>
                    {
                        main.ParseAnimeDaoSearchResult(url, html);
                    };
                    main.RunOnUiThread(action);
                }
                else if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/animelist/") > -1)
                {
                    // Listing pages take their year and type filters from the current spinner
                    // selections; both spinners must have a selected item.
                    Action action = () =>
                    {
                        main.ParseAnimeDaoListingSource(url, html, main.spnYear.SelectedItem.ToString(), main.spnType.SelectedItem.ToString());
                    };
                    main.RunOnUiThread(action);
                }
                else if (main.ChannelType == DramaConfig.Dandanzan.channelType)
                {
                    Action action = () =>
                    {
                        main.ParseDandanzanDramaPage(url, html, true);
                    };
                    main.RunOnUiThread(action);
                }

            }
            /// <summary>
            /// Offers three choices for one entry in the viewed-drama list: open its detail page,
            /// delete it, or resume the episode. The dialog is built on the UI thread, and each
            /// handler sends script back into the page.
            /// </summary>
            [JavascriptInterface]
            [Export]
            public void showViewedDramaDialog(int counter, string title, string episodeLink, string episode, string channelType, string dramaLink)
            {
                EventHandler<DialogClickEventArgs> watch = (s, e) =>
                {
                    // Every value placed inside a quoted script literal goes through JsString, so
                    // quotes or line breaks in titles and links cannot end the literal early. The
                    // script runs in order: show the ad, show the loading screen, load the drama
                    // detail, then navigate to the episode.
                    webview.EvaluateJavascript("window.local_obj.showAd();window.local_obj.showLoading();window.local_obj.loadDramaDetail('" + JsString(episodeLink) + "','" + JsString(channelType) + "','" + JsString(dramaLink) + "');window.local_obj.gotoURL('" + JsString(episodeLink) + "');", null);
                    main.HideNavigationbar();
                };
                EventHandler<DialogClickEventArgs> dramaDetail = (s, e) =>
                {
                    webview.EvaluateJavascript("window.local_obj.showDrama('" + JsString(dramaLink) + "', '" + JsString(channelType) + "');", null);
                    main.HideNavigationbar();
                };
                EventHandler<DialogClickEventArgs> deleteDrama = (s, e) =>
                {
                    // counter identifies the entry on the page: the element with id "drama_" +
                    // counter is found and its parent removed. This only works if the page used
                    // the same counter when it built the list.
                    webview.EvaluateJavascript("window.local_obj.deleteRecentViewed('" + JsString(episodeLink) + "');document.getElementById('drama_" + counter + "').parentElement.remove();", null);
                    main.HideNavigationbar();
                };
                Action showThreeChoicesAlert = () =>
                {
                    // The labels and handlers are passed in matching order: "Drama Detail" with
                    // dramaDetail, "Delete" with deleteDrama, and "Watch" with watch.
                    main.ShowThreeChoicesAlert(title, "", main.Translate("Drama Detail"), main.Translate("Delete"), main.Translate("Watch"), dramaDetail, deleteDrama, watch);
                };

                main.RunOnUiThread(showThreeChoicesAlert);
            }
            private static string JsString(string value)
            {
                var sb = new System.Text.StringBuilder();
                foreach (char c in value ?? "")
                {
                    if (c == '\\' || c == '\'' || c == '"' || c < 0x20 || c == '\u2028' || c == '\u2029' || c == '<' || c == '>')
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                }
                return sb.ToString();
            }
            [JavascriptInterface]
            [Export]
            public void gotoVideoPage(string url)
            {
                // Work is posted to the WebView's message queue because this bridge method is not
                // called on the UI thread.
                Action action = () =>
                {
                    main.GotoVideoPage(url);
                };
                webview.Post(action);
            }
            [JavascriptInterface]
            [Export]
            public void gotoURL(string url)
            {
                Action action = () =>
                {
                    main.webView.LoadUrl(url);
                };
                webview.Post(action);
            }
            [JavascriptInterface]
            [Export]
            public void gotoYoutubeChannel(string channelName, string link, string videoName)
            {
                Action action = () =>
                {
                    // Switches the app into this channel before fetching: loading screen shown,
                    // captions flag cleared, channel name used as the drama title, and ChannelType
                    // set to "youtube".
                    main.MustShowLoading(true);
                    main.hasCaption = false;
                    main.SetCurrentDramaTitle(channelName);
                    main.ChannelType = "youtube";
                    // A non-empty videoName passes false as the second argument and an empty one
                    // passes true; videoName itself is forwarded in both cases.
                    if (videoName != "") main.GetYoutubeChannelVideos(link, false, true, videoName);
                    else main.GetYoutubeChannelVideos(link, true, true, videoName);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void toShowAdAfterPause(bool paused)
            {
                Action action = () =>
                {
                    main.ToShowAdAfterPause(paused);
                };
                webview.Post(action);
            }
            [JavascriptInterface]
            [Export]
            public void showToast(string msg, bool AtTop = true, bool isLong = true)
            {
                Action showToastAction = () =>
                {
                    main.ShowToast(msg, AtTop, isLong);
                };
                main.RunOnUiThread(showToastAction);
            }
            [JavascriptInterface]
            [Export]
            public void showTime(string currentTime, string totalTime, bool AtTop = true, bool isLong = true)
            {
                Action action = () =>
                {
                    // Both times are formatted by VideoTimeToMinSec and shown together as "current
                    // / total" in one toast.
                    String current = main.VideoTimeToMinSec(currentTime) + " / " + main.VideoTimeToMinSec(totalTime);
                    main.ShowToast(current, AtTop, isLong);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void jumpTo(int minutes, int seconds)
            {
                Action action = () =>
                {
                    main.JumpTo(minutes, seconds);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void getCurrentTime(int currentTime)
            {
                // Splits a time given in whole seconds into minutes and seconds; for example, 125
                // gives 2 minutes and 5 seconds. Unlike most methods here, this one writes the
                // fields directly on the calling thread.
                main.curPlayTimeMin = currentTime / 60;
                main.curPlayTimeSec = currentTime % 60;
            }
            [JavascriptInterface]
            [Export]
            public void showAd()
            {
                Action action = () =>
                {
                    main.ShowAd();
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void saveChannelSetting(string channels)
            {
                Action action = () =>
                {
                    main.SaveChannelSetting(channels);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void showOverScanGuide()
            {
                Action action = () =>
                {
                    main.ShowOverscanGuide(true);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void saveSetting(string deviceType, string language)
            {
                Action action = () =>
                {
                    bool deviceChange = false;
                    // An empty string means "leave unchanged" for both settings. deviceChange is
                    // true only when a non-empty device type differs from the current one, and
                    // SaveSetting receives that flag.
                    if (deviceType != "" && main.Device != deviceType)
                    {
                        deviceChange = true;
                    }
                    if (deviceType != "") main.Device = deviceType;
                    if (language != "") main.Language = language;
                    main.SaveSetting(deviceChange);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void saveSelfHostURL(string selfHostURL)
            {
                Action action = () =>
                {
                    // An empty URL leaves the in-memory config value as it was, but
                    // SaveSelfHostURL is still called with the empty string.
                    if (selfHostURL != "")
                    {
                        DramaConfig.SelfHost.SelfHostURL = selfHostURL;
                    }
                    main.SaveSelfHostURL(selfHostURL);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void searchDrama(string topic, string channel)
            {
                // Nothing happens unless both topic and channel are non-empty.
                if (topic != "" && channel != "")
                {
                    Action action = () =>
                    {
                        main.ShowLoadingPage(true);
                        // A topic containing "http" anywhere, in any letter case, is treated as an
                        // address and loaded directly, skipping the search.
                        if (topic.ToLower().IndexOf("http") > -1)
                        {
                            main.webView.LoadUrl(topic);
                            return;
                        }
                        // main.dramas is replaced before any search, and the chosen search fills
                        // this new list. channel is matched by substring and the first match wins,
                        // so a channel containing two keys goes to the earlier one. Every search
                        // starts at page 1 except dandanzan, which passes 0.
                        main.dramas = new List<Drama>();
                        if (channel.IndexOf("tokensite") > -1) main.SearchTokensite(main.dramas, DramaConfig.tokensite.searchURL, topic, 1);
                        else if (channel.IndexOf("duonaovod") > -1) main.SearchDonaoTV(main.dramas, DramaConfig.donaotv.searchURL, topic, 1);
                        else if (channel.IndexOf("gimytv.vip") > -1) main.SearchGimyVod(main.dramas, DramaConfig.GimyVod.searchURL, topic, 1);
                        else if (channel.IndexOf("taijumi") > -1) main.SearchTaijumi(main.dramas, DramaConfig.Taijumi.taijumiSearchURL, topic, 1);
                        else if (channel.IndexOf("rijula") > -1) main.SearchTaijumi(main.dramas, DramaConfig.Taijumi.rijulaSearchURL, topic, 1);
                        else if (channel.IndexOf("momovod") > -1) main.SearchMoMoVodTV(main.dramas, DramaConfig.momovodtv.searchURL, topic, 1);
                        else if (channel.IndexOf("dandanzan") > -1) main.SearchDandanzan(main.dramas, DramaConfig.Dandanzan.searchURL, topic, 0);
                        else if (channel.IndexOf("tangrenjie") > -1) main.SearchTangrenjie(main.dramas, DramaConfig.TangrenjieTV.searchURL, topic, 1);
                        else if (channel.IndexOf("olevod") > -1) main.SearchOlevod(main.dramas, DramaConfig.olevod.searchURL, topic, 1);
                        else if (channel.IndexOf("97riju") > -1) main.SearchTaijumi(main.dramas, DramaConfig.riju97.searchURL, topic, 1);
                        else if (channel.IndexOf("duboku") > -1) main.SearchDuboku(main.dramas, DramaConfig.duboku.searchURL, topic, 1);
                        else if (channel.IndexOf("animedao") > -1) main.webView.LoadUrl(DramaConfig.AnimeDao.searchURL + System.Net.WebUtility.UrlEncode(topic));
                        else if (channel.IndexOf("dubbedanime") > -1) main.loaderWebview.LoadUrl(DramaConfig.DubbedAnime.searchURL + System.Net.WebUtility.UrlEncode(topic));
                        else if (channel.IndexOf("anihdplay") > -1) main.GetAnihdplayListingPage(main.dramas, DramaConfig.Anihdplay.searchURL.Replace("{keyword}", System.Net.WebUtility.UrlEncode(topic)), 1, 3);
                        else if (channel.IndexOf("dramacool") > -1) main.SearchDramaCool(main.dramas, DramaConfig.DramaCool.searchURL, topic, 1);
                        else if (channel.IndexOf("chinaq") > -1)
                        {
                            // If the topic contains a run of digits anywhere, for example "ep12",
                            // the whole topic is appended to the domain URL and loaded. Otherwise
                            // the general search is used.
                            Regex regex = new Regex("[0-9]+");
                            if (regex.IsMatch(topic))
                            {
                                main.webView.LoadUrl(DramaConfig.ChinaqTV.domainURL + topic);

                            }
                            else main.SearchDrama(main.dramas, DramaConfig.SearchEngine.domainURL, topic, channel, 1, 1);
                        }
                        else main.SearchDrama(main.dramas, DramaConfig.SearchEngine.domainURL, topic, channel, 1, 1);
                    };
                    main.RunOnUiThread(action);
                }
            }
            [JavascriptInterface]
            [Export]
            public void gotoVideoEnd(string episode)
            {
                Action action = () =>
                {
                    // Hands off to GotoVideoEnd on the UI thread.
                    main.GotoVideoEnd();
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void selectEpisode(string episode)
            {
                // Clearing lastWatchedTime keeps the new episode from being tied to the previous
                // episode's saved position. currentDrama must be non-null, and this runs directly
                // on the calling thread.
                main.currentDrama.lastWatchedTime = "";
                main.currentDrama.dramaEpisode = episode;
            }
            [JavascriptInterface]
            [Export]
            public void showEpisode(string episode, string episodeLink)
            {
                // showAd, showLoading and gotoURL each only queue UI work, while selectEpisode
                // changes currentDrama at once. So the episode is already recorded when the queued
                // navigation runs.
                showAd();
                showLoading();
                selectEpisode(episode);
                gotoURL(episodeLink);
            }
            [JavascriptInterface]
            [Export]
            public void showLoading()
            {
                Action action = () =>
                {
                    main.ShowLoadingPage(true);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void hideLoading()
            {
                Action action = () =>
                {
                    main.ShowLoadingPage(false);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void changeScreenSize(int size)
            {
                Action action = () =>
                {
                    // On TV the menu bar is hidden before resizing the player; the same happens in
                    // updateScreenSize.
                    if (main.isTV()) main.menubar.Visibility = ViewStates.Invisible;
                    main.ChangeScreenSize(size);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void updateScreenSize(int width, int height, int topMargin = 0, int rightMargin = 0, int bottomMargin = 0, int leftMargin = 0)
            {
                Action action = () =>
                {
                    if (main.isTV()) main.menubar.Visibility = ViewStates.Invisible;
                    // Margins the page leaves out default to 0.
                    main.UpdateScreensize(width, height, topMargin, rightMargin, bottomMargin, leftMargin);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void setScreenSizeButtonsAlpha(int alpha)
            {
                Action action = () =>
                {
                    main.SetScreenSizeButtonsAlpha(alpha);
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void resetScreenSize()
            {
                Action action = () =>
                {
                    main.ResetScreenSize();
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void backupViewedDrama()
            {
                Action action = () =>
                {
                    main.BackupViewedDrama();
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void restoreViewedDrama()
            {
                Action action = () =>
                {
                    main.RestoreViewedDrama();
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void increaseTimerCounter()
            {
                Action action = () =>
                {
                    // Increments on the UI thread, so every update to timerCounter coming from the
                    // page happens on one thread.
                    main.timerCounter++;
                };
                main.RunOnUiThread(action);
            }
            [JavascriptInterface]
            [Export]
            public void markRecent(string episode, string url)
            {
                Action action = () =>
                {
                    // The episode and link are stored on currentDrama even when the drama turns
                    // out to be in the list already.
                    main.currentDrama.dramaEpisode = episode;
                    main.currentDrama.episodeLink = url;
                    // recentDrama entries are '^'-separated strings. An entry counts as a
                    // duplicate when it starts with the title followed by '^' and also contains
                    // the drama link followed by '^'. For example, with title "A" and link "L", an
                    // entry like "A^…^L^…" matches, so the method shows the toast and returns
                    // without adding.
                    foreach (String drama in main.recentDrama)
                    {
                        if (drama.IndexOf(main.currentDrama.dramaTitle + "^") == 0 && drama.IndexOf(main.currentDrama.dramaLink + "^") > -1)
                        {
                            main.ShowToast(main.Translate("Already added to Viewed Drama"));
                            return;
                        }
                    }
                    // CurrentURL is set before AddRecentDrama, which reads the current drama
                    // state.
                    main.CurrentURL = url;
                    main.AddRecentDrama();
                    main.ShowToast(main.Translate("Added to Viewed Drama"));
                };
                main.RunOnUiThread(action);
            }
        }
    }
}
