/*
 * Routes each finished page load in the app's web view to the handling for the site or channel it
 * belongs to, then schedules delayed scripts, taps and player actions on that page. OnPageFinished
 * first sets the toolbar controls from the page title and the current channel type, then walks one
 * long else-if chain keyed on URL substrings and main.ChannelType, where the first matching branch
 * wins. Most branches update main.CurrentURL, recent-drama history, configuration or saved data,
 * then call one of the Handling methods below. Those handlers only queue timed work (delays given
 * in seconds), so the page keeps loading while the scripts and clicks land later. The view is
 * stored in the shared webview field so that this delayed work always runs against the most
 * recently finished view.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Xamarin.Essentials;
using System;
using Android.Webkit;
using Android.Graphics;
using System.Net.Http;
using Android.Widget;
using Android.Graphics.Drawables;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Org.Json;
using Android.Content.Res;
using Xamarin.Android.Net;
using Java.Interop;
using Android.Content.PM;

using WebView = Android.Webkit.WebView;

namespace SymeLio{
    public partial class MainActivity : AppCompatActivity{
        public partial class HelloWebViewClient : WebViewClient{
            /// <summary>
            /// Runs once per finished navigation. Control visibility is decided before the URL
            /// filters, so every page, including filtered ones, updates the toolbar. Only the first
            /// branch of the URL chain that matches does anything. Some branches match and
            /// deliberately do nothing, which also keeps those URLs out of every later branch.
            /// </summary>
            public override void OnPageFinished(WebView view, string url)
        	{
        		// Filled only by the three branches that pull an embedded address out of a "url="
        		// or "v=" query; elsewhere it stays empty.
        		string path = "";

                // These two channel types show the source button before the title checks, but a
                // page titled "Drama Page" hides it again further down, so the title rules take
                // precedence.
                if(main.ChannelType == DramaConfig.ChinaqTV.channelType){
                    main.ShowSourceButton(true);
                }

                if(main.ChannelType == DramaConfig.BigDramas.channelType){
                    main.ShowSourceButton(true);
                }

                // The first two titles are compared with their translated text and the rest with
                // literal strings. A page titled Home matches the empty branch and leaves every
                // control as it was.
                if(view.Title == main.Translate("Home")){
                }
                else if(view.Title == main.Translate("All Drama Listing Page")){
                    main.ShowDramaListingControls(true);
                }else if(view.Title == "Drama Page"){
                    main.ShowYearControls(false);
                    main.ShowDramaTypeControls(false);
                    main.ShowSourceButton(false);
                    main.ShowTabletControl(0);
                }else if(view.Title == "Welcome Page"){
                    main.ShowAllControls(false);
                }else if(main.ChannelType == ""){
                    main.ShowDramaControls(false);
                    main.ShowReloadButton(false);
                    main.ShowTabletControl(0);
                }else{
                    main.ShowYearControls(false);
                    main.ShowDramaTypeControls(false);
                }

                // The base call and the control updates above happen before the filters, so even
                // the filtered URLs get them.
                base.OnPageFinished(view, url);
                // Pages with this marker or a blank page stop here, leaving webview, count and
                // startLoading unchanged.
                if(url.IndexOf("kubola")>-1){
                    return;
                }
                if(url == "about:blank"){
                    return;
                }
                // Stored for the delayed helpers, which read the field and not their own argument
                // when their delay ends.
                webview = view;
        		// count rises on every page that passes the filters. firstTime is true only on the
        		// finish that brings it to 1, and HandlingYoutube uses it to choose its tap delay.
        		count++;
                startLoading = false;
        		bool firstTime = false;
        		if(count == 1){
        			firstTime = true;
        		}

                //Youtube
                if(url.IndexOf("youtube") > -1 && url.IndexOf("results") > -1){
                    // A search results page gets no further handling: after 10 seconds its HTML is
                    // sent to the page bridge with the type "youtube".
                    DelayGetSource(10, "youtube");
                    return;
                }
                // A playlist URL (one with "list=" but no "watch") goes to GetYoutubeListVideo and
                // stops. This test comes before the general youtube.com branch, which would
                // otherwise catch it.
                if(url.IndexOf("youtube.com") > -1 && url.IndexOf("watch") == -1 && url.IndexOf("list=") > -1){
                    main.GetYoutubeListVideo(url);
                    return;
                }
                else if(url.IndexOf("youtube.com") > -1 && url.IndexOf("youtube.com/embed") == -1){
                    // Any other non-embed youtube.com page is treated as playback: the URL is
                    // recorded, config refreshed and saved after the player scripts are scheduled.
                    main.CurrentURL = url;

                    main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                    main.ShowTabletControl(0);
                    HandlingYoutube(firstTime, url);
                    main.SaveData();
                }
                else if(url.IndexOf("youtube.com/embed") > -1){
                    // Caption hiding and the centre taps are scheduled for every embed URL. Only
                    // embed URLs with no "showinfo", "origin" or "policy" are treated as a new
                    // drama and added to history.
                    HandlingEmbeddedYoutube(2);
                    if(url.IndexOf("showinfo") > -1){

                    }else if(url.IndexOf("origin") == -1 && url.IndexOf("policy")==-1){
                        main.ShowDramaControls(true);
                        main.ShowDramaTypeControls(false);
                        main.ShowYearControls(false);
                        main.CurrentURL = url;
                        main.ShowTabletControl(0);
                        main.ShowLoadingPage(false, 1);
                        main.AddRecentDrama(url);

                        SetVideoEvent(5);
                    }
                }
                //End of Youtube
                else if(url.IndexOf("foxnews") > -1){
                    // This branch and the "liveTV" channel branch below record the URL, run their
                    // handler and then save, in that order.
                    main.CurrentURL = url;
                    main.ShowTabletControl(0);
                    HandlingFoxNews();
                    main.SaveData();
                }else if(main.ChannelType == "liveTV"){
                    main.CurrentURL = url;
                    main.ShowTabletControl(0);
                    HandlingLiveTV();
                    main.SaveData();
                }
                else if(url.IndexOf(DramaConfig.Dandanzan.domainURL)>-1 && url.IndexOf(".html")>-1 && url.IndexOf("type=dramapage")>-1){
                }else if(url.IndexOf(DramaConfig.Dandanzan.domainURL)>-1 && url.IndexOf(".html")>-1){
                }
                else if(url.IndexOf("iptv807.com/?tid=gt")>-1){
                    // The "tid=gt" test has to precede the general "tid=" test below, since
                    // "?tid=gt" also contains "?tid="; the two send the page HTML under different
                    // source types.
                    webview.EvaluateJavascript("window.local_obj.showSource('iptv', document.getElementsByTagName('html')[0].innerHTML)", null);
                }
                else if(url.IndexOf("iptv807.com/?tid=")>-1){
                    webview.EvaluateJavascript("window.local_obj.showSource('iptvList', document.getElementsByTagName('html')[0].innerHTML)", null);
                    main.ShowTabletControl(false);
                }
                else if(url.IndexOf("iptv807.com")>-1 && url.IndexOf("act=play")>-1){
                    main.CurrentURL = url;
                    // The channel type is forced to "iptv" and saved before HandlingIPTV runs.
                    main.ChannelType = "iptv";
                    main.SaveData();
                    main.ShowTabletControl(0);
                    HandlingIPTV();
                }
                else if(main.ChannelType == "webtv"){
                    // The USA TV site's channel pages (WebTV.nbc among them) play as web TV too.
                    if(url.IndexOf(DramaConfig.WebTV.domainURL) > -1 || url.IndexOf(DramaConfig.WebTV.domainURL2) > -1 || url.IndexOf(DramaConfig.WatchNewsLiveTV.domainURL) > -1){
                        // In the web TV channel, URLs outside the three listed domains match this
                        // branch and do nothing.
                        main.CurrentURL = url;
                        main.SaveData();
                        main.ShowTabletControl(0);
                        HandlingWebTV();
                    }
                }else if(main.ChannelType == "8maple"){
                    main.CurrentURL = url;
                    // The episode is looked up and the drama added to history only when a current
                    // drama exists; otherwise the URL, config and handler still run.
                    if(main.currentDrama!=null){
                        main.currentDrama.GetDramaEpisode(main.CurrentURL);
                        main.AddRecentDrama();
                    }
                    main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                    main.ShowTabletControl(0);
                    Handling8maple();
                }else if(main.ChannelType == "8mapleDramaPage"){
                    Handling8mapleDramaPage();
                }else if(main.ChannelType == "8mapleCategory"){
                    Handling8maple();
                }
                else if(main.ChannelType == "taijumiCategory"){

                }
                else if(main.ChannelType == "taijumi"){
                    // Play pages (both play markers) are recorded and preloaded; every other page
                    // in this channel goes to HandlingTaijumi.
                    if((url.IndexOf("taijumi")>-1 && url.IndexOf("taijuplay")>-1) || url.IndexOf("rijuplay")>-1){
                        main.AddRecentDrama(url);
                        main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                        main.ShowTabletControl(0);
                        PreloadTaijumi();
                    }else{
                        HandlingTaijumi();
                    }
                }
                else if(main.ChannelType == "taijumiPage"){

                }
                else if(url.IndexOf("chinaq")>-1 && url.IndexOf(".html")>-1){
                        // Matching the URL alone switches the channel to ChinaqTV, so the channel
                        // type follows the page even when a different one was selected.
                        main.ChannelType = DramaConfig.ChinaqTV.channelType;
                        main.ShowTabletControl(0);
                        main.ShowSourceButton(true);
                        main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                        HandlingChinaqTV();
                        // A URL without "#" is treated as a new page: it is recorded and its
                        // source fetched, and the player starts here only when WillChangeSource
                        // reports no pending change. A URL with "#" skips the lookup and starts
                        // the player straight away.
                        if(url.IndexOf("#")==-1){
                            main.CurrentURL = url;
                            main.AddRecentDrama(url);
                            main.GetChinaqVideoSource(main.CurrentURL);
                            main.ChangeVideoSource(6);
                            if(!main.WillChangeSource()){
                                main.ShowLoadingPage(false,8);
                                StartPlayer(7);
                            }
                        }else{
                            main.ShowLoadingPage(false,8);
                            StartPlayer(7);
                        }

                }else if(url.IndexOf(DramaConfig.have8tv.videoPageDomain)>-1 && url.IndexOf(".html")>-1){
                    // The channel type is taken from the URL and the loading page is shown before
                    // the URL is recorded and the handler runs.
                    main.ChannelType = DramaConfig.have8tv.channelType;
                    main.ShowLoadingPage(true);
                    main.CurrentURL = url;
                    main.AddRecentDrama(url);
                    main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                    main.ShowTabletControl(0);
                    HandlingHave8TV();
                    
                }
                else if(main.ChannelType == DramaConfig.tokensite.channelType){
                    // CurrentURL is not updated in this branch, so history gets whatever URL was
                    // current before this page, while the new url goes to GetDomain.
                    main.AddRecentDrama(main.CurrentURL);
                    main.ShowTabletControl(0);
                    main.GetDomain(url);
                }
                else if(main.ChannelType == DramaConfig.SmallDuck.channelType){
                    main.CurrentURL = url;
                    main.ShowTabletControl(0);
                    Handling999DramaPage();
                }
                else if(url.IndexOf("gimy.tv")>-1){
                    main.CurrentURL = url;
                    // Unlike the 8maple branch, this one uses main.currentDrama without checking
                    // for null, so a current drama must already exist when a matching page
                    // finishes.
                    main.currentDrama.episodeLink = url;
                    main.ShowTabletControl(0);
                    main.ChannelType = "gimytv";
                    HandlingGimyTVDramaPage();
                }
                else if(url.IndexOf("bigdramas")>-1 && url.IndexOf("html")>-1){
                    main.ShowTabletControl(0);
                    main.ChannelType = DramaConfig.BigDramas.channelType;
                    main.ShowSourceButton(true);
                    main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                    HandlingBigDramas();
                    // Same "#" rule as the ChinaqTV branch: a plain URL is recorded and its source
                    // fetched, while a URL with "#" goes straight to the player.
                    if(url.IndexOf("#")==-1){
                            main.CurrentURL = url;
                            main.AddRecentDrama(url);
                            main.GetBigDramasVideoSource(main.CurrentURL);
                            main.ChangeVideoSource(6);
                            if(!main.WillChangeSource()){
                                main.ShowLoadingPage(false,8);
                                StartPlayer(7);
                            }
                        }else{
                            main.ShowLoadingPage(false,8);
                            StartPlayer(7);
                        }

                }
                else if(url.IndexOf(DramaConfig.GimyVod.domainURL)>-1 && url.IndexOf("/play")>-1){
                }
                else if(url.IndexOf("news.now.com")>-1){
                    // This branch and the two after it set CurrentURL first and call SaveData
                    // last; the tvsbar branch does not update the tablet control.
                    main.CurrentURL = url;
                    HandlingNowNews();
                    main.SaveData();
                }
                else if(url.IndexOf("153mov.com/vodplay")>-1){
                    main.CurrentURL = url;
                    HandlingPumpkin();
                    main.ShowTabletControl(0);
                    main.SaveData();
                }
                else if(url.IndexOf("tvsbar.com")>-1){
                    main.CurrentURL = url;
                    HandlingTvsbar();
                    main.SaveData();
                }else if(main.ChannelType == DramaConfig.riju97.channelType && url.IndexOf(DramaConfig.riju97.domainURL+"vodplay")!=-1){
                    main.AddRecentDrama(main.CurrentURL);
                    main.ShowTabletControl(0);
                    HandlingRiju97();
                }
                else if(url.IndexOf(DramaConfig.duonaolive.dramaPageDomain)>-1 && url.IndexOf("/play")>-1){
                    // Play pages on this domain match whatever the current channel is. The broader
                    // channel-type test just below catches the channel's other pages.
                    main.CurrentURL = url;
                    main.dramaConfig.UpdateConfig(main.Device, main.ChannelType);
                    main.AddRecentDrama(url);
                    main.ShowTabletControl(0);
                    HandlingDuonaoLive();
                }
                else if(main.ChannelType == DramaConfig.duonaolive.channelType){
                    // On TV devices the first video's own controls are turned off. On other
                    // devices these pages get no handling.
                    if(main.isTV()){
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                    }
                }
                else if(url.IndexOf(DramaConfig.SelfHost.SelfHostURL)>-1 && (url.ToLower().IndexOf(".mp4")>-1 || url.ToLower().IndexOf(".m3u8")>-1 || url.ToLower().IndexOf(".ogg")>-1 || url.ToLower().IndexOf(".webm")>-1)){
                    // Self-hosted media is matched by extension after lowercasing, so ".MP4" and
                    // ".mp4" both match.
                    main.CurrentURL = url;
                    main.AddRecentDrama(url);
                    main.ShowTabletControl(0);
                    // HLS playlists are handed to PlayHLSVideo; the other formats are left to the
                    // page's own video element, with different event and control delays.
                    if(url.ToLower().IndexOf(".m3u8")>-1){
                        main.PlayHLSVideo(url);
                        SetVideoEvent(2);
                        RemoveVideoControls(2);
                        main.ShowLoadingPage(false, 2);
                    }else{
                        SetVideoEvent(0);
                        RemoveVideoControls(1);
                        main.ShowLoadingPage(false, 1);
                    }
                }
                else if(url.IndexOf("nekomeowmeow.com/")>-1){
                    // Only URLs whose second-to-last character is a digit are handled; for example
                    // ".../12/" has '2' there and passes, while ".../list/" has 't' and is
                    // ignored. The domain match ensures the URL is long enough to index.
                    if(Char.IsNumber(url[url.Length-2])){
                        main.ShowTabletControl(0);
                        main.ChannelType = DramaConfig.NekoMeowMeow.channelType;
                        HandlingNekoMeow();
                    }
                }
                else if(url == "https://animedao.to/"){
                    // An exact match on the home URL; the search and list pages below use
                    // substring tests and a shorter delay.
                    DelayGetSource(10, url);
                }
                else if(url.IndexOf(DramaConfig.AnimeDao.searchURL)>-1){
                    // For these three AnimeDao cases the URL itself is the source type, so the
                    // bridge receives the page HTML labelled with its address.
                    DelayGetSource(5, url);
                }
                else if(url.IndexOf(DramaConfig.AnimeDao.channelType)>-1 && url.IndexOf("/animelist/")>-1){
                    DelayGetSource(5, url);
                }
                else if(url.IndexOf(DramaConfig.AnimeDao.domainURL)>-1 && url.IndexOf("/view/")>-1){
                    // View pages only set state and show the loading page here; no AnimeDao
                    // handler is called from this branch.
                    main.ShowLoadingPage(true);
                    main.ChannelType = DramaConfig.AnimeDao.channelType;
                    main.CurrentURL = url;
                    main.SaveData();
                    main.AddRecentDrama(url);
                    main.ShowTabletControl(0);
                }
                else if(url.IndexOf(DramaConfig.Aniwave.videoPageURL)>-1){
                    HandlingAniwave();
                }
                else if(url.IndexOf(DramaConfig.Anihdplay.videoPageURL)>-1){
                }
                else if(url.IndexOf(DramaConfig.kantv.videoPageDomain)>-1 && url.IndexOf("/hanju/play/")>-1){
                    // The episode handling and the source lookup run together on play pages.
                    main.ShowTabletControl(0);
                    HandlingKanTV();
                    main.GetKantvVideoSrc(url);
                }else if(main.ChannelType == DramaConfig.kantv.channelType){
                    // Other pages in this channel get ModifyElement for every value from 3 to 19,
                    // which is 17 calls.
                    for(int i=3;i<20;i++){
                        ModifyElement(i);
                    }


                }
                else if((url.IndexOf(DramaConfig.duboku.videoPageDomain)>-1 || url.IndexOf("duboku.tv")>-1 || url.IndexOf("gboku.com")>-1) && url.IndexOf("/vodplay/")>-1){
                        // Play pages on any of the three duboku domain forms are handled alike.
                        main.CurrentURL = url;
                        main.SaveData();
                        main.AddRecentDrama(url);
                        main.ShowTabletControl(0);
                        HandlingDuboku();
                }
                else if(url.IndexOf(DramaConfig.jiehua.domainURL)>-1 && url.IndexOf("vodplay")>-1){
                        // The jiehua handler only hides the loading page.
                        main.CurrentURL = url;
                        main.SaveData();
                        HandlingJiehua();
                    }
                else if(url.IndexOf(DramaConfig.olevod.domainURL)>-1 && url.IndexOf("/vod/play/")>-1){
                }
                else if(main.ChannelType == DramaConfig.duboku.channelType){
                    // Non-play pages in the duboku channel get ModifyElement for 1 through 9.
                    for(int i=1;i<10;i++){
                        ModifyElement(i);
                    }
                }
                else if(url.IndexOf("media-tv.example")>-1 && url.IndexOf("privacy_policy")>-1){
                    // The privacy policy page is restyled for reading in the app: header and
                    // footer removed, larger text and a narrower content column.
                    webview.EvaluateJavascript("document.getElementById('header').remove();", null);
                    webview.EvaluateJavascript("document.getElementById('footer').remove();", null);
                    webview.EvaluateJavascript("document.getElementById('content').style.fontSize='20px';", null);
                    webview.EvaluateJavascript("document.getElementsByClassName('content-text')[0].style.width='90%';", null);
                    main.ShowLoadingPage(false, 2);
                }
                else if(main.ChannelType == DramaConfig.Mihan.channelType && url.IndexOf(DramaConfig.Mihan.channelType)>-1 && url.IndexOf("Player")>-1){
                    // Both the Mihan channel type and a "Player" URL containing that channel
                    // string are needed.
                    main.CurrentURL = url;
                    main.AddRecentDrama(url);
                    main.ShowTabletControl(0);
                    HandlingMihan();
                }
                else if(url.IndexOf("nunuyy.cc")>-1 && url.IndexOf(".html")>-1){
                    main.ShowTabletControl(0);
                    HandlingNunu();
                }
                else if(main.ChannelType == DramaConfig.donaotv.channelType && (url.IndexOf("v=") > -1 || url.IndexOf("url=")>-1)){
                    // The first hosting URL is played in place. Any other URL has its embedded
                    // address extracted and loaded directly, but only when that address starts
                    // with "http".
                    if(url.IndexOf("https://v.qq.com")>-1){
                        GotoVideoLocation(2);
                        GenericMaximizeVideo(6);
                    }else{
                        if(url.IndexOf("url=")>-1){
                            path = url.Substring(url.IndexOf("url=")+4);
                        }else if(url.IndexOf("v=")>-1){
                            path = url.Substring(url.IndexOf("v=")+2);
                        }
                        if(path.IndexOf("http") == 0){
                            webview.LoadUrl(path);
                        }
                    }
                    // ModifyElement runs for 10 and 15 whichever sub-branch ran.
                    ModifyElement(10);
                    ModifyElement(15);
                }else if(url.IndexOf(DramaConfig.donaotv.domainURL)>-1 && url.IndexOf("vod/play")>-1){
                    // Reached only when the donaotv player branch above did not match, i.e. the
                    // channel differs or the URL lacks "v=" and "url=".
                    main.CurrentURL = url;
                    main.AddRecentDrama(url);
                    main.SaveData();
                    main.ShowTabletControl(0);
                    HandlingDonaotv();
                }
                else if(main.ChannelType == DramaConfig.jumi.channelType && (url.IndexOf("v=") > -1 || url.IndexOf("url=")>-1) ){
                    // The jumi player pages have three cases: two hosting URLs are played in
                    // place, and anything else has its address extracted.
                    if(url.IndexOf("https://v.qq.com")>-1){
                        GotoVideoLocation(2);
                        GenericMaximizeVideo(6);
                        ModifyElement(6);
                    }else if(url.IndexOf("https://v.youku.com")>-1){
                        GenericMaximizeVideo(3);
                        ModifyElement(6);
                    }else{
                        if(url.IndexOf("url=")>-1){
                            path = url.Substring(url.IndexOf("url=")+4);
                        }else if(url.IndexOf("v=")>-1){
                            path = url.Substring(url.IndexOf("v=")+2);
                        }
                        path = path.Substring(0,path.IndexOf("m3u8")+4);
                        if(path.IndexOf("http") == 0){
                            webview.LoadUrl(path);
                            GenericMaximizeVideo(5);
                        }
                    }
                    ModifyElement(10);
                    ModifyElement(15);
                }
                else if(url.IndexOf("jumi.tv/play/")>-1 && url.IndexOf("next") == -1){
                    // Play pages whose URL contains "next" are not handled.
                    main.ShowTabletControl(0);
                    HandlingJumiTV();
                }
                else if(main.ChannelType == DramaConfig.momovodtv.channelType && (url.IndexOf("v=") > -1 || url.IndexOf("url=")>-1)){
                    // Same three-case extraction as the jumi branch, for the momovodtv channel.
                    if(url.IndexOf("https://v.qq.com")>-1){
                        GotoVideoLocation(2);
                        GenericMaximizeVideo(6);
                        ModifyElement(6);
                    }else if(url.IndexOf("https://v.youku.com")>-1){
                        GenericMaximizeVideo(3);
                        ModifyElement(6);
                    }else{
                        if(url.IndexOf("url=")>-1){
                            path = url.Substring(url.IndexOf("url=")+4);
                        }else if(url.IndexOf("v=")>-1){
                            path = url.Substring(url.IndexOf("v=")+2);
                        }
                        // Same cut as the jumi branch: the address keeps everything up to and
                        // including the first "m3u8".
                        path = path.Substring(0,path.IndexOf("m3u8")+4);
                        if(path.IndexOf("http") == 0){
                            webview.LoadUrl(path);
                            GenericMaximizeVideo(5);
                        }
                    }
                    ModifyElement(10);
                    ModifyElement(15);
                }
                else if(url.IndexOf(DramaConfig.momovodtv.domainURL)==0 && url.IndexOf("/play") > -1){
                }
                else if(url.IndexOf("ifsp.tv")>-1 && url.IndexOf("play")>-1){
                    main.ShowTabletControl(0);
                    // The channel type is set from the URL before the handler runs.
                    main.ChannelType = DramaConfig.ifsptv.channelType;
                    HandlingIfsptv();
                }
                else if(main.ChannelType == DramaConfig.GenericSite.channelType){
                    // Last in the chain, so a generic-site channel gets only URLs no earlier
                    // branch matched; it saves the URL, then schedules maximizing and a centre
                    // tap.
                    main.CurrentURL = url;
                    main.SaveData();
                    main.ShowTabletControl(0);
                    main.ShowDramaControls(false);
                    GenericMaximizeVideo(5);
                    main.ShowLoadingPage(false, 6);
                    GenericTouchCenter(6);
                }
        	}
            /// <summary>
            /// Waits, then taps the middle of the screen using half the device width and height.
            /// With the default 0 it taps after a zero delay.
            /// </summary>
            public async void GenericTouchCenter(double delaySeconds = 0){
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                main.ClickWebview(main.DeviceWidth/2, main.DeviceHeight/2, 0);
            }

            /// <summary>
            /// The seconds are turned into milliseconds through a string: 10 becomes "10000". The
            /// product must come out as a whole number for int.Parse to accept it, as 0.2 giving
            /// 200 does.
            /// </summary>
            public async void DelayGetSource(double delaySeconds, string type){
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // The type is placed inside a single-quoted script literal, so it must not contain
                // a single quote; OnPageFinished passes a whole URL here.
                webview.EvaluateJavascript("window.local_obj.showSource('"+type+"', document.getElementsByTagName('html')[0].innerHTML)", null);
            }
        	
            /// <summary>
            /// Schedules player maximizing at six points in time. Unless the URL contains "dialog",
            /// it asks the page bridge to tap the centre when the first video has no source or is
            /// playing: after 6 on the first counted page, otherwise 4. It then starts a
            /// long-running loop keyed to the current channel.
            /// </summary>
            public void HandlingYoutube(bool firstTime, string url){
                
                MaximizeYoutubePlayer(0);
                MaximizeYoutubePlayer(1);
                MaximizeYoutubePlayer(2);
                MaximizeYoutubePlayer(5);
                MaximizeYoutubePlayer(6);
                MaximizeYoutubePlayer(7);
                if(url.IndexOf("dialog")==-1){
                    if(firstTime){
                        webview.EvaluateJavascript("var tempVideo = document.getElementsByTagName('video')[0];if(tempVideo!=null){window.local_obj.clickCenter( tempVideo.src=='' || !tempVideo.paused, 6); }", null);
                    }else{
                        webview.EvaluateJavascript("var tempVideo = document.getElementsByTagName('video')[0];if(tempVideo!=null){window.local_obj.clickCenter( tempVideo.src=='' || !tempVideo.paused, 4); }", null);
                    }
                }
                ModifyElement(4);
                DisplayCaption(0.2);
                main.ShowLoadingPage(false, 5);
                EndlessLoop(5,9999, main.ChannelType);
            }

            /// <summary>
            /// The helpers it calls are started without awaiting, so their delays run side by side
            /// from the end of this delay. Called with 2, captions are hidden about 3, 6, 10, 17,
            /// 22 and 32 seconds after the page finished.
            /// </summary>
            public async void HandlingEmbeddedYoutube(double delaySeconds){
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                GenericTouchCenter();
                HideYoutubeCaption(1);
                GenericTouchCenter(4);
                HideYoutubeCaption(4);
                HideYoutubeCaption(8);
                HideYoutubeCaption(15);
                HideYoutubeCaption(20);
                HideYoutubeCaption(30);
            }

            /// <summary>
            /// Sets every text track of the first video to hidden. If the page has no video, the
            /// script fails in the page and nothing changes.
            /// </summary>
            public async void HideYoutubeCaption(double delaySeconds){
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                webview.EvaluateJavascript("for(i=0;i<document.getElementsByTagName('video')[0].textTracks.length;i++){document.getElementsByTagName('video')[0].textTracks[i].mode ='hidden'};", null);
            }

            /// <summary>
            /// Adjusts elements, hides the loading page and starts the player in that order of
            /// delays.
            /// </summary>
            public void HandlingNekoMeow(){
                ModifyElement(5);
                main.ShowLoadingPage(false, 6);
                StartPlayer(7);
            }

            /// <summary>
            /// Does nothing unless the DramaCool channel is current. It then schedules nine centre
            /// taps every 2 seconds from 8 to 24, and three player starts at 15, 20 and 25.
            /// </summary>
            public void HandlingDramaCool(){
                if(main.ChannelType != DramaConfig.DramaCool.channelType){
                    return;
                }
                SetVideoEvent(8);
                main.ShowLoadingPage(false, 8);
                DelayRemoveWebAd(8,1, main.ChannelType);
                DelayedEndlessLoop(5, 1, 10, main.ChannelType);
                main.ClickCenter(8, DramaConfig.DramaCool.channelType); 
                main.ClickCenter(10, DramaConfig.DramaCool.channelType);
                main.ClickCenter(12, DramaConfig.DramaCool.channelType);
                main.ClickCenter(14, DramaConfig.DramaCool.channelType);
                main.ClickCenter(16, DramaConfig.DramaCool.channelType);
                main.ClickCenter(18, DramaConfig.DramaCool.channelType);
                main.ClickCenter(20, DramaConfig.DramaCool.channelType);
                main.ClickCenter(22, DramaConfig.DramaCool.channelType);
                main.ClickCenter(24, DramaConfig.DramaCool.channelType);

                GenericStartPlayer(15);
                GenericStartPlayer(20);
                GenericStartPlayer(25);
            }

            /// <summary>
            /// Cookies for the embed origin and both DramaCool domains are cleared first, at delay
            /// 0. Then maximizing runs for 0 through 6 and player starts at six delays.
            /// </summary>
            public void HandlingDramaCool2(){
                ClearCookies("https://embed.dramacool.movie", 0);
                ClearCookies(DramaConfig.DramaCool.domainURL, 0);
                ClearCookies(DramaConfig.DramaCool.newDomainURL, 0);
                for(int i=0;i<7;i++){
                    GenericMaximizeVideo(i);
                }
                DelayedEndlessLoop(5, 1, 10, main.ChannelType);
                SetVideoEvent(8);
                main.ShowLoadingPage(false, 8);
                StartPlayer(5);
                StartPlayer(7);
                StartPlayer(10);
                StartPlayer(15);
                StartPlayer(20);
                StartPlayer(30);
                DelayRemoveWebAd(8,1, main.ChannelType);
            }


            /// <summary>
            /// Guarded by the DubbedAnime channel type. Taps and player starts overlap in time, and
            /// control removal runs at 5, 10 and 15.
            /// </summary>
            public void HandlingDubbedAnime(){
                if(main.ChannelType != DramaConfig.DubbedAnime.channelType){
                    return;
                }
                main.ShowLoadingPage(false, 6);
                SetVideoEvent(8);
                DelayRemoveWebAd(6,1, main.ChannelType);
                DelayedEndlessLoop(6, 1, 20, main.ChannelType);
                main.ClickCenter(8, DramaConfig.DubbedAnime.channelType); 
                main.ClickCenter(10, DramaConfig.DubbedAnime.channelType);
                main.ClickCenter(12, DramaConfig.DubbedAnime.channelType);
                main.ClickCenter(14, DramaConfig.DubbedAnime.channelType);
                main.ClickCenter(16, DramaConfig.DubbedAnime.channelType);
                main.ClickCenter(20, DramaConfig.DubbedAnime.channelType);

                GenericStartPlayer(15);
                GenericStartPlayer(20);
                GenericStartPlayer(25);

                RemoveVideoControls(5);
                RemoveVideoControls(10);
                RemoveVideoControls(15);
            }

            /// <summary>
            /// Repeats video maximizing at 3, 10 and 20 ahead of the main handler.
            /// </summary>
            public void HandlingDubbedAnimePreload(){
                GenericMaximizeVideo(3);
                GenericMaximizeVideo(10);
                GenericMaximizeVideo(20);
            }
            /// <summary>
            /// Starts the player at each value from 7 to 12, six calls, with no channel check.
            /// </summary>
            public void HandlingDubbedAnime2(string url){
                DelayedEndlessLoop(4, 1, 20, main.ChannelType);
                main.ShowLoadingPage(false, 6);
                SetVideoEvent(8);
                for(int i=7;i<13;i++){
                    StartPlayer(i);
                }
                DelayRemoveWebAd(6,1, main.ChannelType);
            }

            /// <summary>
            /// Guarded by the AnimeDao channel type. A path containing "streaming" adds taps at
            /// every value from 6 to 30, 25 calls, plus three more player starts; a tap at 6 is
            /// already scheduled, so it occurs twice.
            /// </summary>
            public void HandlingAnimeDao(string filePath){
                if(main.ChannelType != DramaConfig.AnimeDao.channelType){
                    return;
                }
                DelayedEndlessLoop(8, 1, 20, main.ChannelType);
                DelayRemoveWebAd(8,1, main.ChannelType);
                main.ShowLoadingPage(false, 8);
                SetVideoEvent(8);
                GenericMaximizeVideo(5);
                GenericMaximizeVideo(10);
                GenericMaximizeVideo(15);
                GenericMaximizeVideo(20);
                main.ClickCenter(6, DramaConfig.AnimeDao.channelType);

                GenericStartPlayer(10);
                if(filePath.IndexOf("streaming")>-1){
                for(int i=6;i<31;i++){
                    main.ClickCenter(i, DramaConfig.AnimeDao.channelType);
                }
                GenericStartPlayer(15);
                GenericStartPlayer(20);
                GenericStartPlayer(25);
                }
                RemoveVideoControls(5);
                RemoveVideoControls(10);
                RemoveVideoControls(15);
            }

            /// <summary>
            /// Hides the loading page, taps the centre once and sets the video event.
            /// </summary>
            public void HandlingAniwave(){
                
                main.ShowLoadingPage(false, 3);
                main.ClickCenter(4, DramaConfig.Aniwave.channelType);
                SetVideoEvent(8);
            }
            
            /// <summary>
            /// Guarded by the Anihdplay channel type. It schedules a tap and an element change for
            /// each value from 6 to 19, 14 of each, then player starts every 5 from 15 to 30 and
            /// control removal every 5 from 5 to 25.
            /// </summary>
            public void HandlingAnihdplay(){
                if(main.ChannelType != DramaConfig.Anihdplay.channelType){
                    return;
                }
                main.ShowLoadingPage(false, 6);
                SetVideoEvent(10);
                DelayRemoveWebAd(6,1, main.ChannelType);
                DelayedEndlessLoop(6, 1, 20, main.ChannelType);
                for(int i=6;i<20;i++){
                    main.ClickCenter(i, DramaConfig.Anihdplay.channelType); 
                }
                for(int i=6;i<20;i++){
                    ModifyElement(i); 
                }

                GenericStartPlayer(15);
                GenericStartPlayer(20);
                GenericStartPlayer(25);
                GenericStartPlayer(30);
                RemoveVideoControls(5);
                RemoveVideoControls(10);
                RemoveVideoControls(15);
                RemoveVideoControls(20);
                RemoveVideoControls(25);
            }

            /// <summary>
            /// After a 4000 ms pause it scrolls the window to the top and scrolls the body into
            /// view, once the element, event and loading-page steps are already queued.
            /// </summary>
            public async void HandlingDuonaoLive(){
                ModifyElement(3);
                SetVideoEvent(4);
                main.ShowLoadingPage(false, 4);
                await Task.Delay(4000);
                webview.EvaluateJavascript("window.scrollTo(0, 0);", null);
                webview.EvaluateJavascript("document.body.scrollIntoView({'inline':'end'});", null);
            }

            /// <summary>
            /// Maximizes for 0 through 9, then changes elements for 7 through 19 after queuing a
            /// video source change.
            /// </summary>
            public void HandlingKanTV(){
                for(int i=0;i<10;i++){
                    GenericMaximizeVideo(i);
                }
                SetVideoEvent(5);
                main.ShowLoadingPage(false, 8);
                main.ChangeVideoSource(8);
                for(int i=7;i<20;i++){
                    ModifyElement(i);
                }
            }

            /// <summary>
            /// For each i from 2 to 9 it taps the horizontal centre at every 10 pixels from the
            /// bottom edge up to just below mid-height. With a height of 1000 that is j = 1000,
            /// 990, ..., 510: 50 taps per i and 400 in all.
            /// </summary>
            public void HandlingDuboku(){
                main.ShowLoadingPage(false, 5);
                for(int i=2;i<10;i++){
                    for(int j=main.DeviceHeight;j>main.DeviceHeight/2;j-=10){
                        main.ClickWebview(main.DeviceWidth/2, j, i);
                    }
                }
                SetVideoEvent(6);
                ModifyElement(5);
                ModifyElement(7);
                ModifyElement(10);
            }

            /// <summary>
            /// The jiehua page needs only the loading page hidden.
            /// </summary>
            public void HandlingJiehua(){
                main.ShowLoadingPage(false, 8);
            }
            
    	}
        
        
    }
    
}
