/*
 * Holds the error and the ProgIsSmash from an init-failure callback for subscribers; the
 * constructor stores them in order, and P0 and P1 return them unchanged.
 */
namespace Com.Ironsource.Mediationsdk {
    public class InterstitialInitFailedEventArgs : System.EventArgs {
        private Com.Ironsource.Mediationsdk.Logger.IronSourceError p0;
        private ProgIsSmash p1;
        public InterstitialInitFailedEventArgs(Com.Ironsource.Mediationsdk.Logger.IronSourceError p0, ProgIsSmash p1) {
            this.p0 = p0;
            this.p1 = p1;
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
    }
}
