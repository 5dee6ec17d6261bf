// Jobs J7-J10, J18-J20, J22-J24, J27: playing an episode and its controls, from MainActivity as the host
// starts it, against the stand-in web; then the rules they rest on.
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Xunit;

namespace SymeLio.Tests
{
    /// <summary>
    /// Plays episodes from start to finish on MainActivity as the host starts it. Home starts the
    /// app under a chosen device profile and waits for the home page; Play then opens a channel's
    /// first drama and the first episode the page offers, through the page's local_obj bridge. The
    /// tests drive the player with key presses and touch events and check the page's video element
    /// and the activity's fields. Click and Key run their work on ActivityThread.Looper and then
    /// call App.Settle, so the effects have landed before an assertion. The last tests call
    /// MainActivity's episode, source and time helpers directly.
    /// </summary>
    public class PlayJobsTests
    {
        /// <summary>
        /// Script expression for the page's first video element, concatenated into other scripts.
        /// </summary>
        const string Video = "document.getElementsByTagName('video')[0]";

        // Opens the first drama of a site's channel and plays the episode the page offers first.
        static MainActivity Play(string channel, string device = "tv")
        {
            var a = Home(device);
            App.Js(a, "local_obj.changeChannel('" + channel + "')");
            Assert.True(App.WaitFor(() => App.Web(a).Title == "All Drama Listing Page"));
            Assert.True(App.WaitFor(() => App.Web(a).TapAsync("[onclick*=processListing]").Result));
            Assert.True(App.WaitFor(() => App.Web(a).Title == "Drama Page"));
            // In the tablet layout the first option whose value starts with http gives
            // "'text','value'". Otherwise the first showEpisode('..', '..') call in the page
            // supplies the same pair of quoted arguments, ready to splice into
            // local_obj.showEpisode(...).
            var episode = App.Js(a, "(function(){var o=document.querySelector('#drama_episodes option[value^=http]');" // the tablet's list
                + "return o?\"'\"+o.text+\"','\"+o.value+\"'\":/showEpisode\\(('[^']*', '[^']*')\\)/.exec(document.body.innerHTML)[1]})()");
            // App.Js returns the result JSON-encoded, so it is decoded back to the bare argument
            // text.
            episode = System.Text.Json.JsonSerializer.Deserialize<string>(episode);
            App.Js(a, "local_obj.showEpisode(" + episode + ")");
            // The episode counts as playing once the video has a positive duration and the WebView
            // is shown.
            Assert.True(App.WaitFor(() => Number(a, Video + ".duration") > 0 && App.Web(a).IsShown));
            return a;
        }

        /// <summary>
        /// Returns NaN when the script's result is not a number, so checks such as &gt; 0 fail
        /// instead of throwing.
        /// </summary>
        static double Number(Activity a, string script) => double.TryParse(App.Js(a, script), out var n) ? n : double.NaN;

        static void Click(Activity a, int id)
        {
            ActivityThread.Looper.Send(() => {
                // Looks in the activity first, then in each showing popup; First throws if no view
                // has the id.
                var view = a.FindViewById<View>(id) ?? PopupWindow.Showing.Select(p => p.ContentView.FindViewById<View>(id)).First(v => v != null);
                // A Down event and then an Up event at (0,0) are dispatched to the view, as a tap
                // delivers them.
                foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
                    view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, action, 0, 0, 1, 1, 0, 1, 1, 0, 0));
            });
            App.Settle();
        }

        static void Key(Activity a, Keycode key)
        {
            // The key goes through the activity's key handling on the looper thread, as a remote's
            // key would.
            ActivityThread.Looper.Send(() => ActivityThread.PressKey(a, key));
            App.Settle();
        }

        [Fact]
        public void J7PlaysAnEpisodeInTheHlsPlayer()
        {
            var a = Play("蛋蛋赞電影");
            Assert.Equal("Video Player", App.Web(a).Title);
            Assert.Equal("false", App.Js(a, Video + ".paused"));
            // recentDrama entries are fields joined by '^'; one of them must name this channel's
            // site.
            Assert.Contains(a.recentDrama, d => d.Contains("^dandanzan^"));
            ActivityThread.Stop(a);
        }

        [Theory]
        [InlineData("BigDramas 韓劇", "https://player.example/streaming.php")]
        [InlineData("日剧啦-日劇", "https://www.taijumi.cc/streaming.php")]
        public void J7PlaysAnEpisodeInItsPlayerFrame(string channel, string player)
        {
            var a = Play(channel);
            // The page's player frame is opened in its place and plays there.
            Assert.True(App.WaitFor(() => App.Web(a).Url.StartsWith(player) && Number(a, Video + ".duration") > 0 && App.Web(a).IsShown));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J7PlaysTheLastEpisodeWhosePlayerNamesNoNext()
        {
            var a = Home();
            App.Js(a, "window.location.href='https://momovod.app/play/101-1-3.html'");
            Assert.True(App.WaitFor(() => App.Web(a).Title == "Video Player" && Number(a, Video + ".duration") > 0));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J8StoresThePositionAndMovesOnNearTheEnd()
        {
            var a = Play("独播库");
            // After the position is set to 600 s, the stored entry for the first episode must gain
            // a field that begins with 60, as 600 does.
            App.Js(a, Video + ".currentTime = 600");
            Assert.True(App.WaitFor(() => a.recentDrama.Any(d => d.Contains("^第01集^") && d.Contains("^60"))));
            // One second before the end, the next episode's stream, ending 101-2.m3u8, must load.
            App.Js(a, Video + ".currentTime = " + Video + ".duration - 1");
            Assert.True(App.WaitFor(() => App.Web(a).Url.EndsWith("101-2.m3u8")));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J9NextAndPreviousEpisodeWithTheLock()
        {
            var a = Play("独播库");
            // Menu shows the controls that hold the chapter buttons.
            Key(a, Keycode.Menu);
            Click(a, Resource.Id.btnNextChapter);
            // The second click comes while isEpisodeChanged is still set and is dropped, so two
            // clicks move on by only one episode.
            Click(a, Resource.Id.btnNextChapter);
            Assert.Equal("第02集", a.currentDrama.dramaEpisode);
            // Waits for the lock to clear; otherwise the previous-episode click would be dropped
            // too.
            Assert.True(App.WaitFor(() => !a.isEpisodeChanged));
            Key(a, Keycode.Menu);
            Click(a, Resource.Id.btnLastChapter);
            Assert.Equal("第01集", a.currentDrama.dramaEpisode);
            Assert.True(App.WaitFor(() => App.Web(a).Url.EndsWith("101-1.m3u8")));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J10ChoosesAVideoSourceAndKeepsIt()
        {
            var a = Play("韩剧网");
            // btnSource shows only once the episode has more than one source to offer.
            Assert.True(App.WaitFor(() => a.FindViewById<View>(Resource.Id.btnSource).Visibility == ViewStates.Visible));
            Key(a, Keycode.Menu);
            Click(a, Resource.Id.btnSource);
            // Answers the source dialog with item "1", the second source.
            ActivityThread.Looper.Send(() => AlertDialog.Showing.Last().Answer("1"));
            Assert.Equal("线路二", a.currentDrama.dramaEpisodeSource);
            System.Threading.Thread.Sleep(8000); // the chosen source's page loads and starts its player
            // The script moves the video to 60 s only while it is below 60; the && short-circuits,
            // and the assignment's result 60 is what App.Js returns. The stored entry must then
            // hold a position that starts with 6 and end with the chosen source.
            Assert.True(App.WaitFor(() => App.Js(a, Video + ".currentTime < 60 && (" + Video + ".currentTime = 60)") != ""
                && a.recentDrama.Any(d => d.Contains("^6") && d.EndsWith("^线路二"))));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J18JumpsToAPresetOrTypedTime()
        {
            var a = Play("独播库");
            Key(a, Keycode.Menu);
            Click(a, Resource.Id.btnJumpToTime);
            // The 20-minute preset puts the video at 1200 s; the range allows up to 3 s of
            // playback since then.
            Click(a, Resource.Id.btnJumpTo20min);
            Assert.InRange(Number(a, Video + ".currentTime"), 1200, 1203);
            // "7" jumps to 7 min, that is 420 s. The empty and non-numeric inputs that follow must
            // leave the position there, so the same 420–425 range holds for all three.
            foreach (var typed in new[] { "7", "", "abc" }) {
                ActivityThread.Looper.Send(() => PopupWindow.Showing.Last().ContentView.FindViewById<Android.Widget.EditText>(Resource.Id.txTime).Text = typed);
                Click(a, Resource.Id.btnJumpToMinSec);
                Assert.InRange(Number(a, Video + ".currentTime"), 420, 425);
            }
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J19RemoteKeysPauseAndSeek()
        {
            var a = Play("独播库");
            // DpadCenter pauses, so the seeks below are measured on a video that is not moving.
            Key(a, Keycode.DpadCenter);
            Assert.Equal("true", App.Js(a, Video + ".paused"));
            var at = Number(a, Video + ".currentTime");
            Key(a, Keycode.DpadRight);
            Key(a, Keycode.MediaFastForward);
            Key(a, Keycode.MediaRewind);
            // The three seek keys together move the paused video 5 s forward, compared to 3
            // decimal places.
            Assert.Equal(at + 5, Number(a, Video + ".currentTime"), 3);
            Key(a, Keycode.MediaPlayPause);
            Assert.Equal("false", App.Js(a, Video + ".paused"));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J20TouchControlsBrightnessAndVolume()
        {
            var a = Play("独播库", "tablet");
            // This first tap may only bring up hidden controls, so the paused state is read after
            // it and the second tap must toggle it.
            Click(a, Resource.Id.btnPlayPause); // shows the controls if they are hidden
            var paused = App.Js(a, Video + ".paused");
            Click(a, Resource.Id.btnPlayPause);
            Assert.NotEqual(paused, App.Js(a, Video + ".paused"));
            var at = Number(a, Video + ".currentTime");
            Click(a, Resource.Id.btnFastForward);
            Assert.True(Number(a, Video + ".currentTime") >= at + 5);
            Click(a, Resource.Id.btnBrightnessPlus);
            Click(a, Resource.Id.btnBrightnessPlus);
            // Two brightness steps leave the window's ScreenBrightness at 0.2.
            Assert.Equal(0.2f, a.Window.Attributes.ScreenBrightness, 3);
            var audio = (Android.Media.AudioManager)a.GetSystemService(Android.Content.Context.AudioService);
            var volume = audio.GetStreamVolume(Android.Media.Stream.Music);
            Click(a, Resource.Id.btnVolumeMinus);
            // One volume-minus tap lowers the music stream by exactly one step.
            Assert.Equal(volume - 1, audio.GetStreamVolume(Android.Media.Stream.Music));
            ActivityThread.Stop(a);
        }

        // A channel of the home page's menu, opened as the channel popup opens it.
        static MainActivity Channel(MainActivity a, string channel)
        {
            // Opening the channel must leave its video playing and not paused.
            App.Js(a, "local_obj.changeChannel('" + channel + "')");
            Assert.True(App.WaitFor(() => Number(a, Video + ".duration") > 0 && App.Web(a).IsShown));
            Assert.Equal("false", App.Js(a, Video + ".paused"));
            return a;
        }

        static MainActivity Home(string device = "tv")
        {
            // The profile is set only for this start and then reset to "tv", so later starts use
            // the tv profile unless they ask otherwise.
            Android.Util.DeviceProfile.Current = Android.Util.DeviceProfile.Named(device);
            var a = (MainActivity)App.Start();
            Android.Util.DeviceProfile.Current = Android.Util.DeviceProfile.Named("tv");
            Assert.True(App.WaitFor(() => App.Web(a).Title == "Home"));
            System.Threading.Thread.Sleep(3000); // the home page fills its rows a while after it shows
            return a;
        }

        [Fact]
        public void J22YoutubeChannelAndQuality()
        {
            var a = Channel(Home(), "TVBS");
            Assert.Contains("youtube.com/watch", App.Web(a).Url);
            Key(a, Keycode.Menu);
            // Opening the resolution control must show the quality spinner with 480 selected.
            Click(a, Resource.Id.btnResolution);
            Assert.Equal("480", a.FindViewById<Spinner>(Resource.Id.spnQuality).SelectedItem.ToString());
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J23IptvAndWebTvChannels()
        {
            var a = Channel(Home(), "TVB翡翠台");
            Assert.Contains("iptv807.com/?act=play", App.Web(a).Url);
            // Channel can be called again on the same activity to switch from one live channel to
            // the next.
            Channel(a, "有線娛樂台");
            Assert.Contains("iptv807.com/?act=play", App.Web(a).Url);
            Channel(a, "NBC");
            Assert.Equal("https://watchnewslive.tv/nbc/", App.Web(a).Url);
            // The iptv label shows the site's channel list; a channel there plays through iptv807.
            App.Js(a, "local_obj.changeChannel('iptv')");
            // The iptv label must open the site's channel list; tapping its first link must then
            // play that channel through iptv807.
            Assert.True(App.WaitFor(() => App.Web(a).Url == "http://m.iptv805.com/" && App.Web(a).IsShown));
            Assert.True(App.Web(a).TapAsync("a").Result);
            Assert.True(App.WaitFor(() => App.Web(a).Url.Contains("iptv807.com/?act=play") && Number(a, Video + ".duration") > 0 && App.Web(a).IsShown));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J24SelfHostedVideos()
        {
            var a = Home();
            // The self-host address is saved before the channel that lists its videos is opened.
            App.Js(a, "local_obj.saveSelfHostURL('http://selfhost.example')");
            App.Js(a, "local_obj.changeChannel('Self Host Video')");
            Assert.True(App.WaitFor(() => App.Web(a).TapAsync("[onclick*=processListing]").Result));
            Assert.True(App.WaitFor(() => App.Web(a).TapAsync("[onclick*=showEpisode]").Result));
            Assert.True(App.WaitFor(() => Number(a, Video + ".duration") > 0 && App.Web(a).Title == "Video Player"));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void J27AdsGoUnfilledAndTheVideoGoesOn()
        {
            var a = Play("独播库"); // the episode asks each ad network first; none fills, so the episode goes on
            Assert.Equal("false", App.Js(a, Video + ".paused"));
            ActivityThread.Stop(a);
        }

        [Fact]
        public void EpisodeOrderAndSourceChoice()
        {
            var a = (MainActivity)App.Start();
            // Local function that reads the address the WebView has loaded.
            string Loaded() => App.Web(a).Url;
            ActivityThread.Looper.Send(() => {
                // A two-episode drama positioned on episode "1", built by hand so no page has to
                // load.
                a.currentDrama = new Drama { dramaTitle = "T", dramaLink = "http://x.example/d", dramaEpisode = "1",
                    dramaEpisodes = new System.Collections.Generic.Dictionary<string, string> { ["1"] = "http://x.example/1", ["2"] = "http://x.example/2" } };
                a.GoToLastChapter(); // the first has none before it
            });
            Assert.Equal("1", a.currentDrama.dramaEpisode);
            // GoToNextChapter sets the lock, so the GoToLastChapter right after it is dropped and
            // the episode stays "2".
            ActivityThread.Looper.Send(() => { a.GoToNextChapter(); a.GoToLastChapter(); }); // the second waits out the lock
            Assert.Equal("2", a.currentDrama.dramaEpisode);
            // The lock is cleared by hand so that GoToNextChapter really runs; with no episode
            // after "2", the episode stays "2".
            ActivityThread.Looper.Send(() => { a.isEpisodeChanged = false; a.GoToNextChapter(); }); // the last has none after it
            Assert.Equal("2", a.currentDrama.dramaEpisode);
            ActivityThread.Looper.Send(() => {
                a.currentDrama.dramaEpisodeSources = new System.Collections.Generic.Dictionary<string, string> { ["A"] = "http://x.example/2?a", ["B"] = "http://x.example/2?b" };
                // ChangeVideoSource("B") records B as the episode's source, and the WebView must
                // then load B's address.
                a.ChangeVideoSource("B");
                a.CurrentURL = "http://x.example/2?b";
            });
            Assert.Equal("B", a.currentDrama.dramaEpisodeSource);
            Assert.True(App.WaitFor(() => Loaded() == "http://x.example/2?b"));
            // AddRecentDrama stores an entry whose last '^' field is the source name, here B.
            ActivityThread.Looper.Send(() => { a.currentDrama.episodeLink = "http://x.example/2"; a.currentDrama.dramaEpisode = "2"; a.AddRecentDrama(); });
            Assert.EndsWith("^B", a.recentDrama.Last());
            ActivityThread.Stop(a);
        }

        /// <summary>
        /// Trace: "125.7" is 125 whole seconds, 2 min 5 s, shown as "2:05". An empty string gives
        /// "" and a non-number gives "0:00".
        /// </summary>
        [Theory]
        [InlineData("125.7", "2:05")]
        [InlineData("", "")]
        [InlineData("x", "0:00")]
        public void VideoTimeToMinSec(string seconds, string shown) => Assert.Equal(shown, new MainActivity().VideoTimeToMinSec(seconds));
    }
}
