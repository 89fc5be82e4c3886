/*
 * Daily event record exchanged with the server, with one string field per event or symptom. The
 * date travels as a string field that the serializer reads and writes, while Date exposes the
 * parsed value; setting either one refreshes both.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する今日ののできごと
    /// </summary>
    [DataContract]
    public class ValneVikDailyEvent : ValneVikTwoWayData
    {
        private string dayStringField;
        private DateTime dayField;

        [DataMember(Name = "Date")]
        private string DayStringProp
        {
            get => dayStringField;
            set
            {
                // Parses with the current culture; a null or unparsable date throws during
                // deserialization.
                dayField = DateTime.Parse(value);
                dayStringField = value;
            }
        }

        public DateTime Date
        {
            get => dayField;
            set
            {
                // Outgoing dates always use the "yyyy-MM-dd" pattern, which the custom format
                // fixes whatever the culture.
                dayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                dayField = value;
            }
        }

        /// <summary>
        /// These fields travel as strings, unlike the bool and int fields in ValneVikDailyHealth.
        /// </summary>
        [DataMember]
        public string Sex { get; set; }

        [DataMember]
        public string Ovulation { get; set; }

        [DataMember]
        public string OvulationChecker { get; set; }

        [DataMember]
        public string MedicineUse { get; set; }

        [DataMember]
        public string Drink { get; set; }

        [DataMember]
        public string LackOfSleep { get; set; }

        [DataMember]
        public string MissedMeasureTime { get; set; }

        [DataMember]
        public string Bleeding { get; set; }

        [DataMember]
        public string AbdominalPain { get; set; }

        [DataMember]
        public string MenstrualPain { get; set; }

        [DataMember]
        public string OvulationPain { get; set; }

        /// <summary>
        /// Held as text here, while DailyHealthMaster and ValneVikDailyHealth keep the leukorrhea
        /// values as integers.
        /// </summary>
        [DataMember]
        public string LeukorrheaQuantity { get; set; }

        [DataMember]
        public string LeukorrheaViscosity { get; set; }

        [DataMember]
        public string LeukorrheaColor { get; set; }
    }
}
