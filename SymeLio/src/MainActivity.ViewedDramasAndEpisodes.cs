/*
 * Restores and saves the viewed-drama history, and drives the web view's page, episode and
 * control-bar behaviour around it. LoadData reads shared preferences and rebuilds the history with
 * ParseViewedDrama. It then hands the saved drama link to a per-channel page loader.
 * AddRecentDrama writes caret-separated records into recentDrama and calls SaveData, while backup
 * and restore move the '@'-joined list to and from a file through FileOperation.
 * ShowRecentlyViewed renders that list as HTML whose handlers call the window.local_obj bridge,
 * escaped by JsAttributeArg. Episode stepping walks dramaEpisodes in enumeration order behind the
 * isEpisodeChanged guard, and control-bar auto-hide shares the keyPressed counter so only the
 * newest timer acts.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using Android.Preferences;
using Android.Support.V7.App;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        #region LoadData
        /// <summary>
        /// Rebuilds session state from the default shared preferences. Missing string keys come
        /// back as empty strings, but hasCaption and SelfHostURL use their current values as
        /// defaults, so those must already be set before this runs.
        /// </summary>
        void LoadData()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            DramaPage = prefs.GetString("DramaPage", "");
            CurrentURL = prefs.GetString("CurrentURL", "");
            ChannelType = prefs.GetString("ChannelType", "");
            hasCaption = prefs.GetBoolean("hasCaption", hasCaption);
            DramaConfig.SelfHost.SelfHostURL = prefs.GetString("SelfHostURL", DramaConfig.SelfHost.SelfHostURL);

            var dramaTitle = prefs.GetString("dramaTitle", "");
            var dramaEpisode = prefs.GetString("dramaEpisode", "");
            var dramaLink = prefs.GetString("dramaLink", "");
            // The image map is stored as pairs joined by '^', with key and value joined by '`';
            // for example "a`x^b`y" gives {a: x, b: y}. A repeated key keeps its first value. When
            // nothing is saved, the existing dictionary is left as it is.
            var savedImageDetail = prefs.GetString("BigDramasImageDetail", "");
            if (savedImageDetail != "")
            {
                BigDramasImageDetail = new Dictionary<string, string>();
                var bigPairs = savedImageDetail.Split("^");
                foreach (var pairText in bigPairs)
                {
                    var pair = pairText.Split("`");
                    if (!BigDramasImageDetail.ContainsKey(pair[0]))
                    {
                        BigDramasImageDetail.Add(pair[0], pair[1]);
                    }
                }
            }
            // Only title, link and episode are restored here; the other Drama fields stay at their
            // defaults until a channel page loader fills them.
            currentDrama = new Drama();
            currentDrama.dramaTitle = dramaTitle;
            currentDrama.dramaLink = dramaLink;
            currentDrama.dramaEpisode = dramaEpisode;

            var recentDramaText = prefs.GetString("recentDrama", "");
            // The list is reset before parsing because ParseViewedDrama leaves recentDrama
            // untouched on empty text; without this reset a stale list could survive.
            recentDrama = new List<string>();
            ParseViewedDrama(recentDramaText);
            if (recentDrama != null && recentDrama.Count > 0)
            {
                // The last entry is the newest, because AddRecentDrama appends. Field 2 is the
                // episode link and field 6 the last watched time, so the resume time is restored
                // only when that entry's episode is the saved CurrentURL.
                var lastEntry = recentDrama[recentDrama.Count - 1].Split("^");
                if (lastEntry.Length > 0 && lastEntry[2] == CurrentURL && lastEntry.Length > 6)
                {
                    currentDrama.lastWatchedTime = lastEntry[6];
                    LastWatchedTime = lastEntry[6];
                }
            }

            // A page is reloaded only when a drama link was saved and the channel is neither the
            // Youtube channel type nor its list page type. Each branch below passes the link to
            // the loader for that channel; a channel type that matches no branch loads nothing.
            if (currentDrama.dramaLink != null && currentDrama.dramaLink != "" && (ChannelType != DramaConfig.Youtube.channelType && ChannelType != DramaConfig.Youtube.ListPageType))
            {
                if (ChannelType == "taijumi")
                {
                    GetTaijumiDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.Maple8.channelType)
                {
                    Get8mapleDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.ChinaqTV.channelType)
                {
                    GetChinaqTVDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.BigDramas.channelType)
                {
                    GetBigDramasDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.have8tv.channelType)
                {
                    GetHaveTVDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.riju97.channelType)
                {
                    GetRiju97DramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.duonaolive.channelType)
                {
                    GetDuonaoDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.Mihan.channelType)
                {
                    GetMihanDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.donaotv.channelType)
                {
                    GetDonaoTVDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.momovodtv.channelType)
                {
                    GetMomovodTVDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.olevod.channelType)
                {
                    GetOlevodDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.TangrenjieTV.channelType)
                {
                    GetTangrenjieDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.tokensite.channelType)
                {
                    GetTokensiteDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.DramaCool.channelType)
                {
                    // This channel has two loaders; links containing
                    // DramaConfig.DramaCool.newDomainURL use the first, and all others use the
                    // older one.
                    if (currentDrama.dramaLink.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1)
                    {
                        GetDramaCool9DramaPage(currentDrama.dramaLink);
                    }
                    else
                    {
                        GetDramaCoolDramaPage(currentDrama.dramaLink);
                    }
                }
                else if (ChannelType == DramaConfig.AnimeDao.channelType)
                {
                    GetAnimeDaoDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.DubbedAnime.channelType)
                {
                    GetDubbedAnimeDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.Anihdplay.channelType)
                {
                    GetAnihdplayDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.GimyVod.channelType)
                {
                    GetGimyVodDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.kantv.channelType)
                {
                    GetKantvDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.duboku.channelType)
                {
                    GetDubokuDramaPage(currentDrama.dramaLink);
                }
                else if (ChannelType == DramaConfig.SelfHost.channelType)
                {
                    GetSelfHostDramaPage(currentDrama.dramaLink);
                }
            }
        }

        /// <summary>
        /// Expects a non-null string, because Split runs before the empty check. Non-empty text
        /// replaces recentDrama entirely, so a restore overwrites the history rather than merging
        /// into it. Empty pieces are dropped, so the trailing '@' written by backups adds no blank
        /// entry; for example "A^..@B^..@" gives two entries.
        /// </summary>
        public void ParseViewedDrama(string recentDramaFullString)
        {
            var recentDramaArr = recentDramaFullString.Split('@');
            if (recentDramaFullString != "" && recentDramaArr != null)
            {
                recentDrama = new List<string>();
                foreach (var entry in recentDramaArr)
                {
                    if (entry != "")
                    {
                        recentDrama.Add(entry);
                    }
                }
            }
        }
        /// <summary>
        /// Moves the current drama's record to the end of recentDrama, the newest position. An old
        /// record for the same drama is removed first. A fresh record is then appended if
        /// currentDrama is complete; otherwise the old record is re-appended so it still moves to
        /// the end. If there is no match and currentDrama is incomplete, nothing changes and
        /// nothing is saved.
        /// </summary>
        public void AddRecentDrama()
        {
            var sameUrlData = "";
            foreach (var viewed in recentDrama)
            {
                if (currentDrama != null && currentDrama.dramaTitle != null && currentDrama.dramaTitle != "" && currentDrama.dramaLink != null && currentDrama.dramaLink != "")
                {
                    // Matching is by substring on "title^" and "link^", so a record for any
                    // episode of the same drama matches; this keeps one record per drama. The
                    // break is required, because removing from the list inside the foreach would
                    // throw on the next iteration.
                    if (viewed.IndexOf(currentDrama.dramaTitle + "^") > -1 && viewed.IndexOf(currentDrama.dramaLink + "^") > -1)
                    {
                        sameUrlData = viewed;
                        recentDrama.Remove(viewed);
                        break;
                    }
                }
            }
            if (currentDrama != null && currentDrama.dramaTitle != null && currentDrama.dramaTitle != "" && currentDrama.dramaEpisode != null && currentDrama.dramaEpisode != "" && currentDrama.episodeLink != null && currentDrama.episodeLink != "" && currentDrama.dramaLink != null && currentDrama.dramaLink != "")
            {
                // Record layout:
                // title^episode^episodeLink^channelType^dramaLink^image^lastWatchedTime, with an
                // optional ^source at the end. LoadData reads index 2 and index 6, and
                // ShowRecentlyViewed reads indexes 0 to 6, so the field order must not change.
                var drama = "";
                drama += currentDrama.dramaTitle;
                drama += "^" + currentDrama.dramaEpisode;
                drama += "^" + currentDrama.episodeLink;
                drama += "^" + currentDrama.channelType;
                drama += "^" + currentDrama.dramaLink;
                drama += "^" + currentDrama.dramaImg;
                drama += "^" + currentDrama.lastWatchedTime;
                // The source field is added only when non-empty, so a record has either seven or
                // eight fields.
                drama += (currentDrama.dramaEpisodeSource != "" ? "^" + currentDrama.dramaEpisodeSource : "");
                recentDrama.Add(drama);
                SaveData();
            }
            else if (sameUrlData != "")
            {
                recentDrama.Add(sameUrlData);
                SaveData();
            }
        }

        /// <summary>
        /// GetDramaEpisode(url) must return true, meaning the url was resolved to an episode of
        /// currentDrama, before anything else happens. The stored time and source for that episode
        /// are then looked up, a non-empty LastWatchedTime is copied in, and the record is saved
        /// only when save is true. Passing false updates currentDrama without writing the history.
        /// </summary>
        public void AddRecentDrama(string url, bool save = true)
        {
            if (currentDrama != null)
            {
                if (currentDrama.GetDramaEpisode(url))
                {
                    // These lookups use currentDrama.episodeLink, so they must run after
                    // GetDramaEpisode has set it.
                    SetLastWatchedTimeFromRecent(currentDrama.episodeLink, ChannelType,currentDrama.dramaLink);
                    SetLastWatchedVideoSourceFromRecent(currentDrama.episodeLink, ChannelType, currentDrama.dramaLink);
                    if (LastWatchedTime != null && LastWatchedTime != "")
                    {
                        currentDrama.lastWatchedTime = LastWatchedTime;
                    }
                    if (save)
                    {
                        AddRecentDrama();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the history to the backup file in the same '@'-terminated form that
        /// ParseViewedDrama reads. There is no prompt and no permission check, and the result is
        /// not checked. An empty history writes nothing, so an existing backup is kept.
        /// </summary>
        public void AutoBackupViewedDrama()
        {
            if (recentDrama.Count > 0)
            {
                var recentDramaFullString = "";
                foreach (var d in recentDrama)
                {
                    recentDramaFullString += d + '@';
                }
                FileOperation.SaveViewedDrama(recentDramaFullString, "");

            }
        }
        /// <summary>
        /// Returns early when write-storage permission is not granted; if the permission check
        /// throws, the exception is swallowed and the backup goes ahead. The text is built before
        /// the handlers so both dialog paths capture the same snapshot. An existing backup is
        /// replaced only after the user confirms; otherwise the save handler is called directly
        /// with null arguments.
        /// </summary>
        public void BackupViewedDrama()
        {
            RequestPermission();
            try
            {
                if (this.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted) { return; }
            }
            catch { }

            if (recentDrama.Count > 0)
            {
                var recentDramaFullString = "";
                foreach (var d in recentDrama)
                {
                    recentDramaFullString += d + '@';
                }
                EventHandler<DialogClickEventArgs> saveClickedHandler = delegate
                {
                    var result = FileOperation.SaveViewedDrama(recentDramaFullString, "");
                    // A result of "S" is treated as success; any other result shows the error
                    // toast.
                    if (result == "S")
                    {
                        ShowToast("Viewed Drama Back Up Saved", true);
                        // Updates the last-backup label on the page by injecting script, so the
                        // page shows the new time without a reload.
                        webView.EvaluateJavascript("document.getElementById('lastBackupTime').innerHTML='" + Translate("Last Back Up") + ": " + FileOperation.GetViewedDramaLastBackupTime() + "';", null);
                    }
                    else
                    {
                        ShowToast("Error Saving Back Up", true);
                    }

                    HideNavigationbar();
                };

                EventHandler<DialogClickEventArgs> cancelClickedHandler = delegate
                {
                    HideNavigationbar();
                };

                if (FileOperation.IsViewedDramaBackupExist())
                {
                    ShowTwoChoicesAlert(Translate("Back Up"), Translate("Are you sure to replace existing back up?"), Translate("Yes"), Translate("No"), saveClickedHandler, cancelClickedHandler);
                }
                else
                {
                    saveClickedHandler(null, null);
                }
            }
        }

        /// <summary>
        /// Does nothing, and shows no message, when no backup exists. On confirm, the backup text
        /// replaces recentDrama through ParseViewedDrama and SaveData stores it. If the backup text
        /// is empty, the list is left unchanged but the save and the success toast still happen.
        /// </summary>
        public void RestoreViewedDrama()
        {
            RequestPermission();
            try
            {
                if (this.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted) { return; }
            }
            catch { }

            EventHandler<DialogClickEventArgs> yesClickedHandler = delegate
            {
                var backupText = FileOperation.GetBackupViewedDrama();
                ParseViewedDrama(backupText);
                SaveData();
                ShowToast("Viewed Drama Restored", true);
                // Re-enables and restyles the page's backup button, because a history now exists
                // to back up.
                webView.EvaluateJavascript("document.getElementById('btn-backup').disabled=false;document.getElementById('btn-backup').style.border='1px solid white';document.getElementById('btn-backup').style.color='white';", null);
                HideNavigationbar();
            };

            EventHandler<DialogClickEventArgs> cancelClickedHandler = delegate
            {
                HideNavigationbar();
            };

            if (FileOperation.IsViewedDramaBackupExist())
            {
                ShowTwoChoicesAlert(Translate("Restore"), Translate("Are you sure to restore viewed drama back up?"), Translate("Yes"), Translate("No"), yesClickedHandler, cancelClickedHandler);
            }
        }
        /// <summary>
        /// Builds the viewed-drama page as a single HTML string and loads it. Each card is
        /// prepended to strRecent, so the last entry in recentDrama, the newest, is shown first.
        /// </summary>
        public void ShowRecentlyViewed(bool loadFullScreen = true)
        {
            curMode = "RecentViewedDrama";
            string strRecent = "";
            string tablePageDiv = "";
            var recentCounter = 0;
            var pageHead = "<html><head><title>"+Translate("Viewed Drama")+"</title>";
            // Image and font sizes come from the screen-size helpers. On TV the header gets a top
            // margin and the card row is given a shorter height.
            var style = "<style> html{ background-color:black;height:100%;overflow-y:hidden;margin:0px;} body{height:100%;overflow-y:hidden;position:relative;margin:0px;} .header{color:white;font-size: 25px;" + (isTV() ? "margin-top:35px;" : "") + "text-align:center; }.flexContainer{display:flex;flex-direction:row; margin-top: 8%;align-items:start; height:" + (isTV() ? "85%" : "100%") + "}.recently_viewed{width:" + GetScreenImageSize() + ";padding:20px; text-shadow: 0px 0px 10px black;}.recently_viewed_parent{min-width:" + GetScreenImageSize() + ";color:white;font-size: " + GetScreenFontSize() + "; text-align:center;  margin-left:35px;margin-right:35px;}.recently_viewed:focus{outline:none;border:1px solid white; border-radius:5px;}a{text-decoration:none;color:white;} img{width:" + GetScreenImageSize() + ";}.deleteThisView{min-width:" + GetScreenImageSize() + ";color:white;display:none;text-align:center;margin:5px;margin-left:20px;margin-right:20px;padding:1px 5px;}.deleteThisView:focus{outline:none;color:orange;border:2px solid orange;border-radius:5px;}img{border-radius:10px;}";
            var script = "</style><script>var timeCounter = 0;</script></head><body>";
            var fullheader = "";
            fullheader += "<div style='background-image: url(\"nightsky_1.jpg\");background-size: cover;filter: blur(2px);height: 100%;position: fixed;top: 0px;z-index: -1;width: 100%;'></div>";
            // With no history only a message is shown. Otherwise the flex container's opening div
            // goes into fullheader, and its closing div is added to strRecent after the loop.
            if (recentDrama == null || recentDrama.Count == 0)
            {
                strRecent = "<div class='header' style='margin-top:20px;'>" + Translate("No Viewed Drama") + "</div>";
            }
            else
            {
                fullheader += "<div id='recentDramasContainer' class='flexContainer' >";
                foreach (string entry in recentDrama)
                {
                    // An entry is skipped if it has no '^', has fewer than six fields, or has an
                    // episode link without "http". recentCounter increases before the field
                    // checks, so element ids and tab indexes can have gaps.
                    if (entry.IndexOf("^") != -1)
                    {

                        recentCounter++;
                        var fields = entry.Split('^');
                        if (fields.Length >= 6)
                        {
                            var title = fields[0] != null ? fields[0] : "";
                            var episode = fields[1] != null ? fields[1] : "";
                            var link = fields[2] != null ? fields[2] : "";
                            if (link.IndexOf("http") != -1)
                            {
                                var channelType = fields[3] != null ? fields[3] : "";
                                var dramaSourceLink = fields[4] != null ? fields[4] : "";
                                var img = fields[5] != null ? fields[5] : "";
                                var lastWatched = "";
                                if (fields.Length > 6)
                                {
                                    lastWatched = fields[6] != null ? fields[6] : "";
                                }
                                // VideoTimeToMinSec converts the stored time for display, and the
                                // line showing it is left out when the result is empty.
                                lastWatched = VideoTimeToMinSec(lastWatched);
                                // Tab index is Count minus counter plus one; with three entries
                                // the oldest gets 3 and the newest gets 1, so tabbing follows the
                                // newest-first display. On TV, clicking a card shows its three
                                // action divs (Watch, Drama Detail, Delete) and focuses Watch; on
                                // other devices it opens the native showViewedDramaDialog.
                                // Focusing a card hides the action divs of that card and its
                                // neighbours, so actions stay hidden until a card is clicked
                                // again. Values inside handlers pass through JsAttributeArg, and
                                // values in markup pass through HtmlText.
                                strRecent = "<div class='recently_viewed_parent' ><div id='drama_" + recentCounter.ToString() + "' class='recently_viewed' tabindex='" + (recentDrama.Count - recentCounter + 1).ToString() + "' " +
                                "onclick=\"" + (isTV() ? "this.nextElementSibling.style.display='block';this.nextElementSibling.focus();this.nextElementSibling.nextElementSibling.style.display='block';  this.nextElementSibling.nextElementSibling.nextElementSibling.style.display = 'block';   " : "window.local_obj.showViewedDramaDialog(" + recentCounter.ToString() + ", '" + JsAttributeArg(title) + "','" + JsAttributeArg(link) + "','" + JsAttributeArg(episode) + "','" + JsAttributeArg(channelType) + "','" + JsAttributeArg(dramaSourceLink) + "');") + "\"" +
                                "onfocus=\"if(this.nextElementSibling!=null)this.nextElementSibling.style.display='none';if(this.nextElementSibling.nextElementSibling!=null)this.nextElementSibling.nextElementSibling.style.display='none';if(this.nextElementSibling.nextElementSibling.nextElementSibling!=null)this.nextElementSibling.nextElementSibling.nextElementSibling.style.display='none';if(this.parentElement.nextElementSibling!=null)this.parentElement.nextElementSibling.children[1].style.display='none';if(this.parentElement.nextElementSibling!=null)this.parentElement.nextElementSibling.children[2].style.display='none';if(this.parentElement.nextElementSibling!=null)this.parentElement.nextElementSibling.children[3].style.display='none';if(this.parentElement.previousElementSibling!=null)this.parentElement.previousElementSibling.children[3].style.display='none';if(this.parentElement.previousElementSibling!=null)this.parentElement.previousElementSibling.children[1].style.display='none';if(this.parentElement.previousElementSibling!=null)this.parentElement.previousElementSibling.children[2].style.display='none';\" " +
                                "return;window.location.href='" + HtmlText(link) + "?Type=" + HtmlText(channelType) + "&DramaPage=" + HtmlText(dramaSourceLink) + "'\"> " +
                                "<img src='" + HtmlText(img) + "'  onerror=\"this.src='no_preview.png'\"/>" +
                                "<div style='word-break: break-word;'>" + HtmlText(title) + " - " + HtmlText(episode) + "</div>" + (lastWatched != "" ? "<div>(" + HtmlText(lastWatched) + ")</div>" : "") + "" +
                                "</div>" +
                                "<div tabIndex=0 style='font-size:" + GetScreenFontSize() + ";'  class='deleteThisView' onclick=\"window.local_obj.showAd();window.local_obj.showLoading();window.local_obj.loadDramaDetail('" + JsAttributeArg(link) + "','" + JsAttributeArg(channelType) + "','" + JsAttributeArg(dramaSourceLink) + "');window.local_obj.gotoURL('" + JsAttributeArg(link) + "');\">" + Translate("Watch") + "</div>" +
                                    "<div tabIndex=0 style='font-size:" + GetScreenFontSize() + ";'  class='deleteThisView' onclick=\"window.local_obj.showDrama('" + JsAttributeArg(dramaSourceLink) + "', '" + JsAttributeArg(channelType) + "');\">" + Translate("Drama Detail") + "</div>" +
                                    "<div tabIndex=0 style='font-size:" + GetScreenFontSize() + ";'  class='deleteThisView' onclick=\"window.local_obj.deleteRecentViewed('" + JsAttributeArg(link) + "');if(this.parentElement.previousElementSibling!=null)this.parentElement.previousElementSibling.firstChild.focus();if(this.parentElement.nextElementSibling!=null)this.parentElement.nextElementSibling.firstChild.focus();this.parentElement.remove();\">" + Translate("Delete") + "</div>" +
                                "</div>" +
                                strRecent;
                            }
                        }
                    }
                }

                strRecent += "</div>";
            }
            var end = "</body></html>";
            var fullHTML = pageHead + style + script + fullheader + strRecent + tablePageDiv + end;
            // The full-screen path replaces the whole page, while the other path embeds the list
            // into the home page under the "Viewed Drama" section.
            if (loadFullScreen)
            {
                LoadHTML(fullHTML, 2);
            }
            else
            {
                LoadHTMLIntoHomepage(fullHTML, "Viewed Drama", 500);
            }
            // This page has no player, so the playback, listing and header controls are hidden.
            ShowYearControls(false);
            ShowDramaTypeControls(false);
            ShowNextEpButton(false);
            ShowLastEpButton(false);
            ShowReloadButton(false);
            ShowJumpToButton(false);
            ShowScreenSizeButton(false);
            ShowDramaDetailButton(false);
            ShowHeaderTextBar(false);
        }

        /// <summary>
        /// Makes a value safe to use inside a quoted JavaScript string that itself sits in a
        /// double-quoted HTML attribute. The value is HTML-decoded first, because stored text may
        /// carry entities. Next, backslashes, quotes and line terminators (including U+2028 and
        /// U+2029) are escaped for the script. Last, the whole result is HTML-encoded, and the
        /// browser decodes that before running the handler. For example, O'Neil becomes O\'Neil and
        /// then O\&amp;#39;Neil. A null value is treated as an empty string.
        /// </summary>
        private static string JsAttributeArg(string value)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var c in WebUtility.HtmlDecode(value ?? ""))
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default: sb.Append(c); break;
                }
            }
            return WebUtility.HtmlEncode(sb.ToString());
        }
        /// <summary>
        /// Opens the player's settings menu by clicking its icon through script. On tablet or
        /// mobile, the on-screen controls are hidden for 20 s, starting 2 s later. On other
        /// devices, after 4 s, ClickScreenADB sends taps at half the screen width at height 410,
        /// then at (200, 200). Being async void, this returns to the caller at the first await.
        /// </summary>
        public async void OpenYoutubeSetting()
        {
            webView.EvaluateJavascript("document.getElementsByClassName('icon-button player-settings-icon')[0].click()", null);

            if (isTablet() || isMobile())
            {
                await Task.Delay(2000);
                ShowTabletControl(false);
                await Task.Delay(20000);
                ShowTabletControl(true);
            }
            else
            {
                await Task.Delay(4000);
                var x = DeviceWidth / 2;
                var y = 410;
                ClickScreenADB(x, y, 0);
                ClickScreenADB(x, y, 1);
                ClickScreenADB(200, 200, 10);
                ClickScreenADB(200, 200, 11);
            }
        }

        /// <summary>
        /// Jumps the first video element on the page to its end by setting currentTime to duration.
        /// </summary>
        public void GotoVideoEnd()
        {
            webView.EvaluateJavascript("document.getElementsByTagName('video')[0].currentTime=document.getElementsByTagName('video')[0].duration;", null);
        }
        /// <summary>
        /// The "#dialog" fragment is removed from CurrentURL itself, so the stored value changes
        /// too. Interval timers, the paused flag and the blocker settings are reset before loading,
        /// and about:blank is loaded first so the page is reloaded fresh.
        /// </summary>
        public void ReloadPage()
        {
            if (CurrentURL == null) { return; }
            CurrentURL = CurrentURL.Replace("#dialog", "");
            if (CurrentURL != "")
            {

                StopSetInterval();
                userPaused = false;
                ResetBlockerConfig();
                MustShowLoading(true);
                webView.LoadUrl("about:blank");
                webView.LoadUrl(CurrentURL);
            }
        }

        public string GetSelectedChannelName()
        {
            return spnChannel.SelectedItem.ToString();
        }

        /// <summary>
        /// Order of precedence: a selected type wins over a selected year, which wins over the
        /// channel alone. "- -" is the placeholder meaning nothing is selected, and nothing reloads
        /// when the channel itself is "- -".
        /// </summary>
        public void ReloadChannel()
        {
            userPaused = false;
            var channelSelected = spnChannel.SelectedItem.ToString();
            var yearSelected = spnYear.SelectedItem.ToString();
            var typeSelected = spnType.SelectedItem.ToString();
            if (channelSelected == "")
            {
                channelSelected = spnChannel.SelectedItem.ToString();
            }
            if (channelSelected != "- -" && typeSelected != "- -")
            {
                ChangeDramaType(typeSelected);
            }
            else if (channelSelected != "- -" && yearSelected != "- -")
            {
                ChangeYear(yearSelected);
            }
            else if (channelSelected != "- -")
            {
                ChangeChannel(channelSelected);
            }
        }
        /// <summary>
        /// Re-renders the current listing with its stored URL, paging, filters and sort. Nothing
        /// happens unless a listing with at least one drama has been loaded.
        /// </summary>
        public void ReloadDramaListing()
        {
            if (currentDramaListing != null && (currentDramaListing.Dramas != null && currentDramaListing.Dramas.Count>0))
            {
                LoadAllDramaPage(dramas, currentDramaListing.URL, currentDramaListing.CurrentPageNum, currentDramaListing.TotalPageNum, currentDramaListing.Year, currentDramaListing.DramaType, currentDramaListing.Country, currentDramaListing.ListType, currentDramaListing.Sorting);
            }
        }
        /// <summary>
        /// isEpisodeChanged blocks further next/previous requests for 10 s after a switch, which
        /// absorbs repeated remote presses while the new page loads.
        /// </summary>
        public async void SwitchEpisodeFlag() {
            // Callers fire this without awaiting and return at once. The flag clears when the
            // delay ends, whether or not the new episode has finished loading.
            await Task.Delay(10000);
            isEpisodeChanged = false;
        }

        /// <summary>
        /// Steps to the next episode. The playing episode's link is found by its key, and the next
        /// entry after the first matching link in dramaEpisodes' enumeration order is loaded, so
        /// that order must match episode order. On the last episode the guard flag is cleared at
        /// once, a toast is shown and the loading view is hidden.
        /// </summary>
        public void GoToNextChapter()
        {
            if (isEpisodeChanged) { return; }
            if (currentDrama == null || currentDrama.dramaEpisodes == null || currentDrama.dramaEpisodes.Count == 0 || currentDrama.dramaEpisode == null) { return; }
            isEpisodeChanged = true;
            ShowLoadingPage(true);
            StopSetInterval();
            ResetBlockerConfig();
            var currentEp = currentDrama.dramaEpisodes[currentDrama.dramaEpisode];  //playing episode link
            bool chapterFound = false;
            foreach (KeyValuePair<string, string> entry in currentDrama.dramaEpisodes)
            {
                if (chapterFound)
                {
                    ShowToast("Next Episode: " + entry.Key, true);
                    webView.LoadUrl("about:blank");
                    ShowAd();
                    // The resume time is cleared so the new episode starts from the beginning
                    // instead of the previous episode's position.
                    currentDrama.lastWatchedTime = "";
                    currentDrama.dramaEpisode = entry.Key;
                    ResetVideoSource();
                    webView.LoadUrl(entry.Value);
                    SwitchEpisodeFlag();
                    return;
                }
                if (entry.Value == currentEp)  //current episode link equals to selected episode
                {
                    chapterFound = true;
                }
            }
            isEpisodeChanged = false;
            ShowToast("This is the last episode", true);
            ShowLoadingPage(false);
        }

        /// <summary>
        /// Steps to the previous episode by remembering each entry while walking forward. The
        /// lastEpisode check means the first episode has no previous one; in that case the loop
        /// ends, the guard is cleared and loading is hidden, with no toast.
        /// </summary>
        public void GoToLastChapter()
        {
            if (isEpisodeChanged) { return; }
            if (currentDrama == null || currentDrama.dramaEpisodes == null || currentDrama.dramaEpisodes.Count == 0 || currentDrama.dramaEpisode == null) { return; }
            isEpisodeChanged = true;
            ShowLoadingPage(true);
            StopSetInterval();
            ResetBlockerConfig();
            var playingEpisodeLink = currentDrama.dramaEpisodes[currentDrama.dramaEpisode];  //playing episode link
            var lastEpisode = "";
            var lastChapterNo = "";
            foreach (KeyValuePair<string, string> entry in currentDrama.dramaEpisodes)
            {
                if (entry.Value == playingEpisodeLink && lastEpisode != "")  //current episode link equals to selected episode
                {
                    ShowToast("Last Episode: " + lastChapterNo, true);
                    webView.LoadUrl("about:blank");
                    ShowAd();
                    currentDrama.dramaEpisode = lastChapterNo;
                    currentDrama.lastWatchedTime = "";
                    ResetVideoSource();
                    webView.LoadUrl(lastEpisode);
                    SwitchEpisodeFlag();
                    return;
                }
                lastEpisode = entry.Value;
                lastChapterNo = entry.Key;
            }
            isEpisodeChanged = false;
            ShowLoadingPage(false);
        }
        /// <summary>
        /// On the welcome or home page, the bar and the header text stay hidden whatever toShow is.
        /// Otherwise showing refreshes the drama label, resets Alpha, which SetMenuBarInvisible may
        /// have set to 0, and starts the auto-hide timer.
        /// </summary>
        public void ShowTitleControlbar(bool toShow = true)
        {
            if (webView.Title != null)
            {
                if (webView.Title == "Welcome Page" || webView.Title.IndexOf("Home-")>-1 || webView.Title == Translate("Home"))
                {
                    menubar.Visibility = ViewStates.Invisible;
                    txtHeaderText.Visibility = ViewStates.Invisible;
                    return;
                }
            }
            if (toShow)
            {
                UpdateDramaLabel();
                menubar.Visibility = ViewStates.Visible;
                menubar.Alpha = 1;
                SetMenuBarInvisible(invisibleTime);
            }
            else
            {
                menubar.Visibility = ViewStates.Invisible;
                txtHeaderText.Visibility = ViewStates.Invisible;
            }
        }

        public void ShowMenubar(bool toShow = true)
        {
            // Alpha is reset because on tablets and phones the auto-hide makes the bar transparent
            // rather than invisible.
            menubar.Alpha = 1;
            if (toShow)
            {
                menubar.Visibility = ViewStates.Visible;
            }
            else
            {
                menubar.Visibility = ViewStates.Invisible;
            }
        }

        public void ShowHeaderTextBar(bool toShow = true)
        {
            txtHeaderText.Visibility = toShow ? ViewStates.Visible : ViewStates.Invisible;
        }

        /// <summary>
        /// The Menu key does nothing on the welcome page, focuses the page's home menu on the home
        /// page, and otherwise shows the control bar with focus on the channel button. The media
        /// fast-forward and rewind keys jump by videoJumpTime. Other keys, and key-up events, go to
        /// the base handler.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            bool handled = false;
            if (e.Action == KeyEventActions.Down)
            {
                switch (keyCode)
                {
                    case Keycode.Menu:
                        if (webView.Title == "Welcome Page")
                        {
                            return true;
                        }
                        if (webView.Title.IndexOf("Home-")>-1 || webView.Title == Translate("Home"))
                        {
                            FocusHomeMenu();
                            return true;
                        }
                        ShowTitleControlbar();
                        btnChannel.RequestFocusFromTouch();
                        handled = true;
                        break;
                    case Keycode.MediaFastForward:
                        FastForward(videoJumpTime);
                        handled = true;
                        break;
                    case Keycode.MediaRewind:
                        Rewind(videoJumpTime);
                        handled = true;
                        break;
                }
            }
            return handled || base.OnKeyDown(keyCode, e);
        }

        public void FocusHomeMenu()
        {
            webView.EvaluateJavascript("document.getElementById('nav-home').focus();", null);
        }
        /// <summary>
        /// Debounces the auto-hide. Each call increments keyPressed and records it, and after the
        /// delay only the call whose value is still current acts, so every new call restarts the
        /// timer. The counter wraps from 1000 to 0. The delay is converted to milliseconds, for
        /// example 3.5 gives 3500. The bar never hides on list, setting, search, guide, policy or
        /// home pages, or when ChannelType is empty.
        /// </summary>
        public async void SetMenuBarInvisible(double delaySeconds)
        {
            keyPressed++;
            if (keyPressed == 1000) keyPressed = 0;
            var currentCounter = keyPressed;
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));
            if (currentCounter == keyPressed && webView.Title != "" && webView.Title != "about:blank" && ChannelType != "" && webView.Title != Translate("Viewed Drama") && webView.Title != Translate("Channel Setting") && webView.Title != Translate("All Drama Listing Page") && webView.Title.IndexOf(Translate("Privacy Policy")) == -1 && webView.Title != "Drama Page" && webView.Title.IndexOf("User Guide") == -1 && webView.Title != Translate("Search Page") && webView.Title != Translate("Setting Page") && webView.Title != Translate("Home"))
            {
                // On tablets and phones the controls are made transparent (Alpha 0) instead of
                // invisible; ShowMenubar and ShowTitleControlbar set Alpha back to 1.
                if (isTablet() || isMobile())
                {
                    menubar.Alpha = 0;
                    btnRewind.Alpha = 0;
                    btnFastForward.Alpha = 0;
                    btnPlayPause.Alpha = 0;
                    btnVolumeMinus.Alpha = 0;
                    btnVolumePlus.Alpha = 0;
                    btnBrightnessMinus.Alpha = 0;
                    btnBrightnessPlus.Alpha = 0;
                    txtHeaderText.Visibility = ViewStates.Invisible;
                    HideNavigationbar();
                }
                else
                {
                    menubar.Visibility = ViewStates.Invisible;
                    txtHeaderText.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Shows "title - episode" with HTML entities decoded and leading spaces as padding, but
        /// only on playback pages: ChannelType must be non-empty and contain no "list", and listing
        /// and drama pages are excluded. Each update also copies the raw, undecoded title to the
        /// clipboard.
        /// </summary>
        private void UpdateDramaLabel()
        {
            if (ChannelType != "" && ChannelType.ToLower().IndexOf("list") == -1 && webView.Title != Translate("Viewed Drama") && webView.Title != Translate("All Drama Listing Page") && webView.Title != "Drama Page" && currentDrama!=null && currentDrama.dramaTitle != null && currentDrama.dramaTitle != "" && currentDrama.dramaEpisode != null)
            {
                txtHeaderText.Text = "         " + WebUtility.HtmlDecode(currentDrama.dramaTitle) + (currentDrama.dramaEpisode != "" ? " - " + WebUtility.HtmlDecode(currentDrama.dramaEpisode) : "");
                txtHeaderText.Visibility = ViewStates.Visible;
                CopyToClipboard(currentDrama.dramaTitle);
            }
            else
            {
                txtHeaderText.Visibility = ViewStates.Invisible;
                txtHeaderText.Text = "";
            }
        }
        void WebViewOnTouch(object sender, View.TouchEventArgs e)
        {
            // Each touch restarts the auto-hide countdown.
            SetMenuBarInvisible(invisibleTime);
        }

        private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            var selectedChannel = spinner.GetItemAtPosition(e.Position);
            // The year spinner goes back to its first item before the channel changes, so an
            // earlier year filter does not carry over.
            spnYear.SetSelection(0);
            ChangeChannel(selectedChannel.ToString());
        }
        /// <summary>
        /// webView2 serves as the loading screen. It shows only when both show and the showLoading
        /// setting are true, and the main webView is Gone while it does. Otherwise the main view
        /// returns and webView2 becomes Invisible.
        /// </summary>
        public void MustShowLoading(bool show)
        {
            if (show && showLoading)
            {
                webView2.Visibility = ViewStates.Visible;
                webView.Visibility = ViewStates.Gone;
            }
            else
            {
                webView.Visibility = ViewStates.Visible;
                webView2.Visibility = ViewStates.Invisible;
            }

        }
        /// <summary>
        /// Like MustShowLoading, but with an optional delay and focus handling. With a zero delay
        /// it runs at once; otherwise the caller continues before it runs. While loading, focus
        /// moves to the channel button on TV, or to the channel spinner elsewhere, so it does not
        /// stay on the hidden web view. When loading ends, the web view takes focus back.
        /// </summary>
        public async void ShowLoadingPage(bool show, double delaySeconds = 0)
        {
            await Task.Delay(int.Parse((delaySeconds * 1000).ToString()));      
            if (show && showLoading)
            {
                if (isTV())
                {
                    btnChannel.RequestFocusFromTouch();
                }
                else {
                    spnChannel.RequestFocusFromTouch();
                }
                webView2.Visibility = ViewStates.Visible;
                webView.Visibility = ViewStates.Gone;
            }
            else
            {
                webView.Visibility = ViewStates.Visible;
                webView.RequestFocus();
                webView2.Visibility = ViewStates.Invisible;
            }

        }
        #endregion
    }
}
