/*
 * Pregnancy-possibility periods exchanged with the server, and a list that groups them into four
 * arrays by level. Each period keeps Start and End as the serialized string and as a DateTime, and
 * setting either form updates both.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する妊娠期間可能性 
    /// </summary>
    [DataContract]
    public class ValneVikPregnancyPossiblePeriod
    {
        private string startDayStringField;
        private DateTime startDayField;
        private string endDayStringField;
        private DateTime endDayField;

        [DataMember(Name = "Start", Order = 1)]
        private string StartDayStringProp
        {
            get => startDayStringField;
            set
            {
                // Parses with the current culture; null or unparsable text throws during
                // deserialization.
                startDayField = DateTime.Parse(value);
                startDayStringField = value;
            }
        }

        public DateTime Start {
            get => startDayField;
            set
            {
                // Sent as "yyyy-MM-dd" whatever the culture, and End below does the same.
                startDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                startDayField = value;
            }
        }

        [DataMember(Name = "End", Order = 2)]
        private string EndDayStringProp
        {
            get => endDayStringField;
            set
            {
                endDayField = DateTime.Parse(value);
                endDayStringField = value;
            }
        }

        public DateTime End {
            get => endDayField;
            set
            {
                endDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                endDayField = value;
            }
        }
    }

    /// <summary>
    /// サーバーと通信する妊娠期間可能性のリスト
    /// </summary>
    [DataContract]
    public class ValneVikPregnancyPossiblePeriodList
    {
        /// <summary>
        /// Order fixes the serialized sequence as High, SlightlyHigh, Medium, Low; an array missing
        /// from the received data stays null.
        /// </summary>
        [DataMember(Order = 1)]
        public ValneVikPregnancyPossiblePeriod[] High { get; set; }

        [DataMember(Order = 2)]
        public ValneVikPregnancyPossiblePeriod[] SlightlyHigh { get; set; }

        [DataMember(Order = 3)]
        public ValneVikPregnancyPossiblePeriod[] Medium { get; set; }

        [DataMember(Order = 4)]
        public ValneVikPregnancyPossiblePeriod[] Low { get; set; }
    }
}
