/*
 * A history row for data linking: a revision number, a data string and an update time kept as
 * text. The DataContract serialises exactly these three members, and UiHistoryRow reuses the same
 * shape.
 */
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// データ連携用履歴のPreferenceデータ
    /// </summary>
    [DataContract]
    public class PreferenceHistoryRow
    {
        [DataMember]
        public int Revision { get; set; }

        [DataMember]
        public string? Data { get; set; }

        [DataMember]
        public string? UpdatedAt { get; set; }

        /// <summary>
        /// Data and updatedAt may be null, and they are stored as given.
        /// </summary>
        public PreferenceHistoryRow(int revision, string? data, string? updatedAt)
        {
            Revision = revision;
            Data = data;
            UpdatedAt = updatedAt;
        }
    }
}
