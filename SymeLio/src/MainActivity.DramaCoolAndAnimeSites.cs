/*
 * Scrapes listing, title and episode pages from several video sites into Drama objects. Listing
 * methods either fetch pages themselves with HttpClient and recurse page by page, or point webView
 * or loaderWebview at a filled-in URL template so that a Parse method receives the page content
 * later. Either way the results go to LoadAllDramaPage or LoadAllDramaPageDynamically. Title-page
 * methods replace the shared currentDrama and fill its dramaEpisodes map of label to link, then
 * call LoadDrama or AddRecentDrama. GetDramaCoolVideoSrc fills currentDrama.dramaEpisodeSources. A
 * failed fetch is swallowed and leaves content empty, and most parsing is skipped when content is
 * empty.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.Support.V7.App;

namespace SymeLio
{
	public partial class MainActivity : AppCompatActivity
	{
		/// <summary>
		/// Fetches one listing page, adds each entry whose link is not yet in the this.dramas
		/// field, then calls itself for the next page while pages keep adding entries. The dramas
		/// parameter hides the field of the same name, so only the field is checked for duplicates.
		/// Being async void, the method cannot be awaited, so callers get no signal that it has
		/// finished.
		/// </summary>
		public async void GetDramaCoolLatestListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "", string Country = "", string ListType = "", bool loadPage = true)
		{
			// An empty url returns at once, and neither loader is called.
			if (url == "")
			{
				return;
			}
			// Each recursive call creates and disposes its own client.
			using var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			// The count from before parsing shows whether this page added anything. That check is
			// what ends the recursion.
			int currentDramaNum = dramas.Count;
			string domain = GetDomain(url);
			try {
				// Example: url ".../list/", page 2, Country "3", Year "2020" gives
				// ".../list/2/?country=3&release-year=2020".
				string dramaPageURL = url + CurrentPageNum.ToString() + "/?country=" + Country + "&release-year=" + Year;
				content = await httpClient.GetStringAsync(dramaPageURL);
			}
			catch (System.Exception) { }

			if (content != "")
			{
				// The loop depends on GetInnerHTML moving content forward through its ref
				// argument, so that the marker is eventually no longer found.
				while (content.IndexOf("<a class=\"mask\" href=\"") > -1)
				{
					Drama d = new Drama();
					d.dramaLink = GetInnerHTML(ref content, "<a class=\"mask\" href=\"", "\"");
					d.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
					d.dramaImg = GetInnerHTML(ref content, "data-original=\"", "\"");
					if (!this.dramas.Exists(x => x.dramaLink == d.dramaLink))
					{
						dramas.Add(d);
						// In dynamic mode the field also gets each new item, so the duplicate
						// check on later pages sees it.
						if (!loadPage)
						{
							this.dramas.Add(d);
						}
					}
				}
			}
			CurrentPageNum++;

			// TotalPageNum 0 means no page cap. Example: TotalPageNum 3 and CurrentPageNum 3
			// becomes 4, and 4 < 4 is false, so control passes to the loader.
			if (TotalPageNum == 0 || CurrentPageNum < (TotalPageNum + 1))
			{
				// A page that adds nothing stops the recursion, even when TotalPageNum is 0.
				if (currentDramaNum < dramas.Count)
				{
					GetDramaCoolLatestListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, loadPage);
					return;
				}
			}
			// The loader receives the page number that has already been incremented.
			if (loadPage)
			{
				LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType);
			}
			else
			{
				LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country);
			}
			
		}
        /// <summary>
        /// Parses a title page into a new currentDrama. If content is empty, nothing is loaded or
        /// recorded.
        /// </summary>
        public async void GetDramaCool9DramaPage(string url, bool loadDramaPage = true)
		{
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			string domain = GetDomain(url);

            try { content = await httpClient.GetStringAsync(url); }
			catch (System.Exception) { }

			if (content != "")

			{
				string imgSrc = GetInnerHTML(ref content, "data-original=\"", "\"");
				string title = GetInnerHTML(ref content, "<h1>", "</h1>");
				// The synopsis is found by an exact whitespace sequence. Newlines, tabs and
				// opening <p> tags are then stripped from it.
				string description = GetInnerHTML(ref content, "<span>Synopsis:</span>\n\t\t\t\t</p>\n<p>", "</p>").Replace("\n", "").Replace("\t", "").Replace("<p>", "");

				currentDrama = new Drama();
				currentDrama.dramaTitle = title;
				currentDrama.dramaImg = imgSrc;
				currentDrama.dramaDesc = description;
				currentDrama.dramaLink = url;
				currentDrama.channelType = DramaConfig.DramaCool.channelType;
				int source_no = 0;
				// Called only for its effect on content, which skips ahead to the episode list.
				// The returned text is dropped.
				GetInnerHTML(ref content, "<div id=\"episode-list\"", "class=\"block\">");
				// The inner loop runs until no "href='" remains, so this outer body runs at most
				// once.
				while (content.IndexOf("href='") > -1)
				{
					source_no++;
					string sorting_source = "Source " + source_no.ToString();
					List<string> episodeNames = new List<string>();
					List<string> episodeLinks = new List<string>();

					while (content.IndexOf("href='") > -1)
					{
						string episodeLink = GetInnerHTML(ref content, "href='", "'");
						string episodeName = GetInnerHTML(ref content, ">", "<").Replace(title, "").Trim();
						// Only links containing "episode" are kept. Other links after the list are
						// consumed and dropped.
						if (episodeLink.IndexOf("episode") > -1)
						{

							episodeNames.Add(episodeName);
							episodeLinks.Add(episodeLink);
						}
					}
					if (episodeNames.Count > 0)
					{
						// Reversal turns the page's order backwards, so the first listed link ends
						// up last.
						episodeNames.Reverse();
						episodeLinks.Reverse();
					}
					for (int x = 0; x < episodeNames.Count; x++)
					{
						// A repeated label gets its index appended. Example: a second "Episode 5"
						// at x=4 becomes "Episode 5(4)".
						if (currentDrama.dramaEpisodes.ContainsKey(episodeNames[x]))
						{
							episodeNames[x] += "(" + x.ToString() + ")";
						}
						currentDrama.dramaEpisodes.Add(episodeNames[x], episodeLinks[x]);
					}
				}
				// LoadDrama shows the drama. Otherwise the member CurrentURL, not the url
				// parameter, is recorded as recent.
				if (loadDramaPage)
				{
					LoadDrama(currentDrama, false);
					return;
				}
				AddRecentDrama(CurrentURL, false);
			}
		}
		/// <summary>
		/// Loads video sources for an episode page into currentDrama.dramaEpisodeSources, keyed by
		/// quality label. Once sources exist, no new fetch is made.
		/// </summary>
		public async void GetDramaCoolVideoSrc(string url, string source = "")
		{
			// With sources already cached, the method only switches, and only when the given
			// source maps to a URL other than url.
			if (currentDrama.dramaEpisodeSources.Count > 0)
			{
				if (source != "" && url != currentDrama.dramaEpisodeSources[source])
				{
					ChangeVideoSource(source);
				}

				return;
			}
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			string domain = GetDomain(url);
			try { content = await httpClient.GetStringAsync(url); }
			catch (System.Exception) { }
			if (content != "")
			{

				if (currentDrama != null)
				{
					// A fresh dictionary replaces any earlier sources before parsing.
					currentDrama.dramaEpisodeSources = new Dictionary<string, string>();
					int number = 1;
					while (content.IndexOf("data-video=") > -1)
					{
						string videoUrl = GetInnerHTML(ref content, "data-video=\"", "\"");
						// An empty data-video value falls back to the page URL itself.
						if (videoUrl == "")
						{
							videoUrl = url;
						}
						string quality = GetInnerHTML(ref content, ">", "<");
						if (videoUrl.IndexOf("http") != 0)
						{
							videoUrl = videoUrl.Replace("//", "http://");
						}
						// Repeated qualities get numeric suffixes. Example: three "HD" entries
						// become "HD", "HD-2" and "HD-3", because the counter climbs past taken
						// keys and is reset to 1 after each Add.
						string uniqueQuality = quality;
						while (currentDrama.dramaEpisodeSources.ContainsKey(uniqueQuality))
						{
							number++;
							uniqueQuality = quality + "-" + number.ToString();

						}
						currentDrama.dramaEpisodeSources.Add(uniqueQuality, videoUrl);
						number = 1;
					}
				}

				if (currentDrama.dramaEpisodeSources.Count > 0)
				{
					// With no source given, no source is chosen here.
					if (source != "")
					{
						ChangeVideoSource(source);
					}
				}

			}
		}
		/// <summary>
		/// Fetches a listing, optionally filters entries by year and genre markers in the HTML, and
		/// recurses while pages add entries. CurrentPageNum counts calls only and is not put into
		/// the fetched URL.
		/// </summary>
		public async void GetDramaCoolListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "",
			string Country = "",
			string ListType = "",
			string Sorting = "1")
		{
			// An empty url returns at once, without calling LoadAllDramaPage.
			if (url == "")
			{
				return;
			}
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			int currentDramaNum = dramas.Count;
		
			string domain = GetDomain(url);
			try { 
				// url is extended with Country before the fetch.
				url = url + Country;
				content = await httpClient.GetStringAsync(url);
			}
			catch (System.Exception) {
			}
			if (content != "")
			{
				// Called only for its effect on content, which skips past the "Ongoing" option.
				// The returned text is dropped.
				GetInnerHTML(ref content, "<option value=\"Ongoing\">", "</option>");
				while (content.IndexOf("drama-detail") > -1)
				{
					
					// With both filters set, the method consumes up to the year marker. It then
					// skips the entry when the genre text is 200 or more characters ahead.
					// Example: if DramaType next appears at index 350, the loop continues and
					// looks for the next year marker.
					if (Year != "" && DramaType != "")
					{
						// With no year or genre left, no later entry can match.
						if (content.IndexOf("year_" + Year) == -1 || content.IndexOf(DramaType) == -1)
						{
							break;
						}
						string data_year = GetInnerHTML(ref content, "year_" + Year, "data-genre");
						if (content.IndexOf(DramaType) >= 200)
						{
							continue;
						}

						string data_genre = GetInnerHTML(ref content, DramaType, "]");
					}
					else if (Year != "" && DramaType == "")
					{
						// With only a year set, this consumes text up to the next matching year
						// marker.
						string data_year = GetInnerHTML(ref content, "year_" + Year, "data-genre");
					}
					else if (Year == "" && DramaType != "")
					{
						string data_genre = GetInnerHTML(ref content, DramaType, "]");

						// With only a genre set, an empty capture ends the loop.
						if (data_genre == "")
						{
							break;
						}
					}

                    Drama d = new Drama();
					// The link is rebuilt as domain plus "/drama-detail" plus the path up to the
					// closing quote.
					d.dramaLink = domain + "/drama-detail" + GetInnerHTML(ref content, "/drama-detail", "\"");
					d.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
					// The cover image path comes from the link's slug. Example:
					// ".../drama-detail/abc" gives "/cover/abc.png" on a fixed image host.
					d.dramaImg = "https://imagecdn.me/cover" + d.dramaLink.Replace(domain + "/drama-detail", "") + ".png";
					dramas.Add(d);

				}

			}
			CurrentPageNum++;

			if (TotalPageNum == 0 || CurrentPageNum < (TotalPageNum + 1))
			{
				if (currentDramaNum < dramas.Count)
				{
					// Later pages are requested with domain in place of url, so the next fetch is
					// domain plus Country.
					GetDramaCoolListingPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
					return;
				}
			}
			// The final handoff also passes domain as the url.
			LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
		
		}
		/// <summary>
		/// Title page parser with episodes grouped by h3 headings. It does nothing when the fetch
		/// fails.
		/// </summary>
		public async void GetDramaCoolDramaPage(string url, bool loadDramaPage = true)
		{
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			string scheme = "https";
			
			string domain = url.Substring(0, url.Replace(scheme + "://", "").IndexOf("/") + (scheme + "://").Length);
			try { content = await httpClient.GetStringAsync(url); }
			catch (System.Exception) {
				return;
			}
			if (content != "")
			{
				// Skips to the details block, so the src, h1 and description that follow come from
				// it.
				GetInnerHTML(ref content, "<div class=\"details\"", ">");
				string imgSrc = GetInnerHTML(ref content, "src=\"", "\"");
				string title = GetInnerHTML(ref content, "<h1>", "</h1>");
				string description = GetInnerHTML(ref content, "Description:</span></p>", "<span>").Replace("\n", "").Replace("<p>", "");

				currentDrama = new Drama();
				currentDrama.dramaTitle = title;
				currentDrama.dramaImg = imgSrc;
				currentDrama.dramaDesc = description;
				currentDrama.dramaLink = url;
				currentDrama.channelType = DramaConfig.DramaCool.channelType;
				int source_no = 0;
				// Each pass is tagged "Source N", and every label is prefixed with that tag.
				while (content.IndexOf("<h3 class=\"title\"") > -1)
				{
					source_no++;
					string sorting_source = "Source " + source_no.ToString();
					List<string> episodeNames = new List<string>();
					List<string> episodeLinks = new List<string>();
					while (content.IndexOf("<h3 class=\"title\" onclick=\"window.location = '") > -1)
					{

						// Relative onclick paths are made absolute with the computed domain.
						string episodeNameLink = domain + GetInnerHTML(ref content, "<h3 class=\"title\" onclick=\"window.location = '", "'");
						string episodeName = GetInnerHTML(ref content, "\">", "</h3>");
						// Example: title "Foo" and heading "Foo Episode 3" give "Source 1 -
						// Episode 3".
						string episodeNameFinal = sorting_source + " - " + episodeName.Replace(title, "").Trim();
						// Links containing "/star/" are not treated as episodes.
						if (episodeNameLink.IndexOf("/star/") == -1)
						{
							episodeNames.Add(episodeNameFinal);
							episodeLinks.Add(episodeNameLink);
						}
					}
					if (episodeNames.Count > 0)
					{
						episodeNames.Reverse();
						episodeLinks.Reverse();
					}
					for (int x = 0; x < episodeNames.Count; x++)
					{
						if (currentDrama.dramaEpisodes.ContainsKey(episodeNames[x]))
						{
							episodeNames[x] += "(" + x.ToString() + ")";
						}
						currentDrama.dramaEpisodes.Add(episodeNames[x], episodeLinks[x]);
					}
				}
				if (loadDramaPage)
				{
					LoadDrama(currentDrama, false);
					return;
				}
				AddRecentDrama(CurrentURL, false);
			}

		}
		/// <summary>
		/// Parses search-result HTML that another caller supplies into the this.dramas field, with
		/// no duplicate check. It then loads the list as a single page with no url.
		/// </summary>
		public void ParseAnimeDaoSearchResult(string url, string content)
		{
			string domain = GetDomain(url);
			if (content != "")
			{
				// Called only for its effect on content, which skips past the search heading. The
				// returned text is dropped.
				GetInnerHTML(ref content, "Searched for", "<");
				while (content.IndexOf("animeposter\">") > -1)
				{
					Drama d = new Drama();
					d.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
					d.dramaImg = GetInnerHTML(ref content, "data-src=\"", "\"");
					d.dramaTitle = GetInnerHTML(ref content, "animename\">", "<");
					dramas.Add(d);
				}
			}

			LoadAllDramaPage(dramas, "", 1, 1, "", "", "", "");
		}
		/// <summary>
		/// Fills the placeholders of a URL template and loads it in a WebView instead of fetching
		/// it. ParseAnimeDaoListingSource reads the page numbers back from this URL.
		/// </summary>
		public void GetAnimeDaoListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "", string DramaType = "",
			string Country = "",
			string ListType = "",
			string Sorting = "1", bool loadPage = true)
		{
			// "- -" counts as no selection. Example: with no year, the whole "&years%5B%5D={year}"
			// segment is cut out.
			if ((Year != "" && Year != "- -"))
			{
				url = url.Replace("{year}", Year);
			}
			else
			{
				url = url.Replace("&years%5B%5D={year}", "");
			}
			if ((DramaType != "" && DramaType != "- -"))
			{
				// Genre values are lowercased before they go into the URL.
				url = url.Replace("{genre}", DramaType.ToLower());
			}
			else
			{
				url = url.Replace("genres%5B%5D={genre}", "");
			}
			// Page 0 removes the page parameter, which marks the listing as unpaged for the
			// parser.
			if (CurrentPageNum != 0)
			{
				url = url.Replace("{page}", CurrentPageNum.ToString());
			}
			else
			{
				url = url.Replace("page={page}", "");
			}
			if (TotalPageNum != 0)
			{
				url = url.Replace("{totalpage}", TotalPageNum.ToString());
			}
			else
			{
				url = url.Replace("totalpage={totalpage}", "");
			}

			// The visible webView is used for a full page load. loaderWebview is used for
			// background loading.
			if (loadPage)
			{
				webView.LoadUrl(url);
				return;
			}

			loaderWebview.LoadUrl(url);

		}
		/// <summary>
		/// Parses a listing page that has been loaded into a WebView, appends every entry to the
		/// this.dramas field, and requests the next page while pages remain. Page numbers come from
		/// the URL: the page is the rest of the string after "&amp;page=", so it must be the last
		/// parameter, or int.Parse throws. The total is read up to "&amp;" and defaults to 3.
		/// </summary>
		public void ParseAnimeDaoListingSource(string url, string content = "", string year = "", string dramaType = "", bool loadPage = true)
		{
			string domain = GetDomain(url);
			int currentPageNum = url.IndexOf("&page") > -1 ? int.Parse(url.Substring(url.IndexOf("&page=") + 6)) : 0;
			int totalPageNum = url.IndexOf("totalpage=") > -1 ? int.Parse(GetInnerHTML(url, "totalpage=", "&")) : 3;
			year = year == "- -" ? "" : year;
			if (content != "")
			{
				// Each branch takes link, image and title in a different order, matching where
				// each page layout places them. All branches prefix relative images with domain.
				while (content.IndexOf("/anime/") > -1)
				{
					Drama d = new Drama();

					if (url.IndexOf("/animelist/popular") > -1)
					{
						d.dramaLink = domain + "/anime/" + GetInnerHTML(ref content, "/anime/", "\"");
						d.dramaImg = GetInnerHTML(ref content, "data-src=\"", "\"");
						if (d.dramaImg.IndexOf("http") == -1)
						{
							d.dramaImg = domain + d.dramaImg;
						}
						d.dramaTitle = GetInnerHTML(ref content, "class=\"animename\">", "<");
					}
					else
					{
						if (dramaType != "" && dramaType != "- -")
						{
							d.dramaLink = domain + "/anime/" + GetInnerHTML(ref content, "/anime/", "\"");
							d.dramaImg = GetInnerHTML(ref content, "data-src=\"", "\"");
							if (d.dramaImg.IndexOf("http") == -1)
							{
								d.dramaImg = domain + d.dramaImg;
							}
							d.dramaTitle = GetInnerHTML(ref content, "class=\"animename\">", "<");
						}
						else if (year != "")
						{

							d.dramaImg = GetInnerHTML(ref content, "data-src=\"", "\"");
							if (d.dramaImg.IndexOf("http") == -1)
							{
								d.dramaImg = domain + d.dramaImg;
							}
							d.dramaLink = domain + "/anime/" + GetInnerHTML(ref content, "/anime/", "\"");
							d.dramaTitle = GetInnerHTML(ref content, "class=\"animename\">", "<");
						}
						else
						{

							d.dramaImg = GetInnerHTML(ref content, "data-src=\"", "\"");
							if (d.dramaImg.IndexOf("http") == -1)
							{
								d.dramaImg = domain + d.dramaImg;
							}
							d.dramaLink = domain + "/anime/" + GetInnerHTML(ref content, "/anime/", "\"");
							// With no genre or year filter, the title comes from the title
							// attribute instead of the animename class.
							d.dramaTitle = GetInnerHTML(ref content, "title=\"", "\"");
						}
					}
					dramas.Add(d);

				}
			}
			// Page 0 marks an unpaged listing, so it never requests another page.
			if (currentPageNum != 0)
			{
				currentPageNum++;
			}

			// Example: "&page=2" with totalpage 3 gives current page 3, and 3 < 4, so page 3 is
			// requested. The next parse reaches 4 and stops.
			if (currentPageNum != 0 && currentPageNum < (totalPageNum + 1))
			{
				GetAnimeDaoListingPage(dramas, DramaConfig.AnimeDao.DramaListingPageURL, currentPageNum, totalPageNum, year, dramaType, "", "", "", loadPage);
				return;
			}
			if (loadPage)
			{
				// dramaIndex records how many items have been shown, as the mark for the next
				// dynamic load.
				DramaConfig.AnimeDao.dramaIndex = dramas.Count;
				LoadAllDramaPage(dramas, url, currentPageNum, totalPageNum, year, dramaType, "", "");
				return;
			}

			// Only items added since the mark are passed on. Example: mark 40 and count 64 give
			// GetRange(40, 24), and the mark then moves to 64.
			List<Drama> newDramaList = dramas.GetRange(DramaConfig.AnimeDao.dramaIndex, dramas.Count - DramaConfig.AnimeDao.dramaIndex);
			LoadAllDramaPageDynamically(newDramaList, url, currentPageNum, totalPageNum, year, dramaType);
			DramaConfig.AnimeDao.dramaIndex = dramas.Count;
        }
		/// <summary>
		/// Parses a title page that a WebView has delivered into currentDrama. Every
		/// "/watch-online/" link becomes an episode labelled "Source 1 - " plus its title attribute
		/// with the show title removed.
		/// </summary>
		public void ParseAnimeDaoDramaSource(string url, string content = "", bool loadDramaPage = true)
		{
			string domain = GetDomain(url);
			if (content != "")
			{

				// The image path is always prefixed with domain.
				string imgSrc = domain + GetInnerHTML(ref content, "data-src=\"", "\"");
				string title = GetInnerHTML(ref content, "<h2><b>", "</b></h2>");
				string description = GetInnerHTML(ref content, "<b>Description</b><br />", "</div>");
				currentDrama = new Drama();
				currentDrama.dramaTitle = title;
				currentDrama.dramaImg = imgSrc;
				currentDrama.dramaDesc = description;
				currentDrama.dramaLink = url;
				currentDrama.channelType = DramaConfig.AnimeDao.channelType;
				int source_no = 0;
				// The inner loop consumes every marker, so this outer body runs at most once.
				while (content.IndexOf("/watch-online/") > -1)
				{
					source_no++;
					string sorting_source = "Source " + source_no.ToString();
					List<string> episodeNames = new List<string>();
					List<string> episodeLinks = new List<string>();
					while (content.IndexOf("/watch-online/") > -1)
					{

						string episodeLink = domain + "/watch-online/" + GetInnerHTML(ref content, "/watch-online/", "\"");
						string episodeName = GetInnerHTML(ref content, "title=\"", "\"").Replace(title, "");
						string episodeNameFinal = sorting_source + " - " + episodeName;

						episodeNames.Add(episodeNameFinal);
						episodeLinks.Add(episodeLink);

					}
					if (episodeNames.Count > 0)
					{
						// The list is reversed unless the first label contains "01", the first or
						// second label ends in "Episode 1", or the list has a single entry.
						if (episodeNames[0].IndexOf("01") == -1 && episodeNames[0].IndexOf("Episode 1") + 9 != episodeNames[0].Length && episodeNames.Count > 1 && episodeNames[1].IndexOf("Episode 1") + 9 != episodeNames[1].Length)
						{
							episodeNames.Reverse();
							episodeLinks.Reverse();
						}
					}
					for (int x = 0; x < episodeNames.Count; x++)
					{
						if (currentDrama.dramaEpisodes.ContainsKey(episodeNames[x]))
						{
							episodeNames[x] += "(" + x.ToString() + ")";
						}
						currentDrama.dramaEpisodes.Add(episodeNames[x], episodeLinks[x]);
					}
				}
				if (loadDramaPage)
				{
					LoadDrama(currentDrama, false);
					return;
				}
				AddRecentDrama(CurrentURL, false);
			}
		}
		/// <summary>
		/// Fetches nothing itself. It only chooses whether the visible or the hidden WebView loads
		/// url.
		/// </summary>
		public void GetAnimeDaoDramaPage2(string url, bool loadDramaPage = true)
		{
			if (loadDramaPage)
			{
				webView.LoadUrl(url);
				return;
			}

			loaderWebview.LoadUrl(url);
		}
		/// <summary>
		/// Fetches a title page with HttpClient. A failed fetch returns silently. An empty response
		/// skips parsing but still reaches the load step, with currentDrama left as it was.
		/// </summary>
		public async void GetAnimeDaoDramaPage(string url, bool loadDramaPage = true)
		{
			HttpClient httpClient = new HttpClient(new newClientHandler());
			string content = "";
			string domain = GetDomain(url);
			try { content = await httpClient.GetStringAsync(url); }
			catch (System.Exception) { return; }
			if (content != "")
			{
				// The title is taken from the meta description. The summary comes from the
				// Description block.
				string description = GetInnerHTML(ref content, "meta name=\"description\" content=\"", "\"");
				string imgSrc = domain + GetInnerHTML(ref content, "data-src=\"", "\"");
				string summary = GetInnerHTML(ref content, "Description</b><br />", "<");
				// Called only for its effect on content, which moves past "tab-content" before the
				// episode links. The returned text is dropped.
				string reviewContent = GetInnerHTML(ref content, "tab-content", ">");
				currentDrama = new Drama();
				currentDrama.dramaTitle = description;
				currentDrama.dramaImg = imgSrc;
				currentDrama.dramaDesc = summary;
				currentDrama.dramaLink = url;
				currentDrama.channelType = DramaConfig.AnimeDao.channelType;
				List<string> episodeNames = new List<string>();
				List<string> episodeLinks = new List<string>();
				while (content.IndexOf("/view/") > -1)
				{
					string episodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
					string episodeName = GetInnerHTML(ref content, "title=\"", "\"");
					// Labels that are empty after the title is removed are skipped. The rest are
					// cut to start at "Episode". Example: "Special Episode 2" becomes "Episode 2".
					episodeName = episodeName.Replace(currentDrama.dramaTitle, "").Trim();
					if (episodeName != "")
					{
						episodeName = episodeName.Substring(episodeName.IndexOf("Episode") > -1 ? episodeName.IndexOf("Episode") : 0);

						episodeNames.Add(episodeName);
						episodeLinks.Add(episodeLink);
					}
				}
				if (episodeNames.Count > 0)
				{
					int number;
					// Reads the number after "Episode". If the first item is not episode 1, the
					// list is taken as newest first and reversed. A label with no "Episode" is read
					// whole, and a failed parse leaves 0, which also reverses the list.
					int.TryParse(episodeNames[0].Substring(episodeNames[0].IndexOf("Episode") > -1 ? episodeNames[0].IndexOf("Episode") + 7 : 0), out number);
					// Example: first label "Episode 12" gives the substring " 12". TryParse
					// accepts the leading space, so number is 12 and the list is reversed.
					if (number != 1)
					{
						episodeNames.Reverse();
						episodeLinks.Reverse();
					}
				}

				// y numbers duplicates across the whole list. Example: the first repeat of any
				// label gets "(1)" and the next repeat gets "(2)".
				int y = 1;
				for (int x = 0; x < episodeNames.Count; x++)
				{
					if (currentDrama.dramaEpisodes.ContainsKey(episodeNames[x]))
					{
						// Repeats are renamed, so each link for a duplicate label is kept.
						episodeNames[x] += "(" + y.ToString() + ")";
						y++;
						
					}
					currentDrama.dramaEpisodes.Add(episodeNames[x], episodeLinks[x]);
				}
			}
			// Reached even when content was empty.
			if (loadDramaPage)
			{
				LoadDrama(currentDrama, false);
				return;

			}
			AddRecentDrama(CurrentURL, false);
		}
		/// <summary>
		/// Parses search-result HTML into the this.dramas field, skipping entries whose link is
		/// already present. It then loads the list as a single page with no url.
		/// </summary>
		public void ParseDubbedAnimeSearchResult(string url, string content)
		{
			string domain = GetDomain(url);
			if (content != "")
			{
				while (content.IndexOf("oldtitle=") > -1)
				{
					Drama d = new Drama();
					// Called only to move content past the start of the item block before the link
					// is read.
					string unused = GetInnerHTML(ref content, "class=\"ml-item\">", "<");
					d.dramaLink = GetInnerHTML(ref content, "href=\"", "\"");
					d.dramaTitle = GetInnerHTML(ref content, "oldtitle=\"", "\"");
					d.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");
					if (!dramas.Exists(x => x.dramaLink == d.dramaLink)) {

						dramas.Add(d);
					}
				}
			}

			LoadAllDramaPage(dramas, "", 1, 1, "", "", "", "");
		}
		/// <summary>
		/// Fills a URL template, fetches one page, adds entries not yet in the this.dramas field,
		/// and recurses while pages add entries. On the first call, an empty result for the current
		/// year retries once with the year before it.
		/// </summary>
		public async void GetAnihdplayListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "",
			string DramaType = "",
			string Country = "",
			string ListType = "",
			string Sorting = "",
			bool loadPage = true,
			bool firstTime = false)
		{
			if (url == "")
			{
				return;
			}
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			int currentDramaNum = dramas.Count;
			string domain = GetDomain(url);
			
			string newURL;
			try
			{
				newURL =  url.Replace("{genre}", DramaType).Replace("{page}", CurrentPageNum.ToString())
									 .Replace("{year}", Year).Replace("{type}", ListType);
				// A blank Year leaves "&year=" in the URL, and that text is removed. Example:
				// "...&year={year}&genre={genre}" with genre "action" and no year gives
				// "...&genre=action".
				if (Year == "")
				{
					newURL = newURL.Replace("&year=", "");
				}
				if (DramaType == "")
				{
					newURL = newURL.Replace("&genre=", "");
				}
				content = await httpClient.GetStringAsync(newURL);
			}
			catch (System.Exception) { }

			if (content != "")
			{
				// Skips to the first video block and then puts the marker back in front, so the
				// loop condition finds that first block.
				string unused2 = GetInnerHTML(ref content, "class=\"video-block \"", ">");
				content = "class=\"video-block \"" + content;
				while (content.IndexOf("class=\"video-block \">") > -1)
				{
					Drama d = new Drama();
					d.dramaLink = domain + GetInnerHTML(ref content, "href=\"", "\"") + "?dramapage";
					d.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");
					d.dramaTitle = GetInnerHTML(ref content, "alt=\"", "\"");
					// String.Replace throws on an empty search string, so when there is no title a
					// space is replaced instead.
					d.latestUpdatedEpisode = GetInnerHTML(ref content, "class=\"name\">\n", "</div>").Replace(d.dramaTitle == null || d.dramaTitle.Length == 0 ? " " : d.dramaTitle, "").Trim();
					if (!this.dramas.Exists(x => x.dramaLink == d.dramaLink))
					{
						dramas.Add(d);
						if (!loadPage)
						{
							this.dramas.Add(d);
						}
					}
					// Stops when "clearfix" is less than 500 characters ahead. It also stops when
					// "clearfix" is absent, because -1 is below 500.
					if (content.IndexOf("clearfix") < 500)
					{
						break;
					}
				}


			}
			 CurrentPageNum++;
			// The fallback runs once because the retry passes firstTime as false. It undoes the
			// page increment, so the same page is requested for Year - 1.
			if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
			{
				Year = (System.DateTime.Now.Year - 1).ToString();
				CurrentPageNum = CurrentPageNum - 1;
				GetAnihdplayListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
				return;
			}
			else if (TotalPageNum == 0 || CurrentPageNum < (TotalPageNum + 1))
			{
				if (currentDramaNum < dramas.Count)
				{
					GetAnihdplayListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
					return;
				}

			}
			if (loadPage)
			{
				LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
			}
			else
			{
				LoadAllDramaPageDynamically(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
			}
		}
		/// <summary>
		/// Fetches a title page into currentDrama, using the meta description for the title and a
		/// fixed block for the summary. A failed fetch returns silently.
		/// </summary>
		public async void GetAnihdplayDramaPage(string url, bool loadDramaPage = true)
		{
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			string domain = GetDomain(url);
			try { content = await httpClient.GetStringAsync(url); }
			catch (System.Exception) { return; }

			if (content != "")

			{
				// "Watch " is stripped from the meta description, and the result is then cut at
				// "Episode" and trimmed to form the title.
				string description = GetInnerHTML(ref content, "meta name=\"description\" content=\"", "\"").Replace("Watch ", "");
				description = GetInnerHTML(ref description, "", "Episode").Trim();
				string imgSrc = GetInnerHTML(ref content, "image\" content=\"", "\"");
				string summary = GetInnerHTML(ref content, "<div class=\"content-more-js\" id=\"rmjs-1\">\n\t\t\t\t\t\t", "</div>").Trim();
				// Called only to move content past "List episode" before the episode links. The
				// returned text is dropped.
				string unused2 = GetInnerHTML(ref content, "List episode", "<");
				currentDrama = new Drama();
				currentDrama.dramaTitle = description;
				currentDrama.dramaImg = imgSrc;
				currentDrama.dramaDesc = summary;
				currentDrama.dramaLink = url;
				currentDrama.channelType = DramaConfig.Anihdplay.channelType;
				List<string> episodeNames = new List<string>();
				List<string> episodeLinks = new List<string>();
				while (content.IndexOf("/videos/") > -1)
				{
					string episodeLink = domain + GetInnerHTML(ref content, "href=\"", "\"");
					string episodeName = GetInnerHTML(ref content, "<div class=\"name\">\n", "</div>");
					episodeName = episodeName.Replace(currentDrama.dramaTitle, "").Trim();
					if (episodeName != "")
					{
						episodeName = episodeName.Substring(episodeName.IndexOf("Episode") > -1 ? episodeName.IndexOf("Episode") : 0);

						episodeNames.Add(episodeName);
						episodeLinks.Add(episodeLink);
						// After each episode is added, the list ends when "disqus_thread" is less
						// than 500 characters ahead or absent.
						if (content.IndexOf("disqus_thread") < 500)
						{
							break;
						}
					}
				}
				if (episodeNames.Count > 0)
				{
					int number;
					int.TryParse(episodeNames[0].Substring(episodeNames[0].IndexOf("Episode") > -1 ? episodeNames[0].IndexOf("Episode") + 7 : 0), out number);
					if (number != 1)
					{
						episodeNames.Reverse();
						episodeLinks.Reverse();
					}
				}

				int y = 1;
				for (int x = 0; x < episodeNames.Count; x++)
				{
					if (currentDrama.dramaEpisodes.ContainsKey(episodeNames[x]))
					{
						episodeNames[x] += "(" + y.ToString() + ")";
						y++;
						
					}
					currentDrama.dramaEpisodes.Add(episodeNames[x], episodeLinks[x]);
				}
			}
				// Reached even when content was empty. Unlike the other title parsers, this one
				// passes true to AddRecentDrama.
				if (loadDramaPage)
				{
					LoadDrama(currentDrama, false);
					return;

				}
				AddRecentDrama(CurrentURL, true);
			
		}
		/// <summary>
		/// Follows the same paging and previous-year fallback as GetAnihdplayListingPage, but reads
		/// "ml-item" blocks. Entries are checked against the this.dramas field for duplicates.
		/// </summary>
		public async void GetDubbedAnimeListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1, int TotalPageNum = 1, string Year = "",
			string DramaType = "",
			string Country = "",
			string ListType = "",
			string Sorting = "",
			bool loadPage = true,
			bool firstTime = false)
		{
			if (url == "")
			{
				return;
			}
			var httpClient = new HttpClient(new newClientHandler());
			string content = "";
			int currentDramaNum = dramas.Count;
			string domain = GetDomain(url);
			
			string newURL;
			try
			{


				newURL = url.Replace("{genre}", DramaType).Replace("{page}", CurrentPageNum.ToString())
									 .Replace("{year}", Year).Replace("{type}", ListType);
				if (Year == "")
				{
					newURL = newURL.Replace("&year=", "");
				}
				if (DramaType == "")
				{
					newURL = newURL.Replace("&genre=", "");
				}
				content = await httpClient.GetStringAsync(newURL);
			}
			catch (System.Exception) { }

			if (content != "")
			{

				while (content.IndexOf("class=\"ml-item\">") > -1)
				{
					string unused = GetInnerHTML(ref content, "class=\"ml-item\">", "<");
					Drama d = new Drama();
					// For the "movie" list type, "?type=dramapage" is appended to each link.
					d.dramaLink = GetInnerHTML(ref content, "href=\"", "\"") + (ListType == "movie" ? "?type=dramapage" : "") ;
					
					d.dramaTitle = GetInnerHTML(ref content, "oldtitle=\"", "\"");
					// The quality badge text is stored as latestUpdatedEpisode.
					d.latestUpdatedEpisode = GetInnerHTML(ref content, "mli-quality\">", "<");
					
					
					d.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");
					if (!this.dramas.Exists(x => x.dramaLink == d.dramaLink))
					{
						dramas.Add(d);
						if (!loadPage)
						{
							this.dramas.Add(d);
						}
					}
				}
				

			}

			CurrentPageNum++;
			// The fallback runs at most once, because the retry passes firstTime as false.
			if (firstTime && dramas.Count == 0 && Year == GetCurrentYear())
			{
				Year = (System.DateTime.Now.Year - 1).ToString();
				CurrentPageNum = CurrentPageNum - 1;
				GetDubbedAnimeListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
				return;
			}
			else if (TotalPageNum == 0 || CurrentPageNum < (TotalPageNum + 1))
			{
				if (currentDramaNum < dramas.Count)
				{
					GetDubbedAnimeListingPage(dramas, url, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting, loadPage, false);
					return;
				}

			}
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
