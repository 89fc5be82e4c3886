/*
 * Daily plan flag exchanged with the server, with its date held as both the serialized string and
 * a DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// サーバーとやりとりする今日の予定
    /// </summary>
    [DataContract]
    public class ValneVikDailyPlan : ValneVikTwoWayData
    {
        private string dayStringField;
        private DateTime dayField;

        [DataMember(Name = "Date")]
        private string DayStringProp
        {
            get => dayStringField;
            set
            {
                dayField = DateTime.Parse(value);
                dayStringField = value;
            }
        }

        public DateTime Date {
            get => dayField;
            set
            {
                // Formatting goes through DateUtils.StringFromDate, while parsing above uses
                // DateTime.Parse with the current culture.
                dayStringField = DateUtils.StringFromDate(value);
                dayField = value;
            }
        }

        [DataMember]
        public bool Sex { get; set; }
    }
}
