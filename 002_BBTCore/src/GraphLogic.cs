/*
 * Supplies dates and sorted temperature lists for a graph. GetNextday and GetForwardDay keep a day
 * that CheckUtils.IsValidGraphDay accepts and otherwise fall back to a default day.
 * GetTemperatureList sorts the range result from TemperatureLogic by Day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace BBTCore
{
    public class GraphLogic
    {
        public TemperatureLogic temperatureLogic = new TemperatureLogic();
        public DateTime GetToday() { return DateUtils.GetToday(); }
        public DateTime GetNextday(DateTime day)
        {
            // The fallback is today plus 45 days, used only when the given day fails IsValidDay.
            DateTime current = System.DateTime.Today.AddDays(45);
            if (!IsValidDay(day)) { day = current; }
            return day;
        }
        public DateTime GetForwardDay(DateTime day)
        {
            // The fallback is today minus Const.halfAyear months, used only when the given day
            // fails IsValidDay.
            DateTime current = System.DateTime.Today.AddMonths(-Const.halfAyear);
            if (!IsValidDay(day)) { day = current; }
            return day;
        }
        public bool IsValidDay(DateTime day) { return CheckUtils.IsValidGraphDay(day); }
        public List<Temperature> GetTemperatureList(DateTime from, DateTime to)
        {
            List<Temperature> unsortedList = temperatureLogic.GetWithRange(from, to);
            // Sorted ascending by Day here, so callers do not depend on the order of the range
            // read.
            return unsortedList.OrderBy(temperature => temperature.Day).ToList();
        }
        /// <summary>
        /// Positive for past days, so a target three days before today gives 3; future days give
        /// negative counts, and any time of day in targetDay makes Days truncate toward zero.
        /// </summary>
        public static int GetTimeSpanFromToDay(DateTime targetDay)
        {
            DateTime currentDay = DateTime.Today;
            return (currentDay - targetDay).Days;
        }
        public static int GetTimeSpanFromToDayToHalfYearAgo()
        {
            DateTime currentDay = System.DateTime.Today;
            DateTime halfYearAgo = currentDay.AddMonths(-Const.halfAyear);
            // Months differ in length, so this day count changes with today's date.
            return (currentDay - halfYearAgo).Days;
        }
    }
}
