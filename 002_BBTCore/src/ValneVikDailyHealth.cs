/*
 * Daily health check record exchanged with the server, with flags and leukorrhea codes like
 * DailyHealthMaster's. The date is kept as the serialized string and as a DateTime, and each
 * setter writes both.
 */
using System;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する今日のヘルスマスタ
    /// </summary>
    [DataContract]
    public class ValneVikDailyHealth : ValneVikTwoWayData
    {
        private string dayStringField;
        private DateTime dayField;

        [DataMember(Name = "Date")]
        private string DayStringProp
        {
            get => dayStringField;
            set
            {
                // Incoming text is parsed with the current culture, so it need not match the
                // format that Date produces.
                dayField = DateTime.Parse(value);
                dayStringField = value;
            }
        }

        public DateTime Date
        {
            get => dayField;
            set
            {
                // The outgoing format is whatever DateUtils.StringFromDate produces, not the fixed
                // "yyyy-MM-dd" used by the memo and event classes.
                dayStringField = DateUtils.StringFromDate(value);
                dayField = value;
            }
        }

        [DataMember]
        public bool Medicine { get; set; }

        [DataMember]
        public bool Drink { get; set; }

        [DataMember]
        public bool StayingUp { get; set; }

        [DataMember]
        public bool TimeShifted { get; set; }

        [DataMember]
        public bool Ovulation { get; set; }

        [DataMember]
        public string OvulationChecker { get; set; }

        [DataMember]
        public string Bleeding { get; set; }

        [DataMember]
        public bool AbdominalPain { get; set; }

        [DataMember]
        public bool MenstrualPain { get; set; }

        [DataMember]
        public bool OvulationPain { get; set; }

        /// <summary>
        /// Integer codes, unlike the string fields that ValneVikDailyEvent uses for the same items.
        /// </summary>
        [DataMember]
        public int LeukorrheaQuantity { get; set; }

        [DataMember]
        public int LeukorrheaViscosity { get; set; }

        [DataMember]
        public int LeukorrheaColor { get; set; }
    }
}
