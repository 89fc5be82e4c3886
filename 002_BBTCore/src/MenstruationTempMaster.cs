/*
 * SQLite row for a period keyed by its start, with a Merged flag and timestamps. ToMensMaster
 * copies only Start and End into a new MenstruationMaster and drops the rest.
 */
using System;
using BBTCore;

namespace BBTCore
{
    public class MenstruationTempMaster
    {
        [SQLite.PrimaryKey]
        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool Merged { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        /// <summary>
        /// 変換をして返す
        /// </summary>
        /// <returns>DBに入れる月経マスター</returns>
        public MenstruationMaster ToMensMaster()
        {
            return new MenstruationMaster { Start = this.Start, End = this.End };
        }
    }
}
