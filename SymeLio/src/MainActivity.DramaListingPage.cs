/*
 * Fetches pages from several drama sites, cuts titles, images, descriptions and episode links out
 * of the raw HTML, and shows the results in the WebView. The Get… and Search… methods fill either
 * the shared currentDrama or a list of Drama objects, then hand off to LoadDrama, AddRecentDrama
 * or one of the two listing renderers. LoadAllDramaPage builds a whole listing page.
 * LoadAllDramaPageDynamically appends to that page with injected JavaScript and removes the
 * loading item that DisplayDramaListingLoadingIcon added. Parsing goes through GetInnerHTML with
 * content passed by ref; the while loops depend on each call consuming the matched text, or they
 * would not end. The small escaping helpers keep scraped text from breaking the generated HTML,
 * inline handlers and template literals.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;


namespace SymeLio
{
    public partial class MainActivity : Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// Rebuilds the whole listing page from scratch and makes it the new currentDrama listing,
        /// keeping the previous listing's channel type and selected URL. With url empty, or
        /// TotalPageNum equal to 1, no "Load More" button is emitted.
        /// </summary>
        public void LoadAllDramaPage(List<Drama> dramas, string url = "", int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", string Country = "", string ListType = "", string Sorting = "1")
        {
            ShowDramaListingControls(true);

            // Read before currentDramaListing is replaced below, so the poster the user last
            // focused can get focus again after the page is rebuilt.
            string lastFocusedItemURL = currentDramaListing.SelectedDramaURL;
            // An empty channel type on the old listing leaves the ChannelType field as it is, so
            // that value carries over into the new listing and its click handlers.
            if (currentDramaListing.channelType != null && currentDramaListing.channelType != "")
            {
                ChannelType = currentDramaListing.channelType;
            }

            // Falls back to the first poster when none of the new dramas matches the last selected
            // URL.
            string focusedElementID = "drama_1";

            currentDramaListing = new DramaListing();

            // The selected URL is restored after SetCurrentDramaListing, so whatever that call
            // sets is overwritten by the value read above.
            currentDramaListing.SetCurrentDramaListing(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
            currentDramaListing.SelectedDramaURL = lastFocusedItemURL;
            currentDramaListing.channelType = ChannelType;

            int i = 1;

            string DramasHTML = "";
            string HTMLHead = "<html><head><title>" + Translate("All Drama Listing Page") + "</title>";

            // Margins are added only off mobile, and the scale-on-focus rule only on TV, where
            // remote navigation moves focus between posters.
            string CSSStyle = "<style> html{height:100%;overflow-y:hidden;margin:0px;} body{background-color: black;height:100%;overflow-y:hidden;position:relative;margin:0px;} "+
                ".typefiltercontainer{height:100px;display:flex;flex-direction:row; justify-content:space-around} "+
                ".dramasContainer{display:flex;flex-direction:row; align-items:center;  height:100%} "+
                ".dramadetail{min-width:" + GetScreenImageSize() + "; color:white;font-size: " + GetScreenFontSize() + "; text-align:center; padding:20px;" + (!isMobile() ? "margin-right:25px;margin-left:25px; " : "") + "}a{text-decoration:none;color:white;}" +
                (isTV() ? " .dramadetail:focus{align-self:center; outline:none; transform: scale(1.8); transition-duration:1.5s;} " : "") + 
                ".pagination{color:white;font-size: " + GetScreenFontSize() + "; text-align:center; padding:20px;margin-right:25px;margin-left:25px;outline: none;}" +
                ".dramadesc{min-width:" + GetScreenImageSize() + "; word-break: break-word;}img{border-radius:10px;}.page-background{outline:none;z-index:1;height:100%;width:100%;top:0px;left:0px;position:absolute;background-image:url('nightsky_1.jpg');filter: blur(2px);background-size: cover;}" +
                ".background-block{width:100%;height:100%;top:0px;left:0px;outline:none;z-index:2;position:absolute;color: white;overflow-x:scroll;}";
            string CSSEnd = "</style></head><body>";

            string htmlBody = "<div id='page-background' class='page-background' tabindex='-1'></div><div id='background-block' class='background-block'  tabindex='-1'>";
            // An empty list shows only a message, but the container div is still emitted so later
            // script calls that look up dramasContainer find it.
            if (dramas.Count == 0)
            {
                htmlBody = htmlBody + "<div style='font-size:30px;color:white;margin-top:5%;margin-left:20px;'>" + Translate("No Drama Available") + "</div>";
            }
            htmlBody += "<div id='dramasContainer' class='dramasContainer'>";

            foreach (Drama c in dramas)
            {
                // Element ids are numbered from 1 in list order. For example, if the third drama's
                // link equals the last selected URL, focus goes to drama_3.
                if(lastFocusedItemURL == c.dramaLink)
                {
                    focusedElementID = "drama_" + i.ToString();
                }
                // Links and titles go through HtmlJsArgument because they sit inside single-quoted
                // JavaScript strings within a double-quoted onclick attribute. The image and
                // caption text only need HtmlText. The onfocus handler reports each focused poster
                // back to native code, which is where SelectedDramaURL comes from on the next
                // rebuild.
                DramasHTML = DramasHTML + "<div id='drama_" + i.ToString() + "' style='outline:none;' class='dramadetail' tabindex=-1 onclick=\"window.local_obj.showLoading(); window.location.href='" + HtmlJsArgument(c.dramaLink) + "'; window.local_obj.processListing('" + HtmlJsArgument(c.dramaTitle) + "', '" + ChannelType + "','" + HtmlJsArgument(c.dramaLink) + "'); \"" +
                    " onfocus=\"window.local_obj.setSelectedVideo('" + HtmlJsArgument(c.dramaLink) + "'); \"" +
                    "><img src='" + HtmlText(c.dramaImg) + "' style='width:" + GetScreenImageSize() + ";' onerror=\"this.src='no_preview.png'\" /><div class='dramadesc'>" + HtmlText(c.dramaTitle) + (c.latestUpdatedEpisode != null && c.latestUpdatedEpisode != "" ? "<br/>(" + HtmlText(c.latestUpdatedEpisode) + ")" : "") + "</div></div>";
                i++;
            }

            // All three conditions are needed: a URL template to page through, at least one
            // result, and more than one page.
            if (url != "" && dramas.Count != 0 && TotalPageNum != 1)
            {
                // The handler passes the current page and current page plus 2 to
                // loadDramaMainPage, along with the filter values exactly as received.
                DramasHTML = DramasHTML + "<div class='pagination' tabindex=-1 onfocus=\"this.firstElementChild.style.border='1px solid orange';this.firstElementChild.style.color='orange'\" onblur=\"this.firstElementChild.style.border='1px solid white';this.firstElementChild.style.color='white';\" onclick=\"window.local_obj.loadDramaMainPage('" +
                    url + "'," + CurrentPageNum.ToString() + "," + (CurrentPageNum + 2).ToString() + ",'" + Year + "','" + DramaType + "','" + Country + "','" + ListType + "','" + Sorting + "' )\" ><div style='width:100px;border:1px solid white;padding:10px;border-radius:10px;'>" + Translate("Load More") + "</div></div>";
            }
            // The element to focus is also given tabIndex 1. The dynamic loader later resets every
            // tabindex="1" element when it moves focus.
            string HTMLEnd = "</div></div><script>let selectedElement = document.getElementById('"+ focusedElementID + "'); selectedElement.focus(); selectedElement.setAttribute('tabIndex', 1) </script></body></html>";
            string result = HTMLHead + CSSStyle + CSSEnd + htmlBody + DramasHTML + HTMLEnd;
            LoadHTML(result, 3);
        }

        /// <summary>
        /// Appends another page of results to the listing already shown, instead of reloading it.
        /// It expects DisplayDramaListingLoadingIcon to have run first, because it removes the
        /// loadingImg that method created.
        /// </summary>
        public void LoadAllDramaPageDynamically(List<Drama> dramas, string url = "", int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", string Country = "", string ListType = "", string Sorting = "1")
        {
            int i = 1;
            // An empty result leaves currentDrama listing state untouched, so the existing page
            // keeps its last page number and filters.
            if (dramas.Count > 0)
            {
                currentDramaListing.SetCurrentDramaListing(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
            }
            // Runs before the emptiness check, so the spinner goes away even when a toast reports
            // that nothing more was found.
            webView.EvaluateJavascript("loadingImg.remove();", null);

            if (dramas.Count > 0)
            {
                foreach (Drama c in dramas)
                {
                    // Ids carry the page number, as in drama_5_1, so they do not clash with the
                    // drama_N ids from the first render or with earlier appends. TemplateText is
                    // applied last because the markup is placed inside a JavaScript template
                    // literal, which treats backslash, backtick and ${ specially. The onfocus
                    // handler drops the tabindex of the previous sibling.
                    string DramasHTML = "var drama = document.createElement('div');drama.innerHTML = `<div id='drama_" + CurrentPageNum.ToString() + "_" + i.ToString() + "' style='outline:none;' class='dramadetail' tabIndex=0 onclick=\"window.local_obj.showLoading(); window.location.href='" + TemplateText(HtmlJsArgument(c.dramaLink)) + "'; window.local_obj.processListing('" + TemplateText(HtmlJsArgument(c.dramaTitle)) + "', '" + ChannelType + "', '" + TemplateText(HtmlJsArgument(c.dramaLink)) + "'); \"" +
                    " onfocus=\"window.local_obj.setSelectedVideo('" + TemplateText(HtmlJsArgument(c.dramaLink)) + "'); this.previousElementSibling.setAttribute('tabindex', -1); \"" +
                    " ><img src='" + TemplateText(HtmlText(c.dramaImg)) + "' style='width:" + GetScreenImageSize() + ";' onerror=\"this.src='no_preview.png'\" /><div class='dramadesc'>" + TemplateText(HtmlText(c.dramaTitle)) + (c.latestUpdatedEpisode != null ? "<br/>(" + TemplateText(HtmlText(c.latestUpdatedEpisode)) + ")" : "") + "</div></div>`";
                    webView.EvaluateJavascript(DramasHTML, null);
                    // Relies on the global drama variable that the previous script declared, so
                    // these two calls must stay in this order.
                    webView.EvaluateJavascript("document.getElementById('dramasContainer').appendChild(drama.firstElementChild);", null);
                    i++;
                }
                // A new "Load More" button and the focus move happen only when CurrentPageNum is 5
                // or more. For example, 4 - 3 = 1 is not greater than 1, so page 4 appends posters
                // only.
                if (CurrentPageNum - 3 > 1)
                {
                    string DramasHTML = "drama.innerHTML = `<div class='pagination' tabIndex=0 onfocus=\"this.firstElementChild.style.border='1px solid orange';this.firstElementChild.style.color='orange'\" onblur=\"this.firstElementChild.style.border='1px solid white';this.firstElementChild.style.color='white';\"" +
                        " onclick=\"window.local_obj.loadDramaMainPage('" + url + "'," + CurrentPageNum.ToString() + "," + (CurrentPageNum + 2).ToString() + ",'" + Year + "','" + DramaType + "','" + Country + "','" + ListType + "','" + Sorting + "' )\" "+ (i == 1 ? "autofocus" : "")+ "><div style='width:100px;border:1px solid white;padding:10px;border-radius:10px;'>" + Translate("Load More") + "</div></div>`";
                    webView.EvaluateJavascript(DramasHTML, null);
                    webView.EvaluateJavascript("document.getElementById('dramasContainer').appendChild(drama.firstElementChild);", null);
                    // Moves focus to the first poster of the newly appended page. It first resets
                    // all tabindex="1" elements to -1 so that only one element holds tabIndex 1,
                    // then centres the poster in the scroll area.
                    webView.EvaluateJavascript("document.getElementById('drama_" + CurrentPageNum.ToString() + "_" + "1" + "').focus(); [...document.querySelectorAll('div[tabindex=\"1\"]')].map(e=>e.tabIndex=-1);" +
                        "document.getElementById('drama_" + CurrentPageNum.ToString() + "_" + "1" + "').tabIndex=1;" +
                        "document.getElementById('drama_" + CurrentPageNum.ToString() + "_" + "1" + "').scrollIntoView({ block: 'center', behavior: 'auto' });", null);
                }
            }
            else
            {
                ShowToast("No More Drama or Video", true, true);
            }
        }

        /// <summary>
        /// Prepares the page for a dynamic append. On TV it first moves focus from the active
        /// element, the Load More button, to its previous sibling. The button is then removed, and
        /// focus must not be left on a detached node.
        /// </summary>
        public void DisplayDramaListingLoadingIcon()
        {
            if (isTV())
            {
                webView.EvaluateJavascript("document.activeElement.setAttribute('tabindex',-1);document.activeElement.previousElementSibling.setAttribute('tabindex', 1);document.activeElement.previousElementSibling.focus();", null);
            }
            // Declares the global loadingImg that LoadAllDramaPageDynamically later removes.
            webView.EvaluateJavascript("var loadingImg = document.createElement('div');loadingImg.className ='dramadetail';loadingImg.innerHTML = \"<img src='loading_blue_cat.gif' style='width:150px;' /> \";document.getElementById('dramasContainer').appendChild(loadingImg);loadingImg.scrollIntoView({behavior: 'smooth'});", null);
            // Removes only the first pagination element. A new one is added only when the next
            // append meets its page condition.
            webView.EvaluateJavascript("document.getElementsByClassName('pagination')[0].remove();", null);
        }

        /// <summary>
        /// Decoding before encoding keeps already-escaped text from being escaped twice. For
        /// example, "Tom &amp;amp; Jerry" decodes to "Tom &amp; Jerry" and encodes back to "Tom
        /// &amp;amp; Jerry", not "Tom &amp;amp;amp; Jerry". Null becomes an empty string.
        /// </summary>
        private static string HtmlText(string value)
        {
            return System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlDecode(value ?? ""));
        }

        private static string HtmlJsArgument(string value)
        {
            return System.Net.WebUtility.HtmlEncode(JsString(System.Net.WebUtility.HtmlDecode(value ?? "")));
        }

        private static string JsString(string value)
        {
            var sb = new System.Text.StringBuilder(value.Length);
            foreach (char ch in value)
            {
                // U+2028 and U+2029 are listed because script parsers can treat them as line
                // terminators inside a string literal.
                if (ch < 0x20 || ch == '\\' || ch == '\'' || ch == '"' || ch == '`' || ch == '<' || ch == '>' || ch == '&' || ch == '$' || ch == '\u2028' || ch == '\u2029')
                {
                    sb.Append("\\u").Append(((int)ch).ToString("x4"));
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        private static string TemplateText(string value)
        {
            return value.Replace("\\", "\\\\").Replace("`", "\\`").Replace("$", "\\$");
        }

        /// <summary>
        /// Loads one drama's detail page and builds currentDrama from it. A failed request is
        /// swallowed and leaves content empty, so nothing further happens.
        /// </summary>
        public async void GetSmallDuckDramaPage(string url, string videoSource = "", bool loadDramaPage = true)
        {
            HttpClient http = new HttpClient();
            string domain = url.Substring(0, url.Replace("http://", "").IndexOf("/") + "http://".Length);

            string content = "";
            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // Order matters because content is consumed: the title, then the first
                // data-original image, then the description are searched in sequence.
                string dramaTitle = GetInnerHTML(ref content, "<span style=\"display:none;\"><h2>", "</h2>");
                string dramaImg = domain + GetInnerHTML(ref content, "data-original=\"", "\"");
                string dramaDesc = GetInnerHTML(ref content, "<span class=\"vod-content-default text-justify\">", "</span>");
                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.SmallDuck.channelType;
                int number = 1;
                // The returned tag text is discarded. That call only advances content past the
                // list-item opening tag so that the next href read is the one inside it.
                while (content.IndexOf("<li class=\"col-md-1 col-xs-4\"") > -1)
                {
                    string defaultEpisodeName = "資源 " + number.ToString();
                    string temp = GetInnerHTML(ref content, "<li class=\"col-md-1 col-xs-4\"", ">");
                    string episodeURL = domain + GetInnerHTML(ref content, "<a href=\"", "\"");
                    string episodeName = GetInnerHTML(ref content, ">", "</a>");

                    string episodeNameResult = defaultEpisodeName + " - " + episodeName;
                    // The source number is bumped once when a name repeats and is never reset. For
                    // example, episodes 01 and 02 become "資源 1 - 01" and "資源 1 - 02", and a second
                    // "01" becomes "資源 2 - 01". The following "02" then becomes "資源 2 - 02".
                    if (currentDrama.dramaEpisodes.ContainsKey(episodeNameResult))
                    {
                        number++;
                        episodeNameResult = "資源 " + number.ToString() + " - " + episodeName;
                    }
                    currentDrama.dramaEpisodes.Add(episodeNameResult, episodeURL);
                }

                // When loadDramaPage is false, currentDrama stays replaced by the drama just
                // parsed.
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
        /// Builds currentDrama from a detail page. The poster URL is derived from the page URL, not
        /// read from the HTML.
        /// </summary>
        public async void GetChinaqTVDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient http = new HttpClient();
            string domain = GetDomain(url);

            string content = "";
            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // Swaps the page's domain for the image host prefix and appends .jpg. A URL ending
                // in a slash yields "/.jpg", which the next line turns into ".jpg".
                string dramaImg = url.Replace(domain, "https://chinaq.img-ix.net/uploads/d/") + ".jpg";
                dramaImg = dramaImg.Replace("/.jpg", ".jpg");
                // The title runs to the first "<" after the title tag, with the site's fixed
                // suffix removed.
                string dramaTitle = GetInnerHTML(ref content, "<title>", "<").Replace(" - ChinaQ線上看", "");
                string dramaDesc = GetInnerHTML(ref content, "\"description\" content=\"", "\"");

                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.ChinaqTV.channelType;

                List<string> episodeNames = new List<string>();
                List<string> episodeURLs = new List<string>();

                // Limits parsing to the episode block, so links elsewhere on the page are not
                // taken as episodes.
                content = GetInnerHTML(ref content, "<div id=\"content\">", "<div class=\"clearfix\">");

                while (content.IndexOf("a href=\"") > -1)
                {
                    string episodeURL = GetInnerHTML(ref content, "a href=\"", "\">");
                    // An href containing a slash is joined to the domain; one without a slash is
                    // treated as relative to the drama page URL.
                    episodeURL = episodeURL.IndexOf("/") > -1 ? domain + episodeURL : url + episodeURL;
                    string episodeName = GetInnerHTML(ref content, ">", "</a>");
                    episodeNames.Add(episodeName);
                    episodeURLs.Add(episodeURL);
                    // Stops once the 第1集 entry has been collected, so anything listed after it in
                    // the block is ignored.
                    if(episodeName.IndexOf("第1集") > -1)
                    {
                        break;
                    }
                }

                // Added in reverse to get ascending order. A repeated name gets its position as a
                // suffix.
                for (int i = episodeNames.Count - 1; i >= 0; i--)
                {
                    // Because names are added from the end backwards, the later copy of a repeated
                    // name keeps it unchanged, and the earlier one gets its list index. For
                    // example, "SP" at indices 3 and 1 become "SP" and "SP(1)".
                    if (currentDrama.dramaEpisodes.ContainsKey(episodeNames[i]))
                    {
                        episodeNames[i] += "(" + i.ToString() + ")";
                    }
                    currentDrama.dramaEpisodes.Add(episodeNames[i], episodeURLs[i]);
                }

                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, true);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);
                }
            }
        }

        /// <summary>
        /// Replaces currentDrama's source list with the "#" anchors on the page. Nothing happens
        /// when the fetch fails or no drama is loaded.
        /// </summary>
        public async void GetChinaqVideoSource(string url)
        {
            HttpClient http = new HttpClient(new newClientHandler());

            string content = "";
            string domain = GetDomain(url);

            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "" && currentDrama != null)
            {

                currentDrama.dramaEpisodeSources = new Dictionary<string, string>();
                int number = 1;
                // Each anchor becomes the page URL plus its fragment, named by the text after the
                // next "small>".
                while (content.IndexOf("<a href=\"#") > -1)
                {
                    string episodeURL = url + "#" +  GetInnerHTML(ref content, "<a href=\"#", "\"");
                    string episodeName = GetInnerHTML(ref content, "small>","<");
                    string episodeNameResult = episodeName;
                    // Repeats get -2, -3 and so on, and the counter restarts for every anchor. For
                    // three "HD" anchors, the third finds "HD" and then "HD-2" taken, so it
                    // becomes "HD-3".
                    while (currentDrama.dramaEpisodeSources.ContainsKey(episodeNameResult))
                    {
                        number++;
                        episodeNameResult = episodeName + "-" + number.ToString();
                    }
                    currentDrama.dramaEpisodeSources.Add(episodeNameResult, episodeURL);
                    number = 1;
                }
            }
        }

        /// <summary>
        /// Same parsing and naming rules as GetChinaqVideoSource, applied to the other site's
        /// pages.
        /// </summary>
        public async void GetBigDramasVideoSource(string url)
        {
            HttpClient http = new HttpClient(new newClientHandler());

            string content = "";
            string domain = GetDomain(url);

            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "" && currentDrama != null)
            {
                currentDrama.dramaEpisodeSources = new Dictionary<string, string>();
                int number = 1;
                while (content.IndexOf("<a href=\"#") > -1)
                {
                    string episodeURL = url + "#" + GetInnerHTML(ref content, "<a href=\"#", "\"");
                    string episodeName = GetInnerHTML(ref content, "small>", "<");
                    string episodeNameResult = episodeName;
                    while (currentDrama.dramaEpisodeSources.ContainsKey(episodeNameResult))
                    {
                        number++;
                        episodeNameResult = episodeName + "-" + number.ToString();
                    }
                    currentDrama.dramaEpisodeSources.Add(episodeNameResult, episodeURL);
                    number = 1;
                }
            }
        }

        /// <summary>
        /// With loadDramaPage false this serves as a background refresh that leaves currentDrama as
        /// it was. It skips the fetch when the same drama is already loaded with episodes.
        /// </summary>
        public async void GetBigDramasDramaPage(string url, bool loadDramaPage = true)
        {
            // The early return applies only to background calls. An explicit load always fetches
            // again.
            if(!loadDramaPage && 
                currentDrama != null &&
                url == currentDrama.dramaLink && 
                currentDrama.dramaEpisodes != null &&
                currentDrama.dramaEpisodes.Count > 0)
            {
                return;
            }

            HttpClient http = new HttpClient();

            string domain = GetDomain(url);

            string content = "";
            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // The title is the first text between the 《 and 》 brackets. Parsing continues
                // after it.
                string dramaTitle = GetInnerHTML(ref content, "《", "》");
                // GetSubstring gets content by value, so it cannot move the parse position. The
                // description search below starts where the title search ended.
                string imageIdentifier = GetSubstring(content, "identifier=\"/","\"");
                string dramaImg = "https://bigdramas.img-ix.net/uploads/d/" + imageIdentifier + ".jpg";
                string dramaDesc = GetInnerHTML(ref content, "簡介：", "<br />");
                string dramaEpisode = "";

                // Keeps the episode already chosen for this same drama, so a refresh does not lose
                // the viewer's place.
                if(currentDrama != null && currentDrama.dramaLink == url && currentDrama.dramaEpisode != null && currentDrama.dramaEpisode != "")
                {
                    dramaEpisode = currentDrama.dramaEpisode;
                }
                // Holds the drama that was current before this fetch, so a background refresh can
                // put it back at the end.
                Drama shownDrama = currentDrama;
                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaDesc = dramaDesc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.BigDramas.channelType;

                if(dramaEpisode != "")
                {
                    currentDrama.dramaEpisode = dramaEpisode;
                }

                // Caches title to poster URL, with the first entry kept.
                // GetBigDramasDramaListingPage reads this cache to fill images without fetching
                // each detail page.
                if (BigDramasImageDetail != null && !BigDramasImageDetail.ContainsKey(currentDrama.dramaTitle))
                {
                    BigDramasImageDetail.Add(currentDrama.dramaTitle, currentDrama.dramaImg);
                }

                List<string> episodeNames = new List<string>();
                List<string> episodeURLs = new List<string>();
                // Pages use one of two link styles: bd(…) calls with the episode id in single
                // quotes, or btn-default anchors with an href. In both cases the id or href is
                // appended to the drama URL, and the bd form also gets ".html" appended.
                if (content.IndexOf("bd(") > -1)
                {
                    while (content.IndexOf("bd(") > -1)
                    {
                        // The captured text is discarded. The call only moves content past the bd(
                        // and up to the quoted id.
                        string temp = GetInnerHTML(ref content, "bd(", ",'");
                        string episodeURL = url + GetInnerHTML(ref content, "'","'") + ".html";
                        string episodeName = GetInnerHTML(ref content, "javascript:void(0)\">","<");
                        episodeNames.Add(episodeName);
                        episodeURLs.Add(episodeURL);
                    }
                }
                else {
                    while (content.IndexOf("class=\"btn btn-default\"") > -1)
                    {
                        string temp = GetInnerHTML(ref content, "class=\"btn ", "btn-default\"");
                        string episodeURL = url + GetInnerHTML(ref content, "href=\"", "\"");
                        string episodeName = GetInnerHTML(ref content, ">", "</a>");
                        episodeNames.Add(episodeName);
                        episodeURLs.Add(episodeURL);
                    }
                }

                // Lists that do not start with the 第1集 entry are taken to be in descending order
                // and are reversed, so episode names and URLs stay paired.
                if(episodeNames.Count > 0 && episodeNames[0].IndexOf("第1集") == -1)
                {
                    episodeNames.Reverse();
                    episodeURLs.Reverse();
                }

                for (int i = 0; i < episodeNames.Count; i++)
                {
                    // Repeated names keep their first URL here.
                    if(!currentDrama.dramaEpisodes.ContainsKey(episodeNames[i]))
                    {
                        currentDrama.dramaEpisodes.Add(episodeNames[i], episodeURLs[i]);
                    }
                }

                // In the background path, AddRecentDrama runs while the newly parsed drama is
                // current, and only afterwards is the previous drama restored.
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama, true);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);
                    currentDrama = shownDrama;
                }
            }
        }

        /// <summary>
        /// Rebuilds the shared dramas list from one listing page and always renders it, showing the
        /// empty-list message if the fetch failed. The empty url passed to LoadAllDramaPage means
        /// no Load More button.
        /// </summary>
        public async void GetBigDramasDramaListingPage(string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "")
        {
            dramas = new List<Drama>();
            HttpClient http = new HttpClient();
            string domain = url.Substring(0, url.IndexOf("/", url.IndexOf("//") + 2));
            string path = url.Replace(domain + "/", "");

            string content = "";
            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }
            if (content != "")
            {
                // The cache is created lazily here, so GetBigDramasDramaPage only adds to it once
                // a listing has been loaded.
                if(BigDramasImageDetail == null)
                {
                    BigDramasImageDetail = new Dictionary<string, string>();
                }
                // With a year filter, everything up to that year's heading end is skipped, so only
                // that year's section is read.
                if (Year != "")
                {
                    GetInnerHTML(ref content, Year,"</h2>");
                }

                while (content.IndexOf("<a class=\"sizing\" href=\"") > -1)
                {
                    Drama drama = new Drama();
                    drama.dramaLink = domain + GetInnerHTML(ref content, "<a class=\"sizing\" href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, ">", "</a>");
                    // Tries the exact title first, then the title with spaces removed.
                    if (BigDramasImageDetail.ContainsKey(drama.dramaTitle))
                    {
                        drama.dramaImg = BigDramasImageDetail[drama.dramaTitle];
                    }
                    else if (BigDramasImageDetail.ContainsKey(drama.dramaTitle.Replace(" ", "")))
                    {
                        drama.dramaImg = BigDramasImageDetail[drama.dramaTitle.Replace(" ", "")];
                    }
                    else
                    {
                        // This call is not awaited. The listing is shown with an empty image while
                        // the detail page is fetched in the background and cached for the next
                        // listing.
                        GetBigDramasDramaPage(drama.dramaLink, false);
                        drama.dramaImg = "";
                    }
                    dramas.Add(drama);

                    // Ends the year's section once a clearfix div comes before the next drama
                    // link. When no clearfix div remains, IndexOf returns -1, which also ends the
                    // loop.
                    if (Year != "" && content.IndexOf("<div class=\"clearfix\">") < content.IndexOf("<a class=\"sizing\" href=\"")) {
                        break;
                    }
                }
            }
            LoadAllDramaPage(dramas, "", 1, 1);
        }

        /// <summary>
        /// Fetches listing pages one after another into the given list and renders them once a stop
        /// condition is met. With loadPage true it builds a fresh page; otherwise it appends
        /// dynamically.
        /// </summary>
        public async void GetGimyVodListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", string Country = "", string ListType = "", string Sorting = "", bool loadPage = true, bool firstTime = false)
        {
            HttpClient http = new HttpClient(new newClientHandler());
            if (url == "")
            {
                return;
            }

            string content = "";
            // Records the list size before parsing, so the code below can tell whether this page
            // contributed any new dramas.
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            try
            {
                // Fills the {page}, {year}, {type} and {country} placeholders. {type} takes
                // ListType; DramaType is not substituted.
                string nextURL = url.Replace("{page}", CurrentPageNum.ToString()).Replace("{year}", Year).Replace("{type}", ListType).Replace("{country}", Country);
                content = await http.GetStringAsync(nextURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                while (content.IndexOf("vodlist__thumb lazyload") > -1)
                {
                    Drama drama = new Drama();
                    GetInnerHTML(ref content, "vodlist__thumb lazyload", "\"");
                    drama.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    // Image URLs without "http" are taken as scheme-relative and get an "https:"
                    // prefix.
                    if(drama.dramaImg.IndexOf("http") == -1)
                    {
                        drama.dramaImg = "https:" + drama.dramaImg;
                    }

                    drama.latestUpdatedEpisode = GetInnerHTML(ref content, "text-right\">", "<");

                    // Duplicates are checked against the dramas field, the listing already on
                    // screen, not against the list being built. In append mode each new drama is
                    // also added to that field, so later pages skip it.
                    if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false) {
                        dramas.Add(drama);
                        if (loadPage == false)
                        {
                            this.dramas.Add(drama);
                        }
                    }
                }
            }

            // On the first call, if the current year gives nothing, the search retries once with
            // the previous year. The decrement and the +1 cancel, so the same page number is
            // fetched again.
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear() )
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum = CurrentPageNum - 1;
                GetGimyVodListingPage(dramas, url, CurrentPageNum + 1, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
            }
            else if (TotalPageNum == 0 || CurrentPageNum + 1 < TotalPageNum + 1)
            {
                // While pages remain, or when TotalPageNum is 0, fetching continues as long as
                // each page adds something. For example, with TotalPageNum 3 and pages that always
                // add, pages 1, 2 and 3 are fetched, and then page 3 renders with next page 4.
                if (currentDramaNum < dramas.Count)
                {
                    GetGimyVodListingPage(dramas, url, CurrentPageNum + 1, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
                }
                else
                {
                    if (loadPage)
                    {
                        LoadAllDramaPage(dramas, url, CurrentPageNum + 1, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                    else
                    {
                        LoadAllDramaPageDynamically(dramas, url, CurrentPageNum + 1, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
                }
            }
            else
            {
                // The last page renders, and CurrentPageNum + 1 is passed as the page the Load
                // More button will ask for.
                if (loadPage)
                {
                    LoadAllDramaPage(dramas, url, CurrentPageNum + 1, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
                else
                {
                    LoadAllDramaPageDynamically(dramas, url, CurrentPageNum + 1, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
            }
        }

        /// <summary>
        /// Builds currentDrama from a detail page, combining every source's episode list into one
        /// dictionary.
        /// </summary>
        public async void GetGimyVodDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient http = new HttpClient();
            string domain = GetDomain(url);

            string content = "";
            try
            {
                content = await http.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                // The thumb tag itself is not used. Consuming it makes the following title and
                // data-original searches hit the poster's attributes.
                string divTag = GetInnerHTML(ref content, "stui-content__thumb", ">");
                
                string dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                // The image is assumed to be scheme-relative and always gets an "https:" prefix.
                string dramaImg = "https:" + GetInnerHTML(ref content, "data-original=\"", "\"");
                currentDrama = new Drama();
                currentDrama.dramaTitle = dramaTitle;
                currentDrama.dramaImg = dramaImg;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.GimyVod.channelType;

                int number = 1;
                // Each pass reads a panel heading and its title before the episode links. The
                // inner loop, though, runs until no "<li ><a" is left.
                while (content.IndexOf("class=\"stui-pannel__head clearfix\">") > -1 &&
                    content.IndexOf("<li ><a") > -1)
                {
                    string defaultEpisodeName = GetInnerHTML(ref content, "stui-pannel__head clearfix\">", "<");
                    string playFrom = GetInnerHTML(ref content, "<h3 class=\"title\">", "</h3>").Trim();

                    while (content.IndexOf("<li ><a") > -1)
                    {
                        string episodeURL = domain + GetInnerHTML(ref content, "href=\"", "\"");
                        string episodeName = GetInnerHTML(ref content, ">", "</a>");
                        string episodeNameResult = "資源 " + number.ToString() + " - " + episodeName;
                        // Same naming scheme as GetSmallDuckDramaPage: on a repeated name the
                        // source number goes up once and stays raised for the following episodes.
                        if (currentDrama.dramaEpisodes.ContainsKey(episodeNameResult))
                        {
                            number = number + 1;
                            episodeNameResult = "資源 " + number.ToString() + " - " + episodeName;
                        }
                        currentDrama.dramaEpisodes.Add(episodeNameResult, episodeURL);
                    }
                }

                // Searched only in what remains after the episode loops, so the description is
                // found only if it follows them in the page.
                string dramaDesc = GetInnerHTML(ref content, "stui-content__desc col-pd clearfix\">", "<").Trim();

                currentDrama.dramaDesc = dramaDesc;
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
        /// Collects search results from the given page through page 10, one request per page in
        /// sequence, then renders them all at once. Starting at page 1 this means ten requests. A
        /// failed page adds nothing, but the sequence continues.
        /// </summary>
        public async void SearchGimyVod(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            HttpClient http = new HttpClient(new newClientHandler());

            string content = "";
            string domain = GetDomain(url);
            try
            {
                // The keyword is inserted into the URL template exactly as given.
                string nextURL = url.Replace("{keyword}", keyword).Replace("{page}", currentPage.ToString());
                content = await http.GetStringAsync(nextURL);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                while (content.IndexOf("vodlist__thumb lazyload") > -1)
                {
                    Drama drama = new Drama();
                    drama.dramaLink = domain + GetInnerHTML(ref content, "vodlist__thumb lazyload\" href=\"", "\"");
                    // Only links containing "/detail/" are kept. Other thumbnails are skipped
                    // after their link is consumed.
                    if (drama.dramaLink.IndexOf("/detail/") != -1)
                    {
                        drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");

                        drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                        // Reads the update label only when its marker is within the first 100
                        // characters of the remaining text, so a label from a later result is not
                        // attached to this one.
                        if (content.IndexOf("text-right\">") > -1 && content.IndexOf("text-right\">") < 100)
                        {
                            drama.latestUpdatedEpisode = GetInnerHTML(ref content, "text-right\">", "<");
                        }

                        // Any image URL that does not start with "http" gets an "http:" prefix.
                        if (drama.dramaImg.IndexOf("http") != 0)
                        {
                            drama.dramaImg = "http:" + drama.dramaImg;
                        }

                        // Results already in the listing on screen are left out.
                        if (this.dramas.Exists(d => d.dramaLink == drama.dramaLink) == false)
                        {
                            dramas.Add(drama);
                        }
                    }
                }
            }
            // The only stop condition is reaching page 10, so a call starting above 10 never meets
            // it.
            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "", 1, 1, "", "", "", "", "1");
            }
            else
            {
                SearchGimyVod(dramas, url, keyword, currentPage + 1);
            }
        }

        /// <summary>
        /// Plays a channel whose URL is already known. For an unknown channel it loads the channel
        /// index page into the WebView instead.
        /// </summary>
        public void DetermineIPTVProcess(string channelName)
        {
            SetCurrentDramaTitle(channelName, "");
            if (!IPTVChannelURLList.ContainsKey(channelName))
            {
                // The date parameter is taken 12 hours ahead of local time. At 13:00, for example,
                // it already carries the next day's date.
                string iptvURL = "http://iptv807.com/?tid=gt&t=" + DateTime.Now.AddHours(12).ToString("yyyyMMdd");
                GetIPTVChannels(iptvURL);
            }
            else
            {
                // The URL comes from DramaConfig.iptv.GetIPTVChannel, using the stored channel
                // map.
                webView.LoadUrl(DramaConfig.iptv.GetIPTVChannel(IPTVChannelURLList, channelName));
            }
        }

        /// <summary>
        /// Navigates the WebView to the index page. No parsing happens in this overload.
        /// </summary>
        public void GetIPTVChannels(string url)
        {
            webView.LoadUrl(url);
        }

        /// <summary>
        /// Fetches the given pages one at a time, removing each URL from the caller's list after it
        /// is parsed. It stops at the first failed fetch, leaving that URL and the ones after it in
        /// the list. An empty list fails inside the try block and does nothing.
        /// </summary>
        public async void GetIPTVChannels(List<string> urls)
        {
            HttpClient http = new HttpClient();

            string content = "";

            try
            {
                content = await http.GetStringAsync(urls[0]);
            }
            catch (Exception)
            {
            }

            if (content != "")
            {
                GetIPTVChannelLink(content);
                // The head is removed only after a successful parse, so the recursive call always
                // works on the next URL.
                urls.RemoveAt(0);
                if (urls.Count > 0)
                {
                    GetIPTVChannels(urls);
                }
            }
        }

        /// <summary>
        /// Parses channel anchors into IPTVChannelURLList, where the first URL seen for a name is
        /// kept. It can also show the channels as a full listing, or pass them to a channels row
        /// identified by elementID.
        /// </summary>
        public void GetIPTVChannelLink(string content, bool loadListPage = false, string elementID = "")
        {
            string channelLink = "";
            string channelName = "";
            if (content == null || content == "")
            {
                return;
            }

            // Entities are decoded first, so the literal quote and anchor markers below match even
            // where the source HTML had them escaped.
            content = System.Net.WebUtility.HtmlDecode(content);
            List<Drama> iptvChannels = new List<Drama>();

            while (content.IndexOf(" href=\"?act=play") > -1)
            {
                // Takes the query text after "?act=play" up to the closing quote before the data
                // attribute. The channel name is the anchor text that follows.
                channelLink = GetInnerHTML(ref content, " href=\"?act=play", "\" data");
                channelName = GetInnerHTML(ref content, ">", "</a>");
                if (!IPTVChannelURLList.ContainsKey(channelName))
                {
                    IPTVChannelURLList.Add(channelName, "http://iptv807.com/?act=play" + channelLink);
                }

                // Drama objects are built only when something will display them. Unlike the URL
                // map, this list keeps duplicate names.
                if (loadListPage || elementID != "")
                {
                    Drama iptvChannel = new Drama();
                    iptvChannel.dramaTitle = channelName;
                    iptvChannel.dramaLink = "http://iptv807.com/?act=play" + channelLink;
                    iptvChannel.dramaImg = "";
                    iptvChannels.Add(iptvChannel);
                }
            }

            // When loadListPage is true it takes precedence, and elementID is then ignored.
            if (loadListPage)
            {
                LoadAllDramaPage(iptvChannels, "", 1, 1, "", "", "", "", "1");
            }
            else if (elementID != "")
            {
                LoadVideoIntoChannelsRowBlock(iptvChannels, elementID, "iptv");
            }
        }
    }
}
