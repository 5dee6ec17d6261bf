// Example: calls the public calls of Com and ComIronsourceMediationsdk, which reach the Java side of
// their classes through the JNI stand-in, and prints what comes back.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Com.Google.Ads.Mediation.Adcolony;
using Com.Iab.Omid.Library.Renritec.Adsession;
using Com.Jirbo.Adcolony;
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Metadata;
using Com.Ironsource.Sdk.Analytics.Omid;
using Java.Interop;
using Java.Util.Concurrent;
using Org.Json;
using Types = Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes;

// Renders null as the word null, an empty string as quotes marked (valid), and anything else in
// quotes, so the outcomes of the validity checks below stay distinct; Show("x") prints "x" with
// its quotes.
static string Show (string s) => s == null ? "null" : s == "" ? "\"\" (valid)" : "\"" + s + "\"";

Console.WriteLine ("== Com: AdColony adapter ==");
// The two popup setters are static and run before Build, so the bundle printed next can be
// compared with the values set here, true and false.
AdColonyBundleBuilder.SetShowPrePopup (true);
AdColonyBundleBuilder.SetShowPostPopup (false);
var built = AdColonyBundleBuilder.Build ();
Console.WriteLine ($"AdColonyBundleBuilder.Build(): showPrePopup={built.GetBoolean ("showPrePopup")} showPostPopup={built.GetBoolean ("showPostPopup")}");
Console.WriteLine ($"new AdColonyBundleBuilder(): {new AdColonyBundleBuilder ()}");
var serverParams = new Bundle ();
// The zone list mixes a comma followed by a space with a bare comma, so the printout shows how
// ParseZoneList splits and trims each entry.
serverParams.PutString (AdColonyAdapterUtils.KeyZoneIds, "vz-main, vz-pause,vz-end");
var zones = AdColonyManager.Instance.ParseZoneList (serverParams);
Console.WriteLine ($"AdColonyManager.Instance.ParseZoneList({AdColonyAdapterUtils.KeyZoneIds}=\"vz-main, vz-pause,vz-end\"): [{string.Join (", ", zones)}]");
var requestParams = new Bundle ();
requestParams.PutString (AdColonyAdapterUtils.KeyZoneId, "vz-pause");
Console.WriteLine ($"AdColonyManager.Instance.GetZoneFromRequest(zones, {AdColonyAdapterUtils.KeyZoneId}=vz-pause): {AdColonyManager.Instance.GetZoneFromRequest (zones, requestParams)}");
// An empty Bundle carries no zone key, so this covers a request that names no zone.
Console.WriteLine ($"AdColonyManager.Instance.GetZoneFromRequest(zones, no zone asked): {AdColonyManager.Instance.GetZoneFromRequest (zones, new Bundle ())}");
Console.WriteLine ($"new AdColonyAdapterUtils(): {new AdColonyAdapterUtils ()}; keys {AdColonyAdapterUtils.KeyAppId}, {AdColonyAdapterUtils.KeyZoneId}, {AdColonyAdapterUtils.KeyZoneIds}");
Console.WriteLine ($"new BuildConfig(): {new BuildConfig ()}; {BuildConfig.LibraryPackageName} {BuildConfig.VersionName} ({BuildConfig.VersionCode}) {BuildConfig.BuildType} debug={BuildConfig.Debug}");

Console.WriteLine ("== ComIronsourceMediationsdk ==");
// The value type is passed explicitly here, while the MetaData built two lines below leaves it
// out, so the two printouts show which type the shorter constructor picks.
var ccpa = new MetaData (MetaDataConstants.MetaDataCcpaKey, "true", Types.MetaDataValueBoolean);
Console.WriteLine ($"new MetaData(do_not_sell, true, BOOLEAN): key={ccpa.MetaDataKey} value={ccpa.MetaDataValue} type={ccpa.MetaDataValueType}");
var plain = new MetaData ("user_group", "gold");
Console.WriteLine ($"new MetaData(user_group, gold): key={plain.MetaDataKey} value={plain.MetaDataValue} type={plain.MetaDataValueType}");
// The cast selects the object[] overload of string.Join, which joins each value through its
// ToString.
Console.WriteLine ($"MetaDataValueTypes.Values(): [{string.Join (", ", (object []) Types.Values ())}]");
Console.WriteLine ($"MetaDataValueTypes.ValueOf(\"META_DATA_VALUE_INT\") is MetaDataValueInt: {Types.ValueOf ("META_DATA_VALUE_INT") == Types.MetaDataValueInt}");
Console.WriteLine ($"MetaDataUtils.CheckMetaDataKeyValidity(\"do_not_sell\"): {Show (MetaDataUtils.CheckMetaDataKeyValidity ("do_not_sell"))}");
Console.WriteLine ($"MetaDataUtils.CheckMetaDataKeyValidity(\"\"): {Show (MetaDataUtils.CheckMetaDataKeyValidity (""))}");
Console.WriteLine ($"MetaDataUtils.CheckMetaDataValueValidity(\"\"): {Show (MetaDataUtils.CheckMetaDataValueValidity (""))}");
// The key has surrounding spaces and mixed case, and the value is upper case, so the printout
// shows what FormatMetaData normalizes and which type it settles on.
var formatted = MetaDataUtils.FormatMetaData (" Do_Not_Sell ", "TRUE");
Console.WriteLine ($"MetaDataUtils.FormatMetaData(\" Do_Not_Sell \", \"TRUE\"): {formatted.MetaDataKey}={formatted.MetaDataValue} ({formatted.MetaDataValueType})");
Console.WriteLine ($"MetaDataUtils.FormatValueForType(\" 42 \", INT): {Show (MetaDataUtils.FormatValueForType (" 42 ", Types.MetaDataValueInt))}");
Console.WriteLine ($"MetaDataUtils.GetCCPABooleanValue(\"true\"): {MetaDataUtils.GetCCPABooleanValue ("true")}");
Console.WriteLine ($"MetaDataUtils.GetValueTypeForKey(\"do_not_sell\"): {MetaDataUtils.GetValueTypeForKey ("do_not_sell")}");
Console.WriteLine ($"MetaDataUtils.IsKnownKey(\"user_group\"): {MetaDataUtils.IsKnownKey ("user_group")}");
// "maybe" is neither true nor false, so this prints the answer for a CCPA value outside that pair.
Console.WriteLine ($"MetaDataUtils.IsValidCCPAMetaData(\"do_not_sell\", \"maybe\"): {MetaDataUtils.IsValidCCPAMetaData ("do_not_sell", "maybe")}");

var context = new Android.Content.ContextWrapper ();
var json = new JSONObject ("{\"impressionOwner\":\"NATIVE\",\"isolateVerificationScripts\":true}");
// On the Java side, impressionOwner is required and is NATIVE here, and isolateVerificationScripts
// is read when present. videoEventsOwner and customReferenceData are absent from this JSON, so
// they keep their defaults. The call returns a plain object, which is why the cast is needed.
var options = (OMIDManager.OMIDOptions) OMIDManager.OMIDOptions.CreateFromJSON (json);
Console.WriteLine ($"OMIDOptions.CreateFromJSON: {options}");
// These setters write the Java-side fields through the binding, so reading them back on the next
// line checks the round trip.
options.CustomReferenceData = "ref-7";
options.VideoEventsOwner = Owner.Native;
Console.WriteLine ($"OMIDOptions fields set and read back: customReferenceData={options.CustomReferenceData} videoEventsOwner={options.VideoEventsOwner} impressionOwner={options.ImpressionOwner} isolateVerificationScripts={options.IsolateVerificationScripts}");
Console.WriteLine ($"new OMIDOptions(): {new OMIDManager.OMIDOptions ()}; new OMIDManager(): {new OMIDManager ()}");
// The Java side enforces this order. StartSession throws unless Activate ran with a non-null
// context, only one session may be open at a time, and ImpressionOccurred and FinishSession throw
// when no session is open.
OMIDManager.Activate (context);
// StartSession resets the impression count to zero, so the two calls below leave it at 2.
OMIDManager.StartSession (json, new Android.Webkit.WebView (context));
OMIDManager.ImpressionOccurred ();
OMIDManager.ImpressionOccurred ();
Console.WriteLine ($"OMIDManager Activate, StartSession, ImpressionOccurred x2: session impressions={com.ironsource.sdk.analytics.omid.OMIDManager.impressions}");
OMIDManager.FinishSession ();
// FinishSession clears the session and its WebView but keeps the impression count, so this line
// prints False.
Console.WriteLine ($"OMIDManager.FinishSession(): session open={com.ironsource.sdk.analytics.omid.OMIDManager.session != null}");

// The SDK hands the app its auction handler and response items as Java objects.
var javaHandler = new com.ironsource.mediationsdk.AuctionHandler ();
// Wraps a fresh reference to the Java-side handler in its managed peer. TransferLocalRef hands
// ownership of that reference to the wrapper, so it is not released here.
var handler = Java.Lang.Object.GetObject<AuctionHandler> (JavaVM.NewRef (javaHandler), JniHandleOwnership.TransferLocalRef);
var item = new AuctionResponseItem (JavaVM.NewRef (new com.ironsource.mediationsdk.AuctionResponseItem ("instance-1")), JniHandleOwnership.TransferLocalRef);
// executeAuction stores the bidder map, the non-bidder list and the depth 3 on the Java side. The
// next line prints those fields to show what crossed over.
handler.ExecuteAuction (context, new Dictionary<string, Java.Lang.Object> { ["bidder-a"] = item }, new List<string> { "network-b", "network-c" }, 3);
Console.WriteLine ($"AuctionHandler.ExecuteAuction: Java side got bidders [{string.Join (", ", javaHandler.bidders.Keys)}], non-bidders [{string.Join (", ", javaHandler.nonBidders)}], session depth {javaHandler.sessionDepth}");
handler.ReportLoadSuccess (item);
handler.ReportImpression (item);
// Empty concurrent collections serve as the lost waterfall and its server data. item is recorded
// as the winner, and a Java-side AuctionResponseItem prints as its instance name.
handler.ReportAuctionLose (new CopyOnWriteArrayList (), new ConcurrentHashMap (), item);
Console.WriteLine ($"AuctionHandler.ReportLoadSuccess/ReportImpression/ReportAuctionLose: load successes [{string.Join (", ", javaHandler.loadSuccesses)}], impressions [{string.Join (", ", javaHandler.impressions)}], winner {javaHandler.winner}");

// The listener implementor is internal: made here as the library makes it, then called from the Java side.
var implementorType = typeof (AuctionHandler).Assembly.GetType ("Com.Ironsource.Mediationsdk.IProgIsManagerListenerImplementor");
// GetType gives null when the name does not resolve, and CreateInstance then throws. When the type
// is found, CreateInstance needs a public constructor that accepts the one string argument.
var listener = (Java.Lang.Object) Activator.CreateInstance (implementorType, "ad-manager");
// Because the type is internal, the handler field is set by reflection rather than by subscribing
// to an event through a typed reference.
implementorType.GetField ("OnInterstitialAdReadyHandler").SetValue (listener, new EventHandler<InterstitialAdReadyEventArgs> ((sender, e) =>
    Console.WriteLine ($"IProgIsManagerListenerImplementor: InterstitialAdReady raised with sender={sender} instance={e.P0.InstanceName} p1={e.P1}")));
// The JNI signature declares one ProgIsSmash argument and a long (J) with a void result, so 1500
// is passed as 1500L to match. The call goes to onInterstitialAdReady on the Java-side target of
// the listener.
JavaVM.Call (JavaVM.Target (listener.Handle), "onInterstitialAdReady", "(Lcom/ironsource/mediationsdk/ProgIsSmash;J)V", new ProgIsSmash ("instance-1"), 1500L);
