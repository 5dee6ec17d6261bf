// Stand-in for the namespaces of the ad SDKs that the app names only in `using` lines. A namespace exists
// only with a type in it, so each holds one internal (unreachable) type; Com.AdColony.AdColonyLib has the
// AdColonyAdSize class named in a `using static` line.
namespace com.adcolony.sdk { internal static class Namespace { } }
namespace IronSourceSDK { internal static class Namespace { } }
namespace Com.AdColony.AdColonyLib { public static class AdColonyAdSize { } }
namespace Com.AdColony.AdColonyAdDetail { internal static class Namespace { } }
namespace Com.Ironsource.Adapters.Adcolony { internal static class Namespace { } }
namespace Com.Ironsource.Mediationsdk.Model { internal static class Namespace { } }
namespace Com.IronSource.Adqualitysdk.Sdk { internal static class Namespace { } }
namespace Com.Google.Android.Gms.Ads { internal static class Namespace { } }
namespace Com.Google.Android.Gms.Ads.Interstitial { internal static class Namespace { } }
namespace Com.Google.Android.Gms.Ads.Reward { internal static class Namespace { } }
namespace Com.Google.Android.Gms.Ads.Rewarded { internal static class Namespace { } }
namespace Com.Google.Android.Gms.Common.Apis { internal static class Namespace { } }
namespace Android.Gms.Ads.Formats { internal static class Namespace { } }
namespace Android.Gms.Ads.Initialization { internal static class Namespace { } }
namespace Android.Gms.Ads.Rewarded { internal static class Namespace { } }
namespace Android.Gms.Ads.Identifier { internal static class Namespace { } }
