/*
 * Handles the playback side of the activity: localized labels for its popups, a jump-to-time
 * popup, seeking, press-and-hold rewind and fast-forward, brightness and volume steps, device-type
 * checks and showing or hiding the on-screen controls. All seeking runs JavaScript in the WebView
 * against the page's first video element. That script then calls window.local_obj.showTime with
 * the new position and duration, so the position readout refreshes after each seek. Rewinding, or
 * jumping to under 20 seconds, clears currentDrama.lastWatchedTime. The jump-to popup is created
 * and wired once, and its controls must be looked up before its labels are set. Whether controls
 * appear depends on the device type and on the WebView's page title.
 */
using Android.Widget;
using System;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using System.Threading.Tasks;
using Android.Media;

namespace SymeLio
{
    public partial class MainActivity
    {

        /// <summary>
        /// Relabels the twelve screen-size popup buttons in the current language. Every label goes
        /// through the shared Translate method.
        /// </summary>
        public void ChangeScreenSizePopupControlLanguage()
        {
            // Clearing TransformationMethod first removes any transformation a button applies to
            // its text, such as all-caps styling, so the translated text appears exactly as
            // returned.
            btnLeftMarginMinus.TransformationMethod = null;
            btnLeftMarginPlus.TransformationMethod = null;
            btnTopMarginMinus.TransformationMethod = null;
            btnTopMarginPlus.TransformationMethod = null;
            btnWidthMinus.TransformationMethod = null;
            btnWidthPlus.TransformationMethod = null;
            btnHeightMinus.TransformationMethod = null;
            btnHeightPlus.TransformationMethod = null;
            btnResetScreenSizeConfig.TransformationMethod = null;
            btnLoadScreenSizeConfig.TransformationMethod = null;
            btnSaveScreenSizeConfig.TransformationMethod = null;
            btnOKScreenSizeConfig.TransformationMethod = null;

            btnLeftMarginMinus.Text = Translate("Move Left");
            btnLeftMarginPlus.Text = Translate("Move Right");
            btnTopMarginMinus.Text = Translate("Move Up");
            btnTopMarginPlus.Text = Translate("Move Down");
            btnWidthMinus.Text = Translate("- Width");
            btnWidthPlus.Text = Translate("+ Width");
            btnHeightMinus.Text = Translate("- Height");
            btnHeightPlus.Text = Translate("+ Height");
            btnResetScreenSizeConfig.Text = Translate("Reset");
            btnLoadScreenSizeConfig.Text = Translate("Load");
            btnSaveScreenSizeConfig.Text = Translate("Save");
            btnOKScreenSizeConfig.Text = Translate("OK");
        }
        public void ChangeChannelSelectionPopupControlLanguage()
        {

        }
        /// <summary>
        /// Relabels the blocker popup. Labels that mention a blocker go through
        /// BlockerConfigTranslate. The Reset, Load, Save and OK buttons go through the shared
        /// Translate method instead.
        /// </summary>
        public void ChangeBlockerPopupControlLanguage()
        {
            // Transformations are cleared before the texts are set, as in the screen-size popup,
            // so the translated labels are not restyled.
            btnAddTopBlocker.TransformationMethod = null;
            btnRemoveTopBlocker.TransformationMethod = null;
            btnIncreaseTopBlockerHeight.TransformationMethod = null;
            btnDecreaseTopBlockerHeight.TransformationMethod = null;

            btnAddBottomBlocker.TransformationMethod = null;
            btnRemoveBottomBlocker.TransformationMethod = null;
            btnIncreaseBottomBlockerHeight.TransformationMethod = null;
            btnDecreaseBottomBlockerHeight.TransformationMethod = null;

            btnResetBlockerConfig.TransformationMethod = null;
            btnLoadBlockerConfig.TransformationMethod = null;        
            btnSaveBlockerConfig.TransformationMethod = null;
            btnOKBlockerConfig.TransformationMethod = null;

            btnTopBlockerBrighter.TransformationMethod = null;
            btnTopBlockerDimmer.TransformationMethod = null;
            btnBottomBlockerBrighter.TransformationMethod = null;
            btnBottomBlockerDimmer.TransformationMethod = null;
            
            btnAddTopBlocker.Text = BlockerConfigTranslate("Add Top Blocker");
            btnRemoveTopBlocker.Text = BlockerConfigTranslate("Remove Top Blocker");
            btnIncreaseTopBlockerHeight.Text = BlockerConfigTranslate("+ Top Blocker Height");
            btnDecreaseTopBlockerHeight.Text = BlockerConfigTranslate("- Top Blocker Height");

            btnAddBottomBlocker.Text = BlockerConfigTranslate("Add Bottom Blocker");
            btnRemoveBottomBlocker.Text = BlockerConfigTranslate("Remove Bottom Blocker");
            btnIncreaseBottomBlockerHeight.Text = BlockerConfigTranslate("+ Bottom Blocker Height");
            btnDecreaseBottomBlockerHeight.Text = BlockerConfigTranslate("- Bottom Blocker Height");

            btnResetBlockerConfig.Text = Translate("Reset");
            btnLoadBlockerConfig.Text = Translate("Load");
            btnSaveBlockerConfig.Text = Translate("Save");
            btnOKBlockerConfig.Text = Translate("OK");

            btnTopBlockerBrighter.Text = BlockerConfigTranslate("Top Blocker Brighter");
            btnTopBlockerDimmer.Text = BlockerConfigTranslate("Top Blocker Dimmer");
            btnBottomBlockerBrighter.Text = BlockerConfigTranslate("Bottom Blocker Brighter");
            btnBottomBlockerDimmer.Text = BlockerConfigTranslate("Bottom Blocker Dimmer");

        }

        /// <summary>
        /// Translates blocker labels by replacing English fragments inside the string rather than
        /// matching whole phrases. Any Language other than zh_tr, zh_si or ja returns the input
        /// unchanged, so English is the default. With zh_tr, "Remove Top Blocker" first has "Top
        /// Blocker" replaced. The remaining "Remove " prefix is replaced a few lines later, so the
        /// result contains no English.
        /// </summary>
        public string BlockerConfigTranslate(string input)
        {
            if (Language == "zh_tr")
            {
                input = input.Replace("Brighter", "更亮");
                input = input.Replace("Dimmer", "更暗");
                // The first Replace already removes every "Top Blocker", so the chained Replace
                // finds no match and changes nothing.
                input = input.Replace("Top Blocker", "上面屏障").Replace("Top Blocker ", "上面屏障");
                input = input.Replace("Bottom Blocker", "下面屏障").Replace("Bottom Blocker ", "下面屏障");
                // The trailing space is part of the pattern, so "Remove " and "Add " are only
                // matched as prefixes followed by a word. The space is dropped from the output.
                input = input.Replace("Remove ", "刪除");
                input = input.Replace("Add ", "加");
                input = input.Replace("Height", "高度");
            }
            else if (Language == "zh_si")
            {
                input = input.Replace("Brighter", "更亮");
                input = input.Replace("Dimmer", "更暗");
                input = input.Replace("Top Blocker", "上面屏障").Replace("Top Blocker ", "上面屏障");
                input = input.Replace("Bottom Blocker", "下面屏障").Replace("Bottom Blocker ", "下面屏障");
                input = input.Replace("Remove ", "刪除");
                input = input.Replace("Add ", "加");
                input = input.Replace("Height", "高度");
            }
            else if (Language == "ja")
            {
                input = input.Replace("Brighter", "明るく");
                input = input.Replace("Dimmer", "暗く");
                input = input.Replace("Top Blocker", "トップバリア").Replace("Top Blocker ", "トップバリア");
                input = input.Replace("Bottom Blocker", "ボトムバリア").Replace("Bottom Blocker ", "ボトムバリア");
                input = input.Replace("Remove ", "削除する");
                input = input.Replace("Add ", "追加");
                input = input.Replace("Height", "高さ");
            }

            return input;
        }
        /// <summary>
        /// Opens the full-screen jump-to popup. The PopupWindow and its button handlers are set up
        /// only on the first call, so later calls reuse them and never attach the handlers twice.
        /// </summary>
        public void ShowJumpToPopup()
        {
            View jumpToPopupView = LayoutInflater.From(this).Inflate(Resource.Layout.JumpToCC, null);
            int jumpToPopupWidth = WindowManagerLayoutParams.MatchParent;
            int jumpToPopupHeight = WindowManagerLayoutParams.MatchParent;
            
            if (JumpToPopup == null)
            {
                JumpToPopup = new PopupWindow(jumpToPopupView, jumpToPopupWidth, jumpToPopupHeight);
                // InitJumpToBtns fills txTime, tvTime and the button fields. The language method
                // below reads those fields, so this setup must come first.
                InitJumpToBtns();
            }

            ChangeJumpToPopupControlLanguage();

            // Focus is cleared from the WebView once the popup is shown. Making the popup
            // focusable and calling Update then lets the text box and buttons take key and remote
            // input.
            JumpToPopup.ShowAtLocation(Window.DecorView, GravityFlags.Center, 0, 0);
            webView.ClearFocus();

            JumpToPopup.Focusable = true;
            JumpToPopup.Update();

            // Prefills the minutes box with the current playback minute, or leaves it empty when
            // that minute is 0.
            txTime.Text = curPlayTimeMin != 0 ? curPlayTimeMin.ToString() : ""; 

            // Initial focus goes to the 10-minute button, which gives D-pad users a starting point
            // inside the popup.
            btnJumpTo10min.RequestFocusFromTouch();
        }
        /// <summary>
        /// Seeks to an absolute position, with minutes converted to seconds and added to seconds.
        /// For example, JumpTo(10) seeks to 600 s and JumpTo(1, 30) seeks to 90 s. A zero or
        /// negative minutes value adds nothing.
        /// </summary>
        void JumpTo(int minutes=0,int seconds=0)
        {
            if (minutes > 0)
            {
                seconds += minutes * 60;
            }

            // Any target under 20 s counts as a restart, so currentDrama.lastWatchedTime is
            // cleared. For example, JumpTo(0, 0) from the Video Start button clears it, but
            // JumpTo(10) keeps it.
            if (seconds < 20)
            {
                if (currentDrama != null && currentDrama.lastWatchedTime != null)
                {
                    currentDrama.lastWatchedTime = null;
                }
            }
           
            // The script does nothing when the page has no video element. Otherwise it sets
            // currentTime and reports the new position and duration through local_obj.showTime.
            webView.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){document.getElementsByTagName('video')[0].currentTime = " + seconds + " ;window.local_obj.showTime(document.getElementsByTagName('video')[0].currentTime, document.getElementsByTagName('video')[0].duration, true, false);}", null);

            // Empties the minutes box after every jump, so a typed value is not shown again the
            // next time.
            if (txTime != null && txTime.Text != "")
            {
                txTime.Text = "";
            }

        }
        /// <summary>
        /// Looks up the popup's controls inside the popup content, not the activity layout, and
        /// wires them. Each preset button calls JumpTo with a fixed minute count, which is an
        /// absolute seek. The "+5 min" button is different: it calls FastForward(300), which is
        /// relative.
        /// </summary>
        public void InitJumpToBtns()
        {
            tvTime = JumpToPopup.ContentView.FindViewById<TextView>(Resource.Id.textViewTime);
            txTime = JumpToPopup.ContentView.FindViewById<EditText>(Resource.Id.txTime);

            btnJumpToMinSec = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpToMinSec);

            btnJump5min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJump5min);
            btnJumpTo10min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo10min);
            btnJumpTo20min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo20min);
            btnJumpTo30min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo30min);
            btnJumpTo40min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo40min);
            btnJumpTo50min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo50min);
            btnJumpTo60min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo60min);

            btnJumpTo70min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo70min);
            btnJumpTo80min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo80min);
            btnJumpTo90min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo90min);
            btnJumpTo100min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo100min);
            btnJumpTo110min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo110min);
            btnJumpTo120min = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpTo120min);
            btnJumpToVideoStart = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnJumpToVideoStart);


            btnOKJumpToPopup = JumpToPopup.ContentView.FindViewById<Button>(Resource.Id.btnOKJumpToPopup);

            // Pressing Next or Done on the keyboard moves focus to the Jump button rather than
            // seeking right away.
            txTime.EditorAction += TxTime_EditorAction;

            btnJumpToMinSec.Click += delegate
            {
                JumpToMinSec();
            };
            btnJump5min.Click += delegate
            {
                FastForward(300);
            };
            btnJumpTo10min.Click += delegate
            {
                JumpTo(10);
            };
            btnJumpTo20min.Click += delegate
            {
                JumpTo(20);
            };
            btnJumpTo30min.Click += delegate
            {
                JumpTo(30);

            };
            btnJumpTo40min.Click += delegate
            {
                JumpTo(40);
            };
            btnJumpTo50min.Click += delegate
            {
                JumpTo(50);
            };
            btnJumpTo60min.Click += delegate
            {
                JumpTo(60);
            };

            btnJumpTo70min.Click += delegate
            {
                JumpTo(70);
            };
            btnJumpTo80min.Click += delegate
            {
                JumpTo(80);
            };
            btnJumpTo90min.Click += delegate
            {
                JumpTo(90);
            };
            btnJumpTo100min.Click += delegate
            {
                JumpTo(100);
            };
            btnJumpTo110min.Click += delegate
            {
                JumpTo(110);
            };
            btnJumpTo120min.Click += delegate
            {
                JumpTo(120);
            };
            btnJumpToVideoStart.Click += delegate
            {
                JumpTo(0, 0);
            };
            // OK only closes the popup. The next ShowJumpToPopup shows the same instance again.
            btnOKJumpToPopup.Click += delegate
            {
                JumpToPopup.Dismiss();
            };

        }

        /// <summary>
        /// Moves focus to the Jump button for both Next and Done. Every other editor action is left
        /// as it is.
        /// </summary>
        private void TxTime_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            switch (e.ActionId)
            {
                case ImeAction.Next:
                    btnJumpToMinSec.RequestFocusFromTouch();
                    break;
                case ImeAction.Done:
                    btnJumpToMinSec.RequestFocusFromTouch();
                    break;
            }
        }

        /// <summary>
        /// Text that does not parse, and an entered 0, both leave minutes at 0, and nothing happens.
        /// The value is read as minutes, e.g. "15" seeks to 900 s.
        /// </summary>
        public void JumpToMinSec()
        {
            int minutes = 0;
            int.TryParse(txTime.Text, out minutes);
            // A negative entry also passes this check. For example, "-5" calls JumpTo(-5), which
            // adds no minutes, seeks to 0 s and clears the last watched time.
            if (minutes != 0)
            {
                JumpTo(minutes);
            }
        }
        /// <summary>
        /// Zeroes the stored playback minute and second. After this, ShowJumpToPopup opens with an
        /// empty minutes box.
        /// </summary>
        public void ResetCurMinSec()
        {
            curPlayTimeMin = 0;
            curPlayTimeSec = 0;
        }
        /// <summary>
        /// Sets the jump-to popup's texts. It reads fields filled by InitJumpToBtns, so it must
        /// only run after the popup has been created. All labels except OK go through
        /// TranslateJumpToButtons.
        /// </summary>
        public void ChangeJumpToPopupControlLanguage()
        {
            txTime.TransformationMethod = null;
            btnJumpToMinSec.TransformationMethod = null;
            btnJump5min.TransformationMethod = null;

            btnJumpTo10min.TransformationMethod = null;
            btnJumpTo20min.TransformationMethod = null;
            btnJumpTo30min.TransformationMethod = null;

            btnJumpTo40min.TransformationMethod = null;
            btnJumpTo50min.TransformationMethod = null;
            btnJumpTo60min.TransformationMethod = null;

            btnJumpTo70min.TransformationMethod = null;
            btnJumpTo80min.TransformationMethod = null;
            btnJumpTo90min.TransformationMethod = null;

            btnJumpTo100min.TransformationMethod = null;
            btnJumpTo110min.TransformationMethod = null;
            btnJumpTo120min.TransformationMethod = null;

            btnJumpToVideoStart.TransformationMethod = null;
            btnOKJumpToPopup.TransformationMethod = null;

            tvTime.Text = TranslateJumpToButtons("Minutes:");
            btnJumpToMinSec.Text = TranslateJumpToButtons("Jump");
            btnJump5min.Text = TranslateJumpToButtons("+ 5 Min");

            btnJumpTo10min.Text = TranslateJumpToButtons("10 Min");
            btnJumpTo20min.Text = TranslateJumpToButtons("20 Min");
            btnJumpTo30min.Text = TranslateJumpToButtons("30 Min");

            btnJumpTo40min.Text = TranslateJumpToButtons("40 Min");
            btnJumpTo50min.Text = TranslateJumpToButtons("50 Min");
            btnJumpTo60min.Text = TranslateJumpToButtons("60 Min");

            btnJumpTo70min.Text = TranslateJumpToButtons("70 Min");
            btnJumpTo80min.Text = TranslateJumpToButtons("80 Min");
            btnJumpTo90min.Text = TranslateJumpToButtons("90 Min");

            btnJumpTo100min.Text = TranslateJumpToButtons("100 Min");
            btnJumpTo110min.Text = TranslateJumpToButtons("110 Min");
            btnJumpTo120min.Text = TranslateJumpToButtons("120 Min");

            btnJumpToVideoStart.Text = TranslateJumpToButtons("Jump To Video Start");

            btnOKJumpToPopup.Text = Translate("OK");

        }

        /// <summary>
        /// Translates jump-to labels by replacing fragments in order. Longer patterns come before
        /// the patterns they contain. "Minutes" is replaced before "Min", so "Minutes:" becomes a
        /// single localized word plus the colon. Reversing these two would leave "utes" behind. For
        /// the same reason "Jump To " is handled before "Jump". Languages other than the three
        /// listed return the English text.
        /// </summary>
        public string TranslateJumpToButtons(string input)
        {
            if (Language == "zh_tr")
            {
                input = input.Replace("Time", "時間");
                input = input.Replace("Minutes", "分");
                input = input.Replace("Min", "分");
                // For "Jump To Video Start", the prefix is replaced here and "Video Start" two
                // lines later, so the label ends up fully translated.
                input = input.Replace("Jump To ", "跳到");
                input = input.Replace("Jump", "跳");
                input = input.Replace("Video Start", "視頻開始");
                input = input.Replace("Video End", "視頻結束");
            }
            else if (Language == "zh_si")
            {
                input = input.Replace("Time", "时间");
                input = input.Replace("Minutes", "分");
                input = input.Replace("Min", "分");
                input = input.Replace("Jump To ", "跳到");
                input = input.Replace("Jump", "跳");
                input = input.Replace("Video Start", "视频开始");
                input = input.Replace("Video End", "视频结束");
            }
            else if (Language == "ja")
            {
                input = input.Replace("Time", "時間");
                input = input.Replace("Minutes", "分") ;
                input = input.Replace("Min", "分") ;
                // The Japanese branch replaces whole phrases before the bare "Jump". Those phrases
                // are therefore not split into separately translated parts.
                input = input.Replace("Jump To Video Start", "ビデオスタートにジャンプ");
                input = input.Replace("Jump To Video End", "ビデオの終わりにジャンプ");
                input = input.Replace("Jump", "ジャンプ");
            }
                       
            return input;
        }
        /// <summary>
        /// The device checks compare the Device string exactly, so case matters. isTV accepts both
        /// "TV" and "HDTV".
        /// </summary>
        public bool isMobile()
        {
            if(Device== "Mobile")
            {
                return true;
            }
            else return false;
        }
        public bool isTablet()
        {
            if (Device == "Tablet")
            {
                return true;
            }
            else return false;
        }
        public bool isTV()
        {
            if (Device == "TV"|| Device == "HDTV")
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Classifies by screen diagonal only. For example, 6.1 inches gives "Mobile" and 6.5 or
        /// more gives "Tablet". This method never returns "TV".
        /// </summary>
        public string DetermineDeviceTypeByScreen()
        {
            if (GetScreenDiagonalInch() < 6.5)
            {
                // Mobile 
                return "Mobile";
            }
            else
                return "Tablet";

        }

        private void HideStatusBar()
        {
            // Remove System bar
            Window.SetFlags(WindowManagerFlags.Fullscreen,
            WindowManagerFlags.Fullscreen);
        }
        /// <summary>
        /// Immersive sticky mode hides the navigation and status bars. A swipe from the edge shows
        /// them briefly, then they hide again on their own. The Layout flags keep the content laid
        /// out as if the bars were absent, so it does not jump when they reappear.
        /// </summary>
        private void HideNavigationbar()
        {
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)(SystemUiFlags.Fullscreen | SystemUiFlags.ImmersiveSticky | SystemUiFlags.HideNavigation | SystemUiFlags.LayoutStable | SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutFullscreen);
        }
        /// <summary>
        /// Steps the video back by the given number of seconds. Any rewind clears the last watched
        /// time. FastForward does not clear it.
        /// </summary>
        void Rewind(int seconds)
        {
            if (currentDrama != null && currentDrama.lastWatchedTime != null)
            {
                currentDrama.lastWatchedTime = null;
            }
            webView.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){document.getElementsByTagName('video')[0].currentTime -=" + seconds + "; window.local_obj.showTime(document.getElementsByTagName('video')[0].currentTime, document.getElementsByTagName('video')[0].duration, true, false);}", null);
        }
        void FastForward(int seconds)
        {
            webView.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){document.getElementsByTagName('video')[0].currentTime +=" + seconds + ";window.local_obj.showTime(document.getElementsByTagName('video')[0].currentTime, document.getElementsByTagName('video')[0].duration, true, false);}", null);
        }

        /// <summary>
        /// Repeats the step while the button is held. The first step happens immediately. Then the
        /// method checks isBtnPressed every 200 ms and calls itself again. For example, holding a
        /// 10-second button for about one second gives roughly six steps, or 60 s. Clearing
        /// isBtnPressed ends the chain at the next check.
        /// </summary>
        public async void btnFastForwardPressed(int seconds)
        {
            FastForward(seconds);
            await Task.Delay(200);
            {
                if (isBtnPressed == true)
                {
                    btnFastForwardPressed(seconds);
                }

            }

        }
        /// <summary>
        /// Works the same as btnFastForwardPressed, but each repeat calls Rewind. Each repeat
        /// therefore also clears the last watched time.
        /// </summary>
        public async void btnRewindPressed(int seconds)
        {
            Rewind(seconds);
            await Task.Delay(200);
            {
                if (isBtnPressed == true)
                {
                    btnRewindPressed(seconds);
                }
            }

        }
        /// <summary>
        /// Takes seconds as text, e.g. "125.7", and formats them as m:ss, e.g. "2:05".
        /// decimal.ToInt32 drops the fraction, so 125.7 becomes 125. Null or empty
        /// input gives "". Text that does not parse gives "0:00".
        /// </summary>
        public string VideoTimeToMinSec(string currentTime)
        {
            if(currentTime != null && currentTime != "")
            {
                decimal d = 0;
                decimal.TryParse(currentTime, out d);
                int t = decimal.ToInt32(d);

                var tMin = t / 60;
                var tSec = t % 60;

                // Pads single-digit seconds with a zero. For example, 125 gives tMin 2 and tSec 5,
                // so the result is "2:05", and 59 gives "0:59". Minutes are not padded or wrapped
                // into hours, so 3725 gives "62:05".
                return tMin + ":" + (tSec.ToString().Length == 1 ? "0" + tSec.ToString() : tSec.ToString());
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Changes this window's brightness override in steps of 0.1. The current attributes are
        /// copied into a fresh object, changed, then assigned back to Window.Attributes, because
        /// the change only takes effect once it is assigned.
        /// </summary>
        public void AdjustBrightness(bool increase)
        {
            var window = Window;
            var attributes = new WindowManagerLayoutParams();         

            attributes.CopyFrom(window.Attributes);

            if (increase == true)
            {
                // A value of -1 means the window follows the system brightness. Increasing from
                // that state sets 0.0 here, and the step below then makes it 0.1.
                if (attributes.ScreenBrightness == -1)
                {
                    attributes.ScreenBrightness = 0.0f;
                }
                else
                {
                    // Increasing stops at 0.9 or above, leaving the top at about 1.0. In that case
                    // no change is applied and no toast is shown.
                    if (attributes.ScreenBrightness >= 0.9f)
                        return;
                }

                attributes.ScreenBrightness += 0.1f;
                ShowToast("+ Brightness");

            }
            else
            {
                // Decreasing from the system-brightness state jumps straight to 0.1 without a
                // step. From an override value, the floor is 0.1. For example, 0.3 becomes 0.2,
                // and 0.1 returns without any change or toast.
                if (attributes.ScreenBrightness == -1)
                {
                    attributes.ScreenBrightness = 0.1f;
                }
                else
                {
                    if (attributes.ScreenBrightness <= 0.1f)
                        return;
                    attributes.ScreenBrightness -= 0.1f;
                }

                ShowToast("- Brightness");
            }

            window.Attributes = attributes;
        }
        /// <summary>
        /// Changes the volume of the media stream through AudioManager and shows the system volume
        /// UI. The stream volume is read before and after the change. If it did not change, the
        /// video element's own volume is moved instead.
        /// </summary>
        public void AdjustVolume(bool increase)
        {
            AudioManager audioManager = (AudioManager)GetSystemService(Context.AudioService);

            int oldVol = 0;
            int newVol=0;

            if (increase == true)
            {
                oldVol = audioManager.GetStreamVolume(Stream.Music);
                audioManager.AdjustVolume(Adjust.Raise, VolumeNotificationFlags.ShowUi);
                newVol = audioManager.GetStreamVolume(Stream.Music);

                if (oldVol == newVol)
                {
                    // Runs only when raising left the system volume unchanged. It rounds the
                    // element volume to two decimals and adds 0.05, capped at 1. For example, 0.93
                    // becomes 0.98, then 1.
                    webView.EvaluateJavascript("if(document.getElementsByTagName('video')[0].volume<1)document.getElementsByTagName('video')[0].volume=Math.min(1,Math.round(document.getElementsByTagName('video')[0].volume*100)/100+0.05);", null);
                }

                ShowToast("+ Volume");
            }
            else
            {
                oldVol = audioManager.GetStreamVolume(Stream.Music);
                audioManager.AdjustVolume(Adjust.Lower, VolumeNotificationFlags.ShowUi);
                newVol = audioManager.GetStreamVolume(Stream.Music);
                // The element volume is lowered only when the system volume did not change and is
                // not already 0. At system volume 0 nothing else is lowered. Otherwise the element
                // volume drops by 0.05, with a floor of 0.
                if (oldVol == newVol && newVol != 0)
                {
                    webView.EvaluateJavascript("if(document.getElementsByTagName('video')[0].volume>0)document.getElementsByTagName('video')[0].volume=Math.max(0,Math.round(document.getElementsByTagName('video')[0].volume*100)/100-0.05);", null);
                }

                ShowToast("- Volume");
            }
        }

        /// <summary>
        /// After an optional delay in whole seconds, shows the controls that suit the device and
        /// page. Mobile and tablet get the menubar and overlay buttons, and SetMenuBarInvisible is
        /// then called with invisibleTime. Any other device gets the title control bar, except on
        /// the welcome page.
        /// </summary>
        public async void ShowTabletControl(int delaySeconds = 0)
        {

            // The delay is delaySeconds times 1000 milliseconds. For example, 2 waits 2000 ms, and
            // 0 resumes without waiting.
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
            
            if (isTablet() || isMobile())
            {
                HideNavigationbar();
                UpdateDramaLabel();
                menubar.Alpha = 1;
                menubar.Visibility = ViewStates.Visible;

                // During playback, the overlay buttons are shown at half opacity and the year and
                // type filters are hidden.
                if (isVideoPlaying())
                {
                    btnVolumeMinus.Alpha = 0.5f;
                    btnVolumePlus.Alpha = 0.5f;
                    btnBrightnessMinus.Alpha = 0.5f;
                    btnBrightnessPlus.Alpha = 0.5f;
                    btnPlayPause.Alpha = 0.5f;
                    btnRewind.Alpha = 0.5f;
                    btnFastForward.Alpha = 0.5f;
                    tabletControlLayoutTop.Visibility = ViewStates.Visible;
                    tabletControlLayout.Visibility = ViewStates.Visible;

                    tvwType.Visibility = ViewStates.Gone;
                    tvwYear.Visibility = ViewStates.Gone;
                    spnYear.Visibility = ViewStates.Gone;
                    spnType.Visibility = ViewStates.Gone;


                    // Episode and drama controls are shown only for channel types other than
                    // youtube, iptv, liveTV and webtv. Reload and jump-to are shown for every
                    // channel type.
                    if (ChannelType != "youtube" && ChannelType != "iptv" && ChannelType != "liveTV" && ChannelType != "webtv")
                    {
                        ShowPlayDramaVideoControls(true);
                    }

                    ShowReloadButton(true);
                    ShowJumpToButton(true);

                }
                else
                {
                    // Off the player, the overlay buttons are set fully transparent and their
                    // layouts are made Invisible rather than Gone, so they still take up layout
                    // space.
                    btnVolumeMinus.Alpha = 0;
                    btnVolumePlus.Alpha = 0;
                    btnBrightnessMinus.Alpha = 0;
                    btnBrightnessPlus.Alpha = 0;
                    btnPlayPause.Alpha = 0;
                    btnRewind.Alpha = 0;
                    btnFastForward.Alpha = 0;
                    tabletControlLayout.Visibility = ViewStates.Invisible;
                    tabletControlLayoutTop.Visibility = ViewStates.Invisible;

                    ShowPlayDramaVideoControls(false);
                }
                SetMenuBarInvisible(invisibleTime);
            }
            else if (webView.Title != "Welcome Page")
            {
                ShowTitleControlbar(true);
                if (isVideoPlaying())
                {
                    ShowPlayDramaVideoControls(true);

                    // On non-tablet devices, the drama controls are turned off again for the four
                    // streaming channel types after the video controls are shown.
                    if (ChannelType == "youtube" || ChannelType == "iptv" || ChannelType == "liveTV" || ChannelType == "webtv")
                    {
                        ShowDramaControls(false);
                    }
                }
                else
                {
                    ShowPlayDramaVideoControls(false);
                }

            }
        }

        /// <summary>
        /// Decides from the page title, not from the video element, whether the player page is
        /// open. It needs a non-empty title other than about:blank, a ChannelType, and a title that
        /// matches none of the app's own pages. Some page names are compared after Translate and
        /// some literally. Privacy Policy and User Guide match anywhere in the title.
        /// </summary>
        bool isVideoPlaying()
        {
            if (webView.Title != "" && webView.Title != "about:blank" && ChannelType != "" && webView.Title != Translate("Viewed Drama") && webView.Title.IndexOf(Translate("Privacy Policy")) == -1 && webView.Title != Translate("Channel Setting") && webView.Title != Translate("All Drama Listing Page") && webView.Title != "Drama Page" && webView.Title != "Welcome Page" && webView.Title.IndexOf("User Guide") == -1 && webView.Title != Translate("Search Page") && webView.Title != Translate("Setting Page") && webView.Title != Translate("Home"))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// This overload takes a bool and shows or removes both overlay layouts immediately. Gone
        /// takes them out of the layout. The async overload, by contrast, only makes them
        /// Invisible.
        /// </summary>
        void ShowTabletControl(bool show)
        {
            if (show)
            {
                tabletControlLayout.Visibility = ViewStates.Visible;
                tabletControlLayoutTop.Visibility = ViewStates.Visible;
            }
            else
            {
                tabletControlLayout.Visibility = ViewStates.Gone;
                tabletControlLayoutTop.Visibility = ViewStates.Gone;
            }
        }
        /// <summary>
        /// Switches between the listing view and the player view. Passing true shows the menubar,
        /// year filter and type filter, and hides the episode, detail, reload, screen-size and jump
        /// buttons, the overlay controls and the header. Passing false swaps every one of these.
        /// </summary>
        public void ShowDramaListingControls(bool show = true)
        {
            ShowMenubar(show);
            ShowNextEpButton(!show);
            ShowLastEpButton(!show);

            ShowDramaDetailButton(!show);
            ShowReloadButton(!show);
            ShowScreenSizeButton(!show);
            ShowJumpToButton(!show);


            ShowYearControls(show);
            ShowDramaTypeControls(show);


            // Because the argument is a bool, this calls the immediate ShowTabletControl(bool),
            // not the delayed async overload.
            ShowTabletControl(!show);

            ShowHeaderTextBar(!show);
            
        }

        /// <summary>
        /// Any touch on the WebView shows the menubar and header text and calls SetMenuBarInvisible
        /// with invisibleTime again.
        /// </summary>
        private void WebView_Touch(object sender, View.TouchEventArgs e)
        {
            UpdateDramaLabel();
            menubar.Visibility = ViewStates.Visible;
            txtHeaderText.Visibility = ViewStates.Visible;
            SetMenuBarInvisible(invisibleTime);
            // Leaving Handled false passes the touch on to the WebView, so page taps and scrolling
            // keep working.
            e.Handled = false;
        }
    }


}
