/*
 * Checks RecordFacade's save and load of one day: the fields it keeps and how it formats them, an
 * empty save clearing the day, refusal of temperatures out of range or not numeric, and the period
 * marks it derives from a stored master period.
 */
using BBTCore;

namespace BBT.Tests;

public class RecordFacadeTests : DbTest
{
    [Fact]
    public void SavesAndLoadsOneDayAndEmptyValuesDeleteIt()
    {
        var facade = new RecordFacade();
        var day = Record(-1, "36.5");
        day.InputType = (int)LocalBbtInputType.Device;
        day.ModelInfo = "MC-1";
        day.Menstruation = day.Sex = true;
        day.OvulationChecker = "+";
        day.LeukorrheaColor = 2;
        day.Comment = "memo";
        facade.SaveData(day);

        var loaded = facade.LoadDataWithDate(D(-1));
        // "36.5" comes back with two decimals, and the Device input type is read back as 1.
        Assert.Equal(("36.50", 1, "MC-1", "memo"), (loaded.Temperature, loaded.InputType, loaded.ModelInfo, loaded.Comment));
        Assert.True(loaded.Menstruation && loaded.Sex);
        Assert.Equal(2, loaded.LeukorrheaColor);
        Assert.Null(loaded.OvulationChecker); // kept only when ovulation is flagged

        // A record with an empty temperature and default fields clears what was stored for the
        // day.
        facade.SaveData(Record(-1, ""));
        var empty = facade.LoadDataWithDate(D(-1));
        Assert.Equal(("", false, false, 0, ""), (empty.Temperature, empty.Menstruation, empty.Sex, empty.LeukorrheaColor, empty.Comment));
    }

    [Fact]
    public void RefusesATemperatureOutOfRangeOrNotANumber()
    {
        var facade = new RecordFacade();
        facade.SaveData(Record(-1, "36.40"));
        // 42.01 is above the range, so the 36.40 saved just before stays. "3a.5" is not a number,
        // so D(-2) stays empty.
        facade.SaveData(Record(-1, "42.01"));
        facade.SaveData(Record(-2, "3a.5"));

        Assert.Equal("36.40", facade.LoadDataWithDate(D(-1)).Temperature);
        Assert.Equal("", facade.LoadDataWithDate(D(-2)).Temperature);
    }

    [Fact]
    public void MarksTheDaysAndEndOfAStoredPeriod()
    {
        // A period from D(-10) to D(-6): D(-6) is its end, D(-8) lies inside it, and D(-3) comes
        // after it, with D(-10) as the previous start.
        new MenstruationMasterLogic().SaveOrEdit(D(-10), D(-6));
        var facade = new RecordFacade();

        var end = facade.LoadDataWithDate(D(-6));
        var inside = facade.LoadDataWithDate(D(-8));
        var after = facade.LoadDataWithDate(D(-3));

        Assert.True(end.InMenstruation && end.MenstruationEnd);
        Assert.True(inside.InMenstruation && !inside.MenstruationEnd);
        Assert.False(after.InMenstruation || after.MenstruationEnd);
        Assert.Equal(D(-10), after.PreviousStartDate);
    }
}
