/*
 * Mirrors the Java BuildConfig of the com.jirbo.adcolony library: string, bool and int constants
 * for its package, build type, debug flag, flavor and version, plus the peer plumbing for
 * com/jirbo/adcolony/BuildConfig. The constants are plain C# values, so reading them never crosses
 * into Java; only the constructor does.
 */
using System;
using Android.Runtime;

namespace Com.Jirbo.Adcolony
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("com/jirbo/adcolony/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Obsolete ("deprecated")]
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = "com.jirbo.adcolony";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = false;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = "";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = "com.jirbo.adcolony";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = 4010400;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = "4.1.4.0";

		/// <summary>
		/// Shared cache for the Java class handle and the method lookups used by the properties and
		/// the constructor below.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/jirbo/adcolony/BuildConfig", typeof (BuildConfig));
		/// <summary>
		/// Gets the Java class handle from the shared cache.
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
		/// Internal rather than protected because the class is sealed; the runtime uses it to wrap
		/// an existing Java object.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Creation is skipped if a Java peer is already attached.
			if (Handle != IntPtr.Zero)
				return;
			try {

				// Because the class is sealed, GetType() here is always this class. SetHandle
				// adopts the new local reference before the Java ()V constructor runs.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

			} finally {
			}
		}
	}
}
