/*
 * Forwards three static calls to the Java class com/jirbo/adcolony/AdColonyBundleBuilder: two
 * boolean setters and a Build method that returns an Android Bundle. This wrapper stores nothing,
 * so any state linking the setters to Build is held on the Java class. Each call is found in the
 * _members cache by name and JNI signature.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jirbo.Adcolony
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyBundleBuilder']"
	[global::Android.Runtime.Register ("com/jirbo/adcolony/AdColonyBundleBuilder", DoNotGenerateAcw=true)]
	public class AdColonyBundleBuilder : global::Java.Lang.Object
	{
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/jirbo/adcolony/AdColonyBundleBuilder", typeof (AdColonyBundleBuilder));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object created elsewhere.
		/// </summary>
		protected AdColonyBundleBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyBundleBuilder']/constructor[@name='AdColonyBundleBuilder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AdColonyBundleBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			try {

				// Allocates an instance of the Java class that matches the runtime type, binds
				// this wrapper to it, then runs the ()V constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyBundleBuilder']/method[@name='build' and count(parameter)=0]"
		[Register ("build", "()Landroid/os/Bundle;", "")]
		public static unsafe Android.OS.Bundle Build ()
		{
			try {
				// The signature ()Landroid/os/Bundle; takes no arguments and returns a Bundle.
				// TransferLocalRef hands the local JNI reference to the returned wrapper, so the
				// reference does not outlive the call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("build.()Landroid/os/Bundle;", null);
				return Java.Lang.Object.GetObject<Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyBundleBuilder']/method[@name='setShowPostPopup' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setShowPostPopup", "(Z)V", "")]
		public static unsafe void SetShowPostPopup (bool showPostPopupValue)
		{
			try {
				// One stack slot holds the single boolean argument. JniArgumentValue turns it into
				// a JNI jboolean to match the Z in the (Z)V signature, which returns nothing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showPostPopupValue);
				_members.StaticMethods.InvokeVoidMethod ("setShowPostPopup.(Z)V", __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyBundleBuilder']/method[@name='setShowPrePopup' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setShowPrePopup", "(Z)V", "")]
		public static unsafe void SetShowPrePopup (bool showPrePopupValue)
		{
			try {
				// Uses the same one-slot pattern as SetShowPostPopup, aimed at setShowPrePopup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showPrePopupValue);
				_members.StaticMethods.InvokeVoidMethod ("setShowPrePopup.(Z)V", __args);
			} finally {
			}
		}
	}
}
