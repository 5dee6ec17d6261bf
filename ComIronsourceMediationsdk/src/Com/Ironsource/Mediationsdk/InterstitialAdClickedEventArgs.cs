namespace Com.Ironsource.Mediationsdk {
    /// <summary>
    /// Holds the instance whose ad was clicked.
    /// </summary>
    public class InterstitialAdClickedEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        public InterstitialAdClickedEventArgs(ProgIsSmash p0) {
            this.p0 = p0;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
    }
}
