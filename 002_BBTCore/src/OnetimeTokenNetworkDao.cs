/*
 * Requests a one-time token with a POST request. The headers carry only the client token, with no
 * platform kind.
 */
using System.Net.Http;

namespace BBTCore
{
    /// <summary>
    /// ワンタイムトークン発行API（WS03）
    /// </summary>
    public class OnetimeTokenNetworkDao : BaseNetworkDao
    {
        public virtual NetWorkResult<OnetimeTokenJson> GetOnetimeToken(OnetimeTokenParam param)
        {
            // Null is passed for the platform kind, and Result blocks until the reply is
            // deserialised.
            return SendRequestAsync<OnetimeTokenJson>(HttpMethod.Post, Const.AppCoopGetOneTimeToken,
                AppCoopHeaders(param.ClientToken, null)).Result;
        }
    }
}
