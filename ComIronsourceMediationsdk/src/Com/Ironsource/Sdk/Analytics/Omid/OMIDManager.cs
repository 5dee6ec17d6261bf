/*
 * Exposes a Java class that manages measurement sessions, and its nested options class, to C#
 * through JNI. Each member looks up the Java field or method by name and JNI signature through a
 * shared static `_members` table, converts managed arguments to JNI handles, makes the call and
 * wraps any returned reference as a managed object. The Java class holds the session state, so
 * StartSession, ImpressionOccurred and FinishSession act on it statically. OMIDOptions is either
 * built empty and filled through its field properties, or produced from JSON by CreateFromJSON.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ironsource.Sdk.Analytics.Omid {
	
	[global::Android.Runtime.RegisterAttribute ("com/ironsource/sdk/analytics/omid/OMIDManager", DoNotGenerateAcw=true)]
	public class OMIDManager : global::Java.Lang.Object {
		
		/// <summary>
		/// These are C# constants, so their values are copied into calling code at build time and
		/// are not read from the Java class at run time.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("OMID_PARTNER_NAME")]
		public const string OmidPartnerName = "Renritec";
		
		[global::Android.Runtime.RegisterAttribute ("OMID_PARTNER_NAME_PROPERTY_NAME")]
		public const string OmidPartnerNamePropertyName = "omidPartnerName";
		
		[global::Android.Runtime.RegisterAttribute ("OMID_PARTNER_VERSION")]
		public const string OmidPartnerVersion = "6";
		
		[global::Android.Runtime.RegisterAttribute ("OMID_PARTNER_VERSION_PROPERTY_NAME")]
		public const string OmidPartnerVersionPropertyName = "omidPartnerVersion";
		
		[global::Android.Runtime.RegisterAttribute ("OMID_VERSION_PROPERTY_NAME")]
		public const string OmidVersionPropertyName = "omidVersion";
		
		/// <summary>
		/// Gives the JNI class handle of the Java class that `_members` resolved.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
		/// managed type this binding maps, so it can tell this type apart from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; `transfer` says whether this wrapper takes over
		/// the JNI reference it is given.
		/// </summary>
		protected OMIDManager (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every field and method lookup in this class goes through this table, keyed by the JNI
		/// class name, so that string has to match the Java class exactly.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/ironsource/sdk/analytics/omid/OMIDManager", typeof (OMIDManager));

		[global::Android.Runtime.Register ("com/ironsource/sdk/analytics/omid/OMIDManager$OMIDOptions", DoNotGenerateAcw=true)]
		public class OMIDOptions : global::Java.Lang.Object {
			
			[global::Android.Runtime.RegisterAttribute ("customReferenceData")]
			public string CustomReferenceData {
				// Reads the Java string field and hands the local reference over so that it is
				// released after conversion to a .NET string.
				get { return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("customReferenceData.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
				set {
					// Creates a local Java string, stores it in the field, then deletes the local
					// reference in `finally`; the field keeps its own reference, so the string
					// stays reachable after the delete.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						JniObjectReference native__members_customReferenceData = new JniObjectReference (native_value, JniObjectReferenceType.Local);
						_members.InstanceFields.SetValue ("customReferenceData.Ljava/lang/String;", this, native__members_customReferenceData);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			
			[global::Android.Runtime.RegisterAttribute ("impressionOwner")]
			public global::Com.Iab.Omid.Library.Renritec.Adsession.Owner ImpressionOwner {
				get {
					const string __id = "impressionOwner.Lcom/iab/omid/library/renritec/adsession/Owner;";
					// Returns the managed wrapper for the Owner object that the field currently
					// holds.
					return GetObject<Com.Iab.Omid.Library.Renritec.Adsession.Owner> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "impressionOwner.Lcom/iab/omid/library/renritec/adsession/Owner;";
					// The write follows the same pattern as CustomReferenceData: make a local
					// handle, set the field, and always free the local handle, even if the set
					// throws.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JniObjectReference native__members_impressionOwner = new JniObjectReference (native_value, JniObjectReferenceType.Local);
						_members.InstanceFields.SetValue (__id, this, native__members_impressionOwner);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			
			[global::Android.Runtime.RegisterAttribute ("isolateVerificationScripts")]
			public bool IsolateVerificationScripts {
				get {
					// "Z" is the JNI signature for boolean, so the value is passed directly
					// without any reference to manage.
					const string __id = "isolateVerificationScripts.Z";
					bool __rm = _members.InstanceFields.GetBooleanValue (__id, this);
					return __rm;
				}
				set {
					const string __id = "isolateVerificationScripts.Z";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}
			
			[global::Android.Runtime.RegisterAttribute ("videoEventsOwner")]
			public global::Com.Iab.Omid.Library.Renritec.Adsession.Owner VideoEventsOwner {
				get {
					const string __id = "videoEventsOwner.Lcom/iab/omid/library/renritec/adsession/Owner;";
					return GetObject<Com.Iab.Omid.Library.Renritec.Adsession.Owner> (_members.InstanceFields.GetObjectValue (__id, this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "videoEventsOwner.Lcom/iab/omid/library/renritec/adsession/Owner;";
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JniObjectReference native__members_videoEventsOwner = new JniObjectReference (native_value, JniObjectReferenceType.Local);
						_members.InstanceFields.SetValue (__id, this, native__members_videoEventsOwner);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			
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

			protected OMIDOptions (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			internal static readonly global::Java.Interop.JniPeerMembers _members =  new XAPeerMembers ("com/ironsource/sdk/analytics/omid/OMIDManager$OMIDOptions", typeof (OMIDOptions));

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe OMIDOptions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If the base constructor has already bound this object to a Java instance, no
				// second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				const string __id = "()V";
				
				try {
					JniObjectReference o;
					// Passing the runtime type lets a managed subclass create its own Java peer.
					// SetHandle must take the new reference before FinishCreateInstance runs the
					// Java constructor on it.
					o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			[global::Android.Runtime.Register ("createFromJSON", "(Lorg/json/JSONObject;)Ljava/lang/Object;", "")]
			public static unsafe Java.Lang.Object CreateFromJSON (global::Org.Json.JSONObject options)
			{
				const string __id = "createFromJSON.(Lorg/json/JSONObject;)Ljava/lang/Object;";
				try {
					// The single argument goes on the stack. A null `options` is passed as handle
					// zero, which Java receives as null.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((options == null) ? IntPtr.Zero : options.Handle);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// The result comes back typed only as Java.Lang.Object, so callers have to
					// cast it to the type they expect.
					return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the managed wrapper alive until the native call returns, so its handle
					// cannot be collected while Java still uses it.
					GC.KeepAlive (options);
				}
			}

		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe OMIDManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			
			try {
				JniObjectReference o;
				// This constructor follows the same two-step creation as OMIDOptions: create the
				// Java instance, take over its handle, then run the Java constructor.
				o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("activate", "(Landroid/content/Context;)V", "")]
		public static unsafe void Activate (global::Android.Content.Context context)
		{
			const string __id = "activate.(Landroid/content/Context;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as null; this code does not reject it.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : context.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[global::Android.Runtime.Register ("finishSession", "()V", "")]
		public static unsafe void FinishSession ()
		{
			const string __id = "finishSession.()V";
			try {
				// The method takes no parameters, so no argument buffer is allocated and null is
				// passed.
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("impressionOccurred", "()V", "")]
		public static unsafe void ImpressionOccurred ()
		{
			const string __id = "impressionOccurred.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("startSession", "(Lorg/json/JSONObject;Landroid/webkit/WebView;)V", "")]
		public static unsafe void StartSession (global::Org.Json.JSONObject options, global::Android.Webkit.WebView webView)
		{
			const string __id = "startSession.(Lorg/json/JSONObject;Landroid/webkit/WebView;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The argument slots follow the JNI signature order: the options JSON first, then
				// the WebView.
				__args [0] = new JniArgumentValue ((options == null) ? IntPtr.Zero : options.Handle);
				__args [1] = new JniArgumentValue ((webView == null) ? IntPtr.Zero : webView.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Both wrappers are kept alive until the call has finished using their handles.
				GC.KeepAlive (options);
				GC.KeepAlive (webView);
			}
		}

	}
}
