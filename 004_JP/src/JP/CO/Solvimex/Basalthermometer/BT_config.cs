/*
 * Wraps the Java configuration object that BT_commLib.StartupSys takes, built around the event
 * callback. The public constructor creates a new Java object holding that callback, and a null
 * callback reaches Java as a null reference. The protected constructor instead wraps an object
 * that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Solvimex.Basalthermometer {
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_config']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_config", DoNotGenerateAcw=true)]
	public class BT_config : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_config", typeof (BT_config));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected BT_config (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_config']/constructor[@name='BT_config' and count(parameter)=1 and parameter[1][@type='jp.co.solvimex.basalthermometer.BT_eventCbk']]"
		[Register (".ctor", "(Ljp/co/solvimex/basalthermometer/BT_eventCbk;)V", "")]
		public unsafe BT_config (global::JP.CO.Solvimex.Basalthermometer.IBT_eventCbk? cbk) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If this wrapper already has a Java handle, as when the Java side created the object
			// and is activating this managed peer, no second Java object is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The callback is what the library calls with each BT_event.
				__args [0] = new JniArgumentValue ((cbk == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cbk).Handle);
				// The runtime type is passed so that a managed subclass gets a Java object of its
				// own class; the result is a local reference.
				var __o = _members.InstanceMethods.StartCreateInstance ("(Ljp/co/solvimex/basalthermometer/BT_eventCbk;)V", ((object) this).GetType (), __args);
				// The handle must be set before FinishCreateInstance, which works on this wrapper.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljp/co/solvimex/basalthermometer/BT_eventCbk;)V", this, __args);
			} finally {
				// Keeps cbk reachable until the Java constructor has returned, so the handle
				// passed in the argument stays valid.
				global::System.GC.KeepAlive (cbk);
			}
		}
	}
}
