namespace Com.Ironsource.Mediationsdk {
    /// <summary>
    /// Holds the instance whose ad was closed.
    /// </summary>
    public class InterstitialAdClosedEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        public InterstitialAdClosedEventArgs(ProgIsSmash p0) {
            this.p0 = p0;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
    }
}
