/*
 * Builds and drives the pages shown in the main WebView from scraped drama data. Listing and
 * detail pages are fetched over HTTP and cut apart with string-search helpers that advance a
 * shared content string, producing Drama objects. Those objects become either per-channel rows of
 * focusable blocks injected with JavaScript, or a full detail page built by filling placeholders
 * in an asset template. Home-page sections are built by injecting trimmed HTML into reusable divs
 * under 'background-block'. The last group of helpers sends delayed synthetic taps and media keys
 * so remote, touch and web navigation work on TV, tablet and phone.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Android.Views;
using Android.Media;
using Android.Util;
using Android.Content;
using Android.Content.Res;
using Android.Net;

using System;
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;

using Xamarin.Essentials;
using Android.Graphics;
using Android.Hardware.Display;


namespace SymeLio
{
    public partial class MainActivity : Android.Support.V7.App.AppCompatActivity
    {

        /********************************************  User Interface ********************************************/

        public void LoadVideoIntoChannelsRowBlock(List<Drama> dramas, string elementID, string channelType)
        {
            // Blocks get consecutive tabindex values from 20 in list order, so keyboard and D-pad
            // focus follows the order of the dramas list.
            int tabIndex = 20;
            // All WebView calls run inside this action, which is posted to the view so they happen
            // on its UI thread.
            Action action = () =>
            {
                // An empty list or an empty target id leaves the existing row untouched rather
                // than clearing it.
                if (dramas.Count == 0 || elementID == "")
                {
                    return;
                }

                // If focus sits on a block inside this row, it is first moved to the first child
                // of the element just before the row's grandparent, so focus is not lost when
                // innerHTML is cleared on the next statement.
                webView.EvaluateJavascript("if(document.activeElement.parentElement.id == '" + elementID + "'){" +
                                                    "document.activeElement.parentElement.parentElement.previousElementSibling.firstElementChild.focus(); } " +
                                                    "document.getElementById('" + elementID + "').innerHTML='';"
                                                    , null);

                // Each drama gets its own EvaluateJavascript call, so blocks are appended one at a
                // time in list order.
                foreach (Drama drama in dramas)
                {
                    // The title is decoded and then re-encoded so entities already in the scraped
                    // text are not encoded twice, and the result is passed through JsEscape so it
                    // can sit inside a single-quoted JS string. The click handler navigates to the
                    // link and also reports the title, channel type and link to the native side
                    // through local_obj.processListing. The focus handler scrolls the grandparent
                    // vertically and the row horizontally so the focused block lines up with the
                    // first block.
                    string script = @"
                
                    var channelBlock = document.createElement('div');
                    channelBlock.className = 'channel-block';
                    channelBlock.innerHTML = '" + JsEscape(System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlDecode(drama.dramaTitle))) + @"';
                    channelBlock.setAttribute('tabindex', " + tabIndex + @");

                    channelBlock.onclick = function(){
                        window.location.href = '" + JsEscape(drama.dramaLink) + @"';
                        window.local_obj.processListing('" + JsEscape(drama.dramaTitle) + "', '" + JsEscape(channelType) + "', '" + JsEscape(drama.dramaLink) + @"');

                    }

                    channelBlock.onfocus = function(){" +

("\n" + @"this.parentElement.parentElement.scrollTop=this.offsetTop-this.parentElement.parentElement.firstElementChild.nextElementSibling.firstElementChild.offsetTop;" + "\n" +
@"this.parentElement.scrollLeft=this.offsetLeft-this.parentElement.firstElementChild.offsetLeft;" + "\n") +

@"}		
" +@"
                    if (innerWidth > 1000)
                    {                       
                            channelBlock.style.minWidth='150px'; 
                            channelBlock.style.minHeight='150px'; 
                            channelBlock.style.width='150px'; 
                            channelBlock.style.height='150px';  
                    } 

                    document.getElementById('" + elementID + @"').appendChild(channelBlock);
                    ";


                    // The callback is null, so script errors are not reported back to C#.
                    webView.EvaluateJavascript(script, null);



                    // Moves on to the next tabindex, e.g. the third drama gets 22.
                    tabIndex++;
                }

                // Runs once, after every block of this row has been queued.
                FallbackStyle();

            };

            webView.Post(action);
        }

        /// <summary>
        /// Scrapes one listing page into dramas and then calls itself for the next page, so one
        /// call walks the whole listing. It runs as async void, so callers cannot await the end of
        /// the chain, and each recursive call is not awaited either. A TotalPageNum of 0 means
        /// there is no page limit. When the walk stops, LoadAllDramaPage gets the full list.
        /// </summary>
        public async void Get8MapleDramaListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "")
        {
            using HttpClient client = new HttpClient(new newClientHandler());
            
            // Stays empty when the request fails, so the parsing below is skipped for that page.
            string content = "";
            // Count before this page is parsed, compared below to tell whether the page added
            // anything.
            var currentDramaNum = dramas.Count;


            // ... Use HttpClient.
            try
            {
                // With a Year, the value is inserted before the URL's last character, e.g. "a/b/"
                // with Year "Y" gives "a/bY/", and the request then goes to "a/bY/page/2".
                var pageUrl = url;
                if (Year != "")
                {
                    pageUrl = url.Insert(url.Length - 1, Year);
                }

                // Any exception from the request is swallowed, and the page counts as empty.
                content = await client.GetStringAsync(pageUrl + "page/" + CurrentPageNum);
            }
            catch (Exception)
            {
            }

            // Each pass consumes one clip-link anchor. GetInnerHTML cuts content forward to its
            // data-id, and then past the title, href and src attributes, in that order, so the
            // attribute order in the page matters.
            if (content != "")
            {
                while (content.IndexOf("<a class=\"clip-link\"") > -1)
                {
                    // The return value is ignored; the call is made only to advance content past
                    // the anchor's opening.
                    GetInnerHTML(ref content, "<a class=\"clip-link\"", "data-id");

                    var drama = new Drama();
                    drama.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
                    drama.dramaLink = GetInnerHTML(ref content, "href=\"", "\"");
                    drama.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");

                    dramas.Add(drama);
                }
            }
            // The recursion test below uses the next page number, e.g. after page 3 of 3 the value
            // is 4, so the walk stops.
            CurrentPageNum += 1;

            // Recursion continues only while the next page is in range and the current page added
            // at least one drama, so an empty or failed page always ends the walk.
            if ((TotalPageNum == 0 || CurrentPageNum <= TotalPageNum) && currentDramaNum < dramas.Count)
            {
                // Not awaited: this call returns once the next request starts, and later pages
                // finish in the background.
                Get8MapleDramaListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType);
            }
            else
            {
                LoadAllDramaPage(dramas);
            }
        }

        /// <summary>
        /// Downloads a drama detail page and fills the shared currentDrama field with its title,
        /// image, description and an ordered map of episode name to link. It then either shows the
        /// detail page or only records the current URL as recently viewed. Any request failure
        /// leaves currentDrama unchanged and does nothing else.
        /// </summary>
        public async void Get8mapleDramaPage(string url, bool loadDramaPage = true)
        {
            // Created without the custom handler that the listing scraper uses.
            HttpClient client = new HttpClient();

            // Cleared to "" on failure so the single check below covers both an empty body and an
            // error.
            string content;
            // ... Use HttpClient.
            try
            {
                content = await client.GetStringAsync(url);
            }
            catch (Exception)
            {                
                content = "";
            }

            if (content != "")
            {
                // Moves content to the first "tr" after "tbody", so the searches that follow only
                // look inside the detail table.
                GetInnerHTML(ref content, "tbody", "tr");

                var drama_img = "https:" + GetInnerHTML(ref content, "img src=\"", "\" width=");

                // Two fixed label strings are removed from all remaining content before the title
                // and description are read, so they never appear in either.
                content = content.Replace("線上看", "");
                content = content.Replace("簡介", "");

                var drama_title = GetInnerHTML(ref content, "<h3>", "</h3>");
                var drama_desc = GetInnerHTML(ref content, "</center>", "</td>");

                // currentDrama is replaced, not updated, so no episodes from an earlier drama
                // carry over.
                currentDrama = new Drama();
                currentDrama.dramaTitle = drama_title;
                currentDrama.dramaImg = drama_img;
                currentDrama.dramaDesc = drama_desc;
                currentDrama.dramaLink = url;
                currentDrama.channelType = DramaConfig.Maple8.channelType;

                // Each pass reads one link and its text and advances content past them, so links
                // are taken in page order.
                while (content.IndexOf("a href=\"") > -1)
                {
                    var episode_link = "https:" + GetInnerHTML(ref content, "a href=\"", "\">");
                    var episode_name = GetInnerHTML(ref content, ">", "</a>");

                    // A repeated name gets the current episode count appended, e.g. a second "1"
                    // after two entries becomes "1(2)", so Add does not throw on a duplicate key.
                    if (currentDrama.dramaEpisodes.ContainsKey(episode_name))
                    {
                        episode_name += "(" + currentDrama.dramaEpisodes.Count + ")";
                    }
                    currentDrama.dramaEpisodes.Add(episode_name, episode_link);

                    // Stops once "</tbody>" starts within the first 10 characters of what is left.
                    // The test is also true when "</tbody>" is absent, because IndexOf then
                    // returns -1, so the loop reads at most one link in that case.
                    if (content.IndexOf("</tbody>") < 10)
                    {
                        break;
                    }
                }

                // Drops an entry whose key is a fixed label string; Remove does nothing if no such
                // key exists.
                currentDrama.dramaEpisodes.Remove("台劇");

                if (loadDramaPage)
                {
                    LoadDrama(currentDrama);
                }
                else
                {
                    // Records CurrentURL, not the url argument, when the page is only being
                    // refreshed in the background.
                    AddRecentDrama(CurrentURL, false);
                }
            }
        }

        /// <summary>
        /// Fills the HTML template's #title#, #img#, #desc#, #imageWidth#, #content# and
        /// #postmodscript# placeholders and loads the result. The #content# part holds episode
        /// pickers. On TV these are a popup of buttons plus a hidden select; elsewhere only the
        /// select is visible. The select is always built, because the Add-to-Viewed and Watch
        /// buttons read their values from it. The episode matching a recently viewed entry is
        /// pre-selected and autofocused.
        /// </summary>
        public void CreateDramaPage(Drama drama, string htmlTemplate, bool imageIsLandscape = true)
        {
            // Gives the link of the first recent-drama entry whose name and link both match an
            // episode here, or null when none matches.
            var viewedDramaURL = getViewedDramaURL(drama.dramaEpisodes);

            string content = htmlTemplate;
            // Only the title is decoded and re-encoded; the image URL, date, actors and
            // description are inserted as they are.
            content = content.Replace("#title#", System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlDecode(drama.dramaTitle)));
            content = content.Replace("#img#", drama.dramaImg);

            var description = "";

            // Released and Starring lines are added only when the value is non-empty, each
            // followed by a blank line before the description.
            if (drama.dramaDate != null && drama.dramaDate != "")
            {
                description = description + Translate("Released: ") + drama.dramaDate + "<br/><br/>";
            }

            if (drama.dramaActors != null && drama.dramaActors != "")
            {
                description = description + Translate("Starring: ") + drama.dramaActors + "<br/><br/>";
            }

            description += drama.dramaDesc;

            content = content.Replace("#desc#", description);

            // Landscape images get 400px and portrait images 200px.
            if (imageIsLandscape)
            {
                content = content.Replace("#imageWidth#", "400px");
            }
            else
            {
                content = content.Replace("#imageWidth#", "200px");
            }

            var innerContent = "";
            var highlightColor = "rgba(50, 50, 100, 0.5)";

            innerContent += "<div class='episodes'>";
            if (isTV())
            {
                // Opens the popup and focuses the watchingNow button if one exists. Otherwise it
                // focuses the second child of the popup's inner column, which is the first episode
                // button after the Close button.
                innerContent += "<button id='btnShowEpisodePopup'  " +
                            " onclick=\" document.getElementById('episodePopup').style.display='block'; " +
                                        "if(document.getElementById('watchingNow')!=null){document.getElementById('watchingNow').focus();}else{ document.getElementById('episodePopup').firstElementChild.firstElementChild.nextElementSibling.focus(); } \"" +
                            " onfocus=\"this.style.border='1px solid orange';this.style.color='orange';\"" +
                            " onblur=\"this.style.border='1px solid white';this.style.color='white';\"" +
                            " style='outline:none;padding:10px;border:none;background-color:" + highlightColor + ";font-size:25px;color:white;border:1px solid white; border-radius:10px;'" +
                            " autofocus>" + Translate("Select Episode") + "</button>";
                // On TV the 'episodes' div is closed right after the popup button, so the popup
                // and the select that follow sit outside it. The extra closing tag added after the
                // select has no opening tag left to match on TV.
                innerContent += "</div>";

                // The popup is a fixed full-screen overlay, hidden until btnShowEpisodePopup sets
                // display to block.
                innerContent += "<div id='episodePopup' style='display:none;width:100%;height:100%;transition-duration:0.5s;position:fixed;top:0px;left:0px;padding-top:20px;margin:0px;background-color:black;opacity:0.95;'>";
                innerContent += "<div style='display:flex;flex-direction:column;margin-top:10px;align-items:center;height:95%;overflow-y:scroll;' >";
                // Closing the popup sends focus back to btnShowEpisodePopup so the remote does not
                // lose its place.
                innerContent += "<button id='btnCloseEpisodePopup' "
                             + "onclick=\" document.getElementById('episodePopup').style.display='none'; document.getElementById('btnShowEpisodePopup').focus(); \" "
                             + "onfocus=\"this.style.border='1px solid orange';this.style.color='orange';this.scrollIntoView({ block: 'center', behavior: 'auto' });\" "
                             + "onblur=\"this.style.border='1px solid white';this.style.color='white';\" "
                             + "style='min-height:60px;min-width:10%;position:absolute;right:10px;outline:none;border:none;background-color:black;font-size:25px;color:white;border:1px solid white; border-radius:10px;'>"
                             + Translate("Close") + "</button>";



                if (drama != null && drama.dramaEpisodes != null && drama.dramaEpisodes.Count > 0)
                    foreach (KeyValuePair<string, string> episode in drama.dramaEpisodes)
                    {
                        // Only the button whose link matches viewedDramaURL gets id watchingNow
                        // and autofocus. Its name and link are decoded and JsEscaped for the
                        // showEpisode call, while the label is encoded as HTML.
                        innerContent += "<button " + (viewedDramaURL != null && viewedDramaURL == episode.Value ? " id='watchingNow' " : "") +
                                        "onclick=\" window.local_obj.showEpisode('" + JsEscape(System.Net.WebUtility.HtmlDecode(episode.Key)) + "', '" + JsEscape(System.Net.WebUtility.HtmlDecode(episode.Value)) + "'); \" " +
                                        "onfocus=\"this.style.border='1px solid orange';this.style.color='orange';this.scrollIntoView({ block: 'center', behavior: 'auto' });\" " +
                                        "onblur=\"this.style.border='1px solid white';this.style.color='white';\" " +
                                        "style='padding-top: 10px; padding-bottom: 10px;margin-top:25px;width:50%;outline:none;border:none;background-color:black;font-size:25px;color:white;border:1px solid white; border-radius:10px;' " +
                                        (viewedDramaURL != null && viewedDramaURL == episode.Value ? "autofocus" : "") + ">" + System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlDecode(episode.Key)) + "</button>";
                    }
                innerContent += "</div>";
            }


            // On TV the select is hidden with display:none but still added to the page.
            innerContent += "<select id='drama_episodes' " +
                        "autofocus style='" + (isTV() ? "display:none;" : "") + "border:none;background-color: " + highlightColor + ";font-size: 25px; max-width:100%;color: white; padding:20px 10px;outline:none;border-radius:10px;border:1px solid white;' " +
                          "onfocus=\"this.style.border='1px solid orange';this.style.color='orange';\" onblur=\"this.style.border='1px solid white';this.style.color='white';\" " +
                          "onchange=\"if(this.value!='about:blank'){window.local_obj.showEpisode(this.options[this.selectedIndex].text, this.value);}\"  > ";

            // The placeholder uses about:blank as its value, and the onchange handler ignores that
            // value, so real episodes start at options[1].
            innerContent += "<option value='about:blank'>" + Translate("Select Episode") + "</option>";

            if (drama != null && drama.dramaEpisodes != null && drama.dramaEpisodes.Count > 0)
                foreach (KeyValuePair<string, string> episode in drama.dramaEpisodes)
                {
                    // Option values are encoded for the HTML attribute; the browser decodes them
                    // again when JavaScript reads .value.
                    innerContent += "<option value='" + System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlDecode(episode.Value)) + "' " + (viewedDramaURL != null && viewedDramaURL == episode.Value ? "selected" : "") + ">" + System.Net.WebUtility.HtmlEncode(System.Net.WebUtility.HtmlDecode(episode.Key)) + "</option>";
                }

            innerContent += "</select>";

            innerContent += "</div>";

            // The action buttons exist only when there is at least one episode, so options[1]
            // always exists when they are clicked.
            if (drama != null && drama.dramaEpisodes != null && drama.dramaEpisodes.Count > 0)
            {
                // Add-to-Viewed always marks the first episode, options[1], whichever one is
                // selected. Watch falls back to that first episode when the placeholder is still
                // selected. The inline script writes the pre-selected episode's name into the
                // Watch label while the page is parsed, escaping & and < first.
                innerContent += "<button id='btnAddViewedDrama' " +
                                "onclick=\"window.local_obj.markRecent(document.getElementById('drama_episodes').options[1].text, document.getElementById('drama_episodes').options[1].value);\"" +
                                "onfocus=\"this.style.border='1px solid orange';this.style.color='orange';\" "
                              + "onblur=\"this.style.border='1px solid white';this.style.color='white';\" "
                              + "style='outline:none;padding:10px;border:none;background-color:" + highlightColor + ";font-size:25px;color:white;border:1px solid white; border-radius:10px;margin-right:20px;'>" + Translate("Add to Viewed Drama") + "</button>"
                              + "<button id='btnWatchDrama' onclick=\"if(document.getElementById('drama_episodes').value=='about:blank'){document.getElementById('drama_episodes').selectedIndex=1;} window.local_obj.showEpisode(document.getElementById('drama_episodes').options[document.getElementById('drama_episodes').selectedIndex].text, document.getElementById('drama_episodes').value);  \" "
                              + "onfocus=\"this.style.border='1px solid orange';this.style.color='orange';\" "
                              + "onblur=\"this.style.border='1px solid white';this.style.color='white';\" "
                              + "style='margin-top:10px; outline:none;padding:10px;border:none;background-color:" + highlightColor + ";font-size:25px;color:white;border:1px solid white; border-radius:10px;'>"
                              + Translate("Watch") + "<script>if(document.getElementById('drama_episodes').selectedIndex!=0){document.write(' - ' + document.getElementById('drama_episodes').options[document.getElementById('drama_episodes').selectedIndex].text.replace(/&/g,'&amp;').replace(/</g,'&lt;')); }</script> </button>";
            }
            content = content.Replace("#content#", innerContent);
            // This lighter colour is used only by the tablet post-mod script below, which
            // overrides the inline backgrounds of the three action buttons and every select.
            highlightColor = "rgba(50, 50, 150, 0.5)";

            var postModScript = @"

            var advBGColor = '" + highlightColor + @"';
 
            for (let button of document.getElementsByTagName('button'))
            {
                if(button.id=='btnShowEpisodePopup'||button.id=='btnAddViewedDrama'||button.id=='btnWatchDrama'){
                    button.style.backgroundColor = advBGColor;
                }              
            }
 
            for (let selectBox of document.getElementsByTagName('select'))
            {
                selectBox.style.backgroundColor = advBGColor;
            }
 
            ";
            // On anything but a tablet the placeholder is filled with an empty string, so no
            // restyling runs.
            if (!isTablet())
            {
                postModScript = "";
            }

            if (isMobile())
            {
                // Phones get a body scaled to 0.65 with negative margins that pull the shrunken
                // page back into view, and the template's "padding: 20px 0px;" rule is removed.
                content = content.Replace("<body>", "<body style=\"transform:scale(0.65); margin: -8% -25%; \">");
                content = content.Replace("padding: 20px 0px;", "");
            }
            content = content.Replace("#postmodscript#", postModScript);

            // LoadHTML also hides the loading page.
            LoadHTML(content);
        }

        /// <summary>
        /// Recent entries are '^'-separated strings. A drama counts as viewed when both the name
        /// and the link appear in one entry, each followed by '^'. This is a substring test, so the
        /// name or link can also match inside a longer field.
        /// </summary>
        public bool IsDramaViewed(string episodeName, string episodeLink)
        {
            foreach (string viewed_drama in recentDrama)
            {
                if (viewed_drama.IndexOf(episodeName + "^") > -1 && viewed_drama.IndexOf(episodeLink + "^") > -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads field 1 of each recent entry as the episode name and field 2 as its link. It
        /// returns the first entry, in recentDrama order, whose name is a key here mapped to
        /// exactly that link.
        /// </summary>
        public string getViewedDramaURL(Dictionary<string, string> dramaEpisodes)
        {
            foreach (string viewed_drama in recentDrama)
            {
                string[] dramaAttrs = viewed_drama.Split('^');
                string dramaName = dramaAttrs[1] != null ? dramaAttrs[1] : "";
                string dramaLink = dramaAttrs[2] != null ? dramaAttrs[2] : "";
                if (dramaEpisodes.ContainsKey(dramaName) && dramaEpisodes[dramaName] == dramaLink)
                {
                    return dramaEpisodes[dramaName];
                }
            }
            return null;
        }

        public void LoadDrama(Drama drama, bool imageIsLandscape = true)
        {
            // Remembers which drama was opened on the current listing, if a listing is active.
            if (currentDramaListing != null)
            {
                currentDramaListing.SelectedDramaURL = drama.dramaLink;
            }

            // The title goes to the clipboard every time a drama page opens.
            CopyToClipboard(drama.dramaTitle);

            // The template is read again from the assets on every call.
            CreateDramaPage(drama, GetFileContent(dramaPageHTML), imageIsLandscape);
        }

        public void CopyToClipboard(string content)
        {
            // The returned task is not awaited, so the copy may finish after this method returns.
            Clipboard.SetTextAsync(content);
        }

        public async Task<string> GetClipboardValue()
        {
            return await Clipboard.GetTextAsync();
        }

        /********************************************  End of User Interface ********************************************/



        /******************************************** File & Web Manipulation Functions ********************************************/

        string GetFileContent(string fileName)
        {
            // Reads a whole file from the APK's assets and disposes the reader afterwards.
            var content = "";
            using (var streamReader = new StreamReader(Assets.Open(fileName)))
            {
                content = streamReader.ReadToEnd();
            }
            return content;
        }

        /// <summary>
        /// Returns the text between the first startString and the next endString after it, and
        /// moves the ref content forward to begin at that endString. Repeated calls therefore walk
        /// through a page in order. For example, content "a title=\"X\" b" with start "title=\""
        /// and end "\"" returns "X" and leaves content as "\" b". When endString is empty or not
        /// found, the rest after startString is returned and content is left unchanged.
        /// </summary>
        private string GetInnerHTML(ref string content, string startString = "", string endString = "<")
        {
            string innerContent = "";
            try
            {
                //To avoid the content not being found yet still being replaced.
                int startIndex = startString == "" ? 0 : content.IndexOf(startString);
                if (startIndex == -1)
                    startIndex = 0;

                // The search for the end starts after the whole start marker, so an end string
                // that also occurs inside the start marker is not matched there.
                int endIndex = endString == "" ? -1 : content.IndexOf(endString, startIndex + startString.Length);
                if (endIndex == -1)
                {
                    innerContent = content.Substring(startIndex + startString.Length);

                    return innerContent;
                }

                // The length is at least zero, so adjacent markers give an empty string instead of
                // a negative length.
                int innerContentLength = 0;
                if (endIndex - (startIndex + startString.Length) > 0)
                    innerContentLength = endIndex - (startIndex + startString.Length);

                innerContent = content.Substring(startIndex + startString.Length,
                                              innerContentLength);


                content = content.Substring(endIndex);
            }
            catch (ArgumentOutOfRangeException e)
            {
                // A range error is only logged; the method then returns whatever it had, usually
                // "".
                Console.WriteLine(e.Message);
            }

            return innerContent;
        }

        /// <summary>
        /// Removes every span from a startString to the next endString, returning "" when either
        /// marker is missing at the start. Replace removes every copy of a span at once, e.g.
        /// "a&lt;b&gt;c&lt;b&gt;" becomes "ac". When an endString comes before the first
        /// startString, the text from index 0 through that endString is removed, e.g.
        /// "x&gt;y&lt;z&gt;" becomes "y&lt;z&gt;" and then "y".
        /// </summary>
        private string RemoveTags(ref string content, string startString = "<", string endString = ">")
        {
            string innerContent;
            try
            {
                int startIndex = content.IndexOf(startString);
                if (startIndex == -1)
                    return "";

                int endIndex = content.IndexOf(endString);
                if (endIndex == -1)
                    return "";

                // Both indexes are searched again from the beginning after each removal, so the
                // loop ends once either marker no longer appears.
                while (startIndex != -1 && endIndex != -1)
                {
                    var innerContentLength = endIndex - startIndex + 1;
                    if (startIndex > endIndex)
                    {
                        startIndex = 0;
                        innerContentLength = endIndex + 1;
                    }

                    innerContent = content.Substring(startIndex,
                                                  innerContentLength);

                    content = content.Replace(innerContent, "");

                    startIndex = content.IndexOf(startString);
                    endIndex = content.IndexOf(endString);
                }
            }
            catch (ArgumentOutOfRangeException e)
            {
                Console.WriteLine(e.Message);
            }

            return content;
        }

        /// <summary>
        /// Works on a copy of content, so the caller's string is left as it was.
        /// </summary>
        private string GetInnerHTML(string content, string startString, string endString = "<")
        {
            var replacer = content;
            return GetInnerHTML(ref replacer, startString, endString);
        }

        private static string JsEscape(string value)
        {
            if (value == null)
                return "";
            var sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '`' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same extraction as GetInnerHTML, but returns "" when startString is absent. The content
        /// reassignment only changes the local parameter, so the caller sees no change.
        /// </summary>
        private string GetSubstring(string content, string startString, string endString = "<")
        {
            string innerContent = "";
            try
            {
                int startIndex = content.IndexOf(startString);
                if (startIndex == -1)
                    return "";

                int endIndex = content.IndexOf(endString, startIndex + startString.Length);
                if (endIndex == -1)
                {
                    innerContent = content.Substring(startIndex + startString.Length);

                    return innerContent;
                }

                innerContent = content.Substring(startIndex + startString.Length,
                                              endIndex - (startIndex + startString.Length));
                content = content.Substring(endIndex);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Console.WriteLine(e.Message);
            }

            return innerContent;
        }

        /// <summary>
        /// Takes the text before the first endString, then returns what follows the last
        /// startString within it. For example, "&lt;a&gt;x&lt;/a&gt;" with start "&gt;" and end
        /// "&lt;/" gives "x".
        /// </summary>
        private string GetSubstringBackward(string content, string startString, string endString)
        {
            var endIndex = content.IndexOf(endString);
            content = content.Substring(0, endIndex);
            return content.Substring(content.LastIndexOf(startString) + startString.Length);
        }

        /// <summary>
        /// Gathers the text between each "&gt;" and the next "&lt;". removalChar is stripped from
        /// each piece, each piece is trimmed, and non-empty pieces are joined with joinChar. For
        /// example, "&lt;p&gt; a &lt;/p&gt;&lt;p&gt;b&lt;/p&gt;" gives "a, b".
        /// </summary>
        public string RemoveAllHTMLTags(string content, string removalChar = "", string joinChar = ", ")
        {
            string text = "";

            while (content.IndexOf(">") > -1 && content.IndexOf("<") > -1)
            {
                var toAddText = GetInnerHTML(ref content, ">", "<");
                toAddText = toAddText.Replace(removalChar, "").Trim();
                text += (text == "" || toAddText == "" ? "" : joinChar) + toAddText;

                // Stops when no "<" follows the next ">". At that point GetInnerHTML would no
                // longer advance content, so the loop would repeat forever.
                if (content.IndexOf(">") > content.IndexOf("<", content.IndexOf(">")))
                {
                    break;
                }
            }
            return text;
        }

        private void LoadHTML(string txt, int delay = 2)
        {
            // The asset folder is the base URL, so relative image and script paths in the HTML
            // load from assets/webpage.
            webView.LoadDataWithBaseURL("file:///android_asset/webpage/", txt, "text/html", "utf-8", null);
            // Hides the loading page after delay; the other loaders leave it showing.
            ShowLoadingPage(false, delay);
        }

        /// <summary>
        /// Waits delay milliseconds, hides every visible content block, and then, for the titles
        /// "Viewed Drama", "setting", "search" and "about", strips page-level markup from txt. The
        /// trimmed HTML is placed in a div under 'background-block' that is created on first use
        /// and reused afterwards. Setting and search blocks stay hidden until their restyling is
        /// done. The loading image is removed at the end whatever the title.
        /// </summary>
        async void LoadHTMLIntoHomepage(string txt, string title = "", int delay = 1000)
        {
            await Task.Delay(delay);
            var lightYellow = "Khaki";
            var midnightBlue = "MidnightBlue";
            var advBGColor = "rgba(50, 50, 100, 0.5)";
            webView.EvaluateJavascript("for(let contentBlock of document.getElementsByClassName('content-block-show')){contentBlock.className='content-block-hidden';}", null);

            if (title != "")
            {
                // Any page given a title gets its 0.65 scale raised to 0.75 before further edits.
                txt = txt.Replace("scale(0.65);", "scale(0.75);");
                if (title == "Viewed Drama")
                {
                    webView.EvaluateJavascript("document.getElementById('nav-viewed').focus();", null);
                    txt = txt.Replace("<html><head><title>" + Translate("Viewed Drama") + "</title>", "");
                    txt = txt.Replace("<div style='background-image: url(\"nightsky_1.jpg\");background-size: cover;filter: blur(2px);height: 100%;position: fixed;top: 0px;z-index: -1;width: 100%;'></div>", "");
                    txt = txt.Replace("margin-top: 8%;", "");

                    if (isTablet())
                    {
                        txt = txt.Replace("margin-left:35px;margin-right:35px;", "margin-left:10px;margin-right:10px;");
                    }
                    else
                    {
                        txt = txt.Replace("margin-left:35px;margin-right:35px;", "");
                    }

                    // Replaces the screen-dependent widths with fixed ones: 200px and 190px on
                    // tablets, 160px and 150px elsewhere. The search text must match the HTML
                    // exactly, including the GetScreenImageSize value.
                    txt = txt.Replace(".recently_viewed{width:" + GetScreenImageSize() + ";", ".recently_viewed{min-width:151px;width:" + (isTablet() ? "200" : "160") + "px;");
                    txt = txt.Replace(".recently_viewed_parent{min-width:" + GetScreenImageSize() + ";", ".recently_viewed_parent{min-width:" + (isTablet() ? "190" : "150") + "px;");

                    txt = txt.Replace("html{ background-color:black;height:100%;overflow-y:hidden;margin:0px;} body{height:100%;overflow-y:hidden;position:relative;margin:0px;} ", "");
                    txt = txt.Replace("background-color:black;", "");
                    txt = txt.Replace("'", "\\'");


                    // txt is placed inside a JS template literal, so a backtick or "${" in the
                    // HTML would change the script.
                    var script = "var viewedDramaContentBlock=document.getElementById('content-block-viewed-drama'); "
                                   + "if(viewedDramaContentBlock==null){"
                                   + "viewedDramaContentBlock = document.createElement('div');"
                                   + "viewedDramaContentBlock.id = 'content-block-viewed-drama';"
                                           + "viewedDramaContentBlock.style.overflowX='scroll';"
                                           + (isTablet() || isMobile() ? "viewedDramaContentBlock.style.height='90%';" : "")
                                   + "document.getElementById('background-block').appendChild(viewedDramaContentBlock);"
                                   + "}"
                                   + "viewedDramaContentBlock.className='content-block-show';"
                                   + "viewedDramaContentBlock.innerHTML = `" + txt + "`;";

                    webView.EvaluateJavascript(script, null);
                }
                else if (title == "setting")
                {
                    webView.EvaluateJavascript("document.getElementById('nav-setting').focus();", null);
                    txt = txt.Replace("<html><head><title>" + Translate("Setting Page") + "</title>", "");
                    txt = txt.Replace("<title>" + Translate("Setting Page") + "</title>", null);
                    txt = txt.Replace("background-color: black", "");
                    txt = txt.Replace("background-color: dimgrey;", "");

                    txt = txt.Replace("darkred", lightYellow);

                    txt = txt.Replace("background-image: url('overscan_background.png');", "");
                    txt = txt.Replace("<meta http-equiv=\"X-UA-Compatible\"   name=\"viewport\" content=\"IE=edge, width = device-width, initial-scale = 1\">", "");

                    // Created with display:none; the code below restyles the block before showing
                    // it.
                    var script = "var settingContentBlock=document.getElementById('content-block-setting'); "
                                   + "if(settingContentBlock==null){"
                                   + "settingContentBlock = document.createElement('div');"
                                   + "settingContentBlock.id = 'content-block-setting';"
                                           + "settingContentBlock.style.overflowX='scroll';"
                                   + "document.getElementById('background-block').appendChild(settingContentBlock);"
                                   + "}"
                                   + "settingContentBlock.className='content-block-show';"
                                   + "settingContentBlock.style.display='none';"
                                   + "settingContentBlock.innerHTML = `" + txt + "`;";
                    webView.EvaluateJavascript(script, null);
                }
                else if (title == "search")
                {
                    webView.EvaluateJavascript("document.getElementById('nav-search').focus();", null);

                    txt = txt.Replace("<html><head><title>" + Translate("Search Page") + "</title>", "");
                    txt = txt.Replace("<title>" + Translate("Search Page") + "</title>", null);
                    txt = txt.Replace("background-color: black", "");
                    txt = txt.Replace("background-color:black", "");
                    txt = txt.Replace("background-color: dimgrey;", "");
                    txt = txt.Replace("background-color: dimgray;", "");

                    txt = txt.Replace("darkred", lightYellow);

                    txt = txt.Replace("<meta http-equiv=\"X-UA-Compatible\"   name=\"viewport\" content=\"IE=edge, width = device-width, initial-scale = 1\">", "");

                    var script = "var searchContentBlock=document.getElementById('content-block-search'); "
                                   + "if(searchContentBlock==null){"
                                   + "searchContentBlock = document.createElement('div');"
                                   + "searchContentBlock.id = 'content-block-search';"
                                           + "searchContentBlock.style.overflowX='scroll';"
                                   + "document.getElementById('background-block').appendChild(searchContentBlock);"
                                   + "}"
                                   + "searchContentBlock.className='content-block-show';"
                                   + "searchContentBlock.style.display='none';"
                                   + "searchContentBlock.innerHTML = `" + txt + "`;";
                    webView.EvaluateJavascript(script, null);
                }
                else if (title == "about")
                {
                    webView.EvaluateJavascript("document.getElementById('nav-about').focus();", null);

                    txt = txt.Replace("mailto:manager@tvapp.example", "http://tv.tvapp.example/");

                    var script = "var aboutContentBlock=document.getElementById('content-block-about'); "
                                   + "if(aboutContentBlock==null){"
                                   + "aboutContentBlock = document.createElement('div');"
                                   + "aboutContentBlock.id = 'content-block-about';"
                                           + "aboutContentBlock.style.overflowX='scroll';"
                                           + "aboutContentBlock.style.height='80%';"
                                           + "aboutContentBlock.style.padding='0 5%';"
                                           + "aboutContentBlock.style.paddingBottom='5%';"
                                           + "aboutContentBlock.style.outline='none';"
                                           + (isTV() ? "aboutContentBlock.style.fontSize='18px';" : "")
                                   + "document.getElementById('background-block').appendChild(aboutContentBlock);"
                                   + "}"
                                   + "aboutContentBlock.className='content-block-show';"
                                   + "aboutContentBlock.innerHTML = `" + txt + "`;";
                    webView.EvaluateJavascript(script, null);
                }

            }

            if (title != "")
            {
                // Clears the height set inline on 'background-block' for every titled page,
                // including titles no branch above handles.
                webView.EvaluateJavascript("document.getElementById('background-block').style.height=null;", null);

                if (title == "Viewed Drama")
                {
                    if (isTV())
                    {
                        webView.EvaluateJavascript("document.getElementById('recentDramasContainer').style.alignItems = 'flex-start'; ", null);
                    }
                }
                else if (title == "setting" || title == "search")
                {

                    if (!isMobile())
                    {
                        // Only non-mobile layouts align the 'background' element to the top.
                        webView.EvaluateJavascript("document.getElementById('content-block-" + title + "').getElementsByClassName('background')[0].style.justifyContent='flex-start';", null);
                    }

                    webView.EvaluateJavascript("document.getElementById('content-block-" + title + "').getElementsByClassName('input-area')[0].style.border='none';", null);

                    // Removes the first child of the block's input area.
                    webView.EvaluateJavascript("document.getElementById('content-block-" + title + "').getElementsByClassName('input-area')[0].firstElementChild.remove();", null);
                    webView.EvaluateJavascript("document.getElementById('content-block-" + title + "').getElementsByClassName('input-area')[0].style.textShadow=' 0px 0px 20px black;'", null);
                    // Each selectbox, button and textbox first gets the translucent colour. If the
                    // style does not read back as that value, the element gets MidnightBlue at
                    // opacity 0.8 instead.
                    webView.EvaluateJavascript("for(let selectbox of document.getElementsByClassName('selectbox')){selectbox.style.backgroundColor='" + advBGColor + "';if(selectbox.style.backgroundColor!='" + advBGColor + "'){selectbox.style.opacity = 0.8; selectbox.style.backgroundColor='" + midnightBlue + "';}}", null);
                    webView.EvaluateJavascript("for(let button of document.getElementsByClassName('button')){button.style.backgroundColor='" + advBGColor + "';if(button.style.backgroundColor!='" + advBGColor + "'){button.style.opacity = 0.8; button.style.backgroundColor='" + midnightBlue + "';}}", null);
                    webView.EvaluateJavascript("for(let textbox of document.getElementsByClassName('textbox')){textbox.style.backgroundColor='" + advBGColor + "';if(textbox.style.backgroundColor!='" + advBGColor + "'){textbox.style.opacity = 0.8; textbox.style.backgroundColor='" + midnightBlue + "';}}", null);
                    if (isMobile())
                    {
                        webView.EvaluateJavascript("for(let centerArea of document.getElementsByClassName('input-area')){centerArea.style.padding='0px';"
                                                      + "centerArea.style.marginTop='0px';"
                                                      + "centerArea.style.top='-60px';"
                                                      + "centerArea.style.position='relative';"
                                                      + "}", null);

                    }


                    // The typeof checks guard against globals that exist only after their block's
                    // creation script has run.
                    webView.EvaluateJavascript("if(typeof searchContentBlock !=='undefined')searchContentBlock.style.display=null;" +
                                               "if(typeof settingContentBlock !=='undefined')settingContentBlock.style.display=null;", null);
                }
                else if (title == "about")
                {
                    // Adds a heading with the app name and device version above the about block's
                    // first child each time this branch runs.
                    webView.EvaluateJavascript("var aboutTitleBlock = document.createElement('div');"
                                                + "aboutTitleBlock.innerHTML = `<h2 style='display:inline'>" + Translate("SolvaTia TV") + "</h2><span> v" + GetDeviceVersion() + "</span>`;"
                                                + "document.getElementById('content-block-about').insertBefore(aboutTitleBlock,document.getElementById('content-block-about').firstElementChild);"
                    , null);

                    if (isTablet())
                    {
                        webView.EvaluateJavascript("document.getElementById('content-block-about').style.fontSize='18px';", null);
                    }

                }

            }

            // Runs for every call, including those with an empty title.
            webView.EvaluateJavascript("document.getElementById('loading-image-block').remove();", null);
        }

        private void LoadHTMLKeepLoading(string txt)
        {
            // Unlike LoadHTML, this uses no base URL and leaves the loading page showing.
            webView.LoadDataWithBaseURL(null, txt, "text/html", "utf-8", null);
        }

        private void LoadHTMLToWebview2(string txt)
        {
            webView2.LoadDataWithBaseURL(null, txt, "text/html", "utf-8", null);
        }

        public void LoadBlankPage()
        {
            webView.LoadData("<html style='background-color:black;'><head><title>about:blank</title></head><body></body></html>", "text/html", "utf-8");
        }

        /******************************************** End of File & Web Manipulation Functions ********************************************/

        /******************************************** Back to javascript ********************************************/

        public async void ClickWebview(float x, float y, double delaySeconds)
        {
            // Seconds become milliseconds via the double's string form, e.g. 2.5 gives "2500".
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

            // Sends a synthetic down and up pair at (x, y) straight to the WebView, which it
            // handles as a tap.
            webView.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0.5f, 5, (MetaKeyStates)0, 1f, 1f, 0, (Edge)0));
            webView.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, x, y, 0.5f, 5, (MetaKeyStates)0, 1f, 1f, 0, (Edge)0));
        }

        public async void ClickScreen(int x, int y, double delaySeconds)
        {
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

            // Sends the tap to the activity's own dispatch, so it reaches whichever view is at (x,
            // y).
            DispatchTouchEvent(MotionEvent.Obtain(1, 1, MotionEventActions.Down, x, y, 0.5f, 5, (MetaKeyStates)0, 1f, 1f, 0, (Edge)0));
            DispatchTouchEvent(MotionEvent.Obtain(1, 1, MotionEventActions.Up, x, y, 0.5f, 5, (MetaKeyStates)0, 1f, 1f, 0, (Edge)0));
        }

        public async void ClickCenter(double delaySecond, string channelType)
        {
            await Task.Delay(int.Parse((delaySecond * 1000).ToString()));
            // Does nothing if the active channel changed during the wait.
            if (channelType != ChannelType)
            {
                return;
            }
            if (isTV())
            {
                // On TV the tap goes through the shell input command; on other devices it is sent
                // to the WebView.
                ClickScreenADB(DeviceWidth / 2, DeviceHeight / 2, 0);
            }
            else
            {
                ClickWebview(DeviceWidth / 2, DeviceHeight / 2, 0);
            }
        }

        public async void ClickScreenADB(int x, int y, double delaySeconds)
        {
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

            // Starts a shell "input touchscreen tap x y" process; the process is not waited on and
            // its result is not checked.
            Java.Lang.Runtime.GetRuntime().Exec("input touchscreen tap " + x + " " + y);
        }

        public async void ClickRemotePlay(double delaySeconds)
        {
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));

            // Sends a media play/pause key down and up to the activity.
            DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.MediaPlayPause));
            DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.MediaPlayPause));
        }

        /******************************************** End of Back to javascript ********************************************/

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        public void ShowDramaControls(bool toShow)
        {
            // Switches the year, type, previous, next and detail controls together.
            ShowYearControls(toShow);
            ShowDramaTypeControls(toShow);
            ShowLastEpButton(toShow);
            ShowNextEpButton(toShow);
            ShowDramaDetailButton(toShow);
        }

        public void ShowPlayDramaVideoControls(bool toShow)
        {
            if (!isMobile())
            {
                // Phones never show the screen-size button; the others follow toShow.
                ShowScreenSizeButton(toShow);
            }
            ShowJumpToButton(toShow);
            ShowReloadButton(toShow);
            ShowLastEpButton(toShow);
            ShowNextEpButton(toShow);
            ShowDramaDetailButton(toShow);
        }

        public void HideChannelList()
        {

        }
    }
}
