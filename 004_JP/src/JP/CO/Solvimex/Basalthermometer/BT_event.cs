using System;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Solvimex.Basalthermometer {
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_event']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_event", DoNotGenerateAcw=true)]
	public sealed class BT_event : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_event", typeof (BT_event));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal BT_event (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The ID of the thermometer the event came from.
		/// </summary>
		public unsafe long DeviceID {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_event']/method[@name='getDeviceID' and count(parameter)=0]"
			[Register ("getDeviceID", "()J", "")]
			get {
				const string __id = "getDeviceID.()J";
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
		}

		/// <summary>
		/// Whether the communication the event reports succeeded.
		/// </summary>
		public unsafe bool Result {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_event']/method[@name='getResult' and count(parameter)=0]"
			[Register ("getResult", "()Z", "")]
			get {
				const string __id = "getResult.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_event']/method[@name='getTempData' and count(parameter)=0]"
		[Register ("getTempData", "()[Ljp/co/solvimex/basalthermometer/BT_temperature;", "")]
		public unsafe global::JP.CO.Solvimex.Basalthermometer.BT_temperature[]? GetTempData ()
		{
			const string __id = "getTempData.()[Ljp/co/solvimex/basalthermometer/BT_temperature;";
			// The Java array is copied into a managed array and the local reference is released.
			return (global::JP.CO.Solvimex.Basalthermometer.BT_temperature[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::JP.CO.Solvimex.Basalthermometer.BT_temperature));
		}
	}
}
