/*
 * Supplies the next expected menstruation and ovulation dates for notifications. When a client
 * token exists, the dates come from the stored expected-master record. Otherwise they are
 * calculated from local records, using the most recent start date and the average cycle.
 */
using System;

namespace BBTCore;

public class NotificatoinFacade
{
    public ValneVikInfoLogic valneVikInfoLogic;
    public MenstruationCalculationLogic calculationLogic = new MenstruationCalculationLogic();
    public MenstruationLogic menstruationLogic = new MenstruationLogic();
    public ExpectedMasterLogic expectedMasterLogic = new ExpectedMasterLogic();

    public NotificatoinFacade(IValneVikInfoDao dao)
    {
        valneVikInfoLogic = new ValneVikInfoLogic(dao);
    }

    public NotificationDto GetExpectedData()
    {
        DateTime nextMenstruation = DateUtils.NullDate;
        DateTime nextOvulation = DateUtils.NullDate;

        var LoggedIn = valneVikInfoLogic.GetClientToken() != null;
        if (LoggedIn)
        {
            var data = expectedMasterLogic.Get();
            // With no stored record, both dates stay DateUtils.NullDate.
            if (data != null)
            {
                nextMenstruation = data.Menstruation == DateUtils.NullDate ? DateUtils.NullDate : data.Menstruation;
                nextOvulation = data.Ovulation == DateUtils.NullDate ? DateUtils.NullDate : data.Ovulation;
            }
        }
        else
        {
            var localList = menstruationLogic.Get();
            var recentDate = menstruationLogic.GetRecentDate(localList);
            // The average cycle feeds both calculations, and the ovulation day is derived from the
            // predicted menstruation date, so these steps must run in this order.
            var averageCycle = calculationLogic.CalculateAverageCycle(localList);
            nextMenstruation = calculationLogic.CalculateMenstruationPeriod(recentDate, averageCycle);
            nextOvulation = calculationLogic.CalculateOvulationDay(recentDate, nextMenstruation, averageCycle);
        }

        var expectedData = new NotificationDto()
        {
            NextMenstruation = nextMenstruation,
            NextOvulation = nextOvulation,
        };

        return expectedData;
    }
}
