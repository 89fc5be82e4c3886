using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// カスタムプロファイル
    /// </summary>
    [DataContract]
    public class ValneVikCustomProfile
    {
        /// <summary>
        /// 治療ステップ
        /// </summary>
        [DataMember]
        public string PregnancyTreatmentStep { get; set; }
        /// <summary>
        /// 通院中
        /// </summary>
        [DataMember]
        public string OutpatientStatus { get; set; }
        /// <summary>
        /// 通院中病院ID
        /// </summary>
        [DataMember]
        public string OutpatientHospitalId { get; set; }
        /// <summary>
        /// 通院中病院名
        /// </summary>
        [DataMember]
        public string OutpatientHospitalName { get; set; }
        /// <summary>
        /// 希望妊娠時期
        /// </summary>
        [DataMember]
        public string DesiredPregnancyTime { get; set; }
        /// <summary>
        /// 入籍日
        /// </summary>
        [DataMember]
        public string MarriageDate { get; set; }
        /// <summary>
        /// お子さま目標
        /// </summary>
        [DataMember]
        public string Child { get; set; }
        /// <summary>
        /// 妊娠待ち開始日
        /// </summary>
        [DataMember]
        public string HopePregnancyStartDate { get; set; }
        /// <summary>
        /// ピル折返し日
        /// </summary>
        [DataMember]
        public string PillStartTime { get; set; }
    }
}
