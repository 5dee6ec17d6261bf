// Tests of the two binding libraries (jobs L1 and L2) through the JNI stand-in, and of the marshalling
// rules they rest on.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Com.Google.Ads.Mediation.Adcolony;
using Com.Iab.Omid.Library.Renritec.Adsession;
using Com.Jirbo.Adcolony;
using Com.Lorvodor.Mediationsdk;
using Com.Lorvodor.Mediationsdk.Logger;
using Com.Lorvodor.Mediationsdk.Metadata;
using Com.Lorvodor.Sdk.Analytics.Omid;
using Java.Interop;
using Java.Util.Concurrent;
using Org.Json;
using Xunit;
using Types = Com.Lorvodor.Mediationsdk.Metadata.MetaData.MetaDataValueTypes;

namespace SymeLio.Tests
{
    public class BindingsTests
    {
        static Bundle BundleOf (string key, string value)
        {
            var b = new Bundle ();
            b.PutString (key, value);
            return b;
        }

        [Fact]
        public void L1_AdColonyAdapterCalls ()
        {
            AdColonyBundleBuilder.SetShowPrePopup (true);
            AdColonyBundleBuilder.SetShowPostPopup (false);
            var built = AdColonyBundleBuilder.Build ();
            Assert.True (built.GetBoolean ("show_pre_popup"));
            Assert.False (built.GetBoolean ("show_post_popup"));
            AdColonyBundleBuilder.SetShowPostPopup (true);
            Assert.True (AdColonyBundleBuilder.Build ().GetBoolean ("show_post_popup"));

            var manager = AdColonyManager.Instance;
            Assert.Same (manager, AdColonyManager.Instance);
            var zones = manager.ParseZoneList (BundleOf (AdColonyAdapterUtils.KeyZoneIds, "z1; z2,z3"));
            Assert.Equal (new [] { "z1", "z2", "z3" }, zones);
            Assert.Equal ("z2", manager.GetZoneFromRequest (zones, BundleOf (AdColonyAdapterUtils.KeyZoneId, "z2")));
            Assert.Equal ("z1", manager.GetZoneFromRequest (zones, BundleOf (AdColonyAdapterUtils.KeyZoneId, "other")));
            Assert.Equal (new [] { "solo" }, manager.ParseZoneList (BundleOf (AdColonyAdapterUtils.KeyZoneId, "solo")));

            Assert.NotEqual (IntPtr.Zero, new AdColonyBundleBuilder ().Handle);
            Assert.IsType<com.jirbo.adcolony.BuildConfig> (JavaVM.Target (new BuildConfig ().Handle));
            Assert.IsType<com.google.ads.mediation.adcolony.AdColonyAdapterUtils> (JavaVM.Target (new AdColonyAdapterUtils ().Handle));
        }

        [Fact]
        public void L2_MetaDataCalls ()
        {
            var md = new MetaData ("do_not_sell", "true", Types.MetaDataValueBoolean);
            Assert.Equal (("do_not_sell", "true"), (md.MetaDataKey, md.MetaDataValue));
            Assert.Same (Types.MetaDataValueBoolean, md.MetaDataValueType);
            Assert.Same (Types.MetaDataValueString, new MetaData ("k", "v").MetaDataValueType);
            Assert.Equal (6, Types.Values ().Length);
            Assert.Same (Types.MetaDataValueInt, Types.ValueOf ("META_DATA_VALUE_INT"));
            Assert.Throws<ArgumentException> (() => Types.ValueOf ("int"));

            Assert.Equal ("", MetaDataUtils.CheckMetaDataKeyValidity ("do_not_sell"));
            Assert.NotEqual ("", MetaDataUtils.CheckMetaDataKeyValidity ("bad key!"));
            Assert.NotEqual ("", MetaDataUtils.CheckMetaDataValueValidity (""));
            var formatted = MetaDataUtils.FormatMetaData (" Do_Not_Sell ", "YES");
            Assert.Equal (("do_not_sell", "true"), (formatted.MetaDataKey, formatted.MetaDataValue));
            Assert.Null (MetaDataUtils.FormatMetaData ("do_not_sell", "maybe"));
            Assert.Equal ("42", MetaDataUtils.FormatValueForType (" 42 ", Types.MetaDataValueInt));
            Assert.Null (MetaDataUtils.FormatValueForType ("4.2", Types.MetaDataValueLong));
            Assert.True (MetaDataUtils.GetCCPABooleanValue ("yes"));
            Assert.Same (Types.MetaDataValueBoolean, MetaDataUtils.GetValueTypeForKey ("do_not_sell"));
            Assert.Same (Types.MetaDataValueString, MetaDataUtils.GetValueTypeForKey ("user_group"));
            Assert.False (MetaDataUtils.IsKnownKey ("user_group"));
            Assert.True (MetaDataUtils.IsValidCCPAMetaData ("do_not_sell", "false"));
            Assert.False (MetaDataUtils.IsValidCCPAMetaData ("do_not_sell", "maybe"));
        }

        [Fact]
        public void L2_OmidAndAuctionCalls ()
        {
            var context = new Android.Content.ContextWrapper ();
            var json = new JSONObject ("{\"impressionOwner\":\"native\",\"isolateVerificationScripts\":true,\"customReferenceData\":\"r1\"}");
            var options = Assert.IsType<OMIDManager.OMIDOptions> (OMIDManager.OMIDOptions.CreateFromJSON (json));
            Assert.True (options.IsolateVerificationScripts);
            Assert.Equal ("r1", options.CustomReferenceData);
            Assert.Same (Owner.Native, options.ImpressionOwner);
            options.CustomReferenceData = "r2";
            options.VideoEventsOwner = Owner.Native;
            options.IsolateVerificationScripts = false;
            Assert.Equal (("r2", false), (options.CustomReferenceData, options.IsolateVerificationScripts));
            Assert.Same (Owner.Native, options.VideoEventsOwner);

            OMIDManager.Activate (context);
            OMIDManager.StartSession (json, new Android.Webkit.WebView (context));
            OMIDManager.ImpressionOccurred ();
            Assert.Equal (1, com.lorvodor.sdk.analytics.omid.OMIDManager.impressions);
            OMIDManager.FinishSession ();
            Assert.Throws<InvalidOperationException> (() => OMIDManager.ImpressionOccurred ());

            var javaHandler = new com.ironsource.mediationsdk.AuctionHandler ();
            var handler = Java.Lang.Object.GetObject<AuctionHandler> (JavaVM.NewRef (javaHandler), JniHandleOwnership.TransferLocalRef);
            var item = new AuctionResponseItem (JavaVM.NewRef (new com.ironsource.mediationsdk.AuctionResponseItem ("i1")), JniHandleOwnership.TransferLocalRef);
            handler.ExecuteAuction (context, new Dictionary<string, Java.Lang.Object> { ["b1"] = item }, new List<string> { "n1" }, 2);
            Assert.Same (context, javaHandler.context);
            Assert.Same (JavaVM.Target (item.Handle), javaHandler.bidders ["b1"]);
            Assert.Equal (new object [] { "n1" }, javaHandler.nonBidders);
            Assert.Equal (2, javaHandler.sessionDepth);
            handler.ReportImpression (item);
            handler.ReportLoadSuccess (item);
            var waterfall = new CopyOnWriteArrayList ();
            handler.ReportAuctionLose (waterfall, new ConcurrentHashMap (), item);
            Assert.Equal ("i1", Assert.Single (javaHandler.impressions).instanceName);
            Assert.Same (javaHandler.impressions [0], Assert.Single (javaHandler.loadSuccesses));
            Assert.Same (waterfall, javaHandler.lostWaterfall);
            Assert.Equal ("i1", javaHandler.winner.instanceName);
        }

        [Fact]
        public void Marshalling_StringListAndBundleCrossTheBoundary ()
        {
            var h = JNIEnv.NewString ("héllo");
            Assert.Equal ("héllo", JNIEnv.GetString (h, JniHandleOwnership.DoNotTransfer));
            Assert.Equal ("héllo", JNIEnv.GetString (h, JniHandleOwnership.TransferLocalRef));
            Assert.Throws<ArgumentException> (() => JavaVM.Target (h));

            var listRef = JavaList<string>.ToLocalJniHandle (new List<string> { "a", "b" });
            var list = JavaList<string>.FromJniHandle (listRef, JniHandleOwnership.DoNotTransfer);
            list.Add ("c");
            list.Remove ("a");
            Assert.Equal (new object [] { "b", "c" }, (List<object>) JavaVM.Target (listRef));
            JNIEnv.DeleteLocalRef (listRef);

            var map = JavaDictionary<string, Java.Lang.Object>.FromJniHandle (JavaDictionary<string, Java.Lang.Object>.ToLocalJniHandle (new Dictionary<string, Java.Lang.Object> ()), JniHandleOwnership.TransferLocalRef);
            var bundle = new Bundle ();
            map ["bundle"] = bundle;
            Assert.Same (bundle, map ["bundle"]);
            Assert.Same (bundle, Java.Lang.Object.GetObject<Bundle> (JNIEnv.ToLocalJniHandle (bundle), JniHandleOwnership.TransferLocalRef));
            Assert.Null (map ["missing"]);
        }

        class ZoneManager : AdColonyManager
        {
            public ZoneManager (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

            public override string GetZoneFromRequest (IList<string> serverListOfZones, Bundle adRequestParams) =>
                "managed:" + serverListOfZones.Count + ":" + base.GetZoneFromRequest (serverListOfZones, adRequestParams);
        }

        [Fact]
        public void JavaSideCallReachesManagedOverride ()
        {
            var java = new com.jirbo.adcolony.AdColonyManager ();
            var peer = Java.Lang.Object.GetObject<ZoneManager> (JavaVM.NewRef (java), JniHandleOwnership.TransferLocalRef);
            const string sig = "(Ljava/util/ArrayList;Landroid/os/Bundle;)Ljava/lang/String;";
            var zones = new List<object> { "z1", "z2" };
            Assert.Equal ("managed:2:z2", JavaVM.Call (java, "getZoneFromRequest", sig, zones, BundleOf (AdColonyAdapterUtils.KeyZoneId, "z2")));
            Assert.Equal (new object [] { "x" }, (List<object>) JavaVM.Call (java, "parseZoneList", "(Landroid/os/Bundle;)Ljava/util/ArrayList;", BundleOf (AdColonyAdapterUtils.KeyZoneId, "x")));
            Assert.Same (peer, Java.Lang.Object.GetObject<AdColonyManager> (peer.Handle, JniHandleOwnership.DoNotTransfer));
        }

        [Fact]
        public void ListenerImplementorRaisesHandlersWithStoredSender ()
        {
            var type = typeof (AuctionHandler).Assembly.GetType ("Com.Lorvodor.Mediationsdk.IProgIsManagerListenerImplementor");
            var sender = new object ();
            var listener = (Java.Lang.Object) Activator.CreateInstance (type, sender);
            var seen = new List<string> ();
            type.GetField ("OnInterstitialAdClickedHandler").SetValue (listener,
                new EventHandler<InterstitialAdClickedEventArgs> ((s, e) => seen.Add ((s == sender) + " clicked " + e.P0.InstanceName)));
            type.GetField ("OnInterstitialAdLoadFailedHandler").SetValue (listener,
                new EventHandler<InterstitialAdLoadFailedEventArgs> ((s, e) => seen.Add ((s == sender) + " failed " + e.P0.ErrorCode + " " + e.P1.InstanceName + " " + e.P2)));
            var java = JavaVM.Target (listener.Handle);
            JavaVM.Call (java, "onInterstitialAdClicked", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", new ProgIsSmash ("s1"));
            JavaVM.Call (java, "onInterstitialAdLoadFailed", "(Lcom/ironsource/mediationsdk/logger/IronSourceError;Lcom/ironsource/mediationsdk/ProgIsSmash;J)V",
                new IronSourceError (509, "No ads to show"), new ProgIsSmash ("s2"), 30L);
            ((IProgIsManagerListener) listener).OnInterstitialAdClosed (new ProgIsSmash ("s3"));
            Assert.Equal (new [] { "True clicked s1", "True failed 509 s2 30" }, seen);
        }
    }
}
