/*
 * Builds the home page from a local HTML file and scrapes several video websites into Drama
 * objects for the partial MainActivity. ShowHomePage translates the HTML, patches it with
 * JavaScript hooks into window.local_obj and loads it. HomepagePostMod then adjusts the loaded
 * page and either follows the pending navTo target or loads channels. Each site has listing,
 * search and detail scrapers that fetch a page with HttpClient, turn any failure into an empty
 * string, and walk the text with GetInnerHTML, which takes the content by ref so each search
 * starts after the last. Listing and search methods call themselves page by page and finish with
 * LoadAllDramaPage or LoadAllDramaPageDynamically; detail scrapers fill the currentDrama field and
 * either open it with LoadDrama or record it with AddRecentDrama.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.App;
using Android.App.Roles;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text.Format;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Com.Adcolony.Sdk;
using Com.Google.Android.Gms.Ads;
using Com.Google.Android.Gms.Ads.Interstitial;
using Com.Google.Android.Gms.Ads.Rewarded;
using Com.Google.Android.Gms.Common.Apis;

using Java.Interop;
using Java.Lang;
using Java.Net;
using Java.Util;
using Java.Util.Concurrent;
using Java.Util.Zip;
using Xamarin.Essentials;
using Exception = System.Exception;

namespace SymeLio
{
    /// <summary>
    /// Defiens the entry activate from Android UI to C# for TV based application
    /// </summary>
    public partial class MainActivity : Android.Support.V7.App.AppCompatActivity
    {
        #region HOMEPAGE

        /// <summary>
        /// Set up homepage for application by sending webview to navigate local HTML file
        /// Ensure JS snippet is attached to allow execute of C# code from JS
        /// </summary>
        public void ShowHomePage()
        {

            // Translation runs first, so every later Replace, including the JavaScript injection,
            // works on the translated text rather than on the raw file.
            var HtmlContent = Translate(GetFileContent(homepageHTML));

            // attach js to html content to allow web content switch panel action to native code
            HtmlContent = AttachJsHomepage(HtmlContent);

            // if device is mobile, change layout
            if (isMobile())
            {
                // The mobile layout is made by plain text substitution of CSS declarations, so
                // each pattern must match the stylesheet exactly, spacing and semicolon included;
                // a declaration written any other way keeps its original size.
                HtmlContent = HtmlContent.Replace("margin-bottom: 20px;", "");
                HtmlContent = HtmlContent.Replace("font-size: 16px;", "font-size: 12px;");
                HtmlContent = HtmlContent.Replace("font-size: 20px;", "font-size: 12px;");
                HtmlContent = HtmlContent.Replace("scale(1);", "scale(0.65);");
                // Order matters here: "height: 100px;" is a substring of "min-height: 100px;", so
                // the min-height rule has to be rewritten before the plain height rule below, or
                // the shorter pattern would change part of the longer one first.
                HtmlContent = HtmlContent.Replace("min-height: 100px;", "min-height: 80px;");
                // For the same reason min-width is rewritten before the plain width rule, because
                // "width: 100px;" also occurs inside "min-width: 100px;".
                HtmlContent = HtmlContent.Replace("min-width: 100px;", "min-width: 80px;");
                HtmlContent = HtmlContent.Replace("min-height: 100px;", "min-height: 80px;");
                HtmlContent = HtmlContent.Replace("width: 100px;", "width: 80px;");
                // By this point the min-height declarations already read 80px, so only
                // declarations still ending in "height: 100px;" match.
                HtmlContent = HtmlContent.Replace("height: 100px;", "height:80px;");
                HtmlContent = HtmlContent.Replace("margin: 20px;", "margin: 10px;");
            }

            // The page is loaded only after every substitution; later changes to the live page go
            // through EvaluateJavascript in HomepagePostMod.
            LoadHTML(HtmlContent, 2);
        }

        /// <summary>
        /// Adds bridge calls by rewriting the closing quote after each known nav name, e.g.
        /// "nav-home" followed by a quote becomes the same text plus
        /// onclick="window.local_obj.navMenu('home');". A name must be followed directly by a
        /// double quote to match, so single-quoted values or longer names such as "nav-home-x" are
        /// left alone, and every matching occurrence gets the handler.
        /// </summary>
        private string AttachJsHomepage(string PageContent)
        {
            // Empty onclick attributes are removed first so an element does not end up carrying
            // both an empty onclick and an injected one.
            PageContent = PageContent.Replace("onclick=\"\"", "");
            // Menu entries react to click only; each passes its short code as the single argument
            // of navMenu.
            PageContent = PageContent.Replace("nav-home\"", "nav-home\" onclick=\"window.local_obj.navMenu('home');\" ");
            PageContent = PageContent.Replace("nav-channel\"", "nav-channel\" onclick=\"window.local_obj.navMenu('chnl');\" ");
            PageContent = PageContent.Replace("nav-viewed\"", "nav-viewed\" onclick=\"window.local_obj.navMenu('vd');\" ");
            PageContent = PageContent.Replace("nav-fav\"", "nav-fav\" onclick=\"window.local_obj.navMenu('fav');\" ");
            PageContent = PageContent.Replace("nav-search\"", "nav-search\" onclick=\"window.local_obj.navMenu('srch');\" ");
            PageContent = PageContent.Replace("nav-setting\"", "nav-setting\" onclick=\"window.local_obj.navMenu('stg');\" ");
            PageContent = PageContent.Replace("nav-about\"", "nav-about\" onclick=\"window.local_obj.navMenu('abt');\" ");

            // Video-type entries call navVideoType on focus as well as on click, so moving focus
            // onto an entry with a remote or keyboard switches the type without pressing it.
            PageContent = PageContent.Replace("nav-live-tv\"", "nav-live-tv\" onclick=\"window.local_obj.navVideoType('live-tv');\" onfocus=\"window.local_obj.navVideoType('live-tv');\"");
            PageContent = PageContent.Replace("nav-drama\"", "nav-drama\" onclick=\"window.local_obj.navVideoType('drama');\" onfocus=\"window.local_obj.navVideoType('drama');\"");
            PageContent = PageContent.Replace("nav-anime\"", "nav-anime\" onclick=\"window.local_obj.navVideoType('anime');\" onfocus=\"window.local_obj.navVideoType('anime');\"");
            PageContent = PageContent.Replace("nav-movie\"", "nav-movie\" onclick=\"window.local_obj.navVideoType('movie');\" onfocus=\"window.local_obj.navVideoType('movie');\"");
            PageContent = PageContent.Replace("nav-reality-show\"", "nav-reality-show\" onclick=\"window.local_obj.navVideoType('reality-show');\" onfocus=\"window.local_obj.navVideoType('reality-show');\" ");
            return PageContent;
        }

        /// <summary>
        /// Post WebView looad for homepage
        /// Focus any attribute will trigger the corresponding event on C#
        /// </summary>
        public async void HomepagePostMod()
        {
            // SetWebContentsDebuggingEnabled is a static WebView setting, so this turns remote
            // debugging off for every WebView in the app, not just this one.
            WebView.SetWebContentsDebuggingEnabled(false);
            ShowTitleControlbar(false);
            ShowTabletControl(false);

            HideNavigationbar();

            // callback js function on C# to resume
            HideHomeSubMenu(true);

            // This is async void: the caller returns at the await, and everything below runs about
            // one second after the calls above; an exception thrown after this point does not
            // reach the caller.
            await System.Threading.Tasks.Task.Delay(1000);
            // The translated title is spliced into a single-quoted JavaScript string, so the
            // translation must not contain a single quote or backslash for the statement to run.
            webView.EvaluateJavascript("document.title='" + Translate("Home") + "';", null);

            // Native focus goes to the WebView before the DOM focus call, so the first child of
            // nav-menu is the active element when key events arrive.
            webView.RequestFocus();
            webView.EvaluateJavascript("document.getElementById('nav-menu').firstElementChild.focus();", null);
            // Mobiles and tablets both lose the top margin of background-block; only mobiles also
            // get the narrower nav-menu below.
            if (isMobile() || isTablet())
            {
                webView.EvaluateJavascript("document.getElementById('background-block').style.marginTop='0px';", null);
            }

            if (isMobile())
            {
                webView.EvaluateJavascript("document.getElementById('nav-menu').style.width = '80%';", null);
            }

            // navTo holds a pending menu code; when set it replaces the default channel load and
            // is sent through the same navMenu bridge the injected onclick handlers use, inserted
            // into a quoted JavaScript string.
            if (navTo != "")
            {
                webView.EvaluateJavascript("window.local_obj.navMenu('" + navTo + "');", null); ;
            }
            else
            {
                LoadHomepageChannels();
            }

            // Cleared after each use so a later homepage load falls back to LoadHomepageChannels
            // unless navTo is set again.
            navTo = "";
        }
        public string GetLocalNavSourceJson()
        {
            // Returns the raw file text with no translation, unlike the homepage HTML.
            return GetFileContent(homepageNavSourceJson);
        }
        public DateTime GetJsonDate(string content)
        {
            // Reads the value of the first updatedTime key by text search, not JSON parsing: the
            // text after `updatedTime": "` up to the next quote. DateTime.Parse uses the current
            // culture and throws FormatException if that text is not a date. Passing the parameter
            // by ref changes only this method's copy, so the caller's string is untouched.
            return DateTime.Parse(GetInnerHTML(ref content, "updatedTime\": \"", "\""));
        }
        public int GetJsonVersionNumber(string content)
        {
            int retVal;
            // Example: `"version": "7"` gives 7; text that is not a whole number, such as "1.2",
            // makes TryParse fail and leaves retVal at 0.
            Int32.TryParse( GetInnerHTML(ref content, "version\": \"", "\""), out retVal);
            return retVal;
        }
        #endregion

        #region PARSER METHODS FOR EACH CHANNEL TYPE

        #region OLEVOD (https://japan.olevod.com) (http://250.olevod.com)

        /// <summary>
        /// Parse details for a particular drama from listing (from each website)
        /// </summary>
        /// <param name="url"></param>
        /// <param name="loadDramaPage"></param>
        public async void GetOlevodDramaPage(string url, bool loadDramaPage = true)
        {
            // The client is disposed when the method ends. Any failure in the fetch below is
            // swallowed, which leaves content empty and makes the method do nothing further.
            using var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);
            try
            {
                content = await client.GetStringAsync(url);

            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                #region DRAMA TITLE & DESCRIPTION
                // The call serves to move content past the detail_list marker, so the title, image
                // and description searches that follow start inside that block rather than at the
                // top of the page.
                var detailsTag = GetInnerHTML(ref content, "detail_list", ">");
                var dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                var dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");

                // Relative image paths get the site domain prefixed; any value containing "http"
                // anywhere is kept as it is.
                if (dramaImg.IndexOf("http") == -1)
                {
                    dramaImg = domain + dramaImg;
                }

                var dramaDesc = GetInnerHTML(ref content, "content_desc context clearfix\"><span>", "</span>");

                #endregion

                // The result replaces the shared currentDrama field; LoadDrama below receives this
                // same object.
                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.olevod.channelType;

                #region RETRIEVE EPISODES DETAILS

                // Skipping to content_playlist keeps links that appear earlier on the page out of
                // the episode list.
                var episodeTag = GetInnerHTML(ref content, "content_playlist", ">");
                List<string> episodeTitles = new List<string>();
                List<string> episodeLinks = new List<string>();
                // The loop ends only when no "vod/play" text remains; each pass consumes at least
                // the next href through GetInnerHTML, so script links, repeats and links outside
                // vod/play/ are skipped while the scan still moves forward.
                while (content.IndexOf("vod/play") > -1)
                {
                    var episodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    // Script placeholder links and repeated links are dropped; repeats are
                    // compared after the domain prefix has been added.
                    if (episodeLink != (domain + "javascript:void(0);") && episodeLink != (domain + "javascript:;") && !episodeLinks.Contains(episodeLink))
                    {
                        // continue is reached only after the href was already consumed, so this
                        // skip cannot stall the loop.
                        if (episodeLink.IndexOf("vod/play/") == -1)
                        {
                            continue;
                        }
                        // This call moves content to the end of the anchor's opening tag, so the
                        // title read next is the link text and not an attribute.
                        var episodeClass = GetInnerHTML(ref content, "class", ">");
                        var episodeTitle = GetInnerHTML(ref content, ">", "<");
                        episodeTitles.Add(episodeTitle);
                        episodeLinks.Add(episodeLink);
                    }
                }

                // Episode keys are numbered by group: the counter starts at 1 and goes up when a
                // title repeats under the current number. Example: titles A, B, A, B give 1-A,
                // 1-B, 2-A, 2-B, so a page that lists the same episodes twice keeps both sets
                // apart. Titles and links were added in pairs, so the index lines them up.
                int episodeCount = 1;
                for (int itr = 0; itr < episodeTitles.Count; itr++)
                {

                    if (currentDrama.dramaEpisodes.ContainsKey(episodeCount + "-" + episodeTitles[itr]))
                    {
                        episodeCount++;
                    }
                    currentDrama.dramaEpisodes.Add(episodeCount + "-" + episodeTitles[itr], episodeLinks[itr]);
                }
                #endregion

                // With loadDramaPage false the drama is not shown; AddRecentDrama is called with
                // the CurrentURL field rather than with url.
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, false);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }
            }

        }

        /// <summary>
        /// Parse the search for Olevodtv type
        /// </summary>
        /// <param name="dramas"></param>
        /// <param name="url"></param>
        /// <param name="keyword"></param>
        /// <param name="currentPage"></param>
        public async void SearchOlevod(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            // Each call fetches one results page and then calls itself for the next, so from the
            // default start pages 1 to 10 are requested one after another before the collected
            // list goes to LoadAllDramaPage. A failed fetch only leaves that page empty; the chain
            // goes on.
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);

            try
            {
                // The keyword is substituted as given, with no URL encoding here.
                var formattedURL = url.Replace("{keyword}", keyword).Replace("{page}", currentPage.ToString());
                content = await client.GetStringAsync(formattedURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {

                while (content.IndexOf("vodlist_thumb lazyload") > -1)
                {
                    Drama d = new Drama();
                    d.dramaLink = domain + GetInnerHTML(ref content, "vodlist_thumb lazyload\" href=\"", "\"");
                    d.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    d.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    // The episode badge is taken only if "text_right\">" occurs within the next
                    // 100 characters, which keeps a later item's badge from being attached to this
                    // one; otherwise latestUpdatedEpisode keeps its default.
                    if (content.IndexOf("text_right\">") > -1 && content.IndexOf("text_right\">") < 100)
                    {
                        d.latestUpdatedEpisode = GetInnerHTML(ref content, "text_right\">", "<");
                    }
                    if (d.dramaImg.IndexOf("http") == -1)
                    {
                        d.dramaImg = domain + d.dramaImg;
                    }


                    //use a direct routine (Exists method) to check to drama object is existed
                    if (!this.dramas.Exists(d1 => d1.dramaLink == d.dramaLink))
                    {
                        // The duplicate check consults only the dramas field, not the list
                        // parameter being filled, so entries gathered earlier in this same search
                        // are not compared.
                        dramas.Add(d);
                    }
                }
            }

            // Starting from the default page 1, this test ends the chain after ten requests.
            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "");
            }
            else
            {
                // The recursive call is not awaited, but it starts only after this page has been
                // parsed, so requests still run one at a time.
                SearchOlevod(dramas, url, keyword, (currentPage + 1));
            }
        }
        #endregion

        #region TANGRENJIE (https://tangrenjie.tv)

        /// <summary>
        /// Retrieve listing page for Tangrenjie type website
        /// </summary>
        /// <param name="url"></param>
        /// <param name="dramas"></param>
        /// <param name="CurrentPageNum"></param>
        /// <param name="TotalPageNum"></param>
        public async void GetTangrenjieDramaListingPage(List<Drama> dramas, string url,
            int CurrentPageNum = 1,
            int TotalPageNum = 1,
            string Year = "",
            string DramaType = "",
            string Country = "",
            string ListType = "",
            string Sorting = "1",
            bool loadPage = true,
            bool firstTime = false)
        {
            // An empty url ends at once without any load call, so no listing page is shown.
            if (url == "")
            {
                return;
            }

            var client = new HttpClient(new newClientHandler());

            var content = "";
            // Count before this page is parsed; compared afterwards to tell whether the page added
            // any new drama.
            var currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                // Without a year the whole "/year/{year}" segment is removed, and this trimmed url
                // is what the recursive calls receive.
                if (Year == "")
                {
                    url = url.Replace("/year/{year}", "");
                }
                // Only country (as {area}), page, year and list type are substituted; DramaType
                // and Sorting are carried along to the recursive and final load calls.
                var refinedURL = url.Replace("{area}", Country).Replace("{page}", CurrentPageNum.ToString()).Replace("{year}", Year).Replace("{type}", ListType);
                content = await client.GetStringAsync(refinedURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                while (content.IndexOf("data-original=\"") > -1)
                {
                    Drama d = new Drama();
                    d.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    if (content.IndexOf("class=\"pic_text text_right\"><b>") != -1)
                    {
                        d.latestUpdatedEpisode = GetInnerHTML(ref content, "class=\"pic_text text_right\"><b>", "</b>");
                    }
                    // The order of these reads matters: each search starts where the previous
                    // match ended, so link and title are taken after the image.
                    d.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    d.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    if (d.dramaImg.IndexOf("http") == -1)
                    {
                        d.dramaImg = domain + d.dramaImg;
                    }

                    //use a direct routine (Exists method) to check to drama object is existed
                    if (!this.dramas.Exists(d1 => d1.dramaLink == d.dramaLink))
                    {
                        dramas.Add(d);
                        // With loadPage false each new entry is also added to the dramas field at
                        // once, so later pages in the same chain see it as already present;
                        // otherwise it only goes into the list passed along.
                        if (!loadPage)
                        {
                            /// load a new drama times
                            this.dramas.Add(d);
                            
                        }
                    }
                }
            }


            //first_time load pages
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                //if there is no data level previous year, let user select previous year instead of current year
                Year = (System.DateTime.Now.Year - 1).ToString();
                // Example: a first call with Year equal to the current year that finds nothing
                // retries the same page with the previous year; firstTime is passed as false, so
                // this fallback happens at most once.
                GetTangrenjieDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);

            }
            else
            {
                // After page N the next number is N+1. The chain continues while TotalPageNum is 0
                // (no limit) or N+1 is at most TotalPageNum, and only if this page added a new
                // drama. Example: TotalPageNum 3, after page 3 CurrentPageNum is 4, 4 < 4 fails
                // and the list is loaded; with TotalPageNum 0 the chain stops at the first page
                // that adds nothing.
                CurrentPageNum++;
                if (TotalPageNum == 0 || CurrentPageNum < (TotalPageNum + 1))
                {
                    if (currentDramaNum < dramas.Count)
                    {
                        GetTangrenjieDramaListingPage(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage);
                    }
                    else
                    {
                        // The load calls receive the next page number, not the number of the page
                        // just fetched.
                        if (loadPage)
                        {
                            LoadAllDramaPage(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                        }
                        else
                        {
                            LoadAllDramaPageDynamically(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                        }
                    }
                }
                else
                {
                    if (loadPage)
                    {
                        LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                    else
                    {
                        LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                }
            }
        }

        /// <summary>
        /// Process drama page for Tangrunjie
        /// </summary>
        /// <param name="url"></param>
        public async void GetTangrenjieDramaPage(string url, bool loadDramaPage = true)
        {
            // A failed fetch leaves content empty and the method does nothing.
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);
            try
            {
                content = await client.GetStringAsync(url);

            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                #region DRAMA TITLE & DESCRIPTION
                // Actors are read first because every later GetInnerHTML call moves content
                // forward past this label; the text runs to the next double quote and then has the
                // site's name text removed. With no label the actors stay empty.
                var dramaActor = content.IndexOf("主演:") > -1 ? GetInnerHTML(ref content, "主演:", "\"") : "";
                dramaActor = dramaActor.Replace("唐人街影院-海外华人影视网站-在线高清播放", "");
                var detailsTag = GetInnerHTML(ref content, "detail_list", ">");
                var dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                var dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                if (dramaImg.IndexOf("http") == -1)
                {
                    dramaImg = domain + dramaImg;
                }
                var dramaDesc = "";
                // The description is taken only when this exact heading markup is present; escaped
                // non-breaking spaces are removed and RemoveTags strips the markup, leaving plain
                // text.
                if (content.IndexOf("<section><h2>剧情介绍</h2>") > -1)
                {
                    dramaDesc = GetInnerHTML(ref content, "<section><h2>剧情介绍</h2>", "</section>");
                    dramaDesc = dramaDesc.Replace("&amp;nbsp;", "");
                    RemoveTags(ref dramaDesc, "<", ">");
                }


                #endregion

                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.dramaActors = dramaActor;
                currentDrama.channelType = DramaConfig.TangrenjieTV.channelType;

                #region RETRIEVE EPISODES DETAILS

                // Same episode walk as the Olevod parser, without the class skip before the link
                // text.
                var episodeTag = GetInnerHTML(ref content, "content_playlist", ">");
                List<string> episodeTitles = new List<string>();
                List<string> episodeLinks = new List<string>();
                while (content.IndexOf("vod/play") > -1)
                {
                    var episodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    if (episodeLink != (domain + "javascript:void(0);") && episodeLink != (domain + "javascript:;") && !episodeLinks.Contains(episodeLink))
                    {
                        if (episodeLink.IndexOf("vod/play/") == -1)
                        {
                            continue;
                        }
                        var episodeTitle = GetInnerHTML(ref content, ">", "<");
                        episodeTitles.Add(episodeTitle);
                        episodeLinks.Add(episodeLink);
                    }
                }

                // Same grouping as the Olevod parser: a repeated title moves to the next number,
                // e.g. A, A gives 1-A, 2-A.
                int episodeCount = 1;
                for (int itr = 0; itr < episodeTitles.Count; itr++)
                {

                    if (currentDrama.dramaEpisodes.ContainsKey(episodeCount + "-" + episodeTitles[itr]))
                    {
                        episodeCount++;
                    }
                    currentDrama.dramaEpisodes.Add(episodeCount + "-" + episodeTitles[itr], episodeLinks[itr]);
                }
                #endregion
                // With loadDramaPage false the drama is only recorded through AddRecentDrama with
                // CurrentURL.
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, false);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }


            }

        }

        /// <summary>
        /// Parse the search for Tangrenjie type
        /// </summary>
        /// <param name="dramas"></param>
        /// <param name="url"></param>
        /// <param name="keyword"></param>
        /// <param name="currentPage"></param>
        public async void SearchTangrenjie(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            // Same ten-page chain and markers as SearchOlevod; it ends with LoadAllDramaPage on
            // the collected list.
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);

            try
            {
                var formattedURL = url.Replace("{keyword}", keyword).Replace("{page}", currentPage.ToString());
                content = await client.GetStringAsync(formattedURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                while (content.IndexOf("vodlist_thumb lazyload") > -1)
                {
                    Drama d = new Drama();
                    d.dramaLink = domain + GetInnerHTML(ref content, "vodlist_thumb lazyload\" href=\"", "\"");
                    d.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    d.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    if (content.IndexOf("text_right\">") > -1 && content.IndexOf("text_right\">") < 100)
                    {
                        d.latestUpdatedEpisode = GetInnerHTML(ref content, "text_right\">", "<");
                    }
                    if (d.dramaImg.IndexOf("http") == -1)
                    {
                        d.dramaImg = domain + d.dramaImg;
                    }

                    //use a direct routine (Exists method) to check to drama object is existed
                    if (!this.dramas.Exists(d1 => d1.dramaLink == d.dramaLink))
                    {
                        dramas.Add(d);
                    }
                }
            }

            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "");
            }
            else
            {
                SearchTangrenjie(dramas, url, keyword, (currentPage + 1));
            }
        }
        #endregion

        #region DANDANZAN (https://www.dandanzan.tv)

        /// <summary>
        /// Retre listing page for Dandanzan type website
        /// </summary>
        /// <param name="dramas"></param>
        /// <param name="url"></param>
        /// <param name="CurrentPageNum"></param>
        /// <param name="TotalPageNum"></param>
        /// <param name="Year"></param>
        /// <param name="DramaType"></param>
        /// <param name="Country"></param>
        /// <param name="ListType"></param>
        /// <param name="Sorting"></param>
        public async void GetDandanzanDramaListingPage(List<Drama> dramas, string url,
            int CurrentPageNum = 1,
            int TotalPageNum = 1,
            string Year = "",
            string DramaType = "",
            string Country = "",
            string ListType = "",
            string Sorting = "1",
            bool loadPage = true)
        {
            // An empty url returns without any load call.
            if (url == "")
            {
                return;
            }

            var client = new HttpClient(new newClientHandler());

            var content = "";
            var currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                // Each empty filter removes only its placeholder token, leaving any slashes or
                // separators around it in the URL, and the trimmed url is passed on to later
                // pages.
                if (Year == "")
                {
                    url = url.Replace("{year}", "");
                }
                if (DramaType == "")
                {
                    url = url.Replace("{dramatype}", "");
                }
                // Pages on this site start at 0: CurrentPageNum 1 becomes {page}=0, and 2 becomes
                // 1.
                var refinedURL = url.Replace("{country}", Country).Replace("{page}", (CurrentPageNum - 1).ToString()).Replace("{year}", Year).Replace("{dramatype}", DramaType).Replace("{type}", ListType);
                content = await client.GetStringAsync(refinedURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // Each item starts at the next "thumbnail" marker; skipping to its '>' makes the
                // src, alt and href reads that follow belong to that item.
                while (content.IndexOf("thumbnail") > -1)
                {
                    GetInnerHTML(ref content, "thumbnail", ">");

                    Drama d = new Drama();
                    d.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");
                    d.dramaTitle = GetInnerHTML(ref content, "alt=\"", "\"");
                    // "?type=dramapage" is appended to every link and is part of the duplicate
                    // comparison; ParseDandanzanDramaPage removes it again to get the playable
                    // URL.
                    d.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"") + "?type=dramapage";
                    if (d.dramaImg.IndexOf("http") == -1)
                    {
                        d.dramaImg = domain + d.dramaImg;
                    }


                    //use a direct routine (Exists method) to check to drama object is existed
                    if (!this.dramas.Exists(d1 => d1.dramaLink == d.dramaLink))
                    {
                        dramas.Add(d);
                        if (!loadPage)
                        {
                            /// load a new drama times
                            this.dramas.Add(d);

                        }
                    }

                }
            }

            // Same paging rule as the Tangrenjie listing, without the previous-year fallback:
            // continue while unlimited or within TotalPageNum and while each page adds a new
            // drama.
            CurrentPageNum++;
            if (TotalPageNum == 0 || CurrentPageNum < (TotalPageNum + 1))
            {
                if (currentDramaNum < dramas.Count)
                {
                    GetDandanzanDramaListingPage(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage);
                }
                else
                {
                    if (loadPage)
                    {
                        LoadAllDramaPage(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                    else
                    {
                        LoadAllDramaPageDynamically(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }

                }
            }
            else

            {
                if (loadPage)
                {
                    LoadAllDramaPage(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
                else
                {
                    LoadAllDramaPageDynamically(dramas, url, (CurrentPageNum), TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
            }
        }

        /// <summary>
        /// Parse drama page for Dandanzan signle listing
        /// </summary>
        public void ParseDandanzanDramaPage(string url, string content, bool loadDramaPage = true)
        {
            // Takes the page text from the caller rather than fetching it, and reads title,
            // description and image from the og: meta tags.
            string domain = GetDomain(url);

            if (content != "")
            {
                #region DRAMA TITLE & DESCRIPTION
                var dramaTitle = GetInnerHTML(ref content, "<meta property=\"og:title\" content=\"", "\"");
                var dramaDesc = GetInnerHTML(ref content, "<meta property=\"og:description\" content=\"", "\"");
                var dramaImg = GetInnerHTML(ref content, "<meta property=\"og:image\" content=\"", "\"");
                if (dramaImg.IndexOf("http") == -1)
                {
                    dramaImg = domain + dramaImg;
                }
                #endregion
                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.Dandanzan.channelType;

                // Each entry here is treated as a single item with one episode, keyed "Movie",
                // whose link is the page URL without the "?type=dramapage" marker.
                currentDrama.dramaEpisodes.Add("Movie", url.Replace("?type=dramapage", ""));
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, false);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }

            }
        }


        /// <summary>
        /// Read content from web for Dandanzan type
        /// </summary>
        /// <param name="url"></param>
        /// <param name="loadDramaPage"></param>
        public async void GetDandanzanDramaPage(string url, bool loadDramaPage = true)
        {
            // A failed fetch leaves content as the empty string it started with.
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);
            try
            {
                content = await client.GetStringAsync(url);

            }
            catch (Exception)
            {
            }

            // content starts as "" and a failed fetch leaves it so, so this null test passes; the
            // empty string is then stopped by the check inside ParseDandanzanDramaPage.
            if (content != null)
            {
                ParseDandanzanDramaPage(url, content, loadDramaPage);
            }

        }

        /// <summary>
        /// Parse the searching for Dandanzantype
        /// </summary>
        /// <param name="dramas"></param>
        /// <param name="url"></param>
        /// <param name="keyword"></param>
        /// <param name="currentPage"></param>
        public async void SearchDandanzan(List<Drama> dramas, string url, string keyword, int currentPage = 0)
        {
            // Paging starts at 0 by default and the chain stops when currentPage reaches 10, so
            // eleven pages, 0 through 10, are requested before LoadAllDramaPage runs.
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);

            try
            {
                var formattedURL = url.Replace("{keyword}", keyword).Replace("{page}", currentPage.ToString());
                content = await client.GetStringAsync(formattedURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                while (content.IndexOf("thumbnail") > -1)
                {
                    GetInnerHTML(ref content, "thumbnail", ">");

                    Drama d = new Drama();
                    d.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");
                    // Reads follow the item's markup order: the first span text becomes the update
                    // label, then the link, then the link text as the title.
                    d.latestUpdatedEpisode = GetInnerHTML(ref content, "span>", "<");
                    d.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"") + "?type=dramapage";
                    d.dramaTitle = GetInnerHTML(ref content, ">", "<");

                    // just search Dandanzan movie
                    if (d.dramaLink.IndexOf("dianying") != -1)
                    {
                        // Items whose link lacks "dianying" have still been consumed by the reads
                        // above, so the scan moves on past them.
                        if (d.dramaImg.IndexOf("http") == -1)
                        {
                            d.dramaImg = domain + d.dramaImg;
                        }


                        //use a direct routine (Exists method) to check to drama object is existed
                        if (!this.dramas.Exists(d1 => d1.dramaLink == d.dramaLink))
                        {
                            dramas.Add(d);
                        }
                    }
                }
            }

            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "");
            }
            else
            {
                SearchDandanzan(dramas, url, keyword, (currentPage + 1));
            }
        }

        #endregion

        #region SELFHOSTVIDEO

        /// <summary>
        /// Process listing page by processing the nginx directory listing for multiple file's url
        /// </summary>
        /// <param name="dramas"></param>
        /// <param name="url"></param>
        public async void GetSelfHostVideoDramaListingPage(List<Drama> dramas, string url)
        {
            // An empty url returns before any load call.
            if (url == "")
            {
                return;
            }

            var client = new HttpClient(new newClientHandler());

            var content = "";
            var currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                content = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // Upper-case HREF is lowered so one pattern finds every link, and the root link
                // href="/" is removed so it is not collected.
                content = content.Replace("HREF", "href");
                content = content.Replace("href=\"/\"", "");
                Dictionary<string, string> dramaImagesDict = new Dictionary<string, string>();
                Dictionary<string, string> dramaTitleDict = new Dictionary<string, string>();
                // Entries are split on whether the link text has a dot: dotted names are kept only
                // as images (.png, .jpg, .jpeg) and other files are ignored, while names without a
                // dot are taken as titles. The first occurrence of a name wins in each dictionary.
                while (content.IndexOf("href=") > -1)
                {
                    var link = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    var linkName = GetInnerHTML(ref content, ">", "<");

                    if (linkName.IndexOf(".") > -1)
                    {
                        if (linkName.IndexOf(".png") > -1 || linkName.IndexOf(".jpg") > -1 || linkName.IndexOf(".jpeg") > -1)
                        {
                            // The image name is cut at the "." so it can match a title with the
                            // same base name, e.g. an image "abc.jpg" pairs with an entry "abc".
                            linkName = GetInnerHTML(ref linkName, "", ".");
                            if (!dramaImagesDict.ContainsKey(linkName))
                            {
                                dramaImagesDict.Add(linkName, link);
                            }

                        }
                    }
                    else
                    {
                        if (!dramaTitleDict.ContainsKey(linkName))
                        {
                            dramaTitleDict.Add(linkName, link);
                        }

                    }

                }

                // No sorting is applied; a title without a matching image keeps the default
                // dramaImg value.
                foreach (var item in dramaTitleDict)
                {
                    Drama d = new Drama();
                    d.dramaTitle = item.Key;
                    if (dramaImagesDict.ContainsKey(item.Key))
                    {
                        d.dramaImg = dramaImagesDict[item.Key];
                    }
                    d.dramaLink = item.Value;

                    //use a direct routine (Exists method) to check to drama object is existed
                    if (!this.dramas.Exists(d1 => d1.dramaLink == d.dramaLink))
                    {
                        dramas.Add(d);
                    }

                }
            }

            // Always called, even after an empty or failed fetch, with page 1 of 1 and empty
            // filters, so a directory listing is shown as a single page.
            LoadAllDramaPage(dramas, url, 1, 1, "", "", "", "", "1");
        }

        /// <summary>
        /// Parse drama page for self hosted video type website listing
        /// </summary>
        /// <param name="url"></param>
        /// <param name="loadDramaPage"></param>
        public async void GetSelfHostDramaPage(string url, bool loadDramaPage = true)
        {
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);
            try
            {
                content = await client.GetStringAsync(url);

            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // Same link normalisation as the listing parser.
                content = content.Replace("HREF", "href");
                content = content.Replace("href=\"/\"", "");
                #region DRAMA TITLE & DESCRIPTION

                // The title is the path segment after "/video/" in the page text, e.g.
                // "/video/abc/" gives "abc".
                var dramaTitle = GetInnerHTML(ref content, "/video/", "/");
                var dramaImg = "";
                // The image is taken from the dramas field entry with the same link; if the list
                // is empty or has no match it stays empty.
                if (dramas != null && dramas.Count > 0)
                {
                    var dramaTmp = dramas.Find(d => d.dramaLink == url);
                    if (dramaTmp != null)
                    {
                        dramaImg = dramaTmp.dramaImg;
                    }


                }
                #endregion

                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.SelfHost.channelType;

                #region RETRIEVE EPISODES DETAILS

                List<string> tempDramaList = new List<string>();
                List<string> tempDramaUrl= new List<string>();
                while (content.IndexOf("href=") > -1)
                {
                    var dramaMedia = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    var dramaTitleTmp = GetInnerHTML(ref content, ">", "<");
                    // The Parent Directory link is excluded, and the file type is tested on the
                    // lowercased link text, so "EP1.MP4" counts; this is a substring test, not a
                    // check of the ending.
                    if (dramaTitleTmp.IndexOf("Parent Directory") == -1)
                    {
                        if (dramaTitleTmp.ToLower().IndexOf(".mp4") > -1 || dramaTitleTmp.ToLower().IndexOf(".m3u8") > -1 ||  dramaTitleTmp.ToLower().IndexOf(".ogg") > -1 || dramaTitleTmp.ToLower().IndexOf(".webm") > -1)
                        {
                            tempDramaList.Add(dramaTitleTmp);
                            tempDramaUrl.Add(dramaMedia);
                        }
                    }
                    
                }


                // A repeated file name keeps the URL seen first.
                for (int itr = 0; itr < tempDramaList.Count; itr++)
                {
                    if (!currentDrama.dramaEpisodes.ContainsKey(tempDramaList[itr]))
                    {
                        currentDrama.dramaEpisodes.Add(tempDramaList[itr], tempDramaUrl[itr]);
                    }
                }

                #endregion

                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, false);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }
            }
        }
        #endregion

        #region IFSP (https://mv2n.com) , DONAOTV (https://vod.donaotv.com/)

        /// <summary>
        /// Process drama page for IFSP/Donto type
        /// </summary>
        /// <param name="url"></param>
        /// <param name="loadDramaPage"></param>
        public async void GetIfspTVDramaPage(string url, bool loadDramaPage = true)
        {
            // A failed fetch leaves content empty and the method does nothing.
            var client = new HttpClient(new newClientHandler());

            var content = "";
            string domain = GetDomain(url);
            try
            {
                content = await client.GetStringAsync(url);

            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                #region DRAMA TITLE & DESCRIPTION
                // The call serves to move content past content_thumb; the image here is always
                // prefixed with the domain, unlike the other parsers that check for "http".
                var detailsTag = GetInnerHTML(ref content, "content_thumb", "<");
                var dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                var dramaImg = domain + GetInnerHTML(ref content, "data-original=\"", "\"");
                // Skipping to the "剧情介绍" label places the description search after it.
                var dramaDescTag = GetInnerHTML(ref content, "剧情介绍", "<");
                var dramaDesc = GetInnerHTML(ref content, "clearfix\"><span>", "</span>");
                #endregion

                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.donaotv.channelType;

                #region RETRIEVE EPISODES DETAILS

                // Episodes start after the "播放列表" label, and every anchor after it is considered,
                // not only vod/play links.
                var episodeTag = GetInnerHTML(ref content, "播放列表", ">");
                List<string> episodeTitles = new List<string>();
                List<string> episodeLinks = new List<string>();
                while (content.IndexOf("<a href") > -1)
                {
                    var episodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    if (episodeLink != (domain + "javascript:void(0);") && episodeLink != (domain + "javascript:;") && !episodeLinks.Contains(episodeLink))
                    {
                        // The first new, non-script link containing "detail" ends collection, so
                        // anchors after it on the page are not read as episodes.
                        if (episodeLink.IndexOf("detail") > -1)
                        {
                            break;
                        }
                        var episodeTitle = GetInnerHTML(ref content, ">", "<");
                        episodeTitles.Add(episodeTitle);
                        episodeLinks.Add(episodeLink);
                    }
                }

                // Same grouping as the Olevod parser: a repeated title moves to the next number.
                int episodeCount = 1;
                for (int itr = 0; itr < episodeTitles.Count; itr++)
                {

                    if (currentDrama.dramaEpisodes.ContainsKey(episodeCount + "-" + episodeTitles[itr]))
                    {
                        episodeCount++;
                    }
                    currentDrama.dramaEpisodes.Add(episodeCount + "-" + episodeTitles[itr], episodeLinks[itr]);
                }
                #endregion
                // With loadDramaPage false the drama is only recorded through AddRecentDrama with
                // CurrentURL.
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, false);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }

            }

        }

        #endregion

        #endregion



    }
}
