/*
 * Profile contracts. ValneVikUpdateableProfile holds the shared fields. ValneVikProfile adds
 * gender and a birth date parsed from yyyy-MM-dd text on read. ValneVikUpdateProfile adds the same
 * two as plain strings, and ValneVikSendProfile sends it.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    [DataContract]
    public class ValneVikProfile : ValneVikUpdateableProfile
    {
        [DataMember]
        public string Gender { get; set; }

        #region Birthdate

        private string birthDateStringField;  // 日付へ変換する前の日付文字列

        /// <summary>
        /// JSONのフィールドの新しく設定したプロパティ
        /// </summary>
        [DataMember(Name = "Birthdate")]
        private string BirthDateProp
        {
            get
            {
                return this.birthDateStringField;
            }
            set
            {
                // ParseExact requires the yyyy-MM-dd pattern, so text with an added time of day
                // throws; the null provider means the current culture.
                this.BirthdateField = DateTime.ParseExact(value, "yyyy-MM-dd", null);
                this.birthDateStringField = value;
            }
        }

        private DateTime BirthdateField;
       
        public DateTime BirthDate
        {
            get
            {
                return this.BirthdateField;
            }
            set
            {
                // The writer uses the same yyyy-MM-dd pattern the reader expects, so a date set
                // here reads back unchanged.
                this.birthDateStringField = value.ToString("yyyy-MM-dd", new CultureInfo("ja-JP"));
                this.BirthdateField = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// There is no DataContract attribute here, and BirthDate is plain text, so no parsing or
    /// formatting takes place.
    /// </summary>
    public class ValneVikUpdateProfile : ValneVikUpdateableProfile
    {
        [DataMember]
        public string BirthDate { get; set; }

        [DataMember]
        public string Gender { get; set; }
    }

    [DataContract]
    public class ValneVikUpdateableProfile
    {
        [DataMember]
        public string NickName { get; set; }

        [DataMember]
        public string AreaCode { get; set; }

        [DataMember]
        public string HopeType { get; set; }

        [DataMember]
        public string PermissionLicense { get; set; }

        [DataMember]
        public string MaritalStatus { get; set; }

        /// <summary>
        /// A plain int, so zero and an absent value cannot be told apart.
        /// </summary>
        [DataMember]
        public int KidsNumbers { get; set; }

        [DataMember]
        public string PartnerStatus { get; set; }
    }
}
