/*
 * Catalogues per-site settings for a set of video and live-TV sources: channel keys, page-type
 * keys, hosts and URL templates, picker lists, and small mappers that turn menu labels into site
 * codes. The label mappers work independently of each other. GetChannelTypeByName turns a label
 * into a listing page type, and each site's GetListType and GetCountryCode strip that site's label
 * prefix and map what remains by exact or substring match. The Taijumi page-type keys go on to
 * GetTaijumiDramaMainPage. UpdateConfig is the one instance method; it fills six layout fields
 * from a screen type and one of the sites' channelType values. Nearly every setting is a public,
 * mutable static field shared by all callers, so an assignment anywhere changes later lookups,
 * including UpdateConfig's branch choice and the substring matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SymeLio
{
    /// <summary>
    /// Static catalogue of per-site settings, plus an instance that holds the player layout chosen
    /// by UpdateConfig. Every lookup here compares strings exactly and case-sensitively, so menu
    /// labels must match the case labels character for character.
    /// </summary>
    public class DramaConfig
    {
        /// <summary>
        /// Each picker list in this class puts "- -" at index 0; have8tv.GetDramaTypeCode depends
        /// on that offset.
        /// </summary>
        public static string[] dramaTypes = new string[]{"- -"};
        /// <summary>
        /// Order is "- -", "All", then 2020 down to 1990 one year per step. A new year goes right
        /// after "All" to keep the list descending.
        /// </summary>
        public static List<string> Years = new List<string>() { "- -", "All", "2020", "2019", "2018", "2017", "2016", "2015", "2014", "2013", "2012", "2011", "2010", "2009", "2008", "2007", "2006", "2005", "2004", "2003", "2002", "2001", "2000", "1999", "1998", "1997", "1996", "1995", "1994", "1993", "1992", "1991", "1990" };
        /// <summary>
        /// One comma-separated string, not a list. Each code after "default" has a display name in
        /// GetChannelName, while "default" maps to an empty name.
        /// </summary>
        public static string AllChannels = "default,TWTV,HKTV,CNTV,USATV,TokensiteTV,DuonaoTV,Have8TV,TaijumiTV,Riju97TV,AnimeDaoTV,DramaCoolTV,DubbedAnimeTV";

        /// <summary>
        /// Maps a channel code to its display name. Unknown codes, and "default", return an empty
        /// string rather than null.
        /// </summary>
        public static string GetChannelName(string channelCode)
        {
            // The switch has no default branch, so this initial value is what every unmatched code
            // returns. A code added to AllChannels needs its own case below, or its display name
            // stays blank.
            string channelName = "";
            // Matching is exact and ordinal, so "twtv" or "TWTV " returns "". A null channelCode
            // matches none of the string cases and also returns "" without throwing.
            switch (channelCode)
            {
                // The case order differs from AllChannels and has no effect, since each code is
                // matched on its own.
                case "TWTV":
                    channelName = "台灣電視";
                    break;
                case "HKTV":
                    channelName = "香港電視";
                    break;
                case "CNTV":
                    channelName = "中国直播";
                    break;
                case "USATV":
                    channelName = "USA TV";
                    break;
                case "DuonaoTV":
                    channelName = "多瑙绿色影院";
                    break;
                case "Have8TV":
                    channelName = "有吧！";
                    break;
                case "TaijumiTV":
                    channelName = "泰劇迷/日剧啦";
                    break;
                case "Riju97TV":
                    channelName = "97日劇";
                    break;
                case "TokensiteTV":
                    channelName = "小鴨影音";
                    break;
                case "DramaCoolTV":
                    channelName = "DramaCool";
                    break;
                case "DubbedAnimeTV":
                    channelName = "Dubbed Anime";
                    break;
                case "AnimeDaoTV":
                    channelName = "Anime Dao";
                    break;
            }

            return channelName;

        }

        /// <summary>
        /// Turns a page-type key into a Taijumi listing URL. The keys are the values
        /// GetChannelTypeByName produces and equal the Taijumi ...PageType constants. An unknown
        /// key returns "".
        /// </summary>
        public static string GetTaijumiDramaMainPage(string pageType)
        {
            // Same pattern as GetChannelName: there is no default branch, so any key outside the
            // six cases, null included, returns "".
            string channelMainPage = "";
            // The cases are string literals, not the Taijumi consts that hold the same text. If a
            // const such as Taijumi.JapMainPageType changes, this switch and GetChannelTypeByName
            // both need the matching edit.
            switch (pageType)
            {
                // "taijumiMainPage" resolves to ThaiPage, not to Taijumi.MainPage.
                case "taijumiMainPage":
                    channelMainPage = Taijumi.ThaiPage;
                    break;
                case "taijumiJapMainPage":
                    channelMainPage = Taijumi.JapDramaPage;
                    break;
                case "taijumiJapMoviePage":
                    // JapDramaPage shares its host with ThaiPage and KoreanPage. JapMoviePage and
                    // AnimePage use the host of Taijumi.rijulaSearchURL instead, so the key alone
                    // decides which host the listing comes from.
                    channelMainPage = Taijumi.JapMoviePage;
                    break;
                case "taijumiThaiMoviePage":
                    channelMainPage = Taijumi.ThaiMoviePage;
                    break;
                case "taijumiKoreanMainPage":
                    channelMainPage = Taijumi.KoreanPage;
                    break;
                case "taijumiAnimeMainPage":
                    channelMainPage = Taijumi.AnimePage;
                    break;
            }

            // Returns the field's value at call time. The Taijumi page fields are mutable statics,
            // so a reassignment elsewhere changes what every later call returns.
            return channelMainPage;
        }

        /// <summary>
        /// Player-frame CSS values (percent or px strings, or "auto") and play-button coordinates
        /// in pixels, all written by UpdateConfig.
        /// </summary>
        public string width;
        /// <summary>
        /// Like width, these strings stay null on a new instance until UpdateConfig first runs.
        /// </summary>
        public string height;
        public string top;
        public string left;
        /// <summary>
        /// Ints default to 0, so reading the play-button point before the first UpdateConfig call
        /// gives (0, 0).
        /// </summary>
        public int playButtonX;
        public int playButtonY;

        /// <summary>
        /// UpdateConfig does not assign this field; it reads the channel type from its parameter.
        /// </summary>
        public string ChannelType;

        /// <summary>
        /// Picks frame size, offset and play-button point for the current screen and site. Any
        /// screenType other than "TV", including null, gets the full-size layout. Branches compare
        /// against each site's channelType value, so renaming one of those moves that site to
        /// another branch. Every branch sets all six fields, so nothing from an earlier call
        /// survives.
        /// </summary>
        public void UpdateConfig(string screenType, string channelType = "")
        {
            // TV layout: most sites use a 99% frame moved 5px right and 1px up, with the play
            // button at (35, 1010).
            if (screenType == "TV")
            {
                // This branch needs screenType to be exactly "TV"; "tv" or "Tv" takes the
                // full-size path. The "youtube" check compares a literal, not Youtube.channelType,
                // so editing that field does not change which branch YouTube takes.
                if (channelType == "youtube")
                {
                    width = "99%";
                    height = "99%";
                    // Top "0px" is the only value in which this branch differs from the fallback
                    // else at the end of the chain, which uses "-1px".
                    top = "0px";
                    left = "5px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else if (channelType == "taijumi")
                {
                    // Every value here equals the fallback else, so "taijumi" would get the same
                    // TV layout without this branch. On TV the play button is (35, 1010), not the
                    // (925, 500) held in Taijumi.playButtonX/Y and written by the non-TV branch
                    // for this site.
                    width = "99%";
                    height = "99%";
                    top = "-1px";
                    left = "5px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else if (channelType == DramaConfig.Maple8.channelType)
                {
                    // These frame values equal Maple8's static width, height, top and left, but
                    // they are literals, so edits to those fields do not reach this method. Maple8
                    // gets the (925, 500) button point both on TV and off it.
                    width = "97%";
                    height = "100%";
                    top = "-1px";
                    left = "15px";
                    playButtonX = 925;
                    playButtonY = 500;
                }
                else if (channelType == DramaConfig.ChinaqTV.channelType)
                {
                    // These are the same six values as the fallback else and the ChinaqTV static
                    // fields, so moving this branch within the chain would not change ChinaqTV's
                    // result.
                    width = "99%";
                    height = "99%";
                    top = "-1px";
                    left = "5px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else if (channelType == DramaConfig.have8tv.channelType)
                {
                    // have8tv's frame is trimmed to 98% and pushed 10px right, twice the 5px
                    // offset most sites use, with the usual (35, 1010) button.
                    width = "98%";
                    height = "98%";
                    top = "-1px";
                    left = "10px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else if (channelType == DramaConfig.DramaCool.channelType)
                {
                    width = "98%";
                    height = "98%";
                    // DramaCool moves the frame furthest up, by 10px. Its left "auto" is the only
                    // non-pixel offset in this method and leaves horizontal placement to the
                    // page's CSS rules.
                    top = "-10px";
                    left = "auto";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else if (channelType == DramaConfig.duonaolive.channelType)
                {
                    // duonaolive keeps the 98% frame with no offset at all, so top and left are
                    // both "0px".
                    width = "98%";
                    height = "98%";
                    top = "0px";
                    left = "0px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else if (channelType == DramaConfig.tokensite.channelType)
                {
                    // Only the button point sets tokensite apart from the fallback here; the frame
                    // is the standard 99% at top "-1px", left "5px".
                    width = "99%";
                    height = "99%";
                    top = "-1px";
                    left = "5px";
                    playButtonX = 925;
                    playButtonY = 500;
                }
                else if (channelType == DramaConfig.BigDramas.channelType)
                {
                    // BigDramas gets exactly the fallback values, so this branch only matters if
                    // one of the two sets changes.
                    width = "99%";
                    height = "99%";
                    top = "-1px";
                    left = "5px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else {
                    // Reached for any other channelType, including the "" default, null, and keys
                    // with no branch of their own such as GenericSite.channelType or
                    // WebTV.channelType.
                    width = "99%";
                    height = "99%";
                    top = "-1px";
                    left = "5px";
                    playButtonX = 35;
                    playButtonY = 1010;
                }
            } else {
                // Off TV the frame is full size with no offset for every site; only the
                // play-button point below varies with channelType.
                width = "100%";
                height = "100%";
                top = "0px";
                left = "0px";
                // taijumi, 8maple and tokensite use (925, 500). Every other site, ChinaqTV
                // included, uses (35, 1010).
                if (channelType == "taijumi")
                {
                    // Compares the literal "taijumi", which equals the Taijumi.channelType const.
                    // These values match Taijumi.playButtonX/Y, though that field is not read.
                    playButtonX = 925;
                    playButtonY = 500;
                }
                else if (channelType == DramaConfig.Maple8.channelType)
                {
                    playButtonX = 925;
                    playButtonY = 500;
                }
                else if (channelType == DramaConfig.tokensite.channelType)
                {
                    playButtonX = 925;
                    playButtonY = 500;
                }
                else if (channelType == DramaConfig.ChinaqTV.channelType)
                {
                    playButtonX = 35;
                    playButtonY = 1010;
                }
                else {
                    // Covers youtube, have8tv, DramaCool, duonaolive, BigDramas, the "" default
                    // and null; all of them share (35, 1010) off TV.
                    playButtonX = 35;
                    playButtonY = 1010;
                }
            }
        }

        /// <summary>
        /// Maps a menu label to a listing page type. The switch handles Taijumi labels by exact
        /// match. The substring checks after it run in order, and each match overrides the one
        /// before, so the last matching site wins. Returns "" when nothing matches. name must not
        /// be null, since IndexOf is called on it.
        /// </summary>
        public static string GetChannelTypeByName(string name)
        {
            // Stays "" only if neither the exact switch nor any substring test below matches.
            string pageType = "";
            // The cases need the whole label, so "泰劇迷-2021", for example, matches none here but
            // still runs through the substring checks below. A null name passes the switch and
            // then throws at the first IndexOf.
            switch (name)
            {
                // "泰劇迷" and its "-2020" form share one page type, so the year suffix has no effect
                // on the key returned.
                case "泰劇迷":
                case "泰劇迷-2020":
                    pageType = "taijumiMainPage";
                    break;
                case "泰劇迷-泰影":
                    pageType = "taijumiThaiMoviePage";
                    break;
                case "泰劇迷-韓劇":
                case "泰劇迷-韓劇-2020":
                    pageType = "taijumiKoreanMainPage";
                    break;
                // These labels mix simplified 剧 in the site prefix with traditional 劇 in the
                // category, and must be written that way to match.
                case "日剧啦-日劇":
                case "日剧啦-日劇-2020":
                    pageType = "taijumiJapMainPage";
                    break;
                case "日剧啦-日影":
                    pageType = "taijumiJapMoviePage";
                    break;
                case "日剧啦-動漫":
                    pageType = "taijumiAnimeMainPage";
                    break;
            }

            // These are substring tests, not equality: any label that contains the site's key
            // string matches.
            if (name.IndexOf(DramaConfig.BigDramas.channelType) > -1)
            {
                // IndexOf(string) compares using the current culture. BigDramas is keyed by
                // channelType rather than by a name field, so a label like "BigDramas-台劇" gets
                // "BigDramasListingPage".
                pageType = DramaConfig.BigDramas.DramaListingPageType;
            }
            if (name.IndexOf(DramaConfig.have8tv.name) > -1)
            {
                // have8tv's result comes from channelListPageType, because the class has no
                // DramaListingPageType field. For example, "有吧！韓劇" gives "have8tvListPage".
                pageType = DramaConfig.have8tv.channelListPageType;
            }
            // "多瑙" also occurs in labels beginning "多瑙TV", so those labels take the duonaolive
            // listing type here too.
            if (name.IndexOf(DramaConfig.duonaolive.name) > -1)
            {
                pageType = DramaConfig.duonaolive.DramaListingPageType;
            }
            if (name.IndexOf(DramaConfig.DramaCool.ChannelName) > -1)
            {
                // The key is ChannelName "DramaCool". A label such as "DC-Korean Drama", the form
                // DramaCool.GetCountryCode strips, does not match here unless "DramaCool" also
                // appears in it.
                pageType = DramaConfig.DramaCool.DramaListingPageType;
            }
            if (name.IndexOf(DramaConfig.tokensite.ChannelName) > -1)
            {
                // tokensite is keyed by "小鴨", the same text tokensite.GetListType strips along
                // with its hyphen. A label holding two sites' keys takes whichever test comes
                // later, so one with both "有吧！" and "小鴨" ends as tokensiteDramaListingPage.
                pageType = DramaConfig.tokensite.DramaListingPageType;
            }
            if (name.IndexOf(DramaConfig.riju97.JapaneseShowName) > -1)
            {
                // riju97 is tested last, so a label containing "97日劇" returns
                // 97rijuDramaListingPage whatever matched earlier.
                pageType = DramaConfig.riju97.DramaListingPageType;
            }

            // A Taijumi key from the switch survives only when none of the substring keys occurs
            // in the label.
            return pageType;
        }

        /// <summary>
        /// Holds a channel key and nothing else. "generic" has no branch in UpdateConfig, so it
        /// gets the fallback layout on TV.
        /// </summary>
        public static class GenericSite
        {
            public static string channelType = "generic";
        }

        public static class homePage
        {
            // ChangeChannel's label for the home page; NavMenu takes it in lower case.
            public static string channelType = "Home";
        }

        public static class WatchNormal
        {
            // Part of a source link that plays as a normal page, for which the source button stays.
            public static string provider = "embed";
        }

        public static class htvXUsatvList
        {
            // ChannelType of the USA TV channel listing (ChangeChannel "USA TV").
            public static string channelType = "usatvChannelListPage";
        }

        public static class htvXChinatvList
        {
            // ChannelType of the China IPTV channel listings (ChangeChannel "中国-...").
            public static string channelType = "chinatvChannelListPage";
        }

        /// <summary>
        /// Groups the YouTube settings: a site host, a channel key, list and embed page-type keys,
        /// and a nested table of fixed page URLs.
        /// </summary>
        public static class Youtube
        {
            public static string domainURL = "https://www.youtube.com/";
            /// <summary>
            /// UpdateConfig tests the literal "youtube" rather than this field, so changing the
            /// field leaves the layout choice unchanged.
            /// </summary>
            public static string channelType = "youtube";
            public static string ListPageType = "youtubeDramaPage";
            public static string embedVideoType = "youtubeEmbed";
            /// <summary>
            /// The entries are complete URLs of mixed shapes: mobile and desktop watch pages,
            /// channel video listings, and one page on another host. Code reading them cannot
            /// assume a single host or a video id at the end.
            /// </summary>
            public static class Channels
            {
                public static string TVBSNews = "https://m.youtube.com/watch?v=KDRwIRKP5tY";
                public static string ES = "https://m.youtube.com/watch?v=R2iMq5LKXco";
                public static string ISet = "https://m.youtube.com/watch?v=pJ0VgJloR9E";
                public static string ISetNews = "https://m.youtube.com/watch?v=CKjSm5ZeehE";
                public static string CT = "https://m.youtube.com/watch?v=oIgbl7t0S_w";
                public static string MS = "https://m.youtube.com/watch?v=XxJKnDLYZz4";
                public static string CS = "https://m.youtube.com/watch?v=NHTD_g1LYOM";
                public static string TS = "https://www.youtube.com/watch?v=xL0ch83RAK8";
                public static string WY = "https://www.youtube.com/watch?v=UcTIv4ZaE5Y";
                public static string FeiFangFoodTaipei = "https://www.youtube.com/watch?v=4wEMpSY5WAA";
                public static string FeiFangFoodTaiChung = "https://www.youtube.com/watch?v=y9dyVII2sWc";
                public static string FeiFangFoodGaoShung = "https://www.youtube.com/watch?v=LnI0z7qiRLY";
                public static string TaiwanRevelation = "https://www.youtube.com/watch?v=YKor8d0UK7c";

                public static string ABCNews = "https://m.youtube.com/watch?v=OOtxXPaQvoM";
                public static string NBCNews = "https://m.youtube.com/watch?v=J_RYDVvpmSE";
                public static string NBCNewsVideos = "https://www.youtube.com/c/NBCNews/videos";
                public static string ANNNews = "https://www.youtube.com/watch?v=coYw-eVU0Ks";
                public static string HTBNews = "https://www.youtube.com/watch?v=xWPD8KDHUH8";
                public static string HTBNewsHomepage = "https://www.youtube.com/c/htbnews/featured";
                public static string FNNNews = "https://www.youtube.com/user/FNNnewsCH/videos";
                public static string NHKWorldJapan = "https://www3.nhk.or.jp/nhkworld/en/live/";
                public static string TVBMusicGroup = "https://www.youtube.com/c/TVBMusicGroup/videos";
                public static string TVBNewsChannel = "https://www.youtube.com/channel/UC_ifDTtFAcsj-wJ5JfM27CQ/videos";
            }
        }

        public static class WatchNewsLiveTV
        {
            public static string domainURL = "https://watchnewslive.tv/";
            /// <summary>
            /// Unlike most channel keys here, this one starts in upper case. Keys are compared
            /// exactly, so the case must be kept.
            /// </summary>
            public static string channelType = "WatchNewsLiveTV";
        }

        /// <summary>
        /// Holds direct media playlist URLs (.m3u8, the HLS format) rather than web pages, one
        /// field per stream.
        /// </summary>
        public static class LiveTV
        {
            public static string channelType = "liveTV";
            public static string cbsn = "https://cbsn-us.cbsnstream.cbsnews.com/out/v1/55a8648e8f134e82a470f83d562deeca/master_11.m3u8";
            public static string fantv = "http://media.fantv.hk/m3u8/archive/channel2_stream1.m3u8";
        }

        /// <summary>
        /// Entries are full URLs, not paths. Most use domainURL's host, but nbc uses
        /// WatchNewsLiveTV.domainURL, and nbcNewsNow, ABCNews and ABC7 use domainURL2, so no entry
        /// can be rebuilt from a single base.
        /// </summary>
        public static class WebTV
        {
            public static string channelType = "webtv";
            /// <summary>
            /// Neither domainURL nor domainURL2 ends with "/", so any path joined onto them must
            /// start with one.
            /// </summary>
            public static string domainURL = "https://thetvapp.to";
            public static string domainURL2 = "https://vipotv.com";
            public static string fox = "https://thetvapp.to/tv/fox-news-channel-live-stream/";
            public static string cnn = "https://thetvapp.to/tv/cnn-live-stream/";
            public static string cartoonNetwork = "https://thetvapp.to/tv/cartoon-network-live-stream/";
            public static string msnbc = "https://thetvapp.to/tv/msnbc-live-stream/";
            public static string nbc = "https://watchnewslive.tv/nbc/";
            public static string nbcNewsNow = "https://vipotv.com/nbc-news-now/";
            public static string disney = "https://thetvapp.to/tv/disney-channel-east-live-stream/";
            public static string foodnetwork = "https://thetvapp.to/tv/food-network-live-stream/";
            public static string weatherchannel = "https://thetvapp.to/tv/the-weather-channel-live-stream/";
            public static string ABCNews = "https://vipotv.com/abc-news-tv/";
            public static string ABC7 = "https://vipotv.com/abc-7/";
            
            public static string WNBC4 = "https://thetvapp.to/tv/wnbc-new-york-nbc-east-live-stream/";

            public static string history = "https://thetvapp.to/tv/history-live-stream/";
            public static string natgeo = "https://thetvapp.to/tv/national-geographic-live-stream/";
            public static string natgeowild = "https://thetvapp.to/tv/nat-geo-wild-live-stream/";
            public static string animalplanet = "https://thetvapp.to/tv/animal-planet-live-stream/";
            public static string syfy = "https://thetvapp.to/tv/syfy-live-stream/";
            public static string tnt = "https://thetvapp.to/tv/tnt-live-stream/";
            public static string discovery = "https://thetvapp.to/tv/discovery-live-stream/";
            public static string MTV = "https://thetvapp.to/tv/mtv-live-stream/";
            public static string travelChannel = "https://thetvapp.to/tv/travel-channel-live-stream/";

        }

        public static class SearchEngine
        {
            /// <summary>
            /// There is no trailing slash, as with WebTV's hosts, so appended paths need their own
            /// leading "/".
            /// </summary>
            public static string domainURL = "https://www.google.com";
        }

        /// <summary>
        /// UpdateConfig uses its own literals and never reads these layout fields, so editing them
        /// does not change its layout.
        /// </summary>
        public static class ChinaqTV 
        {
            /// <summary>
            /// These values equal UpdateConfig's ChinaqTV branch and its fallback, but the two stay
            /// in step only because the literals match.
            /// </summary>
            public static string width = "99%";
            public static string height = "99%";
            public static string top = "-1px";
            public static string left = "5px";
            public static int playButtonX = 35;
            public static int playButtonY = 1010;

            public static string channelType = "chinaqtv";
            /// <summary>
            /// This site's page key is named channelPageType, where most other classes use
            /// DramaPageType, so code reading one name does not find the other.
            /// </summary>
            public static string channelPageType = "chinaqtvPage";

            public static string domainURL = "https://chinaq.tv/";

            public static string VideoSource = "#1";
        }

        public static class have8tv
        {

            /// <summary>
            /// Not read by UpdateConfig, whose have8tv branch sets its own values (left "10px"
            /// there).
            /// </summary>
            public static string width = "98%";
            public static string height = "98%";
            public static string top = "-1px";
            public static string left = "5px";
            public static int playButtonX = 35;
            public static int playButtonY = 1010;

            /// <summary>
            /// GetChannelTypeByName and GetCountryCode match this exact text, including the
            /// full-width "！".
            /// </summary>
            public static string name = "有吧！";

            /// <summary>
            /// All three fields hold the same host with no trailing slash, so paths joined onto
            /// them need a leading "/".
            /// </summary>
            public static string domainURL = "https://v.have8.tv";
            public static string dramaPageDomain = "https://v.have8.tv";
            public static string videoPageDomain = "https://v.have8.tv";

            public static string channelType = "have8tv";
            public static string channelPageType = "have8tvPage";
            /// <summary>
            /// This is the value GetChannelTypeByName returns for any label containing
            /// have8tv.name.
            /// </summary>
            public static string channelListPageType = "have8tvListPage";
            public static string channelDramaPageType = "have8tvDramaPage";

            /// <summary>
            /// Order matters. GetDramaTypeCode turns a genre's position into the site's code, so
            /// inserting or reordering entries shifts every code after that point.
            /// </summary>
            public static string[] dramaTypes = new string[] { "- -", "不限", "爱情", "偶像", "都市", "战争", "警匪", "古装", "武侠", "神话", "穿越", "历史", "动作", "谍战", "喜剧", "抗日", "家庭", "剧情", "伦理", "悬疑", "励志", "农村", "科幻", "惊悚", "儿童" };

            /// <summary>
            /// Maps a label to a list type by the first marker it contains, tested in this order: 影
            /// "1", 劇 "2", 綜藝 "3", 動漫 "4". A label with both 影 and 劇 gets "1". A label with no
            /// marker gets "2".
            /// </summary>
            public static string GetListType(string channel) 
            {

                // The tests run on the raw label, site name included, and a null channel throws
                // here. "有吧！韓劇" gives "2", "有吧！電影" gives "1", "有吧！日綜藝" gives "3" and "有吧！日動漫"
                // gives "4".
                if (channel.IndexOf("影") > -1)
                {
                    return "1";
                }
                else if (channel.IndexOf("劇") > -1)
                {
                    return "2";
                }
                else if (channel.IndexOf("綜藝") > -1)
                {
                    return "3";
                }
                else if (channel.IndexOf("動漫") > -1)
                {
                    return "4";
                }

                // A label with none of the four markers is treated as a drama, with the same code
                // as a 劇 label.
                return "2";
            }

            /// <summary>
            /// The code is the array index minus one. "爱情" at index 2 gives "1", and "儿童" at index
            /// 24 gives "23". "不限" and "" give "". "- -" gives "-1", and a genre not in the array
            /// gives "-2", because FindIndex returns -1.
            /// </summary>
            public static string GetDramaTypeCode(string dramaType) 
            {
                // These checks run before FindIndex, so "不限" (index 1) never reaches the
                // arithmetic that would turn it into "0". A null dramaType fails both checks and
                // FindIndex finds no match, so it returns "-2".
                if (dramaType == "不限" || dramaType == "") {
                    return "";
                }
                // Inside have8tv the simple name dramaTypes binds to have8tv.dramaTypes, not to
                // the one-entry DramaConfig.dramaTypes. FindIndex compares exactly, so a genre
                // with a stray space is not found.
                return (Array.FindIndex(dramaTypes, w => w == dramaType) - 1).ToString();
            }

            /// <summary>
            /// Strips the markers 影, 劇 and 綜藝 first, leaving the site name plus one region
            /// character. For example, "有吧！韓劇" becomes "有吧！韓" and returns "4". Unknown regions
            /// return "".
            /// </summary>
            public static string GetCountryCode(string country)
            {
                // Replace removes every occurrence of each marker, and a null country throws here.
                // For example, "有吧！港劇" becomes "有吧！港" and returns "2".
                country = country.Replace("影", "");
                country = country.Replace("劇", "");
                // Removing 綜藝 lets variety labels share the region codes: "有吧！台綜藝" becomes "有吧！台"
                // and returns "3".
                country = country.Replace("綜藝", "");

                // Anime has its own, shorter code table. "有吧！日動漫" gives "2", whereas "有吧！日劇" gives
                // "5". An anime label for any other region falls through to the table below with
                // 動漫 already removed.
                if (country.IndexOf("動漫") > -1)
                {
                    country= country.Replace("動漫", "");
                    // For example, "有吧！港動漫" falls through as "有吧！港" and returns the drama table's
                    // "2".
                    if (country == "有吧！陸")
                    {
                        return "1";
                    }
                    else if (country == "有吧！日")
                    {
                        return "2";
                    }
                    else if (country == "有吧！美")
                    {
                        return "3";
                    }
                }

                // The comparisons include the full site name, so a region label without the "有吧！"
                // prefix, or with a half-width "!", returns "".
                if (country == "有吧！陸")
                {
                    return "1";
                }
                else if (country == "有吧！港")
                {
                    return "2";
                }
                else if (country == "有吧！台")
                {
                    return "3";
                }
                else if (country == "有吧！韓")
                {
                    return "4";
                }
                else if (country == "有吧！日")
                {
                    return "5";
                }
                else if (country == "有吧！泰")
                {
                    return "6";
                }
                else if (country == "有吧！新")
                {
                    return "7";
                }
                else if (country == "有吧！美")
                {
                    return "8";
                }
                else if (country == "有吧！英")
                {
                    return "9";
                }

                // Any remainder that is not one of the nine site-prefixed forms lands here,
                // including a bare "有吧！".
                return "";
            }
        }

        public static class tokensite
        {
            /// <summary>
            /// Not read by UpdateConfig, whose tokensite branch uses (925, 500) for the play
            /// button.
            /// </summary>
            public static string width = "99%";
            public static string height = "99%";
            public static string top = "-1px";
            public static string left = "5px";
            public static int playButtonX = 35;
            public static int playButtonY = 1010;

            /// <summary>
            /// GetChannelTypeByName matches labels on this text, and GetListType strips it together
            /// with a trailing hyphen.
            /// </summary>
            public static string ChannelName = "小鴨";
            public static string channelType = "tokensite";
            public static string DramaPageType = "tokensiteDramaPage";
            public static string DramaListingPageType = "tokensiteDramaListingPage";

            /// <summary>
            /// domainURL points at a different host from searchURL and the page domains below, so
            /// which field a caller reads decides which site it reaches.
            /// </summary>
            public static string domainURL = "https://gimy.cc/";
            /// <summary>
            /// Unlike the templates of several other sites, this one has no {keyword} token; it
            /// ends at "wd-".
            /// </summary>
            public static string searchURL = "https://www.111vdo.com//vod-search-wd-";
            public static string dramaPageDomain = "https://www.111vdo.com";
            /// <summary>
            /// Differs from dramaPageDomain only by its trailing slash. Use whichever matches
            /// whether the path being joined starts with "/".
            /// </summary>
            public static string dramaPageDomain2 = "https://www.111vdo.com/";
            public static string videoPageDomain = "https://www.111vdo.com";
            /// <summary>
            /// Holds literal {listType}, {country} and {year} tokens, which nothing in this class
            /// fills.
            /// </summary>
            public static string dramaPageListURL = "https://www.111vdo.com/list-select-id-{listType}-type--area-{country}-year-{year}-star--state--order-hits.html";
            /// <summary>
            /// Despite the field's name, the entries after "- -" and "全部" are region names, not
            /// genres.
            /// </summary>
            public static string[] dramaTypes = new string[] { "- -", 
                "全部",
                "大陸",
                "美國",
                "香港",
                "臺灣",
                "韓國",
                "日本",
                "法國",
                "英國",
                "德國",
                "泰國",
                "印度",
                "其它",
            };

            /// <summary>
            /// Removes every "小鴨-" in the label, then needs an exact category match. Labels with no
            /// match fall back to "18", the same code as 韓劇.
            /// </summary>
            public static string GetListType(string channel)
            {
                // Replace removes every "小鴨-", so "小鴨-韓劇" becomes "韓劇" and returns "18". A label
                // without the hyphen, such as "小鴨韓劇", stays unchanged, matches no case and also
                // falls back to "18". A null channel throws here.
                channel = channel.Replace("小鴨-", "");

                // The comparisons are exact and use traditional characters, so the simplified "韩剧"
                // matches nothing and falls back to "18".
                if (channel == "韓劇")
                {
                    return "18";
                }
                else if (channel == "日劇")
                {
                    return "21";
                }
                else if (channel == "陸劇")
                {
                    return "16";
                }
                else if (channel == "台劇")
                {
                    return "20";
                }
                else if (channel == "美劇")
                {
                    return "19";
                }
                else if (channel == "泰劇")
                {
                    return "22";
                }
                else if (channel == "港劇")
                {
                    return "17";
                }
                else if (channel == "海外劇")
                {
                    return "23";
                }
                else if (channel == "恐怖片")
                {
                    // Film categories end in 片 and use their own codes: "動作片" gives "5" and "劇情片"
                    // gives "10", while the bare "動漫" and "綜藝" below give "3" and "4".
                    return "9";
                }
                else if (channel == "喜劇片")
                {
                    return "6";
                }
                else if (channel == "愛情片")
                {
                    return "7";
                }
                else if (channel == "科幻片")
                {
                    return "8";
                }
                else if (channel == "動作片")
                {
                    return "5";
                }
                else if (channel == "劇情片")
                {
                    return "10";
                }
                else if (channel == "戰爭片")
                {
                    return "11";
                }
                else if (channel == "動畫片")
                {
                    return "13";
                }
                else if (channel == "粵語片")
                {
                    return "25";
                }
                else if (channel == "奇幻片")
                {
                    return "26";
                }
                else if (channel == "倫理片")
                {
                    return "14";
                }
                else if (channel == "動漫")
                {
                    return "3";
                }
                else if (channel == "綜藝")
                {
                    return "4";
                }

                return "18";
            }

        }

        public static class Maple8
        {
            /// <summary>
            /// These are the same values as UpdateConfig's Maple8 branch, which uses literals and
            /// does not read them. The class has no play-button fields.
            /// </summary>
            public static string width = "97%";
            public static string height = "100%";
            public static string top = "-1px";
            public static string left = "15px";

            public static string channelType = "8maple";
            public static string DramaPageType = "8mapleDramaPage";
            public static string DramaListingPageType = "8mapleDramaListingPage";

            /// <summary>
            /// The path segments are already percent-encoded, so these URLs can be requested as
            /// they stand.
            /// </summary>
            public static string TaiwanDramaListingPage = "https://8maple.ru/category/%E5%88%86%E9%A1%9E/%E5%8F%B0%E5%8A%87/%E5%8F%B0%E5%8A%87/";
            public static string HKDramaListingPage = "https://8maple.ru/category/%E5%88%86%E9%A1%9E/%E6%B8%AF%E5%8A%87/%E6%B8%AF%E5%8A%87/";
            public static string ChinaDramaListingPage = "https://8maple.ru/category/%E5%88%86%E9%A1%9E/%E9%99%B8%E5%8A%87/%E9%99%B8%E5%8A%87/";
        }

        public static class Taijumi
        {
            public static string width = "99%";
            public static string height = "99%";
            public static string top = "-1px";
            public static string left = "5px";
            /// <summary>
            /// Equals the point UpdateConfig writes for "taijumi" off TV, though that method never
            /// reads this field. On TV it writes (35, 1010).
            /// </summary>
            public static int playButtonX = 925;
            public static int playButtonY = 500;

            public static string taijumiSearchURL = "https://www.taijumi.cc/taijusearch/keyword----------page---/";
            public static string rijulaSearchURL = "https://www.rijula.com/vodsearch/keyword----------page---/";
            public static string MainPage = "https://www.taijumi.cc/taijutype/taiju/";
            public static string ThaiPage = "https://www.taijumi.cc/taijushow/taiju-----------/";
            public static string ThaiMoviePage = "https://www.taijumi.cc/taijushow/taiying-----------/";
            public static string Memorist = "https://www.taijumi.cc/taijudetail/2808/";
            public static string KoreanPage = "https://www.taijumi.cc/taijushow/hanju-----------/";
            public static string JapDramaPage = "https://www.taijumi.cc/taijushow/riju-----------/";
            /// <summary>
            /// AnimePage and JapMoviePage use the same host as rijulaSearchURL, not the host shared
            /// by the other Taijumi pages.
            /// </summary>
            public static string AnimePage = "https://www.rijula.com/vodshow/dongman-----------/";
            public static string JapMoviePage = "https://www.rijula.com/vodshow/riying-----------/";
            /// <summary>
            /// Each Taijumi picker list starts with "- -" and "全部", so the real genres begin at
            /// index 2.
            /// </summary>
            public static string[] ThaiDramaTypes = new string[] { "- -","全部", "爱情", "复仇", "虐恋", "恐怖", "惊悚", "喜剧", "校园", "青春", "同性", "犯罪", "悬疑", "动作", "剧情", "乡村", "历史", "古装", "战争", "魔幻", "奇幻", "腐剧", "情景" };
            public static string[] ThaiMovieTypes = new string[] { "- -", "全部", "喜剧", "爱情", "同性", "恐怖", "动作", "科幻", "剧情", "校园", "战争", "警匪", "犯罪", "动画", "奇幻", "冒险", "枪战", "悬疑", "惊悚", "经典", "青春", "文艺", "古装", "历史", "运动", "励志", "百合" };

            public static string[] JapDramaTypes = new string[] { "- -", "全部", "爱情", "推理", "犯罪", "罪案", "刑侦", "悬疑", "恐怖", "惊悚", "喜剧", "校园", "青春", "同性", "动作", "剧情", "历史", "古装", "战争", "魔幻", "奇幻", "美食", "家庭" };
            public static string[] JapMovieTypes = new string[] { "- -", "全部", "喜剧", "爱情", "推理", "罪案", "悬疑", "恐怖", "惊悚", "动作", "科幻", "剧情", "校园", "青春", "纯爱", "战争", "警匪", "犯罪", "动画", "奇幻", "冒险", "枪战", "经典", "文艺", "古装", "历史", "运动", "励志", "纪录" };

            public static string[] KoreanDramaTypes = new string[] { "- -", "全部", "爱情", "喜剧", "都市", "青春", "犯罪", "动作", "剧情", "历史", "家庭", "职场", "神话", "古装", "战争", "网剧" };
            public static string[] AnimeDramaTypes = new string[] { "- -", "全部", "情感", "科幻", "热血", "推理", "搞笑", "冒险", "萝莉", "校园", "动作", "格斗", "机战", "运动", "战争", "战斗", "少年", "少女", "LOLI", "青春", "恋爱", "日常", "百合", "耽美", "魔法", "魔幻", "社会", "原创", "亲子", "益智", "励志", "悬疑", "剧情", "竞技", "真人", "漫改", "其他" };

            /// <summary>
            /// Declared const, unlike the other sites' fields, so these values can serve as switch
            /// case labels and cannot be reassigned at run time.
            /// </summary>
            public const string channelType = "taijumi";
            public const string dramaPageType = "taijumiPage";

            /// <summary>
            /// These six consts hold the same text that GetChannelTypeByName returns and
            /// GetTaijumiDramaMainPage switches on, though both methods spell that text as
            /// literals.
            /// </summary>
            public const string mainPageType = "taijumiMainPage";
            public const string ThaiMoviePageType = "taijumiThaiMoviePage";
            public const string JapMainPageType = "taijumiJapMainPage";

            public const string JapMoviePageType = "taijumiJapMoviePage";
            public const string KoreanMainPageType = "taijumiKoreanMainPage";
            public const string AnimeMainPageType = "taijumiAnimeMainPage";
        }

        public static class SelfHost
        {
            public static string channelType = "selfhost";
            public static string DramaPageType = "selfhostDramaPage";
            public static string DramaListingPageType = "selfhostDramaListingPage";
            public static string SelfHostURL = "http://192.168.1.1";
        }

        public static class SmallDuck
        {
            public static string JudgeBao = "http://www.999drama.com/v/detail/30169.html";
            public static string JudgeBao2 = "http://www.999drama.com/v/detail/127271.html";
            public static string JudgeBao3 = "http://www.999drama.com/v/detail/98555.html";
            public static string JudgeBao4 = "http://www.999drama.com/v/detail/97014.html";
            public static string JudgeBaoOriginal = "http://www.999drama.com/v/detail/71011.html";

            public static string JudgeBao5 = "http://www.999drama.com/v/detail/65467.html";

            public static string channelType = "SmallDuck999";
            public static string dramaPageType = "SmallDuck999DramaPage";
        }

        public static class GimyTV
        {
            public static string ChannelName = "GimyTV";
            public static string channelType = "gimytv";
            public static string DramaPageType = "gimytvDramaPage";
            public static string DramaListingPageType = "gimytvListingPage";
            public static string Monsters = "https://ani.gimy.tv/vod-play-id-7580-src-1-num-1.html";
            public static string JudgeBao = "https://gimy.tv/vod-play-id-84020-src-3-num-1.html";
            public static string GimyTVDramaListingPage = "https://gimy.tv/vod-list-id--pg--order--by-time-class-0-year--letter--area--lang-.html";
        }
        
        public static class riju97
        {
            /// <summary>
            /// GetChannelTypeByName matches on this text, and GetListType strips it together with a
            /// trailing hyphen.
            /// </summary>
            public static string JapaneseShowName = "97日劇";
            public static string channelType = "97riju";
            public static string DramaPageType = "97rijuDramaPage";
            public static string DramaListingPageType = "97rijuDramaListingPage";
            public static string domainURL = "http://www.97riju.net/";
            public static string showURL = "http://www.97riju.net/vodshow/";
            public static string searchURL = "http://www.97riju.net/vodsearch/keyword----------page---/";

            /// <summary>
            /// duboku declares lists with the same entries, but as separate arrays, so an edit here
            /// does not reach duboku.
            /// </summary>
            public static string[] dramaTypes = new string[] { "- -", "全部", "古装", "战争", "青春偶像", "喜剧", "家庭", "犯罪", "动作", "奇幻", "剧情", "历史", "经典", "乡村", "情景", "商战", "网剧", "其他" };
            public static string[] animeTypes = new string[] { "- -", "全部", "情感", "科幻", "热血", "推理", "搞笑", "冒险", "萝莉", "校园", "动作", "机战", "运动", "战争", "少年", "少女", "社会", "原创", "亲子", "益智", "励志", "其他" };
            public static string[] movieTypes = new string[] { "- -", "全部", "喜剧", "爱情", "恐怖", "动作", "科幻", "剧情", "战争", "警匪", "犯罪", "动画", "奇幻", "武侠", "冒险", "枪战", "恐怖", "悬疑", "惊悚", "经典", "青春", "文艺", "微电影", "古装", "历史", "运动", "农村", "儿童", "网络电影" };
            public static string[] realityTypes = new string[] { "- -", "全部", "选秀", "情感", "访谈", "播报", "旅游", "音乐", "美食", "纪实", "曲艺", "生活", "游戏互动", "财经", "求职" };

            /// <summary>
            /// Removes "97日劇-", then tests markers in this order: 日影 "1", 日劇 "2", 綜藝 "3", 動漫 "4".
            /// 日影 comes first, so a label containing both picks "1". A label with no marker gives
            /// "4", the same as anime.
            /// </summary>
            public static string GetListType(string channel)
            {
                // The site name itself contains 日劇, so without this removal every prefixed label
                // would hit the 日劇 test. "97日劇-動漫" becomes "動漫" and returns "4", but "97日劇動漫",
                // which lacks the hyphen, keeps 日劇 and returns "2".
                channel = channel.Replace("97日劇-", "");

                if (channel.IndexOf("日影") > -1)
                {
                    return "1";
                }
                else if (channel.IndexOf("日劇") > -1)
                {
                    return "2";
                }
                else if (channel.IndexOf("綜藝") > -1)
                {
                    return "3";
                }
                else if (channel.IndexOf("動漫") > -1)
                {
                    return "4";
                }

                return "4";
            }
        }

        public static class tvb52
        {
            /// <summary>
            /// The key is named ChannelType with a capital C, unlike the channelType fields of most
            /// other classes, so code looking for channelType finds none here.
            /// </summary>
            public static string ChannelType = "tvb52";
            public static string DramaPageType = "tvb52DramaPage";
            public static string DramaListingPageType = "tvb52ListingPage";
            public static string tvb52DramaListingPage = "https://www.tvb52.com/index.php?m=vod-list-id-12-pg-1-order--by--class-0-year-0-letter--area-%E5%A4%A7%E9%99%86-lang-.html";
        }

        public static class GimyVod
        {
            public static string ChannelName = "gimyVod";
            public static string channelType = "gimyVod";
            public static string DramaPageType = "gimyVodDramaPage";
            public static string DramaListingPageType = "gimyVodListingPage";

            public static string domainURL = "https://gimytv.vip/";
            public static string searchURL = "https://gimytv.vip/search/page/{page}/wd/{keyword}.html";
            /// <summary>
            /// Holds literal {type}, {country}, {page} and {year} tokens for the caller to fill;
            /// nothing in this class fills them.
            /// </summary>
            public static string DramaListingPageURL = "https://gimytv.vip/list/id-{type}-area-{country}-by--page-{page}-year-{year}.html";
            /// <summary>
            /// Returns the region name itself; for example, "劇迷TV-電影-日本" gives "日本". The 綜藝 and 動漫
            /// labels return "" because the Replace removes the whole label. Any label not listed
            /// also returns "".
            /// </summary>
            public static string GetCountryCode(string channel)
            {
                // Stays "" for any label not listed, including near variants in simplified script
                // such as "劇迷TV-韩国".
                string countryCode = "";
                switch (channel) {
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
                        // Strips the prefix from an exact match, so "劇迷TV-韓國" gives "韓國". Each
                        // case returns region text, never a numeric code.
                        countryCode = channel.Replace("劇迷TV-", "");
                        break;
                    // Movie labels cover only these eight regions. 法國, 德國 and 其他 have no movie
                    // form here, so such labels yield "".
                    case "劇迷TV-電影-韓國":
                    case "劇迷TV-電影-大陸":
                    case "劇迷TV-電影-美國":
                    case "劇迷TV-電影-日本":
                    case "劇迷TV-電影-泰國":
                    case "劇迷TV-電影-台灣":
                    case "劇迷TV-電影-香港":
                    case "劇迷TV-電影-英國":
                        countryCode = channel.Replace("劇迷TV-電影-", "");
                        break;
                    case "劇迷TV-綜藝":
                        countryCode = channel.Replace("劇迷TV-綜藝", "");
                        break;
                    case "劇迷TV-動漫":
                        countryCode = channel.Replace("劇迷TV-動漫", "");
                        break;
                }

                // The result is region text with no further mapping, unlike
                // have8tv.GetCountryCode, which returns numeric codes.
                return countryCode;
            }

            /// <summary>
            /// Uses the same label sets as GetCountryCode: drama "2", movie "1", variety "3", anime
            /// "4". Unknown labels give "".
            /// </summary>
            public static string GetListType(string channel)
            {
                // Stays "" for unknown labels, so an unmapped label can be told apart from a real
                // type.
                string listType = "";
                switch (channel)
                {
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
                        // "劇迷TV-其他" and the 法國 and 德國 labels count as drama lists even though they
                        // have no movie form.
                        listType = "2";
                        break;
                    case "劇迷TV-電影-韓國":
                    case "劇迷TV-電影-大陸":
                    case "劇迷TV-電影-美國":
                    case "劇迷TV-電影-日本":
                    case "劇迷TV-電影-泰國":
                    case "劇迷TV-電影-台灣":
                    case "劇迷TV-電影-香港":
                    case "劇迷TV-電影-英國":
                        listType = "1";
                        break;
                    case "劇迷TV-綜藝":
                        listType = "3";
                        break;
                    case "劇迷TV-動漫":
                        listType = "4";
                        break;
                }

                return listType;
            }
        }

        public static class BigDramas
        {
            public static string ChannelName = "BigDramas";
            /// <summary>
            /// Equal to ChannelName. GetChannelTypeByName matches labels on this value and
            /// UpdateConfig picks a branch by it, so renaming it affects both.
            /// </summary>
            public static string channelType = "BigDramas";
            public static string DramaPageType = "BigDramasDramaPage";
            public static string DramaListingPageType = "BigDramasListingPage";
            public static string TaiwanDramaListingPage = "https://bigdramas.com/%E5%8F%B0%E5%8A%87/";
            public static string ChinaDramaListingPage = "https://bigdramas.com/%E9%99%B8%E5%8A%87/";
            public static string Domain = "https://bigdramas.com/";
        }

        public static class NekoMeowMeow
        {
            public static string ChannelName = "NekoMeowMeow";
            public static string channelType = "NekoMeowMeow";
            /// <summary>
            /// The same "English" text appears in DubbedAnime, AnimeDao, Aniwave, Anihdplay and
            /// DramaCool; nothing in this class reads it.
            /// </summary>
            public static string languageType = "English";
            public static string DramaPageType = "NekoMeowMeowDramaPage";
            public static string DramaListingPageType = "NekoMeowMeowDramaListingPage";
        }

        public static class DubbedAnime
        {
            public static string ChannelName = "dubbedanime";
            public static string channelType = "dubbedanime";
            public static string languageType = "English";
            public static string DramaPageType = "dubbedanimeDramaPage";
            public static string DramaListingPageType = "dubbedanimeDramaListingPage";

            public static string domainURL = "https://dubbedanime.biz/";
            public static string searchURL = "https://dubbedanime.biz/?s=";
            /// <summary>
            /// Holds literal {page}, {type}, {genre} and {year} tokens for the caller to fill.
            /// </summary>
            public static string DramaListingPageURL = "https://dubbedanime.biz/filter-advance/page/{page}/?&topic={type}&genre={genre}&years={year}";
            /// <summary>
            /// These are host-plus-path fragments with no scheme. Aniwave holds the same three
            /// values in fields of its own.
            /// </summary>
            public static string videoSrcURLKeyword1 = "gogohd.net/streaming.php";
            public static string videoSrcURLKeyword2 = "gogoplay4.com/streaming.php";
            public static string videoSrcURLKeyword3 = "gotaku1.com/streaming.php";
            /// <summary>
            /// Keeps a leading "/", unlike the "streaming.php" in Aniwave and Anihdplay, so a test
            /// with this value needs the slash before the file name.
            /// </summary>
            public static string videoGenericSrc = "/streaming.php";

            /// <summary>
            /// Every entry after "Action" starts with a space, and exact comparisons must include
            /// it.
            /// </summary>
            public static string[] dramaTypes = new string[] { "- -", "Action", " Adventure", " Animation", " Arts", " Cars", " Comedy", " Crime", " Dementia", " Demons", " Dentsu", " Drama", " Ecchi", " Family", " Fantasy", " Game", " Gourmet", " Harem", " Hentai", " Historical", " Horror", " Josei", " Kids", " Magic", " Martial Arts", " Mecha", " Military", " Music", " Mystery", " Parody", " Police", " Psychological", " Romance", " Samurai", " School", " Sci-Fi", " Seinen", " Shoujo", " Shoujo Ai", " Shounen", " Shounen Ai", " Slice of Life", " Space", " Sports", " Super Power", " Supernatural", " Suspense", " Thriller", " Vampire", " War", " Yaoi", " Yuri" };
        }

        public static class AnimeDao
        {
            public static string ChannelName = "animedao";
            public static string channelType = "animedao";
            public static string languageType = "English";
            public static string DramaPageType = "animedaoDramaPage";
            public static string DramaListingPageType = "animedaoDramaListingPage";
            /// <summary>
            /// There is no trailing slash, unlike most hosts here. videoURL is on a separate host
            /// from domainURL and searchURL.
            /// </summary>
            public static string domainURL = "https://animedao.to";
            public static string videoURL = "https://animedao25.stream";
            public static string searchURL = "https://animedao.to/search/?search=";
            public static string popularURL = "https://animedao.to/animelist/popular";
            /// <summary>
            /// The bracketed query names are already percent-encoded, so only the {totalpage},
            /// {genre}, {year} and {page} tokens need filling.
            /// </summary>
            public static string DramaListingPageURL = "https://animedao.to/animelist/?totalpage={totalpage}&&order%5B%5D=score&genres%5B%5D={genre}&years%5B%5D={year}&page={page}";
            /// <summary>
            /// Mutable static value shared by every caller; it holds state rather than a fixed
            /// setting.
            /// </summary>
            public static int dramaIndex = 0;

            public static string[] dramaTypes = new string[] { "- -", "All", "Action", "Adventure", "Comedy", "Drama", "Ecchi", "Fantasy", "Game", "Harem", "Historical", "Horror", "Isekai", "Magic", "Martial Arts", "Mecha", "Military", "Music", "Mystery", "Psychological", "Romance", "Samurai", "School", "Science Fiction", "Seinen", "Shoujo", "Shounen", "Slice of Life", "Space", "Sports", "Super", "Power", "Supernatural", "Thriller", "Tournament", "Vampire" };
        }

        public static class Aniwave
        {
            public static string ChannelName = "aniwave";
            public static string channelType = "aniwave";
            public static string languageType = "English";
            public static string DramaPageType = "aniwaveDramaPage";
            public static string DramaListingPageType = "aniwaveDramaListingPage";
            public static string domainURL = "https://aniwave.to/";
            /// <summary>
            /// {keyword} is a query value here, so a keyword with spaces or "&amp;" needs URL
            /// encoding before it is substituted.
            /// </summary>
            public static string searchURL = "https://aniwave.to/filter?keyword={keyword}";
            public static string DramaListingPageURL = "https://aniwave.to/filter?keyword=&genre%5B%5D={genre}&sort=trending&page={page}&year%5B%5D={year}";
            /// <summary>
            /// dramaPageURL and videoPageURL hold identical text but are separate fields, so
            /// changing one does not change the other.
            /// </summary>
            public static string dramaPageURL = "https://aniwave.to/watch/";
            public static string videoPageURL = "https://aniwave.to/watch/";
            public static string videoSrcURLKeyword1 = "gogohd.net/streaming.php";
            public static string videoSrcURLKeyword2 = "gogoplay4.com/streaming.php";
            public static string videoSrcURLKeyword3 = "gotaku1.com/streaming.php";
            public static string videoGenericSrc = "streaming.php";

            /// <summary>
            /// Same entries as DubbedAnime.dramaTypes, leading spaces included, but a separate
            /// array. The same holds for Anihdplay, so a genre edit must be made in each of the
            /// three.
            /// </summary>
            public static string[] dramaTypes = new string[] { "- -", "Action", " Adventure", " Animation", " Arts", " Cars", " Comedy", " Crime", " Dementia", " Demons", " Dentsu", " Drama", " Ecchi", " Family", " Fantasy", " Game", " Gourmet", " Harem", " Hentai", " Historical", " Horror", " Josei", " Kids", " Magic", " Martial Arts", " Mecha", " Military", " Music", " Mystery", " Parody", " Police", " Psychological", " Romance", " Samurai", " School", " Sci-Fi", " Seinen", " Shoujo", " Shoujo Ai", " Shounen", " Shounen Ai", " Slice of Life", " Space", " Sports", " Super Power", " Supernatural", " Suspense", " Thriller", " Vampire", " War", " Yaoi", " Yuri" };
        }

        public static class Anihdplay
        {
            public static string ChannelName = "anihdplay";
            public static string channelType = "anihdplay";
            public static string languageType = "English";
            public static string DramaPageType = "anihdplayDramaPage";
            public static string DramaListingPageType = "anihdplayDramaListingPage";
            public static string domainURL = "https://anihdplay.com/";
            public static string searchURL = "https://anihdplay.com/search.html?keyword={keyword}&page={page}";
            /// <summary>
            /// Here {type} is a path segment rather than a query value.
            /// </summary>
            public static string DramaListingPageURL = "https://anihdplay.com/{type}?page={page}";
            public static string videoPageURL = "https://anihdplay.com/videos/";
            
            public static string videoGenericSrc = "streaming.php";

            public static string[] dramaTypes = new string[] { "- -", "Action", " Adventure", " Animation", " Arts", " Cars", " Comedy", " Crime", " Dementia", " Demons", " Dentsu", " Drama", " Ecchi", " Family", " Fantasy", " Game", " Gourmet", " Harem", " Hentai", " Historical", " Horror", " Josei", " Kids", " Magic", " Martial Arts", " Mecha", " Military", " Music", " Mystery", " Parody", " Police", " Psychological", " Romance", " Samurai", " School", " Sci-Fi", " Seinen", " Shoujo", " Shoujo Ai", " Shounen", " Shounen Ai", " Slice of Life", " Space", " Sports", " Super Power", " Supernatural", " Suspense", " Thriller", " Vampire", " War", " Yaoi", " Yuri" };

            /// <summary>
            /// Every check runs, and a later match overwrites an earlier one, so precedence is the
            /// reverse of the listed order. For example, "Popular Dub" gives "popular". A label
            /// with no keyword gives "". Matching is case-sensitive.
            /// </summary>
            public static string GetListType(string channel)
            {
                // Stays "" when no keyword occurs, for example for "Recent".
                string listType = "";
                // Because every test runs, "Ongoing Dub" gives "ongoing-series" and "Movie Raw"
                // gives "movies".
                if (channel.IndexOf("Raw") > -1)
                {
                    listType = "recently-added-raw";
                }
                if (channel.IndexOf("Dub") > -1)
                {
                    listType = "recently-added-dub";
                }
                if (channel.IndexOf("Movie") > -1)
                {
                    listType = "movies";
                }
                if (channel.IndexOf("New Season") > -1)
                {
                    listType = "new-season";
                }
                if (channel.IndexOf("Ongoing") > -1)
                {
                    listType = "ongoing-series";
                }
                if (channel.IndexOf("Popular") > -1)
                {
                    listType = "popular";
                }
                

                return listType;
            }
        }

        public static class Dandanzan
        {
            public static string ChannelName = "dandanzan";
            public static string channelType = "dandanzan";
            public static string DramaPageType = "dandanzanDramaPage";
            public static string DramaListingPageType = "dandanzanDramaListingPage";
            public static string domainURL = "https://www.dandanzan.com/";
            /// <summary>
            /// {keyword} appears twice. string.Replace substitutes every occurrence, so one call
            /// fills both.
            /// </summary>
            public static string searchURL = "https://www.dandanzan.com/so/{keyword}-{keyword}-{page}-.html";
            /// <summary>
            /// Holds literal {type}, {dramatype}, {country}, {year} and {page} tokens for the
            /// caller to fill.
            /// </summary>
            public static string DramaListingPageURL = "https://www.dandanzan.com/{type}/{dramatype}-{country}-{year}-{page}-.html";

            public static string[] dramaTypes = new string[] { "- -", "All", "剧情", "喜剧", "动作", "爱情", "科幻", "悬疑", "惊悚", "恐怖", "犯罪", "同性", "音乐", "歌舞", "传记", "历史", "战争", "西部", "奇幻", "冒险", "灾难", "武侠", "伦理" };

            /// <summary>
            /// Removes "蛋蛋赞電影" and then every hyphen, so "蛋蛋赞電影-X" yields "X". A hyphen inside the
            /// region part would be removed as well.
            /// </summary>
            public static string GetCountryCode(string channel)
            {
                // Only the exact prefix "蛋蛋赞電影" is removed, so "蛋蛋赞電影-日本" gives "日本" but
                // "蛋蛋赞電視劇-日本" gives "蛋蛋赞電視劇日本". A null channel throws.
                return channel.Replace("蛋蛋赞電影","").Replace("-", "");
            }

            /// <summary>
            /// Defaults to "dianshiju". Later checks overwrite earlier ones, so a label with both
            /// 電影 and 動漫 gives "dongman".
            /// </summary>
            public static string GetListType(string channel)
            {
                // The prefix GetCountryCode strips, "蛋蛋赞電影", itself contains 電影. Any label
                // carrying it is therefore at least "dianying" and never gets this default;
                // "蛋蛋赞電影-日本" gives "dianying".
                string typeCode = "dianshiju";
                if (channel.IndexOf("電影") > -1)
                {
                    typeCode = "dianying";
                }
                if (channel.IndexOf("綜藝") > -1)
                {
                    typeCode = "zongyi";
                }
                if (channel.IndexOf("動漫") > -1)
                {
                    typeCode = "dongman";
                }

                return typeCode;
            }
        }

        public static class DramaCool
        {
            public static string ChannelName = "DramaCool";
            public static string channelType = "DramaCool";
            public static string languageType = "English";
            public static string DramaPageType = "DramaCoolDramaPage";
            public static string DramaListingPageType = "DramaCoolDramaListingPage";
            /// <summary>
            /// A separate page-type key alongside DramaListingPageType. latestDramaURL below is on
            /// the newDomainURL host, not on domainURL.
            /// </summary>
            public static string latestDramaListingPageType = "DramaCoolLatestDramaListingPage";
            public static string domainURL = "https://dramacool.hr/";
            public static string searchURL = "https://dramacool.hr/search?type=movies&keyword=";

            public static string newDomainURL = "https://dramacool.sh/";
            public static string latestDramaURL = "https://dramacool.sh/category/drama/page/";


            public static string[] dramaTypes = new string[] { "- -", "All", "Accident", "Action", "Action Police", "Adult", "Adventure", "Ancient legend", "Animal", "Arthouse", "Award Winning", "Folk Songs", "Betrayal", "Biography", "BL", "Bodyguard", "Business", "Chambara", "Childhood", "Chinese", "Christmas", "Cohabitation", "Cold Man", "Coma", "Comedy", "Comic", "Concert", "Conspiracy", "Cooking", "Cop", "Corruption", "costume idol", "Crime", "Criminal", "Cyberpunk", "Dark", "Detective", "Disability", "Disaster", "Documentary", "Doujinshi", "Drama", "Eastern", "Ecchi", "Educational", "Entertainment", "Environment", "Erotica", "Espionage", "Exorcism", "Exploitation", "Fairy", "Family", "Fantasy", "Fashion", "Fear", "Food", "Foreign", "Friendship", "Game", "Gangster", "Geishas", "Gumiho", "Harem", "High School", "Historical", "History", "Horror", "Human", "Humanity", "Idol Drama", "India", "Indie", "Instructional", "Investigation", "Jidai Geki", "Josei", "Kidnapping", "Kids", "Kung Fu", "Law", "legal", "Lesbian", "life", "light comedy", "Love", "Manga", "Manhua", "Manhwa", "Maritime", "Martial Arts", "Mature", "Mecha", "Medical", "Medicine", "melodrama", "Military", "Modern", "Murder", "Music", "Musical", "Mystery", "Myth", "Mythology", "Nature", "Neighbours", "North Korea", "Omnibus", "One shot", "Period", "police", "political", "Pre-modern", "Prison", "Professional", "psychiatry", "Psychological", "Reality", "Reality Show", "Reality TV", "Rebellion", "Renzoku", "Republic", "Resurrection", "Revenge", "Robot", "Romance", "RPG", "Rural", "Samurai", "Scholar", "School", "School Life", "Sci-fi", "Science-Fiction", "Seinen", "Serial Killer", "Short", "Shotacon", "Shoujo", "Shoujo", "Shounen", "Shounen Ai", "Sitcom", "Slice of Life", "Smut", "Society", "Splatter", "Sports", "Stage Play", "Supernatural", "Survival", "Suspense", "Sword Fighting", "Taiga drama", "Teen", "Terrorist", "Thriller", "Time Travel", "Tokusatsu", "Tragedy", "Trauma", "Triad", "True Story", "Underworld", "Unrequitted Love", "urban drama", "Vampire", "Variety", "Variety show", "War", "Water Sports", "Web Series", "Werewolf", "Western", "Women", "Wuxia", "Yakuza", "Yaoi", "Youth", "Yuri", "Zainichi", "Zombie" };

            public static string KoreanDrama = "/category/korean-drama";
            public static string JapaneseDrama = "/category/japanese-drama";
            public static string TaiwaneseDrama = "/category/taiwanese-drama";
            public static string HongKongDrama = "/category/hong-kong-drama";
            public static string ChineseDrama = "/category/chinese-drama";
            public static string ThailandDrama = "/category/thailand-drama";
            public static string OtherAsiaDrama = "/category/other-asia-drama";
            public static string AmericanDrama = "/category/american-drama";
            public static string KoreanMovies = "/category/korean-movies";
            public static string JapaneseMovies = "/category/japanese-movies";
            public static string TaiwaneseMovies = "/category/taiwanese-movies";
            public static string HongKongMovies = "/category/hong-kong-movies";
            public static string ChineseMovies = "/category/chinese-movies";
            public static string ThailandMovies = "/category/thailand-movies";
            public static string OtherAsiaMovies = "/category/other-asia-movies";
            public static string AmericanMovies = "/category/american-movies";
            public static string RealityShow = "/kshow";

            /// <summary>
            /// Removes every "DC-" in the input, then needs an exact English label. Results are
            /// site paths starting with "/"; for example, "Thai Drama" gives
            /// "/category/thailand-drama". Unknown labels give "".
            /// </summary>
            public static string GetCountryCode(string input)
            {
                // Replace removes every "DC-", so "DC-Korean Drama" becomes "Korean Drama". Labels
                // are matched exactly and case-sensitively, so "DC-korean drama" returns "". A
                // null input throws here.
                input = input.Replace("DC-", "");
                switch (input) {
                    case "Korean Drama":
                      return DramaCool.KoreanDrama;
                    case "Japanese Drama":
                      return DramaCool.JapaneseDrama;
                    case "Taiwanese Drama":
                      return DramaCool.TaiwaneseDrama;
                    case "Hong Kong Drama":
                      return DramaCool.HongKongDrama;
                    case "Chinese Drama":
                      return DramaCool.ChineseDrama;
                    case "Thai Drama": 
                      return DramaCool.ThailandDrama;
                    // The labels say "Others Drama" and "Others Movies" while the fields say
                    // OtherAsia; both label forms must be kept as written.
                    case "Others Drama":
                      return DramaCool.OtherAsiaDrama;
                    case "American Drama":
                      return DramaCool.AmericanDrama;
                    case "Korean Movies":
                      return DramaCool.KoreanMovies;
                    case "Japanese Movies":
                      return DramaCool.JapaneseMovies;
                    case "Taiwanese Movies":
                      return DramaCool.TaiwaneseMovies;
                    case "Hong Kong Movies":
                      return DramaCool.HongKongMovies;
                    case "Chinese Movies":
                      return DramaCool.ChineseMovies;
                    case "Thai Movies":
                      return DramaCool.ThailandMovies;
                    case "Others Movies":
                      return DramaCool.OtherAsiaMovies;
                    case "American Movies":
                      return DramaCool.AmericanMovies;
                    // This is the one label whose result is not under "/category"; RealityShow is
                    // "/kshow".
                    case "Reality Show":
                      return DramaCool.RealityShow;
                    default:
                      return "";
                }
            }
        }

        public static class kantv
        {
            public static string domainURL = "http://kan-tv.com/";
            public static string dramaPageDomain = "http://kan-tv.com/";
            public static string videoPageDomain = "http://kan-tv.com/";
            public static string koreanShow = "http://kan-tv.com/hanju/";
            public static string ChannelName = "kantv";
            public static string channelType = "kantv";
            public static string DramaPageType = "kantvDramaPage";
            public static string DramaListingPageType = "kantvListingPage";
        }

        public static class duboku
        {
            public static string domainURL = "https://www.duboku.tv/";

            public static string dramaShowURL = "https://www.duboku.tv/vodshow/";
            public static string ChannelName = "duboku";
            public static string channelType = "duboku";
            public static string DramaPageType = "dubokuDramaPage";
            public static string DramaListingPageType = "dubokuListingPage";
            /// <summary>
            /// Host only, with no scheme, unlike domainURL above.
            /// </summary>
            public static string dramaPageDomain = "tv.gboku.com";
            public static string videoPageDomain = "tv.gboku.com";

            public static string searchURL = "https://www.duboku.tv/vodsearch/keyword----------page---/";
            public static string[] dramaTypes = new string[] { "- -", "全部", "古装", "战争", "青春偶像", "喜剧", "家庭", "犯罪", "动作", "奇幻", "剧情", "历史", "经典", "乡村", "情景", "商战", "网剧", "其他" };
            public static string[] animeTypes = new string[] { "- -", "全部", "情感", "科幻", "热血", "推理", "搞笑", "冒险", "萝莉", "校园", "动作", "机战", "运动", "战争", "少年", "少女", "社会", "原创", "亲子", "益智", "励志", "其他" };
            public static string[] movieTypes = new string[] { "- -", "全部", "喜剧", "爱情", "恐怖", "动作", "科幻", "剧情", "战争", "警匪", "犯罪", "动画", "奇幻", "武侠", "冒险", "枪战", "恐怖", "悬疑", "惊悚", "经典", "青春", "文艺", "微电影", "古装", "历史", "运动", "农村", "儿童", "网络电影" };
            public static string[] realityTypes = new string[] { "- -", "全部", "选秀", "情感", "访谈", "播报", "旅游", "音乐", "美食", "纪实", "曲艺", "生活", "游戏互动", "财经", "求职" };

            /// <summary>
            /// Follows the same rules as riju97.GetListType, including removal of the "97日劇-"
            /// prefix.
            /// </summary>
            public static string GetListType(string channel)
            {
                channel = channel.Replace("97日劇-", "");

                if (channel.IndexOf("日影") > -1)
                {
                    return "1";
                }
                else if (channel.IndexOf("日劇") > -1)
                {
                    return "2";
                }
                else if (channel.IndexOf("綜藝") > -1)
                {
                    return "3";
                }
                else if (channel.IndexOf("動漫") > -1)
                {
                    return "4";
                }

                return "4";
            }
        }

        public static class Mihan
        {
            public static string name = "Mihan";
            public static string domainURL = "https://www.mihan.cc";
            public static string dramaPageDomain = "https://www.mihan.cc";
            public static string videoPageDomain = "https://www.mihan.cc";
            public static string channelType = "mihan";
            public static string DramaPageType = "mihanDramaPage";
            public static string DramaListingPageType = "mihanListingPage";
            public static string DramaListingPageURL = "https://www.mihan.cc/v_all/list-country-page----year---.html";

            /// <summary>
            /// Removes "迷韩网-", then maps the rest by exact match. Unknown labels give "".
            /// </summary>
            public static string GetCountryCode(string country)
            {
                // Replace removes every "迷韩网-", and matching after that is exact. "迷韩网-韩剧" gives
                // "1", but "迷韩网-電影" returns "" because the case uses simplified 电影. A null country
                // throws here.
                country = country.Replace("迷韩网-", "");
                switch (country)
                {
                    case "韩剧":
                        return "1";
                    case "日剧":
                        return "2";
                    case "泰剧":
                        return "3";
                    case "电影":
                        return "4";
                    case "综艺":
                        return "5";
                    // This case alone uses traditional script, so the simplified "动漫" returns "".
                    case "動漫":
                        return "7";
                }

                return "";
            }
        }

        public static class jiehua
        {
            public static string name = "jiehua";
            public static string domainURL = "https://www.jiehua.tv";
            public static string dramaPageDomain = "https://www.jiehua.tv";
            public static string videoPageDomain = "https://www.jiehua.tv";
            public static string searchURL = "https://www.jiehua.tv/search.html?wd={keyword}";
            public static string ChannelName = "jiehua";
            public static string channelType = "jiehua";
            public static string DramaPageType = "jiehuaDramaPage";
            public static string DramaListingPageType = "jiehuaListingPage";
        }

        public static class olevod
        {
            public static string name = "olevod";
            public static string domainURL = "https://www.olevod.com";
            public static string dramaPageDomain = "https://www.olevod.com";
            public static string videoPageDomain = "https://www.olevod.com";
            public static string searchURL = "https://www.olevod.com/index.php/vod/search/page/{page}/wd/{keyword}.html";
            public static string ChannelName = "olevod";
            public static string channelType = "olevod";
            public static string DramaPageType = "olevodDramaPage";
            public static string DramaListingPageType = "olevodListingPage";
            /// <summary>
            /// Holds literal {area}, {type}, {page} and {year} tokens for the caller to fill.
            /// </summary>
            public static string DramaListingPageURL = "https://www.olevod.com/index.php/vod/show/area/{area}/id/{type}/page/{page}/year/{year}.html";
            /// <summary>
            /// The longer prefixes are removed before the bare "Olevod-". That order matters:
            /// "Olevod-電影-美國" gives "美國", but removing "Olevod-" first would leave "電影-美國".
            /// </summary>
            public static string GetCountryCode(string channel)
            {
                return channel.Replace("Olevod-電影-", "").Replace("Olevod-動漫-", "").Replace("Olevod-綜藝-", "").Replace("Olevod-","");
            }

            /// <summary>
            /// 電影 is tested first and gives "1". 綜藝 gives "3", 動漫 gives "4", and anything else
            /// gives "2".
            /// </summary>
            public static string GetListType(string channel)
            {
                // The tests run on the whole label: "Olevod-動漫-日本" gives "4", "Olevod-韓國" gives
                // "2", and a label with both 電影 and 動漫 gives "1". A null channel throws.
                if (channel.IndexOf("電影") > -1)
                {
                    return "1";
                }
                else if (channel.IndexOf("綜藝") > -1)
                {
                    return "3";
                }
                else if (channel.IndexOf("動漫") > -1)
                {
                    return "4";
                }

                return "2";
            }
        }

        public static class TangrenjieTV
        {
            public static string name = "tangrenjieTV";
            public static string domainURL = "https://www.tangrenjie.tv";
            public static string dramaPageDomain = "https://www.tangrenjie.tv";
            public static string videoPageDomain = "https://www.tangrenjie.tv";
            public static string searchURL = "https://www.tangrenjie.tv/vod/search/page/{page}/wd/{keyword}.html";
            public static string ChannelName = "tangrenjie";
            public static string channelType = "tangrenjie";
            public static string DramaPageType = "tangrenjieDramaPage";
            public static string DramaListingPageType = "tangrenjieListingPage";
            /// <summary>
            /// Same URL shape as olevod.DramaListingPageURL, with {area}, {type}, {page} and {year}
            /// tokens.
            /// </summary>
            public static string DramaListingPageURL = "https://www.tangrenjie.tv/vod/show/area/{area}/id/{type}/page/{page}/year/{year}.html";
            /// <summary>
            /// The typed prefixes are removed before the bare "唐人街TV-", for the same reason as in
            /// olevod.GetCountryCode.
            /// </summary>
            public static string GetCountryCode(string channel)
            {
                // For example, "唐人街TV-動漫-日本" gives "日本" and "唐人街TV-香港" gives "香港".
                return channel.Replace("唐人街TV-動漫-", "").Replace("唐人街TV-電影-", "").Replace("唐人街TV-綜藝-", "").Replace("唐人街TV-", "");
            }

            /// <summary>
            /// Uses the same tests and codes as olevod.GetListType: 電影 "1", then 綜藝 "3", then 動漫
            /// "4", else "2". "唐人街TV-電影-香港" gives "1", and a plain region label gives "2".
            /// </summary>
            public static string GetListType(string channel)
            {
                if (channel.IndexOf("電影") > -1)
                {
                    return "1";
                }
                else if (channel.IndexOf("綜藝") > -1)
                {
                    return "3";
                }
                else if (channel.IndexOf("動漫") > -1)
                {
                    return "4";
                }

                return "2";
            }
        }

        public static class ifsptv
        {
            public static string name = "一帆视频";
            public static string domainURL = "https://www.ifsp.tv";
            public static string dramaPageDomain = "https://www.ifsp.tv";
            public static string videoPageDomain = "https://www.ifsp.tv";
            public static string searchURL = "https://www.ifsp.tv/search?keyword=";
            public static string ChannelName = "ifsptv";
            public static string channelType = "ifsptv";
            public static string DramaPageType = "ifsptvDramaPage";
            public static string DramaListingPageType = "ifsptvListingPage";
        }

        public static class momovodtv
        {
            public static string name = "MomovodTV";
            public static string domainURL = "https://momovod.app";
            public static string dramaPageDomain = "https://momovod.app";
            public static string videoPageDomain = "https://momovod.app";
            public static string searchURL = "https://momovod.app/search/page/{page}/wd/{keyword}.html";
            /// <summary>
            /// The tokens are {listtype}, {country}, {page} and {year}. {listtype} is a path
            /// segment after "show/", not a query value.
            /// </summary>
            public static string DramaListingPageURL = "https://momovod.app/show/{listtype}/area/{country}/page/{page}/year/{year}.html";
            public static string ChannelName = "momovod";
            public static string channelType = "momovod";
            public static string DramaPageType = "momovodDramaPage";
            public static string DramaListingPageType = "momovodListingPage";

            /// <summary>
            /// GetListType returns these same strings as literals and does not read these fields.
            /// </summary>
            public static string movie_vt = "1";
            /// <summary>
            /// These match the values of donaotv's fields of the same names but are separate
            /// fields, so changing one class's values does not change the other's.
            /// </summary>
            public static string drama_vt = "2";
            public static string reality_vt = "3";
            public static string anime_vt = "4";
            /// <summary>
            /// The typed prefixes go before the bare "MoMoTV-", so "MoMoTV-電影-日本" gives "日本".
            /// </summary>
            public static string GetCountryCode(string channel)
            {
                return channel.Replace("MoMoTV-動漫-", "").Replace("MoMoTV-綜藝-", "").Replace("MoMoTV-電影-", "").Replace("MoMoTV-", "");
            }

            /// <summary>
            /// Tests the full "MoMoTV-…" prefix rather than the bare marker, so a label without the
            /// site prefix always gets the drama type "2".
            /// </summary>
            public static string GetListType(string channel)
            {
                // "MoMoTV-電影-日本" gives "1" and "MoMoTV-日本" gives "2". A null channel throws.
                if (channel.IndexOf("MoMoTV-電影") > -1)
                {
                    return "1";
                }
                else if (channel.IndexOf("MoMoTV-綜藝") > -1)
                {
                    return "3";
                }
                else if (channel.IndexOf("MoMoTV-動漫") > -1)
                {
                    return "4";
                }

                return "2";
            }
        }

        public static class jumi
        {
            public static string name = "jumi";
            public static string domainURL = "https://jumi.tv";
            public static string dramaPageDomain = "https://jumi.tv";
            public static string videoPageDomain = "https://jumi.tv";
            /// <summary>
            /// searchURL is on a different host from jumi's domain fields.
            /// </summary>
            public static string searchURL = "https://www.donao.tv/index.php/vod/search.html?wd={keyword}";
            public static string ChannelName = "jumi";
            public static string channelType = "jumi";
            public static string DramaPageType = "jumiDramaPage";
            public static string DramaListingPageType = "jumiListingPage";
        }

        public static class donaotv
        {
            /// <summary>
            /// Returns the region text itself. Anime labels drop "多瑙TV-動漫" and then all hyphens, so
            /// "多瑙TV-動漫-日本" gives "日本" and a bare "多瑙TV-動漫" gives "". The 综艺 label also gives "".
            /// Labels mix simplified 电影/综艺 with traditional 動漫 and must match exactly.
            /// </summary>
            public static string GetCountryCode(string channel)
            {
                string countryCode = "";
                switch (channel)
                {
                    case "多瑙TV-韩国":
                    case "多瑙TV-大陆":
                    case "多瑙TV-美国":
                    case "多瑙TV-日本":
                    case "多瑙TV-泰国":
                    case "多瑙TV-台湾":
                    case "多瑙TV-香港":
                    case "多瑙TV-英国":
                        // Strips the prefix from an exact match, so "多瑙TV-韩国" gives "韩国", region
                        // text in simplified script as written in the case labels.
                        countryCode = channel.Replace("多瑙TV-", "");
                        break;
                    case "多瑙TV-电影-韩国":
                    case "多瑙TV-电影-大陆":
                    case "多瑙TV-电影-美国":
                    case "多瑙TV-电影-日本":
                    case "多瑙TV-电影-泰国":
                    case "多瑙TV-电影-台湾":
                    case "多瑙TV-电影-香港":
                    case "多瑙TV-电影-英国":
                        countryCode = channel.Replace("多瑙TV-电影-", "");
                        break;
                    case "多瑙TV-综艺":
                        countryCode = channel.Replace("多瑙TV-综艺", "");
                        break;
                    case "多瑙TV-動漫":
                    case "多瑙TV-動漫-日本":
                    case "多瑙TV-動漫-国产":
                    case "多瑙TV-動漫-欧美":
                    case "多瑙TV-動漫-其他":
                        // The hyphen removal catches the hyphen left after the prefix, so
                        // "多瑙TV-動漫-国产" gives "国产".
                        countryCode = channel.Replace("多瑙TV-動漫", "").Replace("-", "");
                        break;
                }

                return countryCode;
            }

            /// <summary>
            /// Reads drama_vt and the other type fields declared further down. Static field
            /// initialisers run before any static method, so their place in the file does not
            /// matter.
            /// </summary>
            public static string GetListType(string channel)
            {
                // Stays "" for labels not listed, including traditional-script variants such as
                // "多瑙TV-韓國".
                string listType = "";
                switch (channel)
                {
                    case "多瑙TV-韩国":
                    case "多瑙TV-大陆":
                    case "多瑙TV-美国":
                    case "多瑙TV-日本":
                    case "多瑙TV-泰国":
                    case "多瑙TV-台湾":
                    case "多瑙TV-香港":
                    case "多瑙TV-英国":
                        // Reads the field at call time, so this case returns "2" unless drama_vt
                        // has been reassigned.
                        listType = drama_vt;
                        break;
                    case "多瑙TV-电影-韩国":
                    case "多瑙TV-电影-大陆":
                    case "多瑙TV-电影-美国":
                    case "多瑙TV-电影-日本":
                    case "多瑙TV-电影-泰国":
                    case "多瑙TV-电影-台湾":
                    case "多瑙TV-电影-香港":
                    case "多瑙TV-电影-英国":
                        listType = movie_vt;
                        break;
                    case "多瑙TV-综艺":
                        listType = reality_vt;
                        break;
                    case "多瑙TV-動漫":
                    case "多瑙TV-動漫-日本":
                    case "多瑙TV-動漫-国产":
                    case "多瑙TV-動漫-欧美":
                    case "多瑙TV-動漫-其他":
                        listType = anime_vt;
                        break;
                }

                return listType;
            }
            public static string name = "多瑙TV";
            public static string domainURL = "https://www.duonaovod.com/";
            public static string dramaPageDomain = "https://www.duonaovod.com/";
            public static string videoPageDomain = "https://www.duonaovod.com/";
            public static string searchURL = "https://www.duonaovod.com/index.php/vod/search/page/{page}/wd/{keyword}.html";

            public static string ChannelName = "donaotv";
            /// <summary>
            /// Nothing in this class compares this key, and UpdateConfig has no donaotv branch, so
            /// it gets the fallback layout.
            /// </summary>
            public static string channelType = "donaotv";
            public static string DramaPageType = "donaotvDramaPage";
            public static string DramaListingPageType = "donaotvListingPage";

            /// <summary>
            /// These are mutable statics that GetListType reads on each call, so assigning one
            /// changes that method's result for its whole label group.
            /// </summary>
            public static string movie_vt = "1";
            public static string drama_vt = "2";
            public static string reality_vt = "3";
            public static string anime_vt = "4";
            /// <summary>
            /// Holds literal {country}, {listtype}, {page} and {year} tokens for the caller to
            /// fill.
            /// </summary>
            public static string DramaListingPageURL = "https://www.duonaovod.com/index.php/vod/show/area/{country}/id/{listtype}/page/{page}/year/{year}.html";
        }

        public static class duonaolive
        {
            /// <summary>
            /// GetChannelTypeByName matches labels on this text, and GetCountryCode strips it
            /// together with a trailing hyphen.
            /// </summary>
            public static string name = "多瑙";
            public static string domainURL = "https://duonaolive.com";
            public static string dramaPageDomain = "https://duonaolive.com";
            public static string videoPageDomain = "https://duonaolive.com";
            public static string searchURL = "https://duonaolive.com/search?keyword=";

            public static string ChannelName = "duonaolive";
            /// <summary>
            /// UpdateConfig's duonaolive branch compares against this value.
            /// </summary>
            public static string channelType = "duonaolive";
            public static string DramaPageType = "duonaoliveDramaPage";
            public static string DramaListingPageType = "duonaoliveListingPage";

            /// <summary>
            /// After "- -" and "全部", the entries are film genres ending in 片.
            /// </summary>
            public static string[] dramaTypes = new string[] { "- -", "全部", "动作片", "喜剧片", "爱情片", "科幻片", "恐怖片", "剧情片", "战争片" };

            /// <summary>
            /// Removes "多瑙-" and the markers 影, 劇 and 綜藝, leaving one region character that the
            /// switch maps to a simplified-Chinese name. For example, "多瑙-韓劇" gives "韩国".
            /// </summary>
            public static string GetCountryCode(string country)
            {
                // Replace removes every occurrence, and a null country throws here. "多瑙-港劇"
                // becomes "港" and returns "香港".
                country = country.Replace("多瑙-", "");
                country = country.Replace("影", "");
                country = country.Replace("劇", "");
                country = country.Replace("綜藝", "");

                if (country.IndexOf("動漫") > -1)
                {
                    country = country.Replace("動漫", "");
                    if (country == "有吧！陸")
                    {
                        return "1";
                    }
                    else if (country == "有吧！日")
                    {
                        return "2";
                    }
                    else if (country == "有吧！美")
                    {
                        return "3";
                    }
                }

                // A remainder with more than one character, such as "韓日" from "多瑙-韓日劇", matches no
                // case and returns "".
                switch (country)
                {
                  // "電" is what remains of a "多瑙-電影" label. It returns "", the same as an unknown
                  // region.
                  case "電":
                    return "";
                  case "美":
                    return "美国";
                  case "陸":
                    return "大陆";
                  case "韓":
                    return "韩国";
                  case "日":
                    return "日本";
                  case "港":
                    return "香港";
                  case "泰":
                    return "泰国";
                  case "台":
                    return "台湾";
                  case "英":
                    return "英国";
                  case "印":
                    return "印度";
                  case "加":
                    return "加拿大";
                  case "澳":
                    return "澳大利亚";
                  case "法":
                    return "法国";
                  case "德":
                    return "德国";
                  case "意":
                    return "意大利";
                  case "西":
                    return "西班牙";
                  // Covers any single character not listed and the empty remainder, for example
                  // from "多瑙-劇".
                  default:
                    return "";
                }
            }
        }

        public static class iptv
        {
            /// <summary>
            /// UpdateConfig has no iptv branch, so this key gets the fallback layout.
            /// </summary>
            public static string channelType = "iptv";
            /// <summary>
            /// The six listing URLs differ only in their tid query value.
            /// </summary>
            public static string chinaAllChannels = "http://iptv807.com/?tid=itv";
            public static string chinaWSChannels = "http://iptv807.com/?tid=ws";
            public static string chinaCCTVChannels = "http://iptv807.com/?tid=ys";
            public static string chinaSportsChannels = "http://iptv807.com/?tid=ty";
            public static string chinaMoviesChannels = "http://iptv807.com/?tid=movie";
            public static string chinaForeignChannels = "http://iptv807.com/?tid=other";

            public static string tvbChannel = "1";
            public static string tvbChannelSource = "2";
            public static string tvbToken = "YOUR_TVB_TOKEN";
            
            public static string tvbnewsChannel = "9";
            public static string tvbnewsChannelSource = "1";
            public static string tvbnewsToken = "YOUR_TVBNEWS_TOKEN";

            public static string tvbGalaxyChannel = "17";
            public static string tvbGalaxyChannelSource = "1";
            public static string tvbGalaxyToken = "YOUR_TVBGALAXY_TOKEN";

            public static string viuTVChannel = "8";
            public static string viuTVChannelSource = "1";
            public static string viuTVToken = "YOUR_VIUTV_TOKEN";

            public static string onenewsChannel = "49";
            public static string onenewsChannelSource = "1";
            public static string onenewsToken = "YOUR_ONENEWS_TOKEN";
            
            public static string foxMovieChannel = "165";
            public static string foxMovieChannelSource = "";
            public static string foxMovieToken = "YOUR_FOXMOVIE_TOKEN";

            /// <summary>
            /// Returns "" when the dictionary is empty, the name is absent, or the stored URL is
            /// null or empty. A null dictionary throws. A null channelName throws only when the
            /// dictionary is not empty.
            /// </summary>
            public static string GetIPTVChannel(Dictionary<string, string> IPTVChannelURLList, string channelName)
            {
                // Count() is the System.Linq extension; on a Dictionary it reads the collection's
                // own count rather than enumerating it.
                if (IPTVChannelURLList.Count() > 0)
                {
                    // TryGetValue overwrites this whether or not the key exists, so the initial
                    // value never reaches the return.
                    string IPTVChannelURL = "";
                    // TryGetValue sets the out value to null on a miss, and the IsNullOrEmpty
                    // check below turns that into "".
                    IPTVChannelURLList.TryGetValue(channelName, out IPTVChannelURL);
                    if (!string.IsNullOrEmpty(IPTVChannelURL))
                    {
                        return IPTVChannelURL;
                    }
                }

                // A missing name, a stored empty URL and an empty dictionary all end here alike,
                // so the result does not tell these cases apart.
                return "";
            }
        }

        /// <summary>
        /// The Taiwan and HK picker lists start with "- -". The other lists start empty, and
        /// nothing in this class adds to them.
        /// </summary>
        public static class ChannelSettings
        {
            /// <summary>
            /// These are shared mutable lists, so an Add or Remove anywhere changes what every
            /// later reader sees.
            /// </summary>
            public static List<string> TaiwanTVChannels = new List<string>() {"- -", "TVBS", "東森", "三立", "中天", "民視", "年代新聞" };
            public static List<string> HKTVChannels = new List<string>() { "- -", "TVB新聞", "NOW新聞台", "有綫新聞", "TVB翡翠台", "TVB明珠台", "TVB J2台", "TVB翡翠台 (大陸)", "NOW直播台", "香港開電視", "有線娛樂台", "TVB星河", "ViuTV" };
            public static List<string> ChinaTVChannels = new List<string>();
            public static List<string> USATVChannels = new List<string>();
            public static List<string> DramaCoolChannels = new List<string>();
            public static List<string> DuaonaoChannels = new List<string>();
            public static List<string> TaijumiChannels = new List<string>();
            public static List<string> Have8TVChannels = new List<string>();
            public static List<string> Riju97Channels = new List<string>();
            public static List<string> TokensiteChannels = new List<string>();
        }
    }
}
