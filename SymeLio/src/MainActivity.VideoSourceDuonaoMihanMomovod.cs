/*
 * Loads drama listings, search results and drama detail pages from several video sites, and
 * switches which stream source the current drama plays. Each scraper downloads one page with
 * HttpClient and pulls fields out of the HTML text by repeated GetInnerHTML calls on a ref string,
 * so the order of those calls decides what each one finds. Listing and search scrapers append
 * cards to the list they are given and call themselves for the next page; only the final call in
 * that chain hands the list to LoadAllDramaPage or LoadAllDramaPageDynamically. Detail scrapers
 * replace the shared currentDrama, fill its episode dictionary and then show it or only record it
 * as recent. The source-switching methods read currentDrama.dramaEpisodeSources and
 * dramaEpisodeSource and send the chosen URL to the web view, either as a plain page load or
 * through an HLS player template.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;

using Android.Support.V7.App;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Stores sourceName as the current drama's chosen source before checking that it exists,
        /// so an unknown name is still remembered and can be tried again later by the delayed
        /// overload. Nothing happens when no drama is loaded.
        /// </summary>
        public void ChangeVideoSource(string sourceName)
        {
                if (currentDrama != null)
                {
                    currentDrama.dramaEpisodeSource = sourceName;
                    if (currentDrama.dramaEpisodeSources.ContainsKey(sourceName))
                    {
                        string url = currentDrama.dramaEpisodeSources[sourceName];
                        ProcessVideoSource(url);

                    }
                }
        }
        /// <summary>
        /// Dandanzan channels play the stream URL inside the local HLS player page and then call
        /// hwc.HandlingDandanzan(). Every other channel navigates the web view straight to the URL.
        /// </summary>
        public void ProcessVideoSource(string url)
        {
            if (ChannelType == DramaConfig.Dandanzan.channelType)
            {
                PlayHLSVideo(url);
                hwc.HandlingDandanzan();
            }
            else
            {
                webView.LoadUrl(url);
            }
        }
        /// <summary>
        /// Reads the player template named by MainActivity.hlsVideoPlayer and replaces every
        /// "{video}" placeholder with the stream URL. The URL is inserted as given, so it must
        /// already be in the form the template expects.
        /// </summary>
        public void PlayHLSVideo(string url)
        {
            string StringHTML = GetFileContent(MainActivity.hlsVideoPlayer);
            StringHTML = StringHTML.Replace("{video}", url);
            LoadHTML(StringHTML);
        }
        /// <summary>
        /// Waits, then plays the remembered source again. The seconds are turned into whole
        /// milliseconds through text: 1.5 becomes the text "1500" and a 1500 ms delay, while the
        /// default 0 gives no wait.
        /// </summary>
        public async void ChangeVideoSource(double delaySeconds=0)
        {
            await Task.Delay(int.Parse((delaySeconds*1000).ToString()));
            
            // All four checks must pass: a drama is loaded, it has at least one source, and a
            // source name has been remembered that is neither null nor empty.
            if (currentDrama != null && currentDrama.dramaEpisodeSources.Count > 0 && currentDrama.dramaEpisodeSource!=null && currentDrama.dramaEpisodeSource != "")
            {
                ChangeVideoSource(currentDrama.dramaEpisodeSource);
            }
        }
        /// <summary>
        /// True only when a drama is loaded and a non-empty source name is remembered. It does not
        /// check whether that name is still a key in dramaEpisodeSources.
        /// </summary>
        public bool WillChangeSource()
        {
            if (currentDrama != null && currentDrama.dramaEpisodeSource != null && currentDrama.dramaEpisodeSource != "")
            { return true; }
            else {
                return false;
            }
        }
        /// <summary>
        /// Gives the current drama a new empty source dictionary, but only when the old one had
        /// entries. The remembered source name in dramaEpisodeSource is left as it is.
        /// </summary>
        public void ResetVideoSource()
        {
                if (currentDrama != null && currentDrama.dramaEpisodeSources.Count > 0)
                {
                    currentDrama.dramaEpisodeSources = new Dictionary<string, string>();
                }
        }
        /// <summary>
        /// Builds a full-screen popup with a Close button and one button per source, then injects
        /// it with JavaScript. The popup is built only when no element with id sourcePopup exists
        /// yet. Later calls only unhide that element, so the buttons are the ones from the first
        /// call on the page.
        /// </summary>
        public void ShowVideoSource()
        {
            if (currentDrama != null && currentDrama.dramaEpisodeSources.Count > 0)
            {
                string sourceListHTML = "";
                sourceListHTML += "<div id='sourcePopup' style='width:100%;height:100%;transition-duration:0.5s;position:fixed;top:20px;left:0px;padding:0px;margin:0px;background-color:black;opacity:0.95;'>";
                sourceListHTML += "<div style='display:flex;flex-direction:column;margin-top:10px;align-items:center;height:95%;overflow-y:scroll;' >";
                sourceListHTML += "<button id='btnCloseSourcePopup' class='btnVideoSource' onclick=\" document.getElementById('sourcePopup').style.display='none';   \" onfocus=\"this.style.border='1px solid orange';this.style.color='orange';this.scrollIntoView({ block: 'center', behavior: 'auto' });\" onblur=\"this.style.border='1px solid white';this.style.color='white';\" style='min-height:60px;min-width:10%;position:absolute;right:10px;outline:none;border:none;background-color:black;font-size:25px;color:white;border:1px solid white; border-radius:10px;'>" + Translate("Close") + "</button>";

                foreach (KeyValuePair<string, string> entry in currentDrama.dramaEpisodeSources)
                {
                    sourceListHTML += "<button class='btnVideoSource' onclick=\" window.local_obj.changeVideoSource('" + EncodeHtmlText(EncodeJsStringContent(entry.Key)) + "', '"+ EncodeHtmlText(EncodeJsStringContent(entry.Value))+"'); \" onfocus=\"this.style.border='1px solid orange';this.style.color='orange';this.scrollIntoView({ block: 'center', behavior: 'auto' });\" onblur=\"this.style.border='1px solid white';this.style.color='white';\" style='min-height:60px;margin-top:25px;width:50%;outline:none;border:none;background-color:black;font-size:25px;color:white;border:1px solid white; border-radius:10px;' >" + EncodeHtmlText(entry.Key) + "</button>";
                    
                }
                // This closes the inner scrolling column. The HTML is then placed inside a
                // JavaScript template literal, so backticks and ${ in the names must already be
                // escaped, which both encoders do.
                sourceListHTML += "</div>";
               
                string cmd= "if(document.getElementById('sourcePopup')==null){var sourcePopupDiv = document.createElement('div');sourcePopupDiv.innerHTML = `"+ sourceListHTML + "`;document.body.appendChild(sourcePopupDiv);sourcePopupDiv.firstElementChild.firstElementChild.nextElementSibling.focus();}else{document.getElementById('sourcePopup').style.display='block';}";
                webView.EvaluateJavascript(cmd, null);
            }
        }
        /// <summary>
        /// Keeps letters, digits, spaces and surrogate halves and turns every other UTF-16 unit
        /// into a decimal character reference, for example '&lt;' (60) into "&amp;#60;". A null
        /// input gives an empty string.
        /// </summary>
        private static string EncodeHtmlText(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (char.IsLetterOrDigit(c) || char.IsSurrogate(c) || c == ' ') { sb.Append(c); }
                else { sb.Append("&#").Append((int)c).Append(';'); }
            }
            return sb.ToString();
        }
        private static string EncodeJsStringContent(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (char.IsLetterOrDigit(c) || c == ' ') { sb.Append(c); }
                else { sb.Append("\\u").Append(((int)c).ToString("x4")); }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Makes one request to url with the keyword appended and hands every card found to
        /// LoadAllDramaPage. Results are not checked against this.dramas here, and currentPage is
        /// not used.
        /// </summary>
        public async void SearchDuonao(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            if (url == "") { return; }
            using HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                // Any failure leaves content empty, so the parse is skipped but the result page is
                // still shown with whatever the list already held.
                content = await Client.GetStringAsync(url + keyword);
            }
            catch (Exception e) { }

            if (content != "")
            {

                // The loop ends only because each GetInnerHTML call cuts content past the text it
                // matched. Link, image and title must be read in this order, since each search
                // starts where the previous one stopped. The link marker includes a newline, so it
                // matches only when the anchor starts on the line after the poster div.
                while (content.IndexOf("video_poster\">") > -1)
                {
                    Drama drama = new Drama();

                    drama.dramaLink = domain + GetInnerHTML(ref content, "video_poster\">\n<a href=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref content, "<img src=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "class=\"title\">\n", "\n</a>");
                    dramas.Add(drama);
                }
            }

            LoadAllDramaPage(dramas, "", 1, 1);



        }


        /// <summary>
        /// Walks the paginated list of one site, starting from a base URL and adding cards to
        /// dramas until a page brings nothing new or the page limit is passed. A TotalPageNum of 0
        /// means no limit. Sorting and DramaType are only passed along, and DramaType is sent as
        /// the class parameter.
        /// </summary>
        public async void GetDuonaoListingPage(List<Drama> dramas
        , string url
        , int CurrentPageNum = 1
        , int TotalPageNum = 1
        , string Year = ""
        , string DramaType = ""
        , string Country = ""
        , string ListType = ""
        , string Sorting = "1"
        , bool loadPage = true
        )
        {
            if (url == "") { return; }
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            int currentDramaNum = dramas.Count;
            // The unchanged base URL is kept as domain. It is used to make card links absolute,
            // and it is what the recursive call receives, so each call builds the query again from
            // the base.
            string domain = url;
            
            try
            {
                url = url + "/list?";
                string P_ListType = "type=" + ListType;
                string P_Country = "area=" + Country;
                string P_DramaType = "class=" + DramaType;
                string P_CurrentPageNum = "page=" + CurrentPageNum.ToString();
                string P_Year = "year=" + Year;
                url = url + P_ListType + "&" + P_Country + "&" + P_DramaType + "&" + P_CurrentPageNum + "&" + P_Year;
                content = await Client.GetStringAsync(url);
            }
            catch (Exception) { }

            if (content != "")
            {

                while (content.IndexOf("video_poster\">") > -1)
                {
                    Drama drama = new Drama();

                    drama.dramaLink = domain + GetInnerHTML(ref content, "video_poster\">\n<a href=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref content, "<img src=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "class=\"title\">\n", "\n</a>");

                    // Duplicates are checked against the activity's own dramas field, not against
                    // the list passed in. When loadPage is false, the card is also added to that
                    // field, so later pages skip it.
                    if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                    {
                        dramas.Add(drama);

                        if (!loadPage)
                        {
                            this.dramas.Add(drama);
                        }
                    }
                }
            }

            CurrentPageNum = CurrentPageNum + 1;
            // The count taken before parsing stops the chain on a page that added nothing. Example
            // with TotalPageNum 2 starting at page 1: page 1 moves the counter to 2, 2 < 3 so page
            // 2 is fetched; there the counter becomes 3, 3 < 3 fails, and the list is shown with
            // CurrentPageNum 3.
            if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
            {
                // The recursive call is not awaited, so this call returns at once and the next
                // page's own call decides when the list is finally shown.
                GetDuonaoListingPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage);
            }
            else
            {
                if (loadPage)
                {
                    LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
                else
                {
                    LoadAllDramaPageDynamically(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);


                }
            }
        }
        /// <summary>
        /// Downloads one drama's detail page and makes it the currentDrama, replacing the previous
        /// one. Nothing changes if the download fails or returns an empty page.
        /// </summary>
        public async void GetDuonaoDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                content = await Client.GetStringAsync(url);
            }
            catch (Exception) { }

            if (content != "")
            {

                // Title, description and thumbnail must be read in this order, because each read
                // moves content forward. The thumbnail is the first image that directly follows a
                // closing script tag.
                string title = GetInnerHTML(ref content, "keywords\" content=\"", "\"");
                string description = GetInnerHTML(ref content, "name=\"description\" content=\"", "\"");
                string thumbnail = GetInnerHTML(ref content, "</script><img src=\"", "\"");
                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = thumbnail;
                currentDrama.dramaDesc = description;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.duonaolive.channelType;

                int episodeNumber = 1;
                List<string> EpisodeNames = new List<string>();
                List<string> EpisodeLinks = new List<string>();

                // Each "/play?" link becomes an absolute episode URL, and the text on the line
                // after the next ">\n" is its label. The running number makes names like "1 - HD"
                // and "2 - HD", so repeated labels never clash as dictionary keys.
                while (content.IndexOf("/play?") > -1)
                {
                    string episodeLink = domain + "/play?" + GetInnerHTML(ref content, "/play?", "\"");
                    string episodeLabel = GetInnerHTML(ref content, ">\n", "\n");
                    string EpisodeName = episodeNumber.ToString() + " - " + episodeLabel;
                    episodeNumber = episodeNumber + 1;

                    EpisodeNames.Add(EpisodeName);
                    EpisodeLinks.Add(episodeLink);

                }
                // The name and link lists are filled together, so index i in both refers to the
                // same episode.
                for (int i = 0; i < EpisodeNames.Count; i++)
                {
                    currentDrama.dramaEpisodes.Add(EpisodeNames[i], EpisodeLinks[i]);
                }

                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {
                    // When the page is not shown, the drama is only recorded as recent. The value
                    // recorded is the CurrentURL member, not the url argument.
                    AddRecentDrama(CurrentURL, false);

                }
            }
        }
        /// <summary>
        /// Reads one page of a listing whose URL template contains the literal words country, page
        /// and year, and keeps paging like GetDuonaoListingPage. On the first call it can fall back
        /// once to the previous year when the current year has no entries.
        /// </summary>
        public async void GetMihanDramaListingPage(List<Drama> dramas
        , string url
        , int CurrentPageNum = 1
        , int TotalPageNum = 1
        , string Year = ""
        , string DramaType = ""
        , string Country = ""
        , string ListType = ""
        , string Sorting = "1"
        , bool loadPage = true
        , bool firstTime = false
        )
        {
            if (url == "") { return; }
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                // Replace changes every occurrence of those plain words anywhere in the URL, so
                // the template must not use them elsewhere. The template itself is what gets
                // passed on, so each page starts again from the placeholders.
                string newUrl = url.Replace("country", Country).Replace("page", CurrentPageNum.ToString()).Replace("year", Year);
                content = await Client.GetStringAsync(newUrl);
            }
            catch (Exception) { }
            if (content != "")
            {
                // Reading this value also moves content past the first occurrence of that marker
                // text, so the card loop starts after it.
                string UpdateStatus = GetInnerHTML(ref content, "最新", "<");
                while (content.IndexOf("title=") > -1)
                {
                    Drama drama = new Drama();

                    // Image, update remark, link and title are read in this order for each card.
                    // The loop continues as long as any title= remains after the last read.
                    drama.dramaImg = GetInnerHTML(ref content, "data-echo=\"", "\"");
                    drama.latestUpdatedEpisode = GetInnerHTML(ref content, "listbox-remarks\">", "<");
                    drama.dramaLink = domain + GetInnerHTML(ref content, "a href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                    {
                        dramas.Add(drama);
                        if (!loadPage)
                        {
                            this.dramas.Add(drama);
                        }
                    }


                }
            }
            CurrentPageNum = CurrentPageNum + 1;
            // The fallback runs only on the first call, only when nothing was found, and only when
            // Year equals GetCurrentYear(). Undoing the page increment means the same page number
            // is requested for the previous year. For example, page 1 is raised to 2, lowered back
            // to 1, and fetched again with the earlier year. firstTime is false in every later
            // call, so this happens at most once.
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum = CurrentPageNum - 1;
                GetMihanDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage,false);
            }
            else
            {
                // The same stop rule as in GetDuonaoListingPage applies: stop when the page limit
                // is passed or when a page adds no new card.
                if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
                {
                    GetMihanDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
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
        /// Replaces currentDrama with the drama parsed from one detail page. Episode links are
        /// collected from anchors whose attributes use single quotes.
        /// </summary>
        public async void GetMihanDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                content = await Client.GetStringAsync(url);
            }
            catch (Exception) { }

            if (content != "")
            {
                string title = GetInnerHTML(ref content, "title=\"", "\"");
                string thumbnail = GetInnerHTML(ref content, "img src=\"", "\"");
                string description = GetInnerHTML(ref content, "detail-desc\">", "</");
                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = thumbnail;
                currentDrama.dramaDesc = description;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.Mihan.channelType;

                // This read is used only to move content to the episode list, so the anchors
                // before it are not taken as episodes.
                string EPListHTML = GetInnerHTML(ref content, "choosepisodes-list", ">");

                List<string> EpisodeNames = new List<string>();
                List<string> EpisodeLinks = new List<string>();

                while (content.IndexOf("<a title=") > -1)
                {
                    string EpisodeName = GetInnerHTML(ref content, "title='", "'");
                    string EpisodeLink = domain + GetInnerHTML(ref content, "href='", "'");
                    // Every "www" in the absolute link becomes "m", including any inside the path.
                    EpisodeLink = EpisodeLink.Replace("www", "m");
                    EpisodeNames.Add(EpisodeName);
                    EpisodeLinks.Add(EpisodeLink);
                }
                // A name already present gets its index added, so two "HD" entries at positions 0
                // and 3 become "HD" and "HD(3)".
                for (int i = 0; i < EpisodeNames.Count; i++)
                {
                    if (currentDrama.dramaEpisodes.ContainsKey(EpisodeNames[i]))
                    {
                        EpisodeNames[i] += "(" + i.ToString() + ")";
                    }
                    currentDrama.dramaEpisodes.Add(EpisodeNames[i], EpisodeLinks[i]);
                }
                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }
            }
        }
        /// <summary>
        /// Pages through a listing whose template uses {country}, {page}, {year} and {listtype}
        /// placeholders. Paging, the one-time previous-year fallback and the duplicate checks work
        /// as in GetMihanDramaListingPage.
        /// </summary>
        public async void GetDonaoTvDramaListingPage(List<Drama> dramas
        , string url
        , int CurrentPageNum = 1
        , int TotalPageNum = 1
         , string Year = ""
        , string DramaType = ""
        , string Country = ""
        , string ListType = ""
        , string Sorting = "1"
        , bool loadPage = true
        , bool firstTime = false
        )
        {
            if (url == "") { return; }
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                string newUrl = url.Replace("{country}", Country).Replace("{page}", CurrentPageNum.ToString()).Replace("{year}", Year).Replace("{listtype}", ListType);

                if (Country == "")
                {
                    newUrl = newUrl.Replace("/area/", "");



                }
                content = await Client.GetStringAsync(newUrl);
            }
            catch (Exception) { }
            if (content != "")
            {

                while (content.IndexOf("vodlist_thumb lazyload") > -1)
                {
                    Drama drama = new Drama();
                    // This read only moves content past the card's class marker, so the following
                    // href, title and data-original reads belong to this card.
                    string InnerHTML = GetInnerHTML(ref content, "vodlist_thumb lazyload", "\"");
                    drama.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    // The update label is read only when ListType is not "1". In that case the
                    // next card's reads start right after the image attribute.
                    if (ListType != "1")
                    {
                        drama.latestUpdatedEpisode = GetInnerHTML(ref content, "text_right\">", "<");
                    }
                    if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                    {
                        dramas.Add(drama);
                        if (!loadPage)
                        {
                            this.dramas.Add(drama);
                        }
                    }
                }

            }
            CurrentPageNum = CurrentPageNum + 1;
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum = CurrentPageNum - 1;
                GetDonaoTvDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
            }
            else
            {
                if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
                {
                    GetDonaoTvDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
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
        /// Parses one detail page into currentDrama. Episode anchors are read up to the first link
        /// that points back to a detail page.
        /// </summary>
        public async void GetDonaoTVDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                content = await Client.GetStringAsync(url);
            }
            catch (Exception) { }

            if (content != "")
            {
                // This read moves content to the thumbnail block, so the next title= and
                // data-original= belong to the cover. A thumbnail with no "http" anywhere in it is
                // treated as relative and gets the domain in front.
                string htmlData = GetInnerHTML(ref content, "content_thumb", "<");
                string title = GetInnerHTML(ref content, "title=\"", "\"");
                string thumbnail = GetInnerHTML(ref content, "data-original=\"", "\"");
                if (thumbnail.IndexOf("http") == -1)
                {
                    thumbnail = domain + thumbnail;
                }

                // The genre and description reads also advance content, which puts the later
                // play-list search after the description.
                string genre = GetInnerHTML(ref content, "剧情介绍", "<");
                string description = GetInnerHTML(ref content, "clearfix\"><span>", "</span>");
                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = thumbnail;
                currentDrama.dramaDesc = description;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.donaotv.channelType;

                string episodeHTML = GetInnerHTML(ref content, "播放列表", ">");

                List<string> EpisodeNames = new List<string>();
                List<string> EpisodeLinks = new List<string>();
                // Links that are the javascript placeholders, and links already collected, are
                // skipped. The first link containing "detail" ends the list.
                while (content.IndexOf("<a href") > -1)
                {
                    string EpisodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    if (EpisodeLink == domain + "javascript:void(0);") { continue; }
                    if (EpisodeLink == domain + "javascript:;") { continue; }
                    if (EpisodeLinks.Contains(EpisodeLink)) { continue; }
                    if (EpisodeLink.IndexOf("detail") > -1) { break; }
                    string EpisodeName = GetInnerHTML(ref content, ">", "<");
                    EpisodeNames.Add(EpisodeName);
                    EpisodeLinks.Add(EpisodeLink);
                }

                // The counter rises only when the numbered name is already taken. For example,
                // "HD", "HD", "SD" become "1-HD", "2-HD" and "2-SD".
                int count = 1;
                for (int i = 0; i < EpisodeNames.Count; i++)
                {
                    if (currentDrama.dramaEpisodes.ContainsKey(count.ToString() + "-" + EpisodeNames[i]))
                    {
                        count++;
                    }
                    currentDrama.dramaEpisodes.Add(count.ToString() + "-" + EpisodeNames[i], EpisodeLinks[i]);
                }

                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {
                    AddRecentDrama(CurrentURL, false);

                }
            }
        }
        /// <summary>
        /// Works like GetDonaoTvDramaListingPage for a site whose cards use the double-underscore
        /// class and a text-center update label. A relative image path gets the domain added in
        /// front.
        /// </summary>
        public async void GetMomoVodTvDramaListingPage(List<Drama> dramas
        , string url
        , int CurrentPageNum = 1
        , int TotalPageNum = 1
        , string Year = ""
        , string DramaType = ""
        , string Country = ""
        , string ListType = ""
        , string Sorting = "1"
        , bool loadPage = true
        , bool firstTime = false
        )
        {
            if (url == "") { return; }
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);

            try
            {
                string newUrl = url.Replace("{country}", Country).Replace("{page}", CurrentPageNum.ToString()).Replace("{year}", Year).Replace("{listtype}", ListType);

                if (Country == "")
                {
                    newUrl = newUrl.Replace("/area/", "");



                }
                content = await Client.GetStringAsync(newUrl);
            }
            catch (Exception) { }
            if (content != "")
            {

                while (content.IndexOf("vodlist__thumb lazyload") > -1)
                {

                    Drama drama = new Drama();
                    string epHTML = GetInnerHTML(ref content, "vodlist__thumb lazyload", "\"");
                    drama.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    if (drama.dramaImg.IndexOf("http") == -1)
                    {
                        drama.dramaImg = domain + drama.dramaImg;
                    }
                   
                        // The update label is read for every card, whatever the ListType, so each
                        // card's reads consume up to that label.
                        drama.latestUpdatedEpisode = GetInnerHTML(ref content, "text-center\">", "<");
                    
                    if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                    {
                        dramas.Add(drama);
                        if (!loadPage)
                        {
                            this.dramas.Add(drama);
                        }
                    }
                }

            }
            CurrentPageNum = CurrentPageNum + 1;
            // The one-time previous-year fallback and the paging stop rules here are the same as
            // in the other listing scrapers.
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum = CurrentPageNum - 1;
                GetMomoVodTvDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage,false);
            }
            else
            {
                if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
                {
                    GetMomoVodTvDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage,false);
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
        /// Searches one page at a time through a template with {keyword} and {page}, always
        /// fetching pages 1 to 10 in turn before showing the results. An empty result page does not
        /// end the chain early.
        /// </summary>
        public async void SearchDonaoTV(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                string searchUrl = url.Replace("{keyword}", keyword).Replace("{page}", currentPage.ToString());
                content = await Client.GetStringAsync(searchUrl);
            }
            catch (Exception) { }

            if (content != "")
            {

                while (content.IndexOf("vodlist_thumb lazyload") > -1)
                {
                    Drama drama = new Drama();

                    drama.dramaLink = domain + GetInnerHTML(ref content, "vodlist_thumb lazyload\" href=\"", "\"");
                    // Only links containing "/vod/detail/" are kept. For any other link, only its
                    // href has been read, and the loop goes on to the next card marker.
                    if (drama.dramaLink.IndexOf("/vod/detail/") != -1)
                    {

                        drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                        drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");

                        // The update label is taken only if its marker appears within the next 100
                        // characters, which ties it to this card and not to a later one.
                        if (content.IndexOf("text_right\">") > -1 && content.IndexOf("text_right\">") < 100)
                        {
                            drama.latestUpdatedEpisode = GetInnerHTML(ref content, "text_right\">", "<");
                        }
                        if (drama.dramaImg.IndexOf("http") == -1)
                        {
                            drama.dramaImg = domain + drama.dramaImg;
                        }
                        // New cards are added only to the list passed in. this.dramas is used only
                        // to skip cards that are already there.
                        if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                        {
                            dramas.Add(drama);

                        }
                    }

                }



            }
            // Page 10 ends the chain. Every earlier page starts a new, unawaited call for the next
            // one.
            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "", 1, 1);
            }
            else
            {
                SearchDonaoTV(dramas, url, keyword, currentPage + 1);
            }

        }
        /// <summary>
        /// Parses a detail page into currentDrama. The description is taken as the text between the
        /// next pair of single quotes after the synopsis marker.
        /// </summary>
        public async void GetMomovodTVDramaPage(string url, bool loadDramaPage = true)
        {
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                content = await Client.GetStringAsync(url);
            }
            catch (Exception) { }

            if (content != "")
            {
                // Each read here moves content forward, so the cover title and image come from the
                // thumbnail block, and the year and synopsis reads place content just before the
                // description.
                string htmlData = GetInnerHTML(ref content, "thumb picture", "\"");
                string title = GetInnerHTML(ref content, "title=\"", "\"");
                string thumbnail = GetInnerHTML(ref content, "data-original=\"", "\"");
                if (thumbnail.IndexOf("http") == -1)
                {
                    thumbnail = domain + thumbnail;
                }

                string year = GetInnerHTML(ref content, "年份", "<");
                string genre = GetInnerHTML(ref content, "劇情簡介", ",");
                string description = GetInnerHTML(ref content, "'", "'");
                currentDrama = new Drama();
                currentDrama.dramaTitle = title;
                currentDrama.dramaImg = thumbnail;
                currentDrama.dramaDesc = description;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.momovodtv.channelType;

                List<string> EpisodeNames = new List<string>();
                List<string> EpisodeLinks = new List<string>();
                // Only anchors after a "btn btn-default" marker are episode candidates. The
                // javascript placeholders and repeated links are skipped, and episode keys are
                // numbered the same way as in GetDonaoTVDramaPage.
                while (content.IndexOf("btn btn-default") > -1)
                {
                    string epAllHTML = GetInnerHTML(ref content, "btn btn-default", "\"");
                    string EpisodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    if (EpisodeLink == domain + "javascript:void(0);") { continue; }
                    if (EpisodeLink == domain + "javascript:;") { continue; }
                    if (EpisodeLinks.Contains(EpisodeLink)) { continue; }
                    string EpisodeName = GetInnerHTML(ref content, ">", "<");
                    EpisodeNames.Add(EpisodeName);
                    EpisodeLinks.Add(EpisodeLink);
                }

                int count = 1;
                for (int i = 0; i < EpisodeNames.Count; i++)
                {
                    if (currentDrama.dramaEpisodes.ContainsKey(count.ToString() + "-" + EpisodeNames[i]))
                    {
                        count++;
                    }
                    currentDrama.dramaEpisodes.Add(count.ToString() + "-" + EpisodeNames[i], EpisodeLinks[i]);
                }

                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {

                    AddRecentDrama(CurrentURL, false);

                }
            }
        }

        /// <summary>
        /// Fetches search pages 1 to 10 in turn and shows the collected results after the tenth.
        /// Each result's image and update label are read before its anchor, so results whose
        /// markers come in a different order would pair fields from neighbouring entries.
        /// </summary>
        public async void SearchMoMoVodTV(List<Drama> dramas, string url, string keyword, int currentPage = 1)
        {
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            string domain = GetDomain(url);
            try
            {
                string searchUrl = url.Replace("{keyword}", keyword).Replace("{page}", currentPage.ToString());
                content = await Client.GetStringAsync(searchUrl);
            }
            catch (Exception) { }

            if (content != "")
            {

                while (content.IndexOf("<a class=\"searchkey\"") > -1)
                {
                    Drama drama = new Drama();

                    drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");

                    drama.latestUpdatedEpisode = GetInnerHTML(ref content, "text-center\">", "<");


                    drama.dramaLink = domain + GetInnerHTML(ref content, "<a class=\"searchkey\" href=\"", "\"");
                    // The title is the anchor's text, read from the ">" that ends the searchkey
                    // link tag.
                    drama.dramaTitle = GetInnerHTML(ref content, ">", "<");
                    if (drama.dramaImg.IndexOf("http") == -1)
                    {
                        drama.dramaImg = domain + drama.dramaImg;
                    }
                    if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                    {
                        dramas.Add(drama);

                    }


                }



            }
            if (currentPage == 10)
            {
                LoadAllDramaPage(dramas, "", 1, 1);

            }
            else
            {
                SearchMoMoVodTV(dramas, url, keyword, currentPage + 1);
            }
        }
        /// <summary>
        /// Pages through a listing whose template uses {area}, {page}, {year} and {type}, with
        /// paging and the year fallback as in the other listing scrapers.
        /// </summary>
        public async void GetOlevodDramaListingPage(List<Drama> dramas
        , string url
        , int CurrentPageNum = 1
        , int TotalPageNum = 1
        , string Year = ""
        , string DramaType = ""
        , string Country = ""
        , string ListType = ""
        , string Sorting = "1"
        , bool loadPage = true
        , bool firstTime = false
        )
        {
            if (url == "") { return; }
            HttpClient Client = new HttpClient(new newClientHandler());
            string content = "";
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            try
            {
                // Without a year, the whole "/year/{year}" segment is removed from url itself. The
                // recursive calls below receive this shortened template.
                if (Year== "")
                {
                    url = url.Replace("/year/{year}", "");
                }
                string searchUrl = url.Replace("{area}",Country).Replace("{page}", CurrentPageNum.ToString()).Replace("{year}", Year).Replace("{type}",ListType);
                content = await Client.GetStringAsync(searchUrl);
            }
            catch (Exception) { }

            if (content != "")
            {

                while (content.IndexOf("data-original=\"") > -1)
                {
                    Drama drama = new Drama();

                    drama.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
                    // The voddate label is read only when that marker still occurs somewhere in
                    // the remaining content.
                    if (content.IndexOf("class='voddate'>") != -1)
                    {
                        drama.latestUpdatedEpisode = GetInnerHTML(ref content, "class='voddate'>", "<");
                    }


                    drama.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
                    drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    if (drama.dramaImg.IndexOf("http") == -1)
                    {
                        drama.dramaImg = domain + drama.dramaImg;
                    }
                    if (!this.dramas.Exists((d) => d.dramaLink == drama.dramaLink))
                    {
                        dramas.Add(drama);

                        if (!loadPage)
                        {
                            this.dramas.Add(drama);
                        }
                    }


                }



            }
            // As in the other listings, the counter moves on first, and the fallback undoes that
            // when it retries the same page for the previous year.
            CurrentPageNum = CurrentPageNum + 1;
            if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
            {
                Year = (DateTime.Now.Year - 1).ToString();
                CurrentPageNum = CurrentPageNum - 1;
                GetOlevodDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage,false);
            }
            else
            {
                // The chain ends on the page that adds no new card or that passes TotalPageNum,
                // and that call shows the list either fully or dynamically according to loadPage.
                if ((TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1) && currentDramaNum < dramas.Count)
                {
                    GetOlevodDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage,false);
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
    }
}
