// Stands in for the Android system: boots the app (BBTDroid, or the assembly after --app) and runs commands read on standard input.
// Words after the options name the first activity or a data URI, with key=value extras; the app's console output goes to standard error.
using System.Reflection;
using Android.Host;

var words = args.ToList();
string appName = "BBTDroid";
int option = words.IndexOf("--app");
if (option >= 0)
{
    appName = words[option + 1];
    words.RemoveRange(option, 2);
}
var app = appName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? Assembly.LoadFrom(Path.GetFullPath(appName)) : Assembly.Load(appName);
var screen = Console.Out;
Console.SetOut(Console.Error);
var host = new AndroidHost(app, screen);
Devices.DeviceStandIns.Register(host);
host.Boot(words.ToArray());
host.Run(Console.In);
