// Stand-in for Java.Util.Concurrent.CopyOnWriteArrayList and ConcurrentHashMap of Mono.Android: the
// collections the mediation binding (ComIronsourceMediationsdk) hands to the auction handler; nothing reads into them.
using System;
using Android.Runtime;

namespace Java.Util.Concurrent
{
    public class CopyOnWriteArrayList : Java.Lang.Object
    {
        public CopyOnWriteArrayList() { }

        protected CopyOnWriteArrayList(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ConcurrentHashMap : Java.Lang.Object
    {
        public ConcurrentHashMap() { }

        protected ConcurrentHashMap(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
