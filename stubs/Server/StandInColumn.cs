// Stands in for one article of the column service: the fields the app reads, plus the category, tags and target the list API filters by.
using BBTCore;

namespace BBT.Server
{
    public sealed class StandInColumn : ColumnListItemJson
    {
        public string CategoryId { get; set; }

        public List<string> TagNames { get; set; } = new List<string>();

        public string TargetId { get; set; }
    }
}
