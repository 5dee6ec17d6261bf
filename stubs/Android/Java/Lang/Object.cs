// Stand-in for Java.Lang.Object of Mono.Android: the managed peer of a Java object. A binding peer (made
// with the (IntPtr, JniHandleOwnership) constructor) reaches its Java object through Handle; any other
// object (the Android stand-ins, managed listeners) is its own Java object and gets a handle on first use.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));
        IntPtr handle;
        readonly bool peer;

        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            peer = true;
            if (handle != IntPtr.Zero)
                SetHandle (handle, transfer);
        }

        public IntPtr Handle {
            get {
                if (handle == IntPtr.Zero && !peer)
                    SetHandle (JavaVM.NewRef (this), JniHandleOwnership.TransferLocalRef);
                return handle;
            }
            protected set { handle = value; }
        }

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>Binds this peer to a Java object; with DoNotTransfer the caller keeps its reference and the
        /// peer takes one of its own.</summary>
        protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
        {
            handle = transfer == JniHandleOwnership.DoNotTransfer ? JavaVM.NewRef (JavaVM.Target (value)) : value;
            JavaVM.Bind (JavaVM.Target (handle), this);
        }

        public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            if (handle == IntPtr.Zero)
                return null;
            var r = (T) JavaVM.ToManaged (JavaVM.Target (handle), typeof (T));
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JavaVM.DeleteRef (handle);
            return r;
        }

        public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => GetObject<T> (handle, transfer);

        /// <summary>Java's toString() of the Java object behind a peer.</summary>
        public override string ToString ()
        {
            var target = peer && handle != IntPtr.Zero ? JavaVM.Target (handle) : null;
            return target == null ? base.ToString () : target.ToString ();
        }

        public virtual void Dispose()
        {
            if (handle == IntPtr.Zero)
                return;
            JavaVM.Unbind (JavaVM.Target (handle), this);
            JavaVM.DeleteRef (handle);
            handle = IntPtr.Zero;
        }
    }
}
