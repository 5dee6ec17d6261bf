// Tests of the two binding libraries (jobs L1 and L2) through the JNI stand-in.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Com.Google.Ads.Mediation.Adcolony;
using Com.Iab.Omid.Library.Renritec.Adsession;
using Com.Jirbo.Adcolony;
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Metadata;
using Com.Ironsource.Sdk.Analytics.Omid;
using Java.Interop;
using Java.Util.Concurrent;
using Org.Json;
using Xunit;
using Types = Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes;

namespace SymeLio.Tests
{
    /// <summary>
    /// Checks the generated C# bindings of the ad libraries against their Java side. Each test
    /// either calls a managed wrapper and then reads the fields the Java object recorded, or calls
    /// into Java and checks that a managed override or event handler was reached. JavaVM.NewRef
    /// hands a Java object to the bindings as a handle, and JavaVM.Target turns a handle back into
    /// its Java object, so assertions can compare identities on both sides. Several calls go to
    /// static members (AdColonyBundleBuilder, OMIDManager and its Java counterpart's impressions
    /// count), so they touch state shared across the whole run.
    /// </summary>
    public class BindingsTests
    {
        // Com's assembly uses no type of the ad stand-ins, so nothing else loads the Java side of its classes (on a
        // device it is in the APK): load it before a test calls Com.
        static BindingsTests () => System.Reflection.Assembly.Load ("AdSdks");

        /// <summary>
        /// Builds a one-entry Bundle that carries a string, in the shape the zone-parsing methods
        /// read their request parameters from.
        /// </summary>
        static Bundle BundleOf (string key, string value)
        {
            var b = new Bundle ();
            b.PutString (key, value);
            return b;
        }

        [Fact]
        public void L1_AdColonyAdapterCalls ()
        {
            // Both flags are set through static setters that Build reads, so they must be set
            // before Build; the two keys asserted below are the ones Build writes them under.
            AdColonyBundleBuilder.SetShowPrePopup (true);
            AdColonyBundleBuilder.SetShowPostPopup (false);
            var built = AdColonyBundleBuilder.Build ();
            Assert.True (built.GetBoolean ("showPrePopup"));
            Assert.False (built.GetBoolean ("showPostPopup"));

            var manager = AdColonyManager.Instance;
            // ParseZoneList splits the comma-separated KeyZoneIds value in order, so "z1,z2,z3"
            // gives three zones. GetZoneFromRequest then returns the zone that the request's
            // KeyZoneId names, here "z2".
            var zones = manager.ParseZoneList (BundleOf (AdColonyAdapterUtils.KeyZoneIds, "z1,z2,z3"));
            Assert.Equal (new [] { "z1", "z2", "z3" }, zones);
            Assert.Equal ("z2", manager.GetZoneFromRequest (zones, BundleOf (AdColonyAdapterUtils.KeyZoneId, "z2")));
        }

        [Fact]
        public void L2_MetaDataCalls ()
        {
            // Assert.Same requires the lookup by Java constant name to return the very instance
            // exposed as MetaDataValueInt, not an equal copy.
            Assert.Same (Types.MetaDataValueInt, Types.ValueOf ("META_DATA_VALUE_INT"));

            // Each validity check returns a non-empty string for empty input; valid input is not
            // checked here.
            Assert.NotEqual ("", MetaDataUtils.CheckMetaDataKeyValidity (""));
            Assert.NotEqual ("", MetaDataUtils.CheckMetaDataValueValidity (""));
            // For do_not_sell the key is kept and the value "TRUE" is lower-cased to "true";
            // comparing a tuple checks both fields in one assertion.
            var formatted = MetaDataUtils.FormatMetaData ("do_not_sell", "TRUE");
            Assert.Equal (("do_not_sell", "true"), (formatted.MetaDataKey, formatted.MetaDataValue));
            // For the int type the value is trimmed, so " 42 " becomes "42".
            Assert.Equal ("42", MetaDataUtils.FormatValueForType (" 42 ", Types.MetaDataValueInt));
            Assert.True (MetaDataUtils.GetCCPABooleanValue ("true"));
            // do_not_sell is typed as a boolean key, user_group is not a known key, and "false" is
            // accepted as a do_not_sell value.
            Assert.Same (Types.MetaDataValueBoolean, MetaDataUtils.GetValueTypeForKey ("do_not_sell"));
            Assert.False (MetaDataUtils.IsKnownKey ("user_group"));
            Assert.True (MetaDataUtils.IsValidCCPAMetaData ("do_not_sell", "false"));
        }

        [Fact]
        public void L2_OmidAndAuctionCalls ()
        {
            var context = new Android.Content.ContextWrapper ();
            // The JSON carries the three options CreateFromJSON reads; "NATIVE" must come back as
            // the Owner.Native instance.
            var json = new JSONObject ("{\"impressionOwner\":\"NATIVE\",\"isolateVerificationScripts\":true,\"customReferenceData\":\"r1\"}");
            // IsType both checks the returned type and casts it, so the property reads below run
            // on OMIDOptions.
            var options = Assert.IsType<OMIDManager.OMIDOptions> (OMIDManager.OMIDOptions.CreateFromJSON (json));
            Assert.True (options.IsolateVerificationScripts);
            Assert.Equal ("r1", options.CustomReferenceData);
            Assert.Same (Owner.Native, options.ImpressionOwner);

            // Activate and StartSession must come first: the impression is counted only inside the
            // session, and after FinishSession the same call throws InvalidOperationException.
            OMIDManager.Activate (context);
            OMIDManager.StartSession (json, new Android.Webkit.WebView (context));
            OMIDManager.ImpressionOccurred ();
            // The lower-case com.ironsource namespace is the Java-side class, whose static
            // impressions count shows that the one managed call reached it exactly once.
            Assert.Equal (1, com.ironsource.sdk.analytics.omid.OMIDManager.impressions);
            OMIDManager.FinishSession ();
            Assert.Throws<InvalidOperationException> (() => OMIDManager.ImpressionOccurred ());

            // The Java handler is created first and then wrapped, so every call through handler
            // lands on javaHandler, whose public fields record the arguments. TransferLocalRef
            // hands the new handle's ownership to the wrapper.
            var javaHandler = new com.ironsource.mediationsdk.AuctionHandler ();
            var handler = Java.Lang.Object.GetObject<AuctionHandler> (JavaVM.NewRef (javaHandler), JniHandleOwnership.TransferLocalRef);
            var item = new AuctionResponseItem (JavaVM.NewRef (new com.ironsource.mediationsdk.AuctionResponseItem ("i1")), JniHandleOwnership.TransferLocalRef);
            // The managed dictionary, list and int are converted on the way to Java: the bidder
            // arrives as the Java object behind item, the list as plain object elements, and the
            // depth as 2.
            handler.ExecuteAuction (context, new Dictionary<string, Java.Lang.Object> { ["b1"] = item }, new List<string> { "n1" }, 2);
            Assert.Same (context, javaHandler.context);
            Assert.Same (JavaVM.Target (item.Handle), javaHandler.bidders ["b1"]);
            Assert.Equal (new object [] { "n1" }, javaHandler.nonBidders);
            Assert.Equal (2, javaHandler.sessionDepth);
            // Each report records its item. ReportAuctionLose also keeps the waterfall list it was
            // given and stores the item as the winner.
            handler.ReportImpression (item);
            handler.ReportLoadSuccess (item);
            var waterfall = new CopyOnWriteArrayList ();
            handler.ReportAuctionLose (waterfall, new ConcurrentHashMap (), item);
            // Assert.Single fails unless exactly one impression was recorded, and returns that one
            // for the instance-name check.
            Assert.Equal ("i1", Assert.Single (javaHandler.impressions).instanceName);
            Assert.Same (javaHandler.impressions [0], Assert.Single (javaHandler.loadSuccesses));
            Assert.Same (waterfall, javaHandler.lostWaterfall);
            Assert.Equal ("i1", javaHandler.winner.instanceName);
        }

        /// <summary>
        /// A managed subclass whose override puts "managed:" and the number of server zones before
        /// the base result. A string that comes back to Java therefore shows both that the call
        /// went through the override and that the base method still ran.
        /// </summary>
        class ZoneManager : AdColonyManager
        {
            /// <summary>
            /// Activation constructor: GetObject uses it to build this peer around a Java object
            /// that already exists.
            /// </summary>
            public ZoneManager (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

            public override string GetZoneFromRequest (IList<string> serverListOfZones, Bundle adRequestParams) =>
                "managed:" + serverListOfZones.Count + ":" + base.GetZoneFromRequest (serverListOfZones, adRequestParams);
        }

        [Fact]
        public void JavaSideCallReachesManagedOverride ()
        {
            // The Java manager exists before its peer; once GetObject binds a ZoneManager to it,
            // Java-side calls on java dispatch to the managed override.
            var java = new com.jirbo.adcolony.AdColonyManager ();
            var peer = Java.Lang.Object.GetObject<ZoneManager> (JavaVM.NewRef (java), JniHandleOwnership.TransferLocalRef);
            // JNI signature of getZoneFromRequest: an ArrayList and a Bundle in, a String out.
            // JavaVM.Call finds the method by this name and signature.
            const string sig = "(Ljava/util/ArrayList;Landroid/os/Bundle;)Ljava/lang/String;";
            var zones = new List<object> { "z1", "z2" };
            // Trace: two zones, the base picks z2 from the request, so the override returns
            // "managed:2:z2".
            Assert.Equal ("managed:2:z2", JavaVM.Call (java, "getZoneFromRequest", sig, zones, BundleOf (AdColonyAdapterUtils.KeyZoneId, "z2")));
            // parseZoneList is not overridden, so the Java call runs the base method. The bundle
            // carries only KeyZoneId "x", and the list comes back as that single zone.
            Assert.Equal (new object [] { "x" }, (List<object>) JavaVM.Call (java, "parseZoneList", "(Landroid/os/Bundle;)Ljava/util/ArrayList;", BundleOf (AdColonyAdapterUtils.KeyZoneId, "x")));
            // Looking up the peer's handle with DoNotTransfer returns the existing ZoneManager
            // peer rather than a new AdColonyManager wrapper, and leaves the handle's ownership
            // with the peer.
            Assert.Same (peer, Java.Lang.Object.GetObject<AdColonyManager> (peer.Handle, JniHandleOwnership.DoNotTransfer));
        }

        [Fact]
        public void ListenerImplementorRaisesHandlersWithStoredSender ()
        {
            // The implementor is reached by name through reflection. Its constructor takes the
            // sender object that is passed to every handler it raises.
            var type = typeof (AuctionHandler).Assembly.GetType ("Com.Ironsource.Mediationsdk.IProgIsManagerListenerImplementor");
            var sender = new object ();
            // Handlers are plain fields set by reflection. Each records whether the sender is the
            // stored one, then the event arguments P0, P1 and P2 in the Java method's parameter
            // order.
            var listener = (Java.Lang.Object) Activator.CreateInstance (type, sender);
            var seen = new List<string> ();
            type.GetField ("OnInterstitialAdClickedHandler").SetValue (listener,
                new EventHandler<InterstitialAdClickedEventArgs> ((s, e) => seen.Add ((s == sender) + " clicked " + e.P0.InstanceName)));
            type.GetField ("OnInterstitialAdLoadFailedHandler").SetValue (listener,
                new EventHandler<InterstitialAdLoadFailedEventArgs> ((s, e) => seen.Add ((s == sender) + " failed " + e.P0.ErrorCode + " " + e.P1.InstanceName + " " + e.P2)));
            // The calls go to the Java side of the listener, so they travel Java to managed code,
            // as the library would call them.
            var java = JavaVM.Target (listener.Handle);
            JavaVM.Call (java, "onInterstitialAdClicked", "(Lcom/ironsource/mediationsdk/ProgIsSmash;)V", new ProgIsSmash ("s1"));
            // Signature: an IronSourceError, a ProgIsSmash and a long; the long 30L comes back as
            // e.P2.
            JavaVM.Call (java, "onInterstitialAdLoadFailed", "(Lcom/ironsource/mediationsdk/logger/IronSourceError;Lcom/ironsource/mediationsdk/ProgIsSmash;J)V",
                new IronSourceError (7, "e7"), new ProgIsSmash ("s2"), 30L);
            ((IProgIsManagerListener) listener).OnInterstitialAdClosed (new ProgIsSmash ("s3"));
            // OnInterstitialAdClosed has no handler set: the call raises nothing and does not
            // throw, so only the two handled events are recorded.
            Assert.Equal (new [] { "True clicked s1", "True failed 7 s2 30" }, seen);
        }
    }
}
