/*
 * Keeps the main activity's fixed page paths and its ad, control-visibility, dialog, channel and
 * WebView plumbing. Three ad listeners share one protocol: when a full-screen ad closes they clear
 * isAdPlaying, resume the video and request the next ad. The show/hide helpers toggle player
 * controls between Visible and Gone. LoaderWebViewClient waits a set time after certain pages
 * finish and then hands their HTML to window.loader_obj.showSource. HelloWebViewClient blocks
 * navigations per ChannelType and watches every resource request for a stream address, latching it
 * into mainURL and then loading it, playing it or passing it to a per-site Handling method.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using A = Android.Appwidget;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net.Http;
using Xamarin.Essentials;
using Com.Adcolony.Sdk;
using Android.Media;

using Org.Json;
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Model;
using Android.Icu.Util;

using Android.Gms.Ads;
using Android.Text;
using SymeLio;

namespace SymeLio
{

    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Relative paths of the bundled pages and player, all under one webpage folder; they are
        /// public static, so other classes can refer to them without an activity instance.
        /// </summary>
        public static string loadingPage = "webpage/generic_loading.html";
        public static string homepageHTML = "webpage/homepage.html";
        public static string dramaPageHTML = "webpage/dramapage.html";
        public static string searchPageHTML = "webpage/search_page.html";
        public static string settingPageHTML = "webpage/setting_page.html";
        public static string OverscanGuideHTML = "webpage/overscan_detail.html";
        public static string channelSettingPageHTML = "webpage/channel_setting_page.html";
        public static string welcomePageHTML = "webpage/welcome_page.html";
        public static string userGuideTabletMobileHTML = "webpage/user_guide_tablet_mobile.html";
        public static string userGuideTVControllerHTML = "webpage/user_guide_tv_controller.html";
        public static string AllDramaPage = "webpage/alldrama.html";
        public static string hlsVideoPlayer = "webpage/hls_video_player.html";

        /// <summary>
        /// The same nav-source file name appears twice: once as a bundled relative path and once as
        /// a remote URL.
        /// </summary>
        public static string homepageNavSourceJson = "webpage/homepage_nav_source.json";
        public static string navSourceURL = "http://navsource.example/file/homepage_nav_source.json";

        /// <summary>
        /// User-facing hint that matches ChannelSelectionKeyListener, which switches channel on
        /// D-pad left and right.
        /// </summary>
        public static string ChannelSelectionGuideText = "Press left or right to switch channel";



        /// <summary>
        /// IronSource interstitial callbacks: only a successful show and a close change state. Load
        /// and show failures are ignored, so isAdPlaying keeps its previous value on failure.
        /// </summary>
        private class MyIronSourceInterstitialListener : Java.Lang.Object, Com.Ironsource.Mediationsdk.Sdk.IInterstitialListener
        {
            /// <summary>
            /// Back reference used to reach the activity's ad flag and playback methods from the
            /// SDK callbacks.
            /// </summary>
            MainActivity main;
            public MyIronSourceInterstitialListener(MainActivity m)
            {
                main = m;
            }
            public void OnInterstitialAdClicked()
            {
            }

            /// <summary>
            /// Clears the ad flag, resumes the paused video, then calls RequestAd so another ad is
            /// on hand for the next break.
            /// </summary>
            public void OnInterstitialAdClosed()
            {
                main.isAdPlaying = false;
                main.PlayVideo();
                main.RequestAd();
            }

            public void OnInterstitialAdLoadFailed(IronSourceError p0)
            {
            }

            public void OnInterstitialAdOpened()
            {
            }

            public void OnInterstitialAdReady()
            {
            }

            public void OnInterstitialAdShowFailed(IronSourceError p0)
            {
            }

            /// <summary>
            /// Marks an ad as on screen; the flag is cleared again only by OnInterstitialAdClosed.
            /// </summary>
            public void OnInterstitialAdShowSucceeded()
            {
                main.isAdPlaying = true;
            }
        }


        /// <summary>
        /// AdColony interstitial callbacks. A filled request is stored on the activity so it can be
        /// shown later, and opening and closing the ad toggle isAdPlaying around playback.
        /// </summary>
        private class MyAdColonyInterstitialListener : AdColonyInterstitialListener
        {
            MainActivity main;
            public MyAdColonyInterstitialListener(MainActivity m)
            {
                main = m;
            }

            public override void OnRequestFilled(AdColonyInterstitial ad)
            {
                // Overwrites any earlier stored ad with the newly filled one.
                main.adColonyInterstitial = ad;
            }

            public override void OnOpened(AdColonyInterstitial ad)
            {
                base.OnOpened(ad);
                main.isAdPlaying = true;
            }

            public override void OnClosed(AdColonyInterstitial ad)
            {
                base.OnClosed(ad);
                main.isAdPlaying = false;
                main.PlayVideo();
                main.RequestAd();
            }

            public override void OnExpiring(AdColonyInterstitial ad)
            {
                base.OnExpiring(ad);
                // Passing this listener again means the replacement ad reports to these same
                // callbacks.
                AdColony.RequestInterstitial(MainActivity.ADCOLONY_ZONE_ID, this);
            }

            public override void OnRequestNotFilled(AdColonyZone zone)
            {
                base.OnRequestNotFilled(zone);
            }
        }


        /// <summary>
        /// Google Mobile Ads listener. It never sets isAdPlaying to true; it only resets state and
        /// resumes playback when the ad closes.
        /// </summary>
        private class AdListener : Android.Gms.Ads.AdListener
        {
            MainActivity main;

            public AdListener(MainActivity main)
            {
                this.main = main;
            }

            public override void OnAdClosed()
            {
                main.isAdPlaying = false;
                main.PlayVideo();
                main.RequestAd();
                // The base call comes last, after the activity has already resumed playback.
                base.OnAdClosed();
            }


            public override void OnAdLoaded()
            {
                base.OnAdLoaded();
            }

            public override void OnAdFailedToLoad(int p0)
            {
                base.OnAdFailedToLoad(p0);
            }
        }

        public int videoJumpTime = 5;
        public string navSourceJson = "";
        public bool showLoading = true;
        /// <summary>
        /// Default values before any settings are applied: device type "HDTV" and language "en".
        /// </summary>
        public string Device = "HDTV";
        public string Language = "en";

        public int ScreenSize = 100;
        /// <summary>
        /// On TV, the settings button is relabelled "Captions" and shown only when toShow and
        /// hasCaption are both true, while the quality button follows toShow. On other devices, the
        /// settings button follows toShow and the quality button is always hidden. Example: on TV
        /// with hasCaption false and toShow true, settings is Gone and quality is Visible.
        /// </summary>
        public void ShowYoutubeControls(bool toShow)
        {
            if (isTV())
            {
                btnYoutubeSetting.Text = Translate("Captions");
                if (hasCaption && toShow)
                {
                    btnYoutubeSetting.Visibility = ViewStates.Visible;
                }
                else
                {
                    // Gone, not Invisible, so the hidden button also gives up its layout space.
                    btnYoutubeSetting.Visibility = ViewStates.Gone;
                }
                ShowQualitySetting(toShow);
            }
            else
            {
                ShowYoutubeSettingButton(toShow);
                ShowQualitySetting(false);
            }
        }

        public void ShowYoutubeSettingButton(bool toShow)
        {
            if (toShow)
            {
                btnYoutubeSetting.Visibility = ViewStates.Visible;
            }
            else
            {
                btnYoutubeSetting.Visibility = ViewStates.Gone;
            }
        }

        public void ShowQualitySetting(bool toShow)
        {
            if (toShow)
            {
                btnResolution.Visibility = ViewStates.Visible;
            }
            else
            {
                btnResolution.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows or hides the type spinner together with its label, so neither appears without the
        /// other.
        /// </summary>
        public void ShowDramaTypeControls(bool toShow)
        {
            if (toShow)
            {
                spnType.Visibility = ViewStates.Visible;
                tvwType.Visibility = ViewStates.Visible;
            }
            else
            {
                spnType.Visibility = ViewStates.Gone;
                tvwType.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Toggles btnBack.
        /// </summary>
        public void ShowDramaDetailButton(bool toShow)
        {
            if (toShow)
            {
                btnBack.Visibility = ViewStates.Visible;
            }
            else
            {
                btnBack.Visibility = ViewStates.Gone;
            }
        }

        public void ShowReloadButton(bool toShow)
        {
            if (toShow)
            {
                btnReload.Visibility = ViewStates.Visible;
            }
            else
            {
                btnReload.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The default argument means ShowSourceButton() with no argument shows the button.
        /// </summary>
        public void ShowSourceButton(bool toShow = true)
        {
            if (toShow)
            {
                btnSource.Visibility = ViewStates.Visible;
            }
            else
            {
                btnSource.Visibility = ViewStates.Gone;
            }
        }

        public void ShowScreenSizeButton(bool toShow = true)
        {
            if (toShow)
            {
                btnScreenSize.Visibility = ViewStates.Visible;
            }
            else
            {
                btnScreenSize.Visibility = ViewStates.Gone;
            }
        }

        public void ShowJumpToButton(bool toShow = true){
            if(toShow){
                btnJumpToTime.Visibility = ViewStates.Visible;
            }else{
                btnJumpToTime.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The year spinner and its label are toggled as a pair, like the type controls.
        /// </summary>
        public void ShowYearControls(bool toShow)
        {
            if (toShow)
            {
                spnYear.Visibility = ViewStates.Visible;
                tvwYear.Visibility = ViewStates.Visible;
            }
            else
            {
                spnYear.Visibility = ViewStates.Gone;
                tvwYear.Visibility = ViewStates.Gone;
            }
        }

        public void ShowLastEpButton(bool toShow)
        {
            if (toShow)
            {
                btnLastChapter.Visibility = ViewStates.Visible;
            }
            else
            {
                btnLastChapter.Visibility = ViewStates.Gone;
            }
        }

        public void ShowNextEpButton(bool toShow)
        {
            if (toShow)
            {
                btnNextChapter.Visibility = ViewStates.Visible;
            }
            else
            {
                btnNextChapter.Visibility = ViewStates.Gone;
            }
        }

        public int invisibleTime = 5;

        /// <summary>
        /// Button 1 goes in the positive slot and button 2 in the negative slot; each handler runs
        /// only for its own button. Cancelling the dialog with back or an outside tap raises
        /// CancelEvent instead, which hides the navigation bar again.
        /// </summary>
        public void ShowTwoChoicesAlert(string title, string message, string buttonMsg1, string buttonMsg2
                                                            , EventHandler<DialogClickEventArgs> handler1, EventHandler<DialogClickEventArgs> handler2)
        {
            var dialog = new Android.App.AlertDialog.Builder(this).Create();
            dialog.CancelEvent += Alert_CancelEvent;
            dialog.SetMessage(message);
            dialog.SetButton(buttonMsg1, handler1);
            dialog.SetButton2(buttonMsg2, handler2);
            dialog.SetTitle(title);
            dialog.Show();
        }

        /// <summary>
        /// Shared by both alert builders. A button press dismisses without cancelling, so this runs
        /// only on cancel, and the button handlers must restore the UI themselves.
        /// </summary>
        private void Alert_CancelEvent(object sender, EventArgs e)
        {
            HideNavigationbar();
        }

        /// <summary>
        /// Same as ShowTwoChoicesAlert, with a third handler in the neutral slot.
        /// </summary>
        public void ShowThreeChoicesAlert(string title, string message, string buttonMsg1, string buttonMsg2, string buttonMsg3
                                                            , EventHandler<DialogClickEventArgs> handler1, EventHandler<DialogClickEventArgs> handler2, EventHandler<DialogClickEventArgs> handler3)
        {
            var dialog = new Android.App.AlertDialog.Builder(this).Create();
            dialog.CancelEvent += Alert_CancelEvent;
            dialog.SetButton(buttonMsg1, handler1);
            dialog.SetButton2(buttonMsg2, handler2);
            dialog.SetButton3(buttonMsg3, handler3);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.Show();
        }

        /// <summary>
        /// Comma-separated channel list: a leading "default" entry, then each channel as name^1.
        /// </summary>
        public string Channels = "default,TWTV^1,HKTV^1,CNTV^1,USATV^1,Have8TV^1,DuonaoTV^1,TokensiteTV^1,TaijumiTV^1,Riju97TV^1,AnimeDaoTV^1,DramaCoolTV^1";
        public string navTo = "";
        /// <summary>
        /// An alpha of 1 means the blockers start fully opaque.
        /// </summary>
        public float topBlockerAlpha = 1f;
        public float bottomBlockerAlpha = 1f;

        public string curMode = "";


        /// <summary>
        /// Holds the channel list and the current channel name and positions. The indices start at
        /// 0 and the name at "". Nothing here keeps the indices inside the bounds of AllChannels or
        /// of a channel's VideoList.
        /// </summary>
        public class ChannelConfiguration
        {
            public List<Channel> AllChannels;
            public string currentChannel;
            public int currentChannelIndex;

            public int currentVideoIndex;

            public ChannelConfiguration()
            {
                AllChannels = new List<Channel>();
                currentChannel = "";
            }
        }

        /// <summary>
        /// One named channel and its ordered list of video strings, which starts empty.
        /// </summary>
        public class Channel
        {
            public string Title;
            public List<string> VideoList;

            public Channel(string title)
            {
                Title = title;
                VideoList = new List<string>();
            }
        }

        /// <summary>
        /// Key handler for the channel-selection popup. main has no constructor and must be
        /// assigned before the listener is attached, because every handled key goes through it.
        /// </summary>
        public class ChannelSelectionKeyListener : Java.Lang.Object, Android.Views.View.IOnKeyListener
        {
            public MainActivity main;

            public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                // Only key-down events are acted on; the matching key-up falls through and returns
                // false.
                if (keyCode == Keycode.DpadLeft && e.Action == KeyEventActions.Down)
                {
                    main.SwitchToLeftChannel();
                    return true;
                }
                else if (keyCode == Keycode.DpadRight && e.Action == KeyEventActions.Down)
                {
                    main.SwitchToRightChannel();
                    return true;
                }
                else if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
                {
                    // Returning true consumes Back, so it closes only the popup and not the
                    // activity.
                    main.ChannelSelectionPopup.Dismiss();
                    return true;
                }
                // Any other key is left for the view's default handling.
                return false;
            }
        }

        /// <summary>
        /// Result callback that discards whatever value the evaluated script returns.
        /// </summary>
        private class jsCallBack : Java.Lang.Object, IValueCallback
        {
            public void OnReceiveValue(Java.Lang.Object value)
            {
            }
        }

        /// <summary>
        /// WebView client for scraping pages. After a matching page finishes, DelayGetSource waits
        /// and then sends the page's HTML to window.loader_obj.showSource. The view is captured in
        /// OnPageStarted, so a page must start before any delayed read.
        /// </summary>
        public class LoaderWebViewClient : WebViewClient
        {
            Android.Webkit.WebView webview;
            public MainActivity main;
            /// <summary>
            /// Passed on only by the YouTube-featured and two live-TV branches of OnPageFinished;
            /// the other branches send the default "".
            /// </summary>
            public string callbackElementID;

            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, Android.Webkit.IWebResourceRequest request)
            {
                // Returning true cancels navigation to any URL containing this app scheme; every
                // other URL loads normally.
                if (request.Url.ToString().IndexOf("ggiptv://startapp") > -1)
                {
                    return true;
                }
                return false;
            }

            public override WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, IWebResourceRequest request)
            {
                if (request.Url.ToString().IndexOf("ggiptv://startapp") > -1)
                {
                    // Null tells the WebView to fetch the resource itself.
                    return null;
                }
                return base.ShouldInterceptRequest(view, request);
            }

            public override void OnReceivedSslError(Android.Webkit.WebView view, SslErrorHandler handler, SslError error)
            {
                // Cancelling aborts the load on any certificate error, so such pages never finish
                // loading.
                handler.Cancel();
            }

            public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
            {
                // Remembered for DelayGetSource, which runs after this callback has returned.
                webview = view;
                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);
                // The checks run in order and the first match returns, so the order sets the
                // delay. A URL that contains both the DubbedAnime domain and "/anime/" gets 10
                // seconds even if it also matches the AnimeDao check below. A URL matching nothing
                // is not scraped.
                if (url.IndexOf("youtube.com") > -1 && url.IndexOf("featured") > -1)
                {
                    DelayGetSource(5, url, callbackElementID);
                    return;
                }
                if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1 && url.IndexOf("/anime/") > -1)
                {
                    DelayGetSource(10, url);
                    return;

                }
                if (url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/anime/") > -1)
                {
                    DelayGetSource(5, url);
                    return;
                }
                if (url.IndexOf(DramaConfig.DubbedAnime.domainURL) > -1 && url.IndexOf("/browse/") > -1)
                {
                    DelayGetSource(5, url);
                    return;
                }
                if (url.IndexOf("iptv807.com/?tid=") > -1)
                {
                    DelayGetSource(3, url, callbackElementID);
                    return;
                }
                if (url.IndexOf("watchnewslive.tv") > -1)
                {
                    DelayGetSource(3, url, callbackElementID);
                    return;
                }
                if(url.IndexOf(DramaConfig.AnimeDao.channelType) > -1 && url.IndexOf("/animelist/") >-1)
                {
                    DelayGetSource(3, url);
                    return;
                }
                // The last check; no return is needed because nothing follows it.
                if (url.IndexOf(DramaConfig.DubbedAnime.searchURL) > -1)
                {
                    DelayGetSource(3, url);
                }
            }

            /// <summary>
            /// The delay is in seconds: 5 becomes 5 * 1000, formatted as "5000" and parsed to 5000
            /// ms. JSONObject.Quote turns the URL and element id into quoted JS string literals.
            /// The script reads whatever page the stored view holds once the wait ends, while url
            /// is still the one captured at finish.
            /// </summary>
            public async void DelayGetSource(double delaySeconds, string url, string callbackElementID = "")
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                webview.EvaluateJavascript("window.loader_obj.showSource(" + JSONObject.Quote(url) + ", document.getElementsByTagName('html')[0].innerHTML, " + JSONObject.Quote(callbackElementID) + ")", null);
            }
        }

        public partial class HelloWebViewClient : WebViewClient
        {
            int count;
            Android.Webkit.WebView webview;
            public MainActivity main;

            /// <summary>
            /// Latch for the current page. Null means no stream address has been caught yet. The
            /// intercept code sets it on its first match, and CheckUrlShouldBeOverrided uses it to
            /// block later navigation. For Dandanzan it holds the sentinel "stop" until the first
            /// .m3u8 replaces it.
            /// </summary>
            public string mainURL = null;

            bool startLoading;

            [Obsolete]
            public override WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, string url)
            {
                return base.ShouldInterceptRequest(view, url);
            }

            /// <summary>
            /// Both overloads route to the same check using the view's original URL, so newer and
            /// older WebView callbacks behave alike.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
            {
                string url = request.Url.ToString();
                return CheckUrlShouldBeOverrided(view.OriginalUrl, url);
            }

            [Obsolete]
            public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
            {
                return CheckUrlShouldBeOverrided(view.OriginalUrl, url);
            }

            private bool CheckUrlShouldBeOverrided(string originalURL, string url)
            {
                // A listing tile of these sites opens the app's drama page in place of the site's.
                if (main.ChannelType == DramaConfig.Maple8.DramaListingPageType && url.IndexOf("8maple") > -1)
                {
                    // ChannelType is switched before loading, so further clicks on the drama page
                    // no longer match this listing-page branch.
                    main.ChannelType = DramaConfig.Maple8.DramaPageType;
                    main.Get8mapleDramaPage(url, true);
                    return true;
                }
                if (main.ChannelType == DramaConfig.GimyTV.DramaListingPageType && url.IndexOf("vod-detail") > -1)
                {
                    main.ChannelType = DramaConfig.GimyTV.DramaPageType;
                    main.GetGimyTVDramaPage(url, "", true);
                    return true;
                }
                if (main.ChannelType == DramaConfig.tvb52.DramaListingPageType && url.IndexOf("vod-detail") > -1)
                {
                    main.ChannelType = DramaConfig.tvb52.DramaPageType;
                    main.GetTvb52DramaPage(url, true);
                    return true;
                }
                // For WebTV, Facebook links are blocked only once mainURL is set; before that they
                // load.
                if (main.ChannelType == DramaConfig.WebTV.channelType)
                {
                    if (mainURL != null && url.IndexOf("facebook") != -1)
                    {
                        return true;
                    }
                }
                if (main.ChannelType == DramaConfig.AnimeDao.channelType && mainURL != null && url != mainURL)
                {
                    return true;
                }
                // Compares the view's original URL, not the target URL, with mainURL. While a null
                // mainURL differs from a non-null original URL, every DramaCool navigation is
                // blocked.
                if (main.ChannelType == DramaConfig.DramaCool.channelType)
                {
                    if (originalURL != mainURL)
                    {
                        return true;
                    }
                }
                if (main.ChannelType == DramaConfig.GimyVod.channelType && mainURL != null && url != mainURL)
                {
                    return true;
                }
                // Blocks navigation only while the sentinel "stop" is in place; once a stream
                // address replaces it, this branch stops blocking.
                if (main.ChannelType == DramaConfig.Dandanzan.channelType && mainURL != null && mainURL == "stop")
                {
                    return true;
                }
                // Must stay above the next branch, which would otherwise block this streaming
                // page.
                if (main.ChannelType == DramaConfig.DubbedAnime.channelType && mainURL != null && url.IndexOf("anihdplay.com/streaming.php") > -1)
                {
                    return false;
                }
                if (main.ChannelType == DramaConfig.DubbedAnime.channelType && mainURL != null && url != mainURL)
                {
                    return true;
                }
                if (main.ChannelType == DramaConfig.Anihdplay.channelType && mainURL != null && url != mainURL)
                {
                    return true;
                }
                // Reached only when the earlier DramaCool branch passed, that is, when the
                // original URL equals mainURL; then any other target is blocked.
                if (main.ChannelType == DramaConfig.DramaCool.channelType && mainURL != null && url != mainURL)
                {
                    return true;
                }
                if (url.IndexOf(".xyz") > -1 || url.IndexOf("hap://") > -1)
                {
                    return true;
                }
                return false;
            }

            public override void OnReceivedSslError(Android.Webkit.WebView view, SslErrorHandler handler, SslError error)
            {
                handler.Cancel();
            }

            public override void OnLoadResource(Android.Webkit.WebView view, string url)
            {
                base.OnLoadResource(view, url);
            }

            /// <summary>
            /// Android calls this off the UI thread, so every write to mainURL and every WebView or
            /// player call is posted through RunOnUiThread. mainURL is read here but written later
            /// in the posted action, so requests arriving before that action runs can pass the same
            /// null check. The method always returns the base response, so it only observes
            /// requests and never replaces one.
            /// </summary>
            public override WebResourceResponse ShouldInterceptRequest(Android.Webkit.WebView view, IWebResourceRequest request)
            {
                string url = request.Url.ToString();
                if (mainURL == null && main.ChannelType == DramaConfig.DramaCool.channelType)
                {
                    // DramaCool: the first request containing either embed marker is loaded into
                    // the main WebView, and HandlingDramaCool follows.
                    if (url.IndexOf("asianembed.io") > -1
                        || url.IndexOf("streaming.php") > -1)
                    {
                        main.RunOnUiThread(() =>
                        {
                            mainURL = url;
                            main.webView.LoadUrl(url);
                            HandlingDramaCool();
                        });
                    }
                }
                if (mainURL == null && main.ChannelType == DramaConfig.duboku.channelType)
                {
                    // duboku: the stream is loaded straight into the WebView, and no Handling
                    // method is called.
                    if (url.IndexOf("m3u8") > -1)
                    {
                        main.RunOnUiThread(() =>
                        {
                            mainURL = url;
                            main.webView.LoadUrl(url);
                        });
                    }
                }
                if (mainURL == null && main.ChannelType == DramaConfig.olevod.channelType)
                {
                    // olevod and TangrenjieTV hand the stream to PlayHLSVideo instead of loading
                    // it in the WebView.
                    if (url.IndexOf("m3u8") > -1)
                    {
                        main.RunOnUiThread(() =>
                        {
                            mainURL = url;
                            main.PlayHLSVideo(url);
                            HandlingOlevod();
                        });
                    }
                }
                if (mainURL == null && main.ChannelType == DramaConfig.TangrenjieTV.channelType)
                {
                    if (url.IndexOf(".m3u8") > -1)
                    {
                        main.RunOnUiThread(() =>
                        {
                            mainURL = url;
                            main.PlayHLSVideo(url);
                            HandlingTangrenjieTV();
                        });
                    }
                }
                // Dandanzan posts every request, not just the first. The first creates a fresh
                // currentDrama and sets the "stop" sentinel. Each URL is then recorded once as
                // both key and value. Each .m3u8 that differs from mainURL is played. Example:
                // requests a.js, b.m3u8, b.m3u8: a.js creates the drama; the first b.m3u8 is
                // recorded and played; the second is skipped.
                if(main.ChannelType == DramaConfig.Dandanzan.channelType){
                    main.RunOnUiThread(() =>
                    {
                        if (mainURL == null)
                        {
                            main.currentDrama = new Drama();
                            main.currentDrama.dramaEpisodeSources = new Dictionary<string, string>();
                            mainURL = "stop";
                            main.ShowSourceButton(true);
                        }

                        if (main.currentDrama != null && !main.currentDrama.dramaEpisodeSources.ContainsKey(url))
                        {
                            main.currentDrama.dramaEpisodeSources.Add(url, url);
                        }
                        if (mainURL != url && url.IndexOf(".m3u8") > -1)
                        {
                            mainURL = url;
                            main.PlayHLSVideo(url);
                            HandlingDandanzan();
                        }
                    });
                }
                // Unlike most branches, this gate also opens when mainURL holds a different
                // address, so a later momovod stream can replace an earlier one.
                if (mainURL == null || mainURL != url)
                {
                    if (main.ChannelType == DramaConfig.momovodtv.channelType && url.IndexOf("m3u8") > -1)
                    {
                        string filePath = url;
                        if (url.IndexOf("?v=") > -1)
                        {
                            // Takes the text between "?v=" and "&next=", or to the end when no
                            // "&next=" follows. For "p?v=a.m3u8&next=2" this gives "a.m3u8".
                            filePath = main.GetInnerHTML(url, "?v=", "&next=");
                        }
                        else if (url.IndexOf("?url=") > -1)
                        {
                            // Same extraction as above, after "?url=":
                            // "p?url=a.m3u8&next=2" gives "a.m3u8".
                            filePath = main.GetInnerHTML(url, "?url=", "&next=");
                        }
                        main.RunOnUiThread(() =>
                        {
                            mainURL = filePath;
                            main.PlayHLSVideo(filePath);
                            HandlingMomovodTV();
                        });
                    }
                }
                if (mainURL == null && main.ChannelType == DramaConfig.DubbedAnime.channelType)
                {
                    // && binds tighter than ||, so each keyword counts only when non-empty. The
                    // empty checks matter because IndexOf("") returns 0, and an empty keyword
                    // would otherwise match every URL.
                    if (DramaConfig.DubbedAnime.videoSrcURLKeyword1 != "" && url.IndexOf(DramaConfig.DubbedAnime.videoSrcURLKeyword1) > -1 ||
                        DramaConfig.DubbedAnime.videoSrcURLKeyword2 != "" && url.IndexOf(DramaConfig.DubbedAnime.videoSrcURLKeyword2) > -1 ||
                        DramaConfig.DubbedAnime.videoSrcURLKeyword3 != "" && url.IndexOf(DramaConfig.DubbedAnime.videoSrcURLKeyword3) > -1 ||
                        DramaConfig.DubbedAnime.videoGenericSrc != "" && url.IndexOf(DramaConfig.DubbedAnime.videoGenericSrc) > -1 ||
                        url.IndexOf("lb.gogomovies.to/public/dist/index.html") > -1)
                    {
                        string filePath = url;
                        if (url.IndexOf("?v=") > -1)
                        {
                            filePath = "https:" + url.Substring(url.IndexOf("?v=") + 3, url.IndexOf("&title") - (url.IndexOf("?v=") + 3));
                        }
                        else if (url.IndexOf("?url=") > -1)
                        {
                            // Same extraction after "?url=", which is 5 characters long instead of
                            // 3.
                            filePath = "https:" + url.Substring(url.IndexOf("?url=") + 5, url.IndexOf("&title") - (url.IndexOf("?url=") + 5));
                        }
                        main.RunOnUiThread(() =>
                        {
                            mainURL = filePath;
                            main.webView.LoadUrl(filePath);
                            HandlingDubbedAnime();
                        });
                    }
                }
                // AnimeDao ignores playlist requests and loads the first .m3u8 or streaming.php
                // URL, passing that address to HandlingAnimeDao.
                if (mainURL == null && main.ChannelType == DramaConfig.AnimeDao.channelType && url.IndexOf("playlist.") == -1)
                {
                    if (url.IndexOf(".m3u8") > -1 || url.IndexOf("streaming.php") > -1)
                    {
                        string filePath = url;
                        main.RunOnUiThread(() =>
                        {
                            mainURL = filePath;
                            main.webView.LoadUrl(filePath);
                            HandlingAnimeDao(filePath);
                        });
                    }
                }
                if (mainURL == null && main.ChannelType == DramaConfig.Aniwave.channelType)
                {
                    if (url.IndexOf("m3u8") > -1)
                    {
                        main.RunOnUiThread(() =>
                        {
                            mainURL = url;
                            main.webView.LoadUrl(url);
                        });
                    }
                }
                if (mainURL == null && main.ChannelType == DramaConfig.Anihdplay.channelType)
                {
                    // Analytics requests are excluded. If videoGenericSrc is empty, IndexOf
                    // returns 0, so every other URL would match here.
                    if (url.IndexOf("google-analytics") == -1 &&
                        url.IndexOf(DramaConfig.DubbedAnime.videoGenericSrc) > -1)
                    {
                        main.RunOnUiThread(() =>
                        {
                            mainURL = url;
                            main.webView.LoadUrl(url);
                            HandlingAnihdplay();
                        });
                    }
                }
                // GimyVod: the first .m3u8 is loaded into the WebView and handed to
                // HandlingGimyVodPage.
                if (mainURL == null && main.ChannelType == DramaConfig.GimyVod.channelType && url.IndexOf(".m3u8") > -1)
                {
                    main.RunOnUiThread(() =>
                    {
                        mainURL = url;
                        main.webView.LoadUrl(url);
                        HandlingGimyVodPage();
                    });
                }
                return base.ShouldInterceptRequest(view, request);
            }

            /// <summary>
            /// After the given delay, if startLoading is still true, calls OnPageFinished itself.
            /// The one exception is the iptv807 "?tid=gt" page once IPTVChannelURLList already has
            /// entries.
            /// </summary>
            public async void StopLoading(int milliseconds, Android.Webkit.WebView webview, string url)
            {
                await Task.Delay(milliseconds);
                if (startLoading)
                {
                    if (url.IndexOf("iptv807.com/?tid=gt") > -1 && main.IPTVChannelURLList.Count != 0)
                    {
                        return;
                    }

                    OnPageFinished(webview, url);
                }
            }
        }
    }
}
