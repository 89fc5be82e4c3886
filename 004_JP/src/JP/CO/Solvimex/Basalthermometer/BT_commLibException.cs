/*
 * Wraps the Java exception BT_commLibException so C# code can catch it and read its status code.
 * The internal constructor only wraps a Java object that already exists, by its handle, and there
 * is no public constructor, so managed code never creates one. Status is not cached: each read
 * makes a virtual Java call to getStatus.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Solvimex.Basalthermometer {
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLibException']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_commLibException", DoNotGenerateAcw=true)]
	public sealed class BT_commLibException : global::Java.Lang.Exception {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_commLibException", typeof (BT_commLibException));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal BT_commLibException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The library's status code for the failure.
		/// </summary>
		public unsafe int Status {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLibException']/method[@name='getStatus' and count(parameter)=0]"
			[Register ("getStatus", "()I", "")]
			get {
				const string __id = "getStatus.()I";
				// A virtual call, so it runs the getStatus of the Java object's actual class.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}
	}
}
