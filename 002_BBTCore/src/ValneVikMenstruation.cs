/*
 * Two data-contract shapes for menstruation periods. ValneVikExpectedMenstruation sends only a
 * start day with a fixed End, and ValneVikMenstruation carries a start and an optional end. Each
 * date is kept as the serialized string and as a DateTime, and each setter writes both.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace BBTCore
{
    /// <summary>
    /// サーバーと通信する月予定
    /// </summary>
    [DataContract]
    public class ValneVikExpectedMenstruation
    {
        private string startDayStringField;
        private DateTime startDayField;

        [DataMember(Name = "Start", Order = 1)]
        private string StartDayStringProp
        {
            get => startDayStringField;
            set
            {
                startDayField = DateTime.Parse(value);
                startDayStringField = value;
            }
        }

        public DateTime Start {
            get => startDayField;
            set
            {
                startDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP")); ;
                startDayField = value;
            }
        }

        /// <summary>
        /// Always serializes the literal text "null", not a null value, and ignores anything
        /// received.
        /// </summary>
        [DataMember(Order = 2)]
        private string End { get => "null"; set { } }
    }

    /// <summary>
    /// サーバーと通信する月予定
    /// </summary>
    [DataContract]
    public class ValneVikMenstruation : ValneVikTwoWayData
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
                // Parses with the current culture; null or bad text throws during deserialization.
                startDayField = DateTime.Parse(value);
                startDayStringField = value;
            }
        }

        public DateTime Start {
            get => startDayField;
            set
            {
                startDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP")); ;
                startDayField = value;
            }
        }

        [DataMember(Name = "End", Order = 2)]
        private string EndDayStringProp
        {
            get => endDayStringField;
            set
            {
                if(value == null)
                {
                    // A missing end becomes DateUtils.NullDate as "yyyy-MM-dd" text, so after this
                    // setter runs the string field is no longer null.
                    value = DateUtils.NullDate.ToString("yyyy-MM-dd");
                }
                endDayField = DateTime.Parse(value);
                endDayStringField = value;
            }
        }

        public DateTime End {
            get => endDayField;
            set
            {
                // Assigning DateUtils.NullDate clears the text so that End is sent as null; any
                // other date is sent as "yyyy-MM-dd".
                endDayStringField = (value == DateUtils.NullDate) ? null : value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                endDayField = value;
            }
        }
    }
}
