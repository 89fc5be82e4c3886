/*
 * Base of the network DAOs. One shared HttpClient with a 10-second timeout sends every request,
 * and SendRequestAsync turns each reply into a NetWorkResult. Subclasses build their headers,
 * often with AppCoopHeaders, and then either await the task or block on Result.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BBTCore
{
    /// <summary>
    /// NetworkDaoスーパークラス
    /// </summary>
    public class BaseNetworkDao
    {
        private static readonly int TIMEOUT_SECONDS = 10;
        /// <summary>
        /// Static, so every DAO instance reuses one client; the timeout is set once here, before
        /// any request.
        /// </summary>
        private static readonly HttpClient httpClient;

        static BaseNetworkDao()
        {
            httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromSeconds(TIMEOUT_SECONDS);
        }

        /// <summary>
        /// Headers of the appcoop APIs (notice, charge status, one-time token); null values are not sent.
        /// </summary>
        protected static Dictionary<string, string?> AppCoopHeaders(string? clientToken, string? platformKind)
        {
            // Every call adds the same service-code header next to the two values from the caller.
            return new Dictionary<string, string?>
            {
                { Const.ClientToken, clientToken },
                { Const.PlatformKind, platformKind },
                { Const.NoticeServiceCode, Const.ServiceCode_TaionNote }
            };
        }

        /// <summary>
        /// The HTTP status becomes the result code; only an OK body is deserialised.
        /// No connection gives GeneralError, the client timeout gives Timeout.
        /// </summary>
        protected async Task<NetWorkResult<T>> SendRequestAsync<T>(HttpMethod method, string url, Dictionary<string, string?> headers, object? body = null)
        {
            using var request = new HttpRequestMessage(method, url);
            foreach (var header in headers)
            {
                // Unset values are left out instead of being sent as headers.
                if (header.Value != null)
                {
                    request.Headers.Add(header.Key, header.Value);
                }
            }
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, Const.ContentTypeJson);
            }

            try
            {
                using var response = await httpClient.SendAsync(request).ConfigureAwait(false);
                // The status number is cast straight to the enum, so 401 becomes the member valued
                // 401 if there is one, and an unnamed value otherwise.
                NetWorkResultCode code = (NetWorkResultCode)(int)response.StatusCode;
                if (code != NetWorkResultCode.OK)
                {
                    return new NetWorkResult<T>(code);
                }
                var responseText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Only the two network exceptions below are caught, so any other exception, such
                // as a JSON error, passes to the caller.
                return new NetWorkResult<T>(code, JsonConvert.DeserializeObject<T>(responseText));
            }
            catch (TaskCanceledException)
            {
                // HttpClient reports its own timeout as a TaskCanceledException, so every
                // cancellation here counts as Timeout.
                return new NetWorkResult<T>(NetWorkResultCode.Timeout);
            }
            catch (HttpRequestException)
            {
                return new NetWorkResult<T>(NetWorkResultCode.GeneralError);
            }
        }
    }
}
