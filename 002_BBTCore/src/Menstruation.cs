/*
 * SQLite row for one period, keyed by its start day so that one row exists per start date; GetDate
 * reports StartDay as the row's date.
 */
using System;
using BBTCore;
using SQLite;

namespace BBTCore
{
    public class Menstruation : LocalBase
    {
        [PrimaryKey]
        public DateTime StartDay { get; set; }

        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }

        public override DateTime GetDate()
        {
            return StartDay;
        }
    }
}
