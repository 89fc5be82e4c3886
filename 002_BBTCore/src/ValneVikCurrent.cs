/*
 * Data contracts for records exchanged with the server: basal body temperature, daily plan, event,
 * health and memo entries, expected and recorded periods, and period stage spans. Each date is
 * held twice: a private string property carries the wire text, and a public DateTime property is
 * what code uses. Reading JSON sets the string property, whose setter parses the text into the
 * DateTime. Assigning the DateTime formats it back into the string, so both stay in step whichever
 * side is written. ValneVikExpectedMenstruation keeps only the text.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace BBTCore
{
    #region Bbt

    /// <summary>
    /// One temperature record; Date, CreatedAt and UpdatedAt carry no DataMember, so only their
    /// private string twins are serialized.
    /// </summary>
    [DataContract]
    public class ValneVikBbt
    {
        #region Date

        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Date")]
        private string DateStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                // Parse runs before the text is stored, following the current thread culture, so a
                // malformed or null value throws and leaves both fields as they were.
                this.dateField = DateTime.Parse(value);
                this.dateStringField = value;
            }
        }

        /// <summary>
        /// Holds DateTime.MinValue, with the text null, until either property is set.
        /// </summary>
        private DateTime dateField;

        public DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                // The outgoing text comes from DateUtils.StringFromDate, whereas CreatedAt and
                // UpdatedAt below use a fixed yyyy-MM-dd pattern.
                this.dateStringField = DateUtils.StringFromDate(value);
                this.dateField = value;
            }
        }

        #endregion

        /// <summary>
        /// 体温
        /// </summary>
        [DataMember(Order = 2)]
        public decimal? Temperature { get; set; }

        #region CreatedAt

        private string createdAtStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "CreatedAt")]
        private string CreatedAtProp
        {
            get
            {
                return this.createdAtStringField;
            }
            set
            {
                // The full parsed value, including any time of day, is kept in the DateTime field.
                this.CreatedAtField = DateTime.Parse(value);
                this.createdAtStringField = value;
            }
        }
       
        private DateTime CreatedAtField;

        public DateTime CreatedAt
        {
            get
            {
                return this.CreatedAtField;
            }
            set
            {
                // Only the date is written to the text, so a value at 14:30 is sent as its day
                // alone and the time is lost on the next round trip.
                this.createdAtStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.CreatedAtField = value;
            }
        }

        #endregion

        #region UpdatedAt

        private string updatedAtStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "UpdatedAt")]
        private string UpdatedAtProp
        {
            get
            {
                return this.updatedAtStringField;
            }
            set
            {
                // Same parse-then-store order as CreatedAtProp, so a failed parse leaves the old
                // pair intact.
                this.UpdatedAtField = DateTime.Parse(value);
                this.updatedAtStringField = value;
            }
        }

        private DateTime UpdatedAtField;

        public DateTime UpdatedAt
        {
            get
            {
                return this.UpdatedAtField;
            }
            set
            {
                // The culture is fixed to ja-JP, so the digits and separators of the text do not
                // change with the device culture.
                this.updatedAtStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.UpdatedAtField = value;
            }
        }

        #endregion

        /// <summary>
        /// Nullable like Temperature, so a record with no input type keeps null rather than 0.
        /// </summary>
        [DataMember(Order = 5)]
        public int? InputType { get; set; }

        /// <summary>
        /// Free text that is passed through with no conversion.
        /// </summary>
        [DataMember(Order = 6)]
        public string ModelInfo { get; set; }
    }

    #endregion

    #region DailyPlan
    /// <summary>
    /// Daily plan entry: the JSON key is Day while code uses Date, and NotifyFb is a plain bool
    /// that cannot express absence.
    /// </summary>
    [DataContract]
    public class ValneVikDailyPlan
    {
        #region Date

        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Day")]
        private string dayStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                // The text arrives under the JSON key Day, and parsing it also sets Date.
                this.dateField = DateTime.Parse(value);
                this.dateStringField = value;
            }
        }

        private DateTime dateField;

        public DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                // Writing Date regenerates the Day text through DateUtils.StringFromDate.
                this.dateStringField = DateUtils.StringFromDate(value);
                this.dateField = value;
            }
        }

        #endregion

        /// <summary>
        /// セックスした時にFBで通知するかどうか
        /// </summary>
        [DataMember(Order = 2)]
        public bool NotifyFb { get; set; }
    }

    #endregion

    #region DailyEvent
    /// <summary>
    /// Same shape as ValneVikDailyPlan: a Day-keyed date plus NotifyFb.
    /// </summary>
    [DataContract]
    public class ValneVikDailyEvent
    {
        #region Date

        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Day")]
        private string dayStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                this.dateField = DateTime.Parse(value);
                this.dateStringField = value;
            }
        }

        private DateTime dateField;

        public DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateStringField = DateUtils.StringFromDate(value);
                this.dateField = value;
            }
        }

        #endregion

        /// <summary>
        /// セックスした時にFBで通知するかどうか
        /// </summary>
        [DataMember(Order = 2)]
        public bool NotifyFb { get; set; }

    }
    #endregion

    #region DailyHealth
    /// <summary>
    /// Carries only a Day-keyed date, since no other data member is declared.
    /// </summary>
    [DataContract]
    public class ValneVikDailyHealth
    {
        #region Date

        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Day")]
        private string dayStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                this.dateField = DateTime.Parse(value);
                this.dateStringField = value;
            }
        }

        private DateTime dateField;

        public DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateStringField = DateUtils.StringFromDate(value);
                this.dateField = value;
            }
        }

        #endregion
    }
    #endregion

    #region Expected

    /// <summary>
    /// Unlike the other contracts, no parse happens on read, so a malformed or null Start or End
    /// deserializes without error and conversion is left to the reader.
    /// </summary>
    [DataContract]
    public class ValneVikExpectedMenstruation
    {
        #region Start

        private string startStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Start", Order = 1)]
        private string StartStringProp
        {
            get
            {
                return this.startStringField;
            }
            set
            {
                // とりあえずstring型だけ確定しておけばよい
                // 使用時に一緒にdatetimeも更新する！
                this.startStringField = value;
            }
        }

        #endregion

        #region End
        private string endStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "End", Order = 2)]
        private string EndStringProp
        {
            get
            {
                return this.endStringField;
            }
            set
            {
                // とりあえずstring型だけ確定しておけばよい
                // 使用時に一緒にdatetimeも更新する！
                this.endStringField = value;
            }
        }


        #endregion
    }

    #endregion

    #region Menstruation

    /// <summary>
    /// Recorded period with StartDay and EndDay, both written as fixed yyyy-MM-dd text when set
    /// from code.
    /// </summary>
    [DataContract]
    public class ValneVikMenstruation
    {
        #region StartDay

        private string startDayStringField;  // 日付へ変換する前の日付文字列

        [DataMember(Name = "StartDay", Order = 1)]
        private string StartDayStringProp
        {
            get
            {
                return this.startDayStringField;
            }
            set
            {
                // A null or unparsable StartDay text throws here during deserialization, so the
                // whole record fails to load.
                this.StartDayField = DateTime.Parse(value);
                this.startDayStringField = value;
            }
        }

        private DateTime StartDayField;  

        public DateTime StartDay
        {
            get
            {
                return this.StartDayField;
            }
            set
            {
                // Writing StartDay replaces the text with yyyy-MM-dd, so a value at noon is sent
                // without its time.
                this.startDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.StartDayField = value;
            }
        }

        #endregion

        #region EndDay

        private string endDayStringField;  // 日付へ変換する前の日付文字列

        [DataMember(Name = "EndDay", Order = 2)]
        private string EndDayStringProp
        {
            get
            {
                return this.endDayStringField;
            }
            set
            {
                // Same parse order as StartDay: a failed parse leaves EndDay and its text
                // unchanged.
                this.EndDayField = DateTime.Parse(value);
                this.endDayStringField = value;
            }
        }

        private DateTime EndDayField;

        public DateTime EndDay
        {
            get
            {
                return this.EndDayField;
            }
            set
            {
                this.endDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.EndDayField = value;
            }
        }

        #endregion
    }

    #endregion

    #region PeriodStagePeriod
    /// <summary>
    /// A stage span: an int status code plus its StartDay and EndDay, each stored as both text and
    /// DateTime.
    /// </summary>
    [DataContract]
    public class ValneVikPeriodStagePeriodList
    {
        [DataMember(Order = 1)]
        public int MensStagePeriodStatus { get; set; }

        #region StartDay

        private string startDayStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "StartDay", Order = 2)]
        private string StartDayStringProp
        {
            get
            {
                return this.startDayStringField;
            }
            set
            {
                // Parsing uses the current thread culture, so the wire text must be in a form that
                // culture accepts.
                this.StartDayField = DateTime.Parse(value);
                this.startDayStringField = value;
            }
        }

        private DateTime StartDayField;

        public DateTime StartDay
        {
            get
            {
                return this.StartDayField;
            }
            set
            {
                this.startDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.StartDayField = value;
            }
        }

        #endregion

        #region EndDay

        private string endDayStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "EndDay", Order = 3)]
        private string EndDayStringProp
        {
            get
            {
                return this.endDayStringField;
            }
            set
            {
                // As with StartDay, a bad EndDay text throws before either field changes.
                this.EndDayField = DateTime.Parse(value);
                this.endDayStringField = value;
            }
        }

        private DateTime EndDayField;

        public DateTime EndDay
        {
            get
            {
                return this.EndDayField;
            }
            set
            {
                this.endDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.EndDayField = value;
            }
        }

        #endregion
    }
    #endregion

    #region DailyMemo

    /// <summary>
    /// Memo entry keyed by Day, with its text in MemoText.
    /// </summary>
    [DataContract]
    public class ValneVikDailyMemo
    {
        #region Date

        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Day")]
        private string dayStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                this.dateField = DateTime.Parse(value);
                this.dateStringField = value;
            }
        }

        private DateTime dateField;

        public DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateStringField = DateUtils.StringFromDate(value);
                this.dateField = value;
            }
        }

        #endregion

        /// <summary>
        /// DBにて『Memo』というデータが先に存在するため、変更
        /// </summary>
        [DataMember(Order = 2)]
        public string MemoText { get; set; }
    }

    #endregion
}
