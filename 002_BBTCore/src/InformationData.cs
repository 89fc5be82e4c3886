/*
 * Data-contract model for a notice from the server: a date range, a title, a message, button
 * labels and a link. The start and end days are each kept as the raw string the serializer
 * exchanges and as a parsed DateTime, and either setter refreshes both.
 */
using System;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// インフォメーションデータ
    /// </summary>
    [DataContract]
    public class InformationData
    {
        [DataMember]
        public int Id { get; set; }

        private string startDayStringField;
        private DateTime startDayField;

        [DataMember(Name = "StartDay")]
        private string StartDayStringProp
        {
            get => startDayStringField;
            set
            {
                // Parses with the current culture; a null or unparsable string throws here during
                // deserialization.
                startDayField = DateTime.Parse(value);
                startDayStringField = value;
            }
        }

        public DateTime StartDay
        {
            get => startDayField;
            set
            {
                // Formats with the current culture's default pattern, which may differ from the
                // received text.
                startDayStringField = value.ToString();
                startDayField = value;
            }
        }

        private string endDayStringField;
        private DateTime endDayField;

        [DataMember(Name = "EndDay")]
        private string EndDayStringProp
        {
            get => endDayStringField;
            set
            {
                // Same parse rule as StartDay: the current culture applies, and null or bad text
                // throws.
                endDayField = DateTime.Parse(value);
                endDayStringField = value;
            }
        }

        public DateTime EndDay
        {
            get => endDayField;
            set
            {
                endDayStringField = value.ToString();
                endDayField = value;
            }
        }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string PositiveButton { get; set; }

        [DataMember]
        public string NegativeButton { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public bool AppWebViewFlag { get; set; }
    }
}
