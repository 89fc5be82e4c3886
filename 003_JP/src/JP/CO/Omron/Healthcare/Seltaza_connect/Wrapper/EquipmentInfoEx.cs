/*
 * Gives .NET code a typed handle on the Java extended equipment record. It inherits its members
 * from EquipmentInfo and adds none here. The static peer-member table fixes which Java class backs
 * it, and class_ref, ThresholdClass and ThresholdType all read from that table, so inherited calls
 * resolve against this Java class and this managed type rather than the parent's.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper {
	/// <summary>
	/// A registered device with the extended details getDeviceListEx gives.
	/// </summary>
	[global::Android.Runtime.Register ("jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfoEx", DoNotGenerateAcw=true)]
	public class EquipmentInfoEx : EquipmentInfo {
		/// <summary>
		/// The new modifier hides EquipmentInfo's class_ref, so code using this type gets this
		/// class's JNI handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap an existing Java object; transfer says whether the wrapper
		/// takes over the handle.
		/// </summary>
		protected EquipmentInfoEx (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI class name must match the Java class exactly, since every member of this wrapper
		/// resolves through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfoEx", typeof (EquipmentInfoEx));
	}
}
