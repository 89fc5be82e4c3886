// Stands in for the app's own servers: an HTTP proxy on 127.0.0.1 that ends TLS itself and answers each request from a table of path handlers.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace BBT.Server
{
    public sealed class StandInServer : IDisposable
    {
        // One test authority a process, so that a client that trusted it keeps trusting the servers after.
        private static readonly StandInCertificates certificates = new StandInCertificates();
        private TcpListener listener;
        private X509Certificate2 trusted;

        public StandInServer()
        {
            IdService = new IdServiceApi(Routes);
            Site = new SiteApi(Routes, IdService);
        }

        public int Port { get; private set; }

        /// <summary>
        /// The value for HTTPS_PROXY (and HTTP_PROXY).
        /// </summary>
        public string ProxyUrl => "http://127.0.0.1:" + Port;

        /// <summary>
        /// The test CA in PEM, the value for SSL_CERT_FILE.
        /// </summary>
        public string CaPemPath { get; private set; }

        /// <summary>
        /// Path pattern to handler, looked up by the request's path whatever its host; "{version}" matches one segment.
        /// </summary>
        public Dictionary<string, Func<StandInRequest, (int Status, string Body)>> Routes { get; } = new Dictionary<string, Func<StandInRequest, (int Status, string Body)>>(StringComparer.OrdinalIgnoreCase);

        public IdServiceApi IdService { get; }

        public SiteApi Site { get; }

        public TextWriter Log { get; set; }

        public StandInServer Start(int port = 0, string caPemPath = null)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            CaPemPath = caPemPath ?? Path.Combine(Path.GetTempPath(), "bbt-stand-in-ca-" + Port + ".pem");
            File.WriteAllText(CaPemPath, certificates.AuthorityPem);
            _ = AcceptAsync();
            return this;
        }

        /// <summary>
        /// For a server started inside a test process, whose HTTPS_PROXY and SSL_CERT_FILE are read only at process start:
        /// points HttpClient's default proxy (StandInProxy, which clients made earlier keep too) at it and trusts its CA in the
        /// current user's root store. Dispose sends requests straight on again.
        /// </summary>
        public StandInServer UseInThisProcess()
        {
            StandInProxy.Instance.Target = new Uri(ProxyUrl);
            HttpClient.DefaultProxy = StandInProxy.Instance;
            trusted = certificates.Authority;
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(trusted);
            return this;
        }

        public void Dispose()
        {
            listener?.Stop();
            if (trusted != null)
            {
                if (StandInProxy.Instance.Target == new Uri(ProxyUrl))
                {
                    StandInProxy.Instance.Target = null;
                }
                trusted = null;
            }
            if (CaPemPath != null)
            {
                File.Delete(CaPemPath);
            }
        }

        public (int Status, string Body) Answer(StandInRequest request)
        {
            // Every request is answered here from Routes and never forwarded to its host, as an
            // ordinary proxy would forward it; a path that no pattern matches gets 404.
            foreach (var route in Routes)
            {
                if (Matches(route.Key, request.Url.AbsolutePath))
                {
                    try
                    {
                        return route.Value(request);
                    }
                    catch (Exception e)
                    {
                        Log?.WriteLine(e);
                        return (500, "{\"error\":\"99\",\"error_description\":\"server error\"}");
                    }
                }
            }
            return (404, "{\"error\":\"404\",\"error_description\":\"not found\"}");
        }

        private static bool Matches(string pattern, string path)
        {
            var patternSegments = pattern.Trim('/').Split('/');
            var pathSegments = path.Trim('/').Split('/');
            if (patternSegments.Length != pathSegments.Length)
            {
                return false;
            }
            for (int i = 0; i < patternSegments.Length; i++)
            {
                if (patternSegments[i] != "{version}" && !string.Equals(patternSegments[i], pathSegments[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        private async Task AcceptAsync()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = ServeAsync(client);
            }
        }

        private async Task ServeAsync(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    string tunnelHost = null;
                    var head = await ReadHeadAsync(stream);
                    if (head != null && head[0].StartsWith("CONNECT ", StringComparison.OrdinalIgnoreCase))
                    {
                        var authority = head[0].Split(' ')[1];
                        // An ordinary proxy only relays bytes to the named host after its 200
                        // Connection Established. This one ends the TLS itself, with a certificate
                        // made for that host, and reads the requests inside the tunnel.
                        tunnelHost = authority.Substring(0, authority.LastIndexOf(':')).Trim('[', ']');
                        await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n"));
                        var tls = new SslStream(stream);
                        await tls.AuthenticateAsServerAsync(certificates.For(tunnelHost));
                        stream = tls;
                        head = await ReadHeadAsync(stream);
                    }
                    while (head != null)
                    {
                        var request = await ReadRequestAsync(stream, head, tunnelHost);
                        var (status, body) = Answer(request);
                        Log?.WriteLine(request.Method + " " + request.Url + " -> " + status);
                        var bytes = Encoding.UTF8.GetBytes(body);
                        var response = "HTTP/1.1 " + status + " " + (HttpStatusCode)status + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\n\r\n";
                        await stream.WriteAsync(Encoding.ASCII.GetBytes(response));
                        await stream.WriteAsync(bytes);
                        await stream.FlushAsync();
                        if (string.Equals(request.Header("Connection"), "close", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }
                        head = await ReadHeadAsync(stream);
                    }
                }
                catch (Exception e) when (e is IOException || e is System.Security.Authentication.AuthenticationException || e is SocketException)
                {
                }
            }
        }

        private static async Task<StandInRequest> ReadRequestAsync(Stream stream, List<string> head, string tunnelHost)
        {
            var requestLine = head[0].Split(' ');
            var headers = head.Skip(1).Select(line => line.Split(':', 2)).Where(parts => parts.Length == 2).ToList();
            string Header(string name) => headers.LastOrDefault(parts => parts[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))?[1].Trim();
            var target = requestLine[1];
            // A target without a scheme is always read as https on the tunnel host or the Host
            // header, even on a plain connection with no tunnel.
            var url = target.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new Uri(target) : new Uri("https://" + (tunnelHost ?? Header("Host")) + target);
            // The body length comes from Content-Length only, and no body is read when that header
            // is missing. A chunked body, which an HTTP/1.1 server accepts, is not read as one.
            var body = new byte[int.TryParse(Header("Content-Length"), out var length) ? length : 0];
            await stream.ReadExactlyAsync(body);
            var request = new StandInRequest { Method = requestLine[0], Url = url, Body = Encoding.UTF8.GetString(body) };
            foreach (var parts in headers)
            {
                request.Headers[parts[0].Trim()] = parts[1].Trim();
            }
            return request;
        }

        private static async Task<List<string>> ReadHeadAsync(Stream stream)
        {
            var lines = new List<string>();
            var line = new List<byte>();
            var one = new byte[1];
            while (await stream.ReadAsync(one) == 1)
            {
                if (one[0] != '\n')
                {
                    line.Add(one[0]);
                    continue;
                }
                var text = Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
                line.Clear();
                if (text.Length == 0)
                {
                    if (lines.Count > 0)
                    {
                        return lines;
                    }
                    continue;
                }
                lines.Add(text);
            }
            return null;
        }
    }
}
