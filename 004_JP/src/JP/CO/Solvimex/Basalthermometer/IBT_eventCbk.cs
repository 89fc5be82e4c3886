/*
 * Binds a Java callback interface whose single method takes one BT_event, so managed code can both
 * implement it and call Java implementations of it. When a managed class implements IBT_eventCbk,
 * Java reaches it through the static handler delegate, which resolves the JNI handles and forwards
 * to CbkFunc. When a Java implementation is handed to managed code, it is wrapped in
 * IBT_eventCbkInvoker, whose CbkFunc calls the Java method through the shared member table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Solvimex.Basalthermometer {
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_eventCbk", "", "JP.CO.Solvimex.Basalthermometer.IBT_eventCbkInvoker")]
	public interface IBT_eventCbk : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// The handler name and type named here tell the runtime which static method on the invoker
		/// builds the native callback for cbkFunc, so renaming that method breaks registration.
		/// </summary>
		[global::Android.Runtime.Register ("cbkFunc", "(Ljp/co/solvimex/basalthermometer/BT_event;)V", "GetCbkFunc_Ljp_co_solvimex_basalthermometer_BT_event_Handler:JP.CO.Solvimex.Basalthermometer.IBT_eventCbkInvoker, MelneLio")]
		void CbkFunc (global::JP.CO.Solvimex.Basalthermometer.BT_event p0);
	}

	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_eventCbk", DoNotGenerateAcw=true)]
	internal class IBT_eventCbkInvoker : global::Java.Lang.Object, IBT_eventCbk {
		/// <summary>
		/// Cached delegate, built on the first request and reused for every later one.
		/// </summary>
		static Delegate? cb_cbkFunc_CbkFunc_Ljp_co_solvimex_basalthermometer_BT_event__V;
#pragma warning disable 0169
		static Delegate GetCbkFunc_Ljp_co_solvimex_basalthermometer_BT_event_Handler ()
		{
			if (cb_cbkFunc_CbkFunc_Ljp_co_solvimex_basalthermometer_BT_event__V == null)
				cb_cbkFunc_CbkFunc_Ljp_co_solvimex_basalthermometer_BT_event__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CbkFunc_Ljp_co_solvimex_basalthermometer_BT_event_);
			return cb_cbkFunc_CbkFunc_Ljp_co_solvimex_basalthermometer_BT_event__V;
		}

		static void n_CbkFunc_Ljp_co_solvimex_basalthermometer_BT_event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both handles are borrowed (DoNotTransfer), so the JNI references stay owned by the
			// Java caller, and a Java null event arrives here as a null p0.
			global::JP.CO.Solvimex.Basalthermometer.IBT_eventCbk __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.IBT_eventCbk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::JP.CO.Solvimex.Basalthermometer.BT_event? p0 = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.BT_event> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CbkFunc (p0!);
		}
#pragma warning restore 0169

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_eventCbk", typeof (IBT_eventCbkInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public IBT_eventCbkInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public unsafe void CbkFunc (global::JP.CO.Solvimex.Basalthermometer.BT_event p0)
		{
			const string __id = "cbkFunc.(Ljp/co/solvimex/basalthermometer/BT_event;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null event is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 and its Java handle reachable until the Java call has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

	}

}
