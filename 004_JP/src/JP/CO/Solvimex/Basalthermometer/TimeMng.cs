/*
 * Binds a Java class used only through static time helpers: reading a current UTC value, turning a
 * long into a TimeEntry, and passing a long comparison value to Java. The only constructor is
 * protected and just wraps an existing Java handle. Each of the three calls goes through
 * _members.StaticMethods by Java name and JNI signature, and no state is kept on the managed side.
 */
using _Microsoft.Android.Resource.Designer;
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;



namespace JP.CO.Solvimex.Basalthermometer {
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeMng']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/TimeMng", DoNotGenerateAcw=true)]
	public class TimeMng : global::Java.Lang.Object {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/TimeMng", typeof (TimeMng));

		/// <include file="Documentation/jp.co.solvimex.basalthermometer/TimeMng.xml" path="/api/*[@name='TimeMng'][0]" />
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <include file="Documentation/jp.co.solvimex.basalthermometer/TimeMng.xml" path="/api/*[@name='TimeMng'][0]" />
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <include file="Documentation/jp.co.solvimex.basalthermometer/TimeMng.xml" path="/api/*[@name='TimeMng'][0]" />
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected TimeMng (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Each read calls Java getCurrentUTC again, so two reads can give different values; the J
		/// signature makes the result a 64-bit long.
		/// </summary>
		public static unsafe long CurrentUTC {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeMng']/method[@name='getCurrentUTC' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCurrentUTC", "()J", "")]
			get {
				const string __id = "getCurrentUTC.()J";
				try {
					return _members.StaticMethods.InvokeInt64Method (__id, null);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeMng']/method[@name='getConvTime' and count(parameter)=1 and parameter[1][@type='long']]"
		[global::Android.Runtime.Register ("getConvTime", "(J)Ljp/co/solvimex/basalthermometer/TimeEntry;", "")]
		public static unsafe global::JP.CO.Solvimex.Basalthermometer.TimeEntry? GetConvTime (long jiffies)
		{
			const string __id = "getConvTime.(J)Ljp/co/solvimex/basalthermometer/TimeEntry;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (jiffies);
			try {
				// The returned reference is taken over and wrapped as a TimeEntry, or as an
				// existing peer if one is bound; a Java null gives null.
				return global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeMng']/method[@name='setCompVal' and count(parameter)=1 and parameter[1][@type='long']]"
		[global::Android.Runtime.Register ("setCompVal", "(J)V", "")]
		public static unsafe void SetCompVal (long jiffies)
		{
			const string __id = "setCompVal.(J)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (jiffies);
			try {
				// Nothing is kept in managed code, and the value goes straight to Java setCompVal.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

	}
}
