/*
 * Scrapes drama listings, search results, detail pages and playback sources from several sites.
 * Each method fetches HTML with an HttpClient built on newClientHandler and cuts it apart with
 * GetInnerHTML, which takes the page text by ref; the scanning loops depend on those calls
 * changing it until each marker is used up. Listing and search methods add Drama items to a
 * caller's list and start themselves again for the next page, then hand the list to
 * LoadAllDramaPage or LoadAllDramaPageDynamically. Detail-page methods replace the shared
 * currentDrama field, fill its episodes, then call LoadDrama or AddRecentDrama. GetKantvVideoSrc
 * fills currentDrama's source map, which ShowVideoSourcePopup offers through ChangeVideoSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Widget;
using Android.Webkit;
using Android.Views;
using Java.Util;
using Java.Text;
using Com.Adcolony.Sdk;
using Android.Gms.Ads;
using Android.Gms.Ads.Rewarded;
using Android.Gms.Ads.Initialization;
using Android.Provider;
using Essentials = Xamarin.Essentials;
using System.Security;
using Com.Ironsource.Mediationsdk.Utils;
using Android.Support.V7.App;
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Model;
using Com.Ironsource.Mediationsdk.Sdk;
using System.Linq;
using Java.Net;
using Javax.Security.Cert;
using System.Net.Http;
using Android.Support.V4.Content;
using Android.Content;
using Android.Graphics;

namespace SymeLio
{
    public partial class MainActivity : Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// This overload takes already-fetched content and reads it as the fetching version does.
        /// </summary>
        public void GetDubbedAnimeDramaPage(string url, string content, bool loadDramaPage = true)
        {
            // Arguments are reordered to match the fetching overload, where content comes last. A
            // non-empty content makes that overload skip the network request.
            GetDubbedAnimeDramaPage(url, loadDramaPage, content);
        }

        /// <summary>
        /// Scrapes a detail page into currentDrama, then opens it or records it as recent. If the
        /// fetch fails, nothing is done.
        /// </summary>
        public async void GetDubbedAnimeDramaPage(string url, bool loadDramaPage = true, string content = "")
        {
            HttpClient client = new HttpClient(new newClientHandler());
            // Null content is folded into the empty string, so both null and "" make the method
            // fetch the url.
            string html = content ?? "";
            string domain = GetDomain(url);
            try
            {
                // A failed request ends the method here. Content already given is not fetched again.
                if (html == "")
                    html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
                return;
            }

            // An empty page skips parsing, but the load-or-record step at the end runs either way.
            if (html != "")
            {
                // GetInnerHTML takes html by ref and the loops below depend on it changing, so the
                // order of these reads is part of the parse: type, then title, then image.
                string type = GetInnerHTML(ref html, "thumb mvic-thumb", ">");
                string title = GetInnerHTML(ref html, "title=\"", "\"");
                // The image attribute depends on the URL. Pages requested with "?type=dramapage"
                // have their image read from src, and all others from data-lazy-src.
                string imgUrl = GetInnerHTML(ref html, (url.IndexOf("?type=dramapage") != -1 ? "src" : "data-lazy-src") + "=\"", "\"");
                string desc = "";
                // A description is taken only when its marker lies within the first 1000
                // characters of html as it stands after the reads above. If the marker is further
                // in, desc stays empty. The Synopsis text is cut at its first period, and that
                // period is added back.
                if (html.IndexOf("Synopsis:") > -1 && html.IndexOf("Synopsis:") < 1000)
                {
                    desc = GetInnerHTML(ref html, "Synopsis:", ".") + ".";
                }
                else if (html.IndexOf("Plot Summary:") > -1 && html.IndexOf("Plot Summary:") < 1000)
                {
                    // The Plot Summary form runs to the end of its paragraph instead, so it keeps
                    // any periods inside it.
                    desc = GetInnerHTML(ref html, "Plot Summary:", "</p>");
                }

                string seasons = GetInnerHTML(ref html, "seasonss", ">");

                // A fresh Drama replaces the shared currentDrama, so whatever detail page it held
                // before is dropped once parsing starts.
                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = imgUrl;
                currentDrama.dramaDesc = desc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.DubbedAnime.channelType;

                List<string> episodes = new List<string>();
                List<string> episodesUrl = new List<string>();
                // Each pass takes an episode's link and then the text after it. The loop ends only
                // once html no longer contains les-title. The "<title>-" prefix is stripped, so
                // for the title "Show" the text "Show-Episode 3" becomes "Episode 3".
                while (html.IndexOf("les-title") > -1)
                {
                    string linkUrl = GetInnerHTML(ref html, "href=\"", "\"");
                    string episodeTxt = GetInnerHTML(ref html, ">", "<");
                    episodeTxt = episodeTxt.Replace(currentDrama.dramaTitle + "-", "");
                    episodeTxt = episodeTxt.Trim();
                    episodes.Add(episodeTxt);
                    episodesUrl.Add(linkUrl);
                }

                // A page with no episode list becomes a movie with a single entry. Its link comes
                // from the page URL: "x?type=dramapage" becomes "x?type=movie", and a plain "x"
                // becomes "x?type=movie".
                if (episodes.Count == 0)
                {
                    episodes.Add("Movie");
                    if (url.IndexOf("?type=dramapage") > -1)
                    {
                        episodesUrl.Add(url.Replace("dramapage", "movie"));
                    }
                    else
                    {
                        episodesUrl.Add(url + "?type=movie");
                    }
                }


                // A repeated name gets a counter suffix before it is added, and the counter is
                // shared by all repeats. Three episodes named "Ep 1" are stored as "Ep 1", "Ep
                // 1(1)" and "Ep 1(2)".
                int episodeCount = 1;
                for (int i = 0; i < episodes.Count; i++)
                {
                    if (currentDrama.dramaEpisodes.ContainsKey(episodes[i]))
                    {
                        episodes[i] += "(" + episodeCount + ")";
                        episodeCount++;
                    }

                    currentDrama.dramaEpisodes.Add(episodes[i], episodesUrl[i]);

                }

            }

            //Load Drama Page
            if (loadDramaPage)
            {
                // LoadDrama opens the parsed detail page. In the other branch, AddRecentDrama is
                // given CurrentURL, not url.
                LoadDrama(currentDrama);
            }
            else
            {
                //Is Home Page Drama
                AddRecentDrama(CurrentURL, false);
            }


        }

        /// <summary>
        /// Walks a Riju97 listing page by page, filling dramas until the page limit is reached or a
        /// page adds nothing new. CurrentPageNum is the page to fetch, and a TotalPageNum of 0
        /// means no limit. Year and DramaType are written into the URL's dash placeholder. When
        /// loadPage is false, each new item is also appended to the shared this.dramas; otherwise
        /// it goes only into the passed list.
        /// </summary>
        public async void GetRiju97MainPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", bool loadPage = true)
        {
            if (url == "")
                return;

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            // The list size before this page is kept so the method can later tell whether this
            // page contributed anything.
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            // A failed request leaves html empty. That reads as a page with no new items, which
            // ends the paging below.
            try
            {
                // The url must contain the placeholder "-----------/". The four branches cover
                // every mix of Year and DramaType, so exactly one request is made. For example,
                // page 2 with Year "Y" and no type replaces the placeholder with "--------2---Y/".
                // The last branch replaces only the dashes and keeps the slash.
                if (Year != "" && DramaType == "")
                    html = await client.GetStringAsync(url.Replace("-----------/", "--------" + CurrentPageNum + "---" + Year + "/"));
                else if (Year == "" && DramaType != "")
                    html = await client.GetStringAsync(url.Replace("-----------/", "---" + DramaType + "-----" + CurrentPageNum + "---/"));
                else if (Year != "" && DramaType != "")
                    html = await client.GetStringAsync(url.Replace("-----------/", "---" + DramaType + "-----" + CurrentPageNum + "---" + Year + "/"));
                else if (Year == "" && DramaType == "")
                    html = await client.GetStringAsync(url.Replace("-----------", "--------" + CurrentPageNum + "---"));
            }
            catch (Exception)
            {
            }

            if (html != "")
            {
                //Load Main page
                while (html.IndexOf("data-original") > -1)
                {
                    // Each pass reads the next card's image, latest-episode label, link and title,
                    // in that order. The link is relative and gets the domain prefix. The loop
                    // stops once no data-original remains.
                    Drama drama = new Drama();
                    drama.dramaImg = GetInnerHTML(ref html, "data-original=\"", "\"");
                    drama.latestUpdatedEpisode = GetInnerHTML(ref html, "fed-text-center\">", "</span");
                    drama.dramaLink = domain + GetInnerHTML(ref html, "href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref html, ">", "</a>");

                    // Duplicates are judged against the shared this.dramas field, not the passed
                    // list. When loadPage is false the item is added to both lists, so later pages
                    // skip it. When loadPage is true, this.dramas is left as it was.
                    if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                    {
                        dramas.Add(drama);
                        if (loadPage == false)
                            this.dramas.Add(drama);
                    }

                }
            }

            // From here on, CurrentPageNum names the next page. With TotalPageNum 3, the counter
            // is 4 after page 3, and 4 < 4 fails, so the list is shown. With TotalPageNum 0 the
            // limit test always passes, and paging ends only at a page that adds no new item.
            CurrentPageNum++;
            if (TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1)
            {
                if (currentDramaNum < dramas.Count)
                {
                    // The recursive call is not awaited. This call returns while the next page is
                    // fetched, and only the last call in the chain hands the list to a loader.
                    GetRiju97MainPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, loadPage);
                }
                else
                {
                    // A page that added no new items ends paging before the limit. The already
                    // advanced page number is passed on to the loader.
                    if (loadPage)
                        LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                    else
                        LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                }
                
            }
            else
            {
                if (loadPage)
                    LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                else
                    LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
            }
        }

        /// <summary>
        /// Scrapes a Riju97 detail page into currentDrama, naming each episode after the play-list
        /// header whose link it matches, then opens it or records it as recent. A failed request
        /// returns without touching currentDrama.
        /// </summary>
        public async void GetRiju97DramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
                return;
            }

            if (html != "")
            {
                // Header fields are read in page order: image, description, then title.
                string imgUrl = GetInnerHTML(ref html, "data-original=\"", "\"");
                string desc = GetInnerHTML(ref html, "简介：</span>", "</div>");
                string title = GetInnerHTML(ref html, "data-name=\"", "\"");
                // The result of this read is discarded. It matters only through its ref effect on
                // html before the episode scan begins.
                GetInnerHTML(ref html, "报错", "</a>");

                // Replaces the shared currentDrama. From here on, LoadDrama or AddRecentDrama see
                // this object.
                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = imgUrl;
                currentDrama.dramaDesc = desc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.riju97.channelType;

                int playList = 0;
                // Maps each header's text to its link. Episodes are compared against it by href to
                // pick up their play-list name.
                Dictionary<string, string> episodePlayList = new Dictionary<string, string>();
                // A pass handles header links found before the "播放集数" marker and then the episode
                // links after them. The second inner loop uses up every vodplay link, so this
                // outer loop runs at most once.
                while (html.IndexOf("vodplay") > -1)
                {
                    playList++;
                    string lastHref = "";
                    string lastText = "";
                    // Header links are those whose vodplay position comes before the marker. If
                    // the marker is absent, its IndexOf is -1, and this loop is skipped.
                    while (html.IndexOf("vodplay") < html.IndexOf("播放集数"))
                    {
                        // Header and episode links are both rebuilt as domain + "/vodplay/" + the
                        // captured rest, so the two can be compared as plain strings.
                        lastHref = domain + "/vodplay/" + GetInnerHTML(ref html, "vodplay/", "\">");
                        lastText = GetInnerHTML(ref html, ">", "<");

                        episodePlayList.Add(lastText, lastHref);

                    }

                    int episodeCount = 1;
                    List<string> episodeTitle = new List<string>();
                    List<string> episodeUrls = new List<string>();
                    while (html.IndexOf("vodplay") > -1)
                    {
                        string href = domain + "/vodplay/" + GetInnerHTML(ref html, "vodplay/", "\"");
                        string text = GetInnerHTML(ref html, ">", "<");
                        string playName = "";
                        // An episode whose link equals a header link takes that header's text as
                        // its name prefix. Otherwise the prefix from the previous match, or from
                        // the last header read above, carries over. For example, a header "Line A"
                        // linking to an episode names it and the episodes after it "Line A -
                        // <text>" until another header link matches.
                        foreach (KeyValuePair<string, string> item in episodePlayList)
                        {
                            if (item.Value == href)
                            {
                                lastText = item.Key;
                            }

                        }
                        playName = lastText + " - ";

                        playName += text;
                        episodeTitle.Add(playName);
                        episodeUrls.Add(href);
                    }

                    // A list whose first title lacks "第01集" is reversed, so titles listed 03, 02,
                    // 01 are stored as 01, 02, 03.
                    if (episodeTitle.Count > 0 && episodeTitle[0].IndexOf("第01集") == -1)
                    {
                        episodeTitle.Reverse();
                        episodeUrls.Reverse();
                    }

                    // Repeated names get the same "(n)" suffix scheme used in
                    // GetDubbedAnimeDramaPage, with the counter reset for each outer pass.
                    for (int i = 0; i < episodeTitle.Count; i++)
                    {
                        if (currentDrama.dramaEpisodes.ContainsKey(episodeTitle[i]))
                        {
                            episodeTitle[i] += "(" + episodeCount + ")";
                            episodeCount++;
                        }

                        currentDrama.dramaEpisodes.Add(episodeTitle[i], episodeUrls[i]);

                    }

                }

            }

            //Load Drama Page
            if (loadDramaPage)
            {
                LoadDrama(currentDrama);
            }
            else
            {
                //Is Home Page Drama
                AddRecentDrama(CurrentURL, false);
            }
        }

        /// <summary>
        /// Searches by fetching pages 1 to 3 in sequence. It shows the results after the third
        /// page, or at the first page that fails.
        /// </summary>
        public async void SearchTokensite(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            if (url == "")
                return;

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            try
            {
                // The page URL is url + keyword + "-p-<n>.html". For example, keyword "abc" on
                // page 2 gives url + "abc-p-2.html".
                html = await client.GetStringAsync(url + keyword + "-p-" + currentPage + ".html");
            }
            catch
            {
                // On a failed request the current results are shown right away, and paging stops.
                LoadAllDramaPage(dramas, "", 1, 1);
                return;
            }

            if (html != "")
            {
                //Load Main page
                while (html.IndexOf("vod-read") > -1)
                {
                    // Each result is read as link, title, image and then latest-episode label. The
                    // title runs up to the " 線上看" marker.
                    Drama drama = new Drama();
                    drama.dramaLink = domain + "/vod-read" + GetInnerHTML(ref html, "/vod-read", "\"");
                    drama.dramaTitle = GetInnerHTML(ref html, "title=\"", " 線上看");
                    // A title holding < or > ends the scan of this page, keeping the results found
                    // so far.
                    if (drama.dramaTitle.IndexOf("<") > -1 || drama.dramaTitle.IndexOf(">") > -1)
                        break;
                    // Image paths on this site are relative and get the domain prefix, unlike the
                    // Riju97 listing.
                    drama.dramaImg = domain + GetInnerHTML(ref html, "data-original=\"", "\"");

                    drama.latestUpdatedEpisode = GetInnerHTML(ref html, "class=\"video-grade\" style=\"width:50%;right:0;\">", "</span>");

                    // Only the ref effect of this read on html matters. It uses the drama's own
                    // title as the start marker and reads up to the end of the list item.
                    string title = GetInnerHTML(ref html, drama.dramaTitle, "</li>");

                    // Search removes duplicates only against the passed list, not this.dramas, so
                    // results already on the home list still appear.
                    if (dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                    {
                        dramas.Add(drama);
                    }
                }
            }

            // Paging stops after page 3 whatever the results. Starting from currentPage 1, the
            // chain fetches pages 1, 2 and 3.
            if (currentPage == 3)
            {
                LoadAllDramaPage(dramas, "", 1, 1);
            }
            else
            {
                currentPage++;

                SearchTokensite(dramas, url, keyword, currentPage);
            }

        }

        /// <summary>
        /// Builds a Tokensite list-select URL for one page, adds each new card to dramas, and pages
        /// on like GetRiju97MainPage. When firstTime is set and the current year yields nothing, it
        /// retries once with the previous year.
        /// </summary>
        public async void GetTokensiteListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1,
            string Year = "", string DramaType = "", string Country = "", string ListType = "", string Sorting = "1", bool loadPage = true,
            bool firstTime = false)
        {
            if (url == "")
                return;

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            try
            {
                // url is extended into the list-select path: ListType fills id, Country fills area
                // and Year fills year. The other segments stay empty, and the order is fixed to
                // addtime. For example, ListType "2" with no country or year on page 1 gives url +
                // "/list-select-id-2-type--area--year--star--state--order-addtime-p-1.html".
                url += "/list-select-";
                string id = "id-" + ListType;
                string type = "type-";
                string area = "area-" + Country;
                string year = "year-" + Year;
                string star = "star-";
                string state = "state-";
                string order = "order-addtime";
                string currentP = "p-" + CurrentPageNum;
                url += id + "-" + type + "-" + area + "-" + year + "-" + star + "-" + state + "-" + order + "-" + currentP + ".html";
                
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
                // Unlike the Riju97 and Duboku listings, a failed request here returns at once, so
                // the chain ends without any loader call.
                return;
            }

            if (html != "")
            {
                //Load Main page
                while (html.IndexOf("/vod-read") > -1)
                {
                    // "/vod-read" is both the loop test and the start of the link read, so each
                    // pass begins at the next card's link.
                    Drama drama = new Drama();
                    drama.dramaLink = domain + "/vod-read" + GetInnerHTML(ref html, "/vod-read", "\"");
                    drama.dramaTitle = GetInnerHTML(ref html, "title=\"", " 線上看");
                    drama.dramaImg = domain + GetInnerHTML(ref html, "data-original=\"", "\"");

                    drama.latestUpdatedEpisode = GetInnerHTML(ref html, "class=\"video-grade\" style=\"width:50%;right:0;\">", "</span>");

                    string title = GetInnerHTML(ref html, drama.dramaTitle, "</li>");

                    // Duplicates are checked against this.dramas, the same rule as in
                    // GetRiju97MainPage.
                    if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                    {
                        dramas.Add(drama);
                        if (loadPage == false)
                            this.dramas.Add(drama);
                    }
                }
            }

            CurrentPageNum++;

            // On the first call only, if nothing was found and Year equals GetCurrentYear(), the
            // same page is fetched again for the previous year. The decrement undoes the increment
            // above, and passing firstTime false keeps the retry to one attempt.
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum -= 1;
                // Later pages are requested from domain, not url, because url was overwritten
                // above with this page's full address. Each call rebuilds the list-select path
                // from domain.
                GetTokensiteListingPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
            }
            else
            {
                // Same page-limit and no-new-items rule as GetRiju97MainPage, with domain as the
                // base for the next calls and the loaders.
                if (TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1)
                {
                    if (currentDramaNum < dramas.Count)
                    {
                        GetTokensiteListingPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
                    }
                    else
                    {
                        if (loadPage)
                            LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                        else
                            LoadAllDramaPageDynamically(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                }
                else
                {
                    if (loadPage)
                        LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    else
                        LoadAllDramaPageDynamically(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
            }
        }

        /// <summary>
        /// Scrapes a Tokensite detail page, naming each episode after the tab that heads its play
        /// list. A failed or empty fetch leaves currentDrama unchanged and calls neither LoadDrama
        /// nor AddRecentDrama.
        /// </summary>
        public async void GetTokensiteDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (html != "")
            {
                string showtype = GetInnerHTML(ref html, "泰劇", "</a>");
                // The image path is relative and gets the domain prefix.
                string imgUrl = domain + GetInnerHTML(ref html, "<img src=\"", "\"");
                string title = GetInnerHTML(ref html, "<h2>", "<small>");
                string desc = GetInnerHTML(ref html, "劇情：</label>", "<");

                currentDrama = new Drama();
                // Every "線上看" is removed from the title before trimming.
                currentDrama.dramaTitle = title.Replace("線上看", "").Trim();
                currentDrama.dramaImg = imgUrl;
                currentDrama.dramaDesc = desc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.tokensite.channelType;

                int playList = 0;

                // All tab names are collected before any list is read, so the nth play list below
                // is labelled with the nth tab name.
                List<string> episodeNameList = new List<string>();
                while (html.IndexOf("vod-play-") > -1)
                {
                    string episodeName = "";
                    while (html.IndexOf("data-toggle=\"tab\">") > -1)
                    {
                        episodeName = GetInnerHTML(ref html, "data-toggle=\"tab\">", "</a>");
                        episodeNameList.Add(episodeName);
                    }

                    int episodeCount = 1;

                    while (html.IndexOf("<ul class=\"detail-play-list") > -1)
                    {
                        List<string> episodeTitle = new List<string>();
                        List<string> episodeUrls = new List<string>();

                        // Each play list is cut out as its own string and scanned separately, so
                        // link reads stay within that list.
                        string detailPlaylist = GetInnerHTML(ref html, "<ul class=\"detail-play-list", "</ul>");
                        while (detailPlaylist.IndexOf("vod-play-") > -1)
                        {
                            string href = domain + "/vod-play-" + GetInnerHTML(ref detailPlaylist, "vod-play-", "\"");
                            string text = GetInnerHTML(ref detailPlaylist, ">", "<");
                            string playName = "";
                            playName = episodeNameList[playList] + " - ";

                            playName += text;
                            episodeTitle.Add(playName);
                            episodeUrls.Add(href);
                        }

                        // Advanced once per list, even for an empty one, so lists and tab names
                        // stay in step.
                        playList++;

                        if (episodeTitle.Count > 0 && (episodeTitle[0].IndexOf("01") == -1 && episodeTitle[0].IndexOf("第1集") == -1))
                        {
                            episodeTitle.Reverse();
                            episodeUrls.Reverse();
                        }

                        // episodeCount is shared by all lists in this pass. A name already stored,
                        // even by an earlier list, gets "(1)", and the next repeat gets "(2)".
                        for (int i = 0; i < episodeTitle.Count; i++)
                        {
                            if (currentDrama.dramaEpisodes.ContainsKey(episodeTitle[i]))
                            {
                                episodeTitle[i] += "(" + episodeCount + ")";
                                episodeCount++;
                            }

                            currentDrama.dramaEpisodes.Add(episodeTitle[i], episodeUrls[i]);

                        }
                    }

                }

                //Load Drama Page
                if (loadDramaPage)
                {
                    // This step sits inside the html check, so it runs only after a page has been
                    // parsed.
                    LoadDrama(currentDrama);
                }
                else
                {
                    //Is Home Page Drama
                    AddRecentDrama(CurrentURL, false);
                }
            }

        }

        /// <summary>
        /// Pages through a Duboku listing whose URL holds a dash placeholder. De-duplication
        /// against this.dramas, paging and the one-time previous-year retry work as in
        /// GetTokensiteListingPage, but later pages reuse the original url.
        /// </summary>
        public async void GetDubokuListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", bool loadPage = true,
            bool firstTime = false)
        {
            if (url == "")
                return;

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            // A failed request leaves html empty, which ends paging below as a page with no new
            // items.
            try
            {
                // Two placeholder forms are accepted: 11 dashes, or, when those are missing, 10
                // dashes with replacements one dash shorter. Page 3 with no filters gives
                // "--------3---" with the 11-dash form and "-------3---" with the 10-dash form.
                string placeHolder = "-----------";
                string replacement = "--------";
                string replacement2 = "---";

                if (url.IndexOf(placeHolder) == -1)
                {
                    placeHolder = "----------";
                    replacement = "-------";
                    replacement2 = "--";
                }

                if (Year != "" && DramaType == "")
                    html = await client.GetStringAsync(url.Replace(placeHolder, replacement + CurrentPageNum + "---" + Year));
                else if (Year == "" && DramaType != "")
                    html = await client.GetStringAsync(url.Replace(placeHolder, replacement2 + DramaType + "-----" + CurrentPageNum + "---"));
                else if (Year != "" && DramaType != "")
                    html = await client.GetStringAsync(url.Replace(placeHolder, replacement2 + DramaType + "-----" + CurrentPageNum + "---" + Year));
                else if (Year == "" && DramaType == "")
                    html = await client.GetStringAsync(url.Replace(placeHolder, replacement + CurrentPageNum + "---"));
            }
            catch (Exception)
            {
            }

            // A page containing the "没有找到您想要的结果哦" marker is handled like an empty one and adds
            // nothing.
            if (html != "" && html.IndexOf("没有找到您想要的结果哦") == -1)
            {
                //Load Main page
                while (html.IndexOf("lazyload\" href=\"") > -1)
                {
                    Drama drama = new Drama();
                    // Links are prefixed with DramaConfig.duboku.dramaPageDomain, not this page's
                    // domain, so listing and detail pages can be on different hosts.
                    drama.dramaLink = DramaConfig.duboku.dramaPageDomain + GetInnerHTML(ref html, "lazyload\" href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref html, "title=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref html, "data-original=\"", "\"");

                    drama.latestUpdatedEpisode = GetInnerHTML(ref html, "pic-text text-right\">", "<");

                    if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                    {
                        dramas.Add(drama);
                        if (loadPage == false)
                            this.dramas.Add(drama);
                    }

                }
            }

            CurrentPageNum++;

            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum -= 1;
                // Unlike the Tokensite listing, the retry keeps the original url, and its
                // placeholder is filled again with the new year.
                GetDubokuListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, loadPage, false);
            }
            else
            {
                if (TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1)
                {
                    if (currentDramaNum < dramas.Count)
                    {
                        GetDubokuListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, loadPage, false);
                    }
                    else
                    {
                        if (loadPage)
                            LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                        else
                            LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                    }
                }
                else
                {
                    if (loadPage)
                        LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                    else
                        LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                }
            }
        }

        /// <summary>
        /// Scrapes a Duboku detail page, including its date and actors. A failed or empty fetch
        /// leaves currentDrama unchanged and skips the load step.
        /// </summary>
        public async void GetDubokuDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (html != "")
            {
                string imgUrl = GetInnerHTML(ref html, "data-original=\"", "\"");
                string title = GetInnerHTML(ref html, "<h1 class=\"title\">", "<");
                // The year is narrowed in two steps. First comes the segment after "年份：" up to
                // "a>", then the link text inside it. The second read works on date, which leaves
                // html untouched.
                string date = GetInnerHTML(ref html, "年份：", "a>");
                date = GetInnerHTML(ref date, ".html\">", "<");
                string actors = GetInnerHTML(ref html, "主演：</span>", "</p>");
                actors = RemoveAllHTMLTags(actors, "&nbsp;", ", ");
                string sketch = GetInnerHTML(ref html, "<span class=\"sketch content\">", "</span>");

                // The description is taken from the first <p> after the sketch span.
                string desc = GetInnerHTML(ref html, "<p>", "</p>");

                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = imgUrl;
                currentDrama.dramaDesc = desc;
                currentDrama.dramaLink = url;
                currentDrama.dramaActors = actors;
                currentDrama.dramaDate = date;
                currentDrama.channelType = DramaConfig.duboku.channelType;

                // The inner loop takes every /vodplay/ link, so this outer loop finishes in one
                // pass.
                while (html.IndexOf("/vodplay/") > -1)
                {

                    List<string> episodeTitle = new List<string>();
                    List<string> episodeUrls = new List<string>();
                    while (html.IndexOf("/vodplay/") > -1)
                    {
                        string href = domain + "/vodplay/" + GetInnerHTML(ref html, "/vodplay/", "\"");
                        string text = GetInnerHTML(ref html, ">", "<");
                        
                        episodeTitle.Add(text);
                        episodeUrls.Add(href);
                    }

                    // Repeats get "-n", with n starting at 2 and shared by all repeats: "Ep 1"
                    // three times becomes "Ep 1", "Ep 1-2", "Ep 1-3". Titles are not reversed
                    // here, so page order is kept.
                    int episodeCount = 1;
                    for (int i = 0; i < episodeTitle.Count; i++)
                    {
                        if (currentDrama.dramaEpisodes.ContainsKey(episodeTitle[i]) == false)
                        {
                            currentDrama.dramaEpisodes.Add(episodeTitle[i], episodeUrls[i]);
                        }
                        else
                        {
                            episodeCount++;
                            currentDrama.dramaEpisodes.Add(episodeTitle[i] + "-"+ episodeCount, episodeUrls[i]);
                            
                        }

                    }

                }

                //Load Drama Page
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {
                    //Is Home Page Drama
                    AddRecentDrama(CurrentURL, false);
                }
            }
        }

        /// <summary>
        /// Searches Duboku over pages 1 to 10 in sequence. A failed request shows the results
        /// gathered so far at once and stops the chain.
        /// </summary>
        public async void SearchDuboku(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            if (url == "")
                return;

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            try
            {
                // url is a template: every "keyword" is replaced by the search term, then every
                // "page" by the page number.
                html = await client.GetStringAsync(url.Replace("keyword", keyword).Replace("page", currentPage+""));
            }
            catch
            {
                LoadAllDramaPage(dramas, "", 1, 1);
                return;
            }

            if (html != "")
            {
                //Load Main page
                while (html.IndexOf("href=\"/voddetail") > -1)
                {
                    // Fields are read as image, latest-episode label, link and then title, so the
                    // title is the first text after the link.
                    Drama drama = new Drama();
                    drama.dramaImg = GetInnerHTML(ref html, "data-original=\"", "\"");

                    drama.latestUpdatedEpisode = GetInnerHTML(ref html, "class=\"pic-text text-right\">", "<");

                    string linkUrl = GetInnerHTML(ref html, "href=\"/voddetail", "\"");
                    drama.dramaLink = domain + "/voddetail" + linkUrl;

                    drama.dramaTitle = GetInnerHTML(ref html, ">", "<");

                    // As in SearchTokensite, duplicates are checked only against the passed list.
                    if (dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                    {
                        dramas.Add(drama);
                    }
                }
            }

            // After page 10 the list is shown. Before that, the next page is requested even when
            // this one added nothing.
            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "", 1, 1);
            }
            else
            {
                currentPage++;

                SearchDuboku(dramas, url, keyword, currentPage);
            }

        }

        /// <summary>
        /// Pages through a Kantv listing with "?p=" paging and an optional year path segment.
        /// De-duplication against this.dramas and the paging rule match GetRiju97MainPage.
        /// </summary>
        public async void GetKantvListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "",
            bool loadPage = true)
        {
            if (url == "")
                return;

            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            try
            {
                // The year is appended straight onto url. With Year "Y" on page 2 the request is
                // url + "Y/?p=2"; without a year it is url + "?p=2".
                string year = Year != "" ? Year + "/" : "";

                string page = "?p=" + CurrentPageNum;

                html = await client.GetStringAsync(url + year + page);
            }
            catch (Exception)
            {
            }

            if (html != "")
            {
                //Load Main page
                while (html.IndexOf("/hanju/detail/") > -1)
                {
                    Drama drama = new Drama();
                    drama.dramaLink = domain + "/hanju/detail/" + GetInnerHTML(ref html, "/hanju/detail/", "\"");
                    drama.dramaTitle = GetInnerHTML(ref html, "title=\"", "\"");

                    // An entry whose title contains "本周" is skipped after its link and title have
                    // been read. The next pass starts past it, and it is never added.
                    if (drama.dramaTitle.IndexOf("本周") > -1)
                        continue;

                    drama.dramaImg = GetInnerHTML(ref html, "<img src=\"", "\"");

                    // Two abstract reads are made. The first result goes into extra. The
                    // latest-episode label comes from the following abstract, cut at "[" and
                    // trimmed.
                    string extra = GetInnerHTML(ref html, "abstract\">", "<");
                    drama.latestUpdatedEpisode = GetInnerHTML(ref html, "abstract\">", "[").Trim();

                    if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                    {
                        dramas.Add(drama);
                        if (loadPage == false)
                            this.dramas.Add(drama);
                    }

                }
            }

            CurrentPageNum++;
            // Same page-limit and no-new-items rule as GetRiju97MainPage.
            if (TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1)
            {
                if (currentDramaNum < dramas.Count)
                {
                    GetKantvListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, loadPage);
                }
                else
                {
                    if (loadPage)
                        LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                    else
                        LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                }
            }
            else
            {
                if (loadPage)
                    LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
                else
                    LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
            }
        }

        /// <summary>
        /// Scrapes a Kantv detail page. Episodes come from article-category-list blocks and are
        /// stored in reverse page order. A failed or empty fetch skips the load step.
        /// </summary>
        public async void GetKantvDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (html != "")
            {
                // When the <h1> read comes back empty, the title is taken from the "【剧名】" field
                // instead.
                string title = GetInnerHTML(ref html, "<h1>", "</h1>");
                if (title == "")
                {
                    title = GetInnerHTML(ref html, "【剧名】", "<");
                }
                // Date, actors and description are each read from their bracketed labels up to the
                // next tag, in page order.
                string date = GetInnerHTML(ref html, "【首播】", "<");
                string actors = GetInnerHTML(ref html, "【主演】", "<");
                string desc = GetInnerHTML(ref html, "【简介】", "<");
                string imgUrl = GetInnerHTML(ref html, "<img src=\"", "\"");

                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = imgUrl;
                currentDrama.dramaDesc = desc;
                currentDrama.dramaLink = url;
                currentDrama.dramaActors = actors;
                currentDrama.dramaDate = date;
                currentDrama.channelType = DramaConfig.kantv.channelType;

                while (html.IndexOf("/hanju/play/") > -1)
                {

                    List<string> episodeTitle = new List<string>();
                    List<string> episodeUrls = new List<string>();
                    // Each block is cut out and scanned on its own. Its links are relative and get
                    // the domain prefix.
                    string div = GetInnerHTML(ref html, "<div class=\"article-category-list\">", "</div>");
                    while (div.IndexOf("/hanju/play/") > -1)
                    {
                        string href = domain + GetInnerHTML(ref div, "<a href=\"", "\"");
                        string text = GetInnerHTML(ref div, ">", "<");

                        episodeTitle.Add(text);
                        episodeUrls.Add(href);
                    }
                    // Every block is reversed unconditionally, unlike the Riju97 and Tokensite
                    // parsers, which first check the first title.
                    episodeTitle.Reverse();
                    episodeUrls.Reverse();
                    for (int i = 0; i < episodeTitle.Count; i++)
                    {
                        // A repeated title is dropped rather than renamed, so the first occurrence
                        // after reversal keeps its link.
                        if (currentDrama.dramaEpisodes.ContainsKey(episodeTitle[i]) == false)
                        {
                            currentDrama.dramaEpisodes.Add(episodeTitle[i], episodeUrls[i]);
                        }

                    }

                }

                //Load Drama Page
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {
                    //Is Home Page Drama
                    AddRecentDrama(CurrentURL, false);
                }
            }
        }

        /// <summary>
        /// Fills currentDrama.dramaEpisodeSources with the source links from a play page. A failed
        /// or empty fetch, or a null currentDrama, leaves the existing map as it was.
        /// </summary>
        public async void GetKantvVideoSrc(string url)
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            string domain = GetDomain(url);
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (html != ""&& currentDrama!=null)
            {
                // The map is replaced with a new one before parsing, so sources from an earlier
                // episode are dropped.
                currentDrama.dramaEpisodeSources = new Dictionary<string, string>();
                int sourceCount = 1;
                while (html.IndexOf("data-url=\"") > -1)
                {
                    // Each source is a data-url attribute, prefixed with the domain, followed by
                    // its label text.
                    string srcUrl = domain + GetInnerHTML(ref html, "data-url=\"", "\"");
                    string srcTitle = GetInnerHTML(ref html, ">", "<");
                    string finalTitle = srcTitle;

                    // adding more detail to duplicated source title
                    while (currentDrama.dramaEpisodeSources.ContainsKey(finalTitle))
                    {
                        // Numbering starts at 2 and is reset after every add, so "HD" three times
                        // gives "HD", "HD-2", "HD-3".
                        sourceCount++;
                        finalTitle = srcTitle + "-" + sourceCount;

                    }

                    currentDrama.dramaEpisodeSources.Add(finalTitle, srcUrl);
                    sourceCount = 1;

                }


            }
        }

        /// <summary>
        /// Lists currentDrama's video sources in a dialog and switches to the chosen one through
        /// ChangeVideoSource. When there are no sources, a toast is shown instead.
        /// </summary>
        public void ShowVideoSourcePopup()
        {
            if (currentDrama != null && currentDrama.dramaEpisodeSources.Count > 0)
            {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
                List<string> sourceNames = new List<string>();

                // The handler captures sourceNames, which is filled below before the dialog is
                // shown. So e.Which indexes the same names, in the same order, as the array given
                // to SetItems.
                EventHandler<DialogClickEventArgs> dialogEventHandler = (s, e) =>
                {
                    ChangeVideoSource(sourceNames[e.Which]);
                };

                foreach (var item in currentDrama.dramaEpisodeSources)
                {
                    sourceNames.Add(item.Key);
                }

                builder.SetItems(sourceNames.ToArray(), dialogEventHandler);

                Android.App.AlertDialog alert = builder.Create();

                // Cancelling the dialog is handled by Alert_CancelEvent.
                alert.CancelEvent += Alert_CancelEvent;

                // The title names the current source, or the first listed one when
                // dramaEpisodeSource is empty. Both fixed parts of the title go through Translate.
                alert.SetTitle(Translate("Playing: ") + (currentDrama.dramaEpisodeSource == "" ? sourceNames[0] : currentDrama.dramaEpisodeSource) + Translate(" | Select Video Source:"));

                alert.Show();
            }
            else
            {
                ShowToast("No other video source", true, true);
            }
        }

    }
}
