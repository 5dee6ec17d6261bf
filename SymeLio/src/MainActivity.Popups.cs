/*
 * Builds and drives the activity's popups and page overlays: an HTML page shown in a popup or in
 * an inline WebView, a picker for channel groups, an editor that injects black blocker divs into
 * the main webView through JavaScript, and the button wiring for the screen-size editor. Each
 * popup is created on first use and then reused. Its controls are looked up in that popup's
 * ContentView, so the popup must exist before its controls are initialized. Channel state lives in
 * chnlConfig and its currentChannelIndex. The blocker heights and opacities are kept in fields,
 * mirrored into the page DOM, and saved to and loaded from the default shared preferences. Popup
 * positions are offset from ScreenSize.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Preferences;
using System;
using System.Collections.Generic;

namespace SymeLio
{
    public partial class MainActivity : Android.Support.V7.App.AppCompatActivity

    {
        #region Dramaheap Popup
        /// <summary>
        /// Creates the popup window on first call, then loads the given HTML into DramapageWebview.
        /// The base URL under android_asset/webpage lets relative links in the markup resolve to
        /// bundled asset files. The offsets grow as ScreenSize drops below 100: at 90 the popup
        /// sits 90 px right and 10 px down, and at 100 both offsets are 0. Focus is requested on
        /// every call, even when the popup was already showing.
        /// </summary>
        public void ShowDramapagePopup(string content)
        {
            if(DramapagePopupWindow == null)
            {
                InitializeDramapagePopupWindow();
            }
            DramapageWebview.LoadDataWithBaseURL("file:///android_asset/webpage/", content, "text/html", "utf-8", null);
            if (!DramapagePopupWindow.IsShowing)
            {
                var xOffset = 9 * (100 - ScreenSize);
                var yOffset = 100 - ScreenSize;
                DramapagePopupWindow.ShowAtLocation(Window.DecorView, GravityFlags.Left, xOffset, yOffset);
                DramapageWebview.ClearFocus();
                DramapagePopupWindow.Update();
            }
            DramapageWebview.RequestFocusFromTouch();
        }

        /// <summary>
        /// Binds DramapageWebview from the activity layout and exposes an InJavaScriptLocalObj,
        /// holding this WebView and this activity, to page scripts as window.local_obj. JavaScript,
        /// DOM storage and media playback without a user gesture are enabled, so bundled pages can
        /// autoplay. All of this must happen before content is loaded.
        /// </summary>
        public void InitializeDramapageWebview()
        {
            DramapageWebview = FindViewById<WebView>(Resource.Id.DramapageWebview);
            DramapageWebview.Settings.DomStorageEnabled = true;
            DramapageWebview.Settings.SetSupportMultipleWindows(false);
            var localObj = new InJavaScriptLocalObj();
            localObj.webview = DramapageWebview;
            localObj.main = this;
            DramapageWebview.AddJavascriptInterface(localObj, "local_obj");
            DramapageWebview.Settings.JavaScriptEnabled = true;
            DramapageWebview.Settings.MediaPlaybackRequiresUserGesture = false;
        }

        /// <summary>
        /// Shows the HTML inline instead of in a popup. The view is initialized lazily, and both
        /// main web views are hidden so the page takes their place and receives focus.
        /// </summary>
        public void ShowDramapageWebview(string content)
        {
            if (DramapageWebview == null)
            {
                InitializeDramapageWebview();
            }
            DramapageWebview.LoadDataWithBaseURL("file:///android_asset/webpage/", content, "text/html", "utf-8", null);
            DramapageWebview.Visibility = ViewStates.Visible;
            webView.Visibility = ViewStates.Gone;
            webView2.Visibility = ViewStates.Gone;
            DramapageWebview.RequestFocus();
        }

        /// <summary>
        /// Hides the inline view and replaces its content with an empty black page. The earlier
        /// page is therefore unloaded rather than left running while hidden. Initializes the view
        /// first if needed, so it can be called before any show.
        /// </summary>
        public void HideDramapageWebview()
        {
            if (DramapageWebview == null)
            {
                InitializeDramapageWebview();
            }
            DramapageWebview.Visibility = ViewStates.Gone;
            string BlankPage = "<html><body style='margin:0px;background-color:black;'></body></html>";
            DramapageWebview.LoadDataWithBaseURL("file:///android_asset/webpage/", BlankPage, "text/html", "utf-8", null);

        }
        #endregion
        #region Channel Selection Popup
        /// <summary>
        /// Rebuilds the channel configuration from scratch on each call. The order of the Add calls
        /// fixes each group's index, which currentChannelIndex and the left/right cycling rely on.
        /// There are 16 groups. Four of them (USA TV, DramaCool TV, Dubbed Anime TV, AniHDPlay TV)
        /// are passed false, so their titles and entries stay untranslated.
        /// </summary>
        public void SetupChannelList()
        {
            var translate = true;
            
            chnlConfig = new ChannelConfiguration();
            chnlConfig.AllChannels.Add(SetChannelSelectionList("SolvaTia TV", Resource.Array.channelarray, (translate)));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Taiwan News", Resource.Array.taiwannews, (translate)));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Taiwan TV", Resource.Array.taiwantvarray, (translate)));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Hong Kong TV", Resource.Array.hktvarray, (translate)));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("USA TV", Resource.Array.ustvarray, false));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("China TV", Resource.Array.cntvarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Japan TV", Resource.Array.jptvarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("唐人街 TV", Resource.Array.tangbobtvarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Olevod TV", Resource.Array.olevodarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("MoMoTV", Resource.Array.momotvarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("劇迷TV", Resource.Array.tvdramaarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("独播库TV", Resource.Array.djkarray, translate));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("DramaCool TV", Resource.Array.dcarray, false));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Dubbed Anime TV", Resource.Array.animearray, false));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("AniHDPlay TV", Resource.Array.anihdarray, false));
            chnlConfig.AllChannels.Add(SetChannelSelectionList("Self Host Video", Resource.Array.selfhostvideo, translate));

        }

        /// <summary>
        /// Turns one string-array resource into a Channel. The title and, through
        /// StringArrayToList, the entries are translated when toTranslate is set. The list built
        /// from the array must hold at least one element, because the first one is always dropped
        /// and RemoveAt(0) throws on an empty list.
        /// </summary>
        public Channel SetChannelSelectionList(string title, int channelArray, bool toTranslate = true)
        {
            Channel newChannel = new Channel(toTranslate ? Translate(title) : title);
            List<string> channels = new List<string>();
            StringArrayToList(ref channels, Resources.GetStringArray(channelArray), toTranslate);
            channels.RemoveAt(0); //We have a line of code to remove the header (eg. Hash string for Changechannel or every Channels array's first line).
            newChannel.VideoList = channels;
            return newChannel;
        }

        /// <summary>
        /// Reads recentDrama lines as '^'-separated records. The fields in order are title,
        /// episode, episode link, channel type, drama link and image. Lines without '^' or with
        /// fewer than six fields are skipped.
        /// </summary>
        public Channel SetViewedChannel(string channelName, bool toTranslate = true)
        {
            Channel newChannel = new Channel(toTranslate ? Translate(channelName) : channelName);
            foreach (string line in this.recentDrama)
            {
                if (line.IndexOf("^") != -1)
                {
                    String[] values = line.Split('^');
                    if (values.Length >= 6)
                    {
                        string title = values[0] != null ? values[0] : "";
                        string episode = values[1] != null ? values[1] : "";
                        string episodeLink = values[2] != null ? values[2] : "";
                        string channelType = values[3] != null ? values[3] : "";
                        string dramaLink = values[4] != null ? values[4] : "";
                        string img = values[5] != null ? values[5] : "";
                        if (episodeLink.IndexOf("http") != -1)
                        {
                        }
                    }
                }
            }
            return newChannel;
        }

        /// <summary>
        /// Builds the channel picker only once, because later calls see a non-null
        /// ChannelSelectionPopup. Width is a quarter of DeviceWidth. Height is DeviceHeight reduced
        /// by 10 * (100 - ScreenSize), so at ScreenSize 95 a 1080 px screen gets a 1030 px popup.
        /// Background alpha is on a 0 to 255 scale: 127 (about half opaque) on TV, 210 elsewhere.
        /// </summary>
        public void InitChannelSelectionPopup()
        {
            if (ChannelSelectionPopup == null)
            {
                LayoutInflater inflater = LayoutInflater.From(this);
                View vPopupView = inflater.Inflate(Resource.Layout.channelselectionlist, null);
                int popupWidth = (int)Java.Lang.Math.Floor(DeviceWidth / 4);
                int popupHeight = DeviceHeight;
                var yOffset = 10 * (100 - ScreenSize);
                vPopupView.Focusable = true;
                vPopupView.FocusableInTouchMode = true;
                if (isTV())
                {
                    vPopupView.Background.Alpha = 127;
                }
                else
                {
                    vPopupView.Background.Alpha = 210;
                }

                // Order matters from here on. The popup must exist before its controls are looked
                // up in its ContentView. The controls must exist before the channel list fills
                // ChannelList and ChannelName. The key listener is attached last, to controls that
                // are now bound.
                ChannelSelectionKeyListener keyListener = new ChannelSelectionKeyListener();
                keyListener.main = this;
                ChannelSelectionPopup = new PopupWindow(vPopupView, popupWidth, popupHeight - yOffset);
                ChannelSelectionPopup.Focusable = true;
                ChannelSelectionPopup.Touchable = true;
                ChannelSelectionPopup.ContentView.FocusableInTouchMode = true;
                ChannelSelectionPopup.ContentView.Focusable = true;

                InitChannelSelectionPopupControls();                
                SetupChannelList();
                UpdateChannelSelectionList();

                btnCloseChannelSelectionPopup.SetOnKeyListener(keyListener);
                ChannelList.SetOnKeyListener(keyListener);
                
            }

        }

        /// <summary>
        /// Lazily creates the picker, then positions it with the same ScreenSize-based offsets as
        /// the HTML popup. The guide text is re-translated on every show, so a language change made
        /// in between is reflected. Clearing the main webView's focus and then focusing ChannelList
        /// lets key or remote navigation start inside the list.
        /// </summary>
        public void ShowChannelSelectionPopup()
        {
            if (this.ChannelSelectionPopup == null)
            {
                InitChannelSelectionPopup();
            }
            if (!ChannelSelectionPopup.IsShowing)
            {
                ChannelSelectionGuide.Text = Translate(ChannelSelectionGuideText);
                var xOffset = 9 * (100 - ScreenSize);
                var yOffset = 100 - ScreenSize;
                ChannelSelectionPopup.ShowAtLocation(Window.DecorView, GravityFlags.Left, xOffset, yOffset);
                webView.ClearFocus();
                ChannelSelectionPopup.Update();
            }
            ChannelList.RequestFocusFromTouch();
        }

        /// <summary>
        /// Binds the picker's controls from the popup's ContentView. On TV the left/right group
        /// buttons are hidden, although their click handlers are still attached. On mobile the
        /// title and guide text shrink to 12sp and 10sp. isTV is checked first, so a device that
        /// reports both gets the TV layout.
        /// </summary>
        public void InitChannelSelectionPopupControls()
        {
            btnCloseChannelSelectionPopup = ChannelSelectionPopup.ContentView.FindViewById<Button>(Resource.Id.btnCloseAdSetting);
            btnCloseChannelSelectionPopup.Click += delegate
            {
                ChannelSelectionPopup.Dismiss();
            };
            ChannelList = ChannelSelectionPopup.ContentView.FindViewById<ListView>(Resource.Id.ChannelList);
            ChannelList.ItemClick += ChannelList_ItemClick; ;
            ChannelName = ChannelSelectionPopup.ContentView.FindViewById<TextView>(Resource.Id.current_channel_name);
            ChannelSelectionGuide = ChannelSelectionPopup.ContentView.FindViewById<TextView>(Resource.Id.channelSelectionGuide);
            btnLeftChannel = ChannelSelectionPopup.ContentView.FindViewById<Button>(Resource.Id.btnLeftChannel);
            btnRightChannel = ChannelSelectionPopup.ContentView.FindViewById<Button>(Resource.Id.btnRightChannel);
            if(isTV())
            {
                btnLeftChannel.Visibility = ViewStates.Gone;
                btnRightChannel.Visibility = ViewStates.Gone;
            } else if(isMobile())
            {
                ChannelName.SetTextSize(ComplexUnitType.Sp, 12);
                ChannelSelectionGuide.SetTextSize(ComplexUnitType.Sp, 10);
            }
            btnLeftChannel.Click += delegate
            {
                SwitchToLeftChannel();
            };
            btnRightChannel.Click += delegate
            {
                SwitchToRightChannel();
            };
        }

        /// <summary>
        /// Shows the video list and title of the group at currentChannelIndex. Nothing happens when
        /// there is no configuration or it has no groups. The index itself is assumed to be in
        /// range.
        /// </summary>
        public void UpdateChannelSelectionList()
        {
            if (chnlConfig != null && chnlConfig.AllChannels.Count > 0)
            {
                SetChannelSelectionChannels(chnlConfig.AllChannels[chnlConfig.currentChannelIndex].VideoList);
                ChannelName.Text = chnlConfig.AllChannels[chnlConfig.currentChannelIndex].Title;
                
            }
        }

        /// <summary>
        /// Entries are compared as strings with the channel spinner's current item. Picking the
        /// current one reloads it. Otherwise the year and type spinners go back to their first
        /// item. Then the channel spinner is moved to the entry if it contains it (GetPosition
        /// returns the first match), or ChangeChannel is called directly for entries the spinner
        /// lacks. The popup is dismissed in every case.
        /// </summary>
        private void ChannelList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Get the row the clicked item is located at
            string item = ChannelList.GetItemAtPosition(e.Position).ToString();
            if(spnChannel.SelectedItem.ToString() == item)
            {
                ReloadChannel();
            } else
            {
                spnYear.SetSelection(0);
                spnType.SetSelection(0);
                int pos = ((ArrayAdapter)spnChannel.Adapter).GetPosition(item);
                if (pos != -1)
                {
                    spnChannel.SetSelection(pos);
                } else
                {
                    ChangeChannel(item);
                }
            }
            this.ChannelSelectionPopup.Dismiss();
        }

        /// <summary>
        /// Replaces the list's adapter on each call. TV and tablet use the channelselectrow row
        /// layout, and every other device uses the mobile row layout.
        /// </summary>
        public void SetChannelSelectionChannels(List<string> channels)
        {            
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, isTV() || isTablet() ?  Resource.Layout.channelselectrow : Resource.Layout.channelselectrow_mobile, channels);
            ChannelList.Adapter = adapter;
        }

        /// <summary>
        /// Steps to the previous group and wraps around. With 16 groups, index 0 becomes 15;
        /// otherwise the index drops by one. The list is then refreshed.
        /// </summary>
        public void SwitchToLeftChannel()
        {
            if(chnlConfig.currentChannelIndex > 0)
            {
                chnlConfig.currentChannelIndex--;
            } else
            {
                chnlConfig.currentChannelIndex = chnlConfig.AllChannels.Count - 1;
            }
            UpdateChannelSelectionList();
        }

        /// <summary>
        /// Steps to the next group and wraps around. With 16 groups, index 15 becomes 0; otherwise
        /// the index rises by one. The list is then refreshed.
        /// </summary>
        public void SwitchToRightChannel()
        {
            if (chnlConfig.currentChannelIndex != chnlConfig.AllChannels.Count - 1)
            {
                chnlConfig.currentChannelIndex++;
            }
            else
            {
                chnlConfig.currentChannelIndex = 0;
            }
            UpdateChannelSelectionList();
        }

        #endregion

        #region Blocker Config Popup
        /// <summary>
        /// The popup and its button handlers are created only on the first call. Later calls reuse
        /// them, so the handlers are not attached twice.
        /// </summary>
        public void ShowBlockerConfigPopup()
        {
            // Width and height of MatchParent, so the popup covers the whole window.
            LayoutInflater inflater = LayoutInflater.From(this);
            View vPopupView = inflater.Inflate(Resource.Layout.blockerconfigcontrols, null);
            int width = ViewGroup.LayoutParams.MatchParent;
            int height = ViewGroup.LayoutParams.MatchParent;
            
            if (BlockerConfigPopup == null)
            {
                BlockerConfigPopup = new PopupWindow(vPopupView, width, height);
                InitBlockerBtns();
            }
            // Labels are refreshed on every show. Focusable is set after the popup is shown, so
            // the Update call is what applies it to the visible window before focus moves to the
            // first button.
            ChangeBlockerPopupControlLanguage();
            BlockerConfigPopup.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
            webView.ClearFocus();
            BlockerConfigPopup.Focusable = true;
            BlockerConfigPopup.Update();
            btnAddTopBlocker.RequestFocusFromTouch();
        }

        /// <summary>
        /// Because | binds tighter than &amp;&amp;, each condition reads as side &amp;&amp; (height
        /// == 0 | mustAdd). A blocker is added only when that side's height is 0 or when mustAdd
        /// forces it, and the C# height is then reset to 50. The script creates the div only if no
        /// element with that id exists. A forced call on an existing blocker therefore adds no
        /// second div. The new div is 50px high, full width, black and stacked above page content.
        /// </summary>
        public void AddBlocker(bool top = true, bool mustAdd = false)
        {
            if (top && topBlockerHeight == 0 | mustAdd)
            {
                topBlockerHeight = 50;
                webView.EvaluateJavascript("if(document.getElementById('topBlocker')==null){\r\n" +
                    "                    var topBlocker = document.createElement('div');\r\n" +
                    "                    topBlocker.id = 'topBlocker';\r\n" +
                    "                    topBlocker.setAttribute('style', 'background-color:black;position:absolute;z-index:9999999999;top:0px;left:0px;width:100%;height: 50px;');\r\n" +
                    "                    document.body.appendChild(topBlocker); \r\n" +
                    "                }", null);
            }
            else if (!top && bottomBlockerHeight == 0 | mustAdd)
            {
                bottomBlockerHeight = 50;
                webView.EvaluateJavascript("if(document.getElementById('bottomBlocker')==null){\r\n" +
                    "                    var bottomBlocker = document.createElement('div');\r\n" +
                    "                    bottomBlocker.id = 'bottomBlocker';\r\n" +
                    "                    bottomBlocker.setAttribute('style', 'background-color:black;position:absolute;z-index:9999999999;bottom:0px;left:0px;width:100%;height:50px;');\r\n" +
                    "                    document.body.appendChild(bottomBlocker);\r\n" +
                    "                }", null);
            }
        }

        /// <summary>
        /// Sets the side's height to 0, which the height and add guards treat as "no blocker". The
        /// script then removes the element through its id-named global. If no such element exists,
        /// the error stays inside the page script, because no result callback is passed.
        /// </summary>
        public void RemoveBlocker(bool top = true)
        {
            if (top)
            {
                topBlockerHeight = 0;
                webView.EvaluateJavascript("topBlocker.remove(); ", null);
            } else
            {
                bottomBlockerHeight = 0;
                webView.EvaluateJavascript("bottomBlocker.remove(); ", null);
            }
        }

        /// <summary>
        /// Changes height in 5 px steps, only while that side's height is non-zero. Decreasing from
        /// 50 ten times gives 0. After that the guard skips further changes until AddBlocker is
        /// called again. The new value is written to the div's CSS height.
        /// </summary>
        public void ChangeBlockerHeight(bool top = true, bool increase = true)
        {
            if(top && topBlockerHeight != 0)
            {
                if (increase)
                {
                    topBlockerHeight += 5;
                } else
                {
                    topBlockerHeight -= 5;
                }
                webView.EvaluateJavascript("topBlocker.style.height='" + topBlockerHeight.ToString() + "px';", null);
            } else if(!top && bottomBlockerHeight != 0)
            {
                if (increase)
                {
                    bottomBlockerHeight += 5;
                }
                else
                {
                    bottomBlockerHeight -= 5;
                }
                webView.EvaluateJavascript("bottomBlocker.style.height='" + bottomBlockerHeight.ToString() + "px';", null);
            }
        }

        /// <summary>
        /// "Brighter" lowers opacity, letting more of the page show through. "Dimmer" raises it.
        /// Each step is 0.1 and happens only while the value is at least 0.1 (brighter) or at most
        /// 0.9 (dimmer), so from 1.0 one brighter step gives 0.9. Invariant culture keeps a '.'
        /// decimal separator, since a locale comma would produce invalid JavaScript. The opacity is
        /// sent even when no step was taken.
        /// </summary>
        public void ChangeBlockerTransparency(bool top = true, bool brighter = true)
        {
            if (top)
            {
                if (brighter && topBlockerAlpha >= 0.1f)
                {
                    topBlockerAlpha -= 0.1f;
                }
                else if (!brighter && topBlockerAlpha <= 0.9f)
                {
                    topBlockerAlpha += 0.1f;
                }
                webView.EvaluateJavascript("topBlocker.style.opacity= " + topBlockerAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture), null);
            } else
            {
                if (brighter && bottomBlockerAlpha >= 0.1f)
                {
                    bottomBlockerAlpha -= 0.1f;
                }
                else if (!brighter && bottomBlockerAlpha <= 0.9f)
                {
                    bottomBlockerAlpha += 0.1f;
                }
                webView.EvaluateJavascript("bottomBlocker.style.opacity= " + bottomBlockerAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture), null);
            }
        }

        /// <summary>
        /// Writes a given opacity straight into the page without changing the stored alpha fields.
        /// LoadBlockerConfig uses it to apply saved values.
        /// </summary>
        public void SetBlockerTransparency(bool top = true, float alpha = 1.0f)
        {
            if (top)
            {
                webView.EvaluateJavascript("topBlocker.style.opacity= " + alpha.ToString(System.Globalization.CultureInfo.InvariantCulture), null);
            }
            else
            {
                webView.EvaluateJavascript("bottomBlocker.style.opacity= " + alpha.ToString(System.Globalization.CultureInfo.InvariantCulture), null);
            }
        }

        /// <summary>
        /// Writes a given pixel height straight into the page without changing the stored height
        /// fields.
        /// </summary>
        public void SetBlockerHeight(bool top = true, int height = 0)
        {
            if (top)
            {
                webView.EvaluateJavascript("topBlocker.style.height='" + height.ToString() + "px';", null);
            }
            else
            {
                webView.EvaluateJavascript("bottomBlocker.style.height='" + height.ToString() + "px';", null);
            }
        }

        /// <summary>
        /// Removes both blockers and zeroes both heights. The stored opacities are kept.
        /// </summary>
        public void ResetBlockerConfig()
        {
            RemoveBlocker();
            RemoveBlocker(false);
        }

        /// <summary>
        /// Stores both heights and opacities under four keys in the default shared preferences.
        /// Apply writes them in the background.
        /// </summary>
        public void SaveBlockerConfig()
        {
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).Edit();
            editor.PutInt("TopBlockerHeight", topBlockerHeight);
            editor.PutInt("BottomBlockerHeight", bottomBlockerHeight);
            editor.PutFloat("TopBlockerAlpha", topBlockerAlpha);
            editor.PutFloat("BottomBlockerAlpha", bottomBlockerAlpha);
            editor.Apply();
            ShowToast("Blocker Config Saved",true,true);
        }

        /// <summary>
        /// Each saved value defaults to the current field, so a missing key leaves that field
        /// unchanged.
        /// </summary>
        public void LoadBlockerConfig()
        {

            ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            topBlockerHeight = pref.GetInt("TopBlockerHeight", topBlockerHeight);
            bottomBlockerHeight = pref.GetInt("BottomBlockerHeight", bottomBlockerHeight);
            topBlockerAlpha = pref.GetFloat("TopBlockerAlpha", topBlockerAlpha);
            bottomBlockerAlpha = pref.GetFloat("BottomBlockerAlpha", bottomBlockerAlpha);
            // A forced AddBlocker creates the div if needed but resets the height field to 50. The
            // saved height is therefore read again and applied afterwards. Example: saved 65 →
            // AddBlocker sets 50 → re-read gives 65 → div set to 65px. Opacity is pushed only
            // below 1.0, since a new div starts fully opaque.
            if (topBlockerHeight > 0)
            {
                AddBlocker(true, true);
                topBlockerHeight = pref.GetInt("TopBlockerHeight", topBlockerHeight);
                SetBlockerHeight(true, topBlockerHeight);
                if(topBlockerAlpha < 1.0f)
                {
                    SetBlockerTransparency(true, topBlockerAlpha);
                }
            } else
            {
                RemoveBlocker();
            }
            if(bottomBlockerHeight > 0)
            {
                AddBlocker(false, true);
                bottomBlockerHeight = pref.GetInt("BottomBlockerHeight", bottomBlockerHeight);
                SetBlockerHeight(false, bottomBlockerHeight);
                if (bottomBlockerAlpha < 1.0f)
                {
                    SetBlockerTransparency(false, bottomBlockerAlpha);
                }
            }
            else
            {
                RemoveBlocker(false);
            }
            ShowToast("Blocker Config Loaded", true, true);
        }

        /// <summary>
        /// Only closes the editor. Changes are kept in the page but are not saved.
        /// </summary>
        public void OKBlockerConfig()
        {
            BlockerConfigPopup.Dismiss();
        }

        /// <summary>
        /// Binds the 16 editor buttons from the blocker popup's ContentView, so the popup must
        /// exist first. Calling this again would add a second handler to each button, because the
        /// handlers are attached with +=.
        /// </summary>
        public void InitBlockerBtns()
        {
            btnAddTopBlocker = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnAddTopBlocker);
            btnRemoveTopBlocker = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnRemoveTopBlocker);
            btnIncreaseTopBlockerHeight = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnIncreaseTopBlockerHeight);
            btnDecreaseTopBlockerHeight = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnDecreaseTopBlockerHeight);
            btnAddBottomBlocker = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnAddBottomBlocker);
            btnRemoveBottomBlocker = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnRemoveBottomBlocker);
            btnIncreaseBottomBlockerHeight = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnIncreaseBottomBlockerHeight);
            btnDecreaseBottomBlockerHeight = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnDecreaseBottomBlockerHeight);
            btnResetBlockerConfig = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnResetBlockerConfig);
            btnLoadBlockerConfig = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnLoadBlockerConfig);
            btnSaveBlockerConfig = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnSaveBlockerConfig);
            btnOKBlockerConfig = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnOKBlockerConfig);
            btnTopBlockerBrighter = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnTopBlockerBrighter);
            btnTopBlockerDimmer = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnTopBlockerDimmer);
            btnBottomBlockerBrighter = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnBottomBlockerBrighter);
            btnBottomBlockerDimmer = BlockerConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnBottomBlockerDimmer);

            btnAddTopBlocker.Click += delegate
            {
                AddBlocker();
            };

            btnRemoveTopBlocker.Click += delegate
            {
                RemoveBlocker();
            };

            btnIncreaseTopBlockerHeight.Click += delegate
            {
                ChangeBlockerHeight(true, true);
            };

            btnDecreaseTopBlockerHeight.Click += delegate
            {
                ChangeBlockerHeight(true, false);
            };

            btnAddBottomBlocker.Click += delegate
            {
                AddBlocker(false);
            };

            btnRemoveBottomBlocker.Click += delegate
            {
                RemoveBlocker(false);
            };

            btnIncreaseBottomBlockerHeight.Click += delegate
            {
                ChangeBlockerHeight(false, true);
            };

            btnDecreaseBottomBlockerHeight.Click += delegate
            {
                ChangeBlockerHeight(false, false);
            };

            btnResetBlockerConfig.Click += delegate
            {
                ResetBlockerConfig();
            };

            btnLoadBlockerConfig.Click += delegate
            {
                LoadBlockerConfig();
            };

            btnSaveBlockerConfig.Click += delegate
            {
                SaveBlockerConfig();
            };

            btnOKBlockerConfig.Click += delegate
            {
                OKBlockerConfig();
            };

            btnTopBlockerBrighter.Click += delegate
            {
                ChangeBlockerTransparency(true, true);
            };

            btnTopBlockerDimmer.Click += delegate
            {
                ChangeBlockerTransparency(true, false);
            };

            btnBottomBlockerBrighter.Click += delegate
            {
                ChangeBlockerTransparency(false, true);
            };

            btnBottomBlockerDimmer.Click += delegate
            {
                ChangeBlockerTransparency(false, false);
            };
        }
        #endregion

        #region Screen Size Config Popup
        /// <summary>
        /// Binds the screen-size editor's buttons from ScreenSizeConfigPopup's ContentView, which
        /// must already exist, and attaches handlers that add to them on each call. Each minus/plus
        /// pair passes -10 or +10 in one argument position of UpdateScreensize and leaves the
        /// others 0. The width buttons use the first position, height the second, top margin the
        /// third and left margin the sixth.
        /// </summary>
        public void InitScreenSizeBtns()
        {
            btnLeftMarginMinus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnLeftMarginMinus);
            btnLeftMarginPlus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnLeftMarginPlus);
            btnTopMarginMinus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnTopMarginMinus);
            btnTopMarginPlus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnTopMarginPlus);
            btnWidthMinus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnWidthMinus);
            btnWidthPlus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnWidthPlus);
            btnHeightMinus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnHeightMinus);
            btnHeightPlus = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnHeightPlus);
            btnResetScreenSizeConfig = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnResetScreenSizeConfig);
            btnLoadScreenSizeConfig = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnLoadScreenSizeConfig);
            btnSaveScreenSizeConfig = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnSaveScreenSizeConfig);
            btnOKScreenSizeConfig = this.ScreenSizeConfigPopup.ContentView.FindViewById<Button>(Resource.Id.btnOKScreenSizeConfig);

            btnLeftMarginMinus.Click += delegate
            {
                UpdateScreensize(0, 0, 0, 0, 0, -10);
            };

            btnLeftMarginPlus.Click += delegate
            {
                UpdateScreensize(0, 0, 0, 0, 0, 10);
            };

            btnTopMarginMinus.Click += delegate
            {
                UpdateScreensize(0, 0, -10);
            };

            btnTopMarginPlus.Click += delegate
            {
                UpdateScreensize(0, 0, 10);
            };

            btnWidthMinus.Click += delegate
            {
                UpdateScreensize(-10, 0);
            };

            btnWidthPlus.Click += delegate
            {
                UpdateScreensize(10, 0);
            };

            btnHeightMinus.Click += delegate
            {
                UpdateScreensize(0, -10);
            };

            btnHeightPlus.Click += delegate
            {
                UpdateScreensize(0, 10);
            };

            btnResetScreenSizeConfig.Click += delegate
            {
                ResetScreenSize();
            };

            btnLoadScreenSizeConfig.Click += delegate
            {
                LoadScreenConfig();
            };

            btnSaveScreenSizeConfig.Click += delegate
            {
                SaveScreenConfig();
            };

            btnOKScreenSizeConfig.Click += delegate
            {
                ScreenSizeConfigPopup.Dismiss();
            };
        }

        /// <summary>
        /// Gives all 12 screen-size buttons the same background alpha, on a 0 to 255 scale. The
        /// buttons must be bound by InitScreenSizeBtns first.
        /// </summary>
        public void SetScreenSizeButtonsAlpha(int bgColorAlpha)
        {
            btnLeftMarginMinus.Background.Alpha = bgColorAlpha;
            btnLeftMarginPlus.Background.Alpha = bgColorAlpha;
            btnTopMarginMinus.Background.Alpha = bgColorAlpha;
            btnTopMarginPlus.Background.Alpha = bgColorAlpha;
            btnWidthMinus.Background.Alpha = bgColorAlpha;
            btnWidthPlus.Background.Alpha = bgColorAlpha;
            btnHeightMinus.Background.Alpha = bgColorAlpha;
            btnHeightPlus.Background.Alpha = bgColorAlpha;
            btnResetScreenSizeConfig.Background.Alpha = bgColorAlpha;
            btnLoadScreenSizeConfig.Background.Alpha = bgColorAlpha;
            btnSaveScreenSizeConfig.Background.Alpha = bgColorAlpha;
            btnOKScreenSizeConfig.Background.Alpha = bgColorAlpha;
        }
        #endregion
    }
}
