// Stand-in for the managed types of the bound mediation SDK that ComIronsourceMediationsdk and the app use: the progressive
// interstitial listener interface (its methods registered with their Java names, so that a Java call on
// the listener's wrapper reaches the managed implementation), the smash (one ad network instance) and the
// error it reports.
using System;
using Android.Runtime;
using Com.Ironsource.Mediationsdk.Logger;

namespace Com.Ironsource.Mediationsdk
{
    [Register ("com/ironsource/mediationsdk/ProgIsManagerListener", DoNotGenerateAcw = true)]
    public interface IProgIsManagerListener
    {
        [Register ("onInterstitialAdClicked", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialAdClicked (ProgIsSmash p0);
        [Register ("onInterstitialAdClosed", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialAdClosed (ProgIsSmash p0);
        [Register ("onInterstitialAdLoadFailed", "(Lcom/ironsource/mediationsdk/logger/IronSourceError;Lcom/ironsource/mediationsdk/ProgIsSmash;J)V", "")]
        void OnInterstitialAdLoadFailed (IronSourceError p0, ProgIsSmash p1, long p2);
        [Register ("onInterstitialAdOpened", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialAdOpened (ProgIsSmash p0);
        [Register ("onInterstitialAdReady", "(Lcom/ironsource/mediationsdk/ProgIsSmash;J)V", "")]
        void OnInterstitialAdReady (ProgIsSmash p0, long p1);
        [Register ("onInterstitialAdShowFailed", "(Lcom/ironsource/mediationsdk/logger/IronSourceError;Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialAdShowFailed (IronSourceError p0, ProgIsSmash p1);
        [Register ("onInterstitialAdShowSucceeded", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialAdShowSucceeded (ProgIsSmash p0);
        [Register ("onInterstitialAdVisible", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialAdVisible (ProgIsSmash p0);
        [Register ("onInterstitialInitFailed", "(Lcom/ironsource/mediationsdk/logger/IronSourceError;Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialInitFailed (IronSourceError p0, ProgIsSmash p1);
        [Register ("onInterstitialInitSuccess", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", "")]
        void OnInterstitialInitSuccess (ProgIsSmash p0);
    }

    [Register ("com/ironsource/mediationsdk/ProgIsSmash", DoNotGenerateAcw = true)]
    public class ProgIsSmash : Java.Lang.Object
    {
        public ProgIsSmash (string instanceName) { InstanceName = instanceName; }

        public string InstanceName { get; }
    }

    /// <summary>The peer of an auction response item, made around the Java item the SDK hands over.</summary>
    [Register ("com/ironsource/mediationsdk/AuctionResponseItem", DoNotGenerateAcw = true)]
    public class AuctionResponseItem : Java.Lang.Object
    {
        public AuctionResponseItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }
}

namespace Com.Ironsource.Mediationsdk.Logger
{
    [Register ("com/ironsource/mediationsdk/logger/IronSourceError", DoNotGenerateAcw = true)]
    public class IronSourceError : Java.Lang.Object
    {
        public IronSourceError (int errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public int ErrorCode { get; }
        public string ErrorMessage { get; }
    }
}
