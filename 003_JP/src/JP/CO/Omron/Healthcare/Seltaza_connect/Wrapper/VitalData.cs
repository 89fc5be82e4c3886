/*
 * Wraps a Java measurement object so .NET code can read its value text and its measurement time.
 * Each property getter calls the matching Java getter through the shared peer-member table. The
 * static handler pairs let Java reach the same getters when it calls them on a managed object.
 * Nothing is cached, so each read crosses into Java.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper {
	/// <summary>
	/// One measurement the Omron connect app holds, as GetVitalData lists it.
	/// </summary>
	[global::Android.Runtime.Register ("jp/co/omron/healthcare/seltaza_connect/wrapper/VitalData", DoNotGenerateAcw=true)]
	public class VitalData : global::Java.Lang.Object {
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

		protected VitalData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The delegate is created on the first request and then reused. DataValue's Register
		/// attribute names GetGetDataValueHandler as the source of the callback that Java uses for
		/// getDataValue.
		/// </summary>
		static Delegate? cb_getDataValue_GetDataValue_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetDataValueHandler ()
		{
			if (cb_getDataValue_GetDataValue_Ljava_lang_String_ == null)
				cb_getDataValue_GetDataValue_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDataValue);
			return cb_getDataValue_GetDataValue_Ljava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls getDataValue on a managed peer. It finds the managed object for the
		/// handle without taking ownership, reads DataValue, and returns a new Java string.
		/// </summary>
		static IntPtr n_GetDataValue (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.VitalData __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.VitalData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? __ret = __this.DataValue;
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// The measured value as text, for a thermometer the temperature such as "36.52".
		/// </summary>
		public virtual unsafe string? DataValue {
			[global::Android.Runtime.Register ("getDataValue", "()Ljava/lang/String;", "GetGetDataValueHandler")]
			get {
				const string __id = "getDataValue.()Ljava/lang/String;";
				// The getter is called virtually, so a Java subclass override answers.
				// TransferLocalRef frees the returned local reference once it has been read into a
				// .NET string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached like the DataValue callback; MeasurementDate's Register attribute names
		/// GetGetMeasurementDateHandler to supply it.
		/// </summary>
		static Delegate? cb_getMeasurementDate_GetMeasurementDate_J;
#pragma warning disable 0169
		static Delegate GetGetMeasurementDateHandler ()
		{
			if (cb_getMeasurementDate_GetMeasurementDate_J == null)
				cb_getMeasurementDate_GetMeasurementDate_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetMeasurementDate);
			return cb_getMeasurementDate_GetMeasurementDate_J;
		}

		/// <summary>
		/// A Java long maps straight to a .NET long, so the value goes back without conversion.
		/// </summary>
		static long n_GetMeasurementDate (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.VitalData __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.VitalData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MeasurementDate;
		}
#pragma warning restore 0169

		/// <summary>
		/// When the value was measured, in milliseconds since 1970-01-01 UTC.
		/// </summary>
		public virtual unsafe long MeasurementDate {
			[global::Android.Runtime.Register ("getMeasurementDate", "()J", "GetGetMeasurementDateHandler")]
			get {
				const string __id = "getMeasurementDate.()J";
				// The Int64 call returns the primitive value directly, so no reference has to be
				// released, unlike DataValue.
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}
		}

		/// <summary>
		/// Both getters and the threshold properties resolve through this table, so the class name
		/// must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/omron/healthcare/seltaza_connect/wrapper/VitalData", typeof (VitalData));
	}
}
