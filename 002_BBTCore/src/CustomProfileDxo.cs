/*
 * Translates the custom profile between CustomProfileDto and the string-based ValneVik send and
 * receive entities, and lists which fields should be cleared remotely. Sending turns enums into
 * their numbers as text, turns dates into yyyy-MM-dd or an empty string, and replaces a blank
 * clinic name with a placeholder. Receiving parses those strings back and replaces anything
 * unparseable or undefined with a fixed default. ConvertForDelete works apart from the other two
 * and relies on the DTO's per-field IsChanged flags.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    /// <summary>
    /// Converters between CustomProfileDto and the ValneVik custom profile formats, plus the list
    /// of fields to clear remotely.
    /// </summary>
    public static class CustomProfileDxo
    {
        /// <summary>
        /// ValneVik記録情報を扱うエンティティ(CustomProfileDto)から、
        /// ValneVik送信内部情報を扱うエンティティ(ValneVikSendCustomProfile)へ変換する
        /// </summary>
        /// <param name="src">ValneVik記録情報を扱うエンティティ(CustomProfileDto)</param>
        /// <returns>ValneVik内部情報を扱うエンティティ(ValneVikCustomProfile)</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static ValneVikSendCustomProfile Convert(CustomProfileDto src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }

            var dst = new ValneVikSendCustomProfile();
            // Enums go out as their numeric value in text, so a member whose value is 2 is sent as
            // "2".
            dst.PregnancyTreatmentStep = ((int)(src.PregnancyTreatmentStep)).ToString(); // 妊娠治療の経過
            dst.OutpatientStatus = ((int)(src.OutpatientStatus)).ToString(); // 受診状況
            // The id follows the name, not the id itself: a blank or whitespace name sends "-1"
            // whatever OutpatientHospitalId holds.
            dst.OutpatientHospitalId = string.IsNullOrWhiteSpace(src.OutpatientHospitalName) ? "-1" : src.OutpatientHospitalId.ToString(); // 通院先クリニックコード
            dst.OutpatientHospitalName = string.IsNullOrWhiteSpace(src.OutpatientHospitalName) ? "未設定" : src.OutpatientHospitalName.Trim(); // 通院先クリニック名
            // NullDate marks an unset date and is sent as an empty string, which the receiving
            // Convert parses back to NullDate.
            dst.DesiredPregnancyTime = src.DesiredPregnancyTime == DateUtils.NullDate ? "" : src.DesiredPregnancyTime.ToString("yyyy-MM-dd"); // 不妊治療希望の妊娠時期
            dst.MarriageDate = src.MarriageDate == DateUtils.NullDate ? "" : src.MarriageDate.ToString("yyyy-MM-dd"); // 結婚日
            dst.HopePregnancyStartDate = src.HopePregnancyStartDate == DateUtils.NullDate ? "" : src.HopePregnancyStartDate.ToString("yyyy-MM-dd"); // 妊娠を希望する時期
            dst.PillStartTime = src.PillStartTime == DateUtils.NullDate ? "" : src.PillStartTime.ToString("yyyy-MM-dd");
            // A Child whose value is 0 is sent as null, Yes as "1" and every other value as "0".
            dst.Child = (int)(src.Child) == 0 ? null : src.Child == CustomProfileDto.ChildStatusCode.Yes ? "1" : "0";

            return dst;
        }

        /// <summary>
        /// ValneVik内部情報を扱うエンティティ(ValneVikReceiveCustomProfile)から、
        /// ValneVik記録情報を扱うエンティティ(CustomProfileDto)へ変換する
        /// </summary>
        /// <param name="src">ValneVik内部情報を扱うエンティティ(ValneVikReceiveCustomProfile)</param>
        /// <returns>records ValneVik記録情報を扱うエンティティ(CustomProfileDto)</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static CustomProfileDto Convert(ValneVikReceiveCustomProfile src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }
            if (src.ErrorCode != null)
            {
                throw new ArgumentException("エラーはサポートしていません。事前に弾いてください。");
            }

            var retvalue = new CustomProfileDto();
            // Unparseable text becomes -1, and the number is kept only if the enum defines it;
            // otherwise NotSpecified is used. For example, "abc" gives NotSpecified unless -1 is a
            // member. The string is parsed a second time for the cast, with the same result.
            if (Enum.IsDefined(typeof(CustomProfileDto.PregnancyTreatmentStepCode), int.TryParse(src.CustomProfile.PregnancyTreatmentStep, out var PregnancyTreatmentStep) ? PregnancyTreatmentStep : -1))
            {
                retvalue.PregnancyTreatmentStep = (CustomProfileDto.PregnancyTreatmentStepCode)(int.TryParse(src.CustomProfile.PregnancyTreatmentStep, out var PregnancyTreatmentStep2) ? PregnancyTreatmentStep2 : -1); // 妊娠治療の経過;
            }
            else
            {
                retvalue.PregnancyTreatmentStep = CustomProfileDto.PregnancyTreatmentStepCode.NotSpecified; // 妊娠治療の経過(デフォルト値)
            }
            // Same pattern as above, with NO as the default status.
            if (Enum.IsDefined(typeof(CustomProfileDto.OutpatientStatusCode), int.TryParse(src.CustomProfile.OutpatientStatus, out var OutpatientStatus) ? OutpatientStatus : -1))
            {
                retvalue.OutpatientStatus = (CustomProfileDto.OutpatientStatusCode)(int.TryParse(src.CustomProfile.OutpatientStatus, out var OutpatientStatus2) ? OutpatientStatus2 : -1); // 受診状況
            }
            else
            {
                retvalue.OutpatientStatus = CustomProfileDto.OutpatientStatusCode.NO; // 受診状況(デフォルト値)
            }
            // Values of -1 or more are kept; unparseable text or anything below -1 gives -1, so
            // "-5" becomes -1 and "12" stays 12.
            retvalue.OutpatientHospitalId = (int.TryParse(src.CustomProfile.OutpatientHospitalId, out var OutpatientHospitalId) && OutpatientHospitalId >= -1) ? OutpatientHospitalId : -1; // 通院先クリニックコード
            // Blank names get the same placeholder the send side uses, so a cleared name comes
            // back as that text.
            retvalue.OutpatientHospitalName = !string.IsNullOrWhiteSpace(src.CustomProfile.OutpatientHospitalName) ? src.CustomProfile.OutpatientHospitalName.Trim() : "未設定"; // 通院先クリニック名
            // Each date uses DateTime.TryParse with the current culture; empty or unparseable text
            // gives NullDate.
            retvalue.DesiredPregnancyTime = DateTime.TryParse(src.CustomProfile.DesiredPregnancyTime, out var DesiredPregnancyTime) ? DesiredPregnancyTime : DateUtils.NullDate; // 不妊治療希望の妊娠時期
            retvalue.MarriageDate = DateTime.TryParse(src.CustomProfile.MarriageDate, out var MarriageDate) ? MarriageDate : DateUtils.NullDate; // 結婚日
            retvalue.HopePregnancyStartDate = DateTime.TryParse(src.CustomProfile.HopePregnancyStartDate, out var HopePregnancyStartDate) ? HopePregnancyStartDate : DateUtils.NullDate; // 妊娠を希望する時期
            retvalue.PillStartTime = DateTime.TryParse(src.CustomProfile.PillStartTime, out var PillStartTime) ? PillStartTime : DateUtils.NullDate; // ピル服用開始日(治療の種類が排卵誘発の場合)
            // Only "0" and "1" map to No and Yes; missing or unparseable text and any other number
            // give Default.
            var Child = int.TryParse(src.CustomProfile.Child, out var Child2) ? Child2 : -1;
            if (Child == 0)
            {
                retvalue.Child = CustomProfileDto.ChildStatusCode.No;
            }
            else if (Child == 1)
            {
                retvalue.Child = CustomProfileDto.ChildStatusCode.Yes;
            }
            else
            {
                retvalue.Child = CustomProfileDto.ChildStatusCode.Default;
            }

            return retvalue;
        }

        /// <summary>
        /// 値をnullにして削除したい項目のリストを返す
        /// ・ValneVik連携時に、値をnullにしてValneVikにリクエストを送りたい時に使用する
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static List<string> ConvertForDelete(CustomProfileDto src)
        {
            if (src == null)
            {
                throw new ArgumentNullException();
            }
            var retList = new List<string>();
            // A field is listed only when it holds its empty value and its IsChanged flag is set,
            // so a field that was never touched is not cleared; OutpatientStatus is never listed.
            if (src.PregnancyTreatmentStep == CustomProfileDto.PregnancyTreatmentStepCode.NotSpecified && src.PregnancyTreatmentStepIsChanged)
            {
                retList.Add("PregnancyTreatmentStep");  // 妊娠治療の経過
            }
            if (src.OutpatientHospitalId == -1 && src.OutpatientHospitalIdIsChanged)
            {
                retList.Add("OutpatientHospitalId");  // 通院先クリニックコード
            }
            if (string.IsNullOrWhiteSpace(src.OutpatientHospitalName) && src.OutpatientHospitalNameIsChanged)
            {
                retList.Add("OutpatientHospitalName");  // 通院先クリニック名
            }
            if (src.DesiredPregnancyTime == DateUtils.NullDate && src.DesiredPregnancyTimeIsChanged)
            {
                retList.Add("DesiredPregnancyTime");  // 不妊治療希望の妊娠時期
            }
            if (src.MarriageDate == DateUtils.NullDate && src.MarriageDateIsChanged)
            {
                retList.Add("MarriageDate");  // 結婚日
            }
            if (src.HopePregnancyStartDate == DateUtils.NullDate && src.HopePregnancyStartDateIsChanged)
            {
                retList.Add("HopePregnancyStartDate");  // 妊娠を希望する時期
            }
            if (src.PillStartTime == DateUtils.NullDate && src.PillStartTimeIsChanged)
            {
                retList.Add("PillStartTime");
            }
            // The literal 0 compares against the enum member with value zero, the same case the
            // send side turns into null.
            if (src.Child == 0 && src.ChildIsChanged)
            {
                retList.Add("Child");
            }
            return retList;
        }
    }
}
