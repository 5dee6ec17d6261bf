/*
 * Turns the label of a chosen menu entry into the steps that load that source inside MainActivity.
 * ChangeChannel first drops rows that are not real choices and opens the two config popups without
 * disturbing playback. Every other label stops the interval timer, resets screen size and blocker
 * settings, shows loading, blanks the page, requests an advert and clears the shared per-channel
 * fields. One exact-match switch then sets ChannelType and hands off to a single loader: a YouTube
 * channel, a web TV page, a live stream address, an IPTV lookup, or a site listing that fills the
 * fresh dramas list. Because the reset runs before the switch, each branch can assume dramas is
 * empty, ChannelType is "", and the drama type and year spinners hold their defaults.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Net;
using Android.Graphics;
using Com.Google.Android.Gms.Ads;
using Com.Google.Android.Gms.Ads.Reward;
using System;
using Com.Adcolony.Sdk;
using Java.Lang;
using Android.Webkit;
using Android.Runtime;
using Java.Interop;
using Android.Media;
using System.Collections.Generic;
using Android.Support.V7.App;

namespace SymeLio
{
        public partial class MainActivity : AppCompatActivity
        {

          /// <summary>
          /// Handles the viewer picking a menu entry. Separator and config entries return before
          /// anything is reset, so the current stream keeps playing. Every other entry clears the
          /// previous channel's state, requests an advert, and then opens the chosen source.
          /// </summary>
          public void ChangeChannel(string channel)
          {
            // Non-selectable rows (a separator and a group header) are ignored before any state is
            // touched.
            if (channel == "- -" || channel == "-DramaCool (DC)-"){
              // Both tests compare exact strings. A separator or header whose text changed would
              // therefore fall through to the full reset and then reach the default branch instead
              // of being ignored.
              return;
            }

            // Config popups are matched against the translated label and open over the current
            // channel without resetting it.
            if (channel == Translate("Screen Config")) {
              // The popup opens before ResetScreenSize runs below, so it shows the screen settings
              // the current channel is using rather than the defaults.
              ShowScreenSizePopup();
              return;
            }

            if (channel == Translate("Blocker Config")) {
              // For the same reason, ShowBlockerConfigPopup sees the blocker settings in force
              // before ResetBlockerConfig has a chance to clear them.
              ShowBlockerConfigPopup();
              return;
            }

            // An empty selection is ignored for the same reason as the separator rows above.
            if (channel == "" || channel == "- -")
            {
              // Past this return the method is committed. Every later path, including the
              // information screens and the default branch, has already stopped the old source.
              return;
            }

            // Timer, screen size and blocker settings are reset before the new source loads, so
            // nothing from the previous channel carries over.
            StopSetInterval(0);
            // These two resets run on every real selection, including the information screens
            // handled below. Per-channel screen or blocker values are therefore never carried from
            // one source to the next.
            ResetScreenSize();
            ResetBlockerConfig();

            // The loading indicator is shown here. Each branch below is expected to replace it;
            // the default branch hides it explicitly.
            MustShowLoading(true);
            // A blank page is loaded first so the old page stops rendering while the advert and
            // the new source load.
            LoadBlankPage();
            // RequestAd runs for every label that gets past the guards. That includes the
            // information screens, which return right after the reset, and labels that end in the
            // default branch.
            RequestAd();
            // The tablet controls are hidden and the title bar is shown for every source. A branch
            // that needs a different layout must change it after this point.
            ShowTabletControl(false);
            ShowTitleControlbar(true);

            // All per-channel state is cleared here. Listing branches below rely on starting from
            // an empty drama list and an empty ChannelType.
            Resolution = 0;
            // Within this method only the single-page branch that uses DramaConfig.SmallDuck sets
            // DramaPage again. Every other source starts with it empty.
            DramaPage = "";
            // Branches that never assign ChannelType leave it as "". These are the YouTube channel
            // entries, the live stream entries, the 中国- IPTV lists, and a few direct page loads.
            ChannelType = "";
            // No branch in this method sets hasCaption back to true, so each source starts without
            // captions.
            hasCaption = false;
            // Only the two branches that strip their own label assign dramaType, and both end up
            // with "". It stays "" everywhere else.
            string dramaType = "";
            // currentDrama stays null until later code picks a drama, so anything that reads it
            // right after a channel change must handle null.
            currentDrama = null;
            // A new list object replaces the old one instead of the old one being emptied. A list
            // handed to an earlier listing call keeps its contents, and every listing branch below
            // receives this new empty instance.
            dramas = new List<Drama>();
            // Replaced rather than cleared, for the same reason as dramas.
            currentDramaListing = new DramaListing();
            // No branch here assigns CurrentURL, so it stays "" until a loader sets it.
            CurrentURL = "";
            txtHeaderText.Text = "";
            // country stays "" unless a listing branch derives it from the label. Branches that
            // take no country argument ignore it.
            string country = "";
            // listType follows the same rule. It is only set where a site needs a list category or
            // a fixed "1".
            string listType = "";
            // The current calendar year is the default year filter for listing pages. A few
            // branches overwrite it, for example the 韩剧网 entries.
            string year = DateTime.Now.Year.ToString();
            // Drama types and years are restored to their defaults. Branches that need their own
            // lists replace them afterwards.
            SetDramaType(DramaConfig.dramaTypes);
            // The default years are set before the switch, so a branch that calls SetYears
            // afterwards, such as the two DramaConfig.kantv branches, replaces them with its own
            // list.
            SetYears(GetYears());

            // Information screens are matched by translated label after the reset, so the previous
            // stream is stopped before they show.
            if (channel == Translate("Disclaimer")){
              // These screens return before the switch. ChannelType therefore stays "", and
              // ShowLoadingPage(false, 0) in the default branch is never reached for them.
              ShowWelcomeScreen(true);
              return;
            } else if (channel == Translate("User Guide")){
              ShowUserGuideScreen(true);
              return;
            } else if (channel == Translate("Screen Size"))
            {
              ShowOverscanGuide(true);
              return;
            }

            // Matching is exact and case-sensitive on the raw label. An entry not listed here
            // falls to the default branch.
            switch (channel)
            {
              // These YouTube branches assign no ChannelType, so it is still "" when
              // LoadYoutubeChannel runs. The method receives the label as its first argument and
              // the channel from DramaConfig.Youtube.Channels as its second.
              case "TVBS":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.TVBSNews, false);
                break;
              case "東森":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.ES, false);
                break;
              case "三立":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.ISet, false);
                break;
              case "三立 iNews":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.ISetNews, false);
                break;
              case "中天":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.CT, false);
                break;
              case "民視":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.MS, false);
                break;
              case "中視":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.CS, false);
                break;
              case "台視":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.TS, false);
                break;
                // For IPTV channels, the channel name itself is passed through as the lookup key.
                case "壹新聞":
                    // Here ChannelType is still "" during the call, while in the entries that
                    // assign "iptv" first it is already set. Swapping the two lines changes what
                    // DetermineIPTVProcess can observe.
                    DetermineIPTVProcess("壹新聞");
                    ChannelType = "iptv";
                    break;
                case "年代新聞":
                    DetermineIPTVProcess("年代新聞");
                    ChannelType = "iptv";
                    break;
                 case "寰宇":
                  LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.WY, false);
                break;
              case "非凡-台北美食":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.FeiFangFoodTaipei, false);
                break;
              case "非凡-台台中美食":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.FeiFangFoodTaiChung, false);
                break;
              case "非凡-高雄美食":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.FeiFangFoodGaoShung, false);
                break;
              case "台灣啟示錄":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.TaiwanRevelation, false);
                break;
              case "ANN News":
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.ANNNews, false);
                break;
              case "HTB News":
                // The third argument is true only here and in the NBC News branch below. Every
                // other LoadYoutubeChannel call passes false.
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.HTBNews, true);
                break;
              case "FNN News":
                // This entry sets its own title and type because it fetches the video list
                // directly instead of going through LoadYoutubeChannel.
                SetCurrentDramaTitle(channel, "");
                ChannelType = "youtube";
                // Only this call and the one under TVB新聞 pass a fourth text argument. The flag
                // pairs differ: true,true here, false,true at TVB新聞, and true,false in the
                // three-argument calls further down.
                GetYoutubeChannelVideos(DramaConfig.Youtube.Channels.FNNNews, true, true, "ライブ");
                break;
              case "NHK World Japan":
                // "generic" marks a plain web page load, with no channel-specific page handling.
                ChannelType = "generic";
                SetCurrentDramaTitle(channel, "");
                // The configured address goes straight to webView.LoadUrl and skips LoadWebTV. The
                // label is used only for the title set on the line before.
                webView.LoadUrl(DramaConfig.Youtube.Channels.NHKWorldJapan);
                break;
              case "ABC News":
                // LoadWebTV takes the address first and the label second. This is the reverse of
                // LoadYoutubeChannel, so keep the order when adding entries.
                LoadWebTV(DramaConfig.WebTV.ABCNews, channel);
                break;
              case "ABC7":
                LoadWebTV(DramaConfig.WebTV.ABC7, channel);
                break;
              case "WNBC4":
                LoadWebTV(DramaConfig.WebTV.WNBC4, channel);
                break;
              case "NBC News":
                SetCurrentDramaTitle(channel, "");
                // This entry sets the title itself and then also passes the label to
                // LoadYoutubeChannel, with the third argument true.
                LoadYoutubeChannel(channel, DramaConfig.Youtube.Channels.NBCNews, true);
                break;
              case "NBC News Now":
                LoadWebTV(DramaConfig.WebTV.nbcNewsNow, channel);
                break;
              case "TNT":
                LoadWebTV(DramaConfig.WebTV.tnt, channel);
                break;
              case "SYFY":
                LoadWebTV(DramaConfig.WebTV.syfy, channel);
                break;
              case "Discovery":
                LoadWebTV(DramaConfig.WebTV.discovery, channel);
                break;
              case "MTV":
                LoadWebTV(DramaConfig.WebTV.MTV, channel);
                break;
              case "Travel Channel":
                LoadWebTV(DramaConfig.WebTV.travelChannel, channel);
                break;
              case "HBO HD":
                DetermineIPTVProcess("HBO HD");
                ChannelType = "iptv";
                break;
              case "中天综合":
                DetermineIPTVProcess("中天综合");
                ChannelType = "iptv";
                break;
              case "中天娱乐":
                DetermineIPTVProcess("中天娱乐");
                ChannelType = "iptv";
                break;

              case "TVB翡翠台 (大陸)":
                // A literal stream address is passed with an empty second argument, so no label
                // reaches LoadLiveTV. The hard-coded live entries further down do the same, while
                // entries built from DramaConfig.LiveTV pass the label.
                LoadLiveTV("http://116.199.5.51:8114/00000000/2e368e04c76446bc9d30ca7a9f934dae/index.m3u8?Fsv_cid=1034&Fsv_chan_hls_se_idx=188&Fsv_ctype=LIVES&version=9&Fsv_rate_id=1&Fsv_otype=1&FvSeid=5abd1660af1babb4&Pcontent_id=7f88be5fb6fd426494f6aa240f1dc7a9&Provider_id=00000000&Fsv_filetype=1&Fsv_ShiftEnable=0&Fsv_SV_PARAM1=0&Fsv_ShiftTsp=240&Fsv_CMSID=00000000&AuthInfo=YOUR_AUTH_INFO", "");
                break;
              case "TVB新聞":
                SetCurrentDramaTitle(channel, "");
                // No ChannelType is assigned, so it stays "" from the reset even though the source
                // is a YouTube channel. The two three-argument calls below set "youtube"
                // explicitly.
                GetYoutubeChannelVideos(DramaConfig.Youtube.Channels.TVBNewsChannel, false, true, "一小時新聞");
                break;
              case "TVB翡翠台":
                DetermineIPTVProcess("TVB翡翠台");
                ChannelType = "iptv";
                break;
              case "TVB明珠台":
                DetermineIPTVProcess("TVB明珠台");
                ChannelType = "iptv";
                break;
              case "TVB J2台":
                DetermineIPTVProcess("TVB J2台");
                ChannelType = "iptv";
                break;
              case "TVB星河":
                ChannelType = "iptv";
                DetermineIPTVProcess("TVB星河");
                break;
              case "TVB Music Group":
                // This branch sets neither ChannelType nor a title, so both keep the values left
                // by the reset.
                GetYoutubeChannelVideos(DramaConfig.Youtube.Channels.TVBMusicGroup, true, false);
                break;
              case "ViuTV":
                ChannelType = "iptv";
                DetermineIPTVProcess("ViuTV");
                break;
              case "有綫新聞":
                ChannelType = "youtube";
                // The address is written here rather than taken from DramaConfig, so changing the
                // source means editing this line.
                GetYoutubeChannelVideos("https://www.youtube.com/user/icablehk/videos", true, false);
                break;
              case "NOW新聞台":
                ChannelType = "youtube";
                GetYoutubeChannelVideos("https://www.youtube.com/c/nowbnc/videos", true, false);
                break;
              case "NOW直播台":
                // The page is loaded directly. ChannelType stays "" and no title is set here.
                webView.LoadUrl("https://news.now.com/home/live331a");
                break;
              case "香港開電視":
                // This live entry takes its address from DramaConfig.LiveTV and passes the label,
                // unlike the literal addresses below that pass "".
                LoadLiveTV(DramaConfig.LiveTV.fantv, channel);
                break;
              case "好莱坞電影":
                LoadLiveTV("http://192.154.103.75:8080//ZZ_haolaiwu/ZZ_haolaiwu.m3u8", channel);
                break;
              case "華納電影":
                LoadLiveTV("http://192.154.103.75:8080//ZZ_huanadianying/ZZ_huanadianying.m3u8", channel);
                break;
              case "靖天映畫":
                LoadLiveTV("http://61.58.60.230:9319/live/244.m3u8", channel);
                break;
              case "龍祥時代":
                ChannelType = "iptv";
                DetermineIPTVProcess("龍祥時代");
                break;
              case "東森電影":
                ChannelType = "iptv";
                DetermineIPTVProcess("東森電影");
                break;
              case "華納 TV":
                ChannelType = "iptv";
                DetermineIPTVProcess("華納 TV");
                break;
              case "Cartoon Network":
                LoadWebTV(DramaConfig.WebTV.cartoonNetwork, channel);
                break;
            case "Weather Channel":
                LoadWebTV(DramaConfig.WebTV.weatherchannel, channel);
                break;
            case "History Channel":
                LoadWebTV(DramaConfig.WebTV.history, channel);
                break;
            case "Nat Geo":
                LoadWebTV(DramaConfig.WebTV.natgeo, channel);
                break;
            case "Nat Geo Wild":
                LoadWebTV(DramaConfig.WebTV.natgeowild, channel);
                break;
            case "Animal Planet":
                LoadWebTV(DramaConfig.WebTV.animalplanet, channel);
                break;
            case "MSNBC":
                LoadWebTV(DramaConfig.WebTV.msnbc, channel);
                break;
            case "Fox News":
                LoadWebTV(DramaConfig.WebTV.fox, channel);
                break;
            case "CNN":
                LoadWebTV(DramaConfig.WebTV.cnn, channel);
                break;
            case "NBC":
                LoadWebTV(DramaConfig.WebTV.nbc, channel);
                break;
            case "Disney Channel":
                LoadWebTV(DramaConfig.WebTV.disney, channel);
                break;
            case "Food Network":
                LoadWebTV(DramaConfig.WebTV.foodnetwork, channel);
                break;
            case "USA TV":
            // The three labels are localized names for one entry and open the same listing.
            case "美國電視台":
            case "美国电视台":
                ChannelType = "usatvChannelListPage";
                // The listing receives the fresh dramas list, the domain from
                // DramaConfig.WatchNewsLiveTV, true, and an empty final argument.
                GetUSATVChannelListingPage(dramas, DramaConfig.WatchNewsLiveTV.domainURL, true, "");
                break;
            case "中国-卫视":
                // The six IPTV lists assign no ChannelType, so it stays "". They differ only in
                // the channel group taken from DramaConfig.iptv.
                GetIPTVChannelListingPage(DramaConfig.iptv.chinaWSChannels);
                break;
            case "中国-央视":
                GetIPTVChannelListingPage(DramaConfig.iptv.chinaCCTVChannels);
                break;
            case "中国-体育":
                GetIPTVChannelListingPage(DramaConfig.iptv.chinaSportsChannels);
                break;
            case "中国-全部电视":
                GetIPTVChannelListingPage(DramaConfig.iptv.chinaAllChannels);
                break;
            case "中国-电影":
                GetIPTVChannelListingPage(DramaConfig.iptv.chinaMoviesChannels);
                break;
            case "中国-外语":
                GetIPTVChannelListingPage(DramaConfig.iptv.chinaForeignChannels);
                break;
            case "CBS News":
                LoadLiveTV(DramaConfig.LiveTV.cbsn, channel);
                break;
            case "Fox Movie":
                // Channel, source and token all come from DramaConfig.iptv, and ChannelType stays
                // "".
                LoadIPTV(DramaConfig.iptv.foxMovieChannel, DramaConfig.iptv.foxMovieChannelSource, DramaConfig.iptv.foxMovieToken);
                break;
            case "国家地理":
                // This is the only entry whose address uses the rtmp scheme. The other literal
                // streams are HTTP playlists.
                LoadLiveTV("rtmp://ivi.bupt.edu.cn:1935/livetv/natlgeo", "");
                break;
            case "Nat Geo People":
              LoadLiveTV("http://livecdnh1.tvanywhere.ae:80/hls/nat_geo_people/05.m3u8", "");
              break;
            case "Channel 8":
              LoadLiveTV("https://d34e90s3s13i7n.cloudfront.net/hls/ch8ctv/master02.m3u8", "");
              break;
            case "Olympic":
              LoadLiveTV("http://ott-live.olympicchannel.com/out/u/OC1_3.m3u8", "");
              break;
            case "Funniest Video":
              LoadLiveTV("https://f0bf1e7453204df8a7cb6f76918b16b8.mediatailor.us-west-2.amazonaws.com/v1/manifest/ba62fe743df0fe93366eba3a257d792884136c7f/LINEAR-12-AFV-ROKU/07bb715e-35e3-46c1-8ef1-e9595a93ff31/2.m3u8", "");
              break;
            case "American Horror":
              LoadLiveTV("http://170.178.189.66:1935/live/Stream1/playlist.m3u8", "");
              break;
            case "AniPlus":
              LoadLiveTV("http://45.126.83.51/dr9445/h/h02/01.m3u8", "");
              break;
            case "Brooklyn 12":
              LoadLiveTV("http://hls.iptv.optimum.net/news12/nipadlive/index_new.m3u8?callsign=N12KN", "");
              break;
            case "靖天日本":
              LoadLiveTV("http://61.58.60.230:9319/live/243.m3u8", "");
              break;
            case "FOX動作電影":
              LoadLiveTV("http://192.154.103.75:8080/ZZ_foxaction/ZZ_foxaction.m3u8", "");
              break;
            case "iptv":
                ChannelType = "iptvPage";
                // Apart from the default branch, this is the only entry that hides loading itself,
                // and it does so right after starting the page load.
                webView.LoadUrl("http://m.iptv805.com/");
                ShowLoadingPage(false, 0);
                break;
            case "8maple-台劇":
                // All three branches of this group share the ChannelType from DramaConfig.Maple8.
                // Only the listing page address differs.
                ChannelType = DramaConfig.Maple8.DramaListingPageType;
                // The label is removed from itself, so dramaType is always empty here. For
                // example, "8maple-台劇" becomes "" and the "-" removal then has nothing left to
                // strip.
                dramaType = channel.Replace("8maple-台劇", "").Replace("-", "");
                // The pair 1, 3 recurs in most listing calls below. The branches using
                // DramaConfig.tvb52, DramaConfig.BigDramas and the non-latest
                // DramaConfig.DramaCool entries pass 1, 1 instead.
                Get8MapleDramaListingPage(dramas, DramaConfig.Maple8.TaiwanDramaListingPage, 1, 3, dramaType);
                break;
            case "8maple-港劇":
                ChannelType = DramaConfig.Maple8.DramaListingPageType;
                dramaType = channel.Replace("8maple-港劇", "").Replace("-", "");
                Get8MapleDramaListingPage(dramas, DramaConfig.Maple8.HKDramaListingPage, 1, 3, dramaType);
                break;
            case "8maple-陸劇":
                ChannelType = DramaConfig.Maple8.DramaListingPageType;
                dramaType = channel.Replace("8maple-陸劇", "").Replace("-", "");
                Get8MapleDramaListingPage(dramas, DramaConfig.Maple8.ChinaDramaListingPage, 1, 3, dramaType);
                break;
            case "泰劇迷":
            case "泰劇迷-2020":
                // The plain label and the one with a year suffix share one branch. The suffix does
                // not change the year, which is still the current year from the local above.
                ChannelType = "taijumiMainPage";
                SetDramaType(DramaConfig.Taijumi.ThaiDramaTypes);
                // The year spinner is moved to its first entry, then the listing is loaded for the
                // current year held in year.
                spnYear.SetSelection(0);
                ChangeYear(year);
                break;
            case "泰劇迷-泰影":
                ChannelType = "taijumiThaiMoviePage";
                SetDramaType(DramaConfig.Taijumi.ThaiMovieTypes);
                // Each of these branches sets its own type list and ChangeYear. They differ only
                // in ChannelType and the type list taken from DramaConfig.Taijumi.
                spnYear.SetSelection(0);
                ChangeYear(year);
                break;
             case "泰劇迷-韓劇":
             case "泰劇迷-韓劇-2020":
                ChannelType = "taijumiKoreanMainPage";
                SetDramaType(DramaConfig.Taijumi.KoreanDramaTypes);
                spnYear.SetSelection(0);
                ChangeYear(year);
                break;
            case "日剧啦-日劇":
            case "日剧啦-日劇-2020":
                ChannelType = "taijumiJapMainPage";
                SetDramaType(DramaConfig.Taijumi.JapDramaTypes);
                spnYear.SetSelection(0);
                ChangeYear(year);
                break;
            case "日剧啦-日影":
                ChannelType = "taijumiJapMoviePage";
                SetDramaType(DramaConfig.Taijumi.JapMovieTypes);
                spnYear.SetSelection(0);
                ChangeYear(year);
                break;
             case "日剧啦-動漫":
                ChannelType = "taijumiAnimeMainPage";
                SetDramaType(DramaConfig.Taijumi.AnimeDramaTypes);
                spnYear.SetSelection(0);
                ChangeYear(year);
                break;
             case "Moomin":
             // DramaPage is set and also passed as the first argument, so it stays set after the
             // call for later code that reads it.
             ChannelType = DramaConfig.SmallDuck.channelType;
             DramaPage = "http://www.999drama.com/v/detail/127665.html";
             GetSmallDuckDramaPage(DramaPage, "", true);
             break;
             case "GimyTV":
                ChannelType = DramaConfig.GimyTV.DramaListingPageType;
                // As with 8maple, removing "GimyTV" from its own label leaves dramaType empty.
                dramaType = channel.Replace("GimyTV", "").Replace("-", "");
                // The trailing "17" is passed only by this listing call.
                GetGimyTVDramaListingPage(dramas, DramaConfig.GimyTV.GimyTVDramaListingPage, 1, 3, dramaType, "17");
                break;
             case "tvb52":
                ChannelType = DramaConfig.tvb52.DramaListingPageType;
                // Only the dramas list, the page address and 1, 1 are passed. The final argument
                // is "", so no year filter is given.
                GetTvb52DramaListingPage(dramas, DramaConfig.tvb52.tvb52DramaListingPage, 1, 1, "");
                break;
             case "用九柑仔店":
                 ChannelType = DramaConfig.BigDramas.DramaPageType;
                 // A single fixed, percent-encoded page address is loaded with true. No listing is
                 // built.
                 GetBigDramasDramaPage("https://bigdramas.me/%E7%94%A8%E4%B9%9D%E6%9F%91%E4%BB%94%E5%BA%97/", true);
                break;
             case "BigDramas 台劇":
             case "BigDramas 陸劇":
             case "BigDramas 日劇":
             case "BigDramas 韓劇":
             case "BigDramas 泰劇":
                // The five labels share ChannelType and differ only in the path appended to the
                // domain.
                ChannelType = DramaConfig.BigDramas.DramaListingPageType;
                // The label without its prefix becomes the URL path. For example, "BigDramas 韓劇"
                // gives Domain + "韓劇".
                GetBigDramasDramaListingPage(DramaConfig.BigDramas.Domain + channel.Replace("BigDramas ", ""), 1, 1, year);
                break;
             case "有吧！":
                ChannelType = DramaConfig.have8tv.channelType;
                // This entry uses DramaConfig.have8tv.channelType. The list entries below use the
                // separate channelListPageType.
                webView.LoadUrl("https://v.have8.tv/215827/lyun.html?0-17-0");
                break;
             case "有吧！韓劇":
             case "有吧！日劇":
             case "有吧！陸劇":
             case "有吧！台劇":
             case "有吧！美劇":
             case "有吧！英劇":
             case "有吧！港劇":
             case "有吧！泰劇":
             case "有吧！新劇":
             case "有吧！韓影":
             case "有吧！日影":
             case "有吧！陸影":
             case "有吧！台影":
             case "有吧！港影":
             case "有吧！泰影":
             case "有吧！日動漫":
             case "有吧！美動漫":
             case "有吧！陸動漫":
             case "有吧！韓綜藝":
             case "有吧！陸綜藝":
             case "有吧！港綜藝":
             case "有吧！台綜藝":
                ChannelType = DramaConfig.have8tv.channelListPageType;
                SetDramaType(DramaConfig.have8tv.dramaTypes);
                // Both helpers read the full label, so a new entry in this group needs matching
                // handling in DramaConfig.have8tv.GetCountryCode and GetListType.
                country = DramaConfig.have8tv.GetCountryCode(channel);
                listType = DramaConfig.have8tv.GetListType(channel);
                GetHaveTVListingPage(dramas, DramaConfig.have8tv.domainURL, 1, 3, year, "", country, listType, "", true, true);
                break;
            case "97日劇-動漫":
            case "97日劇-日影":
            case "97日劇-日劇":
            case "97日劇-綜藝":
            case "97日劇":
               // Each sub-entry picks its own type list. Plain "97日劇" keeps the default types set
               // before the switch.
               if (channel == "97日劇-動漫") {
                 // Each 97 sub-entry overrides the drama types before ChannelType is set. Plain
                 // 97日劇 matches none of the tests.
                 SetDramaType(DramaConfig.riju97.animeTypes);
               } else if (channel == "97日劇-日影") {
                 SetDramaType(DramaConfig.riju97.movieTypes);
               } else if (channel == "97日劇-日劇") {
                 SetDramaType(DramaConfig.riju97.dramaTypes);
               } else if (channel == "97日劇-綜藝") {
                 SetDramaType(DramaConfig.riju97.realityTypes);
               }
               ChannelType = DramaConfig.riju97.DramaListingPageType;
               // GetListType receives the full label, including the plain entry with no suffix.
               listType = DramaConfig.riju97.GetListType(channel);
               // The list type is placed before a fixed dash suffix. For example, list type "x"
               // gives showURL + "x-----------/".
               GetRiju97MainPage(dramas, DramaConfig.riju97.showURL + listType + "-----------/", 1, 3, year, "", true);
               break;
            case "独播库":
            case "独播库-内地":
            case "独播库-韩国":
            case "独播库-香港":
            case "独播库-台湾":
            case "独播库-美国":
            case "独播库-英国":
            case "独播库-巴西":
            case "独播库-西班牙":
            case "独播库-泰国":
            case "独播库-德国":
            case "独播库-法国":
            case "独播库-日本":
            case "独播库-荷兰":
            case "独播库-丹麦":
               ChannelType = DramaConfig.duboku.DramaListingPageType;
               // The country is whatever follows the prefix. "独播库-韩国" gives "韩国", and plain "独播库"
               // gives "". The URL then becomes dramaShowURL + "2-韩国----------.html".
               country = channel.Replace("独播库","").Replace("-","");
               // Apart from the "2-" prefix, the series and film calls differ only in their final
               // argument: true here and false in the film group.
               GetDubokuListingPage(dramas, DramaConfig.duboku.dramaShowURL + "2-" + country + "----------.html", 1, 3, year, "", true, true);
              break;
          case "独播库-电影":
            case "独播库-电影-大陆":
            case "独播库-电影-韩国":
            case "独播库-电影-香港":
            case "独播库-电影-台湾":
            case "独播库-电影-美国":
            case "独播库-电影-英国":
            case "独播库-电影-印度":
            case "独播库-电影-西班牙":
            case "独播库-电影-澳大利亚":
            case "独播库-电影-法国":
            case "独播库-电影-日本":
            case "独播库-电影-俄罗斯":
            case "独播库-电影-加拿大":
            case "独播库-电影-荷兰":
               ChannelType = DramaConfig.duboku.DramaListingPageType;
               // Film entries use prefix "1-" instead of "2-". "独播库-电影-香港" gives country "香港", and
               // "独播库-电影" gives "".
               country = channel.Replace("独播库-电影","").Replace("-","");
               // The whole film prefix must be stripped at the line before. Stripping only the
               // site prefix would turn a film label ending in -大陆 into 电影大陆 rather than 大陆.
               GetDubokuListingPage(dramas, DramaConfig.duboku.dramaShowURL + "1-" + country + "----------.html", 1, 3, year, "", true, false);
              break;
             case "多瑙-電影":
            case "多瑙-美影":
            case "多瑙-陸影":
            case "多瑙-韓影":
            case "多瑙-日影":
            case "多瑙-港影":
            case "多瑙-泰影":
            case "多瑙-台影":
            case "多瑙-英影":
            case "多瑙-印影":
            case "多瑙-加影":
            case "多瑙-法影":
            case "多瑙-德影":
            case "多瑙-意影":
            case "多瑙-西影":
            case "多瑙-澳影":
                // These film entries all share the DramaConfig.duonaolive ChannelType and drama
                // types, and the country comes from the full label.
                ChannelType = DramaConfig.duonaolive.DramaListingPageType;
                SetDramaType(DramaConfig.duonaolive.dramaTypes);
                country = DramaConfig.duonaolive.GetCountryCode(channel);
                // List type is fixed to "1" for every 多瑙 film entry; only the country varies.
                listType = "1";
                // The ninth argument "1" and the single trailing true are the same for every entry
                // in this group.
                GetDuonaoListingPage(dramas, DramaConfig.duonaolive.domainURL, 1, 3, year, "", country, listType, "1", true);
                break;
            case "劇迷TV-韓國":
            case "劇迷TV-大陸":
            case "劇迷TV-美國":
            case "劇迷TV-日本":
            case "劇迷TV-泰國":
            case "劇迷TV-台灣":
            case "劇迷TV-香港":
            case "劇迷TV-英國":
            case "劇迷TV-法國":
            case "劇迷TV-德國":
            case "劇迷TV-其他":
            case "劇迷TV-電影-韓國":
            case "劇迷TV-電影-大陸":
            case "劇迷TV-電影-美國":
            case "劇迷TV-電影-日本":
            case "劇迷TV-電影-泰國":
            case "劇迷TV-電影-台灣":
            case "劇迷TV-電影-香港":
            case "劇迷TV-電影-英國":
            case "劇迷TV-綜藝":
            case "劇迷TV-動漫":
               ChannelType = DramaConfig.GimyVod.DramaListingPageType;
               // As in the other site groups, both codes come from the full label, so adding an
               // entry needs matching handling in the DramaConfig.GimyVod helpers.
               country = DramaConfig.GimyVod.GetCountryCode(channel);
               listType = DramaConfig.GimyVod.GetListType(channel);
               GetGimyVodListingPage(dramas, DramaConfig.GimyVod.DramaListingPageURL, 1, 3, year, "", country, listType, "", true, true);
              break;
            case "DC-Korean Drama":
            case "DC-Japanese Drama":
            case "DC-Thai Drama":
            case "DC-Chinese Drama":
            case "DC-Taiwanese Drama":
            case "DC-Hong Kong Drama":
            case "DC-Others Drama":
            case "DC-Korean Movies":
            case "DC-Japanese Movies":
            case "DC-Thai Movies":
            case "DC-Chinese Movies":
            case "DC-Taiwanese Movies":
            case "DC-Hong Kong Movies":
            case "DC-Others Movies":
            case "DC-Reality Show":
               ChannelType = DramaConfig.DramaCool.DramaListingPageType;
               // The type list is set before the country code is derived. Neither step depends on
               // the other.
               SetDramaType(DramaConfig.DramaCool.dramaTypes);
               
               country = DramaConfig.DramaCool.GetCountryCode(channel);
               listType = "1";
               // Unlike most listings, this call passes 1, 1, and its last three arguments are
               // country, "1" and "1".
               GetDramaCoolListingPage(dramas, DramaConfig.DramaCool.domainURL, 1, 1, year, "", country, listType, "1");
              break;
            case "DC-Latest Korean Drama":
            case "DC-Latest Japanese Drama":
            case "DC-Latest Taiwanese Drama":
            case "DC-Latest Chinese Drama":
            case "DC-Latest Thailand Drama":
            case "DC-Latest Hong Kong Drama":
            case "DC-Latest Others Drama":
               // The latest-drama entries use their own ChannelType and address, and they take the
               // derived slug in place of a country code.
               ChannelType = DramaConfig.DramaCool.latestDramaListingPageType;
               
               // The country slug is derived from the label. "DC-Latest Hong Kong Drama" becomes
               // "hong kong" and then "hong-kong".
               country = channel.Replace("DC-Latest ", "").Replace(" Drama", "").ToLower();
               country = country.Replace(" ", "-");
               // The slug goes in as the country argument, and the list type stays "".
               GetDramaCoolLatestListingPage(dramas, DramaConfig.DramaCool.latestDramaURL, 1, 3, year, "", country, "", true);
              break;
            case "Dubbed Anime-Series":
            case "Dubbed Anime-Movie":
               ChannelType = DramaConfig.DubbedAnime.DramaListingPageType;
               // "Dubbed Anime-Series" gives "series", and "Dubbed Anime-Movie" gives "movie".
               // Country is still "" from the reset above.
               listType = channel.Replace("Dubbed Anime-", "").ToLower();
               // listType is derived before the types are set. The ChannelType assignment on the
               // next line repeats the value already set above.
               SetDramaType(DramaConfig.DubbedAnime.dramaTypes);
               ChannelType = DramaConfig.DubbedAnime.DramaListingPageType;
               // This call and several below pass GetCurrentYear() rather than the local year, so
               // a change made to year in this method does not reach them.
               GetDubbedAnimeListingPage(dramas, DramaConfig.DubbedAnime.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, listType, "", true, true);
             break;
            case "AniHDPlay-Sub":
            case "AniHDPlay-Dub":
            case "AniHDPlay-Movie":
            case "AniHDPlay-New Season":
            case "AniHDPlay-Ongoing":
            case "AniHDPlay-Raw":
               ChannelType = DramaConfig.Anihdplay.DramaListingPageType;
               listType = DramaConfig.Anihdplay.GetListType(channel);
               // Year and country are passed as "", so this listing is requested without those
               // filters, and only the list type varies.
               GetAnihdplayListingPage(dramas, DramaConfig.Anihdplay.DramaListingPageURL, 1, 3, "", "", "", listType, "", true, false);
              break;
             case "Anime Dao":
               ChannelType = DramaConfig.AnimeDao.DramaListingPageType;
               SetDramaType(DramaConfig.AnimeDao.dramaTypes);
               // ChannelType is set to the listing type, but the site page is loaded straight into
               // webView rather than through a listing helper.
               webView.LoadUrl(DramaConfig.AnimeDao.domainURL);
              break;
            case "Anime Dao-Popular":
               ChannelType = DramaConfig.AnimeDao.DramaListingPageType;
               SetDramaType(DramaConfig.AnimeDao.dramaTypes);
               // The same as the entry above except for the address, which comes from popularURL.
               webView.LoadUrl(DramaConfig.AnimeDao.popularURL);
              break;
            case "小鴨-恐怖片":
            case "小鴨-喜劇片":
            case "小鴨-愛情片":
            case "小鴨-科幻片":
            case "小鴨-動作片":
            case "小鴨-劇情片":
            case "小鴨-戰爭片":
            case "小鴨-動畫片":
            case "小鴨-粵語片":
            case "小鴨-奇幻片":
            case "小鴨-動漫":
            case "小鴨-綜藝":
             case "小鴨-韓劇":
            case "小鴨-日劇":
            case "小鴨-陸劇":
            case "小鴨-台劇":
            case "小鴨-美劇":
            case "小鴨-英劇":
            case "小鴨-泰劇":
            case "小鴨-港劇":
            case "小鴨-海外劇":
            case "小鴨":
               // Film genres (labels ending in 片), anime and variety entries get the site's type
               // list. Drama entries keep the defaults.
               if (channel.EndsWith("片") || channel == "小鴨-動漫" || channel == "小鴨-綜藝") {
                 // For example, a label ending in 恐怖片 gets the DramaConfig.tokensite type list,
                 // while one ending in 韓劇 and the plain label keep the defaults.
                 SetDramaType(DramaConfig.tokensite.dramaTypes);
               }
               ChannelType = DramaConfig.tokensite.DramaListingPageType;
               listType = DramaConfig.tokensite.GetListType(channel);
               // country is assigned "" here even though the reset already did so. The call below
               // always receives an empty country.
               country = "";
               GetTokensiteListingPage(dramas, DramaConfig.tokensite.domainURL, 1, 3, year, "", country, listType, "",true, true);
             break;
            case "韩剧网":
               // This site has no year filter, so the year spinner is collapsed to a single
               // placeholder entry.
               SetYears(new[]{"- -"});
               // Both DramaConfig.kantv branches share ChannelType and the koreanShow address.
               // Only the year argument differs.
               ChannelType = DramaConfig.kantv.DramaListingPageType;
               // An empty year asks for the unfiltered listing.
               year = "";
               GetKantvListingPage(dramas, DramaConfig.kantv.koreanShow, 1, 3, year, "", true);
              break;
            case "韩剧网-2019":
            case "韩剧网-2018":
            case "韩剧网-10":
            case "韩剧网-00":
               SetYears(new[]{"- -"});
               ChannelType = DramaConfig.kantv.DramaListingPageType;
               // The suffix becomes the year filter. "韩剧网-2019" gives "2019", and "韩剧网-10" gives
               // "10".
               year = channel.Replace("韩剧网-","");
               GetKantvListingPage(dramas, DramaConfig.kantv.koreanShow, 1, 3, year, "", true);
              break;
            case "迷韩网-韩剧":
            case "迷韩网-日剧":
            case "迷韩网-泰剧":
            case "迷韩网-电影":
            case "迷韩网-综艺":
            case "迷韩网-動漫":
               ChannelType = DramaConfig.Mihan.DramaListingPageType;
               // Only a country code is derived for this group. The list type argument is passed
               // as "".
               country = DramaConfig.Mihan.GetCountryCode(channel);
               GetMihanDramaListingPage(dramas, DramaConfig.Mihan.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, "", "", true, true);
              break;
            case "多瑙TV-韩国":
            case "多瑙TV-大陆":
            case "多瑙TV-美国":
            case "多瑙TV-日本":
            case "多瑙TV-泰国":
            case "多瑙TV-台湾":
            case "多瑙TV-香港":
            case "多瑙TV-英国":
            case "多瑙TV-电影-韩国":
            case "多瑙TV-电影-大陆":
            case "多瑙TV-电影-美国":
            case "多瑙TV-电影-日本":
            case "多瑙TV-电影-泰国":
            case "多瑙TV-电影-台湾":
            case "多瑙TV-电影-香港":
            case "多瑙TV-电影-英国":
            case "多瑙TV-综艺":
            case "多瑙TV-動漫":
            case "多瑙TV-動漫-日本":
            case "多瑙TV-動漫-国产":
            case "多瑙TV-動漫-欧美":
            case "多瑙TV-動漫-其他":
               // Country and list type are taken from the full label before ChannelType is set.
               // The listing uses the current year from GetCurrentYear().
               country = DramaConfig.donaotv.GetCountryCode(channel);
               listType = DramaConfig.donaotv.GetListType(channel);
               ChannelType = DramaConfig.donaotv.DramaListingPageType;
               GetDonaoTvDramaListingPage(dramas, DramaConfig.donaotv.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, listType, "", true, true);
              break;
            case "MoMoTV-大陸":
            case "MoMoTV-韓國":
            case "MoMoTV-香港":
            case "MoMoTV-台灣":
            case "MoMoTV-日本":
            case "MoMoTV-美國":
            case "MoMoTV-泰國":
            case "MoMoTV-英國":
            case "MoMoTV-電影-大陸":
            case "MoMoTV-電影-韓國":
            case "MoMoTV-電影-香港":
            case "MoMoTV-電影-台灣":
            case "MoMoTV-電影-日本":
            case "MoMoTV-電影-美國":
            case "MoMoTV-電影-泰國":
            case "MoMoTV-電影-英國":
            case "MoMoTV-綜藝-大陸":
            case "MoMoTV-綜藝-香港":
            case "MoMoTV-綜藝-美國":
            case "MoMoTV-綜藝-法國":
            case "MoMoTV-綜藝-英國":
            case "MoMoTV-綜藝-日本":
            case "MoMoTV-綜藝-韓國":
            case "MoMoTV-綜藝-泰國":
            case "MoMoTV-綜藝-西班牙":
            case "MoMoTV-綜藝-加拿大":
            case "MoMoTV-動漫-大陸":
            case "MoMoTV-動漫-香港":
            case "MoMoTV-動漫-美國":
            case "MoMoTV-動漫-法國":
            case "MoMoTV-動漫-英國":
            case "MoMoTV-動漫-日本":
            case "MoMoTV-動漫-韓國":
            case "MoMoTV-動漫-德國":
            case "MoMoTV-動漫-泰國":
            case "MoMoTV-動漫-印度":
            case "MoMoTV-動漫-意大利":
            case "MoMoTV-動漫-西班牙":
            case "MoMoTV-動漫-加拿大":
               // This group follows the same pattern as the group above, with the codes and
               // address taken from DramaConfig.momovodtv.
               country = DramaConfig.momovodtv.GetCountryCode(channel);
               listType = DramaConfig.momovodtv.GetListType(channel);
               ChannelType = DramaConfig.momovodtv.DramaListingPageType;
               GetMomoVodTvDramaListingPage(dramas, DramaConfig.momovodtv.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, listType, "", true, true);
              break;
            case "Olevod-大陆":
            case "Olevod-韩国":
            case "Olevod-香港":
            case "Olevod-台湾":
            case "Olevod-日本":
            case "Olevod-美国":
            case "Olevod-印度":
            case "Olevod-泰国":
            case "Olevod-英国":
            case "Olevod-加拿大":
            case "Olevod-電影-大陆":
            case "Olevod-電影-韩国":
            case "Olevod-電影-香港":
            case "Olevod-電影-台湾":
            case "Olevod-電影-日本":
            case "Olevod-電影-美国":
            case "Olevod-電影-印度":
            case "Olevod-電影-泰国":
            case "Olevod-電影-英国":
            case "Olevod-電影-加拿大":
            case "Olevod-電影-马来西亚":
            case "Olevod-電影-其它":
            case "Olevod-動漫-大陆":
            case "Olevod-動漫-日本":
            case "Olevod-動漫-美国":
               // The same pattern again, with the codes and address taken from DramaConfig.olevod.
               country = DramaConfig.olevod.GetCountryCode(channel);
               listType = DramaConfig.olevod.GetListType(channel);
               ChannelType = DramaConfig.olevod.DramaListingPageType;
               GetOlevodDramaListingPage(dramas, DramaConfig.olevod.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, listType, "", true, true);
              break;
            case "唐人街TV-大陆":
            case "唐人街TV-韩国":
            case "唐人街TV-香港":
            case "唐人街TV-台湾":
            case "唐人街TV-日本":
            case "唐人街TV-泰国":
            case "唐人街TV-美国":
            case "唐人街TV-英国":
            case "唐人街TV-印度":
            case "唐人街TV-加拿大":
            case "唐人街TV-電影-大陆":
            case "唐人街TV-電影-韩国":
            case "唐人街TV-電影-香港":
            case "唐人街TV-電影-台湾":
            case "唐人街TV-電影-日本":
            case "唐人街TV-電影-美国":
            case "唐人街TV-電影-印度":
            case "唐人街TV-電影-泰国":
            case "唐人街TV-電影-英国":
            case "唐人街TV-電影-加拿大":
            case "唐人街TV-電影-马来西亚":
            case "唐人街TV-電影-其它":
            case "唐人街TV-動漫-大陆":
            case "唐人街TV-動漫-日本":
            case "唐人街TV-動漫-美国":
            case "唐人街TV-綜藝-大陆":
            case "唐人街TV-綜藝-韩国":
            case "唐人街TV-綜藝-香港":
            case "唐人街TV-綜藝-台湾":
            case "唐人街TV-綜藝-日本":
            case "唐人街TV-綜藝-美国":
            case "唐人街TV-綜藝-印度":
            case "唐人街TV-綜藝-泰国":
            case "唐人街TV-綜藝-英国":
            case "唐人街TV-綜藝-加拿大":
               // The same pattern once more, with the codes and address taken from
               // DramaConfig.TangrenjieTV.
               country = DramaConfig.TangrenjieTV.GetCountryCode(channel);
               listType = DramaConfig.TangrenjieTV.GetListType(channel);
               ChannelType = DramaConfig.TangrenjieTV.DramaListingPageType;
               GetTangrenjieDramaListingPage(dramas, DramaConfig.TangrenjieTV.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, listType, "", true, true);
              break;
            case "蛋蛋赞電影":
            case "蛋蛋赞電影-中国大陆":
            case "蛋蛋赞電影-美国":
            case "蛋蛋赞電影-香港":
            case "蛋蛋赞電影-台湾":
            case "蛋蛋赞電影-日本":
            case "蛋蛋赞電影-韩国":
            case "蛋蛋赞電影-英国":
            case "蛋蛋赞電影-法国":
            case "蛋蛋赞電影-德国":
            case "蛋蛋赞電影-意大利":
            case "蛋蛋赞電影-西班牙":
            case "蛋蛋赞電影-印度":
            case "蛋蛋赞電影-泰国":
            case "蛋蛋赞電影-俄罗斯":
            case "蛋蛋赞電影-伊朗":
            case "蛋蛋赞電影-加拿大":
            case "蛋蛋赞電影-澳大利亚":
            case "蛋蛋赞電影-爱尔兰":
            case "蛋蛋赞電影-瑞典":
            case "蛋蛋赞電影-巴西":
            case "蛋蛋赞電影-丹麦":
               // The drama types are set first. The ninth argument is "1" and there is a single
               // trailing true, which matches the DramaConfig.duonaolive film call.
               SetDramaType(DramaConfig.Dandanzan.dramaTypes);
               country = DramaConfig.Dandanzan.GetCountryCode(channel);
               listType = DramaConfig.Dandanzan.GetListType(channel);
               ChannelType = DramaConfig.Dandanzan.DramaListingPageType;
               GetDandanzanDramaListingPage(dramas, DramaConfig.Dandanzan.DramaListingPageURL, 1, 3, GetCurrentYear(), "", country, listType, "1", true);
              break;
            case "Self Host Video":
            case "自存視頻":
            case "自存视频":
            case "自己ホストビデオ":
               ChannelType = DramaConfig.SelfHost.DramaListingPageType;
               // Only the dramas list and the configured address are passed. There is no year,
               // country or list type.
               GetSelfHostVideoDramaListingPage(dramas, DramaConfig.SelfHost.SelfHostURL);
              break;
            case "Self Host Guide":
            case "自存视频指南":
            case "自存視頻指南":
            case "自己ホストガイド":
              // This is passed false, unlike ShowChannelSettingPage below, which is passed true.
              ShowSelfHostGuidePage(false);
              break;
             // These labels are matched as literal text in four scripts rather than through
             // Translate, so supporting a new language means adding case labels here.
             case "Search":
            case "搜尋":
            case "搜寻":
            case "検索":
              // navTo must be set before ShowHomePage so the home page can route on to search.
              navTo = "srch";
              ShowHomePage();
              break;
             case "Setting":
            case "設定":
            case "设定":
              // Same pattern as search: the target is set first, then the home page is shown.
              navTo = "stg";
              ShowHomePage();
              break;

             case "Channel Setting":
            case "視頻設定":
            case "视频设定":
            case "チャンネル設定":
              // ChannelType stays "" for the settings, policy and home entries, since none of them
              // assigns it.
              ShowChannelSettingPage(true);
              break;
              case "Privacy Policy":
            case "隱私政策":
            case "隐私政策":
            case "プライバシーポリシー":
              ShowPrivacyPolicy();
              break;
             case "Home":
            case "主頁":
            case "主页":
            case "ホーム":
              // navTo is not assigned on this path, so it keeps whatever value it last held.
              ShowHomePage();
              break;
             case "有線娛樂台":
                ChannelType = "iptv";
                // This IPTV entry comes after the menu entries but behaves the same as the other
                // "iptv" branches, assigning ChannelType before the call.
                DetermineIPTVProcess("有線娛樂台");
              break;
            // A label that reaches here has still gone through the full reset. The old source is
            // stopped and an advert is requested even though nothing new loads.
            default:
              // Unrecognized entries hide the loading indicator shown above, so the screen is not
              // left stuck on loading.
              ShowLoadingPage(false, 0);
              break;
            }
          }

        }
    }
