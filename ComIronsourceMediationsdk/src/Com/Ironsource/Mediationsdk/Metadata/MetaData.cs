/*
 * Exposes Java metadata classes to managed code over JNI. MetaData carries a key, a value and a
 * value type from its nested MetaDataValueTypes enum, MetaDataConstants holds string constants,
 * and MetaDataUtils forwards static checks and formatting calls. Each wrapper keeps a static
 * JniPeerMembers table bound to a JNI class path. Each call names a Java member by a
 * "name.descriptor" string, passes its arguments through a stack array and wraps the returned
 * local reference. Managed strings are copied into Java local references before a call and deleted
 * in finally blocks. Java callers of MetaData's getters reach managed overrides through the cached
 * n_ callbacks.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Ironsource.Mediationsdk.Metadata
{
	/// <summary>
	/// <para>The MetaData</para>
	/// </summary>
	[global::Android.Runtime.Register("com/ironsource/mediationsdk/metadata/MetaData", DoNotGenerateAcw = true)]
	public class MetaData : global::Java.Lang.Object
	{
		/// <summary>
		/// Binds this wrapper to its Java class by JNI path. Every field, method and constructor
		/// lookup in MetaData goes through this table, so the path must match the Java class
		/// exactly or each call fails to resolve.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/ironsource/mediationsdk/metadata/MetaData", typeof (MetaData));

		/// <summary>
		/// Raw JNI class handle taken from the same table; it hides the base member of the same
		/// name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's table, so its invoke helpers resolve
		/// members against MetaData rather than against java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base class the Java class handle and the
		/// managed type that this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, such as one returned from a Java call. The
		/// transfer argument states whether this wrapper takes over the reference or leaves it with
		/// the caller.
		/// </summary>
		protected MetaData (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// <para>the MetaDataValueTypes enum</para>
		/// </summary>
		[global::Android.Runtime.Register ("com/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes", DoNotGenerateAcw = true)]
		public sealed class MetaDataValueTypes : global::Java.Lang.Enum {

			/// <summary>
			/// <para>the option to provide a value type as boolean type</para>
			/// </summary>
			[global::Android.Runtime.Register ("META_DATA_VALUE_BOOLEAN")]
			public static MetaData.MetaDataValueTypes MetaDataValueBoolean {
				get {
					// Reads the Java static field on every access rather than caching it. Inside
					// this nested class, _members is the enum's own table. The text after the dot
					// is the field's JNI type descriptor, and it must match or the lookup fails.
					// TransferLocalRef lets the wrapper take over the returned local reference and
					// release it.
					return GetObject<MetaData.MetaDataValueTypes> (_members.StaticFields.GetObjectValue ("META_DATA_VALUE_BOOLEAN.Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// <para>the option to provide a value type as double type</para>
			/// </summary>
			[global::Android.Runtime.Register ("META_DATA_VALUE_DOUBLE")]
			public static MetaData.MetaDataValueTypes MetaDataValueDouble {
				get {
					// Same lookup as MetaDataValueBoolean; only the field name differs.
					return GetObject<MetaData.MetaDataValueTypes> (_members.StaticFields.GetObjectValue ("META_DATA_VALUE_DOUBLE.Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// <para>the option to provide a value type as float type</para>
			/// </summary>
			[global::Android.Runtime.Register ("META_DATA_VALUE_FLOAT")]
			public static MetaData.MetaDataValueTypes MetaDataValueFloat {
				get {
					return GetObject<MetaData.MetaDataValueTypes> (_members.StaticFields.GetObjectValue ("META_DATA_VALUE_FLOAT.Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// <para>the option to provide a value type as integer type</para>
			/// </summary>
			[global::Android.Runtime.Register ("META_DATA_VALUE_INT")]
			public static MetaData.MetaDataValueTypes MetaDataValueInt {
				get {
					return GetObject<MetaData.MetaDataValueTypes> (_members.StaticFields.GetObjectValue ("META_DATA_VALUE_INT.Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// <para>the option to provide a value type as long type</para>
			/// </summary>
			[global::Android.Runtime.Register ("META_DATA_VALUE_LONG")]
			public static MetaData.MetaDataValueTypes MetaDataValueLong {
				get {
					return GetObject<MetaData.MetaDataValueTypes> (_members.StaticFields.GetObjectValue ("META_DATA_VALUE_LONG.Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// <para>the option to provide a value type as string type</para>
			/// </summary>
			[global::Android.Runtime.Register ("META_DATA_VALUE_STRING")]
			public static MetaData.MetaDataValueTypes MetaDataValueString {
				get {
					// As with the other constants, a misspelled field name or descriptor only
					// fails at run time, when the property is first read.
					return GetObject<MetaData.MetaDataValueTypes> (_members.StaticFields.GetObjectValue ("META_DATA_VALUE_STRING.Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The enum's own member table. It hides the outer MetaData._members within this nested
			/// class, so every lookup here resolves against MetaData$MetaDataValueTypes.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes", typeof (MetaData.MetaDataValueTypes));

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
			/// Internal, so managed code cannot create new constants. Instances only come from
			/// wrapping Java references returned by the fields, ValueOf or Values.
			/// </summary>
			internal MetaDataValueTypes (IntPtr javaReference, JniHandleOwnership transfer)
                 : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// <para>Returns the enum constant of this type with the specified name. The string must match exactly an identifier used to declare an enum constant in this type. (Extraneous whitespace characters are not permitted.)</para>
			/// </summary>
			/// <returns>The enum constant with the specified name</returns>
			/// <param name="name">name - the name of the enum constant to be returned.</param>
			[Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;", "")]
			public static unsafe MetaData.MetaDataValueTypes ValueOf (string name)
			{
				// Copies the name into a Java string held as a local reference, which the finally
				// block deletes whether or not the call succeeds.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					// A single argument slot on the stack, valid only while this method runs,
					// which is why the method is marked unsafe.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Calls Java's static valueOf. A name that matches no constant makes the Java
					// side throw; the exception propagates to the caller, and the finally block
					// still deletes the string.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;", __args);
					return GetObject<MetaData.MetaDataValueTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// <para>Returns an array containing the constants of this enum type, in the order they are declared.</para>
			/// </summary>
			/// <returns>an array containing the constants of this enum type, in the order they are declared</returns>
			[Android.Runtime.Register ("values", "()[Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;", "")]
			public static unsafe MetaData.MetaDataValueTypes[] Values ()
			{
				const string __id = "values.()[Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Converts the returned Java array into a managed array of enum wrappers in
					// declaration order, taking over the array's local reference.
					return (MetaData.MetaDataValueTypes[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (MetaData.MetaDataValueTypes));
				} finally {
				}
			}

		}

		/// <summary>
		/// Delegate cache for the Java-to-managed getMetaDataKey callback, shared by all instances.
		/// </summary>
		static Delegate cb_getMetaDataKey;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on the MetaDataKey getter. It builds the
		/// delegate on the first request and returns the same delegate afterward.
		/// </summary>
		static Delegate GetGetMetaDataKeyHandler ()
		{
			if (cb_getMetaDataKey == null)
				cb_getMetaDataKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMetaDataKey);
			return cb_getMetaDataKey;
		}

		/// <summary>
		/// Entry point when Java calls getMetaDataKey on an object backed by a managed subclass. It
		/// finds the managed peer without taking ownership of native__this, which stays with Java,
		/// then reads the property and returns a new Java string.
		/// </summary>
		static IntPtr n_GetMetaDataKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ironsource.Mediationsdk.Metadata.MetaData __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.Metadata.MetaData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.MetaDataKey);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same cache-and-connector pattern as getMetaDataKey, applied to getMetaDataValue.
		/// </summary>
		static Delegate cb_getMetaDataValue;
#pragma warning disable 0169
		static Delegate GetGetMetaDataValueHandler ()
		{
			if (cb_getMetaDataValue == null)
				cb_getMetaDataValue = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMetaDataValue);
			return cb_getMetaDataValue;
		}

		static IntPtr n_GetMetaDataValue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ironsource.Mediationsdk.Metadata.MetaData __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.Metadata.MetaData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.MetaDataValue);
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern again, for the value-type getter.
		/// </summary>
		static Delegate cb_getMetaDataValueType;
#pragma warning disable 0169
		static Delegate GetGetMetaDataValueTypeHandler ()
		{
			if (cb_getMetaDataValueType == null)
				cb_getMetaDataValueType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMetaDataValueType);
			return cb_getMetaDataValueType;
		}

		static IntPtr n_GetMetaDataValueType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ironsource.Mediationsdk.Metadata.MetaData __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.Metadata.MetaData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike the string getters, the enum value is already a Java object, so only a new
			// local reference to its handle goes back to Java.
			return JNIEnv.ToLocalJniHandle (__this.MetaDataValueType);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaData']/method[@name='getMetaDataKey' and count(parameter)=0]"
		public virtual unsafe string? MetaDataKey {
			// Maps this getter to the Java method by name and signature, and names the connector
			// that supplies the Java-to-managed callback.
			[Register ("getMetaDataKey", "()Ljava/lang/String;", "GetGetMetaDataKeyHandler")]
			get {
				const string __id = "getMetaDataKey.()Ljava/lang/String;";
				try {
					// Dispatches virtually on the Java object, so an override in a Java subclass
					// is honored. The null argument pointer means no arguments are passed.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Converts the Java string to a managed one and releases the local reference.
					// The property type allows null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaData']/method[@name='getMetaDataValue' and count(parameter)=0]"
		public virtual unsafe string? MetaDataValue {
			[Register ("getMetaDataValue", "()Ljava/lang/String;", "GetGetMetaDataValueHandler")]
			get {
				const string __id = "getMetaDataValue.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaData']/method[@name='getMetaDataValueType' and count(parameter)=0]"
		public virtual unsafe global::Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes MetaDataValueType {
			[Register ("getMetaDataValueType", "()Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;", "GetGetMetaDataValueTypeHandler")]
			get {
				const string __id = "getMetaDataValueType.()Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned constant is wrapped with TransferLocalRef, so no reference has
					// to be freed here.
					return GetObject<global::Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaData']/constructor[@name='MetaData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe MetaData (string key, string value) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already present when the runtime creates this managed object for a Java
			// instance that already exists. In that case no second Java object is built.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_key = JNIEnv.NewString (key);
			// Both strings become local references before the try block. Both are deleted in the
			// finally block once the constructor call is over.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				// Allocates the Java object for GetType(), so a managed subclass gets its own Java
				// counterpart rather than a plain MetaData.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				// The handle must be bound before FinishCreateInstance runs the Java constructor,
				// because that step is given this object and uses its handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaData']/constructor[@name='MetaData' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.ironsource.mediationsdk.metadata.MetaData.MetaDataValueTypes']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;)V", "")]
		public unsafe MetaData (string key, string value, global::Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes valueType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same already-bound check as the two-argument constructor.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				// A null valueType is passed to Java as a null reference.
				__args [2] = new JniArgumentValue ((valueType == null) ? IntPtr.Zero : valueType.Handle);
				// The descriptor here has three parameters. It must agree with the three filled
				// argument slots, or the Java constructor is not found.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
				// Keeps the managed wrapper reachable until the Java call has finished with its
				// handle, so a garbage collection cannot release the reference in the middle of
				// the call.
				global::System.GC.KeepAlive (valueType);
			}
		}

	}

	/// <summary>
	/// Wraps a Java class that holds string constants. The constants below are copied into C# and
	/// need no JNI call to read.
	/// </summary>
	[global::Android.Runtime.Register ("com/ironsource/mediationsdk/metadata/MetaDataConstants", DoNotGenerateAcw = true)]
	public class MetaDataConstants : global::Java.Lang.Object {

		/// <summary>
		/// C# const values are compiled into every caller, so a change here only reaches code that
		/// is rebuilt.
		/// </summary>
		[Register ("META_DATA_CCPA_KEY")]
		public const string MetaDataCcpaKey = "do_not_sell";

		/// <summary>
		/// Protected, so only subclasses can see this value and the matching true value.
		/// </summary>
		[Register ("META_DATA_FALSE_VALUE")]
		protected const string MetaDataFalseValue = "false";

		[Register ("META_DATA_TRUE_VALUE")]
		protected const string MetaDataTrueValue = "true";

		/// <summary>
		/// Member table for the constants class, used by the constructor below and by the base
		/// class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/ironsource/mediationsdk/metadata/MetaDataConstants", typeof (MetaDataConstants));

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

		protected MetaDataConstants (IntPtr javaReference, JniHandleOwnership transfer)
             : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe MetaDataConstants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// No constructor arguments, so the argument pointer is null. The handle must still be
			// bound before FinishCreateInstance runs.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']"
	[Register ("com/ironsource/mediationsdk/metadata/MetaDataUtils", DoNotGenerateAcw = true)]
	public class MetaDataUtils : global::Java.Lang.Object
	{
		/// <summary>
		/// Member table for the utility class; each forwarded method below is static and resolves
		/// through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/ironsource/mediationsdk/metadata/MetaDataUtils", typeof (MetaDataUtils));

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

		protected MetaDataUtils (IntPtr javaReference, JniHandleOwnership transfer)
             : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Builds a Java instance of the utility class, although the forwarding methods below are
		/// static and need no instance.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe MetaDataUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='checkMetaDataKeyValidity' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("checkMetaDataKeyValidity", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? CheckMetaDataKeyValidity (string key)
		{
			// Copies the key into a Java local reference that the finally block deletes on every
			// path.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// The managed result is nullable, and it is handed back without further checks.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("checkMetaDataKeyValidity.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// The Java method returns a string and not a boolean.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='checkMetaDataValueValidity' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("checkMetaDataValueValidity", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? CheckMetaDataValueValidity (string value)
		{
			// Same pattern as CheckMetaDataKeyValidity, applied to a value.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("checkMetaDataValueValidity.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='formatMetaData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("formatMetaData", "(Ljava/lang/String;Ljava/lang/String;)Lcom/ironsource/mediationsdk/metadata/MetaData;", "")]
		public static unsafe global::Com.Ironsource.Mediationsdk.Metadata.MetaData? FormatMetaData (string? key, string? value)
		{
			// Unlike the other methods here, both parameters are declared nullable. Both are
			// copied before the try block so the finally block can delete them.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("formatMetaData.(Ljava/lang/String;Ljava/lang/String;)Lcom/ironsource/mediationsdk/metadata/MetaData;", __args);
				// Wraps the returned Java MetaData as a managed peer, taking over its local
				// reference; the result type allows null.
				return GetObject<global::Com.Ironsource.Mediationsdk.Metadata.MetaData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='formatValueForType' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.ironsource.mediationsdk.metadata.MetaData.MetaDataValueTypes']]"
		[Register ("formatValueForType", "(Ljava/lang/String;Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;)Ljava/lang/String;", "")]
		public static unsafe string? FormatValueForType (string value, global::Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes valueType)
		{
			// Only the value string needs a new local reference; the enum argument reuses the
			// existing handle of its wrapper.
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_value);
				// A null valueType reaches Java as a null reference.
				__args [1] = new JniArgumentValue ((valueType == null) ? IntPtr.Zero : valueType.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("formatValueForType.(Ljava/lang/String;Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
				// Keeps valueType and its handle alive until the Java call has returned.
				global::System.GC.KeepAlive (valueType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='getCCPABooleanValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getCCPABooleanValue", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool GetCCPABooleanValue (string value)
		{
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				// A boolean result is a primitive, so there is no returned reference to wrap or
				// release; only the argument string needs deleting.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("getCCPABooleanValue.(Ljava/lang/String;)Z", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='getValueTypeForKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getValueTypeForKey", "(Ljava/lang/String;)Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;", "")]
		public static unsafe global::Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes? GetValueTypeForKey (string key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getValueTypeForKey.(Ljava/lang/String;)Lcom/ironsource/mediationsdk/metadata/MetaData$MetaDataValueTypes;", __args);
				// Wraps the returned constant; the nullable return type allows a null result.
				return GetObject<global::Com.Ironsource.Mediationsdk.Metadata.MetaData.MetaDataValueTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='isKnownKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isKnownKey", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsKnownKey (string key)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// Primitive boolean result, as in GetCCPABooleanValue.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("isKnownKey.(Ljava/lang/String;)Z", __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ironsource.mediationsdk.metadata']/class[@name='MetaDataUtils']/method[@name='isValidCCPAMetaData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("isValidCCPAMetaData", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool IsValidCCPAMetaData (string key, string value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				// Passes key and value in that order to match the descriptor. Swapping the slots
				// would still compile but would send each string to the wrong Java parameter.
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("isValidCCPAMetaData.(Ljava/lang/String;Ljava/lang/String;)Z", __args);
				return __rm;
			} finally {
				// Deletes both argument strings whether the call returned or threw.
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
	}
}
