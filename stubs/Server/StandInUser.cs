// Stands in for one account of the ID service: what its client token has sent, kept in memory.
using BBTCore;
using Newtonsoft.Json.Linq;

namespace BBT.Server
{
    public sealed class StandInUser
    {
        public string Uid { get; set; } = Guid.NewGuid().ToString("N");

        /// <summary>
        /// "5" is an account of the ID service itself; any other value is a carrier's.
        /// </summary>
        public string IdProviderType { get; set; } = "5";

        public SortedDictionary<DateTime, ValneVikBbt> Bbt { get; } = new SortedDictionary<DateTime, ValneVikBbt>();
        public SortedDictionary<DateTime, ValneVikDailyMemo> Memos { get; } = new SortedDictionary<DateTime, ValneVikDailyMemo>();
        public SortedDictionary<DateTime, ValneVikDailyEvent> Events { get; } = new SortedDictionary<DateTime, ValneVikDailyEvent>();
        public SortedDictionary<DateTime, ValneVikMenstruation> Menstruations { get; } = new SortedDictionary<DateTime, ValneVikMenstruation>();

        /// <summary>
        /// Members under the names of ValneVikProfile's wire form.
        /// </summary>
        public JObject Profile { get; set; }

        /// <summary>
        /// Members under the names of ValneVikCustomProfile's wire form.
        /// </summary>
        public JObject CustomProfile { get; } = new JObject();

        public HashSet<string> Purposes { get; } = new HashSet<string>();

        /// <summary>
        /// Last change in UTC, under the names of the lastmodifiedtime reply: Menstruation, Bbt, Memo, DailyEvent.
        /// </summary>
        public Dictionary<string, DateTime> LastModified { get; } = new Dictionary<string, DateTime>();
    }
}
