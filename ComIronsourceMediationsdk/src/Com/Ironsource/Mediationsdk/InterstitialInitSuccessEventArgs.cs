/*
 * Wraps the single ProgIsSmash from an init-success callback, readable through the read-only P0
 * property.
 */
namespace Com.Ironsource.Mediationsdk {
    public class InterstitialInitSuccessEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        public InterstitialInitSuccessEventArgs(ProgIsSmash p0) {
            this.p0 = p0;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
    }
}
