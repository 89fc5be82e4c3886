/*
 * Fetches a JSON list of InformationData from a URL through one HttpClient shared by every
 * instance, and blocks the caller until the response arrives or fails. GetInformation hands the
 * request to SendRequestAsync, waits on it, and turns any failure into an empty list instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace BBTCore
{
    public class InformationService
    {
        private static readonly int TIMEOUT_SECONDS = 10;
        private static readonly HttpClient httpClient;

        /// <summary>
        /// The static constructor runs once before first use, so the single client and its
        /// 10-second timeout are shared by all calls.
        /// </summary>
        static InformationService()
        {
            httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromSeconds(TIMEOUT_SECONDS);
        }

        public virtual List<InformationData> GetInformation(string url)
        {
            List<InformationData> informationList = new List<InformationData>();
            try
            {
                Task<List<InformationData>> task = SendRequestAsync("GET", url, null);
                // Wait rethrows failures wrapped in AggregateException, which the catch below
                // absorbs. A timeout, a network error or bad JSON all leave the empty list in
                // place.
                task.Wait();
                informationList = task.Result;
            }
            catch (Exception)
            {
                // Connection Failed
            }

            return informationList;
        }

        private async Task<List<InformationData>> SendRequestAsync(string methodType, string url, string requestParamJson)
        {
            // Only "POST", in any letter case, selects POST. Every other value, null included,
            // sends GET.
            HttpMethod method = "POST".Equals(methodType, StringComparison.OrdinalIgnoreCase)
                ? HttpMethod.Post
                : HttpMethod.Get;

            using var request = new HttpRequestMessage(method, url);

            // A JSON body is attached only for non-empty text. GetInformation passes null, so its
            // GET carries no body.
            if (!string.IsNullOrEmpty(requestParamJson))
            {
                request.Content = new StringContent(requestParamJson, Encoding.UTF8, "application/json");
            }

            try
            {
                // ConfigureAwait(false) keeps the continuations off the caller's synchronization
                // context, which the blocking Wait in GetInformation would otherwise hold.
                using var response = await httpClient.SendAsync(request)
                                                    .ConfigureAwait(false);

                var responseText = await response.Content.ReadAsStringAsync()
                                                        .ConfigureAwait(false);

                return JsonUtils.DeserializeObject<List<InformationData>>(responseText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
