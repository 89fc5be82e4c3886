/*
 * Wraps a list of local temperature history rows. It hands the list back as it is, or converts it
 * into ValneVikBbt values for use where a history payload has none.
 */
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// Local temperature history used where a history payload has none.
    /// </summary>
    public class ValneVikLocalSubject
    {
        private readonly List<WelsavoTemperatureHistoryRow> welsavoTemperatureHistoryRows;

        public ValneVikLocalSubject(List<WelsavoTemperatureHistoryRow> welsavoTemperatureHistoryRows)
        {
            // The caller's list is held by reference, not copied, so later changes to it show
            // through this object.
            this.welsavoTemperatureHistoryRows = welsavoTemperatureHistoryRows;
        }

        public List<WelsavoTemperatureHistoryRow> getWelsavoTemperatureHistoryRow()
        {
            // Returns the same list instance the object was built with.
            return welsavoTemperatureHistoryRows;
        }

        public List<ValneVikBbt> convertWelsavoTemperatureHistoryToValneVikBbt()
        {
            // Each row's Date and Temperature become a ValneVikBbt's Date and Bbt, and the list
            // order is kept.
            return welsavoTemperatureHistoryRows.ConvertAll(row => new ValneVikBbt { Date = row.Date, Bbt = row.Temperature });
        }
    }
}
