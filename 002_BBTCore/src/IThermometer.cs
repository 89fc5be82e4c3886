using System;

namespace BBTCore
{
    /// <summary>
    /// 体温計制御処理を行う
    /// </summary>
    public interface IThermometer
    {

        /// <summary>
        /// 体温計数値の取得が行われたとき
        /// </summary>
        event ThermometerUpdateTemperatures OnUpdateTemperatures;

        /// <summary>
        /// 連携に関してエラーが発生したとき
        /// エラーの最後は操作終了である必要がある
        /// </summary>
        event ThermometerErrorOccurred OnErrorOccurred;

        /// <summary>
        /// 体温計との同期を開始したイベント
        /// </summary>
        event EventHandler OnSyncStart;

        long? DeviceId { get; set; }

        /// <summary>
        /// 体温計制御を開始する
        /// </summary>
        void Start();

        /// <summary>
        /// 体温計制御を強制的に終了する
        /// </summary>
        void Stop();
    }
}
