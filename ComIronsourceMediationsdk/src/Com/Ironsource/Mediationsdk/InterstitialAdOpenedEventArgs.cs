namespace Com.Ironsource.Mediationsdk {
    /// <summary>
    /// Holds the instance whose ad was opened.
    /// </summary>
    public class InterstitialAdOpenedEventArgs : System.EventArgs {
        private ProgIsSmash p0;
        public InterstitialAdOpenedEventArgs(ProgIsSmash p0) {
            this.p0 = p0;
        }
        public ProgIsSmash P0 {
            get {
                return p0;
            }
        }
    }
}
