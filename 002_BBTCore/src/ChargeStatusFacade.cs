/*
 * Packs the client token and platform kind into a ChargeStatusParam and returns whatever
 * ChargeStatusLogic.GetChargeStatus gives back, without shaping it further.
 */
using BBTCore;

namespace BBTCore
{
    public class ChargeStatusFacade
    {
        /// <summary>
        /// 課金ステータスを取得する <br />
        /// 結果は、Controllerで用意して成型する。
        /// </summary>
        /// <returns>通信成否結果</returns>
        public ChargeStatusJson GetChargeStatus(string clientToken, string platformKind)
        {
            // ヘッダーパラメータを生成
            ChargeStatusParam headerParam = new ChargeStatusParam
            {
                ClientToken = clientToken,
                PlatformKind = platformKind
            };
            // logicを実行
            return chargeStatusLogic.GetChargeStatus(headerParam);
        }

        /// <summary>
        /// Created together with the facade and shared by every call on that instance.
        /// </summary>
        public ChargeStatusLogic chargeStatusLogic = new ChargeStatusLogic();
    }
}
