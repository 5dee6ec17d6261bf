// Stand-in for Com.Iab.Omid.Library.Renritec.Adsession.Owner of the bound OMID library: the peer of the
// Java enum naming who measures an event.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Iab.Omid.Library.Renritec.Adsession
{
    [Register ("com/iab/omid/library/renritec/adsession/Owner", DoNotGenerateAcw = true)]
    public sealed class Owner : Java.Lang.Enum
    {
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/renritec/adsession/Owner", typeof (Owner));

        internal Owner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

        [Register ("NATIVE")]
        public static Owner Native => GetObject<Owner> (_members.StaticFields.GetObjectValue ("NATIVE.Lcom/iab/omid/library/renritec/adsession/Owner;").Handle, JniHandleOwnership.TransferLocalRef);
    }
}
