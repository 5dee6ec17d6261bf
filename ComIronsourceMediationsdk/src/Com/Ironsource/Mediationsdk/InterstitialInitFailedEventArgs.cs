namespace Com.Lorvodor.Mediationsdk {
    /// <summary>
    /// Pairs the init error with the instance that failed, in Java callback argument order.
    /// </summary>
    public class InterstitialInitFailedEventArgs : System.EventArgs {
        private Com.Lorvodor.Mediationsdk.Logger.IronSourceError p0;
        private ProgIsSmash p1;
        public InterstitialInitFailedEventArgs(Com.Lorvodor.Mediationsdk.Logger.IronSourceError p0, ProgIsSmash p1) {
            this.p0 = p0;
            this.p1 = p1;
        }
        public Com.Lorvodor.Mediationsdk.Logger.IronSourceError P0 {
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
