/*
 * Request bodies for deleting records on the server. ValneVikDelete carries a list of dates whose
 * text form depends on the API version. ValneVikDeleteDailyEvent names properties for one day, and
 * ValneVikDeleteDailyEventList wraps several such days.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// サーバーに送る削除理由
    /// </summary>
    [DataContract]
    public class ValneVikDelete
    {
        private string[] dateListStringField;
        private DateTime[] dateListField;

        [DataMember(Name = "DateList")]
        private string[] DateListStringProp
        {
            get => dateListStringField;
            set
            {
                // Each received string is converted with DateUtils.DateFromString; a null array
                // fails on Length, so the list must be present.
                DateTime[] dates = new DateTime[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    dates[i] = DateUtils.DateFromString(value[i]);
                }
                dateListField = dates;
                dateListStringField = value;
            }
        }

        /// <summary>
        /// Not a data member, so the version only steers formatting and is never sent.
        /// </summary>
        private ValneVikApiUrlCreator.Version apiVersion;
        public ValneVikApiUrlCreator.Version Version {
            get => apiVersion;
            set
            {
                apiVersion = value;
            }
        }

        /// <summary>
        /// サーバーに送る日付リスト
        /// </summary>
        public DateTime[] DateList {
            get => dateListField;
            set
            {
                // The format is chosen when the list is assigned, so Version must be set first;
                // changing it later does not re-format the stored strings.
                string[] stringValues = new string[value.Length];
                for(int i = 0; i < value.Length; i++)
                {
                    if(apiVersion == ValneVikApiUrlCreator.Version.V1)
                    {
                        // Version V1 gets "yyyy-MM-dd"; every other version goes through
                        // DateUtils.StringFromDate.
                        stringValues[i] = value[i].ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                    }
                    else
                    {
                        stringValues[i] = DateUtils.StringFromDate(value[i]);
                    }
                }
                dateListStringField = stringValues;
                dateListField = value;
            }
        }
    }

    /// <summary>
    /// サーバーに送る削除理由(今日のできごと用)
    /// </summary>
    [DataContract]
    public class ValneVikDeleteDailyEvent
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
                // Uses the same fixed "yyyy-MM-dd" text as the other daily classes, while incoming
                // dates are parsed with the current culture.
                dayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP")); ;
                dayField = value;
            }
        }

        [DataMember]
        public string[] Properties { get; set; }
    }

    /// <summary>
    /// サーバーに送る削除理由(今日のできごと用)
    /// </summary>
    [DataContract]
    public class ValneVikDeleteDailyEventList
    {
        /// <summary>
        /// One entry per day, each with its own date and property names.
        /// </summary>
        [DataMember]
        public ValneVikDeleteDailyEvent[] EventDataList { get; set; }
    }
}
