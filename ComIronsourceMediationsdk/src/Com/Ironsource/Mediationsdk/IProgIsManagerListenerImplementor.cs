/*
 * Turns Java listener callbacks into .NET-style events. The constructor creates a Java object
 * paired with this instance, Java calls the interface methods on it, and each method forwards to
 * its matching handler field, passing the stored sender and a new EventArgs that carries the
 * callback's arguments in order. The handler fields are public and set from outside; __IsEmpty
 * reports when none of them is set.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Ironsource.Mediationsdk {
    /// <summary>
    /// Gives the Java-side class name under which this object's Java counterpart is registered.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute ("mono/com/ironsource/mediationsdk/ProgIsManagerListenerImplementor")]
    internal sealed class IProgIsManagerListenerImplementor : global::Java.Lang.Object, global::Com.Ironsource.Mediationsdk.IProgIsManagerListener {


        /// <summary>
        /// Passed as the first argument to every handler; it is fixed in the constructor and never
        /// changed.
        /// </summary>
        object sender;
        /// <summary>
        /// One field per callback; a null field means no subscriber, and the matching callback then
        /// does nothing.
        /// </summary>
        public EventHandler<InterstitialAdClickedEventArgs> OnInterstitialAdClickedHandler;
        public EventHandler<InterstitialAdClosedEventArgs> OnInterstitialAdClosedHandler;
        public EventHandler<InterstitialAdLoadFailedEventArgs> OnInterstitialAdLoadFailedHandler;
        public EventHandler<InterstitialAdOpenedEventArgs> OnInterstitialAdOpenedHandler;
        public EventHandler<InterstitialAdReadyEventArgs> OnInterstitialAdReadyHandler;
        public EventHandler<InterstitialAdShowFailedEventArgs> OnInterstitialAdShowFailedHandler;
        public EventHandler<InterstitialAdShowSucceededEventArgs> OnInterstitialAdShowSucceededHandler;
        public EventHandler<InterstitialAdVisibleEventArgs> OnInterstitialAdVisibleHandler;
        public EventHandler<InterstitialInitFailedEventArgs> OnInterstitialInitFailedHandler;
        public EventHandler<InterstitialInitSuccessEventArgs> OnInterstitialInitSuccessHandler;

        /// <summary>
        /// StartCreateInstance makes the Java object with its no-argument constructor signature,
        /// and TransferLocalRef hands that local reference to the base, which then owns it;
        /// FinishCreateInstance must follow, once this wrapper holds the handle.
        /// </summary>
        public IProgIsManagerListenerImplementor (object sender) :
            base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/ironsource/mediationsdk/ProgIsManagerListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance (this.Handle, "()V");
            this.sender = sender;
        }

        public void OnInterstitialAdClicked (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0)
        {
            // Copying the field to a local first means a handler cleared by another thread between
            // the null check and the call cannot cause a null invocation.
            var __h = OnInterstitialAdClickedHandler;
            if (__h != null)
                __h (sender, new InterstitialAdClickedEventArgs (p0));
        }

        public void OnInterstitialAdClosed (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0)
        {
            var __h = OnInterstitialAdClosedHandler;
            if (__h != null)
                __h (sender, new InterstitialAdClosedEventArgs (p0));
        }

        /// <summary>
        /// All three callback values, including the long, are passed to the EventArgs unchanged and
        /// in their original order.
        /// </summary>
        public void OnInterstitialAdLoadFailed (global::Com.Ironsource.Mediationsdk.Logger.IronSourceError p0, global::Com.Ironsource.Mediationsdk.ProgIsSmash p1, long p2)
        {
            var __h = OnInterstitialAdLoadFailedHandler;
            if (__h != null)
                __h (sender, new InterstitialAdLoadFailedEventArgs (p0, p1, p2));
        }

        public void OnInterstitialAdOpened (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0)
        {
            var __h = OnInterstitialAdOpenedHandler;
            if (__h != null)
                __h (sender, new InterstitialAdOpenedEventArgs (p0));
        }

        public void OnInterstitialAdReady (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0, long p1)
        {
            var __h = OnInterstitialAdReadyHandler;
            if (__h != null)
                __h (sender, new InterstitialAdReadyEventArgs (p0, p1));
        }

        public void OnInterstitialAdShowFailed (global::Com.Ironsource.Mediationsdk.Logger.IronSourceError p0, global::Com.Ironsource.Mediationsdk.ProgIsSmash p1)
        {
            var __h = OnInterstitialAdShowFailedHandler;
            if (__h != null)
                __h (sender, new InterstitialAdShowFailedEventArgs (p0, p1));
        }

        public void OnInterstitialAdShowSucceeded (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0)
        {
            var __h = OnInterstitialAdShowSucceededHandler;
            if (__h != null)
                __h (sender, new InterstitialAdShowSucceededEventArgs (p0));
        }

        public void OnInterstitialAdVisible (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0)
        {
            var __h = OnInterstitialAdVisibleHandler;
            if (__h != null)
                __h (sender, new InterstitialAdVisibleEventArgs (p0));
        }

        public void OnInterstitialInitFailed (global::Com.Ironsource.Mediationsdk.Logger.IronSourceError p0, global::Com.Ironsource.Mediationsdk.ProgIsSmash p1)
        {
            var __h = OnInterstitialInitFailedHandler;
            if (__h != null)
                __h (sender, new InterstitialInitFailedEventArgs (p0, p1));
        }

        public void OnInterstitialInitSuccess (global::Com.Ironsource.Mediationsdk.ProgIsSmash p0)
        {
            var __h = OnInterstitialInitSuccessHandler;
            if (__h != null)
                __h (sender, new InterstitialInitSuccessEventArgs (p0));
        }

        /// <summary>
        /// True only when all ten handler fields are null; value itself must not be null, or the
        /// first field access throws.
        /// </summary>
        internal static bool __IsEmpty (IProgIsManagerListenerImplementor value)
        {
            return value.OnInterstitialAdClickedHandler == null && value.OnInterstitialAdClosedHandler == null && value.OnInterstitialAdLoadFailedHandler == null && value.OnInterstitialAdOpenedHandler == null && value.OnInterstitialAdReadyHandler == null && value.OnInterstitialAdShowFailedHandler == null && value.OnInterstitialAdShowSucceededHandler == null && value.OnInterstitialAdVisibleHandler == null && value.OnInterstitialInitFailedHandler == null && value.OnInterstitialInitSuccessHandler == null;
        }

    }

}
