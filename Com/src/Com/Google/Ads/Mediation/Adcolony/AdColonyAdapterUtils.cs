/*
 * Declares the Java-bound names of three string keys and wraps the Java class
 * com/google/ads/mediation/adcolony/AdColonyAdapterUtils. Every handle lookup and the no-argument
 * constructor reach the Java side through one shared static _members cache.
 */
using System;
using Android.Runtime;

namespace Com.Google.Ads.Mediation.Adcolony
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.mediation.adcolony']/class[@name='AdColonyAdapterUtils']"
	[global::Android.Runtime.Register ("com/google/ads/mediation/adcolony/AdColonyAdapterUtils", DoNotGenerateAcw=true)]
	public class AdColonyAdapterUtils : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.adcolony']/class[@name='AdColonyAdapterUtils']/field[@name='KEY_APP_ID']"
		[Register ("KEY_APP_ID")]
		public const string KeyAppId = "app_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.adcolony']/class[@name='AdColonyAdapterUtils']/field[@name='KEY_ZONE_ID']"
		[Register ("KEY_ZONE_ID")]
		public const string KeyZoneId = "zone_id";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.ads.mediation.adcolony']/class[@name='AdColonyAdapterUtils']/field[@name='KEY_ZONE_IDS']"
		[Register ("KEY_ZONE_IDS")]
		public const string KeyZoneIds = "zone_ids";

		/// <summary>
		/// Built from the adapter's own Java package path, com/google/ads/mediation/adcolony.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/google/ads/mediation/adcolony/AdColonyAdapterUtils", typeof (AdColonyAdapterUtils));
		/// <summary>
		/// Gets the Java class handle from the shared cache, so the class is not looked up by name
		/// each time.
		/// </summary>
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
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		protected AdColonyAdapterUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.ads.mediation.adcolony']/class[@name='AdColonyAdapterUtils']/constructor[@name='AdColonyAdapterUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AdColonyAdapterUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java peer was attached before this body ran, so a second
			// Java object is not created.
			if (Handle != IntPtr.Zero)
				return;
			try {

				// Passes GetType() rather than this class, so a managed subclass gets its own Java
				// class. SetHandle then takes over the local reference before FinishCreateInstance
				// runs the ()V constructor on it.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

			} finally {
			}
		}
	}
}
