/*
 * Runs ValneVikFacade's send, pull, merge and repair jobs against an in-process server for a fresh
 * token. xUnit builds a new instance for each test, so each test gets its own server, token and
 * emptied local tables. A test's server-side state is read through User, and its local state
 * through Starts, MasterStarts and Temperatures. Merge tests call SynchronizeWithValneVikData
 * first, then state the choice in MergeFlowDataManager.Instance, then call MergeAllDataToValneVik
 * on the same facade. Routes can be swapped on the server to make an upload fail.
 */
using BBT.Server;
using BBTCore;

namespace BBT.Tests;

public class ValneVikFacadeTests : DbTest, IDisposable
{
    readonly StandInServer server = new StandInServer().Start().UseInThisProcess();
    /// <summary>
    /// A new token per instance, so the service user is new in each test.
    /// </summary>
    readonly InfoDao dao = new InfoDao { Token = "user-" + Guid.NewGuid().ToString("N") };

    public ValneVikFacadeTests()
    {
        FreshPhone();
        // The merge choice lives in MergeFlowDataManager.Instance, which outlasts a test; Release
        // clears it before each test.
        MergeFlowDataManager.Release();
    }

    /// <summary>
    /// Stops the server started by the field initializer.
    /// </summary>
    public void Dispose() => server.Dispose();

    /// <summary>
    /// A new facade each call; tests that synchronize and then merge keep one in a variable.
    /// </summary>
    ValneVikFacade Facade() => new ValneVikFacade(dao);

    StandInUser User => server.IdService.User(dao.Token!);

    // Local and master tables emptied and the last pull forgotten: the same account on a new phone.
    void FreshPhone()
    {
        new MenstruationLogic().DeleteAll();
        new TemperatureLogic().DeleteAll();
        new CommentLogic().DeleteAll();
        new ConditionLogic().DeleteAll();
        new MenstruationMasterLogic().DeleteAll();
        new BbtMasterLogic().DeleteAll();
        new DailyMemoMasterLogic().DeleteAll();
        new DailyPlanMasterLogic().DeleteAll();
        new DailyHealthMasterLogic().DeleteAll();
        new ExpectedMasterLogic().Delete();
        // Forgetting the last pull makes the next SyncData take everything the service holds.
        Facade().ResetLastModifiedDate();
    }

    static void SaveTemperatures(params (int day, string temperature)[] days)
    {
        foreach (var (day, temperature) in days)
        {
            new RecordFacade().SaveData(Record(day, temperature));
        }
    }

    // Day `day` of the month `back` months before this one.
    static DateTime M(int back, int day) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, day).AddMonths(-back);

    void AddServicePeriods(params (DateTime start, DateTime end)[] periods)
    {
        foreach (var (start, end) in periods)
        {
            // Keyed by start, so adding one with an existing start replaces that period.
            User.Menstruations[start] = new ValneVikMenstruation { Start = start, End = end };
        }
        // Moving the menstruation timestamp forward makes the next sync see a change on the
        // service.
        User.LastModified["Menstruation"] = DateTime.UtcNow;
    }

    // As the merge screen's choice: start and end of each chosen button.
    static void Select(params (DateTime start, DateTime end)[] periods) =>
        MergeFlowDataManager.Instance.Data.SelectedMenstruationData = periods.Select(p => new MenstruationMaster { Start = p.start, End = p.end }).ToList();

    static List<DateTime> MasterStarts() => new MenstruationMasterLogic().Get().Select(m => m.Start).OrderBy(d => d).ToList();

    static List<(DateTime, decimal)> Temperatures() => new TemperatureLogic().GetWithRange(DateUtils.NullDate, DateTime.MaxValue)
        .Select(t => (t.Day, t.BasalBodyTemperature)).OrderBy(t => t.Item1).ToList();

    #region jobs

    [Fact]
    public void LocalDataSentIsPulledIntoAFreshPhone()
    {
        SavePeriods(-70, -42, -14);
        SaveTemperatures((-2, "36.40"), (-1, "36.75"));
        ProfileDto? profile = null;
        var progress = new List<int>();

        // True, a profile callback, no third argument and a progress callback that collects
        // percentages.
        var sent = Facade().SaveAllLocalDataToValneVik(true, dto => profile = dto, null, progress.Add);

        Assert.Equal(ValneVikExecuteResult.Success, sent);
        Assert.Equal(new[] { D(-70), D(-42), D(-14) }, User.Menstruations.Keys);
        Assert.Equal(new[] { D(-2), D(-1) }, User.Bbt.Keys);
        Assert.Equal("ゲスト", profile?.NickName);
        // Progress ends at 100.
        Assert.Equal(100, progress.Last());

        FreshPhone();
        Assert.Empty(Starts());

        var pulled = Facade().SyncData(true, null, null, null);

        Assert.Equal(ValneVikExecuteResult.Success, pulled);
        Assert.Equal(new[] { D(-70), D(-42), D(-14) }, MasterStarts());
        Assert.Equal(new[] { D(-70), D(-42), D(-14) }, Starts());
        Assert.Equal(new[] { D(-2), D(-1) }, new BbtMasterLogic().Get().Select(b => b.RecordDate).OrderBy(d => d));
        Assert.Equal(new[] { (D(-2), 36.40m), (D(-1), 36.75m) }, Temperatures());
        // Starts 28 days apart put the next expected period at -14 + 28 = day 14.
        Assert.Equal(D(14), new ExpectedMasterLogic().Get()?.Menstruation);
    }

    [Fact]
    public void AnUnknownTokenIsAnsweredAsUnauthorized()
    {
        dao.Token = "invalid-token";
        SavePeriods(-14);

        Assert.Equal(ValneVikExecuteResult.UnauthorizedOther, Facade().SyncData(true, null, null, null));
        Assert.Equal(ValneVikExecuteResult.UnauthorizedOther, Facade().SaveAllLocalDataToValneVik(true, null, null, null));
        // A refused token leaves the local periods untouched.
        Assert.Equal(new[] { D(-14) }, Starts());
    }

    [Fact]
    public void MergePairsPeriodsByMonthAndReplacesTheServicePeriodsWithTheSelection()
    {
        AddServicePeriods((M(3, 1), M(3, 6)), (M(3, 20), M(3, 24)), (M(1, 5), M(1, 9)));
        new MenstruationLogic().SaveOrEdit(new List<DateTime> { M(3, 3), M(2, 10) });
        var facade = Facade();
        Assert.Equal(ValneVikExecuteResult.Success, facade.SynchronizeWithValneVikData(true));

        var cells = facade.GetMenstruationMergeDto();

        // One service period a month pairs with the app's, the oldest; the rest stand alone.
        Assert.Equal(new[] { (DateUtils.NullDate, M(2, 10)), (M(3, 1), M(3, 3)), (M(1, 5), DateUtils.NullDate), (M(3, 20), DateUtils.NullDate) },
            cells.Select(c => (c.ValneVikButtonDto.StartDate, c.AppButtonDto.StartDate)));
        // Keeps the service's 3/1 and 1/5 periods and the app's 2/10, dropping 3/20.
        Select((M(3, 1), M(3, 6)), (M(2, 10), DateUtils.NullDate), (M(1, 5), M(1, 9)));
        Assert.Equal(ValneVikExecuteResult.Success, facade.MergeAllDataToValneVik(true, null));
        Assert.Equal(ValneVikExecuteResult.Success, facade.SyncData(true, null, null, null));

        var merged = new[] { M(3, 1), M(2, 10), M(1, 5) }.OrderBy(d => d);
        Assert.Equal(merged, User.Menstruations.Keys);
        Assert.Equal(merged, Starts());
        Assert.Equal(merged, MasterStarts());
        // Service, local and master agree, so no repair is needed.
        Assert.False(facade.IsNeedMenstruationDataRepair(out _));
    }

    #endregion

    #region rules the jobs rest on

    [Fact]
    public void ARevokedAuthorizationIsToldApartAndKeepsTheLocalData()
    {
        SavePeriods(-14);
        Assert.Equal(ValneVikExecuteResult.Success, Facade().SaveAllLocalDataToValneVik(true, null, null, null));
        // The service now rejects this token in its own way, as the next line checks.
        server.IdService.Revoke(dao.Token!);

        // A revoked token comes back as UnauthorizedC003, not as UnauthorizedOther.
        Assert.Equal(ValneVikExecuteResult.UnauthorizedC003, Facade().SyncData(true, null, null, null));
        Assert.Equal(new[] { D(-14) }, Starts());
    }

    [Fact]
    public void AProfileWithoutAHopeTypeIsPulledAsUndefined()
    {
        // With the key gone from the profile, the pulled HopeType falls back to Undefine.
        User.Profile.Remove("HopeType");
        ProfileDto? profile = null;

        Assert.Equal(ValneVikExecuteResult.Success, Facade().SyncData(true, dto => profile = dto, null, null));
        Assert.Equal(ProfileDto.HopeTypeCode.Undefine, profile?.HopeType);
    }

    [Fact]
    public void SyncPullsOnlyWhatChangedOnTheService()
    {
        SavePeriods(-42, -14);
        SaveTemperatures((-1, "36.50"));
        Assert.Equal(ValneVikExecuteResult.Success, Facade().SaveAllLocalDataToValneVik(true, null, null, null));
        new MenstruationLogic().SaveOrEdit(D(-3));
        SaveTemperatures((-2, "36.60"));

        // The service did not change, so the local day -3 start stays.
        Assert.Equal(ValneVikExecuteResult.Success, Facade().SyncData(true, null, null, null));
        Assert.Equal(new[] { D(-42), D(-14), D(-3) }, Starts());

        AddServicePeriods((D(-70), D(-66)));
        Assert.Equal(ValneVikExecuteResult.Success, Facade().SyncData(true, null, null, null));
        // The service's periods changed and replace the local ones: day -70 arrives and day -3 is
        // gone.
        Assert.Equal(new[] { D(-70), D(-42), D(-14) }, Starts());
        // Only menstruation changed on the service, so the local day -2 temperature stays.
        Assert.Equal(new[] { (D(-2), 36.60m), (D(-1), 36.50m) }, Temperatures());
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MergeLaysTheAppsTemperaturesOverTheServicesOnlyWhenChosen(bool sendLocal)
    {
        User.Bbt[D(-3)] = new ValneVikBbt { Date = D(-3), Bbt = 36.20m };
        User.Bbt[D(-2)] = new ValneVikBbt { Date = D(-2), Bbt = 36.30m };
        SaveTemperatures((-2, "36.60"), (-1, "36.70"));
        var facade = Facade();
        Assert.Equal(ValneVikExecuteResult.Success, facade.SynchronizeWithValneVikData(true));
        if (sendLocal)
        {
            MergeFlowDataManager.Instance.SetSendLocaDataByMergeType(ValneVikMergeDataType.Bbt);
        }

        Assert.Equal(ValneVikExecuteResult.Success, facade.MergeAllDataToValneVik(true, null));

        // Choosing to send local data puts the app's 36.60 over the service's 36.30 on day -2 and
        // adds day -1; without it only the service's two days remain.
        var expected = sendLocal ? new[] { (D(-3), 36.20m), (D(-2), 36.60m), (D(-1), 36.70m) } : new[] { (D(-3), 36.20m), (D(-2), 36.30m) };
        Assert.Equal(expected, Temperatures());
        Assert.Equal(expected, User.Bbt.Values.Select(b => (b.Date, b.Bbt)));
    }

    [Fact]
    public void MergeIsRefusedWhenTheServicePeriodsChangedSinceTheyWereShown()
    {
        AddServicePeriods((D(-40), D(-36)));
        SavePeriods(-12);
        var facade = Facade();
        Assert.Equal(ValneVikExecuteResult.Success, facade.SynchronizeWithValneVikData(true));
        // The service changes after the synchronize step, before the merge.
        AddServicePeriods((D(-68), D(-64)));
        Select((D(-12), DateUtils.NullDate));

        Assert.Equal(ValneVikExecuteResult.LocalDataIsNotLatest, facade.MergeAllDataToValneVik(true, null));
        // The merge is refused and the service keeps both its periods; the local day -12 is not
        // sent.
        Assert.Equal(new[] { D(-68), D(-40) }, User.Menstruations.Keys);
    }

    [Fact]
    public void APeriodUploadCutOffIsFinishedByTheRepair()
    {
        AddServicePeriods((D(-40), D(-36)));
        var facade = Facade();
        Assert.Equal(ValneVikExecuteResult.Success, facade.SynchronizeWithValneVikData(true));
        // Keeps the real handler so it can be put back for the repair.
        var entry = server.Routes["/consumer/api/fw/{version}/menstruation/entry"];
        server.Routes["/consumer/api/fw/{version}/menstruation/entry"] = request => (500, "{\"error\":\"99\",\"error_description\":\"server error\"}");
        Select((D(-40), D(-36)), (D(-12), DateUtils.NullDate));

        Assert.Equal(ValneVikExecuteResult.UnknownError, facade.MergeAllDataToValneVik(true, null));
        // The old service period is gone while the upload failed, leaving the service empty.
        Assert.Empty(User.Menstruations);
        Assert.True(facade.IsNeedMenstruationDataRepair(out _));

        server.Routes["/consumer/api/fw/{version}/menstruation/entry"] = entry;
        // A new facade does the repair once the route works again.
        Assert.Equal(ValneVikExecuteResult.Success, Facade().ExecuteDataRepair(true));
        Assert.Equal(new[] { D(-40), D(-12) }, User.Menstruations.Keys);
        // The first facade also reports no repair needed afterwards, so the flag is not held only
        // in the facade that failed.
        Assert.False(facade.IsNeedMenstruationDataRepair(out _));
    }

    #endregion
}
