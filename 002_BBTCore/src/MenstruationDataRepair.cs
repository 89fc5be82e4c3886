/*
 * SQLite row keyed by an integer Id that holds a NeedRepair flag with creation and update times.
 */
using System;

namespace BBTCore
{
    public class MenstruationDataRepair
    {
        [SQLite.PrimaryKey]
        public int Id { get; set; }

        public bool NeedRepair { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }
    }
}
