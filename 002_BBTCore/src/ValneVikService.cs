/*
 * Holds one process-wide, nullable HTTP status code that starts out null.
 */
using System.Net;

namespace BBTCore
{
    public class ValneVikService
    {
        public static HttpStatusCode? LastStatusCode;
    }
}
