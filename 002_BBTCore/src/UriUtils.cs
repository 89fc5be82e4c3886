/*
 * Reads one parameter from a query string, giving null when the parameter is absent or has an
 * empty value.
 */
using System.Web;

namespace BBTCore {
    public static class UriUtils
    {
        public static string ExtractsParamFromQuery(string query, string paramName) 
        {    
            var keyValuePairs = HttpUtility.ParseQueryString(query);
            if (keyValuePairs.Get(paramName)!=string.Empty)
            {
                // Repeated names come back comma-joined, as NameValueCollection.Get does.
                return keyValuePairs.Get(paramName);
            }
            
            return null;

        }
    }
}
