// Stands in for the HTTPS_PROXY setting inside a test process: one default proxy for the process's lifetime that sends requests to the stand-in server in use, or straight on while none is.
using System.Net;

namespace BBT.Server
{
    public sealed class StandInProxy : IWebProxy
    {
        public static readonly StandInProxy Instance = new StandInProxy();

        public Uri Target { get; set; }

        public ICredentials Credentials { get; set; }

        public Uri GetProxy(Uri destination) => Target ?? destination;

        public bool IsBypassed(Uri host) => Target == null;
    }
}
