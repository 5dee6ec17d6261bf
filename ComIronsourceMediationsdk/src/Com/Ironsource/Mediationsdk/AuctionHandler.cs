/*
 * Lets managed code call four instance methods of a Java AuctionHandler object, and lets a managed
 * subclass override them so that calls made from Java reach the override. Each method comes as a
 * set: a static delegate field, a Get…Handler method that builds and caches the delegate, a static
 * n_ callback that turns raw JNI handles into managed objects and calls the virtual method, and
 * the public virtual method that packs its arguments into JNI values and invokes the Java method.
 * The shared state is _members, through which every property and every call finds the Java class
 * and its methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Ironsource.Mediationsdk {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ironsource.mediationsdk']/class[@name='AuctionHandler']"
	[global::Android.Runtime.Register ("com/ironsource/mediationsdk/AuctionHandler", DoNotGenerateAcw=true)]
	public class AuctionHandler : global::Java.Lang.Object {

		/// <summary>
		/// Each of these four fields holds the delegate for one Java-callable callback; it stays
		/// null until its Get…Handler method first runs and is reused on every later call.
		/// </summary>
		static Delegate cb_executeAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_I;
		static Delegate cb_reportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_;
		static Delegate cb_reportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_;
		static Delegate cb_reportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_;
		/// <summary>
		/// Returns the JNI class handle held by _members; new hides the same-named member of the
		/// base type, so code in this class resolves its own Java class rather than the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so lookups made through the base use this
		/// Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// stands for, both read from _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the JNI
		/// reference. With no public constructor, managed code gets instances by wrapping a Java
		/// reference or through a subclass.
		/// </summary>
		protected AuctionHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Builds the callback delegate on the first call and returns the cached one afterwards;
		/// the Register attribute on ExecuteAuction names this method, which is how the runtime
		/// finds the callback.
		/// </summary>
		static Delegate GetExecuteAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_IHandler ()
		{
			if (cb_executeAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_I == null)
				cb_executeAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int>) n_ExecuteAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_I);
			return cb_executeAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_I;
		}

		/// <summary>
		/// Entry point when Java calls executeAuction on an object backed by a managed subclass:
		/// each handle is wrapped with DoNotTransfer, so the JNI references stay owned by the
		/// caller, and then the virtual ExecuteAuction runs, reaching any override.
		/// </summary>
		static unsafe void n_ExecuteAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_I (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_bidders, IntPtr native_nonBidders, int sessionDepth)
		{
			global::Com.Ironsource.Mediationsdk.AuctionHandler __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The Java Map and List arrive as IDictionary<string, Java.Lang.Object> and
			// IList<string>, so the managed method works with ordinary collection interfaces.
			global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> bidders = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_bidders, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> nonBidders = global::Android.Runtime.JavaList<string>.FromJniHandle (native_nonBidders, JniHandleOwnership.DoNotTransfer);
			__this.ExecuteAuction (context, bidders, nonBidders, sessionDepth);
		}

		/// <summary>
		/// The JNI signature lists Context, Map, List and int in that order with a void return; the
		/// argument array below must follow the same order.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("executeAuction", "(Landroid/content/Context;Ljava/util/Map;Ljava/util/List;I)V", "GetExecuteAuction_Landroid_content_Context_Ljava_util_Map_Ljava_util_List_IHandler")]
		public virtual unsafe void ExecuteAuction (global::Android.Content.Context context, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> bidders, global::System.Collections.Generic.IList<string> nonBidders, int sessionDepth)
		{
			// Turns the managed collections into local JNI references owned by this method, which
			// is why the finally block deletes both.
			IntPtr native_bidders = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (bidders);
			IntPtr native_nonBidders = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (nonBidders);
			// The finally block runs even when the Java method throws, so the two local references
			// are freed and the arguments stay reachable on every path.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null context is passed as IntPtr.Zero, which Java receives as null;
				// sessionDepth goes across as a plain int.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : context.Handle);
				__args [1] = new JniArgumentValue (native_bidders);
				__args [2] = new JniArgumentValue (native_nonBidders);
				__args [3] = new JniArgumentValue (sessionDepth);
				// The key is the Java method name and its JNI signature joined by a dot, and it
				// selects which Java method is looked up and called on this object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("executeAuction.(Landroid/content/Context;Ljava/util/Map;Ljava/util/List;I)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bidders);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_nonBidders);
				// KeepAlive keeps the managed wrappers reachable until the Java call has returned,
				// so the garbage collector cannot release their handles while Java still uses
				// them.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (bidders);
				global::System.GC.KeepAlive (nonBidders);
			}
		}

		static Delegate GetReportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_Handler ()
		{
			if (cb_reportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_ == null)
				cb_reportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ReportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_);
			return cb_reportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_;
		}

		/// <summary>
		/// Same path as the executeAuction callback but with three arguments; the list and map stay
		/// as Java concurrent-collection wrappers instead of being converted to managed interfaces.
		/// </summary>
		static void n_ReportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_waterfall, IntPtr native_waterfallServerData, IntPtr native_winnerInstance)
		{
			global::Com.Ironsource.Mediationsdk.AuctionHandler __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Concurrent.CopyOnWriteArrayList waterfall = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.CopyOnWriteArrayList> (native_waterfall, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Concurrent.ConcurrentHashMap waterfallServerData = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.ConcurrentHashMap> (native_waterfallServerData, JniHandleOwnership.DoNotTransfer);
			global::Com.Ironsource.Mediationsdk.AuctionResponseItem winnerInstance = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionResponseItem> (native_winnerInstance, JniHandleOwnership.DoNotTransfer);
			__this.ReportAuctionLose (waterfall, waterfallServerData, winnerInstance);
		}

		[global::Android.Runtime.RegisterAttribute ("reportAuctionLose", "(Ljava/util/concurrent/CopyOnWriteArrayList;Ljava/util/concurrent/ConcurrentHashMap;Lcom/ironsource/mediationsdk/AuctionResponseItem;)V", "GetReportAuctionLose_Ljava_util_concurrent_CopyOnWriteArrayList_Ljava_util_concurrent_ConcurrentHashMap_Lcom_ironsource_mediationsdk_AuctionResponseItem_Handler")]
		public virtual unsafe void ReportAuctionLose (global::Java.Util.Concurrent.CopyOnWriteArrayList waterfall, global::Java.Util.Concurrent.ConcurrentHashMap waterfallServerData, global::Com.Ironsource.Mediationsdk.AuctionResponseItem winnerInstance)
		{
			// Unlike ExecuteAuction there is no try/finally, because each argument is the
			// wrapper's own handle and no local reference is created here that would need
			// deleting.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((waterfall == null) ? IntPtr.Zero : waterfall.Handle);
			__args [1] = new JniArgumentValue ((waterfallServerData == null) ? IntPtr.Zero : waterfallServerData.Handle);
			__args [2] = new JniArgumentValue ((winnerInstance == null) ? IntPtr.Zero : winnerInstance.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("reportAuctionLose.(Ljava/util/concurrent/CopyOnWriteArrayList;Ljava/util/concurrent/ConcurrentHashMap;Lcom/ironsource/mediationsdk/AuctionResponseItem;)V", this, __args);
			global::System.GC.KeepAlive (waterfall);
			global::System.GC.KeepAlive (waterfallServerData);
			global::System.GC.KeepAlive (winnerInstance);
		}

		static Delegate GetReportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_Handler ()
		{
			if (cb_reportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_ == null)
				cb_reportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_);
			return cb_reportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_;
		}

		/// <summary>
		/// Java-side entry for reportImpression: wraps the response item handle without taking
		/// ownership, then calls the virtual method.
		/// </summary>
		static void n_ReportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_responseItem)
		{
			global::Com.Ironsource.Mediationsdk.AuctionHandler __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Ironsource.Mediationsdk.AuctionResponseItem responseItem = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionResponseItem> (native_responseItem, JniHandleOwnership.DoNotTransfer);
			__this.ReportImpression (responseItem);
		}

		[global::Android.Runtime.RegisterAttribute ("reportImpression", "(Lcom/ironsource/mediationsdk/AuctionResponseItem;)V", "GetReportImpression_Lcom_ironsource_mediationsdk_AuctionResponseItem_Handler")]
		public virtual unsafe void ReportImpression (global::Com.Ironsource.Mediationsdk.AuctionResponseItem responseItem)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null responseItem becomes IntPtr.Zero, so Java receives null.
			__args [0] = new JniArgumentValue ((responseItem == null) ? IntPtr.Zero : responseItem.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("reportImpression.(Lcom/ironsource/mediationsdk/AuctionResponseItem;)V", this, __args);
			global::System.GC.KeepAlive (responseItem);
		}

		static Delegate GetReportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_Handler ()
		{
			if (cb_reportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_ == null)
				cb_reportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_);
			return cb_reportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_;
		}

		/// <summary>
		/// Java-side entry for reportLoadSuccess, built the same way as the reportImpression one.
		/// </summary>
		static void n_ReportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_responseItem)
		{
			global::Com.Ironsource.Mediationsdk.AuctionHandler __this = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Ironsource.Mediationsdk.AuctionResponseItem responseItem = global::Java.Lang.Object.GetObject<global::Com.Ironsource.Mediationsdk.AuctionResponseItem> (native_responseItem, JniHandleOwnership.DoNotTransfer);
			__this.ReportLoadSuccess (responseItem);
		}

		[global::Android.Runtime.RegisterAttribute ("reportLoadSuccess", "(Lcom/ironsource/mediationsdk/AuctionResponseItem;)V", "GetReportLoadSuccess_Lcom_ironsource_mediationsdk_AuctionResponseItem_Handler")]
		public virtual unsafe void ReportLoadSuccess (global::Com.Ironsource.Mediationsdk.AuctionResponseItem responseItem)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((responseItem == null) ? IntPtr.Zero : responseItem.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("reportLoadSuccess.(Lcom/ironsource/mediationsdk/AuctionResponseItem;)V", this, __args);
			global::System.GC.KeepAlive (responseItem);
		}

		/// <summary>
		/// Holds the Java class name and the managed type used by every lookup above; it is set
		/// once when the type is initialized.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/ironsource/mediationsdk/AuctionHandler", typeof (AuctionHandler));
	}
}
