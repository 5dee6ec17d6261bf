/*
 * Drives the main activity's filter spinners and the channel list. Picking a year or a drama type
 * reads the other two spinners and turns the "- -" placeholder and "All" choices into empty
 * filters. It then dispatches on substrings of ChannelType to a site-specific listing loader,
 * which gets a fresh dramas list. Helper methods build the year, type and channel spinner adapters
 * with a TV or tablet dropdown layout, assemble the channel list from a comma-separated setting,
 * and generate the year list. ChannelType, dramas and the three spinners are shared by every
 * handler here, so a channel must be selected before the year and type handlers do anything.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.Net;
using Org.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Plays a YouTube channel page in the WebView. hasCaption, the title and ChannelType
        /// "youtube" are all set before LoadUrl, so the fields already describe the new channel
        /// when the load starts.
        /// </summary>
        public void LoadYoutubeChannel(string channel,string channelURL, bool caption = false)
        {
            hasCaption = caption;
            SetCurrentDramaTitle(channel, "");
            ChannelType = "youtube";
            webView.LoadUrl(channelURL);
        }



        /// <summary>
        /// Loads a web TV page under the WebTV channel type. ShowAd runs before LoadUrl, so the ad
        /// request comes before the page load.
        /// </summary>
        public void LoadWebTV(string url, string channel = "")
        {
            ChannelType = DramaConfig.WebTV.channelType;
            SetCurrentDramaTitle(channel,"");
            ShowAd();
            webView.LoadUrl(url);
        }

        /// <summary>
        /// Spinner callback for the year list. The null check on spnChannel.SelectedItem comes
        /// before any ToString call, so a selection made before the channel adapter is filled
        /// returns quietly. Any "- -" placeholder in either spinner also stops the reload.
        /// </summary>
        public void spnYear_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            string selectedYear = spinner.GetItemAtPosition(e.Position).ToString();
            if (spnChannel.SelectedItem == null) { return; }
            if (spnChannel.SelectedItem.ToString() == "- -") { return; }
            if (selectedYear == "- -") { return; }
            ChangeYear(selectedYear);
        }
        /// <summary>
        /// Reloads the listing for the current channel with a new year filter. It combines that
        /// year with the type from spnType and resets per-drama playback state. The year is cleared
        /// both when it equals the translated "All" and when it does not parse as an integer, so
        /// only a numeric year such as "2015" reaches a loader. The if/else chain takes the first
        /// ChannelType substring that matches, so the order of the branches decides which loader
        /// runs.
        /// </summary>
        public void ChangeYear(string year)
        {
            if (spnChannel.SelectedItem.ToString() == "- -") { return; }
            if (year == "- -") { return; }
            if (year == Translate("All")) { year = ""; }

            // Hides the tablet controls before the new listing loads.
            ShowTabletControl(false);
            string dramaType = spnType.SelectedItem.ToString();
            if (dramaType == "- -") { dramaType = ""; }

            // Clears the resolution, page, resume time, current drama, pause flag and header text,
            // so no state from the previously opened drama carries over into the new listing.
            Resolution = 0;
            DramaPage = "";
            LastWatchedTime = "";
            currentDrama = null;
            userPaused = false;
            txtHeaderText.Text = "";
            int temp;
            if (!Int32.TryParse(year, out temp))
            {
                year = "";
            }
            // The literal "taijumi" substring selects this branch. The type string 全部 is turned
            // into an empty filter, and the main-page URL comes from the current ChannelType.
            if (ChannelType.IndexOf("taijumi") > -1)
            {
                dramas = new List<Drama>();
                if (dramaType == "全部")
                {
                    dramaType = "";
                }
                MustShowLoading(true);
                GetTaijumiMainPage(dramas, DramaConfig.GetTaijumiDramaMainPage(ChannelType), 1, 3, year, dramaType);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.BigDramas.channelType) > -1)
            {
                // The country is the channel name without its "BigDramas " prefix, appended to the
                // site domain. An empty string is passed in the type position, so the type spinner
                // does not filter this listing, and this branch keeps the existing dramas list.
                string country = spnChannel.SelectedItem.ToString().Replace("BigDramas ","");
                MustShowLoading(true);
                GetBigDramasDramaListingPage(DramaConfig.BigDramas.Domain + country, 1, 1, year,"");
            }
            else
            if (ChannelType.IndexOf(DramaConfig.have8tv.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                string countryCode = DramaConfig.have8tv.GetCountryCode(channel);
                MustShowLoading(true);
                dramas = new List<Drama>();

                string listType = DramaConfig.have8tv.GetListType(channel);
                // have8tv maps the spinner's type text through GetDramaTypeCode instead of
                // clearing 全部 here. The code from that lookup, not the display text, is what the
                // loader receives.
                dramaType = DramaConfig.have8tv.GetDramaTypeCode(dramaType);

                GetHaveTVListingPage(dramas, DramaConfig.have8tv.domainURL, 1, 3, year, dramaType, countryCode, listType, "1", true, false);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.duonaolive.channelType) > -1)
            {
                // The country code comes from the channel name, and the list type is fixed at "1"
                // for this site.
                string countryCode = DramaConfig.duonaolive.GetCountryCode(spnChannel.SelectedItem.ToString());
                MustShowLoading(true);
                dramas = new List<Drama>();
                string listType = "1";
                if (dramaType == "全部")
                {
                    dramaType = "";
                }
                GetDuonaoListingPage(dramas, DramaConfig.duonaolive.domainURL, 1, 3, year, dramaType, countryCode, listType, "1", true);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.tokensite.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();

                string listType = DramaConfig.tokensite.GetListType(channel);
                if (dramaType == "全部")
                {
                    dramaType = "";
                }
                // The cleaned type is passed twice, once as the type and once as the tag argument.
                string dramaTag = dramaType;

                GetTokensiteListingPage(dramas, DramaConfig.tokensite.domainURL, 1, 3, year, dramaType, dramaTag, listType, "1", true, false);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.Mihan.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();


                string countryType = DramaConfig.Mihan.GetCountryCode(channel);

                // Mihan, donaotv, momovodtv, GimyVod, olevod and TangrenjieTV all pass an empty
                // string in the type position, so on these sites only the year and the channel's
                // country and list codes filter the results.
                GetMihanDramaListingPage(dramas, DramaConfig.Mihan.DramaListingPageURL, 1, 3, year, "", countryType, "", "1", true, false);



            }
            else
            if (ChannelType.IndexOf(DramaConfig.donaotv.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();


                string countryType = DramaConfig.donaotv.GetCountryCode(channel);
                string listType = DramaConfig.donaotv.GetListType(channel);

                GetDonaoTvDramaListingPage(dramas, DramaConfig.donaotv.DramaListingPageURL, 1, 3, year, "", countryType, listType, "1", true, false);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.momovodtv.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();


                string countryType = DramaConfig.momovodtv.GetCountryCode(channel);
                string listType = DramaConfig.momovodtv.GetListType(channel);
                GetMomoVodTvDramaListingPage(dramas, DramaConfig.momovodtv.DramaListingPageURL, 1, 3, year, "", countryType, listType, "1", true, false);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.GimyVod.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();


                string countryType = DramaConfig.GimyVod.GetCountryCode(channel);
                string listType = DramaConfig.GimyVod.GetListType(channel);
                // GimyVod differs from its neighbours by passing an empty string where they pass
                // "1".
                GetGimyVodListingPage(dramas, DramaConfig.GimyVod.DramaListingPageURL, 1, 3, year, "", countryType, listType, "", true, false);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.olevod.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();


                string countryType = DramaConfig.olevod.GetCountryCode(channel);
                string listType = DramaConfig.olevod.GetListType(channel);
                GetOlevodDramaListingPage(dramas, DramaConfig.olevod.DramaListingPageURL, 1, 3, year, "", countryType, listType, "1", true, false);



            }
            else
            if (ChannelType.IndexOf(DramaConfig.TangrenjieTV.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();


                string countryType = DramaConfig.TangrenjieTV.GetCountryCode(channel);
                string listType = DramaConfig.TangrenjieTV.GetListType(channel);
                GetTangrenjieDramaListingPage(dramas, DramaConfig.TangrenjieTV.DramaListingPageURL, 1, 3, year, "", countryType, listType, "1", true, false);



            }
            else
            if (ChannelType.IndexOf(DramaConfig.DramaCool.latestDramaListingPageType) > -1)
            {
                MustShowLoading(true);
                dramas = new List<Drama>();

                // Builds a lowercase slug from the channel name. "DC-Latest Hong Kong Drama" loses
                // its prefix and suffix to give "Hong Kong", is lowercased to "hong kong", and
                // becomes "hong-kong" on the next line.
                string show = spnChannel.SelectedItem.ToString().Replace("DC-Latest ", "").Replace(" Drama", "").ToLower();
                show = show.Replace(" ", "-");
                GetDramaCoolLatestListingPage(dramas, DramaConfig.DramaCool.latestDramaURL, 1, 3, year,"", show, "", true);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.Dandanzan.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                string countryCode = DramaConfig.Dandanzan.GetCountryCode(channel);
                string show = DramaConfig.Dandanzan.GetListType(channel);
                // Dandanzan, DramaCool, DubbedAnime, AnimeDao and duboku clear both 全部 and the
                // plain text "All". The taijumi, duonaolive, tokensite, riju97 and kantv branches
                // clear only 全部.
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                GetDandanzanDramaListingPage(dramas, DramaConfig.Dandanzan.DramaListingPageURL, 1, 3, year, dramaType, countryCode, show, "1", true);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.DramaCool.channelType) > -1)
            {
                string countryCode = DramaConfig.DramaCool.GetCountryCode(spnChannel.SelectedItem.ToString());
                MustShowLoading(true);
                dramas = new List<Drama>();

                string listType = "1";
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                // DramaCool is the only branch that passes 1, 1 as the leading numeric arguments
                // instead of 1, 3.
                GetDramaCoolListingPage(dramas, DramaConfig.DramaCool.domainURL, 1, 1, year, dramaType, countryCode, listType, "1");
            }
            else
            if (ChannelType.IndexOf(DramaConfig.DubbedAnime.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);

                // The list type is the channel name without the "Dubbed Anime-" prefix,
                // lowercased, so "Dubbed Anime-Popular" becomes "popular".
                string listType = channel.Replace("Dubbed Anime-", "").ToLower();
                // ChannelType is overwritten with the listing page type before loading. Later year
                // or type changes then dispatch on this new value, not on the original channel
                // type.
                ChannelType = DramaConfig.DubbedAnime.DramaListingPageType;
                dramas = new List<Drama>();

                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                GetDubbedAnimeListingPage(dramas, DramaConfig.DubbedAnime.DramaListingPageURL, 1, 3, year,  dramaType,"", listType, "", true);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.AnimeDao.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);

                ChannelType = DramaConfig.AnimeDao.DramaListingPageType;
                dramas = new List<Drama>();

                // The static dramaIndex is reset to 0 so the AnimeDao loader starts counting from
                // the beginning of the new listing.
                DramaConfig.AnimeDao.dramaIndex = 0;
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                GetAnimeDaoListingPage(dramas, DramaConfig.AnimeDao.DramaListingPageURL, 1, 3, year, dramaType, "", "", "1", true);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.riju97.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                if (dramaType == "全部")
                {
                    dramaType = "";
                }

                string listType = DramaConfig.riju97.GetListType(channel);

                // The listing URL is showURL followed by the channel's list type and a fixed dash
                // suffix.
                GetRiju97MainPage(dramas, DramaConfig.riju97.showURL + listType + "-----------/", 1, 3, year, dramaType);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.kantv.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                if (dramaType == "全部")
                {
                    dramaType = "";
                }
                // Every kantv channel loads the same koreanShow URL, whichever channel is
                // selected. Only the year and type vary between these loads.
                GetKantvListingPage(dramas, DramaConfig.kantv.koreanShow, 1, 3, year, dramaType);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.duboku.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                // The category is the channel name with 独播库 and every "-" removed. If it contains
                // 电影, the show type becomes "1" and that text is removed as well; otherwise the
                // show type stays "2". For example, "独播库-电影X" gives the category "X" and the page
                // dramaShowURL + "1-X----------.html".
                string listCategory = channel.Replace("独播库", "").Replace("-", "");
                string showType = "2";
                if (listCategory.IndexOf("电影") > -1)
                {
                    showType = "1";
                    listCategory = listCategory.Replace("电影", "");
                }
                GetDubokuListingPage(dramas, DramaConfig.duboku.dramaShowURL + showType + "-" + listCategory + "----------.html", 1, 3, year, dramaType);
            }
        }
        /// <summary>
        /// Spinner callback for the type list. It ignores the "- -" placeholder in either the
        /// channel or the type spinner before handing over to ChangeDramaType.
        /// </summary>
        public void spnType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            string selectedType = spinner.GetItemAtPosition(e.Position).ToString();
            if (spnChannel.SelectedItem.ToString() == "- -") { return; }
            if (selectedType == "- -") { return; }
            ChangeDramaType(selectedType);
        }
        /// <summary>
        /// Reloads the listing with a new type filter and the year currently shown in spnYear. Both
        /// "- -" and the translated "All" become an empty year, but unlike ChangeYear the year is
        /// not checked as an integer. Only the resume time and the pause flag are reset here; the
        /// resolution, current drama and header text are left untouched.
        /// </summary>
        public void ChangeDramaType(string dramaType)
        {
            if (spnChannel.SelectedItem.ToString() == "- -" || dramaType == "- -") { return; }
            ShowTabletControl(false);
            string year = spnYear.SelectedItem.ToString();
            if (year == "- -")
            {
                year = "";
            }
            if (year == Translate("All"))
            {
                year = "";
            }
            LastWatchedTime = "";
            userPaused = false;
            if (ChannelType.IndexOf("taijumi") > -1)
            {
                // For taijumi, ChannelType is looked up again from the selected channel name
                // before building the main-page URL, so the URL follows the spinner and not
                // whatever ChannelType held before.
                ChannelType = DramaConfig.GetChannelTypeByName(spnChannel.SelectedItem.ToString());
                dramas = new List<Drama>();
                if (dramaType == "全部")
                {
                    dramaType = "";
                }

                MustShowLoading(true);

                GetTaijumiMainPage(dramas, DramaConfig.GetTaijumiDramaMainPage(ChannelType), 1, 3, year, dramaType);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.duonaolive.channelType) > -1)
            {
                string countryCode = DramaConfig.duonaolive.GetCountryCode(spnChannel.SelectedItem.ToString());
                MustShowLoading(true);
                dramas = new List<Drama>();
                string listType = "1";
                LastWatchedTime = "";
                if (dramaType == "全部")
                {
                    dramaType = "";
                }
                GetDuonaoListingPage(dramas, DramaConfig.duonaolive.domainURL, 1, 3, year, dramaType, countryCode, listType, "1", true);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.tokensite.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                LastWatchedTime = "";
                string listType = DramaConfig.tokensite.GetListType(channel);
                if (dramaType == "全部")
                {
                    dramaType = "";
                }
                string dramaTag = dramaType;

                GetTokensiteListingPage(dramas, DramaConfig.tokensite.domainURL, 1, 3, year, dramaType, dramaTag, listType, "1", true, false);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.have8tv.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                string countryCode = DramaConfig.have8tv.GetCountryCode(channel);
                MustShowLoading(true);
                dramas = new List<Drama>();


                string listType = DramaConfig.have8tv.GetListType(channel);
                // As in ChangeYear, have8tv receives a type code from GetDramaTypeCode rather than
                // a cleared string.
                dramaType = DramaConfig.have8tv.GetDramaTypeCode(dramaType);


                GetHaveTVListingPage(dramas, DramaConfig.have8tv.domainURL, 1, 3, year, dramaType, countryCode, listType, "1", true, false);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.Dandanzan.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();

                string countryCode = DramaConfig.Dandanzan.GetCountryCode(channel);
                string show = DramaConfig.Dandanzan.GetListType(channel);
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }

                GetDandanzanDramaListingPage(dramas, DramaConfig.Dandanzan.DramaListingPageURL, 1, 3,year,  dramaType, countryCode, show, "1", true);
            }

            else
            if (ChannelType.IndexOf(DramaConfig.DramaCool.channelType) > -1)
            {
                string countryCode = DramaConfig.DramaCool.GetCountryCode(spnChannel.SelectedItem.ToString());
                MustShowLoading(true);
                dramas = new List<Drama>();

                string listType = "1";
                LastWatchedTime = "";

                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                GetDramaCoolListingPage(dramas, DramaConfig.DramaCool.domainURL, 1, 1, year, dramaType, countryCode, listType, "1");
            }
            else
            if (ChannelType.IndexOf(DramaConfig.AnimeDao.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);

                // Resets the shared AnimeDao index before the listing restarts, just as the year
                // path does.
                DramaConfig.AnimeDao.dramaIndex = 0;
                dramas = new List<Drama>();
               
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                GetAnimeDaoListingPage(dramas, DramaConfig.AnimeDao.DramaListingPageURL, 1, 3, year, dramaType, "", "", "1", true);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.DubbedAnime.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);

                string listType = channel.Replace("Dubbed Anime-", "").ToLower();
                // As in ChangeYear, switching to the DubbedAnime listing page type makes later
                // dispatches test this new ChannelType.
                ChannelType = DramaConfig.DubbedAnime.DramaListingPageType;
                dramas = new List<Drama>();

                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                GetDubbedAnimeListingPage(dramas, DramaConfig.DubbedAnime.DramaListingPageURL, 1, 3, year, dramaType, "", listType, "", true);

            }
            else
            if (ChannelType.IndexOf(DramaConfig.riju97.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }

                string listType = DramaConfig.riju97.GetListType(channel);

                GetRiju97MainPage(dramas, DramaConfig.riju97.showURL + listType + "-----------/", 1, 3, year, dramaType);
            }
            else
            if (ChannelType.IndexOf(DramaConfig.duboku.channelType) > -1)
            {
                string channel = spnChannel.SelectedItem.ToString();
                MustShowLoading(true);
                dramas = new List<Drama>();
                if (dramaType == "全部" || dramaType == "All")
                {
                    dramaType = "";
                }
                string listType = DramaConfig.duboku.GetListType(channel);
                // Same category and show-type derivation as in ChangeYear: removing 电影 sets the
                // show type to "1", otherwise it stays "2".
                string listCategory = channel.Replace("独播库", "").Replace("-", "");
                string showType = "2";
                if (listCategory.IndexOf("电影") > -1)
                {
                    showType = "1";
                    listCategory = listCategory.Replace("电影", "");
                }
                GetDubokuListingPage(dramas, DramaConfig.duboku.dramaShowURL + showType + "-" + listCategory + "----------.html", 1, 3, year, dramaType);
            }
        }
        /// <summary>
        /// Replaces the year spinner's items. The closed spinner always uses the standard support
        /// item layout, and only the dropdown rows switch between the TV and tablet layouts
        /// according to isTV().
        /// </summary>
        public void SetYears(string[] years)
        {
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, years);
            if (isTV())
            {
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item_tv);
            }
            else
            {
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item_tablet);
            }
            spnYear.Adapter = adapter;
        }
        /// <summary>
        /// Replaces the channel spinner's items using the same TV or tablet dropdown choice as the
        /// year and type spinners.
        /// </summary>
        public void SetChannels(string[] channels)
        {
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, channels);
            
            if (isTV())
            {
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item_tv);
            }
            else
            {
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item_tablet);
            }
            spnChannel.Adapter = adapter;
        }
        /// <summary>
        /// Builds the channel list from a comma-separated setting. A token containing "default"
        /// adds the TV or tablet default list, with each entry translated. Any other token adds the
        /// arrays of the first provider whose name it contains, but only if it also contains the
        /// character "1" anywhere. Tokens are not deduplicated, so a repeated token appends its
        /// lists again. The YouTube and other-TV lists are always appended at the end, so even an
        /// empty setting yields those two lists.
        /// </summary>
        public void UpdateChannelList(string channels)
        {
            string[] channelSettings = channels.Split(',');
            List<string> channelList = new List<string>();

            string[] tempList;
            foreach (var channel in channelSettings)
            {
                if (channel.IndexOf("default") > -1)
                {
                    if (isTV())
                    {
                        tempList = Resources.GetStringArray(Resource.Array.TV_channels);
                    }
                    else
                    {
                        tempList = Resources.GetStringArray(Resource.Array.Tablet_channels);
                    }
                    StringArrayToList(ref channelList, tempList, true);
                }
                else
                {
                    // Matching uses IndexOf, so "TWTV1" and "TWTV-1" both pass this test, while
                    // "TWTV0" fails it.
                    if (channel.IndexOf("TWTV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.TWTV1_channels);
                        StringArrayToList(ref channelList, tempList, false);
                        tempList = Resources.GetStringArray(Resource.Array.TWTV2_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                    else
                    if (channel.IndexOf("HKTV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.HKTV1_channels);
                        StringArrayToList(ref channelList, tempList, false);

                    }
                    else
                    if (channel.IndexOf("USATV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.USATV1_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                    else
                    if (channel.IndexOf("CNTV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.CNTV1_channels);
                        StringArrayToList(ref channelList, tempList, false);

                        tempList = Resources.GetStringArray(Resource.Array.CNTV2_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                    else
                    if (channel.IndexOf("DuonaoTV") > -1 && channel.IndexOf("1") > -1)
                    {
                    }
                    else
                    if (channel.IndexOf("Have8TV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.Have8TV1_channels);
                        StringArrayToList(ref channelList, tempList, false);
                        tempList = Resources.GetStringArray(Resource.Array.Have8TV2_channels);
                        StringArrayToList(ref channelList, tempList, false);
                        tempList = Resources.GetStringArray(Resource.Array.Have8TV3_channels);
                        StringArrayToList(ref channelList, tempList, false);
                        tempList = Resources.GetStringArray(Resource.Array.Have8TV4_channels);
                        StringArrayToList(ref channelList, tempList, false);
                        tempList = Resources.GetStringArray(Resource.Array.Have8TV5_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                    else
                    if (channel.IndexOf("TaijumiTV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.Taijumi_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                    else
                    if (channel.IndexOf("Riju97TV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.Riju97_channels);
                        StringArrayToList(ref channelList, tempList, false);

                    }
                    else
                    if (channel.IndexOf("TokensiteTV") > -1 && channel.IndexOf("1") > -1)
                    {
                    }
                    else
                    if (channel.IndexOf("DramaCoolTV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.DramaCool_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                    else
                    if (channel.IndexOf("DubbedAnimeTV") > -1 && channel.IndexOf("1") > -1)
                    {
                        tempList = Resources.GetStringArray(Resource.Array.DubbedAnime_channels);
                        StringArrayToList(ref channelList, tempList, false);
                    }
                }
            }
            // The YouTube channel names are added untranslated, while the closing other-TV list
            // below is translated.
            tempList = Resources.GetStringArray(Resource.Array.youtubeTV_channels);
            StringArrayToList(ref channelList, tempList, false);

            tempList = Resources.GetStringArray(Resource.Array.OtherTV_channels);
            StringArrayToList(ref channelList, tempList, true);

            SetChannels(channelList.ToArray());
        }
        /// <summary>
        /// Appends every input string to outputList in order, passing each through Translate only
        /// when toTranslate is true. The list is changed in place, so callers build one list across
        /// several calls.
        /// </summary>
        public void StringArrayToList(ref List<string> outputList, string[] inputList, bool toTranslate = false)
        {
            foreach (var text in inputList)
            {
                if (toTranslate)
                {
                    outputList.Add(Translate(text));
                }
                else
                {
                    outputList.Add(text);
                }
            }
        }
        /// <summary>
        /// Replaces the drama type spinner's items using the same adapter setup as SetYears and
        /// SetChannels.
        /// </summary>
        public void SetDramaType(string[] dramaTypes)
        {
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.support_simple_spinner_dropdown_item, dramaTypes);

            if (isTV())
            {
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item_tv);
            }
            else
            {
                adapter.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item_tablet);
            }
            spnType.Adapter = adapter;
        }
        /// <summary>
        /// Returns the current year on the device clock as a string.
        /// </summary>
        public string GetCurrentYear()
        {
            return DateTime.Now.Year.ToString();
        }
        /// <summary>
        /// Builds 32 entries for the year spinner. Index 0 is the "- -" placeholder, which the
        /// selection handlers ignore, and index 1 is the translated "All", which ChangeYear turns
        /// into an empty filter. Indexes 2 to 31 hold the current year Y counting down to Y-29.
        /// </summary>
        public string[] GetYears()
        {
            string[] years = new string[32];
            years[0] = "- -";
            years[1] = Translate("All");
            for (int i = 0; i < 30; i++)
            {
                years[i + 2] = (DateTime.Now.Year - i).ToString();
            }
            return years;
        }
        /// <summary>
        /// Passes the selected quality text straight to ChangeYoutubeResolution. This handler does
        /// not skip the "- -" placeholder or check the channel spinner.
        /// </summary>
        public void spnQuality_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            string selectedQuality = spinner.GetItemAtPosition(e.Position).ToString();
            ChangeYoutubeResolution(selectedQuality);
        }
    }
}
