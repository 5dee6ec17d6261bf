// Part of the Android.Webkit.WebView stand-in: the player of a page's <video>. Nothing is shown, but the
// element keeps a player's state: paused until played (or autoplay), its time running while it plays, up
// to the length of its HLS playlist (the sum of #EXTINF; one without #EXT-X-ENDLIST is live, endless).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using AngleSharp.Media;
using AngleSharp.Media.Dom;

namespace Android.Webkit
{
    sealed class VideoPlayer : IResourceService<IVideoInfo>
    {
        readonly WebView view;

        internal VideoPlayer (WebView view) => this.view = view;

        public bool SupportsType (string mimeType) => mimeType.Contains ("mpegurl", StringComparison.OrdinalIgnoreCase) || mimeType.StartsWith ("video/");

        public async Task<IVideoInfo> CreateAsync (IResponse response, CancellationToken cancel)
        {
            var playlist = response.GetContentType ().Content.Contains ("mpegurl") ? await new StreamReader (response.Content).ReadToEndAsync () : "";
            var length = !playlist.Contains ("#EXT-X-ENDLIST") ? (playlist == "" ? double.NaN : double.PositiveInfinity)
                : Regex.Matches (playlist, @"#EXTINF:\s*([\d.]+)").Sum (m => double.Parse (m.Groups [1].Value, CultureInfo.InvariantCulture));
            var autoplay = view.context?.Active?.QuerySelectorAll ("video[autoplay]").OfType<IHtmlMediaElement> ().Any (v => v.CurrentSource == response.Address.Href) == true;
            return new Video { Source = response.Address, Controller = new Playback (length, autoplay) };
        }

        sealed class Video : IVideoInfo
        {
            public Url Source { get; set; }
            public IMediaController Controller { get; set; }
            public int Width => 0;
            public int Height => 0;
        }

        sealed class Playback : IMediaController
        {
            readonly Stopwatch clock = new Stopwatch ();
            double position;

            internal Playback (double duration, bool playing)
            {
                Duration = duration;
                if (playing)
                    clock.Start ();
            }

            public double Duration { get; }

            public double CurrentTime {
                get => double.IsNaN (Duration) ? position + clock.Elapsed.TotalSeconds : Math.Min (position + clock.Elapsed.TotalSeconds, Duration);
                set {
                    position = Math.Max (0, double.IsNaN (Duration) ? value : Math.Min (value, Duration));
                    if (clock.IsRunning) clock.Restart (); else clock.Reset ();
                }
            }

            public bool IsPaused => !clock.IsRunning;
            public MediaReadyState ReadyState => MediaReadyState.EnoughData;
            public MediaControllerPlaybackState PlaybackState => CurrentTime >= Duration ? MediaControllerPlaybackState.Ended : clock.IsRunning ? MediaControllerPlaybackState.Playing : MediaControllerPlaybackState.Waiting;

            public void Play () => clock.Start ();

            public void Pause ()
            {
                position = CurrentTime;
                clock.Reset ();
            }

            public ITimeRanges BufferedTime => null;
            public ITimeRanges SeekableTime => null;
            public ITimeRanges PlayedTime => null;
            public double DefaultPlaybackRate { get; set; } = 1;
            public double PlaybackRate { get; set; } = 1;
            public double Volume { get; set; } = 1;
            public bool IsMuted { get; set; }

            public event DomEventHandler Emptied, LoadedMetadata, LoadedData, CanPlay, CanPlayThrough, Ended, Waiting, DurationChanged,
                TimeUpdated, Paused, Played, Playing, RateChanged, VolumeChanged;
        }
    }
}
