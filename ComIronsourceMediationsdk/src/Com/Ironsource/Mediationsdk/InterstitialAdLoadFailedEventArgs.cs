namespace Com.Ironsource.Mediationsdk {
    /// <summary>
    /// Holds the load error, the instance that failed and the long argument, in Java callback
    /// argument order.
    /// </summary>
    public class InterstitialAdLoadFailedEventArgs : System.EventArgs {
        private Com.Ironsource.Mediationsdk.Logger.IronSourceError p0;
        private ProgIsSmash p1;
        private long p2;
        public InterstitialAdLoadFailedEventArgs(Com.Ironsource.Mediationsdk.Logger.IronSourceError p0, ProgIsSmash p1, long p2) {
            this.p0 = p0;
            this.p1 = p1;
            this.p2 = p2;
        }
        public Com.Ironsource.Mediationsdk.Logger.IronSourceError P0 {
            get {
                return p0;
            }
        }
        public ProgIsSmash P1 {
            get {
                return p1;
            }
        }
        public long P2 {
            get {
                return p2;
            }
        }
    }
}
