/*
 * One stage period, and a list of them, exchanged with the server. Start and End are each kept as
 * the serialized string and as a DateTime. The DateTime setters format with
 * DateUtils.StringFromDate, and the string setters parse with the current culture.
 */
using System;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する大期間一つ分の情報
    /// </summary>
    [DataContract]
    public class ValneVikPeriodStagePeriod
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
                // A null or unparsable start throws during deserialization.
                startDayField = DateTime.Parse(value);
                startDayStringField = value;
            }
        }

        public DateTime Start {
            get => startDayField;
            set
            {
                startDayStringField = DateUtils.StringFromDate(value);
                startDayField = value;
            }
        }

        [DataMember(Name = "End", Order = 2)]
        private string EndDayStringProp
        {
            get => endDayStringField;
            set
            {
                // Unlike ValneVikMenstruation, a null End is not handled here and throws.
                endDayField = DateTime.Parse(value);
                endDayStringField = value;
            }
        }

        public DateTime End {
            get => endDayField;
            set
            {
                // Uses the same formatter as Start, so both ends share one text format.
                endDayStringField = DateUtils.StringFromDate(value);
                endDayField = value;
            }
        }
        /// <summary>
        /// Both members share Order 3, so the serializer places them alphabetically and writes
        /// PeriodStage before PeriodStageNo.
        /// </summary>
        [DataMember(Name = "PeriodStageNo", Order = 3)]
        public int PeriodStageNo { get; set; }

        [DataMember(Name = "PeriodStage", Order = 3)]
        public string PeriodStage { get; set; }
    }

    /// <summary>
    /// サーバーと通信する大期間一つ分、三ヶ月分の情報
    /// </summary>
    [DataContract]
    public class ValneVikPeriodStagePeriodList
    {
        /// <summary>
        /// The array keeps the stages in the order they were received.
        /// </summary>
        [DataMember(Order = 1)]
        public ValneVikPeriodStagePeriod[] Stages { get; set; }
    }
}
