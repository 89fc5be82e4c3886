/*
 * Basal body temperature record exchanged with the server. The date is kept both as the serialized
 * string and as a DateTime. The input type is kept both in the server's numbering and in the local
 * numbering, and each setter writes both sides.
 */
using System;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する基礎体温
    /// </summary>
    [DataContract]
    public class ValneVikBbt : ValneVikTwoWayData
    {
        private string dayStringField;
        private DateTime dayField;

        [DataMember(Name = "Date")]
        private string DayStringProp
        {
            get => dayStringField;
            set
            {
                // Parses with the current culture, while the outgoing format is fixed to
                // "yyyy-MM-dd" by the Date setter.
                dayField = DateTime.Parse(value);
                dayStringField = value;
            }
        }

        public DateTime Date {
            get => dayField;
            set
            {
                dayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP")); ;
                dayField = value;
            }
        }

        [DataMember]
        public decimal Bbt { get; set; }

        private int valneVikInputType;
        private int localInputType;

        [DataMember(Name = "InputType")]
        private int InputTypeProp
        {
            get => valneVikInputType;
            set
            {
                // Only the server's Device value maps to local Device; every other incoming number
                // becomes local Manual.
                localInputType = (value == Convert.ToInt32(ValneVikBbtInputType.Device)) ? Convert.ToInt32(LocalBbtInputType.Device) : Convert.ToInt32(LocalBbtInputType.Manual);
                valneVikInputType = value;
            }
        }

        public int InputType {
            get => localInputType;
            set {
                localInputType = value;
                // Mirror mapping: any local value other than Device is sent as the server's
                // Manual.
                valneVikInputType = (value == Convert.ToInt32(LocalBbtInputType.Device)) ? Convert.ToInt32(ValneVikBbtInputType.Device) : Convert.ToInt32(ValneVikBbtInputType.Manual);
            }
        }

        [DataMember]
        public string ModelInfo { get; set; }
    }
}
