// Stand-in for the AdColony SDK's managed API that the app uses (Com.Adcolony.Sdk): configuration and
// interstitial requests, which are never filled: the listener hears OnRequestNotFilled, asynchronously.
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace Com.Adcolony.Sdk
{
    public static class AdColony
    {
        static AdColonyAppOptions options;
        static readonly HashSet<string> zones = new HashSet<string> ();

        public static bool Configure (Activity activity, AdColonyAppOptions appOptions, string appId, params string [] zoneIds)
        {
            if (activity == null || string.IsNullOrEmpty (appId))
                return false;
            options = appOptions;
            zones.UnionWith (zoneIds);
            return true;
        }

        /// <summary>False for a zone that was not configured; else the request is taken and goes unfilled.</summary>
        public static bool RequestInterstitial (string zoneId, AdColonyInterstitialListener listener)
        {
            if (!zones.Contains (zoneId) || listener == null)
                return false;
            var zone = new AdColonyZone (zoneId);
            var ui = SynchronizationContext.Current;
            if (ui != null)
                ui.Post (_ => listener.OnRequestNotFilled (zone), null);
            else
                Task.Run (() => listener.OnRequestNotFilled (zone));
            return true;
        }
    }

    public class AdColonyAppOptions : Java.Lang.Object
    {
        string gdprConsent;
        bool gdprRequired, keepScreenOn;

        public AdColonyAppOptions SetGDPRConsentString (string consent) { gdprConsent = consent; return this; }
        public AdColonyAppOptions SetGDPRRequired (bool required) { gdprRequired = required; return this; }
        public AdColonyAppOptions SetKeepScreenOn (bool keepOn) { keepScreenOn = keepOn; return this; }
    }

    /// <summary>A filled interstitial; no request is ever filled here, so none is ever made.</summary>
    public class AdColonyInterstitial : Java.Lang.Object
    {
        AdColonyInterstitial () { }

        public bool IsExpired { get; }

        public void Show () { }
    }

    public abstract class AdColonyInterstitialListener : Java.Lang.Object
    {
        public abstract void OnRequestFilled (AdColonyInterstitial ad);
        public virtual void OnOpened (AdColonyInterstitial ad) { }
        public virtual void OnClosed (AdColonyInterstitial ad) { }
        public virtual void OnExpiring (AdColonyInterstitial ad) { }
        public virtual void OnRequestNotFilled (AdColonyZone zone) { }
    }

    public class AdColonyZone : Java.Lang.Object
    {
        internal AdColonyZone (string zoneId) { ZoneID = zoneId; }

        public string ZoneID { get; }
    }
}
