/*
 * Daily memo exchanged with the server; its date is stored as both the serialized string and a
 * DateTime, and the setters keep the two in step.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する今日のメモ
    /// </summary>
    [DataContract]
    public class ValneVikDailyMemo : ValneVikTwoWayData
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
                // Outgoing dates always use "yyyy-MM-dd", while incoming ones are parsed with the
                // current culture.
                dayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP")); ;
                dayField = value;
            }
        }

        [DataMember]
        public string Memo { get; set; }
    }
}
