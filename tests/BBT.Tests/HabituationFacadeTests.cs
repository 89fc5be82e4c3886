/*
 * Checks which cheer reminder HabituationFacade picks from the forecast, the hope type and recent
 * readings, and how the reminder flags saved for the day are reported.
 */
using BBTCore;
using static BBTCore.HabituationFacade;

namespace BBT.Tests;

public class HabituationFacadeTests : DbTest
{
    [Fact]
    public void RemindsOfAPeriodDueWithinThreeDaysUnlessTryingToConceive()
    {
        // Starts 28 days apart give a next period at -26 + 28 = 2, two days ahead.
        SavePeriods(-54, -26);
        var facade = new HabituationFacade(new InfoDao());

        Assert.Equal(HabituationDetailType.MensDuringOneDayFromThreeDayBefore,
            facade.CheerHabituationDetailType(ProfileDto.HopeTypeCode.BirthControl, out var diff));
        Assert.Equal(2, diff);
        // With a pregnancy goal the same forecast gives no reminder.
        Assert.Equal(HabituationDetailType.None, facade.CheerHabituationDetailType(ProfileDto.HopeTypeCode.Pregnancy, out _));
    }

    [Fact]
    public void FourDaysAheadNeedsThreeReadingsInTheSixDaysBeforeToday()
    {
        // Next period at -24 + 28 = 4, so the difference is 4.
        SavePeriods(-52, -24);
        var facade = new HabituationFacade(new InfoDao());
        void Reading(int day) => new TemperatureLogic().SaveOrEditWithCheck(DateUtils.StringFromDate(D(day)), "36.50", 0, null);
        Reading(0);
        Reading(-1);
        Reading(-6);

        // Today's reading does not count, so only -1 and -6 fall in the window: two readings, no
        // reminder.
        Assert.Equal(HabituationDetailType.None, facade.CheerHabituationDetailType(ProfileDto.HopeTypeCode.BirthControl, out var diff));
        Assert.Equal(4, diff);
        Reading(-2);
        // Adding -2 makes three readings in days -6..-1, which is enough for the four-day
        // reminder.
        Assert.Equal(HabituationDetailType.MensFourDayBefore, facade.CheerHabituationDetailType(ProfileDto.HopeTypeCode.BirthControl, out _));
    }

    [Fact]
    public void ShowsOneReminderADayAndTheDueDayEvenWhenTurnedOff()
    {
        var facade = new HabituationFacade(new InfoDao());
        // After the on-the-day reminder is flagged, other types report false while MensOnTheDay
        // still reports true.
        facade.SaveNotifyFlag(HabituationDetailType.MensOnTheDay);

        Assert.False(facade.CheckNotificationFlag(HabituationDetailType.MensFourDayBefore));
        Assert.True(facade.CheckNotificationFlag(HabituationDetailType.MensOnTheDay));
        Assert.False(facade.CheckNotificationFlag(HabituationDetailType.OvulFourDayBefore));
    }
}
