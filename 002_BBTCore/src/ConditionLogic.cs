/*
 * Reads, saves and deletes daily condition records through a ConditionDao, and finds the latest
 * day marked as ovulation. Most methods forward directly to the DAO. The long SaveOrEdit overload
 * builds a whole Condition entity from its arguments, so a caller that wants to change one field
 * has to read the existing record first and pass its other values back. DataCopyLogic does this
 * when it sets only the sex flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    /// <summary>
    ///   体調記録情報に対しての処理を行うクラス
    /// </summary>
    public class ConditionLogic
    {
        public ConditionDao dao = new ConditionDao();

        /// <summary>
        ///   体調の記録を削除する
        /// </summary>
        /// <param name="day">日にち</param>
        public virtual void Delete(DateTime day)
        {
            dao.Delete(day);
        }

        /// <summary>
        ///   全ての体調の記録を取得する
        /// </summary>
        /// <returns>全ての体調記録</returns>
        public virtual List<Condition> Get()
        {
            var conditionList = dao.Select();

            return conditionList;
        }

        /// <summary>
        ///   指定した日の体調記録を取得する
        /// </summary>
        /// <returns></returns>
        /// <param name="day">取得する日にち</param>
        public virtual Condition Get(DateTime day)
        {
            var condition = dao.Select(day);

            return condition;
        }

        /// <summary>
        ///   指定した範囲の体調記録を取得する
        /// </summary>
        /// <returns>指定した範囲の体調記録</returns>
        /// <param name="fromDay">開始日</param>
        /// <param name="toDay">終了日</param>
        public virtual List<Condition> GetWithRange(DateTime fromDay, DateTime toDay)
        {
            var conditionList = dao.SelectWithRange(fromDay, toDay);

            return conditionList;
        }

        /// <summary>
        ///   体調の記録の保存or編集する
        /// </summary>
        /// <param name="entity">エンティティ</param>
        public virtual void SaveOrEdit(Condition entity)
        {
            // A null entity is ignored without error, so nothing is written and the caller is not
            // told.
            if (entity != null)
            {
                dao.InsertOrReplace(entity);
            }
        }

        /// <summary>
        ///   体調の記録の保存or編集する
        /// </summary>
        /// <param name="entityList">エンティティリスト</param>
        public virtual void SaveOrEditAll(List<Condition> entityList)
        {
            // Unlike the single-entity overload, the list is passed on without a null check.
            dao.InsertOrReplaceAll(entityList);
        }

        /// <summary>
        ///   体調の記録の保存or編集する
        /// </summary>
        /// <param name="day">日付</param>
        /// <param name="mFlag">服薬フラグ</param>
        /// <param name="dFlag">飲酒フラグ</param>
        /// <param name="tFlag">服薬時間考慮フラグ</param>
        /// <param name="lFlag">生活の乱れフラグ</param>
        /// <param name="sFlag">性交フラグ</param>
        /// <param name="ovulationFlg">排卵日フラグ</param>
        /// <param name="ovulationChecker">排卵日検査フラグ</param>
        /// <param name="abFlag">不正出血フラグ</param>
        /// <param name="apFlag">下腹部痛フラグ</param>
        /// <param name="mpFlag">生理痛フラグ</param>
        /// <param name="opFlag">排卵痛フラグ</param>
        /// <param name="lq">帯下量</param>
        /// <param name="lv">帯下の粘度</param>
        /// <param name="lc">帯下の色</param>
        public virtual void SaveOrEdit(DateTime day, bool mFlag, bool dFlag, bool tFlag, bool lFlag, bool sFlag,
            bool ovulationFlg, string ovulationChecker, bool abFlag, bool apFlag, bool mpFlag, bool opFlag,
            int lq, int lv, int lc)
        {
            // Every field comes from the arguments; any field not passed is not kept from a stored
            // record, so callers must supply current values for the flags they do not mean to
            // change.
            var newEntity = new Condition();
            newEntity.Day = day;
            newEntity.MedicineFlag = mFlag;
            newEntity.DrinkFlag = dFlag;
            newEntity.TimeFlag = tFlag;
            newEntity.LateFlag = lFlag;
            newEntity.SexFlag = sFlag;
            newEntity.OvulationFlg = ovulationFlg;
            newEntity.OvulationChecker = ovulationChecker;
            newEntity.AbnormalBloodFlag = abFlag;
            newEntity.AbdominalPainFlag = apFlag;
            newEntity.MenstrualPainFlag = mpFlag;
            newEntity.OvulationPainFlag = opFlag;
            newEntity.LeukorrheaQuantity = lq;
            newEntity.LeukorrheaViscosity = lv;
            newEntity.LeukorrheaColor = lc;
            // Both timestamps are set to the current time, including when an existing day is
            // replaced.
            newEntity.CreatedAt = DateTime.Now;
            newEntity.UpdatedAt = DateTime.Now;

            dao.InsertOrReplace(newEntity);
        }

        public void DeleteAll()
        {
            // Removes all Condition rows, with no age or flag filter.
            dao.DeleteAll<Condition>();
        }

        /// <summary>
        ///   Entityに存在時色情報がない場合、6ヶ月以上前のSexFlag以外のデータを削除する
        /// </summary>
        public virtual void DeleteHalfYearSexFlag()
        {
            // Which rows go is decided by the DAO; the choice between this method and
            // DeleteHalfYearExceptSexFlag is left to the caller.
            dao.DeleteHalfYearSexFlag();
        }

        /// <summary>
        ///   Entityの色情報がある場合、6ヶ月以上前のSexFlag以外のデータを削除する
        /// </summary>
        public virtual void DeleteHalfYearExceptSexFlag()
        {
            dao.DeleteHalfYearExceptSexFlag();
        }

        /// <summary>
        ///   デバイスにある半年以上前の不正出血情報、下腹部痛情報、生理痛状態、排卵痛データを削除する
        /// </summary>
        public virtual void DeleteHalfYear()
        {
            dao.DeleteHalfYear();
        }

        /// <summary>
        ///   conditionListの要素の中でOvulationFlgの値がtrueの日付を直近のものから順に並び替えて、直近の排卵日検査結果陽性の日を返す
        /// </summary>
        /// <returns>直近の排卵日検査結果陽性の日</returns>
        /// <param name="conditionList">Conditionのリスト</param>
        public virtual DateTime GetRecentOvulationDay(List<Condition> conditionList)
        {
            // A null or empty list and a list with no ovulation flags all give default(DateTime),
            // which is DateTime.MinValue and not DateUtils.NullDate, so callers must test for that
            // value.
            if (conditionList == null || conditionList.Count == 0)
            {
                return new DateTime();
            }

            var ovulationList = conditionList.Where((Condition condition) => condition.OvulationFlg).ToList();
            if (ovulationList.Count == 0) return new DateTime();

            // Sorting by Day descending puts the latest flagged day first. For example, flags on
            // the 3rd and the 10th give the 10th. Equal days keep their list order.
            var sortedOvulationList = ovulationList.OrderByDescending((Condition i) => i.Day).ToList();
            return sortedOvulationList[0].Day;
        }
    }
}
