/*
 * Wraps a Java class as a managed peer so that C# reads and writes of its int and string fields
 * become JNI calls on the underlying Java object. Each Java method has two sides. A managed member
 * invokes the Java method by its name-and-signature id through the shared _members descriptor. A
 * static n_ callback, reached through a lazily cached delegate named in the Register attribute,
 * lets Java calls land on C# overrides in managed subclasses. Strings leave as Java strings
 * created with JNIEnv.NewString, whose local reference is then deleted, and return through
 * JNIEnv.GetString.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper {
	/// <java-name>
	/// jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo
	/// </java-name>
	[global::Android.Runtime.Register ("jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo", DoNotGenerateAcw=true)]
	public class EquipmentInfo : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI class handle resolved by _members; the new modifier hides the base
		/// Java.Lang.Object member so code asking this type gets the EquipmentInfo Java class
		/// rather than java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared descriptor to the base class so base-class operations look methods up
		/// in this class's Java type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
		/// type mark the edge of this binding, both taken from the same _members descriptor.
		/// </summary>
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
		/// Copied as compile-time constants from the Java static fields registered under these
		/// names, so the C# value is fixed into callers and does not follow a change on the Java
		/// side until rebuilt.
		/// </summary>
		[global::Android.Runtime.Register ("EQUIP_INFO_CODE_REGISTERED_FLAG")]
		public const int EquipInfoCodeRegisteredFlag = (int) 0;

		[global::Android.Runtime.Register ("EQUIP_INFO_VALUE_REGISTERED")]
		public const int EquipInfoValueRegistered = (int) 1;
		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer states whether this peer
		/// takes over javaReference or leaves its lifetime with the caller.
		/// </summary>
		protected EquipmentInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/runtime/constructor[@name='EquipmentInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EquipmentInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java object already exists, for example when Java
			// constructed it and is activating the managed peer, so creating a second Java
			// instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// GetType() rather than typeof(EquipmentInfo) makes a managed subclass instantiate its
			// own Java class, so Java calls on the new object can reach the subclass overrides.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// The local reference from StartCreateInstance is handed to this peer, which takes it
			// over and frees the local one.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// The Java constructor work finishes only after the handle is attached to this peer,
			// so the order of these three calls matters.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
		/// <summary>
		/// Null until GetGetDataIdHandler first runs; afterwards the same delegate is reused for
		/// every registration.
		/// </summary>
		static Delegate? cb_getDataId_GetDataId_I;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on DataId's getter; the runtime calls it when binding
		/// Java's getDataId to a managed override, and it wraps n_GetDataId once and caches it.
		/// </summary>
		static Delegate GetGetDataIdHandler ()
		{
			if (cb_getDataId_GetDataId_I == null)
				cb_getDataId_GetDataId_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDataId);
			return cb_getDataId_GetDataId_I;
		}

		/// <summary>
		/// Entry point from Java: finds the managed peer for the Java this without taking ownership
		/// of that reference, then reads the virtual DataId so a subclass override supplies the
		/// value.
		/// </summary>
		static int n_GetDataId (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.DataId;
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setDataId callback, filled on first use like the getter's.
		/// </summary>
		static Delegate? cb_setDataId_SetDataId_I_V;
#pragma warning disable 0169
		static Delegate GetSetDataId_IHandler ()
		{
			if (cb_setDataId_SetDataId_I_V == null)
				cb_setDataId_SetDataId_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDataId_I);
			return cb_setDataId_SetDataId_I_V;
		}

		/// <summary>
		/// Java's int argument arrives unchanged and is assigned through the virtual setter, so an
		/// override sees exactly what Java passed.
		/// </summary>
		static void n_SetDataId_I (IntPtr jnienv, IntPtr native__this, int dataId)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DataId = dataId;
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected and virtual, so only subclasses read or write it; both accessors forward to
		/// the Java getter and setter by their JNI signatures.
		/// </summary>
		protected virtual unsafe int DataId {
			[global::Android.Runtime.Register ("getDataId", "()I", "GetGetDataIdHandler")]
			get {
				const string __id = "getDataId.()I";
				// The InvokeVirtual helpers call the Java method virtually for a plain
				// EquipmentInfo and non-virtually for a managed subclass, so an override calling
				// base reaches Java instead of looping back into itself.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("setDataId", "(I)V", "GetSetDataId_IHandler")]
			set {
				const string __id = "setDataId.(I)V";
				// One stack slot holds the single int argument; it lives only until the setter
				// returns, which outlasts the synchronous Java call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Cached delegate for the getDataValue callback; the L in its marshal type means it
		/// returns an object reference.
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
		/// Returns a fresh Java string local reference built from the override's result; a null
		/// string becomes a zero handle, which Java sees as null.
		/// </summary>
		static IntPtr n_GetDataValue (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? __ret = __this.DataValue;
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_setDataValue_SetDataValue_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetSetDataValue_Ljava_lang_String_Handler ()
		{
			if (cb_setDataValue_SetDataValue_Ljava_lang_String__V == null)
				cb_setDataValue_SetDataValue_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDataValue_Ljava_lang_String_);
			return cb_setDataValue_SetDataValue_Ljava_lang_String__V;
		}

		static void n_SetDataValue_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dataValue)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer because the argument reference belongs to the Java caller; it is read
			// into a .NET string but not deleted here.
			string? dataValue = JNIEnv.GetString (native_dataValue, JniHandleOwnership.DoNotTransfer);
			__this.DataValue = dataValue;
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected virtual string pair; null passes through in both directions as a Java null.
		/// </summary>
		protected virtual unsafe string? DataValue {
			[global::Android.Runtime.Register ("getDataValue", "()Ljava/lang/String;", "GetGetDataValueHandler")]
			get {
				const string __id = "getDataValue.()Ljava/lang/String;";
				// TransferLocalRef lets GetString delete the local reference Java returned once it
				// has copied the text, so repeated reads do not build up references.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setDataValue", "(Ljava/lang/String;)V", "GetSetDataValue_Ljava_lang_String_Handler")]
			set {
				const string __id = "setDataValue.(Ljava/lang/String;)V";
				// A new Java string is created for each call; null yields a zero handle instead of
				// an empty string.
				var native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Deleted in finally so the local reference is released even when the Java
					// setter throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for getDeviceType; DeviceType has only a getter, and its value is set
		/// through SetDeviceType.
		/// </summary>
		static Delegate? cb_getDeviceType_GetDeviceType_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetDeviceTypeHandler ()
		{
			if (cb_getDeviceType_GetDeviceType_Ljava_lang_String_ == null)
				cb_getDeviceType_GetDeviceType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceType);
			return cb_getDeviceType_GetDeviceType_Ljava_lang_String_;
		}

		/// <summary>
		/// Same pattern as n_GetDataValue: the override's string becomes a new Java local reference
		/// that Java takes over.
		/// </summary>
		static IntPtr n_GetDeviceType (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? __ret = __this.DeviceType;
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Public read-only view; the result comes from Java each time, so it reflects any earlier
		/// SetDeviceType call on the same object.
		/// </summary>
		public virtual unsafe string? DeviceType {
			// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='getDeviceType' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDeviceType", "()Ljava/lang/String;", "GetGetDeviceTypeHandler")]
			get {
				const string __id = "getDeviceType.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the getRegisteredFlag callback.
		/// </summary>
		static Delegate? cb_getRegisteredFlag_GetRegisteredFlag_I;
#pragma warning disable 0169
		static Delegate GetGetRegisteredFlagHandler ()
		{
			if (cb_getRegisteredFlag_GetRegisteredFlag_I == null)
				cb_getRegisteredFlag_GetRegisteredFlag_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRegisteredFlag);
			return cb_getRegisteredFlag_GetRegisteredFlag_I;
		}

		/// <summary>
		/// Reads the virtual RegisteredFlag so a subclass override, not only the Java field,
		/// answers Java's call.
		/// </summary>
		static int n_GetRegisteredFlag (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.RegisteredFlag;
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Public getter only; writes go through the protected SetRegisteredFlag method. The
		/// returned int is not checked against EquipInfoCodeRegisteredFlag or any other value here.
		/// </summary>
		public virtual unsafe int RegisteredFlag {
			[global::Android.Runtime.Register ("getRegisteredFlag", "()I", "GetGetRegisteredFlagHandler")]
			get {
				const string __id = "getRegisteredFlag.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Cached delegate for the getSerialId callback.
		/// </summary>
		static Delegate? cb_getSerialId_GetSerialId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSerialIdHandler ()
		{
			if (cb_getSerialId_GetSerialId_Ljava_lang_String_ == null)
				cb_getSerialId_GetSerialId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSerialId);
			return cb_getSerialId_GetSerialId_Ljava_lang_String_;
		}

		/// <summary>
		/// Returns the override's SerialId as a new Java string local reference, or a zero handle
		/// for null.
		/// </summary>
		static IntPtr n_GetSerialId (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? __ret = __this.SerialId;
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Public read-only string read freshly from Java on each access; setting happens through
		/// SetSerialId.
		/// </summary>
		public virtual unsafe string? SerialId {
			[global::Android.Runtime.Register ("getSerialId", "()Ljava/lang/String;", "GetGetSerialIdHandler")]
			get {
				const string __id = "getSerialId.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the getUserId callback.
		/// </summary>
		static Delegate? cb_getUserId_GetUserId_I;
#pragma warning disable 0169
		static Delegate GetGetUserIdHandler ()
		{
			if (cb_getUserId_GetUserId_I == null)
				cb_getUserId_GetUserId_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetUserId);
			return cb_getUserId_GetUserId_I;
		}

		/// <summary>
		/// Forwards Java's getUserId to the virtual UserId so subclass overrides are honoured.
		/// </summary>
		static int n_GetUserId (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.UserId;
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Public int getter; the matching writer is the protected SetUserId method.
		/// </summary>
		public virtual unsafe int UserId {
			[global::Android.Runtime.Register ("getUserId", "()I", "GetGetUserIdHandler")]
			get {
				const string __id = "getUserId.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Cached delegate for the isRegistEquipment callback.
		/// </summary>
		static Delegate? cb_isRegistEquipment_IsRegistEquipment_I;
#pragma warning disable 0169
		static Delegate GetIsRegistEquipmentHandler ()
		{
			if (cb_isRegistEquipment_IsRegistEquipment_I == null)
				cb_isRegistEquipment_IsRegistEquipment_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_IsRegistEquipment);
			return cb_isRegistEquipment_IsRegistEquipment_I;
		}

		/// <summary>
		/// Unlike the property callbacks, this one calls a method, so the override of
		/// IsRegistEquipment supplies the result.
		/// </summary>
		static int n_IsRegistEquipment (IntPtr jnienv, IntPtr native__this)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.IsRegistEquipment ();
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='isRegistEquipment' and count(parameter)=0]"
		[global::Android.Runtime.Register ("isRegistEquipment", "()I", "GetIsRegistEquipmentHandler")]
		protected virtual unsafe int IsRegistEquipment ()
		{
			const string __id = "isRegistEquipment.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for the setDeviceType callback.
		/// </summary>
		static Delegate? cb_setDeviceType_SetDeviceType_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetSetDeviceType_Ljava_lang_String_Handler ()
		{
			if (cb_setDeviceType_SetDeviceType_Ljava_lang_String__V == null)
				cb_setDeviceType_SetDeviceType_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDeviceType_Ljava_lang_String_);
			return cb_setDeviceType_SetDeviceType_Ljava_lang_String__V;
		}

		/// <summary>
		/// The Java parameter name deviceModel is kept; the string is copied without taking
		/// ownership of Java's reference, then passed to the virtual setter.
		/// </summary>
		static void n_SetDeviceType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_deviceModel)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? deviceModel = JNIEnv.GetString (native_deviceModel, JniHandleOwnership.DoNotTransfer);
			__this.SetDeviceType (deviceModel);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='setDeviceType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setDeviceType", "(Ljava/lang/String;)V", "GetSetDeviceType_Ljava_lang_String_Handler")]
		protected virtual unsafe void SetDeviceType (string? deviceModel)
		{
			const string __id = "setDeviceType.(Ljava/lang/String;)V";
			// The local reference is deleted in finally, as in DataValue's setter, whether or not
			// the Java call succeeds.
			var native_deviceModel = JNIEnv.NewString (deviceModel);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_deviceModel);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_deviceModel);
			}
		}

		/// <summary>
		/// Cached delegate for the setEquipmentId callback; the class has no matching getter.
		/// </summary>
		static Delegate? cb_setEquipmentId_SetEquipmentId_I_V;
#pragma warning disable 0169
		static Delegate GetSetEquipmentId_IHandler ()
		{
			if (cb_setEquipmentId_SetEquipmentId_I_V == null)
				cb_setEquipmentId_SetEquipmentId_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetEquipmentId_I);
			return cb_setEquipmentId_SetEquipmentId_I_V;
		}

		/// <summary>
		/// Passes Java's int straight to the virtual SetEquipmentId so an override receives it.
		/// </summary>
		static void n_SetEquipmentId_I (IntPtr jnienv, IntPtr native__this, int equipmentId)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetEquipmentId (equipmentId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='setEquipmentId' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setEquipmentId", "(I)V", "GetSetEquipmentId_IHandler")]
		protected virtual unsafe void SetEquipmentId (int equipmentId)
		{
			// Writes go only to Java; since no getter exists here, the value can be read back only
			// through Java-side code.
			const string __id = "setEquipmentId.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (equipmentId);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the setRegisteredFlag callback.
		/// </summary>
		static Delegate? cb_setRegisteredFlag_SetRegisteredFlag_I_V;
#pragma warning disable 0169
		static Delegate GetSetRegisteredFlag_IHandler ()
		{
			if (cb_setRegisteredFlag_SetRegisteredFlag_I_V == null)
				cb_setRegisteredFlag_SetRegisteredFlag_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetRegisteredFlag_I);
			return cb_setRegisteredFlag_SetRegisteredFlag_I_V;
		}

		/// <summary>
		/// Routes Java's setRegisteredFlag to the virtual method so an override can take the value.
		/// </summary>
		static void n_SetRegisteredFlag_I (IntPtr jnienv, IntPtr native__this, int registeredFlag)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetRegisteredFlag (registeredFlag);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='setRegisteredFlag' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setRegisteredFlag", "(I)V", "GetSetRegisteredFlag_IHandler")]
		protected virtual unsafe void SetRegisteredFlag (int registeredFlag)
		{
			// Any int is forwarded unchecked; the two constants above are not enforced here.
			const string __id = "setRegisteredFlag.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (registeredFlag);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the setSerialId callback.
		/// </summary>
		static Delegate? cb_setSerialId_SetSerialId_Ljava_lang_String__V;
#pragma warning disable 0169
		static Delegate GetSetSerialId_Ljava_lang_String_Handler ()
		{
			if (cb_setSerialId_SetSerialId_Ljava_lang_String__V == null)
				cb_setSerialId_SetSerialId_Ljava_lang_String__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSerialId_Ljava_lang_String_);
			return cb_setSerialId_SetSerialId_Ljava_lang_String__V;
		}

		/// <summary>
		/// Copies Java's string argument without taking ownership, then calls the virtual
		/// SetSerialId.
		/// </summary>
		static void n_SetSerialId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serialId)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? serialId = JNIEnv.GetString (native_serialId, JniHandleOwnership.DoNotTransfer);
			__this.SetSerialId (serialId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='setSerialId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setSerialId", "(Ljava/lang/String;)V", "GetSetSerialId_Ljava_lang_String_Handler")]
		protected virtual unsafe void SetSerialId (string? serialId)
		{
			const string __id = "setSerialId.(Ljava/lang/String;)V";
			// A new local reference is made per call and released in the finally below.
			var native_serialId = JNIEnv.NewString (serialId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_serialId);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_serialId);
			}
		}

		/// <summary>
		/// Cached delegate for the setUserId callback.
		/// </summary>
		static Delegate? cb_setUserId_SetUserId_I_V;
#pragma warning disable 0169
		static Delegate GetSetUserId_IHandler ()
		{
			if (cb_setUserId_SetUserId_I_V == null)
				cb_setUserId_SetUserId_I_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetUserId_I);
			return cb_setUserId_SetUserId_I_V;
		}

		/// <summary>
		/// Forwards Java's int to the virtual SetUserId.
		/// </summary>
		static void n_SetUserId_I (IntPtr jnienv, IntPtr native__this, int userId)
		{
			JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo __this = global::Java.Lang.Object.GetObject<JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.EquipmentInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.SetUserId (userId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/runtime/class[@jni-class-name='jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo']/method[@name='setUserId' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setUserId", "(I)V", "GetSetUserId_IHandler")]
		protected virtual unsafe void SetUserId (int userId)
		{
			// The stack-allocated argument array holds the single int for the duration of the
			// synchronous call.
			const string __id = "setUserId.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (userId);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Built once when the type initializes; ties the Java class name to this managed type, and
		/// each __id above is resolved through it, so a wrong name or signature fails only when
		/// that member is first used.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/omron/healthcare/seltaza_connect/wrapper/EquipmentInfo", typeof (EquipmentInfo));
	}
}
