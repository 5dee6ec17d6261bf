// Stand-in for the Google Mobile Ads SDK's managed API that the app uses (Android.Gms.Ads and the advertising
// ID client): interstitials that never load (the AdListener hears OnAdFailedToLoad with "no fill",
// asynchronously), and no advertising ID, as on a device without the ID provider.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        static string appId;
        static float appVolume = 1;

        public static void Initialize (Context context, string applicationCode) => appId = applicationCode;

        public static void SetAppVolume (float volume) =>
            appVolume = volume >= 0 && volume <= 1 ? volume : throw new ArgumentException ("SetAppVolume takes a volume from 0 to 1");
    }

    public class AdRequest : Java.Lang.Object
    {
        AdRequest () { }

        public class Builder : Java.Lang.Object
        {
            public AdRequest Build () => new AdRequest ();
        }
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed () { }
        public virtual void OnAdFailedToLoad (int errorCode) { }
        public virtual void OnAdLoaded () { }
    }

    /// <summary>A banner view; the app declares one and never places it.</summary>
    public class AdView : Java.Lang.Object { }

    public class InterstitialAd : Java.Lang.Object
    {
        /// <summary>The error code this stand-in gives for "no fill".</summary>
        const int NoFill = -1;

        readonly Context context;

        public InterstitialAd (Context context) { this.context = context; }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }

        /// <summary>True once an ad has loaded; none ever does here.</summary>
        public bool IsLoaded => false;

        public event EventHandler RewardedVideoStarted;
        public event EventHandler RewardedVideoAdOpened;
        public event EventHandler RewardedVideoAdClosed;
        public event EventHandler RewardedVideoCompleted;

        public void LoadAd (AdRequest request)
        {
            if (string.IsNullOrEmpty (AdUnitId))
                throw new InvalidOperationException ("LoadAd needs an AdUnitId");
            var listener = AdListener;
            var ui = SynchronizationContext.Current;
            if (listener == null)
                return;
            if (ui != null)
                ui.Post (_ => listener.OnAdFailedToLoad (NoFill), null);
            else
                Task.Run (() => listener.OnAdFailedToLoad (NoFill));
        }

        /// <summary>Shows the loaded ad; with none loaded there is nothing to show.</summary>
        public void Show () { }
    }
}

namespace Google.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        public static Info GetAdvertisingIdInfo (Context context) =>
            throw new InvalidOperationException ("there is no advertising ID here");

        public sealed class Info
        {
            Info () { }

            public string Id { get; }
        }
    }
}
