using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.Support.V7.App;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Reads the tiles of a listing or search page, each an anchor
        /// <c>&lt;a class="thumbClass" href="..." title="TITLE" data-original="IMG"&gt;&lt;span class="pic-text"&gt;LATEST&lt;/span&gt;&lt;/a&gt;</c>
        /// (href absolute or starting with "/"). As in the other listings, a drama already in
        /// this.dramas is skipped, and with loadPage false new ones go into this.dramas too.
        /// </summary>
        void AddListingDramas(List<Drama> dramas, string html, string domain, string thumbClass, bool loadPage = true)
        {
            string marker = "class=\"" + thumbClass + "\"";
            while (html.IndexOf(marker) > -1 && html.IndexOf("</a>", html.IndexOf(marker)) > -1)
            {
                string tile = GetInnerHTML(ref html, marker, "</a>");
                Drama drama = new Drama();
                string href = GetSubstring(tile, "href=\"", "\"");
                drama.dramaLink = href.StartsWith("http") ? href : domain + href;
                drama.dramaTitle = GetSubstring(tile, "title=\"", "\"");
                drama.dramaImg = GetSubstring(tile, "data-original=\"", "\"");
                drama.latestUpdatedEpisode = GetSubstring(tile, "pic-text\">", "<");

                if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false && dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                {
                    dramas.Add(drama);
                    if (loadPage == false)
                    {
                        this.dramas.Add(drama);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a drama page into a new currentDrama: <c>&lt;h1 class="title"&gt;TITLE&lt;/h1&gt;</c>,
        /// <c>data-original="IMG"</c>, <c>&lt;div class="detail-content"&gt;DESC&lt;/div&gt;</c>, then per
        /// source <c>&lt;h3 class="title"&gt;SOURCE&lt;/h3&gt;&lt;ul class="listClass"&gt;</c> of
        /// <c>&lt;a href="..."&gt;EPISODE&lt;/a&gt;</c>; episodes are keyed "SOURCE - EPISODE".
        /// </summary>
        void ReadDramaPage(string url, string html, string channelType, string listClass)
        {
            string domain = GetDomain(url);
            currentDrama = new Drama();
            currentDrama.dramaTitle = GetInnerHTML(ref html, "<h1 class=\"title\">", "<").Trim();
            currentDrama.dramaImg = GetInnerHTML(ref html, "data-original=\"", "\"");
            currentDrama.dramaDesc = GetInnerHTML(ref html, "<div class=\"detail-content\">", "</div>").Trim();
            currentDrama.dramaLink = url;
            currentDrama.channelType = channelType;

            string listMarker = "<ul class=\"" + listClass + "\"";
            int episodeCount = 1;
            while (html.IndexOf(listMarker) > -1 && html.IndexOf("</ul>", html.IndexOf(listMarker)) > -1)
            {
                string source = GetInnerHTML(ref html, "<h3 class=\"title\">", "<");
                string playList = GetInnerHTML(ref html, listMarker, "</ul>");
                while (playList.IndexOf("href=\"") > -1)
                {
                    string href = GetInnerHTML(ref playList, "href=\"", "\"");
                    string episode = source + " - " + GetInnerHTML(ref playList, ">", "<");
                    if (currentDrama.dramaEpisodes.ContainsKey(episode))
                    {
                        episode += "(" + episodeCount + ")";
                        episodeCount++;
                    }
                    currentDrama.dramaEpisodes.Add(episode, href.StartsWith("http") ? href : domain + href);
                }
            }
        }

        /// <summary>
        /// Loads a drama page read by ReadDramaPage, or only records it as recent (home page drama).
        /// </summary>
        void ShowReadDramaPage(bool loadDramaPage)
        {
            if (loadDramaPage)
            {
                LoadDrama(currentDrama);
            }
            else
            {
                AddRecentDrama(CurrentURL, false);
            }
        }

        /// <summary>
        /// Reads the drama page at url (fetched when no content is given) with ReadDramaPage and shows it.
        /// </summary>
        async void ShowDramaPage(string url, string content, string channelType, string listClass, bool loadDramaPage)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = content ?? "";
            try
            {
                if (html == "")
                {
                    html = await client.GetStringAsync(url);
                }
            }
            catch (Exception)
            {
            }

            if (html != "")
            {
                ReadDramaPage(url, html, channelType, listClass);
                ShowReadDramaPage(loadDramaPage);
            }
        }

        /// <summary>
        /// Taijumi / rijula listing (same "-----------" URL slots as 97riju):
        /// <a class="stui-vodlist__thumb" href="/taijudetail/2808/" title=".." data-original=".."><span class="pic-text">..</span></a>
        /// </summary>
        public async void GetTaijumiMainPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", bool loadPage = true)
        {
            if (url == "")
            {
                return;
            }

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url.Replace("-----------/", "---" + DramaType + "-----" + CurrentPageNum + "---" + Year + "/"));
            }
            catch (Exception)
            {
            }

            AddListingDramas(dramas, html, domain, "stui-vodlist__thumb", loadPage);

            CurrentPageNum++;
            if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
            {
                GetTaijumiMainPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, loadPage);
            }
            else if (loadPage)
            {
                LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
            }
            else
            {
                LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
            }
        }

        /// <summary>
        /// Taijumi / rijula drama page: ReadDramaPage markup with <ul class="stui-content__playlist">
        /// and episode links such as /taijuplay/2808-1-1/ or /rijuplay/..
        /// </summary>
        public void GetTaijumiDramaPage(string url, string content = "", bool loadDramaPage = true)
        {
            ShowDramaPage(url, content, DramaConfig.Taijumi.channelType, "stui-content__playlist", loadDramaPage);
        }

        /// <summary>
        /// Taijumi / rijula / 97riju search: url holds "keyword" and "page" slots; results as in
        /// GetTaijumiMainPage (<a class="stui-vodlist__thumb" ..>). Pages 1 to 3, then shown.
        /// </summary>
        public async void SearchTaijumi(List<Drama> dramas, string url, string keyword, int page = 1)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            try
            {
                html = await client.GetStringAsync(url.Replace("keyword", keyword).Replace("page", page.ToString()));
            }
            catch (Exception)
            {
            }

            AddListingDramas(dramas, html, GetDomain(url), "stui-vodlist__thumb");

            if (page == 3 || html == "")
            {
                LoadAllDramaPage(dramas, "", 1, 1);
            }
            else
            {
                SearchTaijumi(dramas, url, keyword, page + 1);
            }
        }

        /// <summary>
        /// have8tv listing, url + "/list-{ListType}-area-{Country}-class-{DramaType}-year-{Year}-order-{Sorting}-p-{page}.html":
        /// <a class="video-pic" href="/215827/" title=".." data-original=".."><span class="pic-text">..</span></a>
        /// </summary>
        public async void GetHaveTVListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1,
            string Year = "", string DramaType = "", string Country = "", string ListType = "", string Sorting = "1", bool loadPage = true,
            bool firstTime = false)
        {
            if (url == "")
            {
                return;
            }

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(domain + "/list-" + ListType + "-area-" + Country + "-class-" + DramaType + "-year-" + Year + "-order-" + Sorting + "-p-" + CurrentPageNum + ".html");
            }
            catch (Exception)
            {
                return;
            }

            AddListingDramas(dramas, html, domain, "video-pic", loadPage);

            CurrentPageNum++;
            // As in GetTokensiteListingPage: an empty first page for the current year is asked
            // once more for the year before.
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                GetHaveTVListingPage(dramas, domain, CurrentPageNum - 1, TotalPageNum, (DateTime.Now.Year - 1).ToString(), DramaType, Country, ListType, Sorting, loadPage, false);
            }
            else if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
            {
                GetHaveTVListingPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
            }
            else if (loadPage)
            {
                LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
            }
            else
            {
                LoadAllDramaPageDynamically(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
            }
        }

        /// <summary>
        /// have8tv drama page (https://v.have8.tv/<number>/): ReadDramaPage markup with
        /// <ul class="play-list"> and episode links such as /215827/lyun.html?0-17-0
        /// </summary>
        public void GetHaveTVDramaPage(string url, bool loadDramaPage = true)
        {
            ShowDramaPage(url, "", DramaConfig.have8tv.channelType, "play-list", loadDramaPage);
        }

        /// <summary>
        /// GimyTV listing: the "id--", "pg--" and "class-0" slots of the list URL take ListType, the
        /// page and DramaType: <a class="link-hover" href="/vod-detail-id-84020.html" title=".." data-original=".."><span class="pic-text">..</span></a>
        /// </summary>
        public async void GetGimyTVDramaListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string DramaType = "", string ListType = "", bool loadPage = true)
        {
            if (url == "")
            {
                return;
            }

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url.Replace("id--", "id-" + ListType + "-").Replace("pg--", "pg-" + CurrentPageNum + "-").Replace("class-0", "class-" + (DramaType == "" ? "0" : DramaType)));
            }
            catch (Exception)
            {
            }

            AddListingDramas(dramas, html, domain, "link-hover", loadPage);

            CurrentPageNum++;
            if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
            {
                GetGimyTVDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, DramaType, ListType, loadPage);
            }
            else if (loadPage)
            {
                LoadAllDramaPage(dramas, "", 1, 1);
            }
            else
            {
                LoadAllDramaPageDynamically(dramas, "", 1, 1);
            }
        }

        /// <summary>
        /// GimyTV drama page: ReadDramaPage markup with <ul class="playlist"> and episode links
        /// such as /vod-play-id-84020-src-1-num-1.html
        /// </summary>
        public void GetGimyTVDramaPage(string url, string content = "", bool loadDramaPage = true)
        {
            ShowDramaPage(url, content, DramaConfig.GimyTV.channelType, "playlist", loadDramaPage);
        }

        /// <summary>
        /// DramaCool search, url + keyword + "&page=N", results as in GetDramaCoolListingPage:
        /// <a href="/drama-detail/slug" class="img" title=".."> (cover built from the slug). Pages 1 to 3.
        /// </summary>
        public async void SearchDramaCool(List<Drama> dramas, string url, string keyword, int page = 1)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url + keyword + "&page=" + page);
            }
            catch (Exception)
            {
            }

            while (html.IndexOf("/drama-detail") > -1)
            {
                Drama d = new Drama();
                d.dramaLink = domain + "/drama-detail" + GetInnerHTML(ref html, "/drama-detail", "\"");
                d.dramaTitle = GetInnerHTML(ref html, "title=\"", "\"");
                d.dramaImg = "https://imagecdn.me/cover" + d.dramaLink.Replace(domain + "/drama-detail", "") + ".png";
                if (dramas.Exists(x => x.dramaLink == d.dramaLink) == false)
                {
                    dramas.Add(d);
                }
            }

            if (page == 3 || html == "")
            {
                LoadAllDramaPage(dramas, "", 1, 1);
            }
            else
            {
                SearchDramaCool(dramas, url, keyword, page + 1);
            }
        }
        /// <summary>
        /// Videos in a YouTube page's data, in the order met:
        /// <c>"videoId":"ID"</c> followed by its thumbnail <c>"url":"IMG"</c> and title
        /// <c>"text":"TITLE"</c>. Links are domain + "watch?v=ID" (+ "&amp;list=LIST" when list
        /// is given); only titles holding videoName are kept.
        /// </summary>
        List<Drama> ParseYoutubeVideos(string domain, string html, string videoName = "", string list = "")
        {
            List<Drama> videos = new List<Drama>();
            while (html != null && html.IndexOf("\"videoId\":\"") > -1)
            {
                Drama video = new Drama();
                string videoId = GetInnerHTML(ref html, "\"videoId\":\"", "\"");
                video.dramaLink = domain + "watch?v=" + videoId + (list != "" ? "&list=" + list : "");
                video.dramaImg = GetInnerHTML(ref html, "\"url\":\"", "\"").Replace("\\u0026", "&");
                video.dramaTitle = GetInnerHTML(ref html, "\"text\":\"", "\"");
                video.channelType = DramaConfig.Youtube.channelType;
                if (video.dramaTitle.IndexOf(videoName) > -1 && videos.Exists(v => v.dramaLink == video.dramaLink) == false)
                {
                    videos.Add(video);
                }
            }
            return videos;
        }

        /// <summary>
        /// YouTube channel video page (.../videos), read as in ParseYoutubeVideos.
        /// </summary>
        public async void GetYoutubeChannelVideos(string url, bool loadListPage, bool caption, string videoName = "")
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }
            GetYoutubeChannelHomepageVideos(url, html, loadListPage, caption, videoName, "");
        }

        /// <summary>
        /// The channel's videos (those whose title holds videoName) fill the home page row
        /// elementID, or are listed, or the newest is played; with none of these (a preload) the
        /// page is only read.
        /// </summary>
        public void GetYoutubeChannelHomepageVideos(string url, string html, bool loadListPage, bool caption, string videoName, string elementID)
        {
            List<Drama> videos = ParseYoutubeVideos(DramaConfig.Youtube.domainURL, html, videoName);
            if (elementID != "")
            {
                LoadVideoIntoChannelsRowBlock(videos, elementID, DramaConfig.Youtube.channelType);
            }
            else if (loadListPage)
            {
                hasCaption = caption;
                ChannelType = DramaConfig.Youtube.channelType;
                LoadAllDramaPage(videos, "", 1, 1);
            }
            else if (videoName != "" && videos.Count > 0)
            {
                hasCaption = caption;
                ChannelType = DramaConfig.Youtube.channelType;
                webView.LoadUrl(videos[0].dramaLink);
            }
        }

        /// <summary>
        /// YouTube results page: its videos are listed, or the first is played.
        /// </summary>
        public void GetYoutubeVideoPage(string url, bool loadListPage, string html)
        {
            List<Drama> videos = ParseYoutubeVideos(url, html);
            ChannelType = DramaConfig.Youtube.channelType;
            if (loadListPage)
            {
                LoadAllDramaPage(videos, "", 1, 1);
            }
            else if (videos.Count > 0)
            {
                webView.LoadUrl(videos[0].dramaLink);
            }
        }

        /// <summary>
        /// YouTube playlist (url with "list="): a drama whose episodes are the list's videos.
        /// </summary>
        public async void GetYoutubeListVideo(string url, bool loadDramaPage = true)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }
            if (html != "")
            {
                ParseYoutubeListpage(url, html, loadDramaPage);
            }
        }

        /// <summary>
        /// Playlist page: <c>&lt;meta property="og:title" content=".."&gt;</c>, og:image and
        /// og:description give the drama, and the videos (ParseYoutubeVideos) its episodes.
        /// </summary>
        public void ParseYoutubeListpage(string url, string html, bool loadDramaPage = true)
        {
            currentDrama = new Drama();
            currentDrama.dramaTitle = GetSubstring(html, "<meta property=\"og:title\" content=\"", "\"");
            currentDrama.dramaImg = GetSubstring(html, "<meta property=\"og:image\" content=\"", "\"");
            currentDrama.dramaDesc = GetSubstring(html, "<meta property=\"og:description\" content=\"", "\"");
            currentDrama.dramaLink = url;
            currentDrama.channelType = DramaConfig.Youtube.channelType;

            int episodeCount = 1;
            foreach (Drama video in ParseYoutubeVideos(DramaConfig.Youtube.domainURL, html, "", GetInnerHTML(url, "list=", "&")))
            {
                string episode = video.dramaTitle;
                if (currentDrama.dramaEpisodes.ContainsKey(episode))
                {
                    episode += "(" + episodeCount + ")";
                    episodeCount++;
                }
                currentDrama.dramaEpisodes.Add(episode, video.dramaLink);
            }
            ShowReadDramaPage(loadDramaPage);
        }
    }
}
