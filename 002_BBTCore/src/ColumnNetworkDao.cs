/*
 * Fetches the column list with a GET whose query string is built from the param by reflection. The
 * only header sent is the Android platform id.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web;

namespace BBTCore
{
    /// <summary>
    /// コラム一覧API（WS01）
    /// </summary>
    public class ColumnNetworkDao : BaseNetworkDao
    {
        /// <summary>
        /// Every set property of the param goes into the URL-encoded query.
        /// </summary>
        public virtual NetWorkResult<ColumnListJson> GetList(ColumnListParam param)
        {
            var query = HttpUtility.ParseQueryString(string.Empty);
            foreach (var property in typeof(ColumnListParam).GetProperties())
            {
                // Null properties are left out, but value-type properties are never null, so an
                // int property set to 0 is still sent as 0.
                object? value = property.GetValue(param);
                if (value != null)
                {
                    query[property.Name] = value.ToString();
                }
            }
            var headers = new Dictionary<string, string?> { { Const.ColumnPlatformId, Const.PlatformKind_Android } };
            // The collection's ToString gives the URL-encoded a=1&b=2 form; with no values the URL
            // ends in a bare question mark.
            return SendRequestAsync<ColumnListJson>(HttpMethod.Get, Const.APIUrl + "?" + query, headers).Result;
        }
    }
}
