/*
 * Runs the app's launcher activity, a WebView-based video browser for phone, tablet and TV; the
 * Leanback launcher filter lists it on Android TV. OnCreate runs a fixed sequence: window setup,
 * device detection, an asynchronous fetch of the channel JSON, then the WebViews with their
 * JavaScript bridges, spinners and buttons, control events, and the last watched page. Channel
 * settings arrive as JSON text and are written by reflection into static fields of nested
 * DramaConfig types. Interstitials come from three ad SDKs, tried in the order of a name list
 * downloaded at startup. Back presses share a five-second double-press confirmation through
 * isBackPressed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Provider;
using Android.Util;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Support.V7.App;

//Ads
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Config;
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Sdk;
using Com.Ironsource.Mediationsdk.Utils;
using Android.Gms.Ads;
using Com.Adcolony.Sdk;
using Android.Gms.Ads.Identifier;
using Java.Lang.Reflect;


namespace SymeLio
{
    [Activity(MainLauncher = true,
        Icon = "@drawable/tv_icon",
        Banner = "@drawable/solvatia_tv_banner",
        Logo = "@drawable/solvatia_tv_banner",
        Label = "@string/app_name",
        Theme = "@style/MyTheme.Splash",
        ScreenOrientation = ScreenOrientation.SensorLandscape,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation,
        Exported = true)]
    [IntentFilter(new[] { Intent.ActionMain }, AutoVerify = true, Icon = "@drawable/solvatia_tv_banner", Categories = new[] { "android.intent.category.LEANBACK_LAUNCHER" })]

    public partial class MainActivity : AppCompatActivity
    {
        // Global variables
        public int DeviceHeight;
        public int DeviceWidth;
        public int DeviceRealHeight;
        public int DeviceRealWidth;
        public int ScreenMarginTop;

        // Define Webviews
        private WebView webView;
        private WebView webView2;
        // Client for the main webView; InitializeParameters gives it a back-reference to this
        // activity through main so that page events can call back here.
        private HelloWebViewClient hwc;

        // Define controls
        private Button btnHome;
        private Button btnChannel;
        private Button btnReload;
        private Button btnBack;
        private Button btnRecentlyViewed;
        private Button btnNextChapter;
        private Button btnLastChapter;
        private Button btnYoutubeSetting;
        private Button btnSource;
        private Button btnResolution;
        private Button btnScreenSize;
        private Button btnJumpToTime;

        private TextView txtHeaderText;
        private TextView tvwType;
        private TextView tvwYear;
        private TextView tvwQuality;

        // Ad parameters
        public bool isAdPlaying;
        protected Android.Gms.Ads.AdView adView;
        protected InterstitialAd admobInterstitialAd;

        public int Resolution;
        public int defaultResolution;

        LinearLayout menubar;
        Spinner spnChannel;
        Spinner spnQuality;
        Spinner spnYear;
        Spinner spnType;


        LinearLayout tabletControlLayout;
        LinearLayout tabletControlLayoutTop;
        Button btnRewind;
        Button btnFastForward;
        Button btnPlayPause;
        Button btnBrightnessMinus;
        Button btnBrightnessPlus;
        Button btnVolumeMinus;
        Button btnVolumePlus;

        Button btnLeftMarginMinus;
        Button btnLeftMarginPlus;
        Button btnTopMarginMinus;
        Button btnTopMarginPlus;
        Button btnWidthMinus;
        Button btnWidthPlus;
        Button btnHeightMinus;
        Button btnHeightPlus;
        Button btnResetScreenSizeConfig;
        Button btnLoadScreenSizeConfig;
        Button btnSaveScreenSizeConfig;
        Button btnOKScreenSizeConfig;

        public int curPlayTimeMin;
        public int curPlayTimeSec;

        int keyPressed;

        // Bridge object registered on webView under the name local_obj, so page scripts reach it
        // as window.local_obj.
        InJavaScriptLocalObj jsObj;

        bool hasCaption;
        string ChannelType;

        Dictionary<string, string> IPTVChannelURLList;

        public string DramaPage;
        public string CurrentURL;
        public string LastURL;
        public string LastWatchedTime;
        public const bool canDebug = false;
        public const bool toShowAd = true;

        public DramaConfig dramaConfig;
        public Drama currentDrama;
        public List<string> recentDrama;
        public List<Drama> dramas;
        public DramaListing currentDramaListing;

        public int timerCounter;

        public bool functionStart;
        public bool functionCancel;
        // Off-screen WebView created in InitializeParameters and never added to a layout; it loads
        // pages in the background with its own client and the loader_obj bridge.
        public WebView loaderWebview;

        private EventHandler btnChannelClick;

        private Toast toast;

        public int viewerWidth;
        public int viewerHeight;
        public int viewerTopMargin;


        //Ads 
        public List<string> adNetworks;

        MyIronSourceInterstitialListener ironSourceListener;

        const string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
        const string ADCOLONY_ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";
        AdColonyAppOptions appOptions;
        public AdColonyInterstitial adColonyInterstitial;
        public AdColonyInterstitialListener adColonyListener;

        // Set by the first back press and cleared five seconds later by ExitApp; a second press
        // while it is true carries out the pending action.
        public bool isBackPressed;
        public bool isBtnPressed;
        public PopupWindow ScreenSizeConfigPopup;


        public PopupWindow DramapagePopupWindow;
        public WebView DramapageWebview;

        public ChannelConfiguration chnlConfig;
        public PopupWindow ChannelSelectionPopup;
        public Button btnCloseChannelSelectionPopup;
        public TextView ChannelName;
        public ListView ChannelList;
        public TextView ChannelSelectionGuide;
        public Button btnLeftChannel;
        public Button btnRightChannel;


        public PopupWindow BlockerConfigPopup;
        public int topBlockerHeight;
        public int bottomBlockerHeight;
        public Button btnAddTopBlocker;
        public Button btnRemoveTopBlocker;
        public Button btnIncreaseTopBlockerHeight;
        public Button btnDecreaseTopBlockerHeight;
        public Button btnAddBottomBlocker;
        public Button btnRemoveBottomBlocker;
        public Button btnIncreaseBottomBlockerHeight;
        public Button btnDecreaseBottomBlockerHeight;
        public Button btnResetBlockerConfig;
        public Button btnLoadBlockerConfig;
        public Button btnSaveBlockerConfig;
        public Button btnOKBlockerConfig;
        public Button btnTopBlockerBrighter;
        public Button btnTopBlockerDimmer;
        public Button btnBottomBlockerBrighter;
        public Button btnBottomBlockerDimmer;

        public PopupWindow JumpToPopup;
        TextView tvTime;
        public EditText txTime;
        public Button btnJumpToMinSec;
        public Button btnJump5min;
        public Button btnJumpTo10min;
        public Button btnJumpTo20min;
        public Button btnJumpTo30min;
        public Button btnJumpTo40min;
        public Button btnJumpTo50min;
        public Button btnJumpTo60min;
        public Button btnJumpTo70min;
        public Button btnJumpTo80min;
        public Button btnJumpTo90min;
        public Button btnJumpTo100min;
        public Button btnJumpTo110min;
        public Button btnJumpTo120min;
        public Button btnJumpToVideoStart;
        public Button btnOKJumpToPopup;

        public bool isTimerStart;
        public bool userPaused;
        public bool isEpisodeChanged;

        public Dictionary<string, string> BigDramasImageDetail;


        // SetTheme swaps the splash theme declared on the activity for the regular one before
        // base.OnCreate. RequestWindowFeature has to come before SetContentView, because Android
        // rejects window features requested afterwards. InitializeParameters must create the views
        // before SetupControlEvents attaches handlers and before LoadLastWatchedURL uses webView.
        protected override void OnCreate(Bundle savedInstanceState)
        {

            SetTheme(Resource.Style.MyTheme2);
            RequestWindowFeature(WindowFeatures.NoTitle);
            HideStatusBar();
            HideNavigationbar();

            base.OnCreate(savedInstanceState);

            // Xamarin.Essentials needs the activity registered before any of its APIs are used.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            SetContentView(Resource.Layout.activity_main);
            // Keeps the display awake while the activity is in front, so the screen timeout does
            // not interrupt playback.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            //Detemine if it is a tablet or phone, if not, this will detect if it is tv
            SetDeviceType();
            //detect device language
            SetDeviceLanguage();
            //Set the Width and Height of the Device
            GetDeviceScreenSize();
            GetRealScreenSize();

            // This is an async void method, so it returns at its first await and navSourceJson is
            // written only later. PreloadDynamicChannels therefore falls back to the bundled file
            // while that value is still empty.
            RetrieveServerChannelsInfo();

            LoadSetting();

            InitializeParameters();
            PreloadDynamicChannels();
            ChangeControlLanguage();

            LoadData();


            SetupControlEvents();
            //Specify UI logic for mobile / tablet / tv
            SetDeviceUILogic();
            SetDefaultResolution();
            LoadLastWatchedURL();


        }


        // Requests write access to external storage only when it is not yet granted. Android
        // passes the request code 125 back to the permission-result callback. Any exception is
        // discarded, which leaves the permission ungranted.
        public void RequestPermission()
        {
            try
            {
                if (CheckSelfPermission(Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                {
                    ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.WriteExternalStorage }, 125);
                }
            }
            catch
            {
            }
        }

        // Warms up channel sources by loading each one in the background loader. The navigation
        // JSON is the server-chosen copy if it is already set, otherwise the bundled homepage
        // file. All double quotes are stripped so keys read as channelsSource:url, and each value
        // is taken up to the next comma.
        public void PreloadDynamicChannels()
        {
            string navSource = navSourceJson != "" ? navSourceJson : GetFileContent(SymeLio.MainActivity.homepageNavSourceJson);
            navSource = navSource.Replace("\"", "");

            // The date parameter is the date twelve hours ahead, so from noon onward it already
            // carries the next day's yyyyMMdd; the URL therefore changes once per day.
            RequestHTMLToLoader("http://iptv807.com/?tid=gt&t=" + DateTime.Now.AddHours(12).ToString("yyyyMMdd"));


            // The loop ends only when no 'channelsSource' remains, so each GetInnerHTML call has
            // to consume the matched text from navSource through its ref parameter. Values that
            // are blank after trimming are skipped.
            while (navSource.IndexOf("channelsSource") > -1)
            {
                string channelSourceURL = GetInnerHTML(ref navSource, "channelsSource:", ",");
                if (channelSourceURL.Trim() != "")
                {
                    RequestHTMLToLoader(channelSourceURL);
                }
            }


        }

        // With no saved URL this opens the Home channel; otherwise it shows the loading overlay
        // and loads the saved page. CurrentURL is reset to empty in InitializeParameters, so a URL
        // to resume must be assigned after that call.
        public void LoadLastWatchedURL()
        {
            if (CurrentURL == "")
            {
                ChangeChannel("Home");
                return;
            }

            ShowLoadingPage(true);
            webView.LoadUrl(CurrentURL);
        }



        // Hiding uses Gone for the channel spinner, which frees its layout space, and Invisible
        // for the other bars, which keeps the layout from shifting. Showing restores the spinner
        // and menu bar, adds the touch control bars on tablet or phone only, and schedules the
        // menu bar to hide again after invisibleTime.
        private void ShowAllControls(bool show = true)
        {
            if (show)
            {
                spnChannel.Visibility = ViewStates.Visible;
                menubar.Visibility = ViewStates.Visible;

                if (isTablet() || isMobile())
                {
                    ShowTabletControl(true);
                }

                SetMenuBarInvisible(invisibleTime);
            }
            else
            {
                spnChannel.Visibility = ViewStates.Gone;
                menubar.Visibility = ViewStates.Invisible;
                txtHeaderText.Visibility = ViewStates.Invisible;
                tabletControlLayoutTop.Visibility = ViewStates.Invisible;
                tabletControlLayout.Visibility = ViewStates.Invisible;
            }
        }

        // Builds the shared state and views. It must run after SetContentView, since every
        // FindViewById looks in activity_main. At its end it starts the ad-settings download and
        // the IronSource and AdColony setup.
        public void InitializeParameters()
        {
            CurrentURL = "";
            LastURL = "";

            currentDramaListing = new DramaListing();

            dramaConfig = new DramaConfig();
            dramaConfig.UpdateConfig(Device);


            IPTVChannelURLList = new Dictionary<string, string>();

            menubar = FindViewById<LinearLayout>(Resource.Id.menubar);

            Android.Webkit.WebView.SetWebContentsDebuggingEnabled(false);
            webView = FindViewById<Android.Webkit.WebView>(Resource.Id.webView);
            webView.Settings.DomStorageEnabled = true;
            // The client keeps this activity in main so its page callbacks can update state here.
            hwc = new HelloWebViewClient();
            hwc.main = this;
            webView.SetWebViewClient(hwc);
            webView.Settings.SetSupportMultipleWindows(false);

            jsObj = new InJavaScriptLocalObj();
            jsObj.webview = webView;
            jsObj.main = this;
            // Page scripts call into jsObj as window.local_obj.
            webView.AddJavascriptInterface(jsObj, "local_obj");

            webView.Settings.JavaScriptEnabled = true;
            // Lets page video start playing without a user gesture.
            webView.Settings.MediaPlaybackRequiresUserGesture = false;

            // WebViewFocusChange moves DOM focus inside the page whenever this view gains focus on
            // TV.
            webView.FocusChange += WebViewFocusChange;

            webView2 = FindViewById<Android.Webkit.WebView>(Resource.Id.webView2);
            webView2.Settings.DomStorageEnabled = true;
            webView2.Visibility = ViewStates.Invisible;
            // webView2 stays invisible but is loaded with the bundled loading page ahead of time.
            LoadHTMLToWebview2(GetFileContent(SymeLio.MainActivity.loadingPage));

            //loaderWebview title fetching 
            loaderWebview = new Android.Webkit.WebView(this);
            // loaderWebview is built in code and never attached to a layout, so its pages load off
            // screen. Its client and the loader_obj bridge both point back to this activity.
            LoaderWebViewClient lwc = new LoaderWebViewClient();
            lwc.main = this;
            loaderWebview.SetWebViewClient(lwc);
            JsLoaderObject loaderObj = new JsLoaderObject();
            loaderObj.webview = loaderWebview;
            loaderObj.main = this;
            loaderWebview.AddJavascriptInterface(loaderObj, "loader_obj");
            loaderWebview.Settings.JavaScriptEnabled = true;



            btnHome = FindViewById<Button>(Resource.Id.btnHome);

            tvwQuality = FindViewById<TextView>(Resource.Id.tvwQuality);

            btnChannel = FindViewById<Button>(Resource.Id.btnChannel);

            spnChannel = FindViewById<Spinner>(Resource.Id.spnChannel);
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.channels, Resource.Layout.spinner_item);

            // TV uses a different dropdown row layout; the same choice is repeated for each
            // spinner below.
            if (isTV())
                adapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown_notv);
            else
                adapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown);

            spnChannel.Adapter = adapter;
            // Android Spinners report an initial selection after layout, so this handler can run
            // once without any user input.
            spnChannel.ItemSelected += new EventHandler<Spinner.ItemSelectedEventArgs>(spinner_ItemSelected);
            spnChannel.FocusChange += spnChannelFocusChange;


            spnQuality = FindViewById<Spinner>(Resource.Id.spnQuality);
            var qualityAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.qualities, Resource.Layout.spinner_item);
            if (isTV())
                qualityAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown_notv);
            else
                qualityAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown);

            spnQuality.Adapter = qualityAdapter;
            spnQuality.ItemSelected += new EventHandler<Spinner.ItemSelectedEventArgs>(spnQuality_ItemSelected);

            btnResolution = FindViewById<Button>(Resource.Id.btnResolution);
            btnScreenSize = FindViewById<Button>(Resource.Id.btnScreenSize);

            btnJumpToTime = FindViewById<Button>(Resource.Id.btnJumpToTime);

            btnReload = FindViewById<Button>(Resource.Id.btnReload);
            btnBack = FindViewById<Button>(Resource.Id.btnBack);
            btnYoutubeSetting = FindViewById<Button>(Resource.Id.btnYoutubeSetting);

            btnRecentlyViewed = FindViewById<Button>(Resource.Id.btnRecentlyViewed);
            btnNextChapter = FindViewById<Button>(Resource.Id.btnNextChapter);
            btnLastChapter = FindViewById<Button>(Resource.Id.btnLastChapter);

            txtHeaderText = FindViewById<TextView>(Resource.Id.txtHeaderText);
            tvwYear = FindViewById<TextView>(Resource.Id.tvwYear);
            spnYear = FindViewById<Spinner>(Resource.Id.spnYear);
            ArrayAdapter<string> yearAdapter = new Android.Widget.ArrayAdapter<string>(this, Resource.Layout.spinner_item, GetYears());
            if (isTV())
                yearAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown_notv);
            else
                yearAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown);

            spnYear.Adapter = yearAdapter;
            spnYear.ItemSelected += new EventHandler<Spinner.ItemSelectedEventArgs>(spnYear_ItemSelected);

            tvwType = FindViewById<TextView>(Resource.Id.tvwType);
            spnType = FindViewById<Spinner>(Resource.Id.spnType);
            ArrayAdapter<string> typeAdapter = new Android.Widget.ArrayAdapter<string>(this, Resource.Layout.spinner_item, DramaConfig.dramaTypes);
            if (isTV())
                typeAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown_notv);
            else
                typeAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown);

            spnType.Adapter = typeAdapter;
            spnType.ItemSelected += new EventHandler<Spinner.ItemSelectedEventArgs>(spnType_ItemSelected);


            List<string> IPTVURLs = new List<string>();
            // Uses the same twelve-hours-ahead date as PreloadDynamicChannels, with one URL per
            // category.
            IPTVURLs.Add("http://iptv807.com/?tid=gt&t=" + DateTime.Now.AddHours(12).ToString("yyyyMMdd"));
            IPTVURLs.Add("http://iptv807.com/?tid=movie&t=" + DateTime.Now.AddHours(12).ToString("yyyyMMdd"));
            IPTVURLs.Add("http://iptv807.com/?tid=other&t=" + DateTime.Now.AddHours(12).ToString("yyyyMMdd"));



            btnSource = FindViewById<Button>(Resource.Id.btnSource);

            tabletControlLayout = FindViewById<LinearLayout>(Resource.Id.tabletControlLayout);
            tabletControlLayoutTop = FindViewById<LinearLayout>(Resource.Id.tabletControlLayoutTop);
            btnRewind = FindViewById<Button>(Resource.Id.btnRewind);
            btnFastForward = FindViewById<Button>(Resource.Id.btnFastForward);
            btnPlayPause = FindViewById<Button>(Resource.Id.btnPlayPause);
            btnBrightnessMinus = FindViewById<Button>(Resource.Id.btnBrightnessMinus);
            btnBrightnessPlus = FindViewById<Button>(Resource.Id.btnBrightnessPlus);
            btnVolumeMinus = FindViewById<Button>(Resource.Id.btnVolumeMinus);
            btnVolumePlus = FindViewById<Button>(Resource.Id.btnVolumePlus);

            // Runs asynchronously, but adNetworks already holds an empty list when this call
            // returns.
            RetrieveAdServerSetting();

            SetupIronSource();
            SetupAdColony(true);

        }



        // Downloads the ad mediation text and keeps every non-empty name found between < and >, in
        // file order, which ShowAd treats as priority. For example, '<ironsource><admob>' yields
        // [ironsource, admob]. A failed download returns early and leaves the list empty.
        async void RetrieveAdServerSetting()
        {
            HttpClient httpClient = new HttpClient(new newClientHandler());
            string adMediationSetting = "";

            string mediationSettingURL = "http://adsettings.example/file/ad-mediation.txt";
            // Assigned before the await, so callers see an empty list, not null, while the
            // download is pending or after it fails.
            adNetworks = new List<string>();
            try
            {
                adMediationSetting = await httpClient.GetStringAsync(mediationSettingURL);
            }
            catch (Exception)
            {
                return;
            }

            if (adMediationSetting != "")
            {
                // As with the channel parsing, this loop ends only because GetInnerHTML removes
                // each consumed tag from the ref string.
                while (adMediationSetting.IndexOf("<") > -1)
                {
                    string adNetwork = GetInnerHTML(ref adMediationSetting, "<", ">");
                    if (adNetwork != "")
                    {
                        adNetworks.Add(adNetwork);
                    }
                }
            }
        }

        // Picks the navigation JSON: the on-device copy by default, replaced by the server copy
        // only when its version number equals the installed version code and its date is newer.
        // Example: device 12 with server 12 and a newer date uses the server file; server 13 shows
        // an update toast and keeps the local file; server 11 is ignored. A failed download leaves
        // the server string empty. The chosen JSON is then parsed into DramaConfig settings.
        async void RetrieveServerChannelsInfo()
        {
            var httpClient = new HttpClient(new newClientHandler());

            string navSourceFromServer = "";

            try
            {
                navSourceFromServer = await httpClient.GetStringAsync(navSourceURL);
            }
            catch (Exception)
            {
            }

            string navSourceOnDevice = GetLocalNavSourceJson();
            // Written only after the download finishes or fails, by which time OnCreate has
            // already moved on.
            navSourceJson = navSourceOnDevice;

            if (navSourceFromServer != "")
            {
                if (GetDeviceVersionCode() == GetJsonVersionNumber(navSourceFromServer))
                {
                    if (GetJsonDate(navSourceFromServer) > GetJsonDate(navSourceOnDevice))
                    {
                        //Use server file if server file is newer
                        navSourceJson = navSourceFromServer;
                    }
                }
                else if (GetDeviceVersionCode() < GetJsonVersionNumber(navSourceFromServer))
                {
                    ShowToast("Newer version available. Please update.", true, true);
                }
            }

            GetChannelDomainInfo(navSourceJson);
        }

        // Reads the channelInfo array up to its first ']' and handles each {...} object in turn.
        // For each object it reads channelName, then repeatedly steps one character forward and
        // reads the next quoted key and quoted value. Each pair goes to SetDramaConfigValue, which
        // ignores empty names or values.
        public void GetChannelDomainInfo(string json)
        {
            if (json.IndexOf("channelInfo") == -1)
                return;

            string channelInfos = GetInnerHTML(ref json, "channelInfo", "]");
            while (channelInfos.IndexOf("channelName") > -1)
            {
                string channelInfo = GetInnerHTML(ref channelInfos, "{", "}");
                string channelName = GetInnerHTML(ref channelInfo, "channelName\": \"", "\",");
                while (channelInfo.IndexOf(":") > -1)
                {
                    channelInfo = channelInfo.Substring(1);
                    string prop = GetInnerHTML(ref channelInfo, "\"", ":").Replace("\"", "");
                    string value = GetInnerHTML(ref channelInfo, "\"", "\"").Replace("\"", "");
                    SetDramaConfigValue(channelName, prop, value);
                }
            }

        }

        // Returns empty when propertyName does not occur in json. Otherwise the value comes from
        // two GetInnerHTML calls on the same ref string, the second taking double-quoted text and
        // trimming it.
        public string GetJsonValue(string json, string propertyName)
        {
            if (json.IndexOf(propertyName) == -1)
                return "";

            string block = GetInnerHTML(ref json, propertyName + "\":", "\"");
            return GetInnerHTML(ref json, "\"", "\"").Trim();
        }


        // Writes a channel setting by reflection: className names a nested type inside DramaConfig
        // (hence the + in the assembly-qualified name), and property names a public field on it.
        // Example: className Foo and property domain set DramaConfig+Foo.domain to value. Null or
        // empty arguments are skipped, as are unknown types and fields. SetValue with a null
        // target works only on static fields and the value is a string, so the field must be a
        // static string.
        public void SetDramaConfigValue(string className, string property, string value)
        {
            if (className == null || className == "" || property == null || property == "" || value == null || value == "")
                return;

            String BinaryName = "SymeLio.DramaConfig+" + className + ", SymeLio, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null";
            //Getting Type from FQDN
            if (BinaryName != "")
            {
                // Type.GetType returns null instead of throwing when the name does not resolve,
                // which the null check relies on.
                var type = Type.GetType(BinaryName);
                if (type != null)
                {
                    FieldInfo field = type.GetField(property);
                    if (field != null)
                    {
                        field.SetValue(null, value);
                    }
                }

            }
        }

        /// <summary>
        /// Mopub setting
        /// </summary>
        public void SetupMopub()
        {
        }

        #region  IronSource
        // The listener is registered before Init so that load callbacks reach this activity, and
        // the first interstitial load starts right away.
        public void SetupIronSource()
        {
            ironSourceListener = new MyIronSourceInterstitialListener(this);
            IronSource.SetInterstitialListener(ironSourceListener);

            ConfigFile.GetConfigFile().SetPluginData("Xamarin", IronSourceUtils.SDKVersion, "28.0.0.3");

            IronSource.Init(this, "YOUR_IRONSOURCE_APP_KEY", IronSource.AD_UNIT.Interstitial);

            RequestIronSourceAd();
        }

        // Skips the load when an interstitial is already ready, so repeated calls from RequestAd
        // and ShowAd do not reload it.
        public void RequestIronSourceAd()
        {
            if (!IronSource.IsInterstitialReady)
            {
                IronSource.LoadInterstitial();
            }
        }
        #endregion
        #region AdColony

        // Configures AdColony with GDPR marked not required and the screen kept on during ads.
        // Only when toCallAdColony is true is the listener created and a first request made;
        // RequestAdColony does nothing while adColonyListener is null.
        private void SetupAdColony(bool toCallAdColony = false)
        {
            //global settings
            appOptions = new AdColonyAppOptions();
            appOptions.SetGDPRConsentString("0");
            appOptions.SetGDPRRequired(false);
            appOptions.SetKeepScreenOn(true);

            AdColony.Configure(this, appOptions, ADCOLONY_APP_ID, ADCOLONY_ZONE_ID);
            if (toCallAdColony)
            {
                adColonyListener = new MyAdColonyInterstitialListener(this);
                RequestAdColony();
            }

        }

        private void RequestAdColony()
        {
            if (adColonyListener != null)
            {
                // A new request is made only when no interstitial is stored yet or the stored one
                // has expired.
                if (adColonyInterstitial == null || adColonyInterstitial.IsExpired)
                {
                    AdColony.RequestInterstitial(ADCOLONY_ZONE_ID, adColonyListener);
                }
            }

        }

        #endregion

        #region Admob
        // Initializes Mobile Ads, creates the interstitial with its unit ID and listener, and sets
        // ad audio to 0.1 of full volume. The rewarded-video start and open events set
        // isAdPlaying.
        private void SetupAdmob()
        {
            MobileAds.Initialize(ApplicationContext, GetString(Resource.String.admob_app_id));

            admobInterstitialAd = new InterstitialAd(this);
            admobInterstitialAd.AdUnitId = GetString(Resource.String.admob_interstitial_id);
            admobInterstitialAd.AdListener = new AdListener(this);

            MobileAds.SetAppVolume(0.1f);

            admobInterstitialAd.RewardedVideoStarted += (s, e) =>
            {
                isAdPlaying = true;
            };

            admobInterstitialAd.RewardedVideoAdOpened += (s, e) =>
            {
                isAdPlaying = true;
            };

            admobInterstitialAd.RewardedVideoAdClosed += (s, e) =>
            {
            };

            admobInterstitialAd.RewardedVideoCompleted += (s, e) =>
            {
            };

        }

        // Loads only when the interstitial exists and is not already loaded; before SetupAdmob
        // runs, admobInterstitialAd is null and this does nothing.
        protected void RequestAdmobInterstitial()
        {
            if (admobInterstitialAd != null && !admobInterstitialAd.IsLoaded)
            {
                var adRequest = new AdRequest.Builder().Build();
                admobInterstitialAd.LoadAd(adRequest);
            }

        }
        #endregion



        // Shows one interstitial from the first network, in adNetworks order, that has one ready,
        // then returns. The loop runs only when more than two names were downloaded, and unknown
        // names are passed over. Example: with [adcolony, ironsource, admob] and only AdMob
        // loaded, the first two are skipped and AdMob shows.
        protected void ShowAd()
        {

            if (adNetworks.Count > 2)
            {
                foreach (string adNetwork in adNetworks)
                {
                    if (adNetwork == "ironsource")
                    {
                        if (IronSource.IsInterstitialReady)
                        {
                            IronSource.ShowInterstitial();
                            return;
                        }
                    }
                    else if (adNetwork == "admob")
                    {
                        if (admobInterstitialAd != null && admobInterstitialAd.IsLoaded)
                        {
                            admobInterstitialAd.Show();
                            return;
                        }
                    }
                    else if (adNetwork == "adcolony")
                    {
                        if (adColonyInterstitial != null && !adColonyInterstitial.IsExpired)
                        {
                            adColonyInterstitial.Show();
                            return;
                        }
                    }
                }

            }

            // Reached only when nothing was shown; it asks every network to load a fresh ad.
            RequestAd();
        }

        /// <summary>
        /// Request interstitial ad on all ad networks
        /// </summary>
        protected void RequestAd()
        {
            userPaused = false;

            // Each request method checks its own readiness. An exception here is discarded and
            // skips the requests after the one that threw.
            try
            {
                RequestIronSourceAd();
                RequestAdmobInterstitial();
                RequestAdColony();
            }
            catch
            {
            }
        }



        // Re-requests AdMob and AdColony ads that are missing or expired, and forwards the resume
        // event to IronSource, which expects OnResume and OnPause calls that follow the activity
        // lifecycle.
        protected void ResumeAd()
        {
            try
            {
                if (admobInterstitialAd != null && !admobInterstitialAd.IsLoaded)
                {
                    RequestAdmobInterstitial();
                }

                if (adColonyInterstitial == null || adColonyInterstitial.IsExpired)
                {
                    RequestAdColony();
                }

                IronSource.OnResume(this);
            }
            catch
            {
                // ignored
            }
        }

        // Counterpart of ResumeAd for IronSource; errors are ignored.
        protected void PauseAd()
        {
            try
            {
                IronSource.OnPause(this);
            }
            catch
            {
            }
        }
        #region Inmobi

        public void SetupInMobi()
        {
        }

        #endregion

        // Navigates by assigning window.location.href inside the current page instead of calling
        // LoadUrl. The url is inserted into a single-quoted JavaScript string.
        public void GotoVideoPage(string url)
        {
            webView.EvaluateJavascript("window.location.href='" + url + "'", null);
        }

        #region Events
        // On TV, when focus lands on the channel spinner while Home is shown, focus goes back into
        // the WebView and onto the first item of the page's nav-menu, so D-pad navigation stays in
        // the page. The title test accepts the translated Home title or any title containing
        // Home-.
        void spnChannelFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && isTV() && (webView.Title == Translate("Home") || webView.Title.IndexOf("Home-") > -1))
            {
                webView.RequestFocus();
                webView.EvaluateJavascript("document.getElementById('nav-menu').firstElementChild.focus();", null);
            }
        }

        // On TV, each time the WebView gains focus, these scripts in turn focus the first
        // recent-drama tile, the second item of an open episode popup, the page's video with its
        // outline removed, and for the taijumi channel the first iframe. Each script checks for
        // null first, and a later script takes focus from an earlier one.
        void WebViewFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && isTV())
            {
                webView.EvaluateJavascript("if(document.getElementById('recentDramasContainer')!=null)document.getElementById('recentDramasContainer').firstElementChild.firstElementChild.focus();", null);

                webView.EvaluateJavascript("if(document.getElementById('episodePopup')!=null &&document.getElementById('episodePopup').style.display=='block'){document.getElementById('episodePopup').firstElementChild.firstElementChild.nextElementSibling.focus();}", null);

                //Check if video exist
                webView.EvaluateJavascript("if(document.getElementsByTagName('video')[0]!=null){document.getElementsByTagName('video')[0].style.outline='none';document.getElementsByTagName('video')[0].focus();}", null);

                if (ChannelType == "taijumi")
                {
                    webView.EvaluateJavascript("if(document.getElementsByTagName('iframe')[0]!=null)document.getElementsByTagName('iframe')[0].focus();", null);
                }

            }
        }
        #endregion



        // The Welcome Page test comes first, so there a back press always goes to the exit
        // confirmation, even when the screen-size popup is open. Elsewhere an open popup is
        // dismissed, and any other page goes through GoBackNavigation.
        public override void OnBackPressed()
        {
            if (webView.Title == "Welcome Page")
            {
                ExitApp();

            }
            else if (ScreenSizeConfigPopup != null && ScreenSizeConfigPopup.IsShowing)
            {
                ScreenSizeConfigPopup.Dismiss();
                return;
            }
            else
                GoBackNavigation();
        }

        // The first call sets isBackPressed, shows a hint for the direction and clears the flag
        // after five seconds; a second call inside that window performs the action. Exit finishes
        // through the base back handler; video-list reloads the drama listing if it has dramas,
        // otherwise the channel; home opens the Home channel. Example: presses at 0 s and 3 s
        // exit, while presses at 0 s and 6 s only show the hint twice.
        public async void ExitApp(string direction = "exit")
        {
            if (isBackPressed == false)
            {
                isBackPressed = true;
                if (direction == "exit")
                    ShowToast("Press Back again to exit app");
                else if (direction == "video-list")
                    ShowToast("Press Back again to show video list");
                else if (direction == "home")
                    ShowToast("Press Back again to go home");

                // The await frees the UI thread during the wait, so a press arriving meanwhile
                // runs the else branch.
                await Task.Delay(5000);// delay 5 seconds  
                isBackPressed = false;
            }
            else
            {
                if (direction == "exit")
                    base.OnBackPressed();
                else if (direction == "video-list")
                {
                    if (currentDramaListing != null && currentDramaListing.Dramas != null && currentDramaListing.Dramas.Count > 0)
                        ReloadDramaListing();
                    else ReloadChannel();
                }
                else if (direction == "home")
                    ChangeChannel("Home");
            }
        }


        // Chooses the ExitApp direction. On Home it focuses the home menu and asks to exit; with
        // more than one drama loaded it offers the video list; otherwise it offers Home. The ??
        // guards the second title test against a null title.
        public void GoBackNavigation()
        {
            if (webView.Title == Translate("Home") || (webView.Title ?? "").IndexOf("Home-") > -1)
            {
                FocusHomeMenu();
                ExitApp();
                return;
            }

            if (dramas != null && dramas.Count > 1)
                ExitApp("video-list");
            else ExitApp("home");
        }


        // Cancels any toast still on screen so that messages replace each other instead of
        // queuing. The new toast sits 100 pixels from the top or bottom edge.
        public void ShowToast(string msg, bool AtTop = true, bool isLong = true)
        {
            msg = Translate(msg);


            if (toast != null)
                toast.Cancel();
            if (isLong)
                toast = Android.Widget.Toast.MakeText(this, msg, ToastLength.Long);
            else
                toast = Android.Widget.Toast.MakeText(this, msg, ToastLength.Short);
            toast.SetGravity(AtTop ? GravityFlags.Top : GravityFlags.Bottom, 0, 100);
            toast.Show();
        }

        private void WebView_Click(object sender, EventArgs e)
        {
            ShowTitleControlbar();
        }

        // Returns Settings.Secure.ANDROID_ID, read through the application context's content
        // resolver.
        public string GetDeviceID()
        {
            return Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
        }

    }




}
