/*
 * Checks that SaveCopyDataFromLunaLite writes copied items into day records. The copy replaces
 * what was stored, even days it does not mention. An out-of-range temperature is not saved, and
 * copied readings are marked as manual input.
 */
using BBTCore;
using static BBTCore.DataCopyDto;

namespace BBT.Tests;

public class DataCopyFacadeTests : DbTest
{
    /// <summary>
    /// One copied item: the day as StringFromDate text and a data array holding a single value.
    /// </summary>
    static DataCopyDto Item(DataIdentiferType type, int day, string data) =>
        new DataCopyDto { DataIdentifer = type, Day = DateUtils.StringFromDate(D(day)), Data = new[] { data } };

    [Fact]
    public void CopiedDiaryReplacesTheStoredOneAndSkipsBadReadings()
    {
        var old = Record(-5, "36.2");
        old.Menstruation = true;
        new RecordFacade().SaveData(old);

        // Day -1 gets a temperature, a period start, a comment and an empty Condition entry. Day
        // -2 gets "50.00", a reading out of range.
        new DataCopyFacade().SaveCopyDataFromLunaLite(new List<DataCopyDto>
        {
            Item(DataIdentiferType.Temperature, -1, "36.70"),
            Item(DataIdentiferType.Menstruation, -1, DateUtils.StringFromDate(D(-1))),
            Item(DataIdentiferType.Comment, -1, "copied"),
            Item(DataIdentiferType.Condition, -1, ""),
            Item(DataIdentiferType.Temperature, -2, "50.00"),
        });

        var facade = new RecordFacade();
        var copied = facade.LoadDataWithDate(D(-1));
        // Besides the reading and the comment, the copied day reports manual input, a period and
        // Sex true; the Sex flag is set with only the empty Condition item on that day.
        Assert.Equal(("36.70", (int)LocalBbtInputType.Manual, true, true, "copied"), (copied.Temperature, copied.InputType, copied.Menstruation, copied.Sex, copied.Comment));
        // The "50.00" reading is dropped, so day -2 has no temperature.
        Assert.Equal("", facade.LoadDataWithDate(D(-2)).Temperature);
        // Day -5 is not in the copy but was stored before; after the copy it has neither reading
        // nor period.
        var gone = facade.LoadDataWithDate(D(-5));
        Assert.Equal(("", false), (gone.Temperature, gone.Menstruation));
    }
}
