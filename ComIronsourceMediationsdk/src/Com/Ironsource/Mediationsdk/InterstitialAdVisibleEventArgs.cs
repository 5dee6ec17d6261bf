/*
 * Wraps the single ProgIsSmash from an ad-visible callback, readable through the read-only P0
 * property.
 */
namespace Com.Ironsource.Mediationsdk {
    public class InterstitialAdVisibleEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        public InterstitialAdVisibleEventArgs(ProgIsSmash p0) {
            this.p0 = p0;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
    }
}
