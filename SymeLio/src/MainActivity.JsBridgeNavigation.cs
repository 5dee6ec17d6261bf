/*
 * Receives calls from JavaScript running in the WebView and turns them into work on the owning
 * activity instance `main`. The work covers loading listing and detail pages by site, tracking
 * playback position and moving to the next episode, setting player buttons, switching channels,
 * and clipboard access. Android runs JavascriptInterface methods on a WebView background thread,
 * not the UI thread. So most methods wrap their work in an Action and queue it with webview.Post
 * or main.RunOnUiThread, then return to JavaScript at once. The methods share state on `main`:
 * currentDrama, DramaPage, ChannelType, isTimerStart, isAdPlaying, hasCaption and recentDrama. The
 * playback methods only act once currentDrama has been set by a detail or listing call.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.ConstrainedExecution;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Util;
using Android.Graphics;
using AndroidX.WebKit;
using Java.Interop;
using Java.Net;
using static Android.Views.View;
using Application = Android.App.Application;
using Android.Animation;
using Android.Support.V4.App;
using System.Text.Json;
using Android.Graphics.Drawables;
using Java.Util;
using Com.AdColony.AdColonyLib;
using static Com.AdColony.AdColonyLib.AdColonyAdSize;
using Android.OS.Storage;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        public sealed partial class InJavaScriptLocalObj : Java.Lang.Object
        {
            /// <summary>
            /// Picks a listing loader by testing the url for substrings in a fixed order, and only
            /// the first match runs. The DramaCool newDomainURL test therefore comes before the
            /// DramaCool domainURL test. If nothing matches, no branch runs and no loading icon is
            /// shown. Each branch shows the loading icon first and then hands a fresh list to the
            /// site loader along with the paging and filter values.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void loadDramaMainPage(string url = "", int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", string Country = "", string ListType = "", string Sorting = "1")
            {
                // Everything is queued on the WebView's thread because the loaders and the loading
                // icon touch views.
                Action action = () =>
                {
                    // Both hosts share one loader, which receives the raw url rather than a
                    // configured base.
                    if (url.IndexOf("taijumi") > -1 || url.IndexOf("rijula") > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaList = new List<Drama>();

                        main.GetTaijumiMainPage(dramaList, url, CurrentPageNum, TotalPageNum, Year, DramaType);

                    }
                    else if (url.IndexOf("have8.tv") > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        // The configured domainURL is passed, not the incoming url, so any url
                        // containing this host starts from the same base and only the page and
                        // filter arguments differ.
                        main.GetHaveTVListingPage(dramaLists, DramaConfig.have8tv.domainURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);

                    }
                    else if (url.IndexOf(DramaConfig.tokensite.domainURL.TrimEnd('/')) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetTokensiteListingPage(dramaLists, DramaConfig.tokensite.domainURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                    else if (url.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        // This loader starts from latestDramaURL and is not given Sorting.
                        main.GetDramaCoolLatestListingPage(dramaLists, DramaConfig.DramaCool.latestDramaURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType);
                    }
                    else if (url.IndexOf(DramaConfig.DramaCool.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();


                        // Unlike the other branches, the list is stored in main.dramas and that
                        // same object is handed to the loader. The shared field and the loader's
                        // list are therefore one instance.
                        main.dramas = new List<Drama>();

                        main.GetDramaCoolListingPage(main.dramas, DramaConfig.DramaCool.domainURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);

                    }
                    else if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        // The loader starts from the site's DramaListingPageURL, not from the
                        // incoming url.
                        main.GetDubbedAnimeListingPage(dramaLists, DramaConfig.DubbedAnime.DramaListingPageURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);

                    }
                    else if (url.IndexOf(DramaConfig.AnimeDao.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetAnimeDaoListingPage(dramaLists, DramaConfig.AnimeDao.DramaListingPageURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);

                    }

                    else if (url.IndexOf(DramaConfig.Anihdplay.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetAnihdplayListingPage(dramaLists, DramaConfig.Anihdplay.DramaListingPageURL, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);

                    }
                    else if (url.IndexOf("97riju") > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetRiju97MainPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, DramaType);

                    }
                    else if (url.IndexOf("kan-tv") > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetKantvListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, DramaType);

                    }
                    else if (url.IndexOf(DramaConfig.duboku.channelType) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetDubokuListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, DramaType);

                    }
                    else if (url.IndexOf(DramaConfig.Mihan.channelType) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        // DramaType, ListType and Sorting are sent as empty strings, so only the
                        // year, country and paging filters reach this loader.
                        main.GetMihanDramaListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, "", Country, "", "");

                    }
                    else if (url.IndexOf(DramaConfig.donaotv.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        // DramaType and Sorting are blanked here, while ListType is passed
                        // through.
                        main.GetDonaoTvDramaListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, "", Country, ListType, "");

                    }
                    else if (url.IndexOf(DramaConfig.momovodtv.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetMomoVodTvDramaListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, "", Country, ListType, "");

                    }
                    else if (url.IndexOf(DramaConfig.GimyVod.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetGimyVodListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, "", Country, ListType, "");

                    }
                    else if (url.IndexOf(DramaConfig.olevod.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        // This site and the two below also receive DramaType, and only Sorting is
                        // blanked.
                        main.GetOlevodDramaListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, "");

                    }
                    else if (url.IndexOf(DramaConfig.TangrenjieTV.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetTangrenjieDramaListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, "");

                    }
                    else if (url.IndexOf(DramaConfig.Dandanzan.domainURL) > -1)
                    {
                        main.DisplayDramaListingLoadingIcon();
                        List<Drama> dramaLists = new List<Drama>();

                        main.GetDandanzanDramaListingPage(dramaLists, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, "");

                    }

                };
                // Post only queues the work, so JavaScript gets control back before any loading
                // starts.
                webview.Post(action);

            }

            /// <summary>
            /// Opens an episode's detail page for the site named by channelType. A request for the
            /// page already held in currentDrama.dramaLink returns at once, so repeated calls do
            /// not reload it. When currentDrama is null the request always goes ahead. Every branch
            /// stores dramaPage in main.DramaPage, calls that site's loader with it, and then calls
            /// SetLastWatchedTimeFromRecent with the same three arguments.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void loadDramaDetail(string episode, string channelType, string dramaPage)
            {
                if ((main.currentDrama != null && main.currentDrama.dramaLink == dramaPage))
                {
                    return;
                }
                // Matching is by substring and the first match wins, so the order of these tests
                // decides which loader runs. channelType must be non-null because IndexOf on a
                // null string throws NullReferenceException.
                if (channelType.IndexOf(DramaConfig.Youtube.channelType) > -1)
                {

                    // DramaPage is assigned before the loader call because the loader is handed
                    // main.DramaPage rather than the parameter.
                    main.DramaPage = dramaPage;
                    main.GetYoutubeListVideo(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf("taijumi") > -1)
                {

                    main.DramaPage = dramaPage;
                    main.GetTaijumiDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);

                }
                else if (channelType.IndexOf(DramaConfig.ChinaqTV.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetChinaqTVDramaPage(main.DramaPage, false);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.Maple8.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.Get8mapleDramaPage(main.DramaPage, false);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.GimyTV.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetGimyTVDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.GimyVod.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetGimyVodDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.BigDramas.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetBigDramasDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.have8tv.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetHaveTVDramaPage(main.DramaPage, false);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.riju97.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetRiju97DramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.duonaolive.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetDuonaoDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.tokensite.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetTokensiteDramaPage(main.DramaPage, false);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.Mihan.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetMihanDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.donaotv.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetDonaoTVDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.momovodtv.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetMomovodTVDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.olevod.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetOlevodDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.TangrenjieTV.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetTangrenjieDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.DramaCool.channelType) > -1)
                {
                    main.DramaPage = dramaPage;

                    // The DramaCool channel uses two loaders, chosen by whether the page link
                    // contains the newer domain.
                    if (dramaPage.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1)
                    {
                        main.GetDramaCool9DramaPage(main.DramaPage);
                    }
                    else
                    {
                        main.GetDramaCoolDramaPage(main.DramaPage);
                    }

                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.AnimeDao.channelType) > -1)
                {
                    // Only this branch and the DubbedAnime branch marshal onto the UI thread. The
                    // others call their loaders directly on the bridge thread. Here DramaPage
                    // changes only when the queued action runs, after this method has returned.
                    Action action = () =>
                    {
                        main.DramaPage = dramaPage;
                        main.GetAnimeDaoDramaPage(main.DramaPage);
                        main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                    };
                    main.RunOnUiThread(action);
                }
                else if (channelType.IndexOf(DramaConfig.DubbedAnime.channelType) > -1)
                {
                    Action action = () =>
                    {
                        main.DramaPage = dramaPage;
                        main.GetDubbedAnimeDramaPage(main.DramaPage);
                        main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                    };
                    main.RunOnUiThread(action);
                }
                else if (channelType.IndexOf(DramaConfig.Anihdplay.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetAnihdplayDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.kantv.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetKantvDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.duboku.channelType) > -1)
                {
                    main.DramaPage = dramaPage;
                    main.GetDubokuDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
                else if (channelType.IndexOf(DramaConfig.SelfHost.channelType) > -1)
                {
                    // When no channel type matches, nothing is loaded and DramaPage keeps its
                    // previous value.
                    main.DramaPage = dramaPage;
                    main.GetSelfHostDramaPage(main.DramaPage);
                    main.SetLastWatchedTimeFromRecent(episode, channelType, dramaPage);
                }
            }


            /// <summary>
            /// recentDrama holds strings in which an episode link is followed by '^'. The first
            /// entry containing episodeLink + "^" is removed and the list is saved. The match is a
            /// substring test, so "ep5" matches an entry containing "xep5^" as well as "ep5^". If
            /// no entry matches, nothing is removed or saved.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void deleteRecentViewed(string episodeLink)
            {
                foreach (var recent in main.recentDrama)
                {
                    if (recent.IndexOf(episodeLink + "^") > -1)
                    {
                        // The break right after Remove is required because changing a List during
                        // foreach makes the next iteration step throw InvalidOperationException.
                        main.recentDrama.Remove(recent);
                        main.SaveData();
                        break;
                    }
                }


            }


            /// <summary>
            /// The page reports the video position and total length here over and over. Two limits,
            /// 20 and 2, decide the outcome. With totalTime 0 the duration is not known, and the
            /// call defers to the video-location step. Below 20 the saved position is restored.
            /// Above 20 the position is recorded, and within 2 of the end the next chapter starts.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void setLastWatchedTime(int time, int totalTime)
            {
                // getCurrentTime runs on every report, before any of the checks below.
                getCurrentTime(time);
                // While the app's ad flag is set, the page's first video element is paused once it
                // has moved past 1.
                if (main.isAdPlaying == true && time > 1)
                {
                    Action action = () =>
                    {
                        webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null) document.getElementsByTagName('video')[0].pause();", null);
                    };
                    webview.Post(action);
                }
                // The three branches exclude each other. A time of exactly 20 with a nonzero total
                // matches neither of the first two, so that report changes nothing.
                if (main.currentDrama != null && main.isTimerStart == true && totalTime != 0 && time > 20)
                {
                    // Each report past 20 writes the position into currentDrama and saves the
                    // recent list through AddRecentDrama.
                    main.currentDrama.lastWatchedTime = time.ToString();
                    main.AddRecentDrama();
                    // Example: totalTime 2400 and time 2399 gives a difference of 1, which is
                    // under 2. isTimerStart is cleared first so that later reports fail the
                    // isTimerStart check and the next chapter is not started twice.
                    if (totalTime != 0 && (totalTime - time < 2))
                    { 
                        main.isTimerStart = false;
                        gotoNextChapter();
                    }
                }
                else if(main.currentDrama != null && main.isTimerStart == true && totalTime != 0 && time < 20)
                {
                    // Early in playback the player may be started, and a saved position is then
                    // restored.
                    StartPlayer(time, totalTime);

                    if (main.currentDrama.lastWatchedTime != null && main.currentDrama.lastWatchedTime != "")
                    {
                        Action action = () =>
                        {
                            // The script seeks the first video to the saved lastWatchedTime and
                            // calls window.local_obj.showTime with the new position and duration.
                            // The value is inserted into the script text as is, so it has to be a
                            // plain number for the script to parse.
                            webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){ document.getElementsByTagName('video')[0].currentTime=" + main.currentDrama.lastWatchedTime + ";window.local_obj.showTime(document.getElementsByTagName('video')[0].currentTime, document.getElementsByTagName('video')[0].duration, true, true); }", null);
                        };
                        webview.Post(action);
                    }
                }
                
                else if (main.currentDrama != null && main.isTimerStart == true && totalTime == 0)
                {
                    // A zero total means the page has not given a duration yet, so the call hands
                    // over to main.hwc.GotoVideoLocation on the WebView's thread.
                    Action action = () =>
                    {
                        main.hwc.GotoVideoLocation();
                    };
                    webview.Post(action);
                }
            }

            /// <summary>
            /// Acts only on the very first report, with time 0 and a known duration, and only for
            /// the have8tv channel. The injected script checks the page state again before calling
            /// the page's dp player to play and hide its controller. Playback therefore does not
            /// restart if the video has moved on by the time the script runs.
            /// </summary>
            private void StartPlayer(int time, int totalTime)
            {
                if (totalTime != 0 && time == 0)
                {
                    if (main.ChannelType == DramaConfig.have8tv.channelType)
                    {
                        Action action = () =>
                        {
                            webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null &&document.getElementsByTagName('video')[0].currentTime==0 &&document.getElementsByTagName('video')[0].duration!=0){ dp.play(); dp.controller.hide();} ", null);
                        };
                        webview.Post(action);
                    }
                }
            }

            /// <summary>
            /// Queues a click at the screen centre after delaySecond, and only when condition is
            /// true. Integer division rounds the centre down: a DeviceWidth of 1921 gives x = 960.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void clickCenter(bool condition, double delaySecond)
            {
                Action action = () =>
                {
                    if (condition)
                    {
                        main.ClickWebview(main.DeviceWidth / 2, main.DeviceHeight / 2, delaySecond);
                    }

                };
                webview.Post(action);
            }

            /// <summary>
            /// The same coordinates go to ClickScreenADB when isTV() is true, and to ClickWebview
            /// otherwise.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void clickAtXY(int x, int y, double delaySecond)
            {
                Action action = () =>
                {
                    if (main.isTV())
                    {
                        main.ClickScreenADB(x, y, delaySecond);
                    }
                    else
                    {
                        main.ClickWebview(x, y, delaySecond);
                    }
                };

                webview.Post(action);
            }

            /// <summary>
            /// This method has no JavascriptInterface attribute, so the page cannot call it.
            /// setLastWatchedTime uses it when playback reaches the end.
            /// </summary>
            public void gotoNextChapter()
            {
                Action action = () =>
                {
                    main.GoToNextChapter();
                };
                main.RunOnUiThread(action);

            }

            /// <summary>
            /// Switches the video source and then sets the player buttons. The youtube test ignores
            /// case. link is read only in the non-youtube branch, so it must be non-null there.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void changeVideoSource(string source, string link)
            {
                Action action = () =>
                {
                    main.ChangeVideoSource(source);
                

                    if (source.ToLower().IndexOf("youtube") > -1)
                    {
                        main.btnYoutubeSetting.Visibility = ViewStates.Visible;
                        // On TV the back button is made visible so it can take focus and its
                        // background, then it is hidden. The final state is a visible menu bar
                        // with the YouTube, size, source and back buttons all gone.
                        if (main.isTV())
                        {
                            main.btnYoutubeSetting.Visibility = ViewStates.Gone;
                            main.btnScreenSize.Visibility = ViewStates.Gone;
                            main.btnSource.Visibility = ViewStates.Gone;
                            main.btnBack.Visibility = ViewStates.Visible;
                            main.menubar.Visibility = ViewStates.Visible;
                            main.btnBack.RequestFocusFromTouch();
                            main.btnBack.RequestFocus();
                            main.btnBack.SetBackgroundResource(Resource.Drawable.back_button);
                            main.btnBack.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            // On touch devices every player button is shown, the back button's
                            // background is cleared, and focus goes to the WebView.
                            main.menubar.Visibility = ViewStates.Visible;
                            main.btnYoutubeSetting.Visibility = ViewStates.Visible;
                            main.btnScreenSize.Visibility = ViewStates.Visible;
                            main.btnSource.Visibility = ViewStates.Visible;
                            main.btnBack.Visibility = ViewStates.Visible;
                            main.btnBack.SetBackgroundResource(0);
                            main.webView.RequestFocus();
                        }
                    }
                    else
                    {
                        main.btnYoutubeSetting.Visibility= ViewStates.Gone;
                        main.btnYoutubeSetting.Visibility = ViewStates.Gone;
                        main.menubar.Visibility = ViewStates.Visible;
                        if (main.isTV())
                        {

                            // The screen-size button is shown only on non-TV devices.
                            main.btnScreenSize.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            main.btnScreenSize.Visibility = ViewStates.Visible;
                        }

                        // The source button stays visible only for links containing the
                        // WatchNormal provider. Apart from that, both branches set the back button
                        // and focus the same way.
                        if (link.IndexOf(DramaConfig.WatchNormal.provider) > -1)
                        {
                            if (main.isTV())
                            {
                                main.btnBack.Visibility = ViewStates.Visible;
                                main.menubar.Visibility = ViewStates.Visible;
                                main.btnBack.RequestFocus();
                                main.btnBack.SetBackgroundResource(Resource.Drawable.back_button);
                                main.btnBack.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                main.btnBack.Visibility = ViewStates.Visible;
                                main.btnBack.SetBackgroundResource(0);
                                main.webView.RequestFocus();
                            }
                            main.btnSource.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            if (main.isTV())
                            {
                                main.btnBack.Visibility = ViewStates.Visible;
                                main.menubar.Visibility = ViewStates.Visible;
                                main.btnBack.RequestFocus();
                                main.btnBack.SetBackgroundResource(Resource.Drawable.back_button);
                                main.btnBack.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                main.btnBack.Visibility = ViewStates.Visible;
                                main.btnBack.SetBackgroundResource(0);
                                main.webView.RequestFocus();
                            }
                            main.btnSource.Visibility = ViewStates.Gone;
                        }
                    }
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// Restores all controls and then switches to the home channel, in that order, on the
            /// UI thread.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void welcomeOK()
            {
                Action action = () =>
                {
                    main.ShowAllControls(true);

                    main.ChangeChannel(DramaConfig.homePage.channelType);
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// hasCaption can only go from false to true here. A report of true followed by false
            /// leaves it true. The YouTube settings button is shown only on TV devices and only
            /// once a caption has been reported.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void updateCaptionFlag(bool flag)
            {
                if(main.hasCaption == false)
                {
                    main.hasCaption = flag;
                }
                if (main.isTV() == true && main.hasCaption == true)
                {
                    Action action = () =>
                    {
                        main.btnYoutubeSetting.Visibility = ViewStates.Visible;
                    };

                    main.RunOnUiThread(action);
                }
            }

            /// <summary>
            /// Forwards the menu name to NavMenu on the UI thread.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void navMenu(string menuName)
            {
                Action action = () =>
                {
                    main.NavMenu(menuName);
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// Forwards the video type to NavVideoType on the UI thread.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void navVideoType(string videoType)
            {
                Action action = () =>
                {
                    main.NavVideoType(videoType);
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// ShowResultPanel(false) runs right away on the bridge thread, before the queued
            /// channel change. The home channel and the channel already selected in the spinner go
            /// straight to ChangeChannel. A channel found in the spinner's adapter is selected
            /// there instead of being passed to ChangeChannel. A channel missing from the adapter
            /// goes straight to ChangeChannel.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void changeChannel(string channel)
            {
                main.ShowResultPanel(false);
                Action action = () =>
                {
                    if(channel == DramaConfig.homePage.channelType)
                    {
                        main.ChangeChannel(channel);
                    }

                    else if (main.spnChannel.SelectedItem.ToString() == channel)
                    {
                        main.ChangeChannel(channel);
                    }
                    else
                    {
                        // The adapter must be an ArrayAdapter for this cast to succeed.
                        // GetPosition returns -1 when the channel string is not among its items.
                        int channelIndex = ((ArrayAdapter)main.spnChannel.Adapter).GetPosition(channel);

                        if (channelIndex != -1)
                        {
                            main.spnChannel.SetSelection(channelIndex);
                        }
                        else
                        {
                            main.ChangeChannel(channel);
                        }
                    }
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// Passes the url and id on to RequestHTMLToLoader on the UI thread.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void requestHTMLToLoader(string url, string id)
            {
                Action action = () =>
                {
                    main.RequestHTMLToLoader(url, id);
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// The local nav JSON is stored in navSourceJson before NavMenu runs, so the menu for
            /// the lower-cased home channel type is built from it.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void getLocalNavSourceJson()
            {
                Action action = () =>
                {
                    main.navSourceJson = main.GetLocalNavSourceJson();

                    main.NavMenu(DramaConfig.homePage.channelType.ToLower());
                };

                main.RunOnUiThread(action);
            }


            /// <summary>
            /// The copy is done through the activity on the UI thread.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void copyToClipboard(string content)
            {
                Action action = () =>
                {
                    main.CopyToClipboard(content);
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// Reads the clipboard and writes its text into the page element with id 'topic'. The
            /// lambda is async and typed as Action, so the post returns once it reaches the await,
            /// and the script runs after the clipboard value arrives.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void pasteToTopic()
            {
                Action action = async () =>
                {
                   string pasteString = await main.GetClipboardValue();

                   // Backslashes are escaped first so the backslashes added for quotes and line
                   // breaks are not doubled. For example, it's becomes it\'s, a\b becomes a\\b,
                   // and a newline becomes the two characters \n. A null clipboard value becomes
                   // an empty string.
                   var escaped = (pasteString ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
                   var js = "document.getElementById('topic').value='" + escaped + "';";
                   webview.EvaluateJavascript(js, null);
                };

                webview.Post(action);
            }

            /// <summary>
            /// Records which listing entry the page selected, on the UI thread, in
            /// currentDramaListing.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void setSelectedVideo(string dramaLink)
            {
                Action action = () =>
                {
                    main.currentDramaListing.SelectedDramaURL = dramaLink;
                };

                main.RunOnUiThread(action);
            }

            /// <summary>
            /// Prepares currentDrama when a listing entry is opened. The channel types are compared
            /// with exact equality, unlike the substring tests in loadDramaDetail, and unknown
            /// types do nothing. Only the iptv and WebTV types also set ChannelType. The YouTube
            /// type never shows an ad and creates a Drama only when channelName is non-empty.
            /// </summary>
            [Android.Webkit.JavascriptInterface]
            [Export]
            public void processListing(string channelName, string channelType, string dramaLink)
            {

                Action action = () =>
                {
                    // For these live types, the selected channel info, ChannelType and a new
                    // title-only Drama are all set before ShowAd runs.
                    if (channelType == DramaConfig.iptv.channelType || channelType == DramaConfig.WebTV.channelType)
                    {
                        main.SetSelectedChannelInfo(channelType, channelName, "");
                        main.ChannelType = channelType;
                        main.currentDrama = new Drama();
                        main.currentDrama.dramaTitle = channelName;
                        main.currentDrama.dramaEpisode = "";
                        main.ShowAd();
                    }
                    else if (channelType == DramaConfig.htvXUsatvList.channelType || channelType == DramaConfig.htvXChinatvList.channelType)
                    {
                        // These list types pass an empty channel type to SetSelectedChannelInfo
                        // and leave ChannelType unchanged.
                        main.SetSelectedChannelInfo("", channelName, "");
                        main.currentDrama = new Drama();
                        main.currentDrama.dramaTitle = channelName;
                        main.currentDrama.dramaEpisode = "";
                        main.ShowAd();
                    }
                    else if (channelType == DramaConfig.Youtube.channelType)
                    {
                        main.SetSelectedChannelInfo("", channelName, "");

                        if (channelName != "")
                        {
                            main.currentDrama = new Drama();
                            main.currentDrama.dramaTitle = channelName;
                            main.currentDrama.dramaEpisode = "";
                        }
                    }
                    else if (channelType == DramaConfig.GenericSite.channelType)
                    {
                        // ChannelType is set and the loading page shown even when channelName is
                        // empty. The Drama and the ad follow only when a name is present.
                        main.ChannelType = DramaConfig.GenericSite.channelType;
                        main.ShowLoadingPage(true);
                        if (channelName != "")
                        {
                            main.SetSelectedChannelInfo("", channelName, "");
                            main.currentDrama = new Drama();
                            main.currentDrama.dramaTitle = channelName;
                            main.currentDrama.dramaEpisode = "";
                            main.ShowAd();
                        }
                    }
                };

                main.RunOnUiThread(action);
            }
        }
    }

}
