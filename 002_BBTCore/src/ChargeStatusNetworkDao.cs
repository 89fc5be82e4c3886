/*
 * Fetches the charge status with a GET, sending the param's token and platform kind. The calling
 * thread blocks on Result until the reply arrives or the timeout ends it.
 */
using System.Net.Http;

namespace BBTCore
{
    /// <summary>
    /// 課金状態確認API（WS02）
    /// </summary>
    public class ChargeStatusNetworkDao : BaseNetworkDao
    {
        public virtual NetWorkResult<ChargeStatusJson> GetChargeStatus(ChargeStatusParam param)
        {
            return SendRequestAsync<ChargeStatusJson>(HttpMethod.Get, Const.ChargeStatusAPIUrl,
                AppCoopHeaders(param.ClientToken, param.PlatformKind)).Result;
        }
    }
}
