/*
 * Builds and switches the home-screen pages inside the activity's main WebView. It works mostly by
 * injecting JavaScript through EvaluateJavascript and by loading HTML templates whose placeholders
 * are filled by plain string replacement. Page scripts call back into the activity through the
 * window.local_obj bridge with short codes, which NavMenu and NavVideoType route to the Show...
 * methods. Those methods read a template, translate it, patch its CSS for TV, tablet or mobile,
 * and pass it to LoadHTML for a full-screen page or to LoadHTMLIntoHomepage for the embedded area.
 * Remote pages and search results are fetched with HttpClient and cut apart with GetInnerHTML
 * between text markers. Several methods are async void and start with a short delay, so callers
 * cannot await them and their scripts run only after the pause.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Runtime;
using Android.Webkit;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Android.Gms.Ads.Identifier;
using Android.Graphics;
using Xamarin.Essentials;
using Android.Util;
using Java.Net;
using System.Net.Sockets;
using Javax.Net.Ssl;
using System.Linq;
using Android.Media;
using com.adcolony.sdk;
using Android.Views;
using Com.Ironsource.Adapters.Adcolony;
using static Android.Renderscripts.Sampler;
using static Android.Provider.MediaStore;
using Android.Security.Identity;
using static Android.Icu.Text.CaseMap;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Fills the homepage once its template is in the WebView. The one-second wait gives the
        /// page time to define loadHomepageContent and the nav elements before any of these scripts
        /// touch them.
        /// </summary>
        public async void LoadHomepageChannels()
        {
            await Task.Delay(1000);
            // An empty navSourceJson means no remote navigation data has arrived yet, so the
            // bundled copy from GetLocalNavSourceJson is used instead.
            string jsonString = navSourceJson != "" ? navSourceJson : GetLocalNavSourceJson();

            // The JSON is placed inside a JavaScript template literal (backticks) and not quoted
            // with apostrophes, so apostrophes in the text pass through unchanged.
            webView.EvaluateJavascript("var navJson=JSON.parse(`"+jsonString+"`);", null);
            webView.EvaluateJavascript("if(navJson==null) window.local_obj.getLocalNavSourceJson();", null);
            // The JS global heightDiff=190 is set before loadHomepageContent runs. The preloaded
            // IPTV list is passed as a single-quoted string argument in the format built by
            // GetPreloadedIPTVListString.
            webView.EvaluateJavascript("document.getElementById('content-block').innerHTML = '';heightDiff=190;loadHomepageContent('"+Language+ "', '" + GetPreloadedIPTVListString()+"');", null);
            webView.EvaluateJavascript("document.getElementById('content-block').className='content-block-show';", null);
            // The order matters here: the content block is shown first, then the loading image is
            // removed. After removal, HideHomeSubMenu has to recreate the loading block from
            // scratch.
            webView.EvaluateJavascript("document.getElementById('loading-image-block').remove();", null);
            // Reports the currently highlighted video-type tab back to native code. The 'nav-'
            // prefix is stripped, so the id 'nav-drama' reaches NavVideoType as "drama".
            webView.EvaluateJavascript("window.local_obj.navVideoType(document.getElementsByClassName('video-type-nav-highlighted')[0].id.replace('nav-', ''));", null);
            // This C# heightDiff is separate from the JS global set above. It is the bottom margin
            // kept free below the channel list: 50 by default and 0 on mobile or tablet.
            int heightDiff = 50;
            if (this.isMobile()||isTablet())
            {
                if (isMobile())
                {
                    webView.EvaluateJavascript("document.getElementById('content-block').style.fontSize='12px';", null);
                }
                webView.EvaluateJavascript("document.getElementById('video-type-nav-items').style.padding='5px';", null);
                webView.EvaluateJavascript("for(let channelsNavMenu of document.getElementsByClassName('channels-nav-menu')){channelsNavMenu.style.padding='10px';}", null);
                webView.EvaluateJavascript("for(let channelsNavMenu of document.getElementsByClassName('channels-nav-menu-highlighted')){channelsNavMenu.style.padding='10px';}", null);

                // On touch devices the focus handler of every channel block is cleared. Wide
                // screens (innerWidth over 1000) also get fixed 150px square blocks.
                webView.EvaluateJavascript("for(let channelBlock of document.getElementsByClassName('channel-block')){channelBlock.onfocus=null;channelBlock.style.padding='10px';if(innerWidth>1000){channelBlock.style.minWidth='150px';channelBlock.style.minHeight='150px';channelBlock.style.width='150px';channelBlock.style.height='150px';}}", null);
                heightDiff = 0;
            }
            // Sizes each channels-container to fill the rest of the window. For example,
            // innerHeight 800, content-block offsetTop 120 and heightDiff 50 give a height of
            // 630px.
            webView.EvaluateJavascript("for(let channelContainer of document.getElementsByClassName('channels-container')){channelContainer.style.height=(window.innerHeight-document.getElementById('content-block').offsetTop - "+ heightDiff.ToString() + ") +'px'  ;}", null);
            if (isTablet())
            {                
                FallbackStyle();
            }
        }
        /// <summary>
        /// Applies a fixed translucent background and a white border to every channel block, but
        /// only when the page's own isSupportRGBA flag is falsy. The check happens in the page, not
        /// in C#.
        /// </summary>
        void FallbackStyle()
        {
            var backgroundColor = "rgba(50, 50, 150, 0.5)";
            webView.EvaluateJavascript("if(!isSupportRGBA){for(let channelBlock of document.getElementsByClassName('channel-block')){channelBlock.style.backgroundColor='" + backgroundColor + "';channelBlock.style.border='1px solid white';}}", null);
        }

        /// <summary>
        /// Serialises IPTVChannelURLList into one string: each entry ends with '@' and its three
        /// fields are separated by '^'. An empty dictionary yields "".
        /// </summary>
        string GetPreloadedIPTVListString()
        {
            var list = "";
            if (IPTVChannelURLList.Count > 0)
            {
                foreach (var item in IPTVChannelURLList)
                {
                    string iptvURL = item.Value;
                    if (iptvURL.IndexOf("tid") > -1)
                    {
                        // GetInnerHTML receives a local copy by reference, so whatever it does to
                        // iptvURL leaves item.Value intact for the third field.
                        list += "tid=" + GetInnerHTML(ref iptvURL, "tid=", "&") + "^" + item.Key + "^" + item.Value + "@";
                    }
                    else
                    {
                        // URLs without "tid" repeat the full URL as the first field, giving
                        // "url^key^url@".
                        list += item.Value + "^" + item.Key + "^" + item.Value + "@";
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Loads a URL into a separate, newly created WebView instead of the visible one. When id
        /// is given, that homepage element first shows a loading placeholder.
        /// </summary>
        public async void RequestHTMLToLoader(string url, string id = "")
        {           
            if (id!="")
            {
                // The placeholder is itself clickable. A click moves focus to the section header
                // and issues the same requestHTMLToLoader call again, which gives the user a
                // manual retry.
                webView.EvaluateJavascript("document.getElementById('"+id+"').innerHTML = `<div class='channel-block' onclick=\"this.parentElement.parentElement.previousElementSibling.firstElementChild.focus(); window.local_obj.requestHTMLToLoader('"+url+"','"+id+"');\" tabindex='30'><img src='loading_blue_cat.gif' style='width:100px;outline:none;' tabindex='-1'></div> `;", null);
            }
            // The short pause lets the placeholder script reach the page before the loader starts
            // its work.
            await Task.Delay(100);
            WebView loader = new WebView(this);

            // Bind WebView Client
            LoaderWebViewClient client = new LoaderWebViewClient();
            // The client receives this activity and the target element id. These are the only
            // links between the hidden loader and the visible homepage.
            client.main = this;
            client.callbackElementID = id;
            loader.SetWebViewClient(client);

            JsLoaderObject loader_obj = new JsLoaderObject();
            loader_obj.webview = loader;
            loader_obj.main = this;
            // The bridge object is registered under the name "loader_obj", so scripts running in
            // the loaded page reach it as window.loader_obj. JavaScript must be enabled for that
            // to work, which is set just below, before LoadUrl.
            loader.AddJavascriptInterface(loader_obj, "loader_obj");

            // Enable JS Usage
            loader.Settings.JavaScriptEnabled = true;

            // Load the url into the loader
            loader.LoadUrl(url);
        }
        /// <summary>
        /// Hides the homepage content and shows the loading animation, all in one script. The
        /// video-type tabs stay visible only when showVideoTypeMenu is true.
        /// </summary>
        public async void HideHomeSubMenu(bool showVideoTypeMenu = false)
        {
            await Task.Delay(100);
            // The script expects an element with the class content-block-show, and
            // LoadHomepageChannels leaves one in place. If the loading block was removed earlier,
            // a new one is built and appended to background-block; otherwise the existing one is
            // simply shown again.
            webView.EvaluateJavascript((showVideoTypeMenu?"document.getElementById('video-type-nav-items').style.display = null;":"document.getElementById('video-type-nav-items').style.display='none';")
                +"document.getElementsByClassName('content-block-show')[0].className='content-block-hidden';"+
                "var loadingBlock = document.getElementById('loading-image-block');"+
                "if(loadingBlock==null){loadingBlock = document.createElement('div');"+
                "loadingBlock.id = 'loading-image-block';"+
                "loadingBlock.innerHTML =\"<div style='width:100%;height:60%;display:flex;justify-content:center;align-items:center;'><img src='loading_blue_cat.gif' style='width:150px;height:150px'></div>\";"+
                "document.getElementById('background-block').appendChild(loadingBlock);}"+
                "else{loadingBlock.style.display='block';}", null);
        }
        /// <summary>
        /// Moves the main-menu highlight to the given element id and focuses it, so TV remote
        /// navigation continues from that item. Exactly one nav-menu-highlighted element must
        /// already exist, since its class is reset first.
        /// </summary>
        public void HighlightNavMenu(string menu)
        {
            webView.EvaluateJavascript("document.getElementsByClassName('nav-menu-highlighted')[0].className='nav-menu-item';", null);
            webView.EvaluateJavascript("document.getElementById('"+menu+"').className='nav-menu-highlighted';document.getElementById('" + menu + "').focus();", null);
        }
		/// <summary>
		/// Handles menu codes sent from the page. The nav bar and tablet controls are hidden for
		/// every code, including unknown ones. Only home, vd, srch, stg and abt move the menu
		/// highlight. Every code except "fav" then opens a page; "fav" does nothing beyond the
		/// hiding.
		/// </summary>
		public void NavMenu(string menuName)
		{
			HideNavigationbar();
			ShowTabletControl(false);
			switch (menuName)
			{
				case "home":
					HighlightNavMenu("nav-home");
					HomepagePostMod();
					break;
				case "chnl":
					ShowChannelSelectionPopup();
					break;
				case "vd":
					HighlightNavMenu("nav-viewed");
					// Each sub-page first hides the homepage content, then loads its own HTML into
					// the embedded area (loadFullScreen false) and sets document.title.
					HideHomeSubMenu(false);
                    ShowRecentlyViewed(false);
                    webView.EvaluateJavascript("document.title='" + Translate("Home") + "';", null);
                    break;
				case "fav":

					break;
				case "srch":
					HighlightNavMenu("nav-search");
					HideHomeSubMenu(false);
                    ShowSearchPage(false);
                    webView.EvaluateJavascript("document.title='Home-Search';", null);
                    break;
				case "stg":
					HighlightNavMenu("nav-setting");
					HideHomeSubMenu(false);
					ShowSettingPage(false);
                    webView.EvaluateJavascript("document.title='Home-Setting';", null);
                    break;
                case "chnl-stg":
                    ShowChannelSettingPage(false);
                    break;
                case "dmr":
                    ShowWelcomeScreen(false);
                    break;
				case "abt":
					HighlightNavMenu("nav-about");
					HideHomeSubMenu(false);
					ShowAboutPage(false);
					webView.EvaluateJavascript("document.title='Home-About';", null);
					break;
			}
		}
        /// <summary>
        /// Only the five listed video types pass through to SwitchVideoType. Any other text from
        /// the page is ignored, so it is never concatenated into a script.
        /// </summary>
        public void NavVideoType(string videoType)
        {
            switch (videoType)
            {
                case "live-tv":
                    SwitchVideoType("live-tv");
                    break;
                case "drama":
                    SwitchVideoType("drama");
                    break;
                case "anime":
                    SwitchVideoType("anime");
                    break;
                case "movie":
                    SwitchVideoType("movie");
                    break;
                case "reality-show":
                    SwitchVideoType("reality-show");
                    break;
            } 
        }
        /// <summary>
        /// Swaps both the active tab and the visible content panel. For example, vt "anime"
        /// highlights nav-anime and shows content-block-anime. getElementsByClassName matches whole
        /// class tokens only, so the first 'content-block' here is the currently shown type panel,
        /// not the content-block-show container.
        /// </summary>
        public void SwitchVideoType(string vt)
        {           
            webView.EvaluateJavascript("document.getElementsByClassName('video-type-nav-highlighted')[0].className='video-type-nav-item';", null);
            webView.EvaluateJavascript("document.getElementById('nav-" + vt + "').className='video-type-nav-highlighted';", null);
            webView.EvaluateJavascript("document.getElementsByClassName('content-block')[0].className='content-block-hidden';", null);
            webView.EvaluateJavascript("document.getElementById('content-block-" + vt + "').className='content-block';", null);
        }
		/// <summary>
		/// Fetches the terms and privacy pages for the current language, extracts their main text
		/// and shows both in the embedded "about" area. For Japanese only ppURL is set, so tcURL
		/// stays empty and the terms fetch is skipped.
		/// </summary>
		public async void ShowAboutPage(bool loadFullScreen = true)
		{
			string ppURL = "";
			string tcURL = "";
			string ppContent = "";
			string tcContent = "";
			
			// These are substring checks, so any Language value containing "zh_tr", "zh_si" or
			// "ja" matches, tested in that order.
			if(Language.IndexOf("zh_tr")>-1)
            {
				ppURL = "http://media-tv.example/zh-hk/privacy_policy/";
				tcURL = "http://media-tv.example/zh-hk/terms_and_conditions/";
			}
			else if(Language.IndexOf("zh_si")>-1)
            {
				ppURL = "http://media-tv.example/zh-cn/privacy_policy/";
				tcURL = "http://media-tv.example/zh-cn/terms_and_conditions/";
			}
            else if (Language.IndexOf("ja") > -1)
            {
                ppURL = "http://media-tv.example/jp/about/";
            }
            else
            {
				ppURL = "http://media-tv.example/privacy_policy/";
				tcURL = "http://media-tv.example/terms_and_conditions/";
			}

			HttpClientHandler handler = new newClientHandler();
			using var httpClient = new HttpClient(handler);
			string content = "";
			if (tcURL != "")
			{
				try
				{
					content = await httpClient.GetStringAsync(tcURL);
				}
				catch (Exception)
				{
					// If either download throws, the method returns without showing anything, even
					// when the other page already succeeded.
					return;
				}
				if (content != "")
				{
					// The start marker has two spaces before '>'. The privacy-policy marker below
					// has one, so each marker only matches its own page's markup.
					tcContent = GetInnerHTML(ref content, "class=\"content-text\"  >", "<div id=\"footer\"");
				}
			}
			if (ppURL!= "")
			{
				try
				{
					content = await httpClient.GetStringAsync(ppURL);
				}
				catch (Exception)
				{
					return;
				}
				if (content != "")
				{
					ppContent = GetInnerHTML(ref content, "class=\"content-text\" >", "<div id=\"footer\"");
				}
			}
			// Terms come first and privacy policy second. Any part not fetched or not found adds
			// nothing to the combined text.
			LoadHTMLIntoHomepage(tcContent + ppContent, "about", 1000);
		}		
		/// <summary>
		/// Fetches the self-host guide page for the language and shows it full screen over a
		/// background. The URL is built from a base plus a language folder such as
		/// "/jp/self_host/"; anything else falls back to "/self_host/".
		/// </summary>
		public async void ShowSelfHostGuidePage(bool loadFullScreen = true)
		{
			string shURL = "http://media-tv.example";
			if(Language.IndexOf("zh_tr")>-1)
            {
				shURL += "/zh-hk/self_host/";
			}
			else if(Language.IndexOf("zh_si")>-1)
            {
				shURL += "/zh-cn/self_host/";
			}
            else if (Language.IndexOf("ja") > -1)
            {
                shURL += "/jp/self_host/";
            }
            else
            {
				shURL += "/self_host/";
			}		
			HttpClientHandler handler = new newClientHandler();
			var httpClient = new HttpClient(handler);
			string content = "";
			try
			{
				content = await httpClient.GetStringAsync(shURL);
			}
			catch (Exception)
			{
				// A failed download leaves the current page untouched and loads nothing.
				return;
			}
			if (content != "")
			{
				content = GetInnerHTML(ref content, "class=\"content-text\"  >", "<div id=\"footer\"");
				// Relative image paths are rebased onto the guide's folder, so "./image/a.png"
				// becomes shURL + "image/a.png". This works because every shURL ends with '/'.
				content = content.Replace("./image", shURL + "image");
				content = AddBackgroundImage(content);
			}			
			ShowHeaderTextBar(false);
			LoadHTML(content, 2);
		}
		/// <summary>
		/// Wraps an HTML fragment in a full document with a fixed, blurred sky image behind it at
		/// z-index -1. The image layer is 105% in size and shifted by -5px so that the blurred,
		/// faded edges fall outside the viewport.
		/// </summary>
		public string AddBackgroundImage(string content)
		{
			return "<html><body style='margin:40px 20px;color:white;'>" +
				"<div style='position: fixed;top:0px;left:0px;width:100%;height:100%; z-index: -1;'>" +
				"<div style='background-image: url(\"nightsky_1.jpg\");background-size: cover;height: 105%;width: 105%;position:absolute;top: -5px;left:-5px;filter: blur(2px);'></div>" +
				"</div>" +
				content + "</body></html>";
		}
        /// <summary>
        /// Builds the search page from its template. Labels are translated by replacing the English
        /// text, and the click handlers are inserted at the #...# placeholders.
        /// </summary>
        public void ShowSearchPage(bool loadFullScreen=true)
        {            
            string content = GetFileContent(searchPageHTML);            
            // The longer phrases are replaced before the single words "Search" and "Channel", so
            // each full phrase is translated as one unit rather than word by word.
            content = content.Replace("Search Page", Translate("Search Page"));
            content = content.Replace("Select Channel", Translate("Select Channel"));
            content = content.Replace("Search Drama / Video", Translate("Search Drama / Video"));
            content = content.Replace("Search Keyword", Translate("Search Keyword"));
            content = content.Replace("Search", Translate("Search"));
            content = content.Replace("Channel", Translate("Channel"));
            // The handler calls searchDrama only when a real site is selected, meaning not the
            // translated "Select Channel" placeholder. Otherwise, a topic containing "http" is
            // opened directly as a URL.
            string onclickCommand = "var topic = document.getElementById('topic').value;var sitename = document.getElementById('selectsitename').value;" +
                "if(topic!=null&& sitename!=null && sitename!='"+ Translate("Select Channel")+"'){"+
                "window.local_obj.searchDrama(topic, sitename);}"+
                "else if(topic!=null && topic.toLowerCase().indexOf('http')>-1){ window.location.href=topic;}";           
            content = content.Replace("#search_onclick#", onclickCommand);
            string pasteclickCommand = "window.local_obj.pasteToTopic();";
            content = content.Replace("#paste-click#", pasteclickCommand);
            if (!isTV())
            {
                // These CSS edits replace exact text from the template, so they only take effect
                // while the template contains exactly these strings.
                content = content.Replace(".background {height:100%;", ".background {");
                content = content.Replace("align-items: center;", "");
            }
            else
            {
                content = content.Replace("margin-top:5%;", "");
            }
            if (isMobile())
            {
                content = content.Replace("60%", "80%");
                content = content.Replace("scale(1);", "scale(0.65);");
            }
            if (loadFullScreen)
            {
                LoadHTML(content, 2);
            }
            else
            {
                // The embedded homepage area is narrower, so widths of 60% are widened to 80%
                // there. On mobile this has already been done above.
                content = content.Replace("60%", "80%");
                LoadHTMLIntoHomepage(content, "search", 500);
            }

        }
        /// <summary>
        /// Builds the settings page. It pre-selects the current device type and language, shows the
        /// screen size, self-host URL and version, and enables the backup buttons according to the
        /// stored data.
        /// </summary>
        public void ShowSettingPage(bool loadFullScreen = true)
        {
            Android.Webkit.WebView.SetWebContentsDebuggingEnabled(false);
            string content = GetFileContent(settingPageHTML);
            content = content.Replace("#DeviceType#", GetDeviceDescription());
            // An option is marked as selected by rewriting its attribute. For example, Device "tv"
            // turns value="tv" into value=tv selected.
            content = content.Replace("value=\"" + Device + "\"", "value=" + Device + " selected");
            content = content.Replace("#Language#", GetLanguageDescription(GetDeviceLanguage()));
            content = content.Replace("value=\"" + Language + "\"", "value=" + Language + " selected");
            content = content.Replace("Screen Size: 100%", "Screen Size: " + ScreenSize.ToString() + "%");            
            content = content.Replace("#selfHostURL#", GetSelfHostURL());
            content = content.Replace("#version#", GetDeviceVersion());

            // Backup // Restore                       
            if (FileOperation.IsViewedDramaBackupExist())
            {
                var restoreTime = FileOperation.GetViewedDramaLastBackupTime();
                content = content.Replace("#viewed_backup_time#", restoreTime);
            }
            else
            {
                // The restore button is disabled and greyed out when no backup file exists. The
                // backup button below is disabled when there is no recently viewed list to save.
                content = content.Replace("button id=\"btn-restore\" style=\"", "button id=\"btn-restore\" disabled style=\"color:gray;border:1px solid gray;");
                content = content.Replace("#viewed_backup_time#", "No Record");
            }
            if (recentDrama == null || recentDrama.Count==0)
            {
                content = content.Replace("button id=\"btn-backup\" style=\"", "button id=\"btn-backup\" disabled style=\"color:gray;border:1px solid gray;");                
            }

            // Translation runs over the whole page before the JavaScript handlers are inserted, so
            // the handler code itself is never passed through Translate.
            content = Translate(content);
            // A non-empty self-host URL is saved first, then the device type and language. When
            // the page is embedded in the homepage, the handler also calls changeChannel('Home')
            // afterwards.
            string onclickCommand = "var deviceType = document.getElementById('device-type').value;var language = document.getElementById('language').value;" +
                "let selfHostURL = document.getElementById('selfHostURL').value;" +
                "if(selfHostURL!=null && selfHostURL!=''){window.local_obj.saveSelfHostURL(selfHostURL)}" +
                "if(deviceType!=null && language!=null){window.local_obj.saveSetting(deviceType, language);" + 
                (!loadFullScreen ? "window.local_obj.changeChannel('Home'); " : "")
                +"}";

            var viewedBackClickCommand = "window.local_obj.backupViewedDrama();";
            var viewedRestoreClickCommand = "window.local_obj.restoreViewedDrama();";
            content = content.Replace("#viewed_backup_onclick#", viewedBackClickCommand);
            content = content.Replace("#viewed_restore_onclick#", viewedRestoreClickCommand);
            string screenSizeMinus = "window.local_obj.changeScreenSize(-1);";
            string screenSizePlus = "window.local_obj.changeScreenSize(1);";
			content = content.Replace("#save_onclick#", onclickCommand);
            content = content.Replace("#minus_onclick#", screenSizeMinus);
            content = content.Replace("#plus_onclick#", screenSizePlus);
            // Removes every remaining '#' character, including the markers around unused
            // placeholders. This must come after all the #...# replacements, or those placeholders
            // would no longer be found.
            content = content.Replace("#", "");
            if (isMobile())
            {
                content = content.Replace("scale(1);", "scale(0.65);");
            }
            if (isMobile()||isTablet())
            {
                // Mobile and tablet users cannot adjust overscan, so the screen-size block is
                // hidden and the overscan background image is removed.
                content = content.Replace("screensizeblock\"", "screensizeblock\" style='display:none;' ");
                content = content.Replace("background-image: url('overscan_background.png');", "");
                content = content.Replace("background-size: cover;", "");
            }
            if (loadFullScreen)
            {
                LoadHTML(content, 2);
            }
            else
            {
                content = content.Replace("40%", "80%");              
                LoadHTMLIntoHomepage(content, "setting", 500);
            }
        }
        /// <summary>
        /// Builds the channel on/off and ordering page from the Channels setting. Channels is a
        /// comma list in the form "default,id^1,id^0", where 1 means enabled.
        /// </summary>
        public void ShowChannelSettingPage(bool loadFullScreen = true)
        {
            string content = GetFileContent(channelSettingPageHTML);            
            // For example, "default,a^1,b^0" becomes ["a^1","b^0"]. Every entry must contain '^',
            // or reading index 1 below throws.
            string[] channels = Channels.Replace("default,", "").Split(",");
            string checkboxBlocks = "";
            int tabIndex = 1;            
            checkboxBlocks = @"
                   <div class='checkbox-block' id='title'>
                    <label style='flex:2;font-size:14px;' class='block5' tabindex='-1'>
                            On/Off Channel
                        </label>              
                        <span style='flex:1;'></span> 
                        <label style='flex:1;font-size:14px;' class='block5' tabindex='-1'>
                          Move Up/Down
				    </label>
                 </div>
                ";
            // Only the header row is translated here. The channel rows added afterwards carry
            // names from DramaConfig.GetChannelName and are not passed through Translate.
            checkboxBlocks = Translate(checkboxBlocks);
            foreach (string channel in channels)
            {
                var id = channel.Split("^")[0];
                var isChecked = channel.Split("^")[1];
                // Each row gets the next tab index, starting at 1, so keyboard and remote focus
                // follows the list order. The checkbox id is the channel id, which the save
                // handler reads back.
                checkboxBlocks +=@"
                <div class='checkbox-block'>
                    <input  tabindex='"+ (tabIndex++).ToString()+ "' type='checkbox' id='" + id + "'  name='" + id + "' value='" + id + "' " + 
                    (isChecked=="1"?"checked":"") + ">\r\n" +
                    @"<label for='"+id+"' id='block5' style='flex:auto;' class='block5' tabindex='-1'>"+ 
                    @"
                        "+DramaConfig.GetChannelName(id) +
                        @"
                    </label>
                    <span style='flex:2;'></span>
                    <button class='button' onclick='#movedown_click#' style='font-weight:bold;border-radius:5px;float:right;margin-left:10px;width:40px;height:25px;padding:0px;'>
                        &#8593;
                    </button>
                    <button class='button' onclick='#moveup_click#' style='font-weight:bold;border-radius:5px;margin-left:10px;width:40px;height:25px;padding:0px;'>
                        &#8595;
                    </button>
                </div>

                ";
            }
            content = Translate(content);
            // Rebuilds the setting string in its original "default,id^1,id^0" form, following the
            // current DOM order. Rows moved with the buttons are therefore saved in their new
            // order.
            string onclickCommand = "var checkedChannels='default'; var channelCheckboxElements = document.querySelectorAll('input[type=checkbox]');" +
                "for (i=0;i<channelCheckboxElements.length;i++){if(channelCheckboxElements[i].checked){checkedChannels+=','+channelCheckboxElements[i].id+'^1';}else{checkedChannels+=','+channelCheckboxElements[i].id+'^0';}}"+
                "window.local_obj.saveChannelSetting(checkedChannels);";
            // Used by the up-arrow button: the row swaps with the previous sibling, so it moves
            // up. The id check stops it from passing the title row.
            string moveDownCommand = "var dramaElement = this.parentElement.previousElementSibling;"+
                "if(dramaElement!=null && (dramaElement.id==null || dramaElement.id!=\"title\")){this.parentElement.insertAdjacentElement(\"afterend\", dramaElement);}";
            // Used by the down-arrow button: the next sibling is moved in front of this row, so
            // the row moves down. On the last row nothing happens.
            string moveUpCommand = "var dramaElement = this.parentElement.nextElementSibling;" +
                "if(dramaElement!=null){this.parentElement.insertAdjacentElement(\"beforebegin\", dramaElement);}";
            // No blanket '#' removal is done on this page, because it would break the &#8593; and
            // &#8595; arrow entities in the buttons.
            content = content.Replace("#content#", checkboxBlocks);
            content = content.Replace("#save_onclick#", onclickCommand);
            content = content.Replace("#movedown_click#", moveDownCommand);
            content = content.Replace("#moveup_click#", moveUpCommand);
            if (isTV())
            {
                content = content.Replace("40%", "50%");
                content = content.Replace("scale(1);", "scale(0.90);");
            }
            if (isMobile())
            {
                content = content.Replace("40%", "100%");
                content = content.Replace("scale(1);", "scale(0.50);");
            }
            if (loadFullScreen)
            {
                LoadHTML(content, 2);
            }
            else
            {
                // Mobile widths of 40% were already turned into 100% above, so this step only
                // widens the remaining cases.
                content = content.Replace("40%", "80%");
                LoadHTMLIntoHomepage(content, "", 1000);                
            }
        }            
        /// <summary>
        /// Shows the overscan guide with the current screen size and plus/minus controls. "Got it"
        /// calls saveSetting with two empty strings.
        /// </summary>
        public void ShowOverscanGuide(bool loadFullScreen = true)
        {
            string content = GetFileContent(OverscanGuideHTML);            
            string screenSizeMinus = "window.local_obj.changeScreenSize(-1);";
            string screenSizePlus = "window.local_obj.changeScreenSize(1);";
            string gotItClickCommand = "window.local_obj.saveSetting('', '');";
            content = content.Replace("Screen Size: 100%", "Screen Size: " + ScreenSize.ToString() + "%");
            content = Translate(content);
            content = content.Replace("#save_onclick#", gotItClickCommand);
            content = content.Replace("#minus_onclick#", screenSizeMinus);
            content = content.Replace("#plus_onclick#", screenSizePlus);
            content = content.Replace("#", "");
            if (isMobile())
            {
                content = content.Replace("80%", "100%");
                content = content.Replace("90%", "100%");
                content = content.Replace("scale(1);", "scale(0.50);");
            }
            if (loadFullScreen)
            {
                LoadHTML(content, 2);
            }
            else
            {
                content = content.Replace("60%", "80%");
                LoadHTMLIntoHomepage(content, "", 1000);
            }
        }
        /// <summary>
        /// Hides all controls, then loads the welcome page for the current language. For example,
        /// Language "en" changes the template name from welcome_page to welcome_page_en.
        /// </summary>
        public void ShowWelcomeScreen(bool loadFullScreen = true)
        {
            ShowAllControls(false);
            string content = GetFileContent(welcomePageHTML.Replace("welcome_page", "welcome_page_" + Language));           
            string onClickCommand = "window.local_obj.welcomeOK();";
            content = content.Replace("#ok_onclick#", onClickCommand);
            content = content.Replace("#", "");
            if (isMobile())
            {
                content = content.Replace("80%", "100%");
                content = content.Replace("90%", "100%");                
                content = content.Replace("scale(1);", "scale(0.50);");
            }
            if (loadFullScreen)
            {
                LoadHTML(content, 2);
            }
            else
            {
                content = content.Replace("60%", "80%");
                LoadHTMLIntoHomepage(content, "", 1000);
            }
        }
        /// <summary>
        /// Chooses the TV-controller guide or the tablet/mobile guide, picking the language file
        /// the same way as the welcome page. Its Next button opens the overscan guide through the
        /// bridge.
        /// </summary>
        public void ShowUserGuideScreen(bool loadFullScreen = true)
        {
            string content = "";
            if (isTV())
            {
                content = GetFileContent(userGuideTVControllerHTML.Replace("user_guide_tv_controller", "user_guide_tv_controller_"+Language));
            }
            else {
                content = GetFileContent(userGuideTabletMobileHTML.Replace("user_guide_tablet_mobile", "user_guide_tablet_mobile_"+Language));
            }
            string onClickCommand = "window.local_obj.showOverScanGuide();";
            content = content.Replace("#next_onclick#", onClickCommand);
            content = content.Replace("Next Page", Translate("Next Page"));
            content = content.Replace("#", "");            
            if (isMobile())
            {
                content = content.Replace("60%", "100%");
                content = content.Replace("80%", "100%");
                content = content.Replace("scale(1);", "scale(0.65);");
            }
            
            if (loadFullScreen)
            {
                LoadHTML(content, 2);
            }
            else
            {
                content = content.Replace("60%", "100%");
                LoadHTMLIntoHomepage(content, "", 1000);
            }
        }
        /// <summary>
        /// Navigates the main WebView itself to the policy page, which replaces the current page.
        /// There is no Japanese branch here, so "ja" uses the default page.
        /// </summary>
        public void ShowPrivacyPolicy()
        {
            if (Language.IndexOf("zh_tr")>-1)
            {
                webView.LoadUrl("http://media-tv.example/zh-hk/privacy_policy/");
            }
            else if (Language.IndexOf("zh_si")>-1)
            {
                webView.LoadUrl("http://media-tv.example/zh-cn/privacy_policy/");
            }
            else
            {
                webView.LoadUrl("http://media-tv.example/privacy_policy/");
            }
        }
        /// <summary>
        /// Runs a site-restricted image search and appends the parsed results to dramas. It then
        /// either searches again or shows all results through LoadAllDramaPage. It returns without
        /// doing anything when the topic is empty or the site name contains '-'.
        /// </summary>
        public async void SearchDrama(List<Drama> dramas, string url, string topic, string siteName, int CurrentPageNum = 1, int TotalPageNum = 1, string Year="", string DramaType="", string Country="", string ListType="", string Sorting="1")
        {            
            if (topic == "" || siteName.IndexOf("-")>-1)
            {
                return;
            }            
            HttpClientHandler handler = new newClientHandler();
            var httpClient = new HttpClient(handler);
            string content = "";
            // The count before this round is kept so that the method can tell whether this page
            // added any new results.
            int currentDramaNum = dramas.Count;
            string domain = GetDomain(url);
            url += "/search?";
            string q = "q=" + System.Net.WebUtility.UrlEncode(topic);
            string site = "site:"+siteName;
            string img = "tbm=isch";


            // For example, topic "a b" and site "x.com" produce "q=a+b+site:x.com&tbm=isch",
            // because WebUtility.UrlEncode turns spaces into '+'.
            url += q + "+" + site + "&" + img;
            try
            {
                // A failed request leaves content empty. The paging logic below then still runs
                // and ends in LoadAllDramaPage.
                content = await httpClient.GetStringAsync(url);

            }
            catch (Exception)
            {
            }
            if (content != "")
            {
                // Three different result layouts are recognised by marker text, checked in this
                // order. Each loop tests its marker again after every GetInnerHTML call, which
                // receives content by reference, and it ends once the marker is no longer found.
                if (content.IndexOf("target=\"_self\"") > -1)
                {
                    while (content.IndexOf("target=\"_self\"") > -1)
                    {
                        Drama drama = new Drama();
                        drama.dramaImg = GetInnerHTML(ref content, "<img data-src=\"", "\"");
                        drama.dramaLink = GetInnerHTML(ref content, "target=\"_self\" href=\"", "\"");
                        drama.dramaTitle = "";
                        while(drama.dramaTitle == "")
                        {
                            drama.dramaTitle = GetInnerHTML(ref content, "aria-label=\"", "\"");
                        }
                        // Entries whose title is "Sign in" are skipped so that they are not listed
                        // as results.
                        if(drama.dramaTitle.Trim() != "Sign in")
                        {
                            dramas.Add(drama);
                        }                        
                    }
                }
                else if (content.IndexOf("href=\"/url?q=") > -1)
                {
                    while (content.IndexOf("href=\"/url?q=") > -1)
                    {
                        Drama drama = new Drama();
                        drama.dramaLink = GetInnerHTML(ref content, "href=\"/url?q=", "&amp;");
                        drama.dramaImg = GetInnerHTML(ref content, "src=\"", "\"");

                        // This extra call reads a second link marker whose value is not used,
                        // before the title is taken from the text that follows it.
                        GetInnerHTML(ref content, "href=\"/url?q=", "&amp;");
                        drama.dramaTitle = "";
                        while (drama.dramaTitle == "")
                        {
                            drama.dramaTitle = GetInnerHTML(ref content, ">", "<").Trim();
                        }
                        // Only the encoded '?' and '=' are decoded, so query strings in the link
                        // work again.
                        drama.dramaLink = drama.dramaLink.Replace("%3F", "?").Replace("%3D", "=");
                        if (drama.dramaTitle.Trim() != "Sign in")
                        {
                            dramas.Add(drama);
                        }
                    }
                }
                else if (content.IndexOf("data-ou=\"") > -1)
                {

                    while (content.IndexOf("data-ou=\"") > -1)
                    {
                        Drama drama = new Drama();
                        drama.dramaImg = GetInnerHTML(ref content, "data-ou=\"", "\"");
                        drama.dramaTitle = GetInnerHTML(ref content, "data-pt=\"", "\"");
                        drama.dramaLink = GetInnerHTML(ref content, "data-ru=\"", "\"");
                        if (drama.dramaTitle.Trim() != "Sign in")
                        {
                            dramas.Add(drama);
                        }
                    }
                }
            }
                // Paging rule: after the increment, another round runs only while TotalPageNum is
                // 0 (unlimited) or the page number is still within TotalPageNum, and only if this
                // round added results. With the defaults 1 and 1 the number becomes 2, and 2 < 2
                // is false, so the results are shown at once.
                CurrentPageNum = CurrentPageNum + 1;
                if (TotalPageNum == 0 || CurrentPageNum < TotalPageNum + 1)
                {
                if (currentDramaNum < dramas.Count)
                {
                    // The recursive call is given domain instead of the full url, so each round
                    // builds its search URL from the site root again.
                    SearchDrama(dramas, domain, topic, siteName, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
                else
                {
                    LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                }
            }
            else
                    {
                        LoadAllDramaPage(dramas, domain, CurrentPageNum, TotalPageNum, Year, DramaType, Country, ListType, Sorting);
                    }
        }		
		/// <summary>
		/// Fetches a listing page with a plain HttpClient and adds its entries through
		/// AddListingDramas, using the given thumbnail class. If the fetch fails, empty content is
		/// passed on and the page is still shown.
		/// </summary>
		public async void GetTvb52DramaListingPage(List<Drama> dramas, string url, int CurrentPageNum = 1,int TotalPageNum = 1, string Year="")
        {
			var httpClient = new HttpClient();
			string content = "";
			string domain = url.Substring(0, url.IndexOf("/", url.IndexOf("//") + 2));
			try
			{
				content = await httpClient.GetStringAsync(url);
			}
			catch (Exception)
			{
			}
			AddListingDramas(dramas, content, domain, "stui-vodlist__thumb");
			LoadAllDramaPage(dramas, url, CurrentPageNum, TotalPageNum, Year);
		}
		/// <summary>
		/// Fetches a drama page and passes it to ShowDramaPage with its playlist class. A failed
		/// fetch passes empty content instead of returning, so the drama view is still opened.
		/// </summary>
		public async void GetTvb52DramaPage(string url, bool loadDramaPage = true)
		{
			HttpClientHandler handler = new newClientHandler();
			var httpClient = new HttpClient(handler);
			string content = "";
			string domain = url.Substring(0, url.IndexOf("/", url.IndexOf("//") + 2));
			try
			{
				content = await httpClient.GetStringAsync(url);
			}
			catch (Exception)
			{
				content = "";
			}
			ShowDramaPage(url, content, DramaConfig.tvb52.ChannelType, "stui-content__playlist", loadDramaPage);
		}
        /// <summary>
        /// TV is checked before mobile, so a device reporting both gets 16px. Anything that is
        /// neither gets 20px.
        /// </summary>
        public string GetScreenFontSize()
        {
            if (isTV())
            {
                return "16px";
            }
            if(isMobile())
            {
                return "13px";
            }
            return "20px";
        }
        /// <summary>
        /// TV and mobile use 100px images; all other devices, such as tablets, use 150px.
        /// </summary>
        public string GetScreenImageSize()
        {
            if (isTV()|| isMobile())
            {
                return "100px";
            }
            return "150px";
        }
    }
}
