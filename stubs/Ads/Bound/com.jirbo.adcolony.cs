// Stand-in for the Java side of the AdColony mediation adapter bound in Com (package com.jirbo.adcolony):
// the popup flags and the Bundle built from them, and the zone list and zone choice read from the Bundles
// it is given. Nothing is sent anywhere.
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using com.google.ads.mediation.adcolony;

namespace com.jirbo.adcolony
{
    [Register ("com/jirbo/adcolony/AdColonyBundleBuilder")]
    public class AdColonyBundleBuilder
    {
        static bool showPrePopup, showPostPopup;

        public static void setShowPrePopup (bool showPrePopupValue) => showPrePopup = showPrePopupValue;

        public static void setShowPostPopup (bool showPostPopupValue) => showPostPopup = showPostPopupValue;

        public static Bundle build ()
        {
            var bundle = new Bundle ();
            bundle.PutBoolean ("showPrePopup", showPrePopup);
            bundle.PutBoolean ("showPostPopup", showPostPopup);
            return bundle;
        }
    }

    [Register ("com/jirbo/adcolony/BuildConfig")]
    public sealed class BuildConfig { }

    [Register ("com/jirbo/adcolony/AdColonyManager")]
    public class AdColonyManager
    {
        static AdColonyManager instance;

        public static AdColonyManager getInstance () => instance ??= new AdColonyManager ();

        /// <summary>The zones the server gave: "zone_ids" split at ',', else the single "zone_id".</summary>
        public List<object> parseZoneList (Bundle serverParams)
        {
            var ids = serverParams?.GetString (AdColonyAdapterUtils.KEY_ZONE_IDS) ?? serverParams?.GetString (AdColonyAdapterUtils.KEY_ZONE_ID) ?? "";
            return ids.Split (',').Select (z => z.Trim ()).Where (z => z.Length > 0).Distinct ().Cast<object> ().ToList ();
        }

        /// <summary>The zone the ad request names when the server's list has it, else the list's first zone.</summary>
        public string getZoneFromRequest (List<object> serverListOfZones, Bundle adRequestParams)
        {
            var requested = adRequestParams?.GetString (AdColonyAdapterUtils.KEY_ZONE_ID);
            if (serverListOfZones == null || serverListOfZones.Count == 0)
                return requested;
            return requested != null && serverListOfZones.Contains (requested) ? requested : (string) serverListOfZones [0];
        }
    }
}

namespace com.google.ads.mediation.adcolony
{
    [Register ("com/google/ads/mediation/adcolony/AdColonyAdapterUtils")]
    public class AdColonyAdapterUtils
    {
        public const string KEY_ZONE_ID = "zone_id";
        public const string KEY_ZONE_IDS = "zone_ids";
    }
}
