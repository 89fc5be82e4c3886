/*
 * Request contracts sent to the server, each built on BaseValneVikSend. Lists of temperature,
 * period, memo, event, health and plan records reuse the element types of the replies. There is
 * also a custom profile made of plain strings, a profile update, and a period-update message.
 * ValneVikSendMenstruationUpdate pairs a start date with a ValneVikMenstruation and keeps the
 * start date as both text and DateTime, like the other contracts.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    #region Bbt

    /// <summary>
    /// Uses the same ValneVikBbt element as the reply, so Temperature and InputType may be sent as
    /// null.
    /// </summary>
    [DataContract]
    public class ValneVikSendBbt : BaseValneVikSend
    {
        [DataMember]
        public ValneVikBbt[] BbtDataList { get; set; }
    }

    #endregion

    #region CustomProfile

    /// <summary>
    /// Every field is a string, dates included, so the caller supplies the exact text to send.
    /// </summary>
    [DataContract]
    public class ValneVikSendCustomProfile : BaseValneVikSend
    {
        [DataMember]
        public string PregnancyTreatmentStep { get; set; }

        [DataMember]
        public string OutpatientStatus { get; set; }

        [DataMember]
        public string OutpatientHospitalId { get; set; }

        [DataMember]
        public string OutpatientHospitalName { get; set; }

        [DataMember]
        public string MarriageDate { get; set; }

        [DataMember]
        public string DesiredPregnancyTime { get; set; }

        [DataMember]
        public string HopePregnancyStartDate { get; set; }

        [DataMember]
        public string PillStartTime { get; set; }

        [DataMember]
        public string Child { get; set; }
    }

    #endregion

    #region DailyEvent

    [DataContract]
    public class ValneVikSendDailyEvent : BaseValneVikSend
    {
        [DataMember]
        public ValneVikDailyEvent[] EventDataList { get; set; }
    }

    #endregion

    #region DailyHealth

    [DataContract]
    public class ValneVikSendDailyHealth : BaseValneVikSend
    {
        [DataMember]
        public ValneVikDailyHealth[] HealthDataList { get; set; }
    }

    #endregion

    #region DailyMemo

    [DataContract]
    public class ValneVikSendDailyMemo : BaseValneVikSend
    {
        [DataMember]
        public ValneVikDailyMemo[] MemoDataList { get; set; }
    }

    #endregion

    #region DailyPlan

    [DataContract]
    public class ValneVikSendDailyPlan : BaseValneVikSend
    {
        [DataMember]
        public ValneVikDailyPlan[] PlanDataList { get; set; }
    }

    #endregion

    #region Menstruation

    [DataContract]
    public class ValneVikSendMenstruation : BaseValneVikSend
    {
        [DataMember]
        public ValneVikMenstruation[] MensDataList { get; set; }
    }

    /// <summary>
    /// The start date is sent under the JSON key Start with Order 1, ahead of NewMens.
    /// </summary>
    [DataContract]
    public class ValneVikSendMenstruationUpdate : BaseValneVikSend
    {
        private string startDayStringField;

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Start", Order = 1)]
        private string StartDayStringProp
        {
            get
            {
                return this.startDayStringField;
            }
            set
            {
                // Parse runs before the text is stored, so bad Start text throws and leaves both
                // fields unchanged.
                this.startDayField = DateTime.Parse(value);
                this.startDayStringField = value;
            }
        }

        private DateTime startDayField;

        public DateTime Start
        {
            get
            {
                return this.startDayField;
            }
            set
            {
                // Setting Start from code writes yyyy-MM-dd in ja-JP, dropping any time of day
                // from what is sent.
                this.startDayStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.startDayField = value;
            }
        }

        /// <summary>
        /// A full ValneVikMenstruation, whose own StartDay and EndDay follow the same
        /// text-and-DateTime pairing.
        /// </summary>
        [DataMember(Order = 2)]
        public ValneVikMenstruation NewMens { get; set; }
    }

    #endregion

    #region Profile

    /// <summary>
    /// Sends ValneVikUpdateProfile, where birth date and gender are strings, not the reply's
    /// ValneVikProfile.
    /// </summary>
    [DataContract]
    public class ValneVikSendProfile : BaseValneVikSend
    {
        [DataMember]
        public ValneVikUpdateProfile Profile { get; set; }
    }

    #endregion

    #region TwoWayData

    /// <summary>
    /// Declares no members, so it carries no data of its own.
    /// </summary>
    [DataContract]
    public class ValneVikTwoWayData
    {
    }

    #endregion
}
