// Stand-in for the Java side of the OMID manager bound in ComIronsourceMediationsdk (package com.ironsource.sdk.analytics.omid) and
// of the OMID Owner enum it uses: activation, one measurement session at a time opened from JSON options
// on a WebView, and its impressions counted. No measurement is sent anywhere.
using System;
using System.Text.Json;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using com.iab.omid.library.renritec.adsession;
using Org.Json;

namespace com.ironsource.sdk.analytics.omid
{
    [Register ("com/ironsource/sdk/analytics/omid/OMIDManager")]
    public class OMIDManager
    {
        public static bool activated;
        public static OMIDOptions session;
        public static WebView sessionWebView;
        public static int impressions;

        public static void activate (Context context) => activated = context != null ? true : throw new ArgumentNullException (nameof (context));

        public static void startSession (JSONObject options, WebView webView)
        {
            if (!activated)
                throw new InvalidOperationException ("OMID has not been activated");
            if (session != null)
                throw new InvalidOperationException ("an OMID session is already running");
            session = (OMIDOptions) OMIDOptions.createFromJSON (options);
            sessionWebView = webView ?? throw new ArgumentNullException (nameof (webView));
            impressions = 0;
        }

        public static void impressionOccurred () => impressions += session != null ? 1 : throw new InvalidOperationException ("no OMID session");

        public static void finishSession ()
        {
            if (session == null)
                throw new InvalidOperationException ("no OMID session");
            session = null;
            sessionWebView = null;
        }

        [Register ("com/ironsource/sdk/analytics/omid/OMIDManager$OMIDOptions")]
        public class OMIDOptions
        {
            public bool isolateVerificationScripts;
            public Owner impressionOwner;
            public Owner videoEventsOwner;
            public string customReferenceData = "";

            /// <summary>Reads the options object; impressionOwner is required, the other keys keep their defaults when absent.</summary>
            public static object createFromJSON (JSONObject options)
            {
                var json = JsonDocument.Parse (options.ToString ()).RootElement;
                string Text (string key) => json.TryGetProperty (key, out var v) ? v.GetString () : null;
                var r = new OMIDOptions { impressionOwner = Owner.valueOf (Text ("impressionOwner") ?? throw new ArgumentException ("Missing OMID impressionOwner")) };
                if (Text ("videoEventsOwner") is string video)
                    r.videoEventsOwner = Owner.valueOf (video);
                if (json.TryGetProperty ("isolateVerificationScripts", out var isolate))
                    r.isolateVerificationScripts = isolate.GetBoolean ();
                r.customReferenceData = Text ("customReferenceData") ?? r.customReferenceData;
                return r;
            }

            public override string ToString () =>
                $"impressionOwner={impressionOwner} videoEventsOwner={videoEventsOwner} isolateVerificationScripts={isolateVerificationScripts.ToString ().ToLowerInvariant ()} customReferenceData={customReferenceData}";
        }
    }
}

namespace com.iab.omid.library.renritec.adsession
{
    [Register ("com/iab/omid/library/renritec/adsession/Owner")]
    public sealed class Owner
    {
        public static readonly Owner NATIVE = new Owner ();

        Owner () { }

        /// <summary>
        /// Only NATIVE exists in this stub, so any other name throws; the Open Measurement SDK's
        /// Owner enum also has JAVASCRIPT and NONE.
        /// </summary>
        public static Owner valueOf (string name) => name == nameof (NATIVE) ? NATIVE : throw new ArgumentException ("unknown OMID owner: " + name);

        public override string ToString () => nameof (NATIVE);
    }
}
