/*
 * Wraps the single ProgIsSmash from a show-succeeded callback, readable through the read-only P0
 * property.
 */
namespace Com.Ironsource.Mediationsdk {
    public class InterstitialAdShowSucceededEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        public InterstitialAdShowSucceededEventArgs(ProgIsSmash p0) {
            this.p0 = p0;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
    }
}
