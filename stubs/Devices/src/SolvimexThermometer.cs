// Stands in for the Toshiba/TDK thermometer heard through the microphone and the Java side of its Solvimex library (BT_commLib, BT_config, BT_event, BT_temperature, BT_commLibException).
using System.Globalization;
using Android.Host;
using Android.Runtime;
using JP.CO.Solvimex.Basalthermometer;

namespace Devices
{
    // The run sends what the thermometer transmits: "thermometer DEVICEID yyyy-MM-ddTHH:mm=36.52 ..." (readings, maybe none), or
    // "thermometer DEVICEID error STATUS" (the library fails to read the data); the library hears it only while started.
    // "microphone on|off" grants or denies the app the microphone, as the user does in the system settings.
    public static class SolvimexThermometer
    {
        const string Package = "jp/co/solvimex/basalthermometer/";
        static readonly object gate = new object();
        static IBT_eventCbk? callback;
        static long deviceId = BT_types.ParamDeviceIdInitValue;
        static bool listening;

        public static void Register(AndroidHost host)
        {
            // A new host is a new process: an earlier one's library no longer listens.
            Stop(true);
            JavaSide.Register(Package + "BT_config", "<init>.(Ljp/co/solvimex/basalthermometer/BT_eventCbk;)V", (self, args) => JavaSide.Fields(self!)["cbk"] = args[0]);
            JavaSide.Register(Package + "BT_commLib", "startupSys.(Ljp/co/solvimex/basalthermometer/BT_config;)V", (self, args) =>
            {
                lock (gate)
                {
                    return callback = (IBT_eventCbk?)JavaSide.Fields((IJavaObject)args[0]!)["cbk"];
                }
            });
            JavaSide.Register(Package + "BT_commLib", "setDeviceID.(J)V", (self, args) =>
            {
                lock (gate)
                {
                    return deviceId = (long)args[0]!;
                }
            });
            JavaSide.Register(Package + "BT_commLib", "getDeviceID.()J", (self, args) => deviceId);
            // The library listens through the microphone: without RECORD_AUDIO it cannot open it.
            JavaSide.Register(Package + "BT_commLib", "start.()V", (self, args) =>
            {
                if (!host.GrantedPermissions.Contains(Android.Manifest.Permission.RecordAudio))
                {
                    throw Error(BT_types.BtCommlibStatusInit);
                }
                lock (gate)
                {
                    return listening = callback != null;
                }
            });
            JavaSide.Register(Package + "BT_commLib", "stop.()V", (self, args) => Stop(false));
            JavaSide.Register(Package + "BT_commLib", "stopSys.()V", (self, args) => Stop(true));
            JavaSide.Register(Package + "BT_event", "getResult.()Z", (self, args) => JavaSide.Fields(self!)["result"]);
            JavaSide.Register(Package + "BT_event", "getDeviceID.()J", (self, args) => JavaSide.Fields(self!)["deviceId"]);
            JavaSide.Register(Package + "BT_event", "getTempData.()[Ljp/co/solvimex/basalthermometer/BT_temperature;", (self, args) =>
            {
                var fields = JavaSide.Fields(self!);
                return fields.TryGetValue("status", out var status) ? throw Error((int)status!) : fields["temps"];
            });
            JavaSide.Register(Package + "BT_temperature", "getYear.()S", (self, args) => Time(self).Year);
            JavaSide.Register(Package + "BT_temperature", "getMonth.()B", (self, args) => Time(self).Month);
            JavaSide.Register(Package + "BT_temperature", "getDay.()B", (self, args) => Time(self).Day);
            JavaSide.Register(Package + "BT_temperature", "getHour.()B", (self, args) => Time(self).Hour);
            JavaSide.Register(Package + "BT_temperature", "getMinute.()B", (self, args) => Time(self).Minute);
            JavaSide.Register(Package + "BT_temperature", "getSecond.()B", (self, args) => Time(self).Second);
            JavaSide.Register(Package + "BT_temperature", "getTemperature.()F", (self, args) => JavaSide.Fields(self!)["temperature"]);
            JavaSide.Register(Package + "BT_commLibException", "getStatus.()I", (self, args) => JavaSide.Fields(self!)["status"]);
            host.Commands["thermometer"] = args => Transmit(host, args);
            host.Commands["microphone"] = args => host.SetPermission(Android.Manifest.Permission.RecordAudio, args[0] == "on");
        }

        // One transmission: the library calls back on its own thread with a BT_event for it.
        static void Transmit(AndroidHost host, string[] args)
        {
            var e = JavaSide.New<BT_event>();
            var fields = JavaSide.Fields(e);
            fields["result"] = true;
            fields["deviceId"] = long.Parse(args[0], CultureInfo.InvariantCulture);
            if (args.Length > 2 && args[1] == "error")
            {
                fields["status"] = int.Parse(args[2], CultureInfo.InvariantCulture);
            }
            else
            {
                fields["temps"] = args.Skip(1).Select(Reading).ToArray();
            }
            IBT_eventCbk? target;
            lock (gate)
            {
                target = listening ? callback : null;
            }
            if (target == null)
            {
                host.Print("error the thermometer library is not listening");
                return;
            }
            Task.Run(() => target.CbkFunc(e)).Wait();
        }

        // A reading "yyyy-MM-ddTHH:mm[:ss]=36.52".
        static BT_temperature Reading(string word)
        {
            int eq = word.IndexOf('=');
            var temperature = JavaSide.New<BT_temperature>();
            JavaSide.Fields(temperature)["time"] = DateTime.Parse(word.Substring(0, eq), CultureInfo.InvariantCulture);
            JavaSide.Fields(temperature)["temperature"] = float.Parse(word.Substring(eq + 1), CultureInfo.InvariantCulture);
            return temperature;
        }

        static DateTime Time(IJavaObject? self)
        {
            return (DateTime)JavaSide.Fields(self!)["time"]!;
        }

        static object? Stop(bool shutdown)
        {
            lock (gate)
            {
                listening = false;
                if (shutdown)
                {
                    callback = null;
                }
            }
            return null;
        }

        static BT_commLibException Error(int status)
        {
            var error = JavaSide.New<BT_commLibException>();
            JavaSide.Fields(error)["status"] = status;
            return error;
        }
    }
}
