/*
 * Reply contracts for data read from the server, each built on BaseValneVikReceive. They cover
 * averages and predictions, last-modified times per data kind, record lists, flags for which kinds
 * of data exist, and profiles. Dates are kept as received text and as DateTime values: the text
 * setters run during deserialization and fill the DateTime side, and the public setters refill the
 * text. The last-modified reply maps a null time to DateUtils.NullDate. The data-exists replies
 * come in three variants, whose IsExistAnyData adds their extra flags to the base check.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    #region AverageCycle

    /// <summary>
    /// Server reply that carries the average cycle length, along with the members shared through
    /// BaseValneVikReceive.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveAverageCycle : BaseValneVikReceive
    {
        [DataMember(Order = 1)]
        public int AverageCycle { get; set; }
    }

    #endregion

    #region ExpectedMenstruation


    /// <summary>
    /// Wraps a list of expected periods whose Start and End stay as text.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveExpectedMenstruation : BaseValneVikReceive
    {
        [DataMember(Order = 1)]
        public ValneVikExpectedMenstruation[] MensList { get; set; }
    }

    #endregion

    #region ExpectedOvulation

    /// <summary>
    /// Ovulation dates arrive as a string array under OvulationList and are exposed as DateTime[].
    /// </summary>
    [DataContract]
    public class ValneVikReceiveExpectedOvulation : BaseValneVikReceive
    {
        private string[] dateListStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "OvulationList", Order = 1)]
        private string[] OvulationListStringProp
        {
            get
            {
                return this.dateListStringField;
            }
            set
            {
                // A null array throws at value.Length, leaving both fields unchanged.
                DateTime[] tmpDate = new DateTime[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    // Each element goes through DateUtils.DateFromString in order, so element i of
                    // the DateTime array comes from element i of the text.
                    tmpDate[i] = DateUtils.DateFromString(value[i]);
                }
                // Both arrays are assigned only after every element has converted, so an exception
                // from any element leaves the old pair in place.
                this.dateListField = tmpDate;
                // The incoming string array is stored by reference, not copied.
                this.dateListStringField = value;
            }
        }

        private DateTime[] dateListField;

        public DateTime[] OvulationList
        {
            get
            {
                return this.dateListField;
            }
            set
            {
                // Element i of the text array is the yyyy-MM-dd form of element i of value, so
                // both arrays have equal length.
                string[] tmpDate = new string[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    tmpDate[i] = value[i].ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                }
                this.dateListStringField = tmpDate;
                // The caller's array itself is stored, so later edits to it show in OvulationList
                // but not in the text array built above.
                this.dateListField = value;
            }
        }
    }

    #endregion


    #region PregnancyPossible

    /// <summary>
    /// Pregnancy possibility is carried as raw text with no parsing.
    /// </summary>
    [DataContract]
    public class ValneVikReceivePregnancyPossible : BaseValneVikReceive
    {
        [DataMember(Order = 1)]
        public string PregnancyPossible { get; set; }
    }

    #endregion

    #region PregnancyPossiblePeriod

    /// <summary>
    /// Reply holding per-date pregnancy-possible entries under PregnancyPossibleList.
    /// </summary>
    [DataContract]
    public class ValneVikReceivePregnancyPossiblePeriod : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikPregnancyPossiblePeriodList[] PregnancyPossibleList { get; set; }
    }

    #endregion

    #region PregnancyPossibleRange

    /// <summary>
    /// Uses the same JSON key as the period reply, PregnancyPossibleList, but its elements are
    /// ValneVikPregnancyPossiblePeriodRange.
    /// </summary>
    [DataContract]
    public class ValneVikReceivePregnancyPossibleRange : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikPregnancyPossiblePeriodRange[] PregnancyPossibleList { get; set; }
    }

    #endregion

    #region LastModifiedTime

    /// <summary>
    /// Last modification time per data kind, each read from its own JSON key: Menstruation, Bbt,
    /// Memo and DailyEvent.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveLastModifiedTime : BaseValneVikReceive
    {
        #region ReceiveMensLastModifiedTime

        private string menstruationLastModifiedTimeStringField;
        private DateTime menstruationLastModifiedTimeField;

        /// <summary>
        /// 受信JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Menstruation")]
        protected string MenstruationLastModifiedTimeStringProp
        {
            get
            {
                return this.menstruationLastModifiedTimeStringField;
            }
            set
            {
                // Only an explicit null reaches this branch; a key absent from the JSON leaves the
                // field at DateTime.MinValue, because the setter never runs.
                if (value == null)
                {
                    this.menstruationLastModifiedTimeField = DateUtils.NullDate;
                }
                else
                {
                    // ja-JP parsing with AdjustToUniversal converts text that has an offset to
                    // UTC, so 09:00:00+09:00 becomes 00:00 UTC; text with no zone is left
                    // unconverted with Kind Unspecified.
                    this.menstruationLastModifiedTimeField = DateTime.Parse(value, new CultureInfo("ja-JP"), System.Globalization.DateTimeStyles.AdjustToUniversal);
                }
                // The raw text is kept, null included, so re-serializing gives back what came in.
                this.menstruationLastModifiedTimeStringField = value;
            }
        }

        public DateTime MenstruationLastModifiedTimeField
        {
            get
            {
                return this.menstruationLastModifiedTimeField;
            }
            set
            {
                // The text keeps only yyyy-MM-dd, so a time set here is not sent, and NullDate is
                // also written as an ordinary date string.
                this.menstruationLastModifiedTimeStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.menstruationLastModifiedTimeField = value;
            }
        }

        #endregion

        #region ReceiveBbtLastModifiedTime

        private string bbtLastModifiedTimeStringField;
        private DateTime bbtLastModifiedTimeField;

        /// <summary>
        /// 受信JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Bbt")]
        protected string BbtLastModifiedTimeStringProp
        {
            get
            {
                return this.bbtLastModifiedTimeStringField;
            }
            set
            {
                // Same null and UTC handling as the Menstruation time.
                if (value == null)
                {
                    this.bbtLastModifiedTimeField = DateUtils.NullDate;
                }
                else
                {
                    this.bbtLastModifiedTimeField = DateTime.Parse(value, new CultureInfo("ja-JP"), System.Globalization.DateTimeStyles.AdjustToUniversal);
                }
                this.bbtLastModifiedTimeStringField = value;
            }
        }

        public DateTime BbtLastModifiedTimeField
        {
            get
            {
                return this.bbtLastModifiedTimeField;
            }
            set
            {
                // Like the Menstruation setter, writing this drops the time of day from the text.
                this.bbtLastModifiedTimeStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.bbtLastModifiedTimeField = value;
            }
        }

        #endregion

        #region ReceiveMemoLastModifiedTime

        private string memoLastModifiedTimeStringField;
        private DateTime memoLastModifiedTimeField;

        /// <summary>
        /// 受信JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Memo")]
        protected string MemoLastModifiedTimeStringProp
        {
            get
            {
                return this.memoLastModifiedTimeStringField;
            }
            set
            {
                // Same rule for Memo: an explicit null maps to DateUtils.NullDate, and anything
                // else is parsed toward UTC.
                if (value == null)
                {
                    this.memoLastModifiedTimeField = DateUtils.NullDate;
                }
                else
                {
                    this.memoLastModifiedTimeField = DateTime.Parse(value, new CultureInfo("ja-JP"), System.Globalization.DateTimeStyles.AdjustToUniversal);
                }
                this.memoLastModifiedTimeStringField = value;
            }
        }

        public DateTime MemoLastModifiedTimeField
        {
            get
            {
                return this.memoLastModifiedTimeField;
            }
            set
            {
                this.memoLastModifiedTimeStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.memoLastModifiedTimeField = value;
            }
        }

        #endregion

        #region ReceiveDailyEventLastModifiedTime

        private string dailyEventLastModifiedTimeStringField;
        private DateTime dailyEventLastModifiedTimeField;

        /// <summary>
        /// 受信JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "DailyEvent")]
        protected string DailyEventLastModifiedTimeStringProp
        {
            get
            {
                return this.dailyEventLastModifiedTimeStringField;
            }
            set
            {
                // Same rule for DailyEvent: an explicit null maps to DateUtils.NullDate, and
                // anything else is parsed toward UTC.
                if (value == null)
                {
                    this.dailyEventLastModifiedTimeField = DateUtils.NullDate;
                }
                else
                {
                    this.dailyEventLastModifiedTimeField = DateTime.Parse(value, new CultureInfo("ja-JP"), System.Globalization.DateTimeStyles.AdjustToUniversal);
                }
                this.dailyEventLastModifiedTimeStringField = value;
            }
        }

        public DateTime DailyEventLastModifiedTimeField
        {
            get
            {
                return this.dailyEventLastModifiedTimeField;
            }
            set
            {
                this.dailyEventLastModifiedTimeStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.dailyEventLastModifiedTimeField = value;
            }
        }

        #endregion
    }

    #endregion

    #region Menstruation

    /// <summary>
    /// List reply of recorded periods under MensDataList; a bad date in any element fails the whole
    /// reply.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveMenstruation : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikMenstruation[] MensDataList { get; set; }
    }

    #endregion
    #region PeriodStagePeriod

    /// <summary>
    /// Stage spans under PeriodList.
    /// </summary>
    [DataContract]
    public class ValneVikReceivePeriodStagePeriod : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikPeriodStagePeriodList[] PeriodList { get; set; }
    }

    #endregion

    #region Bbt

    /// <summary>
    /// Temperature records under BbtDataList, using the same element type as the send side.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveBbt : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikBbt[] BbtDataList { get; set; }
    }

    #endregion

    #region DailyMemo

    /// <summary>
    /// Memo entries under MemoDataList.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveDailyMemo : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikDailyMemo[] MemoDataList { get; set; }
    }

    #endregion

    #region DailyEvent
    [DataContract]
    public class ValneVikReceiveDailyEvent : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikDailyEvent[] EventDataList { get; set; }
    }
    #endregion

    #region DailyHealth
    [DataContract]
    public class ValneVikReceiveDailyHealth : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikDailyHealth[] HealthDataList { get; set; }
    }
    #endregion

    #region DailyPlan
    [DataContract]
    public class ValneVikReceiveDailyPlan : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikDailyPlan[] PlanDataList { get; set; }
    }
    #endregion

    #region DataExists

    /// <summary>
    /// Flags telling which kinds of data exist; each JSON key ends in ExistFlg while the property
    /// name ends in IsExist.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveDataExists : BaseValneVikReceive
    {
        [DataMember(Name = "MenstruationExistFlg")]
        public bool MenstruationIsExist { get; set; }

        [DataMember(Name = "BbtExistFlg")]
        public bool BbtIsExist { get; set; }

        [DataMember(Name = "MemoExistFlg")]
        public bool MemoIsExist { get; set; }

        /// <summary>
        /// True when any of the three base flags is set; it is virtual so that variants can add
        /// their own flags.
        /// </summary>
        public virtual bool IsExistAnyData()
        {
            return this.MenstruationIsExist || this.BbtIsExist || this.MemoIsExist;
        }
    }
    /// <summary>
    /// V3 adds a DailyEvent flag and derives from the base type, not from V1, so it does not see
    /// the Health or Plan flags.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveDataExistsV3 : ValneVikReceiveDataExists
    {
        [DataMember(Name = "DailyEventExistFlg")]
        public bool DailyEventIsExist { get; set; }

        public override bool IsExistAnyData()
        {
            // With only DailyEventIsExist true, the base check returns false and this returns
            // true.
            return this.DailyEventIsExist || base.IsExistAnyData();
        }
    }
    /// <summary>
    /// V1 adds Health and Plan flags on top of the base three.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveDataExistsV1 : ValneVikReceiveDataExists
    {
        [DataMember(Name = "HealthExistFlg")]
        public bool HealthIsExist { get; set; }

        [DataMember(Name = "PlanExistFlg")]
        public bool PlanIsExist { get; set; }

        public override bool IsExistAnyData()
        {
            // Any of five flags counts: with all base flags false and PlanIsExist true, the result
            // is true.
            return this.HealthIsExist || this.PlanIsExist || base.IsExistAnyData();
        }
    }

    #endregion

    #region Profile
    /// <summary>
    /// Profile reply holding a ValneVikProfile.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveProfile : BaseValneVikReceive
    {
        [DataMember]
        public ValneVikProfile Profile { get; set; }
    }
    #endregion

    #region CustomProfile
    /// <summary>
    /// Uses the same JSON key, Profile, as ValneVikReceiveProfile, but reads it as
    /// ValneVikCustomProfile.
    /// </summary>
    [DataContract]
    public class ValneVikReceiveCustomProfile : BaseValneVikReceive
    {
        [DataMember(Name = "Profile")]
        public ValneVikCustomProfile CustomProfile { get; set; }
    }
    #endregion
}
