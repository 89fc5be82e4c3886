/*
 * Builds the menstruation history list and the average cycle interval, and saves, moves or deletes
 * local start dates. Whether a client token exists decides the data source. Logged in, master
 * records with start and end dates are used. Otherwise local start days are used. Every logic
 * object is a public field created inline, except the token logic, which needs the DAO passed to
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore;

public class MenstruationListFacade
{
    public MenstruationListFacade(IValneVikInfoDao dao)
    {
        valneVikInfoLogic = new ValneVikInfoLogic(dao);
    }

    /// <summary>
    /// Entries come out newest first and are capped at Const.MenstruationMaxCycleCount. Each
    /// entry's period length is the number of days from the next older start to its own start. For
    /// example, starts on 30 April and 2 April give 28 for the 30 April entry.
    /// </summary>
    public List<MenstruationListDto> GetDtoList()
    {
        var list = new List<MenstruationListDto>();

        bool isLoggedIn = valneVikInfoLogic.GetClientToken() != null;
        if (isLoggedIn)
        {
            var masterList = menstruationMasterLogic.Get();
            masterList = masterList.OrderByDescending(i => i.Start).ToList();

            for (int i = 0; i < masterList.Count; i++)
            {
                if (list.Count >= Const.MenstruationMaxCycleCount)
                {
                    break;
                }

                var data = masterList[i];
                int periodLength = 0;
                // True for every index except the last in the sorted list, so i + 1 stays in range
                // and only the overall oldest record keeps a length of 0.
                if (i <= masterList.Count - 2)
                {
                    var prevData = masterList[i + 1];
                    periodLength = (data.Start - prevData.Start).Days;
                }

                list.Add(new MenstruationListDto(data.Start, data.End, periodLength));
            }
        }
        else
        {
            var localList = menstruationLogic.Get();
            localList = localList.OrderByDescending(i => i.StartDay).ToList();

            for (int i = 0; i < localList.Count; i++)
            {
                if (list.Count >= Const.MenstruationMaxCycleCount)
                {
                    break;
                }

                var data = localList[i];
                int periodLength = 0;
                if (i <= localList.Count - 2)
                {
                    var prevData = localList[i + 1];
                    periodLength = (data.StartDay - prevData.StartDay).Days;
                }

                // Local records carry no end date, so DateUtils.NullDate fills that slot.
                list.Add(new MenstruationListDto(data.StartDay, DateUtils.NullDate, periodLength));
            }
        }

        return list;
    }

    /// <summary>
    /// When logged in, the stored AveragePeriod is returned, or 0 when no expected record exists.
    /// Otherwise the average is calculated from the local records.
    /// </summary>
    public int GetAvarageMenstruationInterval()
    {
        var localList = menstruationLogic.Get();
        int intervalAverage = 0;

        bool isLoggedIn = valneVikInfoLogic.GetClientToken() != null;
        if (isLoggedIn)
        {
            var expectedMaster = expectedMasterLogic.Get();
            if (expectedMaster == null)
            {
                expectedMaster = new ExpectedMaster()
                {
                    AveragePeriod = 0,
                };
            }

            intervalAverage = expectedMaster.AveragePeriod;
        }
        else
        {
            intervalAverage = calculationLogic.CalculateAverageCycle(localList);
        }

        return intervalAverage;
    }

    /// <summary>
    /// Returns false without writing when the date already exists, so a duplicate start is refused
    /// rather than overwritten.
    /// </summary>
    public bool SaveMenstruation(DateTime registDay)
    {
        if (menstruationLogic.Exists(registDay))
        {
            return false;
        }

        menstruationLogic.SaveOrEdit(registDay);
        return true;
    }

    /// <summary>
    /// The new date is checked before anything is removed, so a clash leaves the old record in
    /// place. Moving a date onto itself also returns false, because the new date already exists.
    /// The delete and the save run in one scope that commits after both calls.
    /// </summary>
    public bool ModifyMenstruation(DateTime deleteDay, DateTime registDay)
    {
        if (menstruationLogic.Exists(registDay))
        {
            return false;
        }

        using (var scope = new TransactionScope())
        {
            menstruationLogic.Delete(deleteDay);
            menstruationLogic.SaveOrEdit(registDay);
            scope.Commit();
        }

        return true;
    }

    public void DeleteMenstruation(DateTime deleteDay)
    {
        menstruationLogic.Delete(deleteDay);
    }

    /// <summary>
    /// Set by the constructor from the DAO. Its client token decides which source each method
    /// reads.
    /// </summary>
    public ValneVikInfoLogic valneVikInfoLogic;
    public MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();
    public MenstruationLogic menstruationLogic = new MenstruationLogic();
    public MenstruationMasterLogic menstruationMasterLogic = new MenstruationMasterLogic();
    public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();
}
