/*
 * Runs per-site page handlers for the nested WebView client: each Handling method schedules timed
 * actions such as injected scripts, synthetic taps, player starts and progress reporting against
 * the shared webview and the outer activity main. Most helpers here are async void, so a handler
 * returns at once and its steps run in the order of their delays, not the order of the calls, and
 * an exception thrown after an await never reaches the caller. State is shared through main:
 * ChannelType picks branches in StartPlayer, EndlessLoop and the guarded handlers, isTimerStart
 * keeps the progress loop alive, and timerCounter ends preloadIframeVideo.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;
using System.Threading.Tasks;
using CookieManager = Android.Webkit.CookieManager;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        public partial class HelloWebViewClient : WebViewClient
        {
            public void HandlingOlevod()
            {
                main.ShowLoadingPage(false, 10);
                // Starts one progress-reporting chain 6 seconds from now; see SetVideoEvent for
                // how it repeats.
                SetVideoEvent(6);
                ModifyElement(5);
                ModifyElement(10);
                
            }
            public void HandlingTangrenjieTV()
            {
                main.ShowLoadingPage(false, 15);
                SetVideoEvent(6);
                // Each SetVideoEvent call launches its own LoopVideoEvent chain, so these three
                // calls leave three 3-second loops running side by side, all stopped by the one
                // isTimerStart flag.
                SetVideoEvent(10);
                SetVideoEvent(20);
                ModifyElement(5);
                ModifyElement(10);
                ModifyElement(15);
                ModifyElement(20);
                ModifyElement(25);
                ModifyElement(30);

            }

            public void HandlingDandanzan()
            {
                main.ShowLoadingPage(false, 8);
                SetVideoEvent(6);
                // Called twice, at 5 and at 10.
                RemoveVideoControls(5);
                RemoveVideoControls(10);
            }

            /// <summary>
            /// Waits, then reports the first video's position once and hands the same script to
            /// LoopVideoEvent, which repeats it every 3 seconds.
            /// </summary>
            public async void SetVideoEvent(double delaySeconds)
            {
                // Milliseconds come from formatting and reparsing, so the product must be whole: 6
                // gives "6000" and 6000 ms, but 0.0015 would format as "1.5" and int.Parse would
                // throw.
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Set before the first report so the loop below passes its check; nothing here
                // sets it false, so the loop runs until main clears it.
                main.isTimerStart = true;
                // The script does nothing when the page has no video element; otherwise it passes
                // that element's currentTime and duration to window.local_obj.setLastWatchedTime.
                string script = "if(document.getElementsByTagName('video')[0]!=null){window.local_obj.setLastWatchedTime(document.getElementsByTagName('video')[0].currentTime, document.getElementsByTagName('video')[0].duration);}";
                webview.EvaluateJavascript(script, null);
                LoopVideoEvent(script);


            }
            /// <summary>
            /// Each call waits 3 seconds, re-runs the script and starts the next call without
            /// awaiting it, so the stack does not grow. The chain ends the first time isTimerStart
            /// is false at a check, and setting it true again later does not restart it.
            /// </summary>
            public async void LoopVideoEvent(string script)
            {
                await Task.Delay(3000);
                if (main.isTimerStart)
                {
                    webview.EvaluateJavascript(script, null);
                    LoopVideoEvent(script);
                }
            }
            public void HandlingTVBNews(bool firstTime)
            {
            }
            public void HandlingIPTV()
            {
                ModifyElement(2);
                ModifyElement(3);
                ModifyElement(4);
                 main.ShowLoadingPage(false, 6);
            }
            public void HandlingWebTV()
            {

                ModifyElement(2);
                ModifyElement(3);
                ModifyElement(7);
                ModifyElement(8);
                // The third argument passes the current ChannelType as read at call time.
                DelayRemoveWebAd(5, 1, main.ChannelType);
                main.ShowLoadingPage(false, 5);
                // StartPlayer reads ChannelType only when each delay ends, so these four calls can
                // take different branches if the channel changes in between.
                StartPlayer(7);
                StartPlayer(10);
                StartPlayer(15);
                StartPlayer(20);
                ModifyElement(10);
                ModifyElement(15);
                ModifyElement(20);
            }

            /// <summary>
            /// The later StartPlayer takes its "8maple" branch only if ChannelType is "8maple" by
            /// then, the value Handling8mapleDramaPage assigns.
            /// </summary>
            public void Handling8maple()
            {
                ModifyElement(24);
                main.ClickWebview(925, 20,25);
                StartPlayer(30);
                main.ShowLoadingPage(false, 28);
            }

            public void Handling999DramaPage()
            {
                main.ClickScreenADB(35, 1010, 9);

                main.ClickScreenADB(200, 200, 10);

                main.ShowLoadingPage(false, 7);

            }
            public void HandlingGimyTVDramaPage()
            {
                // Navigates the whole page to the source of the first iframe wider than 300 CSS
                // pixels; with no such iframe the page stays as it is.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){    if(e[i].offsetWidth>300){  window.location.href = e[i].src;break;}; }", null);
                main.ShowLoadingPage(false, 6);
            }

            public void HandlingGimyVodPage()
            {
                MaximizeVideo(5);
                MaximizeVideo(10);
                MaximizeVideo(15);
                main.ShowLoadingPage(false, 6);
                SetVideoEvent(6);

                RemoveVideoControls(4);
            }


            public void HandlingFoxNews()
            {
                ModifyElement(7);
                main.ShowLoadingPage(false, 7);

            }


            public void HandlingBigDramas()
            {
                // Returns early unless BigDramas is the active channel, so none of the timers
                // below start on other channels.
                if (main.ChannelType != DramaConfig.BigDramas.channelType)
                    return;

                ModifyElement(4);
                ModifyElement(8);
                ModifyElement(12);

                GenericStartPlayer(6);
                GenericStartPlayer(10);
                SetVideoEvent(6);
            }


            public void HandlingChinaqTV()
            {
                // The loop has no break, so each iframe carrying an allowfullscreen attribute
                // reassigns location.href in turn.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){    if(e[i].getAttribute('allowfullscreen')!=null){  window.location.href = e[i].src; }; }", null);

                ModifyElement(4);
                ModifyElement(8);
                SetVideoEvent(6);

                // On TV devices only, clicks the first video element 8 seconds later.
                if (main.isTV())
                    FocusVideoTag(8);
            }

            public void HandlingMihan()
            {
                GenericMaximizeVideo(2);
                GenericMaximizeVideo(4);

                main.ShowLoadingPage(false, 8);
                SetVideoEvent(7);
                GenericStartPlayer(6);

            }

            public void HandlingNunu()
            {
                GenericMaximizeVideo(2);
                GenericMaximizeVideo(4);

                main.ShowLoadingPage(false, 8);
                GenericStartPlayer(6);
            }

            public void HandlingDonaotv()
            {
                GenericMaximizeVideo(2);
                GenericMaximizeVideo(4);

                main.ShowLoadingPage(false, 8);
                // A third GenericMaximizeVideo call, at 8.
                GenericMaximizeVideo(8);
                SetVideoEvent(6);
                ModifyElement(10);
                ModifyElement(15);
                ModifyElement(20);

            }

            public void HandlingJumiTV()
            {
                GenericMaximizeVideo(2);
                GenericMaximizeVideo(4);

                main.ShowLoadingPage(false, 8);
                GenericMaximizeVideo(8);
            }

            public void HandlingMomovodTV()
            {
                main.ShowLoadingPage(false, 8);
                SetVideoEvent(6);
                ModifyElement(10);
                ModifyElement(15);

            }


            public void HandlingMomovodTV2()
            {
                GenericMaximizeVideo(2);
                GenericMaximizeVideo(4);

                main.ShowLoadingPage(false, 8);
                GenericMaximizeVideo(8);
                SetVideoEvent(6);
                ModifyElement(10);
                ModifyElement(15);
                ModifyElement(20);
            }
            public void HandlingIfsptv()
            {
                GenericMaximizeVideo(2);
                GenericMaximizeVideo(4);

                main.ShowLoadingPage(false, 6);
                GenericMaximizeVideo(8);
            }

            /// <summary>
            /// Only records the channel; "8maple" is the exact literal that StartPlayer compares
            /// against.
            /// </summary>
            public void Handling8mapleDramaPage()
            {
                main.ShowLoadingPage(false, 0);
                main.ChannelType = "8maple";
            }

            public void HandlingTaijumiDramaPage()
            {
                main.ShowLoadingPage(false, 0);
                main.ChannelType = "taijumi";
            }

            public void HandlingRiju97()
            {
                // Skips all steps unless riju97 is the active channel, which also makes the call
                // from preloadIframeVideo safe on other channels.
                if (main.ChannelType == DramaConfig.riju97.channelType)
                {
                    GotoRiju97VideoSrc();
                    HideUnusedButtons(DramaConfig.riju97.channelType, 120);
                    main.ShowLoadingPage(false, 6);
                    SetVideoEvent(6);
                }
            }


            public void GotoRiju97VideoSrc()
            {
                // Takes the first iframe that is wide or fullscreen-capable, has a non-empty src,
                // is not a direct child of the root element and mentions m3u8. It then sends
                // whatever follows "url=" to local_obj.gotoURL: "p?url=a.m3u8" gives "a.m3u8", and
                // with no "url=" indexOf gives -1, plus 4 is 3, so everything but the first three
                // characters is sent.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){   if((e[i].offsetWidth>300 || e[i].getAttribute('allowfullscreen')!=null) && e[i].src!='' && e[i].parentElement.tagName!='HTML' && e[i].src.indexOf('m3u8')!=-1){  let videoSrc = e[i].src.substring(e[i].src.indexOf('url=')+4);window.local_obj.gotoURL(videoSrc);break;};}", null);
            }

            public void HandlingHave8TV()
            {
                // && binds tighter than ||, so an iframe matches when its width is between 300 and
                // 900 or its src contains "youtube"; with no break, each match reassigns
                // location.href.
                webview.EvaluateJavascript("var efm = document.getElementsByTagName('iframe');for(i=0;i<efm.length;i++){    if(efm[i].offsetWidth>300 && efm[i].offsetWidth<900 || efm[i].src.indexOf('youtube')>-1){  window.location.href = efm[i].src;} }", null);

                ModifyElement(4);

                main.ShowLoadingPage(false, 5);
                SetVideoEvent(6);

                if (main.isTV())
                    FocusVideoTag(8);
            }



            /// <summary>
            /// Polls every 500 ms with a black full-screen cover over the page, trying to follow
            /// the fullscreen iframe, until main.timerCounter changes or about 40 passes have run.
            /// It then runs the channel-guarded handlers and lifts the cover 6 seconds later.
            /// </summary>
            public async void preloadIframeVideo(int counter, int internalCounter = 1)
            {
                await Task.Delay(500);

                // The id check keeps repeated passes from stacking covers; its very high z-index
                // keeps it above page content.
                webview.EvaluateJavascript("var blockerDiv = document.createElement('div');blockerDiv.id = 'blockerDiv';blockerDiv.setAttribute('style','background-color:black;position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999999');if(document.getElementById('blockerDiv')==null)document.body.appendChild(blockerDiv);", null);
                // Calls local_obj.increaseTimerCounter just before navigating, then stops at the
                // first match.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe'); for(i=0;i<e.length;i++){    if(e[i].getAttribute('allowfullscreen')!=null){ window.local_obj.increaseTimerCounter();window.location.href = e[i].src; break; }; };", null);


                // Incremented before the check, so starting from the default 1 the 40th pass
                // raises it to 41 and stops, after roughly 20 seconds of delays.
                internalCounter++;
                // The counter argument is the caller's snapshot; any change to main.timerCounter
                // ends the polling on the next pass.
                if (counter != main.timerCounter || internalCounter > 40)
                {
                    
                    // Both are called, but each acts only when ChannelType matches its own config
                    // value.
                    HandlingTokenSite();
                    HandlingRiju97();
                    await Task.Delay(6000);
                    // Removes the cover only after the 6-second wait, so the switch to the player
                    // stays hidden.
                    webview.EvaluateJavascript("document.getElementById('blockerDiv').remove();", null);
                    return;
                }

                preloadIframeVideo(counter, internalCounter);

            }
            public void HandlingTokenSite()
            {

                // Acts only for the tokensite channel, matching the guard style of HandlingRiju97.
                if (main.ChannelType == DramaConfig.tokensite.channelType)
                {
                    ModifyElement(5);
                    main.ShowLoadingPage(false, 5);
                    StartPlayer(5);
                    SetVideoEvent(6);
                    ModifyElement(15);
                }
            }

            public void PreloadTaijumi()
            {
                // Follows the first iframe whose width is strictly between 300 and 900.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){    if(e[i].offsetWidth>300 && e[i].offsetWidth<900){  window.location.href = e[i].src;break; }; }", null);

            }

            public void HandlingTaijumi()
            {
                main.ShowLoadingPage(false, 6);
                StartPlayer(5);
                SetVideoEvent(6);

                if (main.isTV())
                    FocusVideoTag(7);

                // "taijumi" is the same literal that HandlingTaijumiDramaPage stores in
                // ChannelType and that StartPlayer tests.
                HideUnusedButtons("taijumi", 120);

            }
            public void HandlingNowNews()
            {
                // Makes 18 calls, with arguments 2 through 19.
                for (int i = 2; i < 20; i++)
                    ModifyElement(i);

                StartPlayer(4);

                main.ShowLoadingPage(false, 6);
            }

            public void HandlingTvsbar()
            {
                ModifyElement(5);

                main.ShowLoadingPage(false, 8);

            }

            public void HandlingPumpkin()
            {
            }

            public void HandlingLiveTV()
            {
                ModifyElement(3);

                main.ShowLoadingPage(false, 3);

            }

            /// <summary>
            /// Adds an initial wait before EndlessLoop, which then uses its own per-step delay.
            /// </summary>
            public async void DelayedEndlessLoop(double delaySecondsToStart, double delaySeconds, int counter, string channelType="")
            {
                await Task.Delay(int.Parse((delaySecondsToStart * 1000).ToString()));
                EndlessLoop(delaySeconds, counter, channelType);
            }
            public async void DeleteCookie(string url = "", double delaySeconds = 0)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // An empty url skips the call, so the default arguments do nothing after the
                // delay.
                if (url != "")
                    CookieManager.Instance.SetCookie(url, "");
            }
            public async void ClearCookies(string domain, double delaySeconds = 0)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

                var cookieManager = CookieManager.Instance;
                // Each null check returns quietly, so a domain without cookies is a no-op.
                if (cookieManager == null) return;

                var cookies = cookieManager.GetCookie(domain);
                if (cookies == null) return;

                // GetCookie returns one "name=value; name2=value2" string, so ";" separates the
                // entries.
                var splitCookies = cookies.Split(";");
                if (splitCookies == null) return;

                foreach (var cookie in splitCookies)
                {
                    // Keeps only the name: "a=1; b=2" yields "a" and " b", trimmed to "b", and
                    // each is rewritten with an empty value and an expiry in the past.
                    var splitCookie = cookie.Split("=");
                    if (splitCookie[0] != null)
                        cookieManager.SetCookie(domain, (splitCookie[0].Trim() + "=; Expires=Wed, 31 Dec 1900 23:59:59 GMT"));
                }

            }
            public async void FocusVideoTag(double delaySeconds)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Clicks the first video element only if one exists.
                webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){  document.getElementsByTagName('video')[0].click(); }", null);
            }
            /// <summary>
            /// Waits, then chooses a start method from ChannelType as it stands after the delay,
            /// not when the call was made.
            /// </summary>
            public async void StartPlayer(double delaySeconds)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

                if (main.ChannelType == "youtube")
                    webview.EvaluateJavascript("document.getElementById('movie_player').click()", null);
                else if (main.ChannelType == "webtv")
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].play(); ", null);
                else if (main.ChannelType == DramaConfig.ChinaqTV.channelType)
                {
                    // Taps at a fixed point, then plays the video only once it reports a non-zero
                    // duration.
                    main.ClickWebview(80.5f, 992.5f, 0);

                    webview.EvaluateJavascript("var vdo=document.getElementsByTagName('video')[0];if(vdo.duration!=0)vdo.play(); ", null);
                }
                else if (main.ChannelType == DramaConfig.have8tv.channelType)
                    webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null &&document.getElementsByTagName('video')[0].duration!=0){ dp.play(); dp.controller.hide();} ", null);
                else if (main.ChannelType == DramaConfig.BigDramas.channelType)
                {
                    // BigDramas gets the tap only; its playback comes from GenericStartPlayer in
                    // HandlingBigDramas.
                    main.ClickWebview(80.5f, 992.5f, 0);
                }
                else if (main.ChannelType == DramaConfig.riju97.channelType)
                    webview.EvaluateJavascript("  document.getElementsByTagName('video')[0].play(); ", null);
                else if (main.ChannelType == DramaConfig.duonaolive.channelType)
                    return;
                else if (main.ChannelType == "taijumi")
                    webview.EvaluateJavascript("  document.getElementsByTagName('video')[0].play(); ", null);
                else if (main.ChannelType == "8maple")
                {
                    // Tap coordinates come from the current dramaConfig rather than fixed numbers.
                    main.ClickWebview(main.dramaConfig.playButtonX, main.dramaConfig.playButtonY, 0);
                } 
                else if (main.ChannelType == "gimytv")
                    webview.EvaluateJavascript("document.getElementsByClassName('plyr__control plyr__control--overlaid')[0].click()", null);
                else if (main.ChannelType == "now")
                    main.ClickWebview(1018, 919, 0);
                else if (main.ChannelType == DramaConfig.NekoMeowMeow.channelType)
                    main.ClickWebview(80.5f, 992.5f, 0);
                else if (main.ChannelType == DramaConfig.DramaCool.channelType)
                {
                    // Taps the centre, then near the top-right and top-left corners, in that
                    // order, then shows the source button.
                    main.ClickWebview(main.DeviceWidth / 2, main.DeviceHeight / 2, 0);
                    main.ClickWebview(main.DeviceWidth - 10, 10, 0);
                    main.ClickWebview(20, 10, 0);
                    main.ShowSourceButton(true);
                }
                else if (main.ChannelType == DramaConfig.DubbedAnime.channelType)
                {
                    // The result of isTV is unused here; playback is retried only while the user
                    // hasn't paused.
                    main.ClickWebview(main.DeviceWidth / 2, main.DeviceHeight / 2, 0);
                    main.isTV();
                    if (!main.userPaused)
                        GenericStartPlayer(1);
                }
                else if (main.ChannelType == DramaConfig.tokensite.channelType)
                    main.ClickWebview(main.DeviceWidth / 2, main.DeviceHeight / 2, 0);
                else if (main.ChannelType == DramaConfig.AnimeDao.channelType)
                {
                    // Honours userPaused, so a manual pause isn't overridden by a delayed start.
                    if(!(main.userPaused))
                        GenericStartPlayer(1);
                }
                else
                {
                    // Every unmatched channel gets the fixed tap followed by a generic play one
                    // second later.
                    main.ClickWebview(80.5f, 992.5f, 0);
                    GenericStartPlayer(1);
                }
                

            }
            public async void GenericStartPlayer(double delaySeconds)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

                // Plays the first video element only when it exists and its src is not null.
                webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null&&document.getElementsByTagName('video')[0].src!=null)document.getElementsByTagName('video')[0].play(); ", null);

            }

            public async void DisplayCaption(double delaySeconds)
            {
                
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Stops, and ends the repetition, as soon as the channel is no longer youtube when
                // a delay ends.
                if (main.ChannelType != "youtube") return;

                // A z-index of 4000 lifts the caption window above the 3000–3002 layers that
                // MaximizeYoutubePlayer gives the player.
                webview.EvaluateJavascript("if(document.getElementsByClassName('caption-window')[0]!=null)document.getElementsByClassName('caption-window')[0].style.zIndex='4000'", null);
             
                // Repeats every delaySeconds while the channel stays youtube.
                if (main.ChannelType == "youtube")
                    DisplayCaption(delaySeconds);
            }
            /// <summary>
            /// Calls ModifyElement(0) once per delay and stops when the channel is cleared or, if
            /// channelType was given, no longer matches it.
            /// </summary>
            public async void EndlessLoop(double delaySeconds, int counter = 1000, string channelType = "")
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Runs before the channel check, so the last pass still modifies once after the
                // channel changes.
                ModifyElement(0);

                if ( (main.ChannelType == "") || (channelType != "" &&  main.ChannelType != channelType))
                    return;


                // 9999 means no limit: the counter is never decremented, so only the channel check
                // ends the loop.
                if (counter == 9999)
                {
                    EndlessLoop(delaySeconds, counter, channelType);
                    return;
                }

                // With counter 3 the passes go 3→2, 2→1, 1→0, giving three ModifyElement calls; a
                // start of 0 or below never reaches 0 here, so only the channel check ends it.
                counter--;
                if (counter == 0)
                    return;

                EndlessLoop(delaySeconds, counter,channelType);




            }


            /// <summary>
            /// This int overload sends its tap straight to the webview; it is separate from
            /// main.ClickWebview, which the handlers above call.
            /// </summary>
            public async void ClickWebview(int x, int y, double delaySeconds)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

                // Sends a Down event and then an Up event at the same point, with down time and
                // event time of 1 and pressure 0.5, so the page receives one tap.
                webview.DispatchTouchEvent(MotionEvent.Obtain(1, 1, MotionEventActions.Down, Convert.ToSingle(x), Convert.ToSingle(y), 0.5f, 5, 0, 1, 1, 0, 0));
                webview.DispatchTouchEvent(MotionEvent.Obtain(1, 1, MotionEventActions.Up, Convert.ToSingle(x), Convert.ToSingle(y), 0.5f, 5, 0, 1, 1, 0, 0));

            }

            public async void MaximizeYoutubePlayer(double delaySeconds)
            {

                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

                // dramaConfig top, left, width and height are inserted as raw text into the CSS,
                // so they must already carry units.
                webview.EvaluateJavascript("document.getElementById('movie_player').setAttribute('style',  'position:fixed; top: " + main.dramaConfig.top + "; left: " + main.dramaConfig.left + "; width: " + main.dramaConfig.width + "; height: " + main.dramaConfig.height + ";z-index:3000');", null);

                webview.EvaluateJavascript("document.getElementsByClassName('html5-video-container')[0].setAttribute('style',  'position:fixed; top: " + main.dramaConfig.top + "; left: " + main.dramaConfig.left + "; width: " + main.dramaConfig.width + "; height: " + main.dramaConfig.height + ";z-index:3001');", null);
                // The outer player, its container and the video element get z-index 3000, 3001 and
                // 3002, so each layer sits above the one before.
                webview.EvaluateJavascript("document.getElementsByClassName('video-stream html5-main-video')[0].setAttribute('style',  'position:fixed; top: " + main.dramaConfig.top + "; left: " + main.dramaConfig.left + "; width: " + main.dramaConfig.width + "; height: " + main.dramaConfig.height + ";z-index:3002');", null);
      
            }
        }
            
    }
}
