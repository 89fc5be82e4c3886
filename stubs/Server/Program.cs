// Stands in for the app's own servers: starts the HTTPS proxy on 127.0.0.1 (port from the first argument, else a free one) and prints the settings a run needs.
using System.Runtime.InteropServices;
using BBT.Server;
using Newtonsoft.Json;

var server = new StandInServer { Log = Console.Error }.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? args[1] : null);
var data = Environment.GetEnvironmentVariable("BBT_SERVER_DATA");
if (!string.IsNullOrEmpty(data))
{
    JsonConvert.PopulateObject(File.ReadAllText(data), server.Site, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
    JsonConvert.PopulateObject(File.ReadAllText(data), server.IdService, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
}
using var onInterrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, context => server.Dispose());
using var onTerminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => server.Dispose());
Console.WriteLine("HTTPS_PROXY=" + server.ProxyUrl);
Console.WriteLine("HTTP_PROXY=" + server.ProxyUrl);
Console.WriteLine("SSL_CERT_FILE=" + server.CaPemPath);
Console.Out.Flush();
Thread.Sleep(Timeout.Infinite);
