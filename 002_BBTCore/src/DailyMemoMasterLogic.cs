/*
 * Validates and stores one memo per day through DailyMemoMasterDao, and passes reads and deletes
 * straight through to it. SaveOrEdit parses the day string and runs IsValidData, then either
 * returns the first failing Result or writes the memo and returns Success. The bulk save skips
 * validation entirely.
 */
using System;
using System.Collections.Generic;
namespace BBTCore
{
    public class DailyMemoMasterLogic
    {
        /// <summary>
        /// Codes from IsValidData and SaveOrEdit; only Success leads to a write.
        /// </summary>
        public enum Result
        {
            OutOfRangeComment,
            NullComment,
            InvalidDay,
            OutOfDay,
            Success,
        }

        public DailyMemoMasterDao dao = new DailyMemoMasterDao();

        public virtual Result SaveOrEdit(String inputDayString, String commentString)
        {
            DateTime inputDay = DateUtils.DateFromString(inputDayString);
            // The validation is run again to produce the return value, so the caller gets the code
            // of the first failing check.
            if(IsValidData(inputDay, commentString) != Result.Success)return IsValidData(inputDay, commentString);
            DailyMemoMaster dailyMemo = new DailyMemoMaster();
            dailyMemo.RecordDate = inputDay;
            dailyMemo.Memo = commentString;
            dailyMemo.CreatedAt = System.DateTime.Now;
            dailyMemo.UpdatedAt = System.DateTime.Now;
            dao.InsertOrReplace(dailyMemo);
            return Result.Success;
        }

        /// <summary>
        /// Unlike SaveOrEdit, there is no validation and no exception handling here; the list goes
        /// to the dao as given.
        /// </summary>
        public virtual void SaveOrEditAllData(List<DailyMemoMaster> dataList)
        {
            dao.InsertOrReplaceAll(dataList);
        }

        public Result IsValidData(DateTime inputDay, String commentString)
        {
            if (System.DateTime.Compare(DateUtils.NullDate, inputDay) == 0) return Result.InvalidDay;
            // A day outside the range that CheckUtils.IsValidDate accepts gives OutOfDay, checked
            // only after the null-date test.
            if(!CheckUtils.IsValidDate(inputDay)) return Result.OutOfDay;
            // A null comment returns NullComment before the length is checked.
            if(commentString == null) return Result.NullComment;
            // Length counts UTF-16 code units, so a comment of exactly Const.CommentLength passes
            // and one unit more fails; an empty string passes.
            if(commentString.Length > Const.CommentLength) return Result.OutOfRangeComment;
            return Result.Success;
        }

        public virtual List<DailyMemoMaster> Get()
        {
            return this.dao.Select();
        }

        public virtual List<DailyMemoMaster> GetWithRange(DateTime fromDate,DateTime toDate)
        {
            List<DailyMemoMaster> DailyMemoMasterList = this.dao.SelectWithRange(fromDate,toDate);
            return DailyMemoMasterList;
        }

        public virtual DailyMemoMaster Get(DateTime day)
        {
            return this.dao.Select(day);
        }
        public virtual void Delete(DateTime day)
        {
            this.dao.Delete(day);
        }

        public virtual void DeleteAll()
        {
            this.dao.DeleteAll<DailyMemoMaster>();
        }
        public virtual Boolean IsExists(DateTime day)
        {
            Boolean existsFlag = false;
            // Any stored memo counts, including one whose text is empty.
            if (this.dao.Select(day) != null)
            {
                existsFlag = true;
            }
            return existsFlag;
        }
    }
}
