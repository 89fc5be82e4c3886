using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// データ連携用履歴のUIデータ (same row shape as PreferenceHistoryRow)
    /// </summary>
    [DataContract]
    public class UiHistoryRow : PreferenceHistoryRow
    {
        public UiHistoryRow(int revision, string? data, string? updatedAt) : base(revision, data, updatedAt)
        {
        }
    }
}
