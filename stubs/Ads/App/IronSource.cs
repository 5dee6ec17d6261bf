// Stand-in for the managed API of the IronSource mediation SDK that the app uses
// (Com.Ironsource.Mediationsdk.IronSource, Config.ConfigFile, Utils.IronSourceUtils, Sdk.IInterstitialListener).
// It never fills an ad: a load or show is answered, asynchronously, with "no fill" to the listener.
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Sdk;

namespace Com.Ironsource.Mediationsdk
{
    public static class IronSource
    {
        public enum AD_UNIT { Interstitial }

        /// <summary>The error codes this stand-in gives.</summary>
        const int NoFill = -1, NotInitialized = -2;
        static IInterstitialListener listener;
        static string appKey;
        static bool interstitialInitialized, paused;

        public static void SetInterstitialListener (IInterstitialListener interstitialListener) => listener = interstitialListener;

        public static void Init (Activity activity, string key, params AD_UNIT [] adUnits)
        {
            appKey = key;
            interstitialInitialized |= System.Array.IndexOf (adUnits, AD_UNIT.Interstitial) >= 0;
        }

        /// <summary>True once an interstitial has loaded; none ever does here.</summary>
        public static bool IsInterstitialReady => false;

        public static void LoadInterstitial () =>
            Post (l => l.OnInterstitialAdLoadFailed (interstitialInitialized ? new IronSourceError (NoFill, "no fill") : new IronSourceError (NotInitialized, "Init was not given AD_UNIT.Interstitial")));

        public static void ShowInterstitial () => Post (l => l.OnInterstitialAdShowFailed (new IronSourceError (NoFill, "no fill")));

        public static void OnResume (Activity activity) => paused = false;

        public static void OnPause (Activity activity) => paused = true;

        /// <summary>Calls the listener later, on the caller's UI thread when it has one.</summary>
        static void Post (System.Action<IInterstitialListener> call)
        {
            var l = listener;
            if (l == null)
                return;
            var ui = SynchronizationContext.Current;
            if (ui != null)
                ui.Post (_ => call (l), null);
            else
                Task.Run (() => call (l));
        }
    }
}

namespace Com.Ironsource.Mediationsdk.Sdk
{
    public interface IInterstitialListener
    {
        void OnInterstitialAdClicked ();
        void OnInterstitialAdClosed ();
        void OnInterstitialAdLoadFailed (IronSourceError p0);
        void OnInterstitialAdOpened ();
        void OnInterstitialAdReady ();
        void OnInterstitialAdShowFailed (IronSourceError p0);
        void OnInterstitialAdShowSucceeded ();
    }
}

namespace Com.Ironsource.Mediationsdk.Config
{
    public class ConfigFile
    {
        static readonly ConfigFile config = new ConfigFile ();
        string pluginType, pluginVersion, pluginFrameworkVersion;

        public static ConfigFile GetConfigFile () => config;

        public void SetPluginData (string pluginType, string pluginVersion, string pluginFrameworkVersion)
        {
            this.pluginType = pluginType;
            this.pluginVersion = pluginVersion;
            this.pluginFrameworkVersion = pluginFrameworkVersion;
        }
    }
}

namespace Com.Ironsource.Mediationsdk.Utils
{
    public static class IronSourceUtils
    {
        /// <summary>The version of this stand-in SDK.</summary>
        public static string SDKVersion => typeof (IronSourceUtils).Assembly.GetName ().Version.ToString ();
    }
}
