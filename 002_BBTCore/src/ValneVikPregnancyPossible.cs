using System;
using System.Runtime.Serialization;

namespace BBTCore
{
    #region PregnancyPossiblePeriod

#if STALE_COPY // stale copy of ValneVikPregnancyPossiblePeriodList (the one in ValneVikPregnancyPossiblePeriod.cs is used)
    /// <summary>
    /// One date with its pregnancy-possible value. Date is kept both as text and as a DateTime.
    /// </summary>
    [DataContract]
    public class ValneVikPregnancyPossiblePeriodList
    {
        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Date", Order = 1)]
        private string DateStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                // Parsed with the current thread culture. A null or malformed value throws.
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
                // The outgoing text comes from DateUtils.StringFromDate, not the inline yyyy-MM-dd
                // format used elsewhere in these files.
                this.dateStringField = DateUtils.StringFromDate(value);
                this.dateField = value;
            }
        }

        [DataMember(Order = 2)]
        public string PregnancyPossible { get; set; }

    }
#endif

    #endregion

    #region PregnancyPossibleRange

    /// <summary>
    /// Same shape as ValneVikPregnancyPossiblePeriodList, used for the range reply.
    /// </summary>
    [DataContract]
    public class ValneVikPregnancyPossiblePeriodRange
    {
        private string dateStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Date", Order = 1)]
        private string DateStringProp
        {
            get
            {
                return this.dateStringField;
            }
            set
            {
                // Parsed with the current thread culture. A null or malformed value throws.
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

        [DataMember(Order = 2)]
        public string PregnancyPossible { get; set; }
    }

    #endregion
}
