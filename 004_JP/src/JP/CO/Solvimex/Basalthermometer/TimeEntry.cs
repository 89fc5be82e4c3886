/*
 * Wraps a Java time value made of year, month, day, hour, minute, second and millisecond, plus a
 * byte-array form whose length constant is nine. No value is held in managed fields: each property
 * getter and setter calls the matching Java accessor through the static member table _members. For
 * each accessor there is a cached static delegate and an n_ method that Java calls when a managed
 * subclass is involved; that method finds the managed peer from the JNI handle and calls the
 * virtual member. Constructors create a Java object only if no handle is bound yet.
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
	// Metadata.xml XPath class reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']"
	[global::Android.Runtime.Register ("jp/co/solvimex/basalthermometer/TimeEntry", DoNotGenerateAcw=true)]
	public class TimeEntry : global::Java.Lang.Object {

		/// <summary>
		/// Mirrors the Java constant TIME_ENTRY_ARRAY_LEN, and as a C# const its value is compiled
		/// into calling code, so it must be kept equal to the Java field by hand.
		/// </summary>
		[global::Android.Runtime.Register ("TIME_ENTRY_ARRAY_LEN")]
		public const int TimeEntryArrayLen = 9;

		/// <summary>
		/// Handle to this Java class, resolved through _members, and hidden with new so this type's
		/// class is returned instead of the base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Single table for this type that looks up method IDs by the name.signature strings used
		/// below, and every constructor, property and array call goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("jp/co/solvimex/basalthermometer/TimeEntry", typeof (TimeEntry));

		/// <include file="Documentation/jp.co.solvimex.basalthermometer/TimeEntry.xml" path="/api/*[@name='TimeEntry'][0]" />
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <include file="Documentation/jp.co.solvimex.basalthermometer/TimeEntry.xml" path="/api/*[@name='TimeEntry'][0]" />
		protected override IntPtr ThresholdClass {
			// Reports this binding's Java class from _members instead of the base Object class.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <include file="Documentation/jp.co.solvimex.basalthermometer/TimeEntry.xml" path="/api/*[@name='TimeEntry'][0]" />
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, where transfer decides whether this wrapper
		/// takes over the JNI reference or only borrows it.
		/// </summary>
		protected TimeEntry (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/constructor[@name='TimeEntry' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe TimeEntry ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this object is already bound to a Java instance, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// The runtime type is passed so that a managed subclass gets its own Java counterpart
			// instead of a plain TimeEntry.
			global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// This wrapper takes ownership of the new local reference.
			SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			// Comes after SetHandle because it works on the handle just stored, and the null
			// argument list matches the ()V signature.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/constructor[@name='TimeEntry' and count(parameter)=7 and parameter[1][@type='short'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte'] and parameter[6][@type='byte'] and parameter[7][@type='short']]"
		[global::Android.Runtime.Register (".ctor", "(SBBBBBS)V", "")]
		public unsafe TimeEntry (short r_year, sbyte r_month, sbyte r_day, sbyte r_hour, sbyte r_minute, sbyte r_second, short r_millisecond)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(SBBBBBS)V";
			// Seven slots in the order of the signature (SBBBBBS): a short year, five sbyte
			// fields, then a short millisecond. An sbyte holds -128 to 127 and a short holds
			// -32768 to 32767, so these C# types bound what can be sent.
			JniArgumentValue* __args = stackalloc JniArgumentValue [7];
			__args [0] = new JniArgumentValue (r_year);
			__args [1] = new JniArgumentValue (r_month);
			__args [2] = new JniArgumentValue (r_day);
			__args [3] = new JniArgumentValue (r_hour);
			__args [4] = new JniArgumentValue (r_minute);
			__args [5] = new JniArgumentValue (r_second);
			__args [6] = new JniArgumentValue (r_millisecond);
			// Same order as the parameterless constructor (start, set the handle, finish), with
			// the argument block passed to both calls.
			global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the getDay callback, created once and then reused.
		/// </summary>
		static Delegate? cb_getDay_GetDay_B;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the Day getter; the runtime asks for it when binding
		/// getDay, and it wraps n_GetDay with JNINativeWrapper only once.
		/// </summary>
		static Delegate GetGetDayHandler ()
		{
			if (cb_getDay_GetDay_B == null)
				cb_getDay_GetDay_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetDay);
			return cb_getDay_GetDay_B;
		}

		/// <summary>
		/// Java reaches this through the delegate: it borrows the object handle, finds the managed
		/// peer and returns its Day, so a subclass override of Day supplies the value.
		/// </summary>
		static sbyte n_GetDay (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Day;
		}
#pragma warning restore 0169

		static Delegate? cb_setDay_SetDay_B_V;
#pragma warning disable 0169
		/// <summary>
		/// Setter counterpart of GetGetDayHandler, wrapping n_SetDay_B.
		/// </summary>
		static Delegate GetSetDay_BHandler ()
		{
			if (cb_setDay_SetDay_B_V == null)
				cb_setDay_SetDay_B_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetDay_B);
			return cb_setDay_SetDay_B_V;
		}

		static void n_SetDay_B (IntPtr jnienv, IntPtr native__this, sbyte r_day)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Assigns through the virtual property, so any subclass override of the setter runs.
			__this.Day = r_day;
		}
#pragma warning restore 0169

		/// <summary>
		/// Nothing is stored in managed code, so every get or set crosses to Java getDay or setDay
		/// on this object's handle.
		/// </summary>
		public virtual unsafe sbyte Day {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getDay' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDay", "()B", "GetGetDayHandler")]
			get {
				// The id is the Java name and the JNI signature joined by a dot; ()B means no
				// arguments and a byte result, which C# sees as sbyte.
				const string __id = "getDay.()B";
				try {
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setDay", "(B)V", "GetSetDay_BHandler")]
			set {
				const string __id = "setDay.(B)V";
				// One stack-allocated argument slot holding the new value, released when the
				// setter returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Hour repeats the Day pattern: a cached delegate, a handler, n_ callbacks, and a property
		/// that forwards to getHour and setHour.
		/// </summary>
		static Delegate? cb_getHour_GetHour_B;
#pragma warning disable 0169
		static Delegate GetGetHourHandler ()
		{
			if (cb_getHour_GetHour_B == null)
				cb_getHour_GetHour_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetHour);
			return cb_getHour_GetHour_B;
		}

		static sbyte n_GetHour (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Hour;
		}
#pragma warning restore 0169

		static Delegate? cb_setHour_SetHour_B_V;
#pragma warning disable 0169
		static Delegate GetSetHour_BHandler ()
		{
			if (cb_setHour_SetHour_B_V == null)
				cb_setHour_SetHour_B_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetHour_B);
			return cb_setHour_SetHour_B_V;
		}

		static void n_SetHour_B (IntPtr jnienv, IntPtr native__this, sbyte r_hour)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Goes through the virtual Hour setter, as n_SetDay_B does for Day.
			__this.Hour = r_hour;
		}
#pragma warning restore 0169

		public virtual unsafe sbyte Hour {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getHour' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getHour", "()B", "GetGetHourHandler")]
			get {
				const string __id = "getHour.()B";
				try {
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setHour", "(B)V", "GetSetHour_BHandler")]
			set {
				const string __id = "setHour.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// MilliSecond uses a short instead of an sbyte: the signatures ()S and (S)V, the
		/// _JniMarshal_PP_S and _JniMarshal_PPS_V delegate shapes, and InvokeVirtualInt16Method.
		/// </summary>
		static Delegate? cb_getMilliSecond_GetMilliSecond_S;
#pragma warning disable 0169
		static Delegate GetGetMilliSecondHandler ()
		{
			if (cb_getMilliSecond_GetMilliSecond_S == null)
				cb_getMilliSecond_GetMilliSecond_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetMilliSecond);
			return cb_getMilliSecond_GetMilliSecond_S;
		}

		static short n_GetMilliSecond (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.MilliSecond;
		}
#pragma warning restore 0169

		static Delegate? cb_setMilliSecond_SetMilliSecond_S_V;
#pragma warning disable 0169
		static Delegate GetSetMilliSecond_SHandler ()
		{
			if (cb_setMilliSecond_SetMilliSecond_S_V == null)
				cb_setMilliSecond_SetMilliSecond_S_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_SetMilliSecond_S);
			return cb_setMilliSecond_SetMilliSecond_S_V;
		}

		static void n_SetMilliSecond_S (IntPtr jnienv, IntPtr native__this, short r_millisecond)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MilliSecond = r_millisecond;
		}
#pragma warning restore 0169

		/// <summary>
		/// A value outside the short range cannot be set from C#, because the setter takes a short.
		/// </summary>
		public virtual unsafe short MilliSecond {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getMilliSecond' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMilliSecond", "()S", "GetGetMilliSecondHandler")]
			get {
				const string __id = "getMilliSecond.()S";
				try {
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setMilliSecond", "(S)V", "GetSetMilliSecond_SHandler")]
			set {
				const string __id = "setMilliSecond.(S)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Minute, Month and Second repeat the sbyte pattern of Day, and only the Java method names
		/// differ.
		/// </summary>
		static Delegate? cb_getMinute_GetMinute_B;
#pragma warning disable 0169
		static Delegate GetGetMinuteHandler ()
		{
			if (cb_getMinute_GetMinute_B == null)
				cb_getMinute_GetMinute_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetMinute);
			return cb_getMinute_GetMinute_B;
		}

		static sbyte n_GetMinute (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Minute;
		}
#pragma warning restore 0169

		static Delegate? cb_setMinute_SetMinute_B_V;
#pragma warning disable 0169
		static Delegate GetSetMinute_BHandler ()
		{
			if (cb_setMinute_SetMinute_B_V == null)
				cb_setMinute_SetMinute_B_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetMinute_B);
			return cb_setMinute_SetMinute_B_V;
		}

		static void n_SetMinute_B (IntPtr jnienv, IntPtr native__this, sbyte r_minute)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Minute = r_minute;
		}
#pragma warning restore 0169

		public virtual unsafe sbyte Minute {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getMinute' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMinute", "()B", "GetGetMinuteHandler")]
			get {
				const string __id = "getMinute.()B";
				try {
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setMinute", "(B)V", "GetSetMinute_BHandler")]
			set {
				const string __id = "setMinute.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached getMonth delegate, created on the first request.
		/// </summary>
		static Delegate? cb_getMonth_GetMonth_B;
#pragma warning disable 0169
		static Delegate GetGetMonthHandler ()
		{
			if (cb_getMonth_GetMonth_B == null)
				cb_getMonth_GetMonth_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetMonth);
			return cb_getMonth_GetMonth_B;
		}

		static sbyte n_GetMonth (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Month;
		}
#pragma warning restore 0169

		static Delegate? cb_setMonth_SetMonth_B_V;
#pragma warning disable 0169
		static Delegate GetSetMonth_BHandler ()
		{
			if (cb_setMonth_SetMonth_B_V == null)
				cb_setMonth_SetMonth_B_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetMonth_B);
			return cb_setMonth_SetMonth_B_V;
		}

		static void n_SetMonth_B (IntPtr jnienv, IntPtr native__this, sbyte r_month)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Uses the virtual Month setter, so a subclass override sees the value Java sent.
			__this.Month = r_month;
		}
#pragma warning restore 0169

		public virtual unsafe sbyte Month {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getMonth' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMonth", "()B", "GetGetMonthHandler")]
			get {
				const string __id = "getMonth.()B";
				try {
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setMonth", "(B)V", "GetSetMonth_BHandler")]
			set {
				const string __id = "setMonth.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached getSecond delegate, created on the first request.
		/// </summary>
		static Delegate? cb_getSecond_GetSecond_B;
#pragma warning disable 0169
		static Delegate GetGetSecondHandler ()
		{
			if (cb_getSecond_GetSecond_B == null)
				cb_getSecond_GetSecond_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetSecond);
			return cb_getSecond_GetSecond_B;
		}

		static sbyte n_GetSecond (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Second;
		}
#pragma warning restore 0169

		static Delegate? cb_setSecond_SetSecond_B_V;
#pragma warning disable 0169
		static Delegate GetSetSecond_BHandler ()
		{
			if (cb_setSecond_SetSecond_B_V == null)
				cb_setSecond_SetSecond_B_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetSecond_B);
			return cb_setSecond_SetSecond_B_V;
		}

		static void n_SetSecond_B (IntPtr jnienv, IntPtr native__this, sbyte r_second)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Second = r_second;
		}
#pragma warning restore 0169

		public virtual unsafe sbyte Second {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getSecond' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSecond", "()B", "GetGetSecondHandler")]
			get {
				const string __id = "getSecond.()B";
				try {
					return _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setSecond", "(B)V", "GetSetSecond_BHandler")]
			set {
				const string __id = "setSecond.(B)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Year uses the short pattern, like MilliSecond.
		/// </summary>
		static Delegate? cb_getYear_GetYear_S;
#pragma warning disable 0169
		static Delegate GetGetYearHandler ()
		{
			if (cb_getYear_GetYear_S == null)
				cb_getYear_GetYear_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetYear);
			return cb_getYear_GetYear_S;
		}

		static short n_GetYear (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Year;
		}
#pragma warning restore 0169

		static Delegate? cb_setYear_SetYear_S_V;
#pragma warning disable 0169
		static Delegate GetSetYear_SHandler ()
		{
			if (cb_setYear_SetYear_S_V == null)
				cb_setYear_SetYear_S_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPS_V) n_SetYear_S);
			return cb_setYear_SetYear_S_V;
		}

		static void n_SetYear_S (IntPtr jnienv, IntPtr native__this, short r_year)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Year = r_year;
		}
#pragma warning restore 0169

		public virtual unsafe short Year {
			// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getYear' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getYear", "()S", "GetGetYearHandler")]
			get {
				const string __id = "getYear.()S";
				try {
					// The ()S result comes back as a short through InvokeVirtualInt16Method.
					return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setYear", "(S)V", "GetSetYear_SHandler")]
			set {
				const string __id = "setYear.(S)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for getArray; its shape _JniMarshal_PP_L returns a JNI handle instead of
		/// a primitive.
		/// </summary>
		static Delegate? cb_getArray_GetArray_arrayB;
#pragma warning disable 0169
		static Delegate GetGetArrayHandler ()
		{
			if (cb_getArray_GetArray_arrayB == null)
				cb_getArray_GetArray_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetArray);
			return cb_getArray_GetArray_arrayB;
		}

		static IntPtr n_GetArray (IntPtr jnienv, IntPtr native__this)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is copied into a new Java byte array, and its reference goes back
			// to the Java caller.
			return JNIEnv.NewArray (__this.GetArray ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='getArray' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getArray", "()[B", "GetGetArrayHandler")]
		public virtual unsafe byte[] GetArray ()
		{
			const string __id = "getArray.()[B";
			try {
			// The returned Java array reference is taken over (TransferLocalRef), copied into a
			// new managed byte[], then released. A null Java array gives null, and later changes
			// to the managed copy do not reach the Java object.
			return (byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for setArray, created on the first request.
		/// </summary>
		static Delegate? cb_setArray_SetArray_arrayB_V;
#pragma warning disable 0169
		static Delegate GetSetArray_arrayBHandler ()
		{
			if (cb_setArray_SetArray_arrayB_V == null)
				cb_setArray_SetArray_arrayB_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetArray_arrayB);
			return cb_setArray_SetArray_arrayB_V;
		}

		static void n_SetArray_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_array)
		{
			global::JP.CO.Solvimex.Basalthermometer.TimeEntry __this = global::Java.Lang.Object.GetObject<global::JP.CO.Solvimex.Basalthermometer.TimeEntry> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java array is borrowed and copied into a managed byte[], so a subclass override
			// of SetArray works on an ordinary managed array.
			byte[]? array = (byte[]?) JNIEnv.GetArray (native_array, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetArray (array);
			// After the call, the managed array is written back into the Java array, so changes
			// the override made in place reach the Java caller; nothing is copied when Java passed
			// null.
			if (array != null)
				JNIEnv.CopyArray (array, native_array);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='jp.co.solvimex.basalthermometer']/class[@name='TimeEntry']/method[@name='setArray' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("setArray", "([B)V", "GetSetArray_arrayBHandler")]
		public virtual unsafe void SetArray (byte[]? array)
		{
			const string __id = "setArray.([B)V";
			// Copies the managed bytes into a new Java array; a null array gives a zero handle,
			// which Java receives as null.
			IntPtr native_array = JNIEnv.NewArray (array);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_array);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the Java call, the Java array's contents are copied back into the caller's
				// array, so changes Java setArray made in place show up in managed code, and then
				// the local reference is freed.
				if (array != null) {
					if (array != null) {
						JNIEnv.CopyArray (native_array, array);
						JNIEnv.DeleteLocalRef (native_array);
					}
				}
				// Keeps array reachable until the copies above have finished.
				global::System.GC.KeepAlive (array);
			}
		}

	}
}
