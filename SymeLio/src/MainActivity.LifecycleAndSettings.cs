/*
 * Adjusts the activity's controls for tablet and phone layouts, resets dropdown and playback
 * state, routes remote-control key presses, drives play and pause of the page video, and persists
 * settings in the default shared preferences. DispatchKeyEvent chooses its behaviour from the main
 * web view's page title. On listing and home pages it injects JavaScript that moves DOM focus.
 * During playback it maps keys to play/pause, seeking and control-bar actions. ToShowAdAfterPause
 * sets userPaused and starts a once-per-second async poll that shows an ad if the pause lasts long
 * enough. LoadSetting rebuilds the channel list from stored values, and SaveData writes the
 * current drama, viewed list and image details when the activity stops.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace SymeLio
{
    public partial class MainActivity : Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// Acts only on tablets whose DeviceHeight is above 1400. It moves tabletControlLayoutTop
        /// upward with a negative top margin of DeviceHeight minus 400. For example, a height of
        /// 1600 gives a top margin of -1200, while a height of 1400 or less leaves the margin as it
        /// was.
        /// </summary>
        public void SetTabletLayout(){
            if(!isTablet()){return;}
            if (DeviceHeight > 1400)
            {
                // The cast to MarginLayoutParams is needed to reach TopMargin. It throws
                // InvalidCastException if the parent layout supplies params without margins.
                ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)tabletControlLayoutTop.LayoutParameters;
                layoutParams.TopMargin = -(DeviceHeight - 400);
                // Assigning LayoutParameters back requests a new layout pass. Changing the params
                // object alone would not make the view move.
                tabletControlLayoutTop.LayoutParameters = layoutParams;
            }
        }
        /// <summary>
        /// Acts only on mobile devices. It shrinks the text, hides the spinners behind their
        /// labels, hides the quality controls and sets fixed pixel sizes and margins on the control
        /// panels.
        /// </summary>
        public void SetMobileLayout()
        {
            if (!isMobile()) { return; }
            // Only for English is the back button's label replaced. Other languages keep the text
            // the button already has.
            if (Language == "en")
            {
                btnBack.Text = "Detail";
            }

            // Each listed control is set to 12 scaled pixels, a unit that also follows the user's
            // system font-size setting.
            tvwType.SetTextSize(ComplexUnitType.Sp, 12);
            tvwYear.SetTextSize(ComplexUnitType.Sp, 12);
            btnLastChapter.SetTextSize(ComplexUnitType.Sp, 12);
            btnNextChapter.SetTextSize(ComplexUnitType.Sp, 12);
            btnRecentlyViewed.SetTextSize(ComplexUnitType.Sp, 12);
            btnBack.SetTextSize(ComplexUnitType.Sp, 12);
            tvwQuality.SetTextSize(ComplexUnitType.Sp, 12);
            btnChannel.SetTextSize(ComplexUnitType.Sp, 12);
            btnReload.SetTextSize(ComplexUnitType.Sp, 12);
            btnYoutubeSetting.SetTextSize(ComplexUnitType.Sp, 12);
            btnSource.SetTextSize(ComplexUnitType.Sp, 12);
            txtHeaderText.SetTextSize(ComplexUnitType.Sp, 12);
            btnResolution.SetTextSize(ComplexUnitType.Sp, 12);
            btnScreenSize.SetTextSize(ComplexUnitType.Sp, 12);
            btnJumpToTime.SetTextSize(ComplexUnitType.Sp, 12);
            btnHome.SetTextSize(ComplexUnitType.Sp, 12);
            // The spinners stay in the layout but are narrowed to 1 pixel wide. Their labels take
            // the taps and forward them with PerformClick, which opens the spinner's dropdown.
            ViewGroup.LayoutParams viewParams = spnChannel.LayoutParameters;
            viewParams.Width = 1;
            spnChannel.LayoutParameters = viewParams;
            viewParams = spnYear.LayoutParameters;
            viewParams.Width = 1;
            spnYear.LayoutParameters = viewParams;
            // The handler is added with +=, not assigned. Each call of this method therefore
            // attaches one more handler, and a tap runs all of them.
            tvwYear.Click += (s, e) => { ShowTabletControl(); spnYear.PerformClick(); };
            viewParams = spnType.LayoutParameters;
            viewParams.Width = 1;
            spnType.LayoutParameters = viewParams;
            tvwType.Click += (s, e) => { ShowTabletControl(); spnType.PerformClick(); };
            // The chained assignment gives both views the same value. Gone also removes the space
            // they took in the layout.
            tvwQuality.Visibility = spnQuality.Visibility = ViewStates.Gone;
            // These heights are raw pixels, not density-independent units, so the panels are 250
            // and 200 pixels tall on any screen density.
            viewParams = tabletControlLayout.LayoutParameters;
            viewParams.Height = 250;
            tabletControlLayout.LayoutParameters = viewParams;
            viewParams = tabletControlLayoutTop.LayoutParameters;
            viewParams.Height = 200;
            tabletControlLayoutTop.LayoutParameters = viewParams;
            // This uses the same cast as in SetTabletLayout, but here the top margin is a fixed
            // -550 rather than being derived from DeviceHeight.
            ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)tabletControlLayoutTop.LayoutParameters;
            layoutParams.TopMargin = -550;
            tabletControlLayoutTop.LayoutParameters = layoutParams;
        }
        /// <summary>
        /// Maps defaultResolution to a spinner position: 360 to 1, 480 to 2, 720 to 3 and 1080 to
        /// 4. Any other value, including 0, returns without changing the current selection.
        /// Position 0 is the one ResetDropDown selects.
        /// </summary>
        public void SetDefaultResolution()
        {
            if (defaultResolution == 360)
            {
                spnQuality.SetSelection(1);
                return;
            }
            if (defaultResolution == 480)
            {
                spnQuality.SetSelection(2);
                return;
            }
            if (defaultResolution == 720)
            {
                spnQuality.SetSelection(3);
                return;
            }
            if (defaultResolution == 1080)
            {
                spnQuality.SetSelection(4);
                return;
            }
        }
        /// <summary>
        /// Returns all four spinners to their first item and then reapplies the full type list from
        /// DramaConfig.dramaTypes.
        /// </summary>
        public void ResetDropDown()
        {
            spnChannel.SetSelection(0);
            spnYear.SetSelection(0);
            spnQuality.SetSelection(0);
            spnType.SetSelection(0);
            SetDramaType(DramaConfig.dramaTypes);
        }
        /// <summary>
        /// Clears the state tied to the current drama. With ChannelType empty, isPlayingVideo
        /// returns false, so on TV the D-pad and media keys stop seeking or pausing until a channel
        /// is set again.
        /// </summary>
        public void ResetAll()
        {           
            LastWatchedTime = "";
            StopSetInterval();
            ResetScreenSize();
            ResetBlockerConfig();
            Resolution = 0;
            DramaPage = "";
            ChannelType = "";
            currentDrama = null;
            txtHeaderText.Text = "";

        }
        /// <summary>
        /// Marks the timer stopped and clears the pause flag and last watched time. It also
        /// increments timerCounter, so the counter's value differs from any value read before this
        /// call.
        /// </summary>
        public void StopSetInterval(double delaySeconds = 0)
        {
            isTimerStart = false;
            userPaused = false;
            timerCounter++;
            LastWatchedTime = "";
            ResetCurMinSec(); 
        }
        /// <summary>
        /// Scans recentDrama for an entry that contains both the episode and dramaPage as
        /// substrings and has at least seven caret-separated fields, then takes field 6. For
        /// example, "a^b^c^d^e^f^12:30" splits into 7 parts and gives "12:30". The loop stops early
        /// only when currentDrama's link equals dramaPage. Otherwise later matches overwrite
        /// earlier ones, so the last matching entry wins.
        /// </summary>
        public void  SetLastWatchedTimeFromRecent(string episode,  string channelType, string dramaPage)
        {
            // Clearing the time first means that when no entry matches, it ends up empty rather
            // than holding a previous drama's time.
            LastWatchedTime = "";
            foreach (string entry in recentDrama)
            {
                if (entry.Contains(episode) && entry.Contains(dramaPage)&& entry.Split("^").Length > 6)  {
                    LastWatchedTime =  entry.Split("^")[6];
                    // Only when this check passes is the time copied into currentDrama. A null or
                    // different current drama keeps only the field value.
                    if(currentDrama != null && currentDrama.dramaLink == dramaPage)
                    {
                        currentDrama.lastWatchedTime = LastWatchedTime;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Works like the last-watched lookup, but takes field 7, so entries need at least eight
        /// fields. Nothing is set unless currentDrama's link equals dramaPage and the field is
        /// non-empty. An empty source lets the loop go on to later entries.
        /// </summary>
        public void SetLastWatchedVideoSourceFromRecent(string episode, string channelType, string dramaPage)
        {
            foreach (string entry in recentDrama)
            {
                if (entry.Contains(episode) && entry.Contains(dramaPage) && entry.Split("^").Length > 7)
                {
                    string videoSource = entry.Split("^")[7];
                    if (currentDrama != null && videoSource !="" && currentDrama.dramaLink == dramaPage)
                    {
                        currentDrama.dramaEpisodeSource = videoSource;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Routes remote-control keys according to the main web view's title. It returns true when
        /// a key is consumed and otherwise passes the event to the base class, so normal focus
        /// movement and the back key still work. Several title checks compare against Translate
        /// output, so they depend on page titles matching the translated strings.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            bool hasHandled = false;
            // On the viewed-drama page, left and right move focus to the first child of the next
            // or previous sibling of the focused item's parent, then scroll it to the horizontal
            // centre. Only key-down actions are handled. Key-up events of the same keys fall
            // through to the base class.
            if (webView.Title != null && webView.Title == Translate("Viewed Drama") && webView.IsFocused && isTV())
            {
                if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadRight)
                {
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && (document.activeElement.className=='recently_viewed' || document.activeElement.className=='deleteThisView')){document.activeElement.parentElement.nextElementSibling.firstElementChild.focus();document.activeElement.scrollIntoView({ inline: 'center', behavior: 'auto' });}", null);
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadLeft)
                {
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && (document.activeElement.className=='recently_viewed' || document.activeElement.className=='deleteThisView')){document.activeElement.parentElement.previousElementSibling.firstElementChild.focus();document.activeElement.scrollIntoView({ inline: 'center', behavior: 'auto' });}", null);
                    hasHandled = true;
                }
            }
            else if (webView.Title != null && webView.Title == Translate("All Drama Listing Page") && webView.IsFocused && isTV())
            {
                if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadRight)
                {
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && document.activeElement.nextElementSibling!=null){document.activeElement.setAttribute('tabindex',-1);document.activeElement.nextElementSibling.setAttribute('tabindex', 1);document.activeElement.nextElementSibling.focus();document.activeElement.nextElementSibling.nextElementSibling.scrollIntoView();}", null);
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadLeft)
                {
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && document.activeElement.previousElementSibling!=null && document.activeElement.previousElementSibling.className!='firstBlock'){document.activeElement.setAttribute('tabindex',-1);document.activeElement.previousElementSibling.setAttribute('tabindex', 1);document.activeElement.previousElementSibling.focus();document.activeElement.previousElementSibling.previousElementSibling.scrollIntoView();}", null);
                    hasHandled = true;
                }
            }
            else if (webView.Title != null && webView.Title.Contains("Home-") && webView.IsFocused && isTV())
            {
                // Titles containing "Home-" go straight to the base class and skip every check
                // below, including the playback and second web view handling. Because this test
                // comes first, such titles never reach the exact "Home" branch.
                return base.DispatchKeyEvent(e);
            }
            else if (webView.Title != null && webView.Title == Translate("Home") && webView.IsFocused && isTV())
            {
                if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadUp)
                {
                    // From a channel block, Up goes to the first block of the parent's second
                    // previous sibling, which is one row back. With no such sibling, focus goes to
                    // the section's highlighted channel nav item. Any unmatched case falls back to
                    // the nav-home element.
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && document.activeElement.className.indexOf('nav-menu')>-1 && document.getElementById('video-type-nav-items')!=null){document.activeElement.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('video-type-nav')>-1 && document.getElementById('nav-menu')!=null){document.getElementsByClassName('nav-menu-highlighted')[0].focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('channel-nav-item')>-1 && document.activeElement.previousElementSibling!=null){document.activeElement.previousElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('channel-nav-item')>-1 && document.activeElement.previousElementSibling==null){document.getElementsByClassName('video-type-nav-highlighted')[0].focus();}else if(document.activeElement!=null && document.activeElement.className=='channel-block' && document.activeElement.parentElement.previousElementSibling.previousElementSibling!=null && document.activeElement.parentElement.previousElementSibling.previousElementSibling.firstElementChild.className=='channel-block'){document.activeElement.parentElement.previousElementSibling.previousElementSibling.firstElementChild.focus();}else if(document.activeElement!=null && document.activeElement.className=='channel-block' && document.activeElement.parentElement.previousElementSibling.previousElementSibling==null  ){document.activeElement.parentElement.parentElement.parentElement.firstElementChild.getElementsByClassName('channel-nav-item-highlighted')[0].focus();}else if(document.activeElement!=null && document.activeElement.className=='deleteThisView' &&document.activeElement.previousElementSibling!=null){document.activeElement.previousElementSibling.focus();}else if (document.activeElement!=null && document.activeElement.className=='recently_viewed'){document.getElementsByClassName('nav-menu-highlighted')[0].focus();}else{document.getElementById('nav-home').focus();}", null);
                    return true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadDown)
                {
                    // From the video-type nav, Down builds a menu id from the highlighted id by
                    // removing "nav-" and appending "-menu": for example, "nav-x" becomes
                    // "x-menu". The nav menu leads to the highlighted video type if that bar is
                    // shown, and otherwise to the first viewed drama. There is no fallback case,
                    // so unmatched focus stays where it is.
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && document.activeElement.className.indexOf('nav-menu')>-1 && document.getElementById('video-type-nav-items')!=null && document.getElementById('video-type-nav-items').style.display!='none'){document.getElementsByClassName('video-type-nav-highlighted')[0].focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('nav-menu')>-1 &&document.getElementById('recentDramasContainer')!=null){document.getElementById('recentDramasContainer').firstElementChild.firstElementChild.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('video-type-nav')>-1){document.getElementById(document.getElementsByClassName('video-type-nav-highlighted')[0].id.replace('nav-','')+ '-menu').getElementsByClassName('channel-nav-item-highlighted')[0].focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('channel-nav-item')>-1 && document.activeElement.nextElementSibling!=null){document.activeElement.nextElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className=='channel-block' && document.activeElement.parentElement.nextElementSibling!=null &&document.activeElement.parentElement.nextElementSibling.nextElementSibling!=null && document.activeElement.parentElement.nextElementSibling.nextElementSibling.firstElementChild.className=='channel-block'){document.activeElement.parentElement.nextElementSibling.nextElementSibling.firstElementChild.focus();}else if(document.activeElement!=null && document.activeElement.className=='deleteThisView' &&document.activeElement.nextElementSibling!=null){document.activeElement.nextElementSibling.focus();}", null);
                    return true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadRight)
                {
                    // From a channel nav item, Right focuses the first element of the second child
                    // of every visible channels-container, so the first visible block ends up
                    // focused.
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && document.activeElement.className.indexOf('nav-menu')>-1 && document.activeElement.nextElementSibling!=null && document.activeElement.nextElementSibling.className.indexOf('nav-menu')>-1){document.activeElement.nextElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('video-type-nav')>-1 && document.activeElement.nextElementSibling!=null && document.activeElement.nextElementSibling.className.indexOf('video-type-nav')>-1){document.activeElement.nextElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('channel-nav')>-1){for(let container of document.getElementsByClassName('channels-container')){if(container.style.display!='none'){container.firstElementChild.nextElementSibling.firstElementChild.focus();} }}else if(document.activeElement!=null && document.activeElement.className=='channel-block' && document.activeElement.nextElementSibling!=null && document.activeElement.nextElementSibling.className=='channel-block'){document.activeElement.nextElementSibling.focus();}else if(document.activeElement!=null && (document.activeElement.className=='recently_viewed' || document.activeElement.className=='deleteThisView')){document.activeElement.parentElement.nextElementSibling.firstElementChild.focus();document.activeElement.scrollIntoView({ inline: 'center', behavior: 'auto' });}", null);
                    return true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadLeft)
                {
                    // From a channel nav item, Left returns to the highlighted video type. From
                    // the first channel block of a row, it returns to the section's highlighted
                    // channel nav item.
                    webView.EvaluateJavascript(@"if(document.activeElement!=null && document.activeElement.className.indexOf('nav-menu')>-1 && document.activeElement.previousElementSibling!=null && document.activeElement.previousElementSibling.className.indexOf('nav-menu')>-1){document.activeElement.previousElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('video-type-nav')>-1 && document.activeElement.previousElementSibling!=null && document.activeElement.previousElementSibling.className.indexOf('video-type-nav')>-1){document.activeElement.previousElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className=='channel-block' && document.activeElement.previousElementSibling!=null && document.activeElement.previousElementSibling.className=='channel-block'){document.activeElement.previousElementSibling.focus();}else if(document.activeElement!=null && document.activeElement.className.indexOf('channel-nav-item')>-1  ){document.getElementsByClassName('video-type-nav-highlighted')[0].focus();}else if(document.activeElement!=null && document.activeElement.className=='channel-block' && document.activeElement.previousElementSibling==null ){document.activeElement.parentElement.parentElement.parentElement.firstElementChild.getElementsByClassName('channel-nav-item-highlighted')[0].focus();}else if(document.activeElement!=null && (document.activeElement.className=='recently_viewed' || document.activeElement.className=='deleteThisView')){document.activeElement.parentElement.previousElementSibling.firstElementChild.focus();document.activeElement.scrollIntoView({ inline: 'center', behavior: 'auto' });}", null);
                    return true;
                }
            }
            // Playback keys apply only on TV while isPlayingVideo is true. Media keys act whatever
            // has focus, but the D-pad keys act only while the main web view has focus, so arrows
            // still move focus among the native controls.
            if (isTV() && isPlayingVideo())
            {
                if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.MediaPlayPause)
                {
                    VideoPlayPause();          
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.MediaFastForward)
                {
                    // videoJumpTime is the same seek step for the media keys and for D-pad left
                    // and right.
                    FastForward(videoJumpTime);
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.MediaRewind)
                {
                    Rewind(videoJumpTime);
                    hasHandled = true;
                }
                if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadUp && webView.IsFocused)
                {
                    // Up during playback opens the title control bar and moves focus from the
                    // video to the channel button.
                    ShowTitleControlbar();
                    btnChannel.RequestFocusFromTouch();  
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadDown && webView.IsFocused)
                {
                    // Down is consumed even when no popup is showing. When the screen-size popup
                    // is showing, focus leaves the web view, and the popup is made focusable and
                    // updated before its left-margin minus button takes focus.
                    if (ScreenSizeConfigPopup != null && ScreenSizeConfigPopup.IsShowing)
                    {
                        webView.ClearFocus();
                        ScreenSizeConfigPopup.Focusable = true;
                        ScreenSizeConfigPopup.Update();
                        btnLeftMarginMinus.RequestFocusFromTouch();                       
                    }                    
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadRight && webView.IsFocused)
                {
                    FastForward(videoJumpTime);
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadLeft && webView.IsFocused)
                {
                    Rewind(videoJumpTime);
                    hasHandled = true;
                }
                else if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadCenter && webView.IsFocused)
                {
                    VideoPlayPause();                     
                    hasHandled = true;
                }
            }
            // The second web view gets its own Up handling on every page, so the control bar can
            // be reached from it as well.
            if (isTV() && e.Action == KeyEventActions.Down && e.KeyCode == Keycode.DpadUp && webView2.IsFocused)
            {
                ShowTitleControlbar();
                btnChannel.RequestFocusFromTouch();
                hasHandled = true;
            }
            // hasHandled lets the page branches and the playback checks both run before one
            // decision is made. Events nobody consumed go to the base class.
            if (hasHandled)
                return true;
            return base.DispatchKeyEvent(e);

        }
        /// <summary>
        /// Returns true when a channel is set and the main web view's title is none of the known
        /// non-video pages. Some titles are compared with Translate output and others with fixed
        /// English text. Privacy Policy and User Guide are matched as substrings rather than exact
        /// titles.
        /// </summary>
        bool isPlayingVideo()
        {
            return webView.Title != null && webView.Title != "" && webView.Title != "about:blank" && ChannelType != ""
                && webView.Title != Translate("Viewed Drama") && webView.Title.IndexOf(Translate("Privacy Policy")) == -1
                && webView.Title != Translate("Channel Setting") && webView.Title != Translate("All Drama Listing Page") && webView.Title != "Drama Page"
                && webView.Title != "Welcome Page" && webView.Title.IndexOf("User Guide") == -1 && webView.Title != Translate("Search Page")
                && webView.Title != Translate("Setting Page");
            
        }
        bool isDramaPage()
        {
            // This compares against the fixed text "Drama Page", not a translated string.
            return webView.Title != null && webView.Title == "Drama Page";            
        }
        /// <summary>
        /// Plays the first video element unless the user has paused. The flag is cleared either
        /// way: after a user pause, one call skips playing and the next call plays.
        /// </summary>
        public void PlayVideo()
        {
            if (!userPaused)
            {
                webView.EvaluateJavascript(@"if(document.getElementsByTagName('video')[0]!=null){var v = document.getElementsByTagName('video')[0];v.play();}", null);
            }
            userPaused = false;
        }
        public void PauseVideo()
        {            
            // When the page has no video element, the injected script's null check makes this do
            // nothing.
            webView.EvaluateJavascript(@"if(document.getElementsByTagName('video')[0]!=null){var v = document.getElementsByTagName('video')[0];v.pause();}", null);
        }
        void VideoPlayPause()
        {
            // Toggles the first video and passes the new state to the page's bridge object, then
            // shows a toast. When the duration is known, finite and not zero, the toast gives the
            // time as mm:ss / m:ss. For example, a currentTime of 125 and a duration of 3605 give
            // "Playing ( 02:05 / 60:05 )". The duration's minutes are not zero-padded, so 300
            // gives "5:00".
            webView.EvaluateJavascript(@"(async()=>{if(document.getElementsByTagName('video')[0]!=null){var v = document.getElementsByTagName('video')[0];if(v.paused){v.play();window.local_obj.toShowAdAfterPause(false);window.local_obj.showToast('Playing'+ (v.duration!=null&& v.duration!=Infinity && v.duration!=0?' ( ' + (parseInt(v.currentTime/60)<10? '0' +parseInt(v.currentTime/60):parseInt(v.currentTime/60))  +':'+ (parseInt(v.currentTime % 60)<10? '0' + parseInt(v.currentTime % 60):parseInt(v.currentTime % 60)) +' / ' + parseInt(v.duration/60) +':'+ (parseInt(v.duration % 60)<10? '0' + parseInt(v.duration % 60):parseInt(v.duration % 60)) + ' )':''), true, false);}else{ v.pause();window.local_obj.toShowAdAfterPause(true);window.local_obj.showToast('Paused'+ (v.duration!=null&& v.duration!=Infinity && v.duration!=0?' ( ' + (parseInt(v.currentTime/60)<10? '0' +parseInt(v.currentTime/60):parseInt(v.currentTime/60))  +':'+ (parseInt(v.currentTime % 60)<10? '0' + parseInt(v.currentTime % 60):parseInt(v.currentTime % 60)) +' / ' + parseInt(v.duration/60) +':'+ (parseInt(v.duration % 60)<10? '0' + parseInt(v.duration % 60):parseInt(v.duration % 60)) + ' )':''), true, false);}}})();", null);
        }

        /// <summary>
        /// Polls once a second while userPaused holds, re-calling itself with the counter. Starting
        /// from 0, the counter is 1 after the first second, and ShowAd runs when it reaches 11,
        /// about eleven seconds into an unbroken pause. If the flag is false at any check, the
        /// chain ends. Each new pause starts its own chain.
        /// </summary>
        async void ShowAdAfterPaused(int counter = 0)
        {
            if (userPaused)
            {
                await Task.Delay(1000);
                counter++;

                if (userPaused)
                {
                    if (counter > 10)
                    {
                        if (userPaused) { ShowAd(); }
                    }
                    else
                    {
                        if (userPaused) { ShowAdAfterPaused(counter); }
                    }
                }
            }
        }

        public void ToShowAdAfterPause(bool paused = true)
        {

            if (paused)
            {
                // The ad is requested at once so it can load during the wait. userPaused must be
                // set before the poll starts, because the poll exits at once while the flag is
                // false.
                RequestAd();
                userPaused = true;
                ShowAdAfterPaused();
            }
            else
            {
                // Clearing the flag ends any running poll at its next check and lets the next
                // PlayVideo call play.
                userPaused = false;
            }
        }
       
        protected override void OnPause()
        {
            // The video is paused before the base pause runs, and the ad is paused after it.
            PauseVideo();
            base.OnPause();  
            PauseAd();
        }

        protected override void OnResume()
        {
            base.OnResume();            
            ResumeAd();
            HideNavigationbar();
            // Adding a flag that is already set has no further effect, so re-adding it on every
            // resume is harmless.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }
        protected override void OnStop()
        {
            base.OnStop();
            // Saving in OnStop writes the data each time the activity stops being visible, not
            // only when it is destroyed.
            SaveData();
        }
        protected override void OnStart()
        {
            base.OnStart();
        }
        /// <summary>
        /// These helpers call the base implementations directly and skip this class's overrides.
        /// AppStop does not save data, AppPause does not pause the video or the ad, and AppResume
        /// does not resume the ad or keep the screen on.
        /// </summary>
        public void AppStop()
        {
            base.OnStop();
        }
        public void AppResume()
        {
            base.OnResume();
        }

        public void AppPause()
        {
            base.OnPause();
        }
        public void AppStart()
        {
            base.OnStart();
        }
        void SaveChannelSetting(string channels)
        {
            // A null or empty list returns early, so the stored channel setting and the in-memory
            // field stay unchanged.
            if (channels == null || channels == "") { return; }
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var editor = prefs.Edit();
            Channels = channels;
            editor.PutString("Channels", Channels);
            // Apply updates the in-memory preferences at once and writes to storage in the
            // background, so UpdateChannelList and later reads already see the new value.
            editor.Apply();
            ShowToast("Setting updated", true, true);
            UpdateChannelList(Channels);
        }
        void SaveSetting(bool restart = false)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var editor = prefs.Edit();
            // An empty device or language, or a ScreenSize of 0, is not written, so the value
            // stored earlier is kept. ScreenSize is stored as a string and parsed back in
            // LoadSetting.
            if (Device != "")
            {
                editor.PutString("DeviceType", Device);
            }
            if (Language != "")
            {
                editor.PutString("Language", Language);
            }
            if (ScreenSize != 0)
            {
                editor.PutString("ScreenSize", ScreenSize.ToString());
            }            
            editor.Apply();
            ShowToast("Setting updated", true, true);
            ChangeControlLanguage();
        }
        void SaveSelfHostURL(string selfHostURL)
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var editor = prefs.Edit();
            // The argument only decides whether anything is written. The value stored is
            // DramaConfig.SelfHost.SelfHostURL, so that field must hold the new address before
            // this call.
            if (selfHostURL != "")
            {
                editor.PutString("SelfHostURL", DramaConfig.SelfHost.SelfHostURL);
            }           
            editor.Apply();            
        }

        void LoadSetting()
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            // The current field values serve as defaults, so keys that were never saved leave the
            // fields as they are.
            Device = prefs.GetString("DeviceType", Device);            
            Language = prefs.GetString("Language", Language);
            Channels = prefs.GetString("Channels", Channels);
            DramaConfig.SelfHost.SelfHostURL = prefs.GetString("SelfHostURL", DramaConfig.SelfHost.SelfHostURL);
            // Reconciles the stored channels, written as comma-separated "name^flag" items, with
            // DramaConfig.AllChannels. For example, with AllChannels "A,B,C" and a stored
            // "default,A^0,D^1", the first loop appends B^1 and C^1. The second loop then drops
            // D^1, leaving "default,A^0,B^1,C^1". Both tests are substring searches with IndexOf.
            foreach(string channelName in DramaConfig.AllChannels.Split(","))
            {
                if(Channels.IndexOf(channelName) == -1)
                {
                    Channels = Channels + "," + channelName + "^1";
                }
            }
            List<string> keptChannels = new List<string>();
            foreach(string channel in Channels.Split(","))
            {
                if(channel == "default" ||  DramaConfig.AllChannels.IndexOf(channel.Split("^")[0]) != -1)
                {
                    keptChannels.Add(channel);
                }                
            }
            Channels = String.Join(",", keptChannels);
            // On a failed parse, TryParse sets ScreenSize to 0, which SaveSetting then treats as
            // nothing to store.
            int.TryParse(prefs.GetString("ScreenSize", ScreenSize.ToString()), out ScreenSize);
        }
        /// <summary>
        /// Runs from OnStop. Empty fields are skipped, so the values saved earlier are kept. The
        /// exceptions are dramaEpisode, which is always written so an empty episode replaces an
        /// old one, and the viewed list.
        /// </summary>
        void SaveData()
        {
            ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var editor = prefs.Edit();
            if (DramaPage != "") { editor.PutString("DramaPage", DramaPage); }
            if (CurrentURL != "") { editor.PutString("CurrentURL", CurrentURL); }
            if (ChannelType != "") { editor.PutString("ChannelType", ChannelType); }
            // hasCaption is written only together with a non-empty CurrentURL, so the stored flag
            // belongs to the stored URL.
            if (CurrentURL != "") { editor.PutBoolean("hasCaption", hasCaption); } 
            if (BigDramasImageDetail != null)
            {
                // Builds a string of key`value pairs, each preceded by '^', then drops the first
                // '^'. For example, {x:1, y:2} becomes "^x`1^y`2" and then "x`1^y`2". An empty map
                // stores "", while a null map leaves the stored value as it was.
                string BigDramaImageToSave = "";
                foreach (var pair in BigDramasImageDetail)
                {
                    BigDramaImageToSave = BigDramaImageToSave + "^" + pair.Key + "`" + pair.Value;
                }
                if (BigDramaImageToSave.Length > 0)
                {
                    BigDramaImageToSave = BigDramaImageToSave.Substring(1);
                }
                editor.PutString("BigDramasImageDetail", BigDramaImageToSave);
            }
            
            // With no current drama, the title, episode and link keys all keep what was stored
            // before.
            if (currentDrama != null)
            {
                if (currentDrama.dramaTitle != "") {
                    editor.PutString("dramaTitle", currentDrama.dramaTitle);
                }
                if (currentDrama.dramaEpisode != "")
                {
                    editor.PutString("dramaEpisode", currentDrama.dramaEpisode);
                }
                else
                {
                    editor.PutString("dramaEpisode", "");
                }
                if (currentDrama.dramaLink != "")
                {
                    editor.PutString("dramaLink", currentDrama.dramaLink); }
               
            }
            if (recentDrama.Count > 0)
            {
                string DramaToSave = "";
                // Every entry is followed by '@', including the last. For example, ["p","q"]
                // becomes "p@q@", so splitting the stored value on '@' gives a trailing empty
                // element.
                for (int i = 0; i < recentDrama.Count; i++)
                {
                    string entry = recentDrama[i];                    
                    DramaToSave = DramaToSave + entry + "@";
                }
                
                if (DramaToSave != "") { editor.PutString("recentDrama", DramaToSave); }
            }
            // An emptied list is written too, so that deleting the last viewed drama lasts.
            else { editor.PutString("recentDrama", ""); }
            // One Apply commits all the puts above together.
            editor.Apply();
        }

    }
}
