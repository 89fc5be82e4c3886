/*
 * Requests a one-time token from the app-link API. The client token and platform kind held since
 * construction go out in the shared appcoop headers.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace BBTCore
{
    /// <summary>
    /// アプリ連携API（WS03）
    /// </summary>
    public class AppCoopNetworkDao : BaseNetworkDao
    {
        private readonly AppCoopHeaderParam headerParam;

        public AppCoopNetworkDao(AppCoopHeaderParam headerParam)
        {
            this.headerParam = headerParam;
        }

        /// <summary>
        /// 使い捨てトークン取得（有効期限は秒、省略時はサーバーの既定値）
        /// </summary>
        public virtual Task<NetWorkResult<AppCoopOnetimeTokenJson>> GetOneTimeTokenAsync(int? expiresDuration)
        {
            // With no duration the request has no body, so the server applies its default. For
            // example, 600 is sent as {"ExpiresDuration":600}.
            object? body = expiresDuration.HasValue ? new { ExpiresDuration = expiresDuration.Value } : null;
            return SendRequestAsync<AppCoopOnetimeTokenJson>(HttpMethod.Post, Const.AppCoopGetOneTimeToken,
                AppCoopHeaders(headerParam.ClientToken, headerParam.PlatformKind), body);
        }
    }
}
