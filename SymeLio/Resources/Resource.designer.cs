// Resource ids of Resources/ in the classic Xamarin.Android form (aapt numbering 0x7fTTEEEE).
namespace SymeLio
{
    public partial class Resource
    {
        public partial class Array
        {
            public const int channels = 0x7f020000;
            public const int qualities = 0x7f020001;
            public const int TV_channels = 0x7f020002;
            public const int Tablet_channels = 0x7f020003;
            public const int TWTV1_channels = 0x7f020004;
            public const int TWTV2_channels = 0x7f020005;
            public const int HKTV1_channels = 0x7f020006;
            public const int USATV1_channels = 0x7f020007;
            public const int CNTV1_channels = 0x7f020008;
            public const int CNTV2_channels = 0x7f020009;
            public const int Have8TV1_channels = 0x7f02000a;
            public const int Have8TV2_channels = 0x7f02000b;
            public const int Have8TV3_channels = 0x7f02000c;
            public const int Have8TV4_channels = 0x7f02000d;
            public const int Have8TV5_channels = 0x7f02000e;
            public const int Riju97_channels = 0x7f02000f;
            public const int DramaCool_channels = 0x7f020010;
            public const int DubbedAnime_channels = 0x7f020011;
            public const int youtubeTV_channels = 0x7f020012;
            public const int OtherTV_channels = 0x7f020013;
            public const int channelarray = 0x7f020014;
            public const int taiwannews = 0x7f020015;
            public const int taiwantvarray = 0x7f020016;
            public const int hktvarray = 0x7f020017;
            public const int ustvarray = 0x7f020018;
            public const int cntvarray = 0x7f020019;
            public const int jptvarray = 0x7f02001a;
            public const int tangbobtvarray = 0x7f02001b;
            public const int olevodarray = 0x7f02001c;
            public const int momotvarray = 0x7f02001d;
            public const int tvdramaarray = 0x7f02001e;
            public const int djkarray = 0x7f02001f;
            public const int dcarray = 0x7f020020;
            public const int animearray = 0x7f020021;
            public const int anihdarray = 0x7f020022;
            public const int selfhostvideo = 0x7f020023;
            public const int Taijumi_channels = 0x7f020024;
        }
        public partial class Drawable
        {
            public const int back_button = 0x7f030000;
            public const int solvatia_tv_banner = 0x7f030001;
            public const int tv_icon = 0x7f030002;
        }
        public partial class Id
        {
            public const int btnAddBottomBlocker = 0x7f040000;
            public const int btnAddTopBlocker = 0x7f040001;
            public const int btnBack = 0x7f040002;
            public const int btnBottomBlockerBrighter = 0x7f040003;
            public const int btnBottomBlockerDimmer = 0x7f040004;
            public const int btnBrightnessMinus = 0x7f040005;
            public const int btnBrightnessPlus = 0x7f040006;
            public const int btnChannel = 0x7f040007;
            public const int btnCloseAdSetting = 0x7f040008;
            public const int btnDecreaseBottomBlockerHeight = 0x7f040009;
            public const int btnDecreaseTopBlockerHeight = 0x7f04000a;
            public const int btnFastForward = 0x7f04000b;
            public const int btnHeightMinus = 0x7f04000c;
            public const int btnHeightPlus = 0x7f04000d;
            public const int btnHome = 0x7f04000e;
            public const int btnIncreaseBottomBlockerHeight = 0x7f04000f;
            public const int btnIncreaseTopBlockerHeight = 0x7f040010;
            public const int btnJump5min = 0x7f040011;
            public const int btnJumpTo100min = 0x7f040012;
            public const int btnJumpTo10min = 0x7f040013;
            public const int btnJumpTo110min = 0x7f040014;
            public const int btnJumpTo120min = 0x7f040015;
            public const int btnJumpTo20min = 0x7f040016;
            public const int btnJumpTo30min = 0x7f040017;
            public const int btnJumpTo40min = 0x7f040018;
            public const int btnJumpTo50min = 0x7f040019;
            public const int btnJumpTo60min = 0x7f04001a;
            public const int btnJumpTo70min = 0x7f04001b;
            public const int btnJumpTo80min = 0x7f04001c;
            public const int btnJumpTo90min = 0x7f04001d;
            public const int btnJumpToMinSec = 0x7f04001e;
            public const int btnJumpToTime = 0x7f04001f;
            public const int btnJumpToVideoStart = 0x7f040020;
            public const int btnLastChapter = 0x7f040021;
            public const int btnLeftChannel = 0x7f040022;
            public const int btnLeftMarginMinus = 0x7f040023;
            public const int btnLeftMarginPlus = 0x7f040024;
            public const int btnLoadBlockerConfig = 0x7f040025;
            public const int btnLoadScreenSizeConfig = 0x7f040026;
            public const int btnNextChapter = 0x7f040027;
            public const int btnOKBlockerConfig = 0x7f040028;
            public const int btnOKJumpToPopup = 0x7f040029;
            public const int btnOKScreenSizeConfig = 0x7f04002a;
            public const int btnPlayPause = 0x7f04002b;
            public const int btnRecentlyViewed = 0x7f04002c;
            public const int btnReload = 0x7f04002d;
            public const int btnRemoveBottomBlocker = 0x7f04002e;
            public const int btnRemoveTopBlocker = 0x7f04002f;
            public const int btnResetBlockerConfig = 0x7f040030;
            public const int btnResetScreenSizeConfig = 0x7f040031;
            public const int btnResolution = 0x7f040032;
            public const int btnRewind = 0x7f040033;
            public const int btnRightChannel = 0x7f040034;
            public const int btnSaveBlockerConfig = 0x7f040035;
            public const int btnSaveScreenSizeConfig = 0x7f040036;
            public const int btnScreenSize = 0x7f040037;
            public const int btnSource = 0x7f040038;
            public const int btnTopBlockerBrighter = 0x7f040039;
            public const int btnTopBlockerDimmer = 0x7f04003a;
            public const int btnTopMarginMinus = 0x7f04003b;
            public const int btnTopMarginPlus = 0x7f04003c;
            public const int btnVolumeMinus = 0x7f04003d;
            public const int btnVolumePlus = 0x7f04003e;
            public const int btnWidthMinus = 0x7f04003f;
            public const int btnWidthPlus = 0x7f040040;
            public const int btnYoutubeSetting = 0x7f040041;
            public const int ChannelList = 0x7f040042;
            public const int channelSelectionGuide = 0x7f040043;
            public const int current_channel_name = 0x7f040044;
            public const int dramapageWebview = 0x7f040045;
            public const int DramapageWebview = 0x7f040046;
            public const int menubar = 0x7f040047;
            public const int spnChannel = 0x7f040048;
            public const int spnQuality = 0x7f040049;
            public const int spnType = 0x7f04004a;
            public const int spnYear = 0x7f04004b;
            public const int tabletControlLayout = 0x7f04004c;
            public const int tabletControlLayoutTop = 0x7f04004d;
            public const int textViewTime = 0x7f04004e;
            public const int tvwQuality = 0x7f04004f;
            public const int tvwType = 0x7f040050;
            public const int tvwYear = 0x7f040051;
            public const int txtHeaderText = 0x7f040052;
            public const int txTime = 0x7f040053;
            public const int webView = 0x7f040054;
            public const int webView2 = 0x7f040055;
        }
        public partial class Layout
        {
            public const int activity_main = 0x7f050000;
            public const int blockerconfigcontrols = 0x7f050001;
            public const int channel_dramapage_layout = 0x7f050002;
            public const int channelselectionlist = 0x7f050003;
            public const int channelselectrow = 0x7f050004;
            public const int channelselectrow_mobile = 0x7f050005;
            public const int JumpToCC = 0x7f050006;
            public const int recently_viewed_layout = 0x7f050007;
            public const int screen_config_layout = 0x7f050008;
            public const int spinner_item = 0x7f050009;
            public const int spinner_item_dropdown = 0x7f05000a;
            public const int spinner_item_dropdown_notv = 0x7f05000b;
            public const int support_simple_spinner_dropdown_item = 0x7f05000c;
            public const int support_simple_spinner_dropdown_item_tablet = 0x7f05000d;
            public const int support_simple_spinner_dropdown_item_tv = 0x7f05000e;
        }
        public partial class String
        {
            public const int app_name = 0x7f060000;
            public const int admob_app_id = 0x7f060001;
            public const int admob_interstitial_id = 0x7f060002;
        }
        public partial class Style
        {
            public const int MyTheme_Splash = 0x7f070000;
            public const int MyTheme2 = 0x7f070001;
        }
    }
}
