using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace BBT.Droid
{
    /// <summary>
    /// Values have no explicit numbers, so reordering or inserting members changes their integer
    /// values wherever they are stored or passed as ints.
    /// </summary>
    public enum OmronFromPage
    {
        /// <summary>
        /// [オムロン体温計（血圧計）の設定]画面
        /// </summary>
        OmronSetting,

        /// <summary>
        /// ホーム
        /// </summary>
        MedicoHome,

        /// <summary>
        /// 記録明細
        /// </summary>
        Record,

        /// <summary>
        /// [オムロン体温計（血圧計）の設定]画面以外を発信元
        /// </summary>
        Other
    }
}
