using System.Net;
using BBTCore.Log;
using BBTCore.Utils;

namespace BBTCore
{
    public class ValneVikService
    {
        public static HttpStatusCode? LastStatusCode;
    }
}
