// Jobs J1-J6, J11, J21, J26 (start-up, home, channels, listings, drama pages, search, reload, back) run
// through MainActivity as the host starts it, against the stand-in web; then the rules they rest on.
using System;
using System.IO;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Xunit;
using static SymeLio.Tests.App;

namespace SymeLio.Tests
{
    /// <summary>
    /// Runs browsing scenarios from start-up to exit on MainActivity as the host starts it.
    /// App.Start launches the activity, pages are driven with JavaScript through App.Js (including
    /// the window.local_obj bridge), and Until or App.WaitFor poll until a page condition holds.
    /// View actions and key presses run inside Ui, and every scenario ends with
    /// ActivityThread.Stop. The Rules tests call MainActivity's private helpers by reflection and
    /// read private fields through Get. Where they change the static DramaConfig values that other
    /// tests also read, they restore them.
    /// </summary>
    public class BrowseJobsTests
    {
        /// <summary>
        /// Clicks the view with this id in the activity through PerformClick, inside Ui.
        /// </summary>
        static void Click(Activity a, int id) => Ui(() => a.FindViewById<View>(id).PerformClick());

        // Opens a channel's listing and its first tile; the drama page shows the tile's title and its episodes.
        static string OpenFirstTile(Activity a, string channel)
        {
            // The first wait needs drama_1 as well as the listing title, so the tile exists before
            // its title is read.
            App.Js(a, "window.local_obj.changeChannel('" + channel + "')");
            Until(a, "document.title == 'All Drama Listing Page' && document.getElementById('drama_1') != null");
            // The tile's title is the first text node of its .dramadesc; the drama page's h1 must
            // match it. App.Js returns both values in the same quoted form, so they compare
            // directly.
            var title = App.Js(a, "document.querySelector('#drama_1 .dramadesc').firstChild.textContent");
            App.Js(a, "document.getElementById('drama_1').click()");
            // More than one showEpisode button means the episodes have been listed, not just the
            // page title.
            Until(a, "document.title == 'Drama Page' && document.querySelectorAll('button[onclick*=showEpisode]').length > 1");
            Assert.Equal(title, App.Js(a, "document.querySelector('h1').textContent"));
            return title;
        }

        [Fact]
        public void J1_StartTakesTheNewerServerNavJsonAndResumesTheSavedURL()
        {
            var a = App.Start();
            Home(a);
            // The server copy (newer, with channelInfo) re-pointed duboku's drama pages.
            Assert.Equal("https://tv.gboku.com", DramaConfig.duboku.dramaPageDomain);
            // Opening a play page makes it the URL that start-up resumes.
            App.Js(a, "window.location.href='https://momovod.app/play/101-1-2.html'");
            // Stopping and launching again from the assembly repeats a start-up; Settle lets
            // start-up finish before the wait.
            ActivityThread.Stop(a);
            a = ActivityThread.Launch(typeof(MainActivity).Assembly);
            App.Settle();
            // The saved play page is opened again and its video handed to the player page.
            Until(a, "document.title == 'Video Player'");
            // CurrentURL must still be the play page, not the player page that shows its video.
            Assert.Equal("https://momovod.app/play/101-1-2.html", ((MainActivity)a).CurrentURL);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J2_HomeTabsSwitchAndTheSearchChannelOpensWithoutAScriptError()
        {
            var a = App.Start();
            Home(a);
            App.Js(a, "document.getElementById('nav-anime').click()");
            Until(a, "document.getElementById('content-block-anime').className == 'content-block' && document.getElementById('nav-anime').className == 'video-type-nav-highlighted'");
            // Console.Error is redirected so that script errors logged while the Search channel
            // opens can be inspected. The finally block restores it even if the wait fails, so
            // later tests keep the real stream.
            var log = new StringWriter();
            var err = Console.Error;
            Console.SetError(log);
            try
            {
                App.Js(a, "window.local_obj.changeChannel('Search')");
                Until(a, "document.title == 'Home-Search' && document.getElementById('selectsitename') != null");
            }
            finally { Console.SetError(err); }
            // A script error that names this selector text would appear in the captured log.
            Assert.DoesNotContain("content-block-show')[0]", log.ToString());
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J3_LoaderFillsTheUsaTvRowAndItsTileOpens()
        {
            var a = App.Start();
            // The IPTV row is filled on the first home visit too.
            Until(a, "document.querySelectorAll('#live-tv-row-2 .channel-block').length > 1");
            Until(a, "document.querySelectorAll('#live-tv-row-5 .channel-block').length > 1 && document.querySelector('#live-tv-row-5 img') == null");
            App.Js(a, "document.querySelector('#live-tv-row-5 .channel-block').click()");
            // Clicking the first tile of row 5 must navigate to that channel's live page.
            Until(a, "location.href.indexOf('https://watchnewslive.tv/') == 0");
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J4_ChannelPopupSwitchesCategoriesAndPicksALabel()
        {
            var a = App.Start();
            Home(a);
            App.Js(a, "document.getElementById('nav-channel').click()");
            // Get reads MainActivity's private fields by name; clicking nav-channel must leave the
            // popup showing.
            var popup = Get<PopupWindow>(a, "ChannelSelectionPopup");
            var list = Get<ListView>(a, "ChannelList");
            Assert.True(popup.IsShowing);
            var first = list.GetItemAtPosition(0).ToString();
            // DpadRight switches the popup to another category, which changes its first item;
            // DpadLeft must bring back the same first item.
            Ui(() => ActivityThread.PressKey(a, Keycode.DpadRight));
            Assert.NotEqual(first, list.GetItemAtPosition(0).ToString());
            Ui(() => ActivityThread.PressKey(a, Keycode.DpadLeft));
            Assert.Equal(first, list.GetItemAtPosition(0).ToString());
            // Looks through up to 30 categories: each round scans the whole list for the label and
            // presses right only while it has not been found.
            int pos = -1;
            for (int k = 0; k < 30 && pos == -1; k++)
            {
                for (int i = 0; i < list.Adapter.Count; i++) if (list.GetItemAtPosition(i).ToString() == "97日劇-日劇") pos = i;
                if (pos == -1) Ui(() => ActivityThread.PressKey(a, Keycode.DpadRight));
            }
            Ui(() => list.PerformItemClick(pos));
            // Picking an item closes the popup.
            Assert.False(popup.IsShowing);
            // The label is in the (hidden) channel spinner, so the pick goes through its selection.
            Until(a, "document.title == 'All Drama Listing Page'");
            Assert.Equal("97日劇-日劇", Get<Spinner>(a, "spnChannel").SelectedItem.ToString());
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J5_ListingFiltersByYearWhenItsChannelIsInTheChannelList()
        {
            var a = App.Start();
            Home(a);
            // The year and type spinners act on the channel spnChannel holds (97riju's labels are in it).
            App.Js(a, "window.local_obj.changeChannel('97日劇-日劇')");
            Until(a, "document.title == 'All Drama Listing Page'");
            var years = a.FindViewById<Spinner>(Resource.Id.spnYear);
            // The oldest year holds no dramas: the listing says so; "All" lists them again.
            Ui(() => years.SetSelection(years.Adapter.Count - 1));
            Until(a, "document.getElementById('drama_1') == null && document.body.textContent.indexOf('No Drama Available') > -1");
            // Position 1 is the "All" entry, which lists the dramas again.
            Ui(() => years.SetSelection(1));
            Until(a, "document.getElementById('drama_1') != null");
            // The type spinner filters the listing the same way: a type the drama has, then one it has not.
            var types = a.FindViewById<Spinner>(Resource.Id.spnType);
            // The spinner positions follow DramaConfig.riju97.dramaTypes, so IndexOf gives the
            // position of the wanted type.
            Ui(() => types.SetSelection(Array.IndexOf(DramaConfig.riju97.dramaTypes, "家庭")));
            // The "All" listing also starts with 東京食堂: the filtered one is known by the type its Load More asks for.
            Until(a, "document.body.innerHTML.indexOf(\"'家庭'\") > -1 && document.getElementById('drama_1').textContent.indexOf('東京食堂') > -1");
            // A type that no listed drama has leaves no drama_1 tile.
            Ui(() => types.SetSelection(Array.IndexOf(DramaConfig.riju97.dramaTypes, "古装")));
            Until(a, "document.getElementById('drama_1') == null");
            // Load More lists the pages after the first three (a tokensite listing hands on its domain without the "/").
            App.Js(a, "window.local_obj.changeChannel('小鴨-韓劇')");
            // Waiting for drama_3 ensures the first three tiles exist before Load More is clicked;
            // the next page must then begin with a different drama.
            Until(a, "document.title == 'All Drama Listing Page' && document.getElementById('drama_3') != null");
            App.Js(a, "document.querySelector('[onclick*=loadDramaMainPage]').click()");
            Until(a, "document.getElementById('drama_1') != null && document.getElementById('drama_1').textContent.indexOf('釜山快線') > -1");
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J6_ATileOpensTheDramaPageThatDetailReturnsTo()
        {
            var a = App.Start();
            Home(a);
            var title = OpenFirstTile(a, "独播库-香港");
            // The poster is checked once its src begins with http, that is, once it is an absolute
            // address.
            Until(a, "document.querySelector('img.poster').src.indexOf('http') == 0");
            App.Js(a, "document.querySelector('button[onclick*=showEpisode]').click()");
            // Back is tapped once the episode plays: the play page hands its stream on a moment after it opens.
            Assert.True(App.WaitFor(() => App.Web(a).Url.EndsWith(".m3u8")));
            // The title control bar holding btnBack is shown before the click.
            Ui(() => ((MainActivity)a).ShowTitleControlbar());
            Click(a, Resource.Id.btnBack);
            // title came from App.Js with its JSON quotes, so it is already a JavaScript string
            // literal and is concatenated without added quotes.
            Until(a, "document.title == 'Drama Page' && document.querySelector('h1').textContent == " + title);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J6_Tvb52ListingTileOpensItsDramaPage()
        {
            var a = App.Start();
            Home(a);
            OpenFirstTile(a, "tvb52");
            ActivityThread.Stop(a);
        }

        // Episodes that share a name across two play lists are all kept.
        [Theory]
        [InlineData("迷韩网-韩剧")]
        [InlineData("8maple-台劇")]
        public void J6_EpisodesOfTwoPlayListsWithTheSameNames(string channel)
        {
            var a = App.Start();
            Home(a);
            OpenFirstTile(a, channel);
            // A button whose onclick carries line=2 shows that the second play list's episodes
            // were kept even though their names match the first list's.
            Assert.Equal("true", App.Js(a, "document.querySelectorAll('button[onclick*=\"line=2\"]').length > 0"));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J6_ADramaPageThatFailsToLoadLeavesTheOpenDramaAlone()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            OpenFirstTile(a, "独播库-香港");
            // Each address is a drama page that does not exist on its site; two seconds after
            // opening it, the page must not have become a Drama Page.
            foreach (var url in new[] { "http://www.97riju.net/voddetail/999.html", "https://dubbedanime.biz/anime/no-such-show", "https://animedao.to/anime/no-such-show/",
                "https://anihdplay.com/videos/no-such-show?dramapage" })
            {
                App.Js(a, "window.location.href='" + url + "'");
                System.Threading.Thread.Sleep(2000);
                // App.Js returns the title with JSON quotes, which Trim removes before comparing.
                Assert.NotEqual("Drama Page", App.Js(a, "document.title").Trim('"'));
            }
            // A BigDramas listing fetches its posters' drama pages in the background; none of them becomes the open drama.
            App.Js(a, "window.local_obj.changeChannel('BigDramas 韓劇')");
            Until(a, "document.title == 'All Drama Listing Page' && document.getElementById('drama_1') != null");
            // The number of dramadetail tiles is the number of background detail fetches to wait
            // for.
            var tiles = int.Parse(App.Js(a, "document.getElementsByClassName('dramadetail').length"));
            Assert.True(App.WaitFor(() => a.BigDramasImageDetail != null && a.BigDramasImageDetail.Count >= tiles));
            // After every poster's detail has arrived, currentDrama is still null: none of the
            // background fetches set it.
            Assert.Null(a.currentDrama);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J11_SearchOnSitesAndGoogleAndIgnoresAnEmptyKeyword()
        {
            var a = App.Start();
            Home(a);
            foreach (var site in new[] { "momovod.app", "duboku.tv", "8maple.ru", "gimytv.vip" })
            {
                // Each site starts again from Home and opens the search page through
                // navMenu('srch').
                App.Js(a, "window.local_obj.changeChannel('Home')");
                Home(a);
                App.Js(a, "window.local_obj.navMenu('srch')");
                Until(a, "document.getElementById('topic') != null");
                // The keyword reaches the topic box through copyToClipboard and pasteToTopic, as a
                // user's paste would.
                App.Js(a, "window.local_obj.copyToClipboard('月光')");
                App.Js(a, "window.local_obj.pasteToTopic()");
                Until(a, "document.getElementById('topic').value == '月光'");
                // Sets the site select back to 'Select Channel' and runs the second search
                // button's onclick, that is, a search with no site chosen.
                App.Js(a, "document.getElementById('selectsitename').value = 'Select Channel'; var b = document.querySelectorAll('#content-block-search button')[1]; eval(b.getAttribute('onclick'))");
                // An empty keyword must be ignored: after 1.5 s the topic box is still there and
                // no listing has opened.
                App.Js(a, "window.local_obj.searchDrama('', '" + site + "')");
                System.Threading.Thread.Sleep(1500);
                Assert.Equal("true", App.Js(a, "document.getElementById('topic') != null && document.title != 'All Drama Listing Page'"));
                App.Js(a, "window.local_obj.searchDrama(document.getElementById('topic').value, '" + site + "')");
                Until(a, "document.title == 'All Drama Listing Page' && document.getElementById('drama_1').textContent.indexOf('月光') > -1");
                // A poster's address has one scheme, whether the site gives it with or without one.
                Assert.Equal("0", App.Js(a, "document.querySelector('#drama_1 img').getAttribute('src').lastIndexOf('http')"));
            }
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J21_J26_ReloadKeepsThePageAndBackTwiceExits()
        {
            var a = App.Start();
            Home(a);
            App.Js(a, "window.location.href='https://momovod.app/play/101-1-1.html'");
            Until(a, "document.title == 'Video Player'");
            // window.mark lives only in the current document, so after a reload it must be
            // undefined.
            App.Js(a, "window.mark = 1");
            Ui(() => ((MainActivity)a).ShowTitleControlbar());
            Click(a, Resource.Id.btnReload);
            // The play page is loaded again (a new document) and handed to the player once more.
            Until(a, "window.mark === undefined && document.title == 'Video Player'");
            Assert.Equal("https://momovod.app/play/101-1-1.html", ((MainActivity)a).CurrentURL);
            Ui(() => ((MainActivity)a).ChangeChannel("Home"));
            Home(a);
            // The first Back from home leaves the activity open; only the second one finishes it.
            Ui(() => ActivityThread.PressKey(a, Keycode.Back));
            Assert.False(a.IsFinishing);
            Ui(() => ActivityThread.PressKey(a, Keycode.Back));
            Assert.True(a.IsFinishing);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void Rules_ParsingDomainTranslateAndDramaConfigValues()
        {
            // A MainActivity that was never started is enough for these helpers, which take all
            // their input as arguments.
            var m = new MainActivity();
            // This overload takes its text as a ref string. Invoke writes the rest of the text
            // back into args[0], which is how the second call returns "two":
            // "a<b>one</b><b>two</b>" gives "one" and leaves the remainder for the next call.
            var inner = typeof(MainActivity).GetMethod("GetInnerHTML", BindingFlags.Instance | BindingFlags.NonPublic,
                new[] { typeof(string).MakeByRefType(), typeof(string), typeof(string) });
            var args = new object[] { "a<b>one</b><b>two</b>", "<b>", "</b>" };
            Assert.Equal("one", inner.Invoke(m, args));
            Assert.Equal("two", inner.Invoke(m, args));
            args = new object[] { "no start here", "<i>", " here" };
            // Trace: "<i>" is missing, so reading starts at index 3, its length, and runs up to "
            // here": "no start here" gives "start".
            Assert.Equal("start", inner.Invoke(m, args)); // a missing start reads on from its length
            args = new object[] { "x=tail", "x=", "<" };
            // The end marker "<" is missing, so the value runs to the end of the text: "tail".
            Assert.Equal("tail", inner.Invoke(m, args));
            var sub = typeof(MainActivity).GetMethod("GetSubstring", BindingFlags.Instance | BindingFlags.NonPublic);
            // GetSubstring returns "" when the start marker is missing, and the text between the
            // markers when both are present.
            Assert.Equal("", sub.Invoke(m, new object[] { "abc", "<i>", "<" }));
            Assert.Equal("b", sub.Invoke(m, new object[] { "<i>b</i>", "<i>", "<" }));
            // RemoveTags takes a '>' before the first '<' as the end of a cut-off tag.
            args = new object[] { "<p>1 > 0</p>", "<", ">" };
            typeof(MainActivity).GetMethod("RemoveTags", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, args);
            // RemoveTags works on args[0] by reference, so the result is read back from the array.
            Assert.Equal(" 0", args[0]);

            // GetDomain keeps the scheme and host and drops the path or query; text without a
            // scheme comes back unchanged.
            Assert.Equal("https://v.have8.tv", m.GetDomain("https://v.have8.tv/123/"));
            Assert.Equal("http://a.example", m.GetDomain("http://a.example?x=1"));
            Assert.Equal("a.example", m.GetDomain("a.example"));

            // In the default language Translate changes nothing. In zh_tr it replaces the words it
            // knows and leaves unknown ones such as changeChannel as they are.
            Assert.Equal("Home Search", m.Translate("Home Search"));
            m.Language = "zh_tr";
            Assert.Equal("主頁 搜尋 changeChannel", m.Translate("Home Search changeChannel"));

            // DramaConfig is static and shared with the other tests, so the value is saved here
            // and restored in finally.
            var keep = DramaConfig.duboku.dramaPageDomain;
            try
            {
                // An empty value and an unknown channel name are both ignored, so the saved value
                // must still be in place.
                m.SetDramaConfigValue("duboku", "dramaPageDomain", "");
                m.SetDramaConfigValue("NoSuchSite", "dramaPageDomain", "x");
                Assert.Equal(keep, DramaConfig.duboku.dramaPageDomain);
                // GetChannelDomainInfo applies each channelInfo entry to the channel its
                // channelName names.
                m.GetChannelDomainInfo("{\"version\": \"1\", \"channelInfo\": [ {\"channelName\": \"duboku\", \"dramaPageDomain\": \"https://d.example\"} ] }");
                Assert.Equal("https://d.example", DramaConfig.duboku.dramaPageDomain);
            }
            finally { DramaConfig.duboku.dramaPageDomain = keep; }
            // The version is given as the string "3" and read as the number 3.
            Assert.Equal(3, m.GetJsonVersionNumber("{\"version\": \"3\"}"));
        }

        [Theory]
        [InlineData("https://www.youtube.com/results?search_query=x", "youtubeResults")]
        [InlineData("https://www.youtube.com/watch?v=x", "youtube")]
        [InlineData("http://iptv807.com/?act=play&id=1", "iptv")]
        [InlineData("https://momovod.app/play/101-1-1.html", "momovod")]
        [InlineData("https://www.taijumi.cc/taijuplay/101-1-1.html", "taijumi")]
        [InlineData("about:blank", "")]
        public void Rules_OnPageStartedPicksTheChannelTypeFromTheURL(string url, string channelType)
        {
            var a = App.Start();
            Ui(() =>
            {
                // ChannelType is cleared first so the result comes from this URL alone;
                // about:blank must leave it "".
                a.GetType().GetField("ChannelType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(a, "");
                // The activity's WebViewClient, held in its private field hwc, is called directly,
                // here with no favicon.
                Get<WebViewClient>(a, "hwc").OnPageStarted(App.Web(a), url, null);
            });
            Assert.Equal(channelType, Get<string>(a, "ChannelType"));
            ActivityThread.Stop(a);
        }
    }
}
