/*
 * Reads device facts (advertising id, locale, app and WebView versions, screen metrics, TV or
 * touch mode) and uses them to set up the activity's controls and the size of the video WebView.
 * GetDeviceType feeds Device, which SetDeviceUILogic uses to wire either the TV layout or the
 * touch layout and its button handlers. Screen geometry is shared through fields:
 * DeviceWidth/DeviceHeight come from GetDeviceScreenSize and drive the percentage sizing, while
 * DeviceRealWidth/DeviceRealHeight from GetRealScreenSize seed the viewer baseline that
 * InitViewerScreenSize captures and ResetScreenSize restores. Manual size and margin changes can
 * be stored in and restored from the default shared preferences.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Support.V7.App;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Views.InputMethods;
using Android.Content.Res;
using Android.Media;
using Android.Util;

using Android.Preferences;

using Android.Media.TV;

using Xamarin.Essentials;
using Android.Text.Format;
using Java.Net;
using System.Linq.Expressions;
using Android.Text.Method;
using System.IO.Compression;
using Android.Icu.Util;
using Google.Ads;
using Android.Renderscripts;
using static Android.Renderscripts.Sampler;
using Android.Text;
using Android.Views.Animations;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Being async void, the method returns to its caller at the first await, and callers
        /// cannot await it or see its exceptions. Both lookups swallow their own exceptions, so a
        /// failure only leads to the "not available" message.
        /// </summary>
        public async void GetGAID()
        {
            // The rest of the method runs as a continuation about half a second later, not inside
            // the caller's call.
            await Task.Delay(500);
            string gaid = "";
            try
            {
                

                gaid = Google.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(ApplicationContext).Id;
                
            }
            catch(Exception ex)
            {
                
            }
            
            // The secure-settings lookup is tried only when the advertising client left the value
            // as the initial empty string.
            if(gaid == "")
            {
                try
                {
                    
                    gaid = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, "advertising_id");
                    
                }
                catch(Exception ex)
                {

                } 
            }

            // The outcome is only written to the console; no field is set from it.
            if (gaid != "")
            {
                System.Console.Write("GAID: " + gaid);
            }
            else
            {
                System.Console.Write("GAID not available");
            }
        }

        /// <summary>
        /// Language is overwritten with the code from the current locale, discarding any earlier
        /// value.
        /// </summary>
        public void SetDeviceLanguage()
        {
            Language = GetDeviceLanguage();
        }

        public string GetDeviceLanguage()
        {
            // Locale.ToString() yields forms such as "zh_CN", "zh_TW", "ja_JP" or "en_US". "zh_CN"
            // contains "zh" and its lower case contains "cn", so it gives "zh_si"; "zh_TW" gives
            // "zh_tr"; "ja_JP" gives "ja". Every other locale falls through to "en".
            string phoneLanguage = Resources.Configuration.Locale.ToString();

            // The "zh" test is a case-sensitive substring match anywhere in the locale string.
            // Only the "cn" test lower-cases first.
            if (phoneLanguage.IndexOf("zh") > -1)
            {
                if (phoneLanguage.ToLower().IndexOf("cn") > -1)
                {
                    return "zh_si";
                }
                else
                {
                    return "zh_tr";
                }
            }

            if (phoneLanguage.IndexOf("ja") > -1)
            {
                return "ja";
            }

            return "en";
        }

        /// <summary>
        /// Takes the codes produced by GetDeviceLanguage and returns a label that shows the native
        /// name beside the English one. The checks are substring matches tried in order, so any
        /// unrecognised code gets "English".
        /// </summary>
        public string GetLanguageDescription(string language)
        {

            if (language.IndexOf("zh_tr") > -1)
            {

                return "中文繁體 (Traditional Chinese)";
            }

            if (language.IndexOf("zh_si") > -1)
            {

                return "中文简体 (Simplified Chinese)";
            }

            if (language.IndexOf("ja") > -1)
            {
                return "日本語 Japanese";
            }

            return "English";

        }
        public string GetDeviceDescription()
        {
            // The device type is wrapped as "#HDTV#" (for example) before lookup, so the
            // translation key differs from the bare word. Every '#' is removed from the result, so
            // an input returned unchanged by Translate comes back as the plain device type.
            return Translate("#" + GetDeviceType() + "#").Replace("#", "");
        }

        public string GetSelfHostURL()
        {
            return DramaConfig.SelfHost.SelfHostURL;
        }

        public string GetDeviceVersion()
        {
            // Reads this app's own package info with no extra flags and returns its display
            // version name.
            return Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Application.Context.ApplicationContext.PackageName, 0).VersionName;
        }
        public int GetDeviceVersionCode()
        {
            // Same package lookup as GetDeviceVersion, but returns the integer version code.
            return Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Application.Context.ApplicationContext.PackageName, 0).VersionCode;
        }

        /// <summary>
        /// Prefers the installed system WebView package's version name. If that lookup throws, for
        /// example because the package is not present, the version is taken from the current
        /// WebView's user agent instead.
        /// </summary>
        public string GetWebviewVersion()
        {
            string version;
            try
            {
                version = Application.Context.ApplicationContext.PackageManager.GetPackageInfo("com.google.android.webview", 0).VersionName;

            }
            catch(Exception ex)
            {
                version = webView.Settings.UserAgentString;
                // With a user agent such as "... Chrome/96.0.4664.104 Mobile Safari/537.36", and
                // GetInnerHTML returning the text between the two markers, this gives
                // "96.0.4664.104" after trimming.
                version = GetInnerHTML(ref version, "Chrome/", "Mobile").Trim();
            }
            return version;
        }

        /// <summary>
        /// Returns only the major component, e.g. "96.0.4664.104" splits to "96" and parses to 96.
        /// An empty or non-numeric first part makes TryParse fail, so the result is 0.
        /// </summary>
        public int GetWebviewVersionNumber()
        {
            string version = GetWebviewVersion();
            string versionNumber = version.Split('.')[0];
            int versionCode = 0;
            int.TryParse(versionNumber, out versionCode);
            return versionCode;
        }

        /// <summary>
        /// Refreshes every visible label after a language change. The refresh covers button texts,
        /// the year and channel lists, and the channel popup.
        /// </summary>
        public void ChangeControlLanguage()
        {
            // Clearing the transformation method removes any caps transformation from the button
            // style, so translated text is shown exactly as returned.
            btnHome.TransformationMethod = null;
            btnYoutubeSetting.TransformationMethod = null;
            btnLastChapter.TransformationMethod = null;
            btnNextChapter.TransformationMethod = null;
            btnRecentlyViewed.TransformationMethod = null;
            btnBack.TransformationMethod = null;
            btnChannel.TransformationMethod = null;
            btnReload.TransformationMethod = null;
            btnRewind.TransformationMethod = null;
            btnFastForward.TransformationMethod = null;
            btnPlayPause.TransformationMethod = null;
            btnBrightnessPlus.TransformationMethod = null;
            btnBrightnessMinus.TransformationMethod = null;
            btnVolumePlus.TransformationMethod = null;
            btnVolumeMinus.TransformationMethod = null;
            btnSource.TransformationMethod = null;
            btnResolution.TransformationMethod = null;
            btnScreenSize.TransformationMethod = null;
            btnJumpToTime.TransformationMethod = null;


            btnHome.Text = Translate("Home");
            tvwType.Text = Translate("Type");
            tvwYear.Text = Translate("Year");
            btnLastChapter.Text = Translate("Last Ep");
            btnNextChapter.Text = Translate("Next Ep");
            btnRecentlyViewed.Text = Translate("Viewed");
            btnBack.Text = Translate("Detail");
            tvwQuality.Text = Translate("Quality");
            btnChannel.Text = Translate("Channel");
            btnReload.Text = Translate("Reload");
            
            // The number is put into the key before translation, so with videoJumpTime 10 the
            // lookup key is "-10 Seconds".
            btnRewind.Text = Translate("-" + videoJumpTime + " Seconds");
            btnFastForward.Text = Translate("+" + videoJumpTime + " Seconds");


            btnPlayPause.Text = Translate("Play/Pause");
            btnBrightnessPlus.Text = Translate("+ Brightness");
            btnBrightnessMinus.Text = Translate("- Brightness");
            btnVolumePlus.Text = Translate("+ Volume");
            btnVolumeMinus.Text = Translate("- Volume");
            btnYoutubeSetting.Text = Translate("Video Setting");
            btnSource.Text = Translate("Source");
            btnResolution.Text = Translate("Quality");
            btnScreenSize.Text = Translate("Screen Config");
            // This button uses its own translator rather than Translate.
            btnJumpToTime.Text = TranslateJumpToButtons("Time");

            SetYears(GetYears());
            // The year list is rebuilt first, then the channel data is updated and the channel
            // list set up, in that order.
            UpdateChannelList(Channels);
            SetupChannelList();


            // The popup's list is refreshed only once the popup object exists. Until then it is
            // skipped.
            if (ChannelSelectionPopup != null)
            {
                UpdateChannelSelectionList();
            }

        }

        /// <summary>
        /// Stores the display size reported by GetMetrics, which can be smaller than the physical
        /// panel when system bars are excluded. The percentage sizing in UpdateScreensize(int) and
        /// the drama page popup size depend on these fields, so this must run first.
        /// </summary>
        public void GetDeviceScreenSize()
        {
            var dm = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(dm);
            DeviceHeight = dm.HeightPixels;
            DeviceWidth = dm.WidthPixels;
        }



        /// <summary>
        /// Converts each axis from pixels to inches using that axis's dpi, then applies Pythagoras.
        /// For example, 1920x1080 at 160 dpi on both axes gives 12 and 6.75 inches, so the diagonal
        /// is about 13.77. It also refreshes DeviceWidth and DeviceHeight as a side effect.
        /// </summary>
        public double GetScreenDiagonalInch()
        {
            var dm = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(dm);
            DeviceHeight = dm.HeightPixels;
            DeviceWidth = dm.WidthPixels;
            double x = 0;
            double y = 0;
            y = dm.HeightPixels / dm.Ydpi;
            x = dm.WidthPixels / dm.Xdpi;
            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// GetRealSize reports the full display including system decorations. These values become
        /// the viewer baseline in InitViewerScreenSize.
        /// </summary>
        public void GetRealScreenSize()
        {
            var pt = new Point();
            WindowManager.DefaultDisplay.GetRealSize(pt);
            DeviceRealWidth = pt.X;
            DeviceRealHeight = pt.Y;
        }



        /// <summary>
        /// Attaches focus and click handlers to the title-bar controls. Must be called only once,
        /// as each call adds another set of handlers.
        /// </summary>
        private void SetupControlEvents()
        {
            // FocusChange fires on both gaining and losing focus. The HasFocus check makes only
            // the gain reveal the title control bar, which keeps it visible while D-pad focus
            // moves across these controls.
            btnHome.FocusChange += delegate
            {
                if (btnHome.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnChannel.FocusChange += delegate
            {
                if (btnChannel.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            spnChannel.FocusChange += delegate
            {
                if (spnChannel.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            spnYear.FocusChange += delegate
            {
                if (spnYear.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            spnType.FocusChange += delegate
            {
                if (spnType.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            spnQuality.FocusChange += delegate
            {
                if (spnQuality.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnReload.FocusChange += delegate
            {
                if (btnReload.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            
            btnBack.FocusChange += delegate
            {
                if (btnBack.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnRecentlyViewed.FocusChange += delegate
            {
                if (btnRecentlyViewed.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnNextChapter.FocusChange += delegate
            {
                if (btnNextChapter.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnLastChapter.FocusChange += delegate
            {
                if (btnLastChapter.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnYoutubeSetting.FocusChange += delegate
            {
                if (btnYoutubeSetting.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnSource.FocusChange += delegate
            {
                if (btnSource.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnResolution.FocusChange += delegate
            {
                if (btnResolution.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnScreenSize.FocusChange += delegate
            {
                if (btnScreenSize.HasFocus)
                {
                    ShowTitleControlbar(true);
                }
            };

            btnJumpToTime.FocusChange += delegate {
                if (btnJumpToTime.HasFocus) {
                    ShowTitleControlbar(true);
                }
            };

            // When the menu bar is fully transparent, the first tap only reveals the controls and
            // returns. The button's action needs a second tap once the bar is visible.
            btnHome.Click += delegate (System.Object sender, EventArgs e)
            {
                if(menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }

                ChangeChannel("Home");
            };

            btnReload.Click += delegate (System.Object sender, EventArgs e)
            {
                if (menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }
                ReloadPage();
            };

            btnBack.Click += delegate (System.Object sender, EventArgs e)
            {
                // With no current drama link this returns before the visibility check, so the tap
                // does nothing at all, not even reveal the hidden bar.
                if (currentDrama == null || currentDrama.dramaLink == null || currentDrama.dramaLink == "")
                    {
                    return;
                }


                if (menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }


                // Screen size, blocker settings and the interval timer are reset, and an ad
                // requested, before the controls are hidden and the drama page shown.
                ResetScreenSize();
                ResetBlockerConfig();
                StopSetInterval(0);
                RequestAd();

                ShowTabletControl(false);
                GoBackToDramaPage();

            };

            btnRecentlyViewed.Click += delegate (System.Object sender, EventArgs e)
            {
                if (menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }

                // The page is blanked and the drama list and listing replaced with empty instances
                // before the recently viewed list is built. Any exception from building it is
                // caught and ignored.
                ShowLoadingPage(true);
                StopSetInterval(0);
                ResetScreenSize();
                ResetBlockerConfig();
                webView.LoadUrl("about:blank");

                RequestAd();

                ResetDropDown();

                ShowTabletControl(false);

                dramas = new List<Drama>();
                currentDramaListing = new DramaListing();

                try
                {
                    ShowRecentlyViewed(true);
                }
                catch (Exception ex)
                {

                }


            };

            btnNextChapter.Click +=

            delegate (System.Object sender, EventArgs e)
            {
                if (menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }

                GoToNextChapter();
            };

            btnLastChapter.Click += delegate (System.Object sender, EventArgs e)
            {
                if (menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }

                GoToLastChapter();
            };


            btnYoutubeSetting.Click += delegate (System.Object sender, EventArgs e)
            {
                if (menubar.Alpha == 0)
                {
                    ShowTabletControl(0);
                    return;
                }
                OpenYoutubeSetting();
            };

            // These four buttons have no hidden-bar check, so they act on the first tap even when
            // the menu bar is transparent.
            btnSource.Click += delegate
            {
                ShowVideoSourcePopup();
            };

            btnResolution.Click += delegate
            {
                // Always passes 480, whatever resolution is current.
                ChangeResolution(480);
            };

            btnScreenSize.Click += delegate
            {
                ShowScreenSizePopup();
            };

            btnJumpToTime.Click += delegate {
                ShowJumpToPopup();
            };
        }

        string GetDeviceModel()
        {
            return Android.OS.Build.Model;
        }
        void SetDeviceType()
        {
            Device = GetDeviceType();
        }
        /// <summary>
        /// Television UI mode always maps to "HDTV". Every other mode is decided by screen size in
        /// DetermineDeviceTypeByScreen.
        /// </summary>
        private string GetDeviceType()
        {
            var uiModeManager = (UiModeManager)GetSystemService(Context.UiModeService);
            if (uiModeManager.CurrentModeType == UiMode.TypeTelevision)
            {

                return "HDTV";

            }

            return DetermineDeviceTypeByScreen();
        }

        /// <summary>
        /// Device must already be set (see SetDeviceType), since it is passed to the config update
        /// and decides the branch below. The channel popup is initialised before either branch
        /// wires btnChannel to show it.
        /// </summary>
        private void SetDeviceUILogic()
        {
            dramaConfig.UpdateConfig(Device);
            
            InitChannelSelectionPopup();

            if (isTV())
            {
                // Applies the stored percentage, which sets the WebView size and the menu bar's
                // top margin from DeviceWidth and DeviceHeight.
                UpdateScreensize(ScreenSize);
                // The stored touch-mode channel handler is removed first, so a tap does not run
                // both handlers.
                if(btnChannelClick != null)
                {
                    btnChannel.Click -= btnChannelClick;
                }
                
                btnChannel.Click += delegate
                {
                    ShowChannelSelectionPopup();
                };

                SetMenuBarInvisible(invisibleTime);
                ShowTabletControl(false);

                // TV branch: every title-bar label gets a fixed 16 sp text size.
                btnHome.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                tvwType.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                tvwYear.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnLastChapter.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnNextChapter.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnRecentlyViewed.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnBack.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                tvwQuality.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnChannel.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnReload.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnYoutubeSetting.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnSource.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnResolution.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnScreenSize.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);
                btnJumpToTime.SetTextSize(Android.Util.ComplexUnitType.Sp, 16);

                // An invisible view still takes up layout space, so the spinner's width is also
                // cut to 1 pixel to reclaim almost all of it.
                spnChannel.Visibility = Android.Views.ViewStates.Invisible;
                ViewGroup.LayoutParams spnChannelParams = spnChannel.LayoutParameters;
                spnChannelParams.Width = 1;
                spnChannel.LayoutParameters = spnChannelParams;
            }

            else if (isTablet() || isMobile())
            {
                // Touch screen device
                ShowTabletControl(0);
                // Touch devices use a fixed value of 10 here instead of invisibleTime.
                SetMenuBarInvisible(10);

                if (btnChannelClick != null)
                {
                    btnChannel.Click -= btnChannelClick;
                }


                // The handler is kept in a field so the next call can unsubscribe exactly this
                // delegate before adding a new one.
                btnChannelClick =
                delegate
                {
                    ShowTabletControl(0);
                    ShowChannelSelectionPopup();
                };

                btnChannel.Click += btnChannelClick;
                spnChannel.Visibility = Android.Views.ViewStates.Invisible;
                
                ViewGroup.LayoutParams spnChannelParams = spnChannel.LayoutParameters;
                spnChannelParams.Width = 1;
                spnChannel.LayoutParameters = spnChannelParams;


                // ShowTabletControl(true) is called only when the current drama has both an
                // episode and a link, and ShowTabletControl(0) follows in every case.
                menubar.Touch += delegate
                {

                    if (currentDrama != null && currentDrama.dramaEpisode != null && currentDrama.dramaLink != null)
                    {
                        ShowTabletControl(true);
                    }
                    ShowTabletControl(0);
                };

                // Only Down and Up are handled. Down sets isBtnPressed and seeks only if the
                // button is visible (non-zero alpha), so a press on a hidden button just reveals
                // the controls. Up clears the flag.
                btnRewind.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    switch (e.Event.Action)
                    {
                        case MotionEventActions.Down:

                            isBtnPressed = true;

                            if (btnRewind.Alpha != 0)
                            {
                                btnRewindPressed(videoJumpTime);
                            }

                            ShowTabletControl(0);

                            break;
                        case MotionEventActions.Up:

                            isBtnPressed = false;

                            break;

                    }
                };

                btnFastForward.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    switch (e.Event.Action)
                    {
                        case MotionEventActions.Down:

                            isBtnPressed = true;

                            if (btnFastForward.Alpha != 0)
                            {
                                btnFastForwardPressed(videoJumpTime);
                            }

                            ShowTabletControl(0);

                            break;
                        case MotionEventActions.Up:

                            isBtnPressed = false;

                            break;

                    }
                };

                // Unlike rewind and fast forward, this and the brightness and volume handlers act
                // only on Down and do not touch isBtnPressed.
                btnPlayPause.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        if (btnPlayPause.Alpha != 0)
                        {
                            VideoPlayPause();
                        }

                        ShowTabletControl(0);
                    }
                };

                btnBrightnessMinus.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        if (btnBrightnessMinus.Alpha != 0)
                        {
                            AdjustBrightness(false);
                        }

                        ShowTabletControl(0);
                    }
                };

                btnBrightnessPlus.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        if (btnBrightnessPlus.Alpha != 0)
                        {
                            AdjustBrightness(true);
                        }

                        ShowTabletControl(0);
                    }
                };

                btnVolumeMinus.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        if (btnVolumeMinus.Alpha != 0)
                        {
                            AdjustVolume(false);
                        }

                        ShowTabletControl(0);
                    }
                };

                btnVolumePlus.Touch += delegate (System.Object s, View.TouchEventArgs e)
                {
                    if (e.Event.Action == MotionEventActions.Down)
                    {
                        if (btnVolumePlus.Alpha != 0)
                        {
                            AdjustVolume(true);
                        }

                        ShowTabletControl(0);
                    }
                };

                // Both layout methods run, tablet first then mobile, whichever of the two device
                // types matched.
                SetTabletLayout();
                SetMobileLayout();
            }
        }

        /// <summary>
        /// Adds the step and clamps the result to 70–100 percent. For example, 95 + 10 becomes 100,
        /// and 72 − 10 becomes 70.
        /// </summary>
        public void ChangeScreenSize(int size)
        {
            ScreenSize = ScreenSize + size;

            if (ScreenSize > 100)
            {
                ScreenSize = 100;
            }

            if (ScreenSize < 70)
            {
                ScreenSize = 70;
            }

            UpdateScreensize(ScreenSize);
        }

        /// <summary>
        /// Scales the WebView to the given percentage of DeviceWidth and DeviceHeight and shifts
        /// the menu bar to match. For example, 1920x1080 at 90% gives 1728x972.
        /// </summary>
        public void UpdateScreensize(int screenSizePercentage)
        {
            ViewGroup.LayoutParams parms = webView.LayoutParameters;
            parms.Width = decimal.ToInt32(DeviceWidth * screenSizePercentage / 100);
            parms.Height = decimal.ToInt32(DeviceHeight * screenSizePercentage / 100);
            webView.LayoutParameters = parms;

            ViewGroup.MarginLayoutParams vlayout = (ViewGroup.MarginLayoutParams)menubar.LayoutParameters;
            // The menu bar's top margin grows by 6 per percent below 100. That gives 0 at 100%, 60
            // at 90% and 180 at the 70% minimum.
            vlayout.TopMargin = 6 * (100 - screenSizePercentage);
            menubar.LayoutParameters = vlayout;



            // Updates the percentage label inside the loaded page through its 'screen-size-label'
            // element. If no such element exists, the script fails within the page.
            webView.EvaluateJavascript("document.getElementById('screen-size-label').innerHTML='"+Translate("Screen Size")+": "+screenSizePercentage+"%'", null);

        }


        /// <summary>
        /// Applies relative changes. Each argument is added to the current width, height or margin,
        /// so calling with (-20) shrinks the width by 20 pixels. Repeated calls accumulate.
        /// </summary>
        public void UpdateScreensize(int width = 0, int height = 0, int topMargin = 0, int rightMargin = 0, int bottomMargin = 0, int leftMargin = 0)
        {
            ViewGroup.LayoutParams parms = webView.LayoutParameters;
            // A relative size cannot take an offset, so the captured viewer size is used as the
            // starting point instead.
            if(parms.Width == ViewGroup.LayoutParams.MatchParent)
            {
                // Only Width is tested for MatchParent, and both dimensions are then rebuilt from
                // the viewer baseline. For example, viewerWidth 1920 and width −20 give 1900.
                parms.Width = viewerWidth + width;
                parms.Height = viewerHeight + height;
            }
            else
            {
                parms.Width = parms.Width + width;
                parms.Height = parms.Height + height;
            }
            
            webView.LayoutParameters = parms;

            // The cast needs the WebView's parent to supply margin-capable layout params. Unlike
            // UpdateScreensize(int), these margins belong to the WebView, not the menu bar.
            ViewGroup.MarginLayoutParams vlayout = (ViewGroup.MarginLayoutParams)webView.LayoutParameters;
            vlayout.TopMargin = vlayout.TopMargin + topMargin;
            vlayout.RightMargin = vlayout.RightMargin + rightMargin;
            vlayout.BottomMargin = vlayout.BottomMargin + bottomMargin;
            vlayout.LeftMargin = vlayout.LeftMargin + leftMargin;
            webView.LayoutParameters = vlayout;

        }

        /// <summary>
        /// Stores the WebView's current size and top and left margins in the default shared
        /// preferences. Right and bottom margins are not saved.
        /// </summary>
        public void SaveScreenConfig()
        {
            if(webView == null)
            {
                return;
            }
            ViewGroup.LayoutParams parms = webView.LayoutParameters;
            ViewGroup.MarginLayoutParams vlayout = (ViewGroup.MarginLayoutParams)webView.LayoutParameters;

            
            ISharedPreferencesEditor edit = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit();

            // A non-positive width such as MatchParent (−1) or WrapContent (−2) is not written, so
            // a later load keeps whatever size is current for it.
            if(parms.Width > 0)
            {
                edit.PutInt("ScreenWidth", parms.Width);
            }
            
            if(parms.Height > 0)
            {
                edit.PutInt("ScreenHeight", parms.Height);
            }
            edit.PutInt("ScreenTopMargin", vlayout.TopMargin);
            edit.PutInt("ScreenLeftMargin", vlayout.LeftMargin);

            // Apply commits to the in-memory preferences at once and writes to disk in the
            // background.
            edit.Apply();

            ShowToast("Screen Config Saved", true, true);

        }

        /// <summary>
        /// Each key falls back to the WebView's current value, so a missing key leaves that
        /// dimension or margin unchanged.
        /// </summary>
        private void LoadScreenConfig()
        {
            
            ViewGroup.LayoutParams parms = webView.LayoutParameters;
            ViewGroup.MarginLayoutParams vlayout = (ViewGroup.MarginLayoutParams)webView.LayoutParameters;


            ISharedPreferences preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            parms.Width = preferences.GetInt("ScreenWidth", parms.Width);
            parms.Height = preferences.GetInt("ScreenHeight", parms.Height);
            vlayout.TopMargin = preferences.GetInt("ScreenTopMargin", vlayout.TopMargin);
            vlayout.LeftMargin = preferences.GetInt("ScreenLeftMargin", vlayout.LeftMargin);

            webView.LayoutParameters = parms;
            webView.LayoutParameters = vlayout;

            ShowToast("Screen Config Loaded", true, true);

        }

        /// <summary>
        /// Restores the baseline captured by InitViewerScreenSize. The size is restored only once a
        /// baseline width exists, and the margins only when the captured top margin is non-zero;
        /// right, bottom and left are zeroed.
        /// </summary>
        public void ResetScreenSize()
        {
            if(viewerWidth > 0)
            {
                ViewGroup.LayoutParams parms = webView.LayoutParameters;            
                parms.Width = viewerWidth;
                parms.Height = viewerHeight;
                webView.LayoutParameters = parms;                
            }

            if(viewerTopMargin != 0)
            {
                ViewGroup.MarginLayoutParams vlayout = (ViewGroup.MarginLayoutParams)webView.LayoutParameters;
                vlayout.TopMargin = viewerTopMargin;
                vlayout.RightMargin = 0;
                vlayout.BottomMargin = 0;
                vlayout.LeftMargin = 0;
                webView.LayoutParameters = vlayout;
            }

            // On TV the percentage sizing is applied afterwards, replacing the restored width and
            // height with the ScreenSize percentage.
            if (isTV())
            {
                UpdateScreensize(ScreenSize);
            }
        }

        /// <summary>
        /// Captures the baseline once. Zero doubles as "not captured", so if DeviceRealWidth or the
        /// WebView's top margin is still 0, the capture is retried on the next call.
        /// </summary>
        public void InitViewerScreenSize()
        {
            if(viewerWidth == 0)
            {
                viewerWidth = DeviceRealWidth;
                viewerHeight = DeviceRealHeight;
            }

            if(viewerTopMargin == 0)
            {             
                ViewGroup.MarginLayoutParams vlayout = (ViewGroup.MarginLayoutParams)webView.LayoutParameters;
                viewerTopMargin = vlayout.TopMargin;
            }
        }

        /// <summary>
        /// The popup, its buttons and the viewer baseline are created only on the first call, at
        /// full-screen size. Later calls reuse them and only refresh the language and show the
        /// popup again.
        /// </summary>
        public void ShowScreenSizePopup()
        {
            View contentView = LayoutInflater.From(this).Inflate(Resource.Layout.screen_config_layout, null);
            int pWidth = LinearLayout.LayoutParams.MatchParent;
            int pHeight = LinearLayout.LayoutParams.MatchParent;

            if(ScreenSizeConfigPopup == null)
            {
                ScreenSizeConfigPopup = new PopupWindow(contentView, pWidth, pHeight);
                InitScreenSizeBtns();
                InitViewerScreenSize();
            }

            ChangeScreenSizePopupControlLanguage();

            ScreenSizeConfigPopup.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
            // Focus is taken from the WebView so key events go to the popup's controls.
            webView.ClearFocus();

            // A change to Focusable on a showing PopupWindow takes effect only after Update, so
            // the two lines must stay in this order.
            ScreenSizeConfigPopup.Focusable = true;
            ScreenSizeConfigPopup.Update();


            // Focus is moved to this button even in touch mode, giving D-pad navigation a fixed
            // starting point.
            btnLeftMarginMinus.RequestFocusFromTouch();
        }

        /// <summary>
        /// Creates the drama page popup once, sized to DeviceWidth and DeviceHeight as they are
        /// when first called, and keeps its WebView in DramapageWebview. Later calls do nothing.
        /// </summary>
        public void InitializeDramapagePopupWindow()
        {
            if (DramapagePopupWindow == null)
            {

                View popupLayoutView = LayoutInflater.From(this).Inflate(Resource.Layout.channel_dramapage_layout, null);
                var popupWidth = DeviceWidth;
                var popupHeight = DeviceHeight;


                // The content view is made focusable in both modes, and the popup focusable and
                // touchable, so it can receive both key and touch input.
                popupLayoutView.Focusable = true;
                popupLayoutView.FocusableInTouchMode = true;

                DramapagePopupWindow = new PopupWindow(popupLayoutView, popupWidth, popupHeight) { Focusable = true, Touchable = true };

                DramapageWebview = DramapagePopupWindow.ContentView.FindViewById<WebView>(Resource.Id.dramapageWebview);
            }
        }
    }

        

}
