// Part of the Android.Webkit.WebView stand-in (Chromium's renderer side): the thread that runs a view's
// page loads, scripts and timers one after another (AngleSharp's event loop hands its tasks to it), the
// device network the view fetches through, and the navigations that scripts start.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Android.Net.Http;
using AngleSharp;
using AngleSharp.Browser;
using AngleSharp.Common;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Io;

namespace Android.Webkit
{
    sealed class Renderer : SynchronizationContext, IEventLoop, ICancellable
    {
        static int pending;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action> ();
        readonly Thread thread;

        /// <param name="ran">Called after each task (the view takes the document's title then).</param>
        internal Renderer (Action ran)
        {
            thread = new Thread (() => {
                SetSynchronizationContext (this);
                foreach (var task in queue.GetConsumingEnumerable ()) {
                    try { task (); } catch (Exception e) { WebView.Log (e.ToString ()); }
                    ran ();
                    Interlocked.Decrement (ref pending);
                }
            }, 16 << 20) { IsBackground = true, Name = "WebView renderer" };
            thread.Start ();
        }

        /// <summary>True when no renderer of any view has a task waiting or running.</summary>
        internal static bool IsIdle => Volatile.Read (ref pending) == 0;

        void Add (Action task)
        {
            Interlocked.Increment (ref pending);
            queue.Add (task);
        }

        public override void Post (SendOrPostCallback d, object state) => Add (() => d (state));

        internal Task<T> Run<T> (Func<T> func)
        {
            var result = new TaskCompletionSource<T> ();
            Add (() => {
                try { result.SetResult (func ()); } catch (Exception e) { result.SetException (e); throw; }
            });
            return result.Task;
        }

        /// <summary>A script that the page inserts or parses here runs at once, as in a browser; other tasks
        /// (timers, focus changes, events of loads) wait their turn.</summary>
        ICancellable IEventLoop.Enqueue (Action<CancellationToken> action, TaskPriority priority)
        {
            if (priority == TaskPriority.Critical && Thread.CurrentThread == thread)
                action (CancellationToken.None);
            else
                Add (() => action (CancellationToken.None));
            return this;
        }

        void IEventLoop.Spin () { }

        void IEventLoop.CancelAll () { }

        bool ICancellable.IsCompleted => false;

        bool ICancellable.IsRunning => false;

        void ICancellable.Cancel () { }
    }

    /// <summary>Fetches for the view: the client's ShouldInterceptRequest first, then the output's Assets
    /// folder for file:///android_asset/, other files from disk, and the web through HttpClient (so through
    /// the standard proxy and certificate settings). Redirects and cookies are AngleSharp's loader's.</summary>
    sealed class Requester : BaseRequester
    {
        static readonly HttpClient http = new HttpClient (new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false });
        readonly WebView view;

        internal Requester (WebView view) => this.view = view;

        public override bool SupportsProtocol (string protocol) => protocol == "http" || protocol == "https" || protocol == "file";

        protected override async Task<IResponse> PerformRequestAsync (Request request, CancellationToken cancel)
        {
            var url = request.Address.Href;
            var intercepted = view.client.ShouldInterceptRequest (view, new WebResourceRequest (url));
            view.Ui (() => view.client.OnLoadResource (view, url));
            var response = new DefaultResponse { Address = request.Address, StatusCode = HttpStatusCode.OK };
            if (intercepted != null) {
                response.Content = intercepted.Data;
                response.Headers [HeaderNames.ContentType] = intercepted.MimeType + ";charset=" + intercepted.Encoding;
            } else if (request.Address.Scheme == "file") {
                var path = System.Uri.UnescapeDataString (request.Address.Path);
                path = path.StartsWith ("android_asset/") ? Path.Combine (AppContext.BaseDirectory, "Assets", path.Substring (14)) : "/" + path;
                if (File.Exists (path)) {
                    response.Content = File.OpenRead (path);
                    response.Headers [HeaderNames.ContentType] = MimeTypeNames.FromExtension (Path.GetExtension (path));
                } else
                    response.StatusCode = HttpStatusCode.NotFound;
            } else {
                var message = new HttpRequestMessage (new System.Net.Http.HttpMethod (request.Method.ToString ().ToUpperInvariant ()), url);
                if (request.Content != null && request.Method == AngleSharp.Io.HttpMethod.Post)
                    message.Content = new StreamContent (request.Content);
                foreach (var header in request.Headers.Where (h => h.Value != ""))
                    if (!message.Headers.TryAddWithoutValidation (header.Key, header.Value))
                        message.Content?.Headers.TryAddWithoutValidation (header.Key, header.Value);
                message.Headers.UserAgent.Clear ();
                message.Headers.TryAddWithoutValidation ("User-Agent", view.Settings.UserAgentString);
                HttpResponseMessage answer;
                try {
                    answer = await http.SendAsync (message, HttpCompletionOption.ResponseHeadersRead, cancel);
                } catch (HttpRequestException e) when (e.InnerException is AuthenticationException) {
                    WebView.Log (url + ": " + e.InnerException.Message);
                    view.Ui (() => view.client.OnReceivedSslError (view, new SslErrorHandler (), new SslError ()));
                    return null;
                } catch (HttpRequestException e) {
                    WebView.Log (url + ": " + e.Message);
                    return null;
                }
                response.StatusCode = answer.StatusCode;
                foreach (var header in answer.Headers.Concat (answer.Content.Headers))
                    response.Headers [header.Key] = string.Join (", ", header.Value);
                response.Content = await answer.Content.ReadAsStreamAsync ();
            }
            return response;
        }
    }

    /// <summary>A video's or audio's src is loaded as a browser would: AngleSharp takes it only when it is
    /// absolute (its Load resolves it against the page).</summary>
    sealed class MediaSources : IAttributeObserver
    {
        public void NotifyChange (IElement host, string name, string value)
        {
            if (name == AttributeNames.Src && value != null && host is IHtmlMediaElement media && new Url (value).IsRelative)
                media.Load ();
        }
    }

    /// <summary>A navigation a page starts (location.href, a link): the client's ShouldOverrideUrlLoading is
    /// asked on the UI thread and, unless it takes the URL, the view loads it as LoadUrl does. A frame's
    /// own navigation loads in that frame.</summary>
    sealed class Navigator : INavigationHandler
    {
        readonly WebView view;

        internal Navigator (WebView view) => this.view = view;

        public bool SupportsProtocol (string protocol) => protocol != "javascript";

        public async Task<IDocument> NavigateAsync (DocumentRequest request, CancellationToken cancel)
        {
            var url = request.Target.Href;
            var frame = (request.Source as IDocument ?? request.Source?.Owner)?.Context;
            if (frame != null && frame != view.context) {
                using (var response = await frame.GetService<IDocumentLoader> ().FetchAsync (request).Task)
                    return response == null ? null : await frame.OpenAsync (response, cancel);
            }
            if (!await view.OnUi (() => view.client.ShouldOverrideUrlLoading (view, new WebResourceRequest (url))))
                view.LoadUrl (url);
            return null;
        }
    }
}
