/*
 * Exposes the static methods of the Java class BT_commLib to C# through JNI. Each member packs its
 * arguments into a stack-allocated JNI argument array. It then invokes the Java method through the
 * shared _members table, keyed by method name plus JNI signature. The wrapper keeps no state of
 * its own: the device ID lives on the Java side, and each get or set goes there.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Solvimex.Basalthermometer {
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_commLib", DoNotGenerateAcw=true)]
	public class BT_commLib : global::Java.Lang.Object {
		/// <summary>
		/// Every BT_commLib member is static: the library runs one communication session for the
		/// process.
		/// </summary>
		public static unsafe long DeviceID {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']/method[@name='getDeviceID' and count(parameter)=0]"
			[Register ("getDeviceID", "()J", "")]
			get {
				// The key is the Java method name plus its JNI signature; ()J takes nothing and
				// returns a Java long, which maps to C# long.
				const string __id = "getDeviceID.()J";
				return _members.StaticMethods.InvokeInt64Method (__id, null);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']/method[@name='setDeviceID' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setDeviceID", "(J)V", "")]
			set {
				// One slot per Java parameter; the stackalloc buffer lives only for this call and
				// needs no freeing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setDeviceID.(J)V";
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']/method[@name='startupSys' and count(parameter)=1 and parameter[1][@type='jp.co.solvimex.basalthermometer.BT_config']]"
		[Register ("startupSys", "(Ljp/co/solvimex/basalthermometer/BT_config;)V", "")]
		public static unsafe void StartupSys (global::JP.CO.Solvimex.Basalthermometer.BT_config? config)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null config is not rejected here: Java receives a null reference; otherwise
				// the wrapper's JNI handle is passed.
				__args [0] = new JniArgumentValue ((config == null) ? IntPtr.Zero : ((global::Java.Lang.Object) config).Handle);
				const string __id = "startupSys.(Ljp/co/solvimex/basalthermometer/BT_config;)V";
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps config reachable until the Java call returns, so garbage collection cannot
				// release the handle read above mid-call.
				global::System.GC.KeepAlive (config);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()V", "")]
		public static unsafe void Start ()
		{
			const string __id = "start.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "")]
		public static unsafe void Stop ()
		{
			const string __id = "stop.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_commLib']/method[@name='stopSys' and count(parameter)=0]"
		[Register ("stopSys", "()V", "")]
		public static unsafe void StopSys ()
		{
			const string __id = "stopSys.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		/// <summary>
		/// The JNI handle of the Java class, read from the shared member table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// One table per bound class, made once from the Java class name; every call above finds
		/// its Java method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_commLib", typeof (BT_commLib));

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
		/// Wraps an existing Java object by its raw handle; transfer says whether this wrapper
		/// takes over that reference.
		/// </summary>
		protected BT_commLib (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
