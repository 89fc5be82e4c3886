// Stands in for a test process's proxy settings: HttpClients keep the default proxy they first used, so this one sends each request to the stand-in server in use now, else straight on.
using System.Net;

namespace BBT.Server
{
    public sealed class StandInProxy : IWebProxy
    {
        public static readonly StandInProxy Instance = new StandInProxy();

        public Uri InUse { get; set; }

        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination)
        {
            return InUse ?? destination;
        }

        public bool IsBypassed(Uri host)
        {
            return InUse == null;
        }
    }
}
