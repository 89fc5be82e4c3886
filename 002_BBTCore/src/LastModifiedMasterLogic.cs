/*
 * Reads and writes the LastModifiedMaster record, which holds one timestamp per kind of data,
 * through LastModifiedMasterDao.
 */
using System;
namespace BBTCore
{
    public class LastModifiedMasterLogic
    {
        public LastModifiedMasterDao dao = new LastModifiedMasterDao();

        public virtual LastModifiedMaster Get()
        {
            return this.dao.Select();
        }

        /// <summary>
        /// Parameter names differ from the fields they fill: temperature goes to Bbt, condition to
        /// DailyPlan, and comment to DailyMemo.
        /// </summary>
        public virtual void SaveOrEdit(DateTime menstruatoin,DateTime temperature,DateTime condition,DateTime comment,DateTime health,DateTime dailyEvent,DateTime expected)
        {
            LastModifiedMaster lastEdited = new LastModifiedMaster();
            lastEdited.Menstruation = menstruatoin;
            lastEdited.Bbt = temperature;
            lastEdited.DailyPlan = condition;
            lastEdited.DailyMemo = comment;
            lastEdited.DailyHealth = health;
            lastEdited.DailyEvent = dailyEvent;
            lastEdited.Expected = expected;
            dao.InsertOrReplace(lastEdited);
        }
    }
}
