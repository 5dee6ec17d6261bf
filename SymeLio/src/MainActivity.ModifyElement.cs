/*
 * Adjusts whatever page the embedded WebView is showing for the current channel: after an optional
 * wait, it injects JavaScript that restyles, hides or removes elements so the player fills the
 * screen, or moves the page to the frame or video source that holds the stream. ModifyElement
 * reads main.ChannelType and runs one channel-specific branch, which can call the shared helpers
 * GenericMaximizeVideo, RemoveVideoControls and HideUnusedButtons. RemoveWebAd repeats itself on a
 * timer until the current channel type stops matching. Each method is async void, so callers start
 * it and cannot await it, and a thrown exception never reaches them.
 */
namespace SymeLio
{
    using Android.App;
    using Android.Content;
    using Android.Webkit;
    using Android.Net.Http;
    using Android.Util;
    using Android.Support.V7.App;
    using System.Threading.Tasks;

    public partial class MainActivity : AppCompatActivity
    {
        public partial class HelloWebViewClient : WebViewClient
        {
            /// <summary>
            /// Makes a C# string fit inside a single-quoted JavaScript literal, such as the
            /// translated labels set through innerHTML in ModifyElement.
            /// </summary>
            private static string EscapeJs(string value)
            {
                // Backslashes are doubled before quotes are escaped, so the backslashes added for
                // quotes are not doubled again. For example, it's becomes it\'s, and a\b becomes
                // a\\b. A null value gives an empty literal.
                return value == null ? "" : value.Replace("\\", "\\\\").Replace("'", "\\'");
            }
            /// <summary>
            /// Applies the DOM changes for main.ChannelType once the delay has passed. Each
            /// EvaluateJavascript call runs as its own script, so a call that throws because an
            /// element is missing does not stop the calls after it. The unguarded lookups in most
            /// branches rely on this.
            /// </summary>
            public async void ModifyElement(double delaySeconds)
            {
                // The delay is converted to milliseconds through a string, so delaySeconds * 1000
                // must format as a plain integer: 1.5 gives "1500" and a 1500 ms wait. A value of
                // 0 gives Task.Delay(0), which is already complete, so the method continues
                // straight away on the caller's thread.
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // The channel checks run in order and only the first match runs. Any channel type
                // not listed falls through to GenericMaximizeVideo(0) at the end.
                if (main.ChannelType=="youtube")
                {
                    // Paints the body black, so any area the enlarged player does not cover shows
                    // black.
                    webview.EvaluateJavascript("document.body.setAttribute('style', 'background-color:black;');", null);
               
                    // Each YouTube edit is guarded with a null check, so a missing element leaves
                    // the page unchanged instead of throwing.
                    webview.EvaluateJavascript("if(document.getElementById('header-bar')!=null)" +
                        "document.getElementById('header-bar').remove()", null);
                    webview.EvaluateJavascript("if(document.getElementsByTagName('header')[0]!=null)" +
                        "document.getElementsByTagName('header')[0].remove();", null);
                    // These four identical scripts each remove the current first
                    // ytm-item-section-renderer. Removing one moves the next into index 0, so up
                    // to four leading sections go, one per call.
                    webview.EvaluateJavascript("if(document.getElementsByTagName('ytm-item-section-renderer')[0]!=null)" +
                        "document.getElementsByTagName('ytm-item-section-renderer')[0].remove()", null);
                    webview.EvaluateJavascript("if(document.getElementsByTagName('ytm-item-section-renderer')[0]!=null)" +
                        "document.getElementsByTagName('ytm-item-section-renderer')[0].remove()", null);
                    webview.EvaluateJavascript("if(document.getElementsByTagName('ytm-item-section-renderer')[0]!=null)" +
                        "document.getElementsByTagName('ytm-item-section-renderer')[0].remove()", null);
                    webview.EvaluateJavascript("if(document.getElementsByTagName('ytm-item-section-renderer')[0]!=null)" +
                        "document.getElementsByTagName('ytm-item-section-renderer')[0].remove()", null);

                    // Pins the player control overlay to the full viewport, above the page, so it
                    // covers the whole screen.
                    webview.EvaluateJavascript("if(document.getElementById('player-control-overlay')!=null)" +
                        "document.getElementById('player-control-overlay').setAttribute('style'," +
                        "'position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999')", null);

                    // Removes the first element with class mealbar-promo-renderer, if there is
                    // one.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('mealbar-promo-renderer')[0]!=null)" +
                        "document.getElementsByClassName('mealbar-promo-renderer')[0].remove();", null);
   
                    // Removes the first menu-item-button inside the first dialog-container.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('dialog-container')[0]!=null" +
                        " &&document.getElementsByClassName('dialog-container')[0].getElementsByClassName('menu-item-button')[0]!=null)" +
                        " document.getElementsByClassName('dialog-container')[0].getElementsByClassName('menu-item-button')[0].remove();", null);
                    // This runs after the previous removal, so index 1 now points to what was the
                    // third button. Together the two calls remove the original first and third
                    // buttons.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('dialog-container')[0]!=null" +
                         " &&document.getElementsByClassName('dialog-container')[0].getElementsByClassName('menu-item-button')[1]!=null)" +
                        " document.getElementsByClassName('dialog-container')[0].getElementsByClassName('menu-item-button')[1].remove();", null);

                    // A class string with a space matches only elements that carry both classes.
                    // The button is hidden with display none and stays in the DOM.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('icon-button fullscreen-icon')[0]!=null)" +
                        "document.getElementsByClassName('icon-button fullscreen-icon')[0].style.display='none';", null);

                    webview.EvaluateJavascript("if(document.getElementsByClassName('icon-button player-settings-icon')[0]!=null)" +
                        "document.getElementsByClassName('icon-button player-settings-icon')[0].style.display='none';", null);

                    // Only the settings container is checked for null. If it has no element with
                    // class select, this script throws and the background is left unchanged.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('player-speed-settings')[0]!=null)" +
                        "document.getElementsByClassName('player-speed-settings')[0].getElementsByClassName('select')[0].style.backgroundColor='black';", null);
          
                    // Replaces the quality label with the translated text. EscapeJs keeps a quote
                    // in the translation from ending the JavaScript string.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('player-quality-label')[0]!=null)" +
                        "document.getElementsByClassName('player-quality-label')[0].innerHTML = '" + EscapeJs(main.Translate("Quality")) + "';", null);
              
                    // With captions, label 0 gets the Captions text. Without captions, index 9999
                    // finds no label, so setting innerHTML throws inside this script alone and the
                    // label is skipped.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('dialog-container')[0]!=null)" +
                        "document.getElementsByClassName('dialog-container')[0].getElementsByTagName('label')[" + (main.hasCaption ? "0" : "9999") + "].innerHTML = '" + EscapeJs(main.Translate("Captions")) + "';", null);
           
                    // The Speed label moves with the captions entry: it is label 2 when captions
                    // exist and label 1 when they do not.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('dialog-container')[0]!=null)" +
                        "document.getElementsByClassName('dialog-container')[0].getElementsByTagName('label')[" + (main.hasCaption ? "2" : "1") + "].innerHTML = '" + EscapeJs(main.Translate("Speed")) + "';", null);

                    // Replaces the playback-settings header with the translated text.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('player-settings-header')[0]!=null)" +
                        "document.getElementsByClassName('player-settings-header')[0].innerHTML = '" + EscapeJs(main.Translate("Playback Setting")) + "';", null);

                    
                    // Hides the always-shown progress bar container by setting display to none.
                    webview.EvaluateJavascript("if(document.getElementsByClassName('player-controls-pb cbox always-show')[0]!=null)" +
                        "document.getElementsByClassName('player-controls-pb cbox always-show')[0].style.display = 'none'", null);
                }
                else if (main.ChannelType == "iptv")
                {
                    // The player's parent is fixed full-screen at z-index 9998 with a black
                    // background. The player itself gets 9999 below, so it stays above its own
                    // container.
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.position='fixed'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.zIndex='9998'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.top='0px'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.width='100%'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.left='0px'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.height='100%'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').parentElement.style.backgroundColor='black'", null);
                    // object-fit cover makes the video fill the area and crops it rather than
                    // letterboxing it.
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.objectFit='cover'", null);

                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.position='fixed'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.zIndex='9999'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.top='0px'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.width='100%'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.left='0px'", null);
                    webview.EvaluateJavascript("document.getElementById('vstPlayer').style.height='100%'", null);

                    // On TV devices the native video controls are turned off on the first video
                    // element.
                    if (main.isTV())
                    {
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                    }

                }
                else if (main.ChannelType == "webtv")
                {
                    // Sends the whole page to the first iframe that allows fullscreen and whose
                    // src does not contain 'ads'. The loop breaks at the first match.
                    webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){" +
                        "    if( e[i].getAttribute('allowfullscreen')!=null &&" +
                        "       e[i].src.indexOf('ads')==-1 ){" +
                        "  window.location.href = e[i].src;break;}; }", null);
              
                    // Looks for the iframe titled 'Watch live Tv stream', starts navigating to its
                    // src and restyles it to cover the screen. The restyle runs on the current
                    // page before the navigation replaces it.
                    webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){" +
                        "    if( e[i].getAttribute('title')=='Watch live Tv stream' ) " +
                        "     {   window.location.href = e[i].src;" +
                        "          e[i].setAttribute('style'," +
                        "          'background-color:black;position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999999');break;" +
                        "      }; }", null);
 
                    // Puts the player and the first video at the full viewport with a very high
                    // z-index and a black background. If either element is missing, only that
                    // script fails.
                    webview.EvaluateJavascript("document.getElementById('player').setAttribute('style'," +
                       " 'background-color:black;position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999999;outline:none');", null);

                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].setAttribute('style'," +
                       " 'background-color:black;position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999999;outline:none');", null);
   
                    // Unmutes the first video element.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].muted=false;", null);
                    if (main.isTV())
                    {
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);

                    }
                }
                else if (main.ChannelType == "8maple")
                {
                   // Reaches into the document of the first child of #video and clicks the first
                   // child of #daojs. contentDocument is only available when the frame is
                   // same-origin; otherwise this script throws and the later calls still run.
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.contentDocument.getElementById('daojs').firstElementChild.click()", null);
                   webview.EvaluateJavascript("document.getElementsByClassName('search-text-div')[0].remove()", null);
                   // The #video container is fixed full-screen at z-index 9998, and its first
                   // child is placed at 9999 above it.
                   webview.EvaluateJavascript("document.getElementById('video').style.position='fixed'", null);
                   webview.EvaluateJavascript("document.getElementById('video').style.zIndex='9998'", null);
                   webview.EvaluateJavascript("document.getElementById('video').style.top='0px'", null);
                   webview.EvaluateJavascript("document.getElementById('video').style.width='100%'", null);
                   webview.EvaluateJavascript("document.getElementById('video').style.left='0px'", null);
                   webview.EvaluateJavascript("document.getElementById('video').style.height='100%'", null);
                   webview.EvaluateJavascript("document.getElementById('video').style.backgroundColor='black'", null);
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.style.position='fixed'", null);
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.style.zIndex='9999'", null);
                   // The main.dramaConfig values go straight into CSS, so each must be a complete
                   // CSS length such as 0px or 100%, with its unit.
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.style.top='" + main.dramaConfig.top + "'", null);
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.style.width='" + main.dramaConfig.width + "'", null);
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.style.left='" + main.dramaConfig.left + "'", null);
                   webview.EvaluateJavascript("document.getElementById('video').firstElementChild.style.height='" + main.dramaConfig.height + "'", null);
               }
                else if (main.ChannelType == "chinaqtv")
                {
                    // GenericMaximizeVideo(0) finishes its scripts before returning, because its
                    // zero delay is already complete. The body-position and scroll scripts are
                    // therefore queued after it.
                    GenericMaximizeVideo(0);
                    // Fixes the body in place and scrolls to the top, so the maximized video is
                    // not shifted by the page's scroll position.
                    webview.EvaluateJavascript("document.body.style.position='fixed';", null);
                    webview.EvaluateJavascript("window.scrollTo(0, 0);", null);
               }

                else if (main.ChannelType == "taijumi")
                {
                    // Places the first iframe using the configured top, left, width and height,
                    // with a very high z-index.
                    webview.EvaluateJavascript("document.getElementsByTagName('iframe')[0].setAttribute('style', " +
                         " 'position:fixed; top: " + main.dramaConfig.top +
                         "; left: " + main.dramaConfig.left +
                         "; width: " + main.dramaConfig.width +
                         "; height: " + main.dramaConfig.height + ";z-index:9999999999999');", null);
               }
                else if (main.ChannelType == DramaConfig.SmallDuck.channelType)
                {
                    // Same placement as the taijumi branch, applied to the first iframe.
                    webview.EvaluateJavascript("document.getElementsByTagName('iframe')[0].setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height + ";z-index:9999999999999 ');", null);
                }
                else if (main.ChannelType == "gimytv")
                {
                    // Removes the site's header, navigation, footer, search button and other extra
                    // elements. Each removal is its own script, so a missing element does not
                    // block the others.
                    webview.EvaluateJavascript("document.getElementById('headernav').remove();", null);
                    webview.EvaluateJavascript("document.getElementById('close-float-ad').remove();", null);
                    // Removes the current first iframe 20 times, which clears up to 20 iframes as
                    // each removal shifts the next one into index 0.
                    for (int i = 0; i < 20; i++)
                    {
                        webview.EvaluateJavascript("document.getElementsByTagName('iframe')[0].remove();", null);

                    }
                    webview.EvaluateJavascript("document.getElementById('footer-nav').remove();", null);
                    webview.EvaluateJavascript("document.getElementById('footernav').remove();", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('header')[0].remove();", null);
                    webview.EvaluateJavascript("document.getElementsByClassName('playadbox')[0].remove()", null);
                    webview.EvaluateJavascript("document.getElementsByClassName('m-search-button')[0].remove()", null);


                    // Once those elements are gone, places the plyrplayer element using the
                    // configured rectangle.
                    webview.EvaluateJavascript("document.getElementById('plyrplayer').setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        ";z-index:9999999999999 ');", null);


                }
                else if (main.ChannelType == "foxnews")
                {
                    // This site's player is the second iframe (index 1), not the first.
                    webview.EvaluateJavascript("document.getElementsByTagName('iframe')[1].setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        ";z-index:9999 ');", null);
                }
                else if (main.ChannelType == DramaConfig.BigDramas.channelType)
                {
                    // Picks the first iframe if its name attribute is missing or empty, and the
                    // second otherwise. It then passes that frame's src to
                    // window.local_obj.gotoURL instead of setting window.location itself.
                    webview.EvaluateJavascript("var firstFrame = document.getElementsByTagName('iframe')[0]; var secondFrame = document.getElementsByTagName('iframe')[1]; var finalFrame;" +
                            "if(firstFrame.getAttribute('name')==undefined || firstFrame.getAttribute('name')==''){finalFrame= firstFrame;}else{finalFrame=secondFrame;} window.local_obj.gotoURL(finalFrame.src);", null);

                    // Removes the first dplayer-controller element from the page.
                    webview.EvaluateJavascript("document.getElementsByClassName('dplayer-controller')[0].remove();", null);
                }
                else if (main.ChannelType == DramaConfig.GimyVod.channelType)
                {
                    // Places the first iframe using the configured rectangle at z-index 9999.
                    webview.EvaluateJavascript("document.getElementsByTagName('iframe')[0].setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        ";z-index:9999 ');", null);
                }
                else if (main.ChannelType == "now")
                {
                    // Blacks out the body, pins the liveVideo_html5_api element full-screen, then
                    // scrolls to the top-left.
                    webview.EvaluateJavascript("document.body.setAttribute('style', 'background-color:black;');", null);
                    webview.EvaluateJavascript("document.getElementById('liveVideo_html5_api').setAttribute('style'," +
                        " 'position:fixed;top:0px;left:0px;" +
                        "width:100%;height:100%;z-index:999999;outline:none;');", null);
                    webview.EvaluateJavascript("window.scrollTo(0, 0);", null);
                    // Scrolls the body into view aligned to its start horizontally, in addition to
                    // the scrollTo above.
                    webview.EvaluateJavascript("document.body.scrollIntoView({ 'inline':'start'});", null);
                }
                else if (main.ChannelType == "tvsbar")
                {
                    // Places the second iframe at 99% size, shifted to top -1px and left 5px,
                    // instead of the full viewport.
                    webview.EvaluateJavascript("document.getElementsByTagName('iframe')[1].setAttribute('style'," +
                     " 'position:fixed;top:-1px;left:5px;" +
                     "width:99%;height:99%;z-index:99999');", null);
                }
                else if (main.ChannelType == "liveTV")
                {
                    // Makes the first video full width and drops its controls attribute. On TV
                    // devices the controls property is also set to false.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].setAttribute('style', 'width:100%')", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].removeAttribute('controls')", null);
                    if (main.isTV())
                    {
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                    }
                }
                else if (main.ChannelType == DramaConfig.tokensite.channelType)
                {
                    // Removes the video_top and blockerDiv elements, then calls the page's own
                    // player.fullscreenService and clicks the video.
                    webview.EvaluateJavascript("document.getElementById('video_top').remove();", null);
                    webview.EvaluateJavascript("document.getElementById('blockerDiv').remove();", null);
                    // player here is an object defined by the page's own script. If the page has
                    // none, only this script fails.
                    webview.EvaluateJavascript("player.fullscreenService.requestFullScreen();", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].click();", null);
                    // HideUnusedButtons receives this channel's type and 120.
                    HideUnusedButtons(DramaConfig.tokensite.channelType, 120);
                }
                else if (main.ChannelType == DramaConfig.have8tv.channelType)
                {
                    // Only iframes wider than 300px get the configured placement, which leaves
                    // small frames where they are.
                    webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){" +
                        "if(e[i].offsetWidth>300){ e[i].setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        "; ')} };", null);
                    // The same rectangle is applied to the first video, its parent and its
                    // grandparent, so no enclosing box clips the enlarged video.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left:" + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        "; ');", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].parentElement.setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left:" + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        "; ');", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].parentElement.parentElement.setAttribute('style', " +
                        " 'position:fixed; top: " + main.dramaConfig.top +
                        "; left:" + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        "; ');", null);

                    // Clears the video's object-fit and border after the placement.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].style.removeProperty('object-fit');", null);

                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].style.border = 'none';", null);
                    HideUnusedButtons(DramaConfig.have8tv.channelType, 120);
                }
                else if (main.ChannelType == DramaConfig.riju97.channelType)
                {
                    // Hides the body's last child with display none. The statement appears twice
                    // within the same script.
                    webview.EvaluateJavascript("document.body.lastElementChild.setAttribute('style', 'display:none');document.body.lastElementChild.setAttribute('style', 'display:none')", null);
                    // Places the first video using the configured rectangle, then hides the first
                    // brde element.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].setAttribute('style', 'position:fixed; top: " + main.dramaConfig.top + "; left: " + main.dramaConfig.left + "; width: " + main.dramaConfig.width + "; height: " + main.dramaConfig.height + "; ');", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('brde')[0].setAttribute('style', 'display:none');", null);
                }
                else if (main.ChannelType == DramaConfig.duonaolive.channelType)
                {
                    // The configured rectangle, a high z-index and a black background are applied
                    // to #video, its first child and that child's first child, from the outside
                    // in.
                    webview.EvaluateJavascript("document.getElementById('video').setAttribute('style', " +
                       "'position:fixed; top: " + main.dramaConfig.top +
                       "; left: " + main.dramaConfig.left +
                       "; width: " + main.dramaConfig.width +
                       "; height: " + main.dramaConfig.height +
                       ";z-index:99999999;background-color:black;');", null);
                    webview.EvaluateJavascript("document.getElementById('video').firstElementChild.setAttribute('style', " +
                        "'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        ";z-index:99999999;background-color:black;');", null);
                    webview.EvaluateJavascript("document.getElementById('video').firstElementChild.firstElementChild.setAttribute('style', " +
                        "'position:fixed; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        ";z-index:99999999;background-color:black;');", null);
                    // Hides the body's last child only when it is not the video itself.
                    webview.EvaluateJavascript("if(document.body.lastElementChild.tagName!='VIDEO')document.body.lastElementChild.setAttribute('style', 'display:none'); ", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('brde')[0].setAttribute('style', 'display:none');", null);

                    // object-fit is cleared and then set to cover, so the video ends up covering
                    // its box.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].style.removeProperty('object-fit');", null);
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].style.objectFit='cover'", null);

                    // Removes the video's outline, then scrolls to the top and aligns the body to
                    // its end horizontally.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].style.outline = 'none';", null);
                    webview.EvaluateJavascript("window.scrollTo(0, 0);", null);
                    webview.EvaluateJavascript("document.body.scrollIntoView({'inline':'end'});", null);
                    // On TV devices the native video controls are turned off on the first video
                    // element.
                    if (main.isTV())
                    {
                        webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
                    }
                }
                else if (main.ChannelType == DramaConfig.NekoMeowMeow.channelType)
                {
                    // Uses the third iframe (index 2). If the page has fewer than three, the
                    // script throws and nothing changes.
                    webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');e[2].setAttribute('style', " +
                        " 'position:fixed;z-index:99999999999999; top: " + main.dramaConfig.top +
                        "; left: " + main.dramaConfig.left +
                        "; width: " + main.dramaConfig.width +
                        "; height: " + main.dramaConfig.height +
                        "; ');", null);
                }
                else if (main.ChannelType == DramaConfig.DramaCool.channelType)
                {
                    // Puts the first video full-screen, hides the list-server-more element and
                    // calls HideUnusedButtons with this channel and 120.
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].setAttribute('style'," +
                       "'background-color:black;outline:none;position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999999');", null);
                    webview.EvaluateJavascript("document.getElementById('list-server-more').style.display='none';", null);
                    HideUnusedButtons(main.ChannelType, 120);
                }
                else if (main.ChannelType == DramaConfig.DubbedAnime.channelType)
                {
                    webview.EvaluateJavascript("document.getElementsByTagName('video')[0].setAttribute('style'," +
                       "'background-color:black;outline:none;position:fixed;top:0px;left:0px;width:100%;height:100%;z-index:999999999');", null);
                    // Removes the first element that has both plyr__controls__item and
                    // plyr__control classes before hiding the server list.
                    webview.EvaluateJavascript("document.getElementsByClassName('plyr__controls__item plyr__control')[0].remove();", null);
                    webview.EvaluateJavascript("document.getElementById('list-server-more').style.display='none';", null);
                    HideUnusedButtons(main.ChannelType, 120);
                }
                else if (main.ChannelType == DramaConfig.AnimeDao.channelType)
                {
                    // Removes the first element with classes jw-controlbar and jw-reset, then
                    // hides the server list.
                    webview.EvaluateJavascript("document.getElementsByClassName('jw-controlbar jw-reset')[0].remove();", null);
                    webview.EvaluateJavascript("document.getElementById('list-server-more').style.display='none';", null);
                    HideUnusedButtons(main.ChannelType, 120);
                }
                else if (main.ChannelType == DramaConfig.Anihdplay.channelType)
                {
                    // HideUnusedButtons is the only step for this channel.
                    HideUnusedButtons(DramaConfig.Anihdplay.channelType, 120);
                }
                else if (main.ChannelType == DramaConfig.kantv.channelType)
                {
                    // GenericMaximizeVideo(0) and RemoveVideoControls(0) both finish their scripts
                    // before returning because their delays are zero. main.ShowSourceButton(true)
                    // runs between them.
                    GenericMaximizeVideo(0);
                    main.ShowSourceButton(true);
                    RemoveVideoControls(0);
                }
                else if (main.ChannelType == DramaConfig.duboku.channelType)
                {

                    // For duboku, donaotv, momovodtv, olevod and TangrenjieTV, the only change is
                    // turning off the first video's controls.
                    RemoveVideoControls(0);
                }
                else if (main.ChannelType == DramaConfig.donaotv.channelType)
                {

                    RemoveVideoControls(0);
                }
                else if (main.ChannelType == DramaConfig.momovodtv.channelType)
                {

                    RemoveVideoControls(0);
                }
                else if (main.ChannelType == DramaConfig.olevod.channelType)
                {

                    RemoveVideoControls(0);
                }
                else if (main.ChannelType == DramaConfig.TangrenjieTV.channelType)
                {

                    RemoveVideoControls(0);
                }

                else
                {
                    // Any other channel type gets the generic video maximize and iframe hand-off.
                    GenericMaximizeVideo(0);
                }
            }
            /// <summary>
            /// Turns off the controls of the first video element after the delay. If the page has
            /// no video, the script throws and nothing changes.
            /// </summary>
            public async void RemoveVideoControls(double delaySeconds = 0)
            {
                // Same integer-millisecond conversion as ModifyElement. A delay of 0 continues
                // without yielding.
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                webview.EvaluateJavascript("document.getElementsByTagName('video')[0].controls = false;", null);
            }
            /// <summary>
            /// Does two things: it pins the first video full-screen, then hands a suitable iframe's
            /// src to window.local_obj.gotoURL.
            /// </summary>
            public async void GenericMaximizeVideo(double delaySeconds = 0)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Guarded by a null check, so a page without a video skips the restyle.
                webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){document.getElementsByTagName('video')[0].setAttribute('style', " +
                    " 'position:fixed; top: 0px; left: 0px; " +
                    "width:100%; height: 100%; z-index:99999999;background-color:black;outline:none;');}", null);
                // An iframe qualifies if it is wider than 300px or allows fullscreen, has a
                // non-empty src, and its parent is not the html element. Only the first qualifying
                // iframe is handed over.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){" +
                    "   if((e[i].offsetWidth>300 || e[i].getAttribute('allowfullscreen')!=null) && e[i].src!='' && e[i].parentElement.tagName!='HTML'){" +
                    "  window.local_obj.gotoURL(e[i].src);break;};}", null);
            }
            /// <summary>
            /// Pins the first video full-screen like GenericMaximizeVideo, adds object-fit cover,
            /// and leaves iframes alone.
            /// </summary>
            public async void MaximizeVideo(double delaySeconds = 0)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                webview.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){document.getElementsByTagName('video')[0].setAttribute('style', " +
                    " 'object-fit:cover;position:fixed; top: 0px; left: 0px; " +
                    "width:100%; height: 100%; z-index:99999999;background-color:black;outline:none;');}", null);
             }
            /// <summary>
            /// Pins the first matching iframe that allows fullscreen to the full viewport.
            /// </summary>
            public async void GenericMaximizeIframe(double delaySeconds = 0,string extraCondition="")
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // extraCondition is pasted into the JavaScript if-expression right after the
                // allowfullscreen test. It must therefore begin with an operator, for example " &&
                // e[i].offsetWidth>300". An empty string adds nothing.
                webview.EvaluateJavascript("var e = document.getElementsByTagName('iframe');for(i=0;i<e.length;i++){" +
                    "   if( e[i].getAttribute('allowfullscreen')!=null  " +
                    (extraCondition != "" ? extraCondition : "" )+
                    " && e[i].src!='' && e[i].parentElement.tagName!='HTML'){" +
                    "   e[i].setAttribute('style', 'position:fixed; top: 0px; left: 0px; width:100%; height: 100%; z-index:99999999;background-color:black;outline:none;');break;};}", null);
            }
            /// <summary>
            /// Sends main.GotoVideoPage the stored mainURL, but only when it is non-empty and
            /// differs from the URL the WebView currently shows. This avoids reloading the same
            /// page.
            /// </summary>
            public async void GotoIframeVideoSrc(double delaySeconds = 0)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                if (mainURL != null && mainURL != "" && webview.Url != mainURL)
                {
                    main.GotoVideoPage(mainURL);
                }
            }
            /// <summary>
            /// Waits delaySeconds once, then starts the repeating RemoveWebAd, with intervalSec as
            /// its wait before each round.
            /// </summary>
            public async void DelayRemoveWebAd(double delaySeconds,double intervalSec,string channelType)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                RemoveWebAd(intervalSec, channelType);
            }
            /// <summary>
            /// Runs one hiding round after delaySeconds, then calls itself again. The new call is
            /// not awaited, so each round is a fresh fire-and-forget call that repeats every
            /// delaySeconds.
            /// </summary>
            public async void RemoveWebAd(double delaySeconds, string channelType = "")
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Hides the body's last child when it is an iframe, or when its style attribute
                // equals exactly 'display: block; !important'.
                webview.EvaluateJavascript("if(document.body.lastElementChild!=null&& document.body.lastElementChild.tagName=='IFRAME')document.body.lastElementChild.setAttribute('style', 'display:none');", null);
                webview.EvaluateJavascript("if(document.body.lastElementChild!=null&& document.body.lastElementChild.getAttribute('style')=='display: block; !important')document.body.lastElementChild.setAttribute('style', 'display:none');", null);

                // Hides every child of the html element other than HEAD and BODY.
                webview.EvaluateJavascript("for(let c of document.getElementsByTagName('html')[0].children){if(c.tagName!='BODY' && c.tagName!='HEAD' )c.setAttribute('style', 'display:none');}",null);
                // The rounds stop once the current channel differs from the one given. For
                // example, RemoveWebAd(2, "x") repeats about every 2 seconds until
                // main.ChannelType is no longer "x". An empty channelType never stops.
                if (channelType != "" && channelType != main.ChannelType)
                {
                    return;
                }
                // The same delay and channel type are passed on, so the interval and the stop rule
                // stay fixed for every round.
                RemoveWebAd(delaySeconds, channelType);
            }
            /// <summary>
            /// Navigates the page straight to the first video's src after the delay.
            /// </summary>
            public async void GotoVideoLocation(double delaySeconds=0)
            {
                await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
                // Navigates only when the src is non-empty and does not contain 'blob', since a
                // blob URL belongs to the page that created it. If there is no video, the script
                // throws and nothing happens.
                webview.EvaluateJavascript(@"
                if (
                    document.getElementsByTagName('video')[0].src!='' && 
                    document.getElementsByTagName('video')[0].src.indexOf('blob')==-1){ 
                    window.location.href=document.getElementsByTagName('video')[0].src;
                }

                ", null);
            }
            
        }
    }

}
