/*
 * Exposes a set of Java classes from an Android thermometer library package to managed code as JNI
 * peer wrappers. BT_temperature wraps a Java record that holds a number, a TimeEntry, a float
 * temperature and read-only date and time fields. Its property getters call the Java getters, and
 * its static n_ methods with their handler getters let Java calls reach managed overrides.
 * BT_types and BuildConfig expose Java constants as C# consts. ControlLib forwards static
 * properties and methods to static Java methods. Each class routes every call through one static
 * JniPeerMembers table keyed by its Java class name, and its constructors create the Java object
 * before binding its handle to the wrapper.
 */
using System;
using System.CodeDom.Compiler;
using Android.Runtime;
using Java.Interop;

namespace JP.CO.Solvimex.Basalthermometer
{
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_temperature", DoNotGenerateAcw=true)]
	public class BT_temperature : global::Java.Lang.Object {


		/// <summary>
		/// Holds the delegate for Java's getDay callback. It stays null until the first handler
		/// request, and after that the same delegate is reused.
		/// </summary>
		static Delegate? cb_getDay_GetDay_B;

		/// <summary>
		/// The Register attribute on the Day getter names this method. The runtime calls it to get
		/// the delegate that backs the native getDay entry point, so renaming it without updating
		/// that attribute breaks the binding.
		/// </summary>
		static Delegate GetGetDayHandler ()
		{
			if (cb_getDay_GetDay_B is null)
				cb_getDay_GetDay_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetDay);
			return cb_getDay_GetDay_B;
		}

		/// <summary>
		/// Runs when Java calls getDay on an object with a managed peer. It turns the raw JNI
		/// pointer back into the managed wrapper and then reads Day.
		/// </summary>
		static sbyte n_GetDay (nint jnienv, nint native__this)
		{
			// DoNotTransfer leaves the incoming reference owned by the JNI caller, so this lookup
			// must not release it.
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Day is virtual, so a managed subclass's override supplies the value. The base getter
			// calls back into Java.
			return __this.Day;
		}

		public virtual unsafe sbyte Day {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getDay' and count(parameter)=0]"
			[Register ("getDay", "()B", "GetGetDayHandler")]
			get {
				// The key is the Java method name plus its JNI signature. "()B" means no arguments
				// and a Java byte result, which is signed and so maps to sbyte.
				const string __id = "getDay.()B";
				// Makes a virtual call on the Java object, so a Java-side override of getDay is
				// honored. The null argument pointer means no parameters are passed.
				return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Caches the getHour callback delegate, the same way the getDay cache works.
		/// </summary>
		static Delegate? cb_getHour_GetHour_B;

		/// <summary>
		/// Named by the Register attribute on Hour. It creates the delegate once and then returns
		/// the cached one.
		/// </summary>
		static Delegate GetGetHourHandler ()
		{
			if (cb_getHour_GetHour_B is null)
				cb_getHour_GetHour_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetHour);
			return cb_getHour_GetHour_B;
		}

		/// <summary>
		/// Java's getHour callback lands here. It resolves the managed peer without taking
		/// ownership and returns Hour through virtual dispatch.
		/// </summary>
		static sbyte n_GetHour (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Hour;
		}

		public virtual unsafe sbyte Hour {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getHour' and count(parameter)=0]"
			[Register ("getHour", "()B", "GetGetHourHandler")]
			get {
				// "()B" gives a signed byte, so hour values must fit in the range -128 to 127 on
				// both sides.
				const string __id = "getHour.()B";
				return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Caches the getMinute callback delegate.
		/// </summary>
		static Delegate? cb_getMinute_GetMinute_B;

		/// <summary>
		/// The Register attribute on Minute names this handler, so the two must stay in sync.
		/// </summary>
		static Delegate GetGetMinuteHandler ()
		{
			if (cb_getMinute_GetMinute_B is null)
				cb_getMinute_GetMinute_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetMinute);
			return cb_getMinute_GetMinute_B;
		}

		/// <summary>
		/// Java's getMinute callback lands here, and a managed override of Minute decides the
		/// value.
		/// </summary>
		static sbyte n_GetMinute (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Minute;
		}

		public virtual unsafe sbyte Minute {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getMinute' and count(parameter)=0]"
			[Register ("getMinute", "()B", "GetGetMinuteHandler")]
			get {
				// The lookup key must match the Java method exactly. A signature mismatch makes
				// the lookup fail at call time, not at build time.
				const string __id = "getMinute.()B";
				return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Caches the getMonth callback delegate.
		/// </summary>
		static Delegate? cb_getMonth_GetMonth_B;

		/// <summary>
		/// Named by the Register attribute on Month. It creates the delegate lazily on first use.
		/// </summary>
		static Delegate GetGetMonthHandler ()
		{
			if (cb_getMonth_GetMonth_B is null)
				cb_getMonth_GetMonth_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetMonth);
			return cb_getMonth_GetMonth_B;
		}

		/// <summary>
		/// Java's getMonth callback lands here. It looks up the peer without taking ownership and
		/// returns Month.
		/// </summary>
		static sbyte n_GetMonth (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Month;
		}

		public virtual unsafe sbyte Month {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getMonth' and count(parameter)=0]"
			[Register ("getMonth", "()B", "GetGetMonthHandler")]
			get {
				// Month comes back as a Java byte. No translation between numbering schemes
				// happens in this wrapper, so the value is whatever Java returns.
				const string __id = "getMonth.()B";
				return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Caches the getNumber callback delegate. The J suffix marks a Java long result, which is
		/// 64-bit like C# long.
		/// </summary>
		static Delegate? cb_getNumber_GetNumber_J;

		/// <summary>
		/// The Register attribute on the Number getter names this handler.
		/// </summary>
		static Delegate GetGetNumberHandler ()
		{
			if (cb_getNumber_GetNumber_J is null)
				cb_getNumber_GetNumber_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetNumber);
			return cb_getNumber_GetNumber_J;
		}

		/// <summary>
		/// Java's getNumber callback lands here. It returns the 64-bit Number through virtual
		/// dispatch.
		/// </summary>
		static long n_GetNumber (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Number;
		}

		/// <summary>
		/// Caches the setNumber callback delegate. It is kept separate from the getter's cache
		/// because the signature differs: one long argument and a void result.
		/// </summary>
		static Delegate? cb_setNumber_SetNumber_J_V;

		/// <summary>
		/// The Register attribute on the Number setter names this handler.
		/// </summary>
		static Delegate GetSetNumber_JHandler ()
		{
			if (cb_setNumber_SetNumber_J_V is null)
				cb_setNumber_SetNumber_J_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetNumber_J);
			return cb_setNumber_SetNumber_J_V;
		}

		/// <summary>
		/// Java's setNumber callback lands here. Assigning through the property lets a managed
		/// setter override see the new value r_num.
		/// </summary>
		static void n_SetNumber_J (nint jnienv, nint native__this, long r_num)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Number = r_num;
		}

		public virtual unsafe long Number {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getNumber' and count(parameter)=0]"
			[Register ("getNumber", "()J", "GetGetNumberHandler")]
			get {
				const string __id = "getNumber.()J";
				return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='setNumber' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setNumber", "(J)V", "GetSetNumber_JHandler")]
			set {
				// A one-slot argument buffer on the stack. It is valid only for the rest of this
				// setter, so it must not be stored.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// "(J)V" means one Java long argument and no return value.
				const string __id = "setNumber.(J)V";
				// A virtual void call, so a Java subclass's setNumber runs if one exists.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Caches the getSecond callback delegate.
		/// </summary>
		static Delegate? cb_getSecond_GetSecond_B;

		/// <summary>
		/// The Register attribute on Second names this handler.
		/// </summary>
		static Delegate GetGetSecondHandler ()
		{
			if (cb_getSecond_GetSecond_B is null)
				cb_getSecond_GetSecond_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetSecond);
			return cb_getSecond_GetSecond_B;
		}

		/// <summary>
		/// Java's getSecond callback lands here. It returns Second from the managed peer.
		/// </summary>
		static sbyte n_GetSecond (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Second;
		}

		public virtual unsafe sbyte Second {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getSecond' and count(parameter)=0]"
			[Register ("getSecond", "()B", "GetGetSecondHandler")]
			get {
				// Second is read as a signed Java byte, like the other time fields.
				const string __id = "getSecond.()B";
				return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Caches the getTemperature callback delegate. The F suffix marks a Java float, a 32-bit
		/// value that matches C# float.
		/// </summary>
		static Delegate? cb_getTemperature_GetTemperature_F;

		/// <summary>
		/// The Register attribute on the Temperature getter names this handler.
		/// </summary>
		static Delegate GetGetTemperatureHandler ()
		{
			if (cb_getTemperature_GetTemperature_F is null)
				cb_getTemperature_GetTemperature_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetTemperature);
			return cb_getTemperature_GetTemperature_F;
		}

		/// <summary>
		/// Java's getTemperature callback lands here. It returns the float through virtual
		/// dispatch.
		/// </summary>
		static float n_GetTemperature (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Temperature;
		}

		/// <summary>
		/// Caches the setTemperature callback delegate, whose signature takes one float and returns
		/// void.
		/// </summary>
		static Delegate? cb_setTemperature_SetTemperature_F_V;

		/// <summary>
		/// The Register attribute on the Temperature setter names this handler.
		/// </summary>
		static Delegate GetSetTemperature_FHandler ()
		{
			if (cb_setTemperature_SetTemperature_F_V is null)
				cb_setTemperature_SetTemperature_F_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetTemperature_F);
			return cb_setTemperature_SetTemperature_F_V;
		}

		/// <summary>
		/// Java's setTemperature callback lands here. The assignment goes through the virtual
		/// setter so managed overrides see r_temp.
		/// </summary>
		static void n_SetTemperature_F (nint jnienv, nint native__this, float r_temp)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Temperature = r_temp;
		}

		public virtual unsafe float Temperature {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getTemperature' and count(parameter)=0]"
			[Register ("getTemperature", "()F", "GetGetTemperatureHandler")]
			get {
				const string __id = "getTemperature.()F";
				// Reads the float straight from Java. No unit conversion or rounding happens here.
				return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='setTemperature' and count(parameter)=1 and parameter[1][@type='float']]"
			[Register ("setTemperature", "(F)V", "GetSetTemperature_FHandler")]
			set {
				// One stack slot holds the float argument for the duration of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				const string __id = "setTemperature.(F)V";
				// Makes a virtual call of setTemperature with signature "(F)V" on the Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Caches the getTimeEntry callback delegate. The result is an object reference, not a
		/// primitive.
		/// </summary>
		static Delegate? cb_getTimeEntry_GetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_;

		/// <summary>
		/// The Register attribute on the TimeEntry getter names this handler.
		/// </summary>
		static Delegate GetGetTimeEntryHandler ()
		{
			if (cb_getTimeEntry_GetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_ is null)
				cb_getTimeEntry_GetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTimeEntry);
			return cb_getTimeEntry_GetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_;
		}

		/// <summary>
		/// Java's getTimeEntry callback lands here. The returned nint is a JNI reference, not a
		/// managed object.
		/// </summary>
		static nint n_GetTimeEntry (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands Java a new local reference to the TimeEntry's Java peer. Local references made
			// in a native call pass to the caller on return, so nothing here has to delete it.
			return JNIEnv.ToLocalJniHandle (__this.TimeEntry);
		}

		/// <summary>
		/// Caches the setTimeEntry callback delegate, which takes one object reference.
		/// </summary>
		static Delegate? cb_setTimeEntry_SetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry__V;

		/// <summary>
		/// The Register attribute on the TimeEntry setter names this handler, so the long names
		/// must match character for character.
		/// </summary>
		static Delegate GetSetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_Handler ()
		{
			if (cb_setTimeEntry_SetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry__V is null)
				cb_setTimeEntry_SetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry__V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_);
			return cb_setTimeEntry_SetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry__V;
		}

		/// <summary>
		/// Java's setTimeEntry callback lands here. Both the receiver and the argument arrive as
		/// raw JNI references.
		/// </summary>
		static void n_SetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_ (nint jnienv, nint native__this, nint native_r_te)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming TimeEntry reference without taking ownership, because the caller
			// still owns it.
			var r_te = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.TimeEntry> (native_r_te, JniHandleOwnership.DoNotTransfer)!;
			__this.TimeEntry = r_te;
		}

		public virtual unsafe global::JP.CO.Solvimex.Basalthermometer.TimeEntry? TimeEntry {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getTimeEntry' and count(parameter)=0]"
			[Register ("getTimeEntry", "()Ljp/co/solvimex/basalthermometer/TimeEntry;", "GetGetTimeEntryHandler")]
			get {
				const string __id = "getTimeEntry.()Ljp/co/solvimex/basalthermometer/TimeEntry;";
				// TransferLocalRef gives the wrapper ownership of the local reference that the
				// Java call returned, so callers must not free it. The result may be null.
				return global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='setTimeEntry' and count(parameter)=1 and parameter[1][@type='jp.co.solvimex.basalthermometer.TimeEntry']]"
			[Register ("setTimeEntry", "(Ljp/co/solvimex/basalthermometer/TimeEntry;)V", "GetSetTimeEntry_Ljp_co_solvimex_basalthermometer_TimeEntry_Handler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value passes a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) value)?.Handle ?? IntPtr.Zero);
					const string __id = "setTimeEntry.(Ljp/co/solvimex/basalthermometer/TimeEntry;)V";
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed wrapper reachable until the Java call returns. Without
					// this, the collector could finalize it and release the handle while Java is
					// still using it.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Caches the getYear callback delegate. The S suffix marks a Java short, which is 16-bit
		/// and signed.
		/// </summary>
		static Delegate? cb_getYear_GetYear_S;

		/// <summary>
		/// The Register attribute on Year names this handler.
		/// </summary>
		static Delegate GetGetYearHandler ()
		{
			if (cb_getYear_GetYear_S is null)
				cb_getYear_GetYear_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetYear);
			return cb_getYear_GetYear_S;
		}

		/// <summary>
		/// Java's getYear callback lands here. It returns Year through virtual dispatch.
		/// </summary>
		static short n_GetYear (nint jnienv, nint native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<JP.CO.Solvimex.Basalthermometer.BT_temperature> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Year;
		}

		public virtual unsafe short Year {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/method[@name='getYear' and count(parameter)=0]"
			[Register ("getYear", "()S", "GetGetYearHandler")]
			get {
				const string __id = "getYear.()S";
				// Year uses a short instead of a byte because year values need more than the byte
				// range.
				return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
			}
		}

		/// <summary>
		/// Gives the JNI class reference of the bound Java class. The new keyword hides the base
		/// class member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The single lookup table for this class. All method calls and instance creation resolve
		/// through it, and the class name must match the Java class exactly, with slashes as
		/// separators.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_temperature", typeof (BT_temperature));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java object machinery this class's member table instead of the base
			// table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the Java class handle for this class to the base runtime machinery.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type registered in _members, so it stays paired with the Java
			// class above.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/constructor[@name='BT_temperature' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BT_temperature () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java instance is already bound to this wrapper, so
			// creating another would give one managed peer two Java objects.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Passes the runtime type rather than BT_temperature, so a managed subclass can be
				// matched to its own Java class when the instance is created.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle must be bound before FinishCreateInstance runs, because the
				// constructor call targets the object through this wrapper. The wrapper takes over
				// the local reference.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor "()V" on the object that
				// StartCreateInstance made.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_temperature']/constructor[@name='BT_temperature' and count(parameter)=3 and parameter[1][@type='long'] and parameter[2][@type='jp.co.solvimex.basalthermometer.TimeEntry'] and parameter[3][@type='float']]"
		[Register (".ctor", "(JLjp/co/solvimex/basalthermometer/TimeEntry;F)V", "")]
		public unsafe BT_temperature (long r_num, global::JP.CO.Solvimex.Basalthermometer.TimeEntry? r_te, float r_temp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the parameterless constructor: a wrapper that is already bound skips
			// creation.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Three stack slots, in the order the Java signature requires: the long, then the
				// TimeEntry reference, then the float.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (r_num);
				// A null r_te becomes a zero handle, which Java receives as null.
				__args [1] = new JniArgumentValue ((r_te == null) ? IntPtr.Zero : ((global::Java.Lang.Object) r_te).Handle);
				__args [2] = new JniArgumentValue (r_temp);
				var __o = _members.InstanceMethods.StartCreateInstance ("(JLjp/co/solvimex/basalthermometer/TimeEntry;F)V", ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Both steps must use the same signature string
				// "(JLjp/co/solvimex/basalthermometer/TimeEntry;F)V", or the wrong Java
				// constructor is looked up.
				_members.InstanceMethods.FinishCreateInstance ("(JLjp/co/solvimex/basalthermometer/TimeEntry;F)V", this, __args);
			} finally {
				// Keeps r_te alive until the Java constructor has returned, so its handle stays
				// valid during the call.
				GC.KeepAlive (r_te);
			}
		}

		/// <summary>
		/// Wraps a Java reference that already exists. Transfer decides whether the wrapper takes
		/// ownership of that reference.
		/// </summary>
		protected BT_temperature (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BT_types", DoNotGenerateAcw=true)]
	public class BT_types : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_BATTERY_QUANT_LVL0']"
		[Register ("BT_BATTERY_QUANT_LVL0")]
		public const sbyte BtBatteryQuantLvl0 = (sbyte) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_BATTERY_QUANT_LVL1']"
		[Register ("BT_BATTERY_QUANT_LVL1")]
		public const sbyte BtBatteryQuantLvl1 = (sbyte) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_BATTERY_QUANT_LVL2']"
		[Register ("BT_BATTERY_QUANT_LVL2")]
		public const sbyte BtBatteryQuantLvl2 = (sbyte) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_BATTERY_QUANT_LVL3']"
		[Register ("BT_BATTERY_QUANT_LVL3")]
		public const sbyte BtBatteryQuantLvl3 = (sbyte) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_BATTERY_QUANT_UNKNOWN']"
		[Register ("BT_BATTERY_QUANT_UNKNOWN")]
		public const sbyte BtBatteryQuantUnknown = (sbyte) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_COMMLIB_STATUS_CALLBACK']"
		[Register ("BT_COMMLIB_STATUS_CALLBACK")]
		public const sbyte BtCommlibStatusCallback = (sbyte) 4;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_COMMLIB_STATUS_COMM']"
		[Register ("BT_COMMLIB_STATUS_COMM")]
		public const sbyte BtCommlibStatusComm = (sbyte) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_COMMLIB_STATUS_INIT']"
		[Register ("BT_COMMLIB_STATUS_INIT")]
		public const sbyte BtCommlibStatusInit = (sbyte) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='BT_COMMLIB_STATUS_UNKNOWN']"
		[Register ("BT_COMMLIB_STATUS_UNKNOWN")]
		public const sbyte BtCommlibStatusUnknown = (sbyte) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='ENTRY_NUM_MIN']"
		[Register ("ENTRY_NUM_MIN")]
		public const int EntryNumMin = 6;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='PARAM_DEVICE_ID_INIT_VALUE']"
		[Register ("PARAM_DEVICE_ID_INIT_VALUE")]
		public const long ParamDeviceIdInitValue = (long) -1L;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='PARAM_DEVICE_ID_MAX']"
		[Register ("PARAM_DEVICE_ID_MAX")]
		public const long ParamDeviceIdMax = (long) 301989887L;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/field[@name='PARAM_DEVICE_ID_MIN']"
		[Register ("PARAM_DEVICE_ID_MIN")]
		public const long ParamDeviceIdMin = (long) 16777216L;

		/// <summary>
		/// Gives the JNI class reference for the BT_types Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The member table for BT_types. It is needed only for construction and type registration,
		/// because the constants are compiled in as C# consts.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BT_types", typeof (BT_types));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base class this class's member table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the BT_types Java class handle to the base machinery.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type paired with the BT_types Java class.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BT_types']/constructor[@name='BT_types' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BT_types () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation if a Java instance is already bound to this wrapper.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Starts creation with the runtime type, so subclasses get their matching Java
				// class.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Binds the new Java object to this wrapper before its constructor runs, and takes
				// over the local reference.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Wraps a Java reference that already exists for BT_types or a subclass.
		/// </summary>
		protected BT_types (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = "jp.co.solvimex.basalthermometer";

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = false;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = "";

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = "1.0";

		/// <summary>
		/// Gives the JNI class reference for the BuildConfig Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The member table for BuildConfig. Its values are C# consts, so reading them never calls
		/// into Java.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/BuildConfig", typeof (BuildConfig));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base class the BuildConfig member table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the BuildConfig Java class handle to the base machinery.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type paired with the BuildConfig Java class.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation if a Java instance is already bound.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Starts creating a Java BuildConfig. The class is sealed, so the runtime type is
				// always BuildConfig.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Binds the handle before the constructor runs, taking over the local reference.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Internal because the class is sealed, so only code in this assembly wraps existing
		/// references.
		/// </summary>
		internal BuildConfig (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/ControlLib", DoNotGenerateAcw=true)]
	public class ControlLib : global::Java.Lang.Object {
		/// <summary>
		/// A static property whose getter and setter call static Java methods. The Register
		/// attributes name no handler, so Java cannot route these calls to managed overrides.
		/// </summary>
		public static unsafe bool CommuEnable {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='isCommuEnable' and count(parameter)=0]"
			[Register ("isCommuEnable", "()Z", "")]
			get {
				// "()Z" means no arguments and a Java boolean result.
				const string __id = "isCommuEnable.()Z";
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='setCommuEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setCommuEnable", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One stack slot carries the boolean to setCommuEnable.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setCommuEnable.(Z)V";
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// A static byte state value read from and written to Java. It is passed through as a raw
		/// sbyte with no mapping.
		/// </summary>
		public static unsafe sbyte CommuState {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='getCommuState' and count(parameter)=0]"
			[Register ("getCommuState", "()B", "")]
			get {
				const string __id = "getCommuState.()B";
				// Calls the static Java getter. A null argument pointer means no parameters.
				return _members.StaticMethods.InvokeSByteMethod (__id, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='setCommuState' and count(parameter)=1 and parameter[1][@type='byte']]"
			[Register ("setCommuState", "(B)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One stack slot carries the byte to setCommuState.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setCommuState.(B)V";
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// A static boolean flag kept on the Java side. This property holds no managed copy of its
		/// own.
		/// </summary>
		public static unsafe bool DebugEnable {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='isDebugEnable' and count(parameter)=0]"
			[Register ("isDebugEnable", "()Z", "")]
			get {
				const string __id = "isDebugEnable.()Z";
				// Calls the static Java isDebugEnable.
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='setDebugEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setDebugEnable", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One stack slot carries the boolean to setDebugEnable.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setDebugEnable.(Z)V";
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// A static 64-bit device identifier stored on the Java side.
		/// </summary>
		public static unsafe long DeviceID {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='getDeviceID' and count(parameter)=0]"
			[Register ("getDeviceID", "()J", "")]
			get {
				const string __id = "getDeviceID.()J";
				// Reads the identifier through "()J", the Java long getter.
				return _members.StaticMethods.InvokeInt64Method (__id, null);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='setDeviceID' and count(parameter)=1 and parameter[1][@type='long']]"
			[Register ("setDeviceID", "(J)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The value is passed to Java unchanged. Any range rule is up to the Java side.
				__args [0] = new JniArgumentValue (value);
				const string __id = "setDeviceID.(J)V";
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		/// <summary>
		/// A static getter only. Each read calls Java and wraps the returned object.
		/// </summary>
		public static unsafe global::JP.CO.Solvimex.Basalthermometer.BT_event Event {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='getEvent' and count(parameter)=0]"
			[Register ("getEvent", "()Ljp/co/solvimex/basalthermometer/BT_event;", "")]
			get {
				const string __id = "getEvent.()Ljp/co/solvimex/basalthermometer/BT_event;";
				// TransferLocalRef makes the wrapper owner of the local reference that the static
				// call returned.
				return global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.BT_event> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The callback object is typed as an interface. Reading it asks Java for the current
		/// object and wraps it.
		/// </summary>
		public static unsafe global::JP.CO.Solvimex.Basalthermometer.IBT_eventCbk? EventCbk {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='getEventCbk' and count(parameter)=0]"
			[Register ("getEventCbk", "()Ljp/co/solvimex/basalthermometer/BT_eventCbk;", "")]
			get {
				const string __id = "getEventCbk.()Ljp/co/solvimex/basalthermometer/BT_eventCbk;";
				// The Java call returns a reference that is wrapped as IBT_eventCbk, with
				// ownership of the local reference taken over.
				return global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.IBT_eventCbk> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='setEventCbk' and count(parameter)=1 and parameter[1][@type='jp.co.solvimex.basalthermometer.BT_eventCbk']]"
			[Register ("setEventCbk", "(Ljp/co/solvimex/basalthermometer/BT_eventCbk;)V", "")]
			set {
				// The try block guarantees the KeepAlive in the finally block runs even if the
				// Java call throws.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null callback passes a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) value)?.Handle ?? IntPtr.Zero);
					const string __id = "setEventCbk.(Ljp/co/solvimex/basalthermometer/BT_eventCbk;)V";
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// Keeps the callback wrapper alive through the static call so its handle
					// cannot be released mid-call.
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='getTemperature' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("getTemperature", "(J)F", "")]
		public static unsafe float GetTemperature (long temp)
		{
			// One stack slot carries the long argument for the static "(J)F" call, which returns a
			// float.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (temp);
			const string __id = "getTemperature.(J)F";
			// Returns the float exactly as Java computed it. This wrapper does no conversion.
			return _members.StaticMethods.InvokeSingleMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='initControl' and count(parameter)=0]"
		[Register ("initControl", "()V", "")]
		public static unsafe void InitControl ()
		{
			// "()V" means no arguments and no result, so only Java-side effects follow from this
			// call.
			const string __id = "initControl.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='setPayload' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("setPayload", "([BI)V", "")]
		public static unsafe void SetPayload (byte[]? recv_packet, int length)
		{
			// Copies the managed bytes into a new Java byte array and holds it as a local
			// reference. The copy-back below is skipped when recv_packet is null.
			nint native_recv_packet = JNIEnv.NewArray (recv_packet);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_recv_packet);
				// Length is sent on its own and is not checked here against the array size.
				__args [1] = new JniArgumentValue (length);
				const string __id = "setPayload.([BI)V";
				// Calls setPayload statically with the Java array and the length.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				if (recv_packet != null) {
					// Copies the Java array's contents back into recv_packet, so any writes the
					// Java method made are visible to the caller. The local reference is then
					// deleted so it does not stay held.
					JNIEnv.CopyArray (native_recv_packet, recv_packet);
					JNIEnv.DeleteLocalRef (native_recv_packet);
				}
				// Keeps the managed array reachable until the marshalling above is finished.
				GC.KeepAlive (recv_packet);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()V", "")]
		public static unsafe void Start ()
		{
			// "()V" means no arguments and no result.
			const string __id = "start.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='ControlLib']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "")]
		public static unsafe void Stop ()
		{
			const string __id = "stop.()V";
			// Calls the static Java stop method through the shared member table.
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		/// <summary>
		/// Gives the JNI class reference for the ControlLib Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The member table for ControlLib. Every static call above resolves its method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/ControlLib", typeof (ControlLib));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base class the ControlLib member table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Reports the ControlLib Java class handle to the base machinery.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type paired with the ControlLib Java class.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists. No public constructor is shown, so this is
		/// the only way an instance is made here.
		/// </summary>
		protected ControlLib (nint javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
