/*
 * Wraps the Java class com/jirbo/adcolony/AdColonyManager, whose instance is fetched through the
 * static Instance property. It exposes two virtual methods that work on zone IDs: ParseZoneList
 * turns a server Bundle into a list of strings, and GetZoneFromRequest gets a zone string from
 * such a list and a request Bundle. Managed-to-Java calls go through the _members cache. For
 * managed subclasses, the static handler and n_ methods carry Java calls back into the C#
 * overrides and convert handles in the opposite direction.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jirbo.Adcolony
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyManager']"
	[global::Android.Runtime.Register ("com/jirbo/adcolony/AdColonyManager", DoNotGenerateAcw=true)]
	public class AdColonyManager : global::Java.Lang.Object
	{
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/jirbo/adcolony/AdColonyManager", typeof (AdColonyManager));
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
		/// Lets the runtime wrap the Java object returned by getInstance or passed in through
		/// callbacks.
		/// </summary>
		protected AdColonyManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyManager']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe Com.Jirbo.Adcolony.AdColonyManager Instance {
			[Register ("getInstance", "()Lcom/jirbo/adcolony/AdColonyManager;", "")]
			get {
				try {
					// Each read makes a fresh static JNI call; the property keeps no managed cache
					// of the instance.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/jirbo/adcolony/AdColonyManager;", null);
					return global::Java.Lang.Object.GetObject<Com.Jirbo.Adcolony.AdColonyManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyManager']/method[@name='getZoneFromRequest' and count(parameter)=2 and parameter[1][@type='java.util.ArrayList'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("getZoneFromRequest", "(Ljava/util/ArrayList;Landroid/os/Bundle;)Ljava/lang/String;", "GetGetZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_Handler")]
		public virtual unsafe string GetZoneFromRequest (System.Collections.Generic.IList<string>? serverListOfZones, global::Android.OS.Bundle? adRequestParams)
		{
			const string __id = "getZoneFromRequest.(Ljava/util/ArrayList;Landroid/os/Bundle;)Ljava/lang/String;";
			// Converts the managed list into a Java ArrayList local reference, because JNI cannot
			// take an IList directly. The finally block deletes this reference.
			IntPtr native_serverListOfZones = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (serverListOfZones);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_serverListOfZones);
				// A null Bundle is passed to Java as a null reference (IntPtr.Zero).
				__args [1] = new JniArgumentValue (adRequestParams == null ? IntPtr.Zero : adRequestParams.Handle);
				// The call is dispatched virtually on this object, so an override of
				// getZoneFromRequest is honoured.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the local ArrayList reference keeps local references from piling up
				// over repeated calls. The KeepAlive calls keep the managed arguments from being
				// collected, and their Java handles from being released, while Java is still using
				// them.
				JNIEnv.DeleteLocalRef (native_serverListOfZones);
				GC.KeepAlive (serverListOfZones);
				GC.KeepAlive (adRequestParams);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jirbo.adcolony']/class[@name='AdColonyManager']/method[@name='parseZoneList' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("parseZoneList", "(Landroid/os/Bundle;)Ljava/util/ArrayList;", "GetParseZoneList_Landroid_os_Bundle_Handler")]
		public virtual unsafe System.Collections.Generic.IList<string> ParseZoneList (global::Android.OS.Bundle serverParams)
		{
			const string __id = "parseZoneList.(Landroid/os/Bundle;)Ljava/util/ArrayList;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (serverParams == null ? IntPtr.Zero : serverParams.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Returns the Java ArrayList as an IList<string>, taking ownership of the local
				// reference.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (serverParams);
			}
		}

		/// <summary>
		/// Caches the delegate for the Java-to-managed getZoneFromRequest bridge; it is built on
		/// first request and reused afterwards.
		/// </summary>
		static Delegate cb_getZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on GetZoneFromRequest, so it is reached by that name
		/// rather than called directly, which is why the unused-member warning is silenced around
		/// it.
		/// </summary>
		static Delegate GetGetZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_Handler ()
		{
			if (cb_getZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_ == null)
				cb_getZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr> (n_GetZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_));
			return cb_getZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_;
		}

		/// <summary>
		/// Entry point when Java calls getZoneFromRequest on an object backed by a managed
		/// subclass. Each incoming handle is wrapped with DoNotTransfer because JNI still owns
		/// those references. The managed override then runs, and its string is returned to Java as
		/// a new Java string local reference.
		/// </summary>
		static IntPtr n_GetZoneFromRequest_Ljava_util_ArrayList_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serverListOfZones, IntPtr native_adRequestParams)
		{
			global::Com.Jirbo.Adcolony.AdColonyManager __this = global::Java.Lang.Object.GetObject<global::Com.Jirbo.Adcolony.AdColonyManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string?>? serverListOfZones = global::Android.Runtime.JavaList<string>.FromJniHandle (native_serverListOfZones, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle? adRequestParams = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_adRequestParams, JniHandleOwnership.DoNotTransfer);
			var __ret = JNIEnv.NewString (__this.GetZoneFromRequest (serverListOfZones!, adRequestParams));
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_parseZoneList_Landroid_os_Bundle_;
#pragma warning disable 0169
		/// <summary>
		/// Uses the same lazy caching as the getZoneFromRequest handler, here for the one-argument
		/// parseZoneList bridge.
		/// </summary>
		static Delegate GetParseZoneList_Landroid_os_Bundle_Handler ()
		{
			if (cb_parseZoneList_Landroid_os_Bundle_ == null)
				cb_parseZoneList_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_ParseZoneList_Landroid_os_Bundle_));
			return cb_parseZoneList_Landroid_os_Bundle_;
		}

		static IntPtr n_ParseZoneList_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serverParams)
		{
			global::Com.Jirbo.Adcolony.AdColonyManager __this = global::Java.Lang.Object.GetObject<global::Com.Jirbo.Adcolony.AdColonyManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Bundle serverParams = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_serverParams, JniHandleOwnership.DoNotTransfer);
			// Converts the managed result into a Java ArrayList local reference, which is what
			// Java receives.
			var __ret = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (__this.ParseZoneList (serverParams));
			return __ret;
		}
#pragma warning restore 0169

	}
}
