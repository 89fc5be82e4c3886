using System.Runtime.CompilerServices;
using BBTCore;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BBT.Tests;

// The databases live in the user profile folder and cache nothing but the open connection, so one
// temporary HOME serves the whole test assembly; it is the files folder of the app's data folder
// that host tests use, as the host points HOME there.
public static class TempHome
{
    [ModuleInitializer]
    public static void Init()
    {
        var home = Path.Combine(Path.GetTempPath(), "bbt-tests-" + Environment.ProcessId, "files");
        Directory.CreateDirectory(home);
        Environment.SetEnvironmentVariable("HOME", home);
        // Before any request, so that the app's shared HttpClients reach the stand-in servers tests start later.
        HttpClient.DefaultProxy = BBT.Server.StandInProxy.Instance;
    }
}

[CollectionDefinition("db", DisableParallelization = true)]
public class DbCollection
{
}

public class InfoDao : IValneVikInfoDao
{
    public string? Token;
    public void SaveConnectionResultToValneVik(bool isSuccess) { }
    public string GetClientId() => "client";
    public void SaveClientToken(string clientToken) => Token = clientToken;
    public string GetClientToken() => Token;
    public void DeleteClientToken() => Token = null;
    public void ClearHabituationFlag() { }
}

[Collection("db")]
public abstract class DbTest
{
    protected DbTest()
    {
        new MenstruationLogic().DeleteAll();
        new TemperatureLogic().DeleteAll();
        new CommentLogic().DeleteAll();
        new ConditionLogic().DeleteAll();
        new MenstruationMasterLogic().DeleteAll();
        new ExpectedMasterLogic().Delete();
        new PeriodStagePeriodMasterLogic().Delete();
        new PastOvulationMasterLogic().Delete();
        new PastPregnancyPossibleMasterLogic().Delete();
        new HabituationFacade(new InfoDao()).ClearAllNotifyFlag();
    }

    protected static DateTime D(int days) => DateTime.Today.AddDays(days);

    protected static void SavePeriods(params int[] days) => new MenstruationLogic().SaveOrEdit(days.Select(D).ToList());

    protected static List<DateTime> Starts() => new MenstruationLogic().Get().Select(m => m.StartDay).OrderBy(d => d).ToList();

    protected static RecordDto Record(int day, string temperature) => new RecordDto(D(day)) { Temperature = temperature, Comment = "" };

    // Seven linked stages of four days each, stage n starting on first + 4(n-1).
    protected static void SaveStages(int first) => new PeriodStagePeriodMasterLogic().SaveOrEditAllData(Enumerable.Range(1, 7)
        .Select(n => new PeriodStagePeriodMaster { PeriodStageNo = n, Start = D(first + 4 * (n - 1)), End = D(first + 4 * (n - 1) + 3) }).ToList());
}
