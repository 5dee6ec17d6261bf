// Stand-in for the Java side of the mediation SDK's auction classes bound in ComIronsourceMediationsdk (package
// com.ironsource.mediationsdk): the handler keeps each auction request and report it is given; no
// auction server is reached.
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Java.Util.Concurrent;

namespace com.ironsource.mediationsdk
{
    [Register ("com/ironsource/mediationsdk/AuctionHandler")]
    public class AuctionHandler
    {
        public Context context;
        public Dictionary<object, object> bidders;
        public List<object> nonBidders;
        public int sessionDepth;
        public CopyOnWriteArrayList lostWaterfall;
        public ConcurrentHashMap lostServerData;
        public AuctionResponseItem winner;
        public readonly List<AuctionResponseItem> impressions = new List<AuctionResponseItem> ();
        public readonly List<AuctionResponseItem> loadSuccesses = new List<AuctionResponseItem> ();

        public void executeAuction (Context context, Dictionary<object, object> bidders, List<object> nonBidders, int sessionDepth)
        {
            this.context = context;
            this.bidders = bidders;
            this.nonBidders = nonBidders;
            this.sessionDepth = sessionDepth;
        }

        public void reportAuctionLose (CopyOnWriteArrayList waterfall, ConcurrentHashMap waterfallServerData, AuctionResponseItem winnerInstance)
        {
            lostWaterfall = waterfall;
            lostServerData = waterfallServerData;
            winner = winnerInstance;
        }

        public void reportImpression (AuctionResponseItem responseItem) => impressions.Add (responseItem);

        public void reportLoadSuccess (AuctionResponseItem responseItem) => loadSuccesses.Add (responseItem);
    }

    [Register ("com/ironsource/mediationsdk/AuctionResponseItem")]
    public class AuctionResponseItem
    {
        public readonly string instanceName;

        public AuctionResponseItem (string instanceName) { this.instanceName = instanceName; }

        public override string ToString () => instanceName;
    }
}
