// Stand-in for Android.Webkit.WebView of Mono.Android: one browsing context of AngleSharp (DOM, CSS) with
// AngleSharp.Js (JavaScript) behind it. Pages, scripts and timers run on the view's own renderer thread;
// the client hears of loads on the UI thread. Nothing is drawn: the host reads the live DOM instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using AngleSharp;
using AngleSharp.Browser.Dom.Events;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using AngleSharp.Scripting;
using Java.Interop;
using Jint;
using Jint.Native;
using Jint.Runtime;

namespace Android.Webkit
{
    public class WebView : Android.Views.View
    {
        delegate object JsCall (params JsValue [] args);

        // What Java's String of the result is to the callback: its text.
        sealed class ScriptResult : Java.Lang.Object
        {
            readonly string json;

            internal ScriptResult (string json) => this.json = json;

            public override string ToString () => json;
        }

        readonly SynchronizationContext ui = SynchronizationContext.Current;
        readonly Android.OS.Looper looper = Android.OS.Looper.MainLooper;
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object> ();
        internal readonly Renderer renderer;
        internal WebViewClient client = new WebViewClient ();
        internal IBrowsingContext context;
        static int loads;
        JsScriptingService js;
        bool scripting;
        int navigation;
        string title;

        public WebView (Context context) : base (context)
        {
            Focusable = true;
            renderer = new Renderer (() => title = this.context?.Active?.Title);
        }

        public WebSettings Settings { get; } = new WebSettings ();

        public string Url { get; private set; }

        public string OriginalUrl { get; private set; }

        /// <summary>The document's title; a page without one shows its URL.</summary>
        public string Title => string.IsNullOrEmpty (title) ? Url : title;

        public static void SetWebContentsDebuggingEnabled (bool enabled) { }

        public virtual void SetWebViewClient (WebViewClient client) => this.client = client ?? new WebViewClient ();

        /// <summary>The object's [JavascriptInterface]/[Export] methods are window.name to the pages loaded from now on.</summary>
        public virtual void AddJavascriptInterface (Java.Lang.Object obj, string name) => renderer.Run (() => interfaces [name] = obj);

        public virtual void LoadUrl (string url)
        {
            if (url.StartsWith ("javascript:"))
                EvaluateJavascript (System.Uri.UnescapeDataString (url.Substring (11)), null);
            else if (url == "about:blank")
                Navigate (url, false, c => Task.FromResult<IResponse> (null));
            else
                Navigate (url, true, c => c.GetService<IDocumentLoader> ().FetchAsync (DocumentRequest.Get (new AngleSharp.Dom.Url (url))).Task);
        }

        public virtual void LoadData (string data, string mimeType, string encoding) => LoadDataWithBaseURL (null, data, mimeType, encoding, null);

        /// <summary>Opens the HTML at the base URL; the view's URL (and the client's) is the history URL, or about:blank.</summary>
        public virtual void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            var response = VirtualResponse.Create (r => r.Address (baseUrl ?? "about:blank").Content (data)
                .Header (HeaderNames.ContentType, mimeType + ";charset=" + encoding));
            Navigate (historyUrl ?? "about:blank", false, c => Task.FromResult (response));
        }

        /// <summary>Runs the script in the open document; the callback gets its value as JSON on the UI thread.</summary>
        public virtual void EvaluateJavascript (string script, IValueCallback resultCallback)
        {
            renderer.Run (() => {
                var json = Evaluate (script);
                if (resultCallback != null)
                    Ui (() => resultCallback.OnReceiveValue (new ScriptResult (json)));
                return json;
            });
        }

        /// <summary>For the host: the value of a script run in the open document (a call a page makes), as JSON.</summary>
        internal Task<string> EvaluateAsync (string script) => renderer.Run (() => Evaluate (script));

        /// <summary>For the host: the user taps the first element the CSS selector finds, as in a browser
        /// (focus, then click with its handlers and default action). False when there is none.</summary>
        internal Task<bool> TapAsync (string selector) => renderer.Run (() => {
            if (!(context?.Active?.QuerySelector (selector) is IHtmlElement element))
                return false;
            element.DoFocus ();
            // An inline handler of markup inserted through innerHTML was bound to the parser's own document:
            // setting it again binds it to the page's, as a browser's would be.
            if (element.GetAttribute ("onclick") is string code)
                element.SetAttribute ("onclick", code);
            element.DoClick ();
            return true;
        });

        /// <summary>For the host: writes the live DOM (outerHTML) to the file.</summary>
        internal Task DumpDomAsync (string path) => renderer.Run (() => {
            File.WriteAllText (path, context?.Active?.DocumentElement?.OuterHtml ?? "");
            return path;
        });

        /// <summary>For the host: true when no view loads a page or has script work waiting (timers not counted).</summary>
        internal static bool IsIdle => Renderer.IsIdle && Volatile.Read (ref loads) == 0;

        internal static void Log (string text) => Console.Error.WriteLine ("[webview] " + text);

        internal void Ui (Action action)
        {
            if (ui == null)
                action ();
            else
                ui.Post (_ => action (), null);
        }

        internal Task<T> OnUi<T> (Func<T> func)
        {
            var result = new TaskCompletionSource<T> ();
            Ui (() => {
                try { result.SetResult (func ()); } catch (Exception e) { result.SetException (e); }
            });
            return result.Task;
        }

        string Evaluate (string script)
        {
            var document = context?.Active;
            if (js == null || document == null)
                return "null";
            try {
                var source = "JSON.stringify((0,eval)(" + System.Text.Json.JsonSerializer.Serialize (script) + ")) ?? 'null'";
                return js.EvaluateScript (document, source, "text/javascript", null) as string ?? "null";
            } catch (Exception e) {
                Log ("Uncaught " + e.Message + " in " + (script.Length > 160 ? script.Substring (0, 160) + "..." : script));
                return "null";
            }
        }

        void Navigate (string url, bool fetched, Func<IBrowsingContext, Task<IResponse>> fetch)
        {
            var n = Interlocked.Increment (ref navigation);
            Interlocked.Increment (ref loads);
            renderer.Run (() => Load (n, url, fetched, fetch));
        }

        // A fetched page's URL becomes the one it was found at, after redirects.
        async Task Load (int n, string url, bool fetched, Func<IBrowsingContext, Task<IResponse>> fetch)
        {
            try {
                var browsing = Context ();
                OriginalUrl = Url = url;
                Ui (() => client.OnPageStarted (this, url, null));
                using (var response = await fetch (browsing)) {
                    if (n != navigation)
                        return;
                    var document = await browsing.OpenAsync (MediaPlayer.Document (response) ?? VirtualResponse.Create (r => r.Address (url)));
                    Url = fetched ? document.Url : url;
                    // AngleSharp leaves a media element's <source> children alone; a browser loads the first.
                    foreach (var media in document.QuerySelectorAll ("video:not([src]), audio:not([src])").OfType<IHtmlMediaElement> ())
                        if (!string.IsNullOrEmpty (media.CurrentSource))
                            media.Load ();
                    // AngleSharp.Js drops a script's assignment to a select's selectedIndex; the
                    // options' own selectedIndex takes it, as a browser's select does.
                    js?.EvaluateScript (document, "Object.defineProperty(HTMLSelectElement.prototype, 'selectedIndex', { get() { return this.options.selectedIndex; }, set(i) { this.options.selectedIndex = i; } })", "text/javascript", null);
                    // With no layout here, an element's box is its width and height as written (style, then
                    // attribute), or a browser's default for a frame (300 by 150).
                    js?.EvaluateScript (document, "['Width', 'Height'].forEach(function (d) { Object.defineProperty(HTMLElement.prototype, 'offset' + d, { get() { var p = d.toLowerCase();"
                        + " return parseFloat(this.style[p]) || parseFloat(this.getAttribute(p)) || (this.tagName == 'IFRAME' ? (d == 'Width' ? 300 : 150) : 0); } }); })", "text/javascript", null);
                }
            } catch (Exception e) {
                Log (url + ": " + e.Message);
            } finally {
                if (n == navigation)
                    Ui (() => client.OnPageFinished (this, Url));
                Interlocked.Decrement (ref loads);
            }
        }

        IBrowsingContext Context ()
        {
            if (context == null || scripting != Settings.JavaScriptEnabled) {
                scripting = Settings.JavaScriptEnabled;
                // WithJs gives one scripting service together with the observer that runs inline onclick/onload.
                var config = scripting ? Configuration.Default.WithCss ().WithJs () : Configuration.Default.WithCss ();
                js = config.Services.OfType<JsScriptingService> ().FirstOrDefault ();
                context = BrowsingContext.New (config.WithEventLoop (renderer).With (new Requester (this)).With (new MediaSources ()).With (new MediaPlayer (this))
                    .With (CookieManager.Instance).WithDefaultLoader (new LoaderOptions { IsResourceLoadingEnabled = true }).With (new Navigator (this)));
                context.AddEventListener (EventNames.Error, (s, e) => Log (context.Active?.Url + ": " + (e as TrackEvent)?.Error?.Message));
            }
            foreach (var i in interfaces)
                if (js != null)
                    js.External [i.Key] = Bridge (i.Value);
            return context;
        }

        // A JavaScript interface: each exported method by name, picked among its overloads by argument count.
        Dictionary<string, object> Bridge (object target)
        {
            var calls = new Dictionary<string, object> ();
            var methods = target.GetType ().GetMethods ()
                .Where (m => m.IsDefined (typeof (JavascriptInterfaceAttribute)) || m.IsDefined (typeof (ExportAttribute)));
            foreach (var named in methods.GroupBy (m => m.GetCustomAttribute<ExportAttribute> ()?.Name ?? m.Name))
                calls [named.Key] = (JsCall) ((params JsValue [] args) => {
                    var method = named.FirstOrDefault (m => m.GetParameters ().Length == args.Length)
                        ?? throw new JavaScriptException (new JsString ("Error: Method not found"));
                    title = context?.Active?.Title;
                    if (looper != null && looper.HasQuit)
                        return JsValue.Undefined;
                    try {
                        var result = method.Invoke (target, method.GetParameters ().Select ((p, i) => ToClr (args [i], p.ParameterType)).ToArray ());
                        return method.ReturnType == typeof (void) ? JsValue.Undefined : result;
                    } catch (TargetInvocationException e) {
                        Log (named.Key + ": " + e.InnerException);
                        throw new JavaScriptException (new JsString ("Error: Java exception was raised during method invocation"));
                    }
                });
            return calls;
        }

        static object ToClr (JsValue value, Type type)
        {
            if (type == typeof (string))
                return value.IsNull () || value.IsUndefined () ? null : value.ToString ();
            if (type == typeof (bool))
                return TypeConverter.ToBoolean (value);
            var number = TypeConverter.ToNumber (value);
            if (type == typeof (double) || type == typeof (float))
                return Convert.ChangeType (number, type);
            return Convert.ChangeType (double.IsNaN (number) ? 0 : Math.Truncate (number), type);
        }
    }
}
