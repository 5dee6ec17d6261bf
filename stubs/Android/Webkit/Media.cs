// Part of the Android.Webkit.WebView stand-in (Chromium's media player): what a <video> or <audio> plays.
// The source is read as a browser reads it (an HLS playlist, the only media the stand-in web serves: the
// sum of its #EXTINF lengths, following a master playlist to its first variant), and the element then has
// a clock: paused, play(), pause(), currentTime running with wall-clock time while it plays and settable,
// duration, ended and volume. No picture or sound: nothing is decoded. The app's scripts poll these and
// listen to no event. A media file opened as a page gets a document holding one such <video>.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using AngleSharp.Io.Processors;
using AngleSharp.Media;
using AngleSharp.Media.Dom;

namespace Android.Webkit
{
    sealed class MediaPlayer : IResourceService<IVideoInfo>, IResourceService<IAudioInfo>
    {
        readonly WebView view;

        internal MediaPlayer (WebView view) => this.view = view;

        /// <summary>A media file opened as a page becomes a document that plays it, as in Chromium.</summary>
        internal static IResponse Document (IResponse response)
        {
            var type = response?.GetContentType ().Content ?? "";
            if (!type.StartsWith ("video/") && !type.StartsWith ("audio/") && !type.EndsWith ("mpegurl"))
                return response;
            var page = "<html><head><meta name=\"viewport\" content=\"width=device-width\"></head><body><video controls autoplay name=\"media\"><source src=\""
                + System.Net.WebUtility.HtmlEncode (response.Address.Href) + "\" type=\"" + type + "\"></video></body></html>";
            return VirtualResponse.Create (r => r.Address (response.Address).Content (page).Header (HeaderNames.ContentType, "text/html;charset=utf-8"));
        }

        /// <summary>Any type: the content tells what it is, as a browser sniffs it.</summary>
        public bool SupportsType (string mimeType) => true;

        async Task<IVideoInfo> IResourceService<IVideoInfo>.CreateAsync (IResponse response, CancellationToken cancel) => await Open (response);

        async Task<IAudioInfo> IResourceService<IAudioInfo>.CreateAsync (IResponse response, CancellationToken cancel) => await Open (response);

        async Task<Media> Open (IResponse response)
        {
            var data = new MemoryStream ();
            await response.Content.CopyToAsync (data);
            var media = new Media (response.Address, await Duration (response.Address, data.ToArray ()));
            return await view.renderer.Run (() => { Attach (view.context?.Active, response, media); return media; });
        }

        async Task<double> Duration (Url address, byte [] data)
        {
            var text = Encoding.UTF8.GetString (data);
            if (text.StartsWith ("#EXTM3U")) {
                var lines = text.Split ('\n').Select (l => l.Trim ()).ToArray ();
                var variant = lines.FirstOrDefault (l => l != "" && !l.StartsWith ("#"));
                if (lines.Any (l => l.StartsWith ("#EXTINF:")) || variant == null)
                    return lines.Where (l => l.StartsWith ("#EXTINF:")).Sum (l => double.Parse (l.Substring (8).Split (',') [0], System.Globalization.CultureInfo.InvariantCulture));
                using (var response = await view.context.GetService<IDocumentLoader> ().FetchAsync (DocumentRequest.Get (new Url (address, variant))).Task) {
                    var next = new MemoryStream ();
                    await response.Content.CopyToAsync (next);
                    return await Duration (response.Address, next.ToArray ());
                }
            }
            throw new InvalidDataException (address + ": no media this player reads");
        }

        // AngleSharp keeps what its media request read aside from the element's own controller: hand it
        // over to the element whose download gave this response, and start it if it says autoplay.
        static void Attach (IDocument document, IResponse response, Media media)
        {
            if (document == null)
                return;
            foreach (var element in document.QuerySelectorAll ("video, audio").OfType<IHtmlMediaElement> ()) {
                var field = element.GetType ().BaseType.GetField ("_request", BindingFlags.Instance | BindingFlags.NonPublic);
                var request = field?.GetValue (element) as BaseRequestProcessor;
                if (request?.Download?.Task.IsCompletedSuccessfully == true && request.Download.Task.Result == response) {
                    request.GetType ().GetProperty ("Resource").SetValue (request, media);
                    if (element.IsAutoplay)
                        media.Play ();
                }
            }
            foreach (var frame in document.QuerySelectorAll ("iframe").OfType<IHtmlInlineFrameElement> ())
                Attach (frame.ContentDocument, response, media);
        }
    }

    sealed class Media : IVideoInfo, IAudioInfo, IMediaController
    {
        readonly Stopwatch clock = new Stopwatch ();
        double position;

        internal Media (Url source, double duration)
        {
            Source = source;
            Duration = duration;
        }

        public Url Source { get; set; }

        public int Width => 0;

        public int Height => 0;

        public IMediaController Controller => this;

        public double Duration { get; }

        /// <summary>Where it is: where it was put, plus the time it has played since, up to the end.</summary>
        public double CurrentTime {
            get => Math.Min (Duration, position + clock.Elapsed.TotalSeconds);
            set {
                position = Math.Clamp (value, 0, Duration);
                if (clock.IsRunning)
                    clock.Restart ();
            }
        }

        /// <summary>The element is paused while Waiting and ended once Ended.</summary>
        public MediaControllerPlaybackState PlaybackState => CurrentTime >= Duration ? MediaControllerPlaybackState.Ended
            : clock.IsRunning ? MediaControllerPlaybackState.Playing : MediaControllerPlaybackState.Waiting;

        public bool IsPaused => PlaybackState == MediaControllerPlaybackState.Waiting;

        public MediaReadyState ReadyState => MediaReadyState.EnoughData;

        /// <summary>Plays on from where it is, or from the start once it has ended.</summary>
        public void Play ()
        {
            position = CurrentTime >= Duration ? 0 : CurrentTime;
            clock.Restart ();
        }

        public void Pause ()
        {
            position = CurrentTime;
            clock.Reset ();
        }

        public ITimeRanges BufferedTime => null;

        public ITimeRanges SeekableTime => null;

        public ITimeRanges PlayedTime => null;

        public double DefaultPlaybackRate { get => 1; set { } }

        public double PlaybackRate { get => 1; set { } }

        public double Volume { get; set; } = 1;

        public bool IsMuted { get; set; }

#pragma warning disable CS0067
        public event DomEventHandler Emptied, LoadedMetadata, LoadedData, CanPlay, CanPlayThrough, Ended, Waiting,
            DurationChanged, TimeUpdated, Paused, Played, Playing, RateChanged, VolumeChanged;
#pragma warning restore CS0067
    }
}
