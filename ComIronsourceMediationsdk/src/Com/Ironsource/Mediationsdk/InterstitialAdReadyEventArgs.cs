/*
 * Carries the two values of the ad-ready callback, a ProgIsSmash and a long, to subscribers; both
 * are fixed at construction and exposed read-only.
 */
namespace Com.Ironsource.Mediationsdk {
    public class InterstitialAdReadyEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        private long p1;
        public InterstitialAdReadyEventArgs(ProgIsSmash p0, long p1) {
            this.p0 = p0;
            this.p1 = p1;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
        public long P1 {
            get {
                return p1;
            }
        }
    }
}
