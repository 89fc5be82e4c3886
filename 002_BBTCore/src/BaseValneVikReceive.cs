/*
 * Shared base for data received from the server: it carries the error code and message any reply
 * can hold, plus a last-modified time. That time is kept twice, as the raw string the data
 * contract reads and writes and as a parsed DateTime. Either setter updates both fields, so the
 * two stay in step whichever side was assigned last.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BBTCore
{
    /// <summary>
    /// 受信が基本のデータ
    /// サーバー側でprivateにしているフィールドはDataContractに含めない
    /// </summary>
    [DataContract]
    public class BaseValneVikReceive
    {
        private string lastModifiedTimeStringField;
        private DateTime lastModifiedTimeField;

        /// <summary>
        /// The property is protected yet still serialized, because the data contract serializer
        /// finds members by their attribute, not by their visibility.
        /// </summary>
        [DataMember(Name = "LastModifiedTime", Order = 100)]
        protected string LastModifiedTimeStringProp
        {
            get => lastModifiedTimeStringField;
            set
            {
                // A missing value maps to DateUtils.NullDate while the string field keeps null, so
                // serializing again sends null back.
                if (value == null)
                {
                    lastModifiedTimeField = DateUtils.NullDate;
                }
                else
                {
                    // 受信日はUTCで、内部ではタイムゾーンUTCで時分秒をもっているものとする。
                    lastModifiedTimeField = DateTime.Parse(value, new CultureInfo("ja-JP"), DateTimeStyles.AdjustToUniversal);
                }
                // The raw text is kept exactly as received, not re-formatted from the parsed
                // value.
                lastModifiedTimeStringField = value;
            }
        }

        // DateTime型の情報を変更するとstring型が自動的に変更される。
        // modelBindingの場合は、value型にセットされると
        // 自動的にstring型がセットされる。
        /// <summary>
        ///  サーバーで最終更新された日時
        /// </summary>
        public DateTime LastModifiedTime
        {
            get => lastModifiedTimeField;
            set
            {
                // This formats with the current culture's default pattern, so the string sent can
                // differ from the text that was received.
                lastModifiedTimeStringField = value.ToString();
                lastModifiedTimeField = value;
            }
        }

        /// <summary>
        ///  エラーコード
        ///  NOT_SUCH_USER_DEVICE_INFO = "1";
        ///  MISSING_PARAMETER = "2";
        ///  INVALID_PARAMETER = "3";
        ///  UNKNOWN_MESSAGE_TYPE = "4";
        ///  INVALID_DATA = "5";
        ///  WRITE_ERROR = "6";
        ///  GCM_NOT_REGISTERED = "7";
        ///  PROCESS_ABORTED = "8";
        ///  TOKEN_INVALIDATE = "9";
        ///  DEVICE_CAPACITY_OVER = "10";  
        ///  ALREADT_EXIST_CONFLICTED_DATA = "11";
        /// </summary>
        [DataMember(Name = "error", Order = 101)]
        public string ErrorCode { get; set; }

        /// <summary>
        ///  エラーメッセージ
        /// </summary>
        [DataMember(Name = "error_description", Order = 102)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// コードエラーの判定
        /// </summary>
        /// <returns> true:エラーあり、false:エラーなし　</returns>
        public bool HasError()
        {
            // Either field alone marks an error: an empty code with the description "timeout"
            // still returns true.
            return !string.IsNullOrEmpty(ErrorCode) || !string.IsNullOrEmpty(ErrorDescription);
        }
    }
}
