// Stands in for the Java side of the Omron SDK wrapper (WrapperApi, VitalData): it reads the OMRON connect app's vital-data content provider.
using Android.Content;
using Android.Host;
using Android.Runtime;
using JP.CO.Omron.Healthcare.Seltaza_connect.Wrapper;

namespace Devices
{
    public static class OmronWrapperApi
    {
        const string Api = "jp/co/omron/healthcare/seltaza_connect/wrapper/WrapperApi";
        const string Vital = "jp/co/omron/healthcare/seltaza_connect/wrapper/VitalData";

        public static void Register()
        {
            JavaSide.Register(Api, "<init>.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", (self, args) => JavaSide.Fields(self!)["context"] = args[0]);
            JavaSide.Register(Api, "GetVitalDataCount.(Ljava/lang/String;Ljava/lang/String;JJ)I", (self, args) => Rows(self!, (string?)args[1], (long)args[2]!, (long)args[3]!)?.Count() ?? WrapperApi.NotInstallError);
            // order 0 lists the oldest first; offset and count page through the rows.
            JavaSide.Register(Api, "GetVitalData.(Ljava/lang/String;Ljava/lang/String;JJIIIZILjava/lang/String;)Ljava/util/ArrayList;", (self, args) =>
            {
                var rows = Rows(self!, (string?)args[1], (long)args[2]!, (long)args[3]!);
                if (rows == null)
                {
                    return null;
                }
                rows = (int)args[4]! == 0 ? rows.OrderBy(r => r.Time) : rows.OrderByDescending(r => r.Time);
                return rows.Skip((int)args[5]!).Take((int)args[6]!).Select(VitalData).ToList();
            });
            JavaSide.Register(Vital, "getDataValue.()Ljava/lang/String;", (self, args) => JavaSide.Fields(self!)["dataValue"]);
            JavaSide.Register(Vital, "getMeasurementDate.()J", (self, args) => JavaSide.Fields(self!)["measurementDate"]);
        }

        // The provider's rows of the data indexes given as "1281,1282", measured from..to (milliseconds since 1970 UTC); null without OMRON connect.
        static IEnumerable<(DateTime Time, string Value, int Index)>? Rows(IJavaObject self, string? index, long from, long to)
        {
            var context = (Context)JavaSide.Fields(self)["context"]!;
            if (context.ContentResolver.Query(Android.Net.Uri.Parse(WrapperApi.BaseUri), null, null, null, null) is not VitalDataCursor cursor)
            {
                return null;
            }
            var indexes = (index ?? "").Split(',');
            return cursor.Rows.Where(r => indexes.Contains(r.Index.ToString()) && Milliseconds(r.Time) >= from && Milliseconds(r.Time) <= to);
        }

        static VitalData VitalData((DateTime Time, string Value, int Index) row)
        {
            var data = JavaSide.New<VitalData>();
            JavaSide.Fields(data)["dataValue"] = row.Value;
            JavaSide.Fields(data)["measurementDate"] = Milliseconds(row.Time);
            return data;
        }

        static long Milliseconds(DateTime time)
        {
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }
    }
}
