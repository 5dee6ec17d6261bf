// Jobs J12-J17 and J25 (viewed list, its backup, settings, channel settings, screen size, blockers, info
// pages) run through MainActivity as the host starts it; then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Widget;
using Xunit;
using static SymeLio.Tests.App;

namespace SymeLio.Tests
{
    /// <summary>
    /// Every test starts MainActivity with App.Start and drives it through window.local_obj calls,
    /// DOM clicks and native button clicks. It then checks the activity's fields, the default
    /// preferences or files, and ends with ActivityThread.Stop. Restart checks rely on a new
    /// instance showing only what it reads back from storage.
    /// </summary>
    public class SettingsJobsTests
    {
        // The user presses a button of the activity or of a popup that shows.
        static void Click(Activity a, int id)
        {
            // Of the shown views with this id, the last one in Views() is clicked, on the UI
            // thread through Ui. Settle then lets the work the click queued finish before the
            // caller checks state.
            Ui(() => a.Views().Last(v => v.Id == id && v.IsShown).PerformClick());
            App.Settle();
        }

        /// <summary>
        /// Returns null for a key that was never written, so an empty string here means the key was
        /// written empty.
        /// </summary>
        static string Pref(string key) =>
            Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString(key, null);

        static MainActivity Restart(Activity a)
        {
            // The old instance is stopped before a new one is launched from the app assembly, so
            // any state the returned activity holds must have been loaded back on start.
            ActivityThread.Stop(a);
            a = ActivityThread.Launch(typeof(MainActivity).Assembly);
            App.Settle();
            return (MainActivity)a;
        }

        /// <summary>
        /// Answers the most recent showing alert dialog by button text; the Assert fails when
        /// Answer returns false.
        /// </summary>
        static void Answer(string button) { Ui(() => Assert.True(AlertDialog.Showing.Last().Answer(button))); App.Settle(); }

        /// <summary>
        /// Yields a JSON-quoted string of "id height opacity" per blocker joined by ", ". With no
        /// blockers it is "\"\"", and a blocker with no opacity set ends in a bare space (see J17).
        /// </summary>
        static string Blockers(Activity a) => App.Js(a, "[].map.call(document.querySelectorAll('#topBlocker,#bottomBlocker'), function(e){return e.id+' '+e.style.height+' '+e.style.opacity}).join(', ')");

        [Fact]
        public void J12_AddToViewedThenDeleteLastsOverRestarts()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            App.Js(a, "window.local_obj.changeChannel('MoMoTV-台灣')");
            Until(a, "document.getElementById('drama_1') != null");
            App.Js(a, "document.getElementById('drama_1').click()");
            Until(a, "document.getElementById('btnAddViewedDrama') != null");
            App.Js(a, "document.getElementById('btnAddViewedDrama').click()");
            // The single entry joins title, episode, episode link, channel type, drama link and
            // image with '^', and leaves the last-watched field empty.
            Assert.Equal("月光茶館^1-第01集^https://momovod.app/play/101-1-1.html^momovod^https://momovod.app/vod/101.html^https://momovod.app/upload/101.jpg^", Assert.Single(a.recentDrama));
            // Watching another episode of the same drama moves its entry on.
            App.Js(a, "window.local_obj.showEpisode('1-第02集', 'https://momovod.app/play/101-1-2.html')");
            // Waiting for the player title makes sure the episode switch finished before
            // recentDrama is read.
            Until(a, "document.title == 'Video Player'");
            // Still one entry: the new episode replaces the drama's entry instead of adding a
            // second.
            Assert.StartsWith("月光茶館^1-第02集^https://momovod.app/play/101-1-2.html^", Assert.Single(a.recentDrama));
            a = Restart(a);
            Assert.Single(a.recentDrama);
            App.Js(a, "window.local_obj.changeChannel('Home')");
            Home(a);
            App.Js(a, "window.local_obj.navMenu('vd')");
            Until(a, "document.querySelectorAll('.recently_viewed').length == 1");
            // TV: the card shows Watch, Drama Detail and Delete; Drama Detail opens the drama page.
            App.Js(a, "document.getElementById('drama_1').click(); document.querySelector('#drama_1 + div + div').click()");
            Until(a, "document.title == 'Drama Page'");
            // The native Recently Viewed button brings the list back from the drama page.
            Click(a, Resource.Id.btnRecentlyViewed);
            Until(a, "document.querySelectorAll('.recently_viewed').length == 1");
            App.Js(a, "document.getElementById('drama_1').click(); document.querySelector('#drama_1 + div + div + div').click()");
            Assert.Empty(a.recentDrama);
            // Deleting the last entry writes the preference as an empty string rather than
            // removing it, which Pref tells apart from null.
            Assert.Equal("", Pref("recentDrama"));
            a = Restart(a);
            Assert.Empty(a.recentDrama);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J13_BackUpAndRestoreTheViewedListWithConfirmDialogs()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            // Two '@'-terminated entries; only B has a last-watched value, 30.
            Ui(() => a.ParseViewedDrama("A^1^http://a.example/1^duboku^http://a.example^^@B^2^http://b.example/2^duboku^http://b.example^^30@"));
            var file = Path.Combine(FileOperation.BackupPath, FileOperation.viewedDramaFileName);
            // Removing any old backup makes the restore button start disabled.
            if (File.Exists(file)) File.Delete(file);
            App.Js(a, "window.local_obj.navMenu('stg')");
            Until(a, "document.getElementById('btn-restore') != null");
            // Restoring with no backup does nothing.
            Assert.Equal("true", App.Js(a, "document.getElementById('btn-restore').disabled"));
            // Calling restore straight through the bridge, past the disabled button, still opens
            // no dialog while no file exists.
            App.Js(a, "window.local_obj.restoreViewedDrama()");
            Assert.Empty(AlertDialog.Showing);
            App.Js(a, "document.getElementById('btn-backup').click()");
            // The backup file holds the serialized list exactly, plus a trailing newline.
            Assert.Equal("A^1^http://a.example/1^duboku^http://a.example^^@B^2^http://b.example/2^duboku^http://b.example^^30@\n", File.ReadAllText(file));
            Assert.Equal("\"Last Back Up: " + FileOperation.GetViewedDramaLastBackupTime() + "\"", App.Js(a, "document.getElementById('lastBackupTime').textContent"));
            // Replacing the list with C alone lets the later restore prove it reads A and B back
            // from the file.
            Ui(() => a.ParseViewedDrama("C^3^http://c.example/3^duboku^http://c.example^^@"));
            App.Js(a, "document.getElementById('btn-backup').click()");
            // A second backup over an existing file asks first; answering No leaves the A and B
            // file in place.
            Assert.Contains("Are you sure to replace existing back up?", AlertDialog.Showing.Single().Describe());
            Answer("No");
            // Reopening settings refreshes the restore button, which is now enabled because a file
            // exists.
            App.Js(a, "window.local_obj.navMenu('stg')");
            Until(a, "document.getElementById('btn-restore').disabled == false");
            App.Js(a, "document.getElementById('btn-restore').click()");
            Answer("Yes");
            // Yes replaces C with the file's entries; the trailing '@' and the newline leave no
            // extra entry.
            Assert.Equal(new[] { "A^1^http://a.example/1^duboku^http://a.example^^", "B^2^http://b.example/2^duboku^http://b.example^^30" }, a.recentDrama);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J14_SettingsChangeLanguageDeviceSelfHostURLAndScreenSize()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            App.Js(a, "window.local_obj.navMenu('stg')");
            Until(a, "document.getElementById('screen-size-label') != null");
            // Two clicks on the first button of the size block leave the size at 98%.
            App.Js(a, "document.querySelector('.screensizeblock button').click(); document.querySelector('.screensizeblock button').click()");
            Assert.Equal("\"Screen Size: 98%\"", App.Js(a, "document.getElementById('screen-size-label').textContent"));
            // This matches 98% of a 1920-wide frame (the size J16 resets to): 1881.6 cut down to
            // 1881.
            Assert.Equal(1881, App.Web(a).LayoutParameters.Width);
            // The calls the Save button makes with TV, Traditional Chinese and a URL chosen; then with the URL left empty.
            App.Js(a, "window.local_obj.saveSelfHostURL('http://media.example/videos/'); window.local_obj.saveSetting('TV', 'zh_tr')");
            // Saving an empty URL afterwards does not clear the stored one; after the restart the
            // earlier URL still holds.
            App.Js(a, "window.local_obj.saveSelfHostURL('')");
            // The language applies at once: the Home button shows the Traditional Chinese label
            // before any restart.
            Assert.Equal("主頁", Get<Button>(a, "btnHome").Text);
            a = Restart(a);
            Assert.Equal(("TV", "zh_tr", 98, "http://media.example/videos/"), (a.Device, a.Language, a.ScreenSize, DramaConfig.SelfHost.SelfHostURL));
            // The settings channel is now reached by its translated name. The wait also checks
            // that the size label reloads in the saved language.
            App.Js(a, "window.local_obj.changeChannel('設定')");
            Until(a, "document.getElementById('screen-size-label') != null && document.getElementById('screen-size-label').textContent == '屏幕大小: 98%'");
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J15_ChannelSettingTicksAndOrderApplyToTheChannelList()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            App.Js(a, "window.local_obj.changeChannel('Channel Setting')");
            Until(a, "document.getElementById('CNTV') != null");
            // Untick TWTV and move CNTV up twice, above TWTV and HKTV, then save.
            App.Js(a, "document.getElementById('TWTV').checked = false; var up = document.querySelector('#CNTV ~ button'); up.click(); up.click();"
                + "document.querySelector('.input-area > button').click()");
            // Stored as a comma list with 'default' first, then each source as name^1 (ticked) or
            // name^0, in the order shown.
            Assert.StartsWith("default,CNTV^1,TWTV^0,HKTV^1,", Pref("Channels"));
            a = Restart(a);
            // After the restart the spinner items are rebuilt from the saved Channels preference.
            var items = ((ArrayAdapter)Get<Spinner>(a, "spnChannel").Adapter).Items.Select(i => i.ToString()).ToList();
            // The first channel name of each source's array serves as that source's marker in the
            // spinner list.
            string First(int array) => a.Resources.GetStringArray(array)[0];
            Assert.DoesNotContain(First(Resource.Array.TWTV1_channels), items);
            Assert.True(items.IndexOf(First(Resource.Array.CNTV1_channels)) < items.IndexOf(First(Resource.Array.HKTV1_channels)));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J16_ScreenConfigPopupAndOverscanGuide()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            App.Js(a, "window.local_obj.changeChannel('Screen Config')");
            foreach (var b in new[] { Resource.Id.btnLeftMarginPlus, Resource.Id.btnTopMarginPlus, Resource.Id.btnWidthMinus, Resource.Id.btnHeightMinus, Resource.Id.btnSaveScreenSizeConfig })
                Click(a, b);
            string Frame() { var m = (ViewGroup.MarginLayoutParams)App.Web(a).LayoutParameters; return m.Width + "x" + m.Height + " at " + m.LeftMargin + "," + m.TopMargin; }
            // Each click moved one step of 10: width 1920 to 1910, height 1080 to 1070, both
            // margins to 10.
            Assert.Equal("1910x1070 at 10,10", Frame());
            Click(a, Resource.Id.btnResetScreenSizeConfig);
            // Reset brings back the full 1920x1080 size; the margins are not checked here.
            Assert.StartsWith("1920x1080", Frame());
            Click(a, Resource.Id.btnLoadScreenSizeConfig);
            // Load restores the frame saved before the reset.
            Assert.Equal("1910x1070 at 10,10", Frame());
            // OK closes the popup with the loaded frame kept.
            Click(a, Resource.Id.btnOKScreenSizeConfig);
            App.Js(a, "window.local_obj.changeChannel('Screen Size')");
            Until(a, "document.title == 'Screen Size'");
            App.Js(a, "document.querySelector('button').click()");
            Assert.Equal("\"Screen Size: 99%\"", App.Js(a, "document.getElementById('screen-size-label').textContent"));
            // The button with tabindex 3 saves, and the size is stored as the string "99".
            App.Js(a, "document.querySelector('button[tabindex=\"3\"]').click()");
            Assert.Equal("99", Pref("ScreenSize"));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J17_BlockersAddResizeFadeSaveResetAndLoad()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            App.Js(a, "window.local_obj.changeChannel('Blocker Config')");
            foreach (var b in new[] { Resource.Id.btnAddTopBlocker, Resource.Id.btnAddBottomBlocker, Resource.Id.btnIncreaseTopBlockerHeight, Resource.Id.btnIncreaseTopBlockerHeight,
                Resource.Id.btnDecreaseBottomBlockerHeight, Resource.Id.btnTopBlockerBrighter, Resource.Id.btnSaveBlockerConfig, Resource.Id.btnResetBlockerConfig })
                Click(a, b);
            // The save came before the reset, so the reset clears the page of blockers without
            // losing the saved config.
            Assert.Equal("\"\"", Blockers(a));
            Click(a, Resource.Id.btnLoadBlockerConfig);
            // The saved config comes back. The top blocker was raised twice to 60px and brightened
            // once to 0.9. The bottom one was lowered once to 45px and has no opacity, hence the
            // trailing space.
            Assert.Equal("\"topBlocker 60px 0.9, bottomBlocker 45px \"", Blockers(a));
            Click(a, Resource.Id.btnRemoveBottomBlocker);
            Click(a, Resource.Id.btnOKBlockerConfig);
            // Removing the bottom blocker and pressing OK leaves only the top one.
            Assert.Equal("\"topBlocker 60px 0.9\"", Blockers(a));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J17_BlockerFadesOnADeviceWhoseLocaleWritesADecimalComma()
        {
            // The process-wide default culture is saved here and put back in finally, so later
            // tests are not affected.
            var culture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            // de-DE formats 0.9 as "0,9", so the " 0.9" checks show the opacity reaches CSS
            // written with a dot.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var a = (MainActivity)App.Start();
                Home(a);
                App.Js(a, "window.local_obj.changeChannel('Blocker Config')");
                Click(a, Resource.Id.btnAddTopBlocker);
                Click(a, Resource.Id.btnTopBlockerBrighter);
                Assert.EndsWith(" 0.9\"", Blockers(a));
                // A saved fade is put back the same way.
                foreach (var b in new[] { Resource.Id.btnSaveBlockerConfig, Resource.Id.btnResetBlockerConfig, Resource.Id.btnLoadBlockerConfig })
                    Click(a, b);
                Assert.EndsWith(" 0.9\"", Blockers(a));
                ActivityThread.Stop(a);
            }
            finally { System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture; }
        }

        [Fact]
        public void J25_AboutPrivacyDisclaimerAndUserGuideInEachLanguage()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            // The about page reads the English pages (privacy and terms) by default, and one page in Japanese.
            App.Js(a, "window.local_obj.navMenu('abt')");
            // The '(en)' marker shows the English pages were read while the language is still the
            // default.
            Until(a, "document.getElementById('content-block-about') != null && document.getElementById('content-block-about').textContent.indexOf('(en)') > -1");
            // An empty device argument changes only the language here, to Japanese.
            App.Js(a, "window.local_obj.saveSetting('', 'ja')");
            // Translate now yields the Japanese label, which is the name changeChannel expects.
            App.Js(a, "window.local_obj.changeChannel('" + a.Translate("Disclaimer") + "')");
            Until(a, "document.title == 'Welcome Page' && document.querySelector('h2').textContent == '" + a.Translate("Disclaimer") + "'");
            // The page's first button leaves the disclaimer, and Home waits for the home page
            // again.
            App.Js(a, "document.querySelector('button').click()");
            Home(a);
            App.Js(a, "window.local_obj.navMenu('abt')");
            // After the language change the about page shows the '(jp)' marker.
            Until(a, "document.getElementById('content-block-about') != null && document.getElementById('content-block-about').textContent.indexOf('(jp)') > -1");
            App.Js(a, "window.local_obj.changeChannel('" + a.Translate("User Guide") + "')");
            Until(a, "document.title == 'User Guide' && document.querySelector('button').textContent == '" + a.Translate("Next Page") + "'");
            // Next Page on the user guide leads to the Screen Size page, titled in Japanese.
            App.Js(a, "document.querySelector('button').click()");
            Until(a, "document.title == '" + a.Translate("Screen Size") + "'");
            App.Js(a, "window.local_obj.changeChannel('プライバシーポリシー')");
            // The privacy policy opens an external URL whose page has no #header element.
            Until(a, "location.href == 'http://media-tv.example/privacy_policy/' && document.getElementById('header') == null");
            // Polls up to 50 times at 100 ms, about five seconds, for the web view to become
            // shown.
            for (int i = 0; i < 50 && !App.Web(a).IsShown; i++) System.Threading.Thread.Sleep(100);
            Assert.True(App.Web(a).IsShown);
            ActivityThread.Stop(a);
        }

        [Fact]
        public void ViewedEntriesAndTheChannelsSettingFollowTheirFormats()
        {
            var a = (MainActivity)App.Start();
            Home(a);
            Ui(() =>
            {
                // An entry is title^episode^episodeLink^channelType^dramaLink^img^lastWatched[^source]; watching
                // the same drama again replaces its entry at the end.
                a.recentDrama.Clear();
                // The only drama with an image and a last-watched value (42), so the assertions
                // can see that neither carries over to T's later entry.
                a.currentDrama = new Drama { dramaTitle = "T", dramaEpisode = "E1", episodeLink = "http://t.example/1", channelType = "duboku", dramaLink = "http://t.example", dramaImg = "i.jpg", lastWatchedTime = "42" };
                a.AddRecentDrama();
                a.currentDrama = new Drama { dramaTitle = "U", dramaEpisode = "E2", episodeLink = "http://u.example/2", channelType = "olevod", dramaLink = "http://u.example", dramaEpisodeSource = "s2" };
                a.AddRecentDrama();
                a.currentDrama = new Drama { dramaTitle = "T", dramaEpisode = "E3", episodeLink = "http://t.example/3", channelType = "duboku", dramaLink = "http://t.example" };
                a.AddRecentDrama();
            });
            // T's E1 entry is gone and T's E3 entry is appended after U. Its image and
            // last-watched fields are empty because the new Drama set none. U's source s2 is an
            // eighth field after two empty ones.
            Assert.Equal(new[] { "U^E2^http://u.example/2^olevod^http://u.example^^^s2", "T^E3^http://t.example/3^duboku^http://t.example^^" }, a.recentDrama);
            // The preference ends every entry with '@', including the last.
            Assert.Equal("U^E2^http://u.example/2^olevod^http://u.example^^^s2@T^E3^http://t.example/3^duboku^http://t.example^^@", Pref("recentDrama"));
            // ParseViewedDrama splits on '@' and drops empty pieces; an empty string keeps the list.
            a.ParseViewedDrama("x^1@@y^2@");
            Assert.Equal(new[] { "x^1", "y^2" }, a.recentDrama);
            a.ParseViewedDrama("");
            Assert.Equal(2, a.recentDrama.Count);
            // The Channels setting: "default" gives the device's list, then each source ticked with a 1, in order.
            string[] Items(string channels)
            {
                // UpdateChannelList runs on the UI thread; the result is read back from the
                // spinner's adapter as strings.
                Ui(() => a.UpdateChannelList(channels));
                return ((ArrayAdapter)Get<Spinner>(a, "spnChannel").Adapter).Items.Select(i => i.ToString()).ToArray();
            }
            string[] Array(int id) => a.Resources.GetStringArray(id);
            // 'default' puts the translated TV_channels list first, then HKTV's channels; TWTV^0
            // adds nothing.
            var hk = Items("default,HKTV^1,TWTV^0");
            Assert.Equal(Array(Resource.Array.TV_channels).Select(a.Translate).Concat(Array(Resource.Array.HKTV1_channels)), hk.Take(Array(Resource.Array.TV_channels).Length + Array(Resource.Array.HKTV1_channels).Length));
            Assert.DoesNotContain(Array(Resource.Array.TWTV1_channels)[0], hk);
            var order = Items("USATV^1,HKTV^1").ToList();
            // Without 'default', the translated second item of TV_channels is absent.
            Assert.DoesNotContain(a.Translate(Array(Resource.Array.TV_channels)[1]), order);
            // The sources are listed in the setting's order, so USATV comes before HKTV.
            Assert.True(order.IndexOf(Array(Resource.Array.USATV1_channels)[0]) < order.IndexOf(Array(Resource.Array.HKTV1_channels)[0]));
            ActivityThread.Stop(a);
        }
    }
}
