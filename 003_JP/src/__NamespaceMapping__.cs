using System;

delegate void _JniMarshal_PPI_V (IntPtr jnienv, IntPtr klass, int p0);
delegate void _JniMarshal_PPJ_V (IntPtr jnienv, IntPtr klass, long p0);
/// <summary>
/// For example, PPLLJJIIIZILZ_L reads as env, this, two references, two longs, three ints, bool,
/// int, reference, bool, returning a reference.
/// </summary>
delegate IntPtr _JniMarshal_PPLLJJIIIZILZ_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, long p2, long p3, int p4, int p5, int p6, bool p7, int p8, IntPtr p9, bool p10);
delegate IntPtr _JniMarshal_PPLLJJIIIZIL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, long p2, long p3, int p4, int p5, int p6, bool p7, int p8, IntPtr p9);
delegate int _JniMarshal_PPLLJJZ_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, long p2, long p3, bool p4);
delegate int _JniMarshal_PPLLJJ_I (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, long p2, long p3);
delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate IntPtr _JniMarshal_PPZ_L (IntPtr jnienv, IntPtr klass, bool p0);
delegate float _JniMarshal_PP_F (IntPtr jnienv, IntPtr klass);
delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
delegate long _JniMarshal_PP_J (IntPtr jnienv, IntPtr klass);
delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
