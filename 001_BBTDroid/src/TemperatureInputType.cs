using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Members rely on implicit numbering from 0, so reordering changes any stored or passed
    /// integer values.
    /// </summary>
    public enum TemperatureInputType
    {
        /// <summary>
        /// 記録タブから手入力
        /// </summary>
        Manual,
        /// <summary>
        /// Luna Vitalシリーズから
        /// </summary>
        HT201,
        /// <summary>
        /// Lunaメディコタブから
        /// </summary>
        W525DZ,
        /// <summary>
        /// OMRON体温計から
        /// </summary>
        OMRON,
    }
}
