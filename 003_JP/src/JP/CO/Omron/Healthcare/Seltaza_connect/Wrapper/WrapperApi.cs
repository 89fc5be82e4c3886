/*
 * Lets C# code construct a Java helper and call it over JNI to read vital-data records, count
 * them, and list devices. Each managed call turns its string arguments into JNI local references
 * and packs every argument into a stack array in the order of the JNI signature. It then invokes
 * the Java method through the shared static _members table and frees the strings in a finally
 * block. The reverse path runs through pairs of a lazily cached delegate getter and a static n_
 * callback: Java reaches the callback when a managed subclass overrides a method, and the callback
 * resolves the managed peer, converts the arguments, calls the virtual C# member and returns its
 * result as a new local reference. The constants mirror Java static fields, and the interface at
 * the end declares a Java listener with two no-argument callbacks.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper
{

	/// <summary>
	/// Maps this type to its JNI class name; DoNotGenerateAcw=true means no Java-side wrapper class
	/// is produced for it, so the existing Java class is used as is.
	/// </summary>
	[Register ("jp/co/omron/healthcare/seltaza_connect/wrapper/WrapperApi", DoNotGenerateAcw=true)]
	public class WrapperApi : Java.Lang.Object {
		/// <summary>
		/// Raw JNI class handle, read from the shared _members table each time rather than cached
		/// separately.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from editor completion; it hands the base Java.Lang.Object
		/// this class's member table, so field and method lookups resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the base machinery, both taken from _members, so the pair stays consistent with
		/// class_ref.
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
		/// Used by the runtime to wrap an already existing Java reference; transfer says whether
		/// this wrapper takes ownership of that reference or leaves it with the caller.
		/// </summary>
		protected WrapperApi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// SUCCESS
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("SUCCESS")]
		public const int Success = (int) 0;

		/// <java-name>
		/// BASE_URI
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("BASE_URI")]
		public const string BaseUri = (string) "content://jp.co.omron.healthcare.omron_connect.vitaldatacontentprovider/";

		/// <java-name>
		/// DIVIDED_MEASUREMENT
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("DIVIDED_MEASUREMENT")]
		public const string DividedMeasurement = (string) "measurement";

		/// <java-name>
		/// DIVIDED_MEASUREMENT_DETAILS
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("DIVIDED_MEASUREMENT_DETAILS")]
		public const string DividedMeasurementDetails = (string) "measurementDetails";

		/// <java-name>
		/// DIVIDED_ACTUAL_START_DATE_UTC
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("DIVIDED_ACTUAL_START_DATE_UTC")]
		public const string DividedActualStartDateUtc = (string) "actualStartDate";

		/// <java-name>
		/// DIVIDED_DATA_PERIOD
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("DIVIDED_DATA_PERIOD")]
		public const string DividedDataPeriod = (string) "dataPeriod";

		/// <java-name>
		/// UNDEFINED_ERROR
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("UNDEFINED_ERROR")]
		public const int UndefinedError = (int) -1000;

		/// <java-name>
		/// AUTHENTICATION_FAILED
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("AUTHENTICATION_FAILED")]
		public const int AuthenticationFailed = (int) -5;

		/// <java-name>
		/// NOT_INSTALL_ERROR
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("NOT_INSTALL_ERROR")]
		public const int NotInstallError = (int) -3;

		/// <java-name>
		/// PARAMETER_ERROR
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("PARAMETER_ERROR")]
		public const int ParameterError = (int) -2;

		/// <java-name>
		/// VERSION_ERROR
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("VERSION_ERROR")]
		public const int VersionError = (int) -1;

		/// <java-name>
		/// AUTHENTICATION_FAILED_BY_APP_IDENTIFIERS
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("AUTHENTICATION_FAILED_BY_APP_IDENTIFIERS")]
		public const int AuthenticationFailedByAppIdentifiers = (int) 500;

		/// <java-name>
		/// AUTHENTICATION_FAILED_BY_APP_ID
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("AUTHENTICATION_FAILED_BY_APP_ID")]
		public const int AuthenticationFailedByAppId = (int) 501;

		/// <java-name>
		/// AUTHENTICATION_FAILED_BY_URL_SCHEME
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("AUTHENTICATION_FAILED_BY_URL_SCHEME")]
		public const int AuthenticationFailedByUrlScheme = (int) 502;

		/// <java-name>
		/// AUTHENTICATION_FAILED_BY_CERTIFICATE_HASH_VALUE
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("AUTHENTICATION_FAILED_BY_CERTIFICATE_HASH_VALUE")]
		public const int AuthenticationFailedByCertificateHashValue = (int) 503;

		/// <java-name>
		/// UNAUTHORIZED_USER
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("UNAUTHORIZED_USER")]
		public const int UnauthorizedUser = (int) 504;

		/// <java-name>
		/// EQUIPMENT_INFO_DATA_ID_BIRTHDAY
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("EQUIPMENT_INFO_DATA_ID_BIRTHDAY")]
		public const int EquipmentInfoDataIdBirthday = (int) 4101;

		/// <java-name>
		/// EQUIPMENT_INFO_DATA_ID_SEX
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("EQUIPMENT_INFO_DATA_ID_SEX")]
		public const int EquipmentInfoDataIdSex = (int) 4102;

		/// <java-name>
		/// EQUIPMENT_INFO_DATA_ID_HEIGHT
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("EQUIPMENT_INFO_DATA_ID_HEIGHT")]
		public const int EquipmentInfoDataIdHeight = (int) 4103;

		/// <java-name>
		/// EQUIPMENT_INFO_DATA_ID_WEIGHT
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("EQUIPMENT_INFO_DATA_ID_WEIGHT")]
		public const int EquipmentInfoDataIdWeight = (int) 4104;

		/// <java-name>
		/// EQUIPMENT_INFO_DATA_ID_STRIDE
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("EQUIPMENT_INFO_DATA_ID_STRIDE")]
		public const int EquipmentInfoDataIdStride = (int) 4105;

		/// <java-name>
		/// EQUIPMENT_INFO_DATA_ID_AGE
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("EQUIPMENT_INFO_DATA_ID_AGE")]
		public const int EquipmentInfoDataIdAge = (int) 4131;

		/// <java-name>
		/// KBN_NOT_CONTAIN_CORRECTED_DATE
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("KBN_NOT_CONTAIN_CORRECTED_DATE")]
		public const int KbnNotContainCorrectedDate = (int) 0;

		/// <java-name>
		/// KBN_CONTAIN_CORRECTED_DATE
		/// </java-name>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "IDE0051:Remove unused private members", Justification = "Field or property is used by Android.")]
		[Register ("KBN_CONTAIN_CORRECTED_DATE")]
		public const int KbnContainCorrectedDate = (int) 1;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.omron.healthcare.seltaza_connect.wrapper']/class[@name='WrapperApi']/constructor[@name='WrapperApi' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe WrapperApi (global::Android.Content.Context context, string appId, string packageName) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the runtime builds this object for a Java instance that already exists, Handle
			// is already set, and returning here keeps a second Java object from being created.
			if (Handle != IntPtr.Zero)
				return;

			// appId and packageName become JNI local string references, which the finally block
			// deletes whether construction succeeds or throws.
			var native_appId = JNIEnv.NewString (appId);
			var native_packageName = JNIEnv.NewString (packageName);
			try {
				// Slots 0 to 2 follow the descriptor (Context, String, String) returning void; any
				// change in order or count would pass the wrong values to the Java constructor.
				var __args = stackalloc JniArgumentValue [3];
				// A null context is passed as a zero handle, which JNI treats as Java null;
				// otherwise the handle of the context's Java peer is used.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_appId);
				__args [2] = new JniArgumentValue (native_packageName);
				// StartCreateInstance yields the Java object for GetType(), so a managed subclass
				// gets its own Java type, SetHandle binds it to this wrapper and takes over the
				// local reference, then FinishCreateInstance completes construction with the same
				// descriptor and arguments; Finish needs the handle already set.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_appId);
				JNIEnv.DeleteLocalRef (native_packageName);
				// Keeps the managed context reachable until the Java constructor has returned, so
				// its handle stays valid for the whole call.
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Caches the wrapped delegate for the ten-argument GetVitalData callback, so the handler
		/// below builds it only once and returns that instance on later lookups.
		/// </summary>
		static Delegate? cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String__Ljava_util_ArrayList_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the third argument of GetVitalData's Register attribute; the runtime asks for
		/// it when a managed subclass overrides this overload, so Java calls to the method are
		/// routed to the n_ callback below.
		/// </summary>
		static Delegate GetGetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Handler ()
		{
			// The cast to _JniMarshal_PPLLJJIIIZIL_L fixes the native shape: env and this
			// pointers, two object references, two longs, three ints, a bool, an int and an object
			// reference, returning an object reference.
			if (cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String__Ljava_util_ArrayList_ == null)
				cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String__Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJJIIIZIL_L) n_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_);
			return cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String__Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Java-side entry point: jnienv and native__this come first, followed by the Java
		/// arguments as raw JNI values, with strings as references and numbers passed by value.
		/// </summary>
		static IntPtr n_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_model, IntPtr native_index, long from, long to, int order, int offset, int count, bool containDividedData, int userId, IntPtr native_serialId)
		{
			// DoNotTransfer because the Java caller still owns its local reference; GetObject only
			// looks up or creates the managed peer for it.
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The ! only silences nullable analysis and adds no runtime check; serialId, unlike
			// model and index, is declared nullable and has no !.
			var model = Android.Runtime.JNIEnv.GetString (native_model, JniHandleOwnership.DoNotTransfer)!;
			var index = Android.Runtime.JNIEnv.GetString (native_index, JniHandleOwnership.DoNotTransfer)!;
			var serialId = Android.Runtime.JNIEnv.GetString (native_serialId, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual managed method, so a subclass override runs, and converts the
			// returned list into a new local reference that the Java caller then owns.
			var __ret = JavaList<VitalData>.ToLocalJniHandle (__this.GetVitalData (model, index, from, to, order, offset, count, containDividedData, userId, serialId));
			return __ret;
		}
#pragma warning restore 0169

		/// <java-name>
		/// GetVitalData
		/// </java-name>
		[Register ("GetVitalData", "(Ljava/lang/String;Ljava/lang/String;JJIIIZILjava/lang/String;)Ljava/util/ArrayList;", "GetGetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Handler")]
		public virtual unsafe global::System.Collections.Generic.IList<VitalData>? GetVitalData (string? model, string? index, long from, long to, int order, int offset, int count, bool containDividedData, int userId, string? serialId)
		{
			// Each string becomes a JNI local reference; all three are deleted in the finally
			// block, so repeated calls do not fill the JNI local reference table even when the
			// Java call throws.
			var native_model = JNIEnv.NewString (model);
			var native_index = JNIEnv.NewString (index);
			var native_serialId = JNIEnv.NewString (serialId);
			try {
				// Ten slots match the descriptor (String, String, long, long, int, int, int,
				// boolean, int, String) returning ArrayList; from and to, for example, go into
				// slots 2 and 3 as 64-bit J values.
				var __args = stackalloc JniArgumentValue [10];
				__args [0] = new JniArgumentValue (native_model);
				__args [1] = new JniArgumentValue (native_index);
				__args [2] = new JniArgumentValue (from);
				__args [3] = new JniArgumentValue (to);
				__args [4] = new JniArgumentValue (order);
				__args [5] = new JniArgumentValue (offset);
				__args [6] = new JniArgumentValue (count);
				__args [7] = new JniArgumentValue (containDividedData);
				__args [8] = new JniArgumentValue (userId);
				__args [9] = new JniArgumentValue (native_serialId);
				// The key is the Java method name, a dot, and its descriptor, which picks this
				// overload; for a managed subclass the call targets this class's Java method, so
				// an override that calls base does not loop back through n_.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GetVitalData.(Ljava/lang/String;Ljava/lang/String;JJIIIZILjava/lang/String;)Ljava/util/ArrayList;", this, __args);
				// TransferLocalRef hands the returned local reference to the list wrapper, which
				// takes ownership of it, so the reference is not deleted here.
				return JavaList<VitalData>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_model);
				JNIEnv.DeleteLocalRef (native_index);
				JNIEnv.DeleteLocalRef (native_serialId);
			}
		}

		/// <summary>
		/// Same caching as above, for the eleven-argument overload whose descriptor ends in an
		/// extra Z.
		/// </summary>
		static Delegate? cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Z_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetGetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_ZHandler ()
		{
			// _JniMarshal_PPLLJJIIIZILZ_L differs from the ten-argument shape only by the trailing
			// bool carrying isContainCorrectedDate.
			if (cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Z_Ljava_util_ArrayList_ == null)
				cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Z_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJJIIIZILZ_L) n_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Z);
			return cb_GetVitalData_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Z_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Mirrors the ten-argument callback and forwards isContainCorrectedDate unchanged to the
		/// eleven-argument managed overload.
		/// </summary>
		static IntPtr n_GetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_model, IntPtr native_index, long from, long to, int order, int offset, int count, bool containDividedData, int userId, IntPtr native_serialId, bool isContainCorrectedDate)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var model = Android.Runtime.JNIEnv.GetString (native_model, JniHandleOwnership.DoNotTransfer)!;
			var index = Android.Runtime.JNIEnv.GetString (native_index, JniHandleOwnership.DoNotTransfer)!;
			var serialId = Android.Runtime.JNIEnv.GetString (native_serialId, JniHandleOwnership.DoNotTransfer);
			// The result goes back to Java as a new local reference owned by the caller, exactly
			// as in the shorter overload.
			var __ret = JavaList<VitalData>.ToLocalJniHandle (__this.GetVitalData (model, index, from, to, order, offset, count, containDividedData, userId, serialId, isContainCorrectedDate));
			return __ret;
		}
#pragma warning restore 0169

		/// <java-name>
		/// GetVitalData
		/// </java-name>
		[Register ("GetVitalData", "(Ljava/lang/String;Ljava/lang/String;JJIIIZILjava/lang/String;Z)Ljava/util/ArrayList;", "GetGetVitalData_Ljava_lang_String_Ljava_lang_String_JJIIIZILjava_lang_String_ZHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<VitalData>? GetVitalData (string? model, string? index, long from, long to, int order, int offset, int count, bool containDividedData, int userId, string? serialId, bool isContainCorrectedDate)
		{
			var native_model = JNIEnv.NewString (model);
			var native_index = JNIEnv.NewString (index);
			var native_serialId = JNIEnv.NewString (serialId);
			try {
				// Slots 0 to 9 match the ten-argument overload and slot 10 adds
				// isContainCorrectedDate; Java tells the two methods apart only by that trailing Z
				// in the descriptor.
				var __args = stackalloc JniArgumentValue [11];
				__args [0] = new JniArgumentValue (native_model);
				__args [1] = new JniArgumentValue (native_index);
				__args [2] = new JniArgumentValue (from);
				__args [3] = new JniArgumentValue (to);
				__args [4] = new JniArgumentValue (order);
				__args [5] = new JniArgumentValue (offset);
				__args [6] = new JniArgumentValue (count);
				__args [7] = new JniArgumentValue (containDividedData);
				__args [8] = new JniArgumentValue (userId);
				__args [9] = new JniArgumentValue (native_serialId);
				__args [10] = new JniArgumentValue (isContainCorrectedDate);
				// This key must carry the full eleven-argument descriptor; using the shorter one
				// would call the other Java overload with the wrong number of arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GetVitalData.(Ljava/lang/String;Ljava/lang/String;JJIIIZILjava/lang/String;Z)Ljava/util/ArrayList;", this, __args);
				return JavaList<VitalData>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_model);
				JNIEnv.DeleteLocalRef (native_index);
				JNIEnv.DeleteLocalRef (native_serialId);
			}
		}

		/// <summary>
		/// Caches the delegate for the four-argument count callback, built once on first request.
		/// </summary>
		static Delegate? cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJ_I;
#pragma warning disable 0169
		static Delegate GetGetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJHandler ()
		{
			// _JniMarshal_PPLLJJ_I: env and this pointers, two object references and two longs,
			// returning an int.
			if (cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJ_I == null)
				cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJ_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJJ_I) n_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJ);
			return cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJ_I;
		}

		/// <summary>
		/// Converts model and index from Java strings, passes from and to through as longs, and
		/// returns the managed count straight to Java as a JNI int.
		/// </summary>
		static int n_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJ (IntPtr jnienv, IntPtr native__this, IntPtr native_model, IntPtr native_index, long from, long to)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var model = Android.Runtime.JNIEnv.GetString (native_model, JniHandleOwnership.DoNotTransfer)!;
			var index = Android.Runtime.JNIEnv.GetString (native_index, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.GetVitalDataCount (model, index, from, to);
			return __ret;
		}
#pragma warning restore 0169

		/// <java-name>
		/// GetVitalDataCount
		/// </java-name>
		[Register ("GetVitalDataCount", "(Ljava/lang/String;Ljava/lang/String;JJ)I", "GetGetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJHandler")]
		public virtual unsafe int GetVitalDataCount (string? model, string? index, long from, long to)
		{
			var native_model = JNIEnv.NewString (model);
			var native_index = JNIEnv.NewString (index);
			try {
				// Four slots follow the descriptor (String, String, long, long) returning int.
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_model);
				__args [1] = new JniArgumentValue (native_index);
				__args [2] = new JniArgumentValue (from);
				__args [3] = new JniArgumentValue (to);
				// The Java int comes back by value, so there is no result reference to transfer;
				// only the two string references need freeing.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("GetVitalDataCount.(Ljava/lang/String;Ljava/lang/String;JJ)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_model);
				JNIEnv.DeleteLocalRef (native_index);
			}
		}

		/// <summary>
		/// Caches the delegate for the count overload that adds the isContainCorrectedDate flag.
		/// </summary>
		static Delegate? cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZ_I;
#pragma warning disable 0169
		static Delegate GetGetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZHandler ()
		{
			// _JniMarshal_PPLLJJZ_I adds a trailing bool to the four-argument count shape.
			if (cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZ_I == null)
				cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZ_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJJZ_I) n_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZ);
			return cb_GetVitalDataCount_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZ_I;
		}

		/// <summary>
		/// Forwards isContainCorrectedDate with the other arguments to the five-argument managed
		/// overload.
		/// </summary>
		static int n_GetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZ (IntPtr jnienv, IntPtr native__this, IntPtr native_model, IntPtr native_index, long from, long to, bool isContainCorrectedDate)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var model = Android.Runtime.JNIEnv.GetString (native_model, JniHandleOwnership.DoNotTransfer)!;
			var index = Android.Runtime.JNIEnv.GetString (native_index, JniHandleOwnership.DoNotTransfer)!;
			var __ret = __this.GetVitalDataCount (model, index, from, to, isContainCorrectedDate);
			return __ret;
		}
#pragma warning restore 0169

		/// <java-name>
		/// GetVitalDataCount
		/// </java-name>
		[Register ("GetVitalDataCount", "(Ljava/lang/String;Ljava/lang/String;JJZ)I", "GetGetVitalDataCount_Ljava_lang_String_Ljava_lang_String_JJZHandler")]
		public virtual unsafe int GetVitalDataCount (string? model, string? index, long from, long to, bool isContainCorrectedDate)
		{
			var native_model = JNIEnv.NewString (model);
			var native_index = JNIEnv.NewString (index);
			try {
				// Slot 4 holds the flag; the descriptor (String, String, long, long, boolean)
				// returning int separates this overload from the four-argument one.
				var __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_model);
				__args [1] = new JniArgumentValue (native_index);
				__args [2] = new JniArgumentValue (from);
				__args [3] = new JniArgumentValue (to);
				__args [4] = new JniArgumentValue (isContainCorrectedDate);
				return _members.InstanceMethods.InvokeVirtualInt32Method ("GetVitalDataCount.(Ljava/lang/String;Ljava/lang/String;JJZ)I", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_model);
				JNIEnv.DeleteLocalRef (native_index);
			}
		}

		/// <summary>
		/// Caches the delegate for the no-argument Java getDeveiceList, which is exposed in C# as
		/// the DeveiceList property rather than as a method.
		/// </summary>
		static Delegate? cb_getDeveiceList_GetDeveiceList_Ljava_util_ArrayList_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the DeveiceList getter; the (Z) overload uses
		/// GetGetDeveiceList_ZHandler instead, and both Java methods share the name getDeveiceList
		/// and differ only by descriptor.
		/// </summary>
		static Delegate GetGetDeveiceListHandler ()
		{
			if (cb_getDeveiceList_GetDeveiceList_Ljava_util_ArrayList_ == null)
				cb_getDeveiceList_GetDeveiceList_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeveiceList);
			return cb_getDeveiceList_GetDeveiceList_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Reads the virtual DeveiceList property, so a subclass override runs, and returns its
		/// list to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetDeveiceList (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = JavaList<EquipmentInfo>.ToLocalJniHandle (__this.DeveiceList);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Caches the delegate for the getDeveiceList overload that takes deleteFlag.
		/// </summary>
		static Delegate? cb_getDeveiceList_GetDeveiceList_Z_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetGetDeveiceList_ZHandler ()
		{
			if (cb_getDeveiceList_GetDeveiceList_Z_Ljava_util_ArrayList_ == null)
				cb_getDeveiceList_GetDeveiceList_Z_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetDeveiceList_Z);
			return cb_getDeveiceList_GetDeveiceList_Z_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// deleteFlag is forwarded unchanged to the managed overload; its result is converted the
		/// same way as the no-argument version.
		/// </summary>
		static IntPtr n_GetDeveiceList_Z (IntPtr jnienv, IntPtr native__this, bool deleteFlag)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = JavaList<EquipmentInfo>.ToLocalJniHandle (__this.GetDeveiceList (deleteFlag));
			return __ret;
		}
#pragma warning restore 0169

		/// <java-name>
		/// getDeveiceList
		/// </java-name>
		[Register ("getDeveiceList", "(Z)Ljava/util/ArrayList;", "GetGetDeveiceList_ZHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<EquipmentInfo>? GetDeveiceList (bool deleteFlag)
		{
			// A single boolean slot; with no string arguments there are no local references to
			// free, so no finally block is needed.
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (deleteFlag);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getDeveiceList.(Z)Ljava/util/ArrayList;", this, __args);
			// The returned local reference passes to the list wrapper as in the other
			// list-returning calls.
			return JavaList<EquipmentInfo>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <java-name>
		/// getDeveiceList
		/// </java-name>
		public virtual unsafe global::System.Collections.Generic.IList<EquipmentInfo>? DeveiceList {
			// The Register attribute sits on the getter because the property wraps the no-argument
			// Java method.
			[Register ("getDeveiceList", "()Ljava/util/ArrayList;", "GetGetDeveiceListHandler")]
			get {
				// null stands for an empty argument list, matching the descriptor with no
				// parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getDeveiceList.()Ljava/util/ArrayList;", this, null);
				return JavaList<EquipmentInfo>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Caches the delegate for getDeviceListEx, which returns EquipmentInfoEx items instead of
		/// EquipmentInfo.
		/// </summary>
		static Delegate? cb_getDeviceListEx_GetDeviceListEx_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetGetDeviceListExHandler ()
		{
			if (cb_getDeviceListEx_GetDeviceListEx_Ljava_util_ArrayList_ == null)
				cb_getDeviceListEx_GetDeviceListEx_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceListEx);
			return cb_getDeviceListEx_GetDeviceListEx_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Reads the virtual DeviceListEx property and hands its list back to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetDeviceListEx (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.WrapperApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var __ret = JavaList<EquipmentInfoEx>.ToLocalJniHandle (__this.DeviceListEx);
			return __ret;
		}
#pragma warning restore 0169

		/// <java-name>
		/// getDeviceListEx
		/// </java-name>
		public virtual unsafe global::System.Collections.Generic.IList<EquipmentInfoEx>? DeviceListEx {
			[Register ("getDeviceListEx", "()Ljava/util/ArrayList;", "GetGetDeviceListExHandler")]
			get {
				// Same no-argument pattern as DeveiceList, with its own descriptor key and element
				// type.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getDeviceListEx.()Ljava/util/ArrayList;", this, null);
				return JavaList<EquipmentInfoEx>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Shared by every member above for class, method and constructor lookups; built from the
		/// JNI class name and the managed type, and read through class_ref, JniPeerMembers and
		/// ThresholdClass.
		/// </summary>
		private static  readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/omron/healthcare/seltaza_connect/wrapper/WrapperApi", typeof (WrapperApi));
	}
}


namespace JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper
{



	/// <summary>
	/// Maps the interface to a Java listener type with two no-argument void callbacks; the third
	/// Register argument names the invoker type the runtime uses when a Java object implementing it
	/// is handed to managed code.
	/// </summary>
	[global::Android.Runtime.Register ("jp/co/omron/healthcare/seltaza_connect/wrapper/WrapperApiListener", "", "JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.IWrapperApiListenerInvoker")]
	public interface IWrapperApiListener : global::Java.Util.IEventListener, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.omron.healthcare.seltaza_connect.wrapper']/interface[@name='WrapperApiListener']/method[@name='inputText' and count(parameter)=0]"
		[global::Android.Runtime.Register ("inputText", "()V", "GetInputTextHandler:JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.IWrapperApiListenerInvoker, VelvaLin")]
		void InputText ();

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.omron.healthcare.seltaza_connect.wrapper']/interface[@name='WrapperApiListener']/method[@name='noInputText' and count(parameter)=0]"
		[global::Android.Runtime.Register ("noInputText", "()V", "GetNoInputTextHandler:JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper.IWrapperApiListenerInvoker, VelvaLin")]
		void NoInputText ();
	}
}
