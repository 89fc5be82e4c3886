/*
 * Stores a per-day plan record that holds a single Sex flag through DailyPlanMasterDao, and passes
 * reads, range reads, bulk saves and deletes straight to it. IsExists reports only those days
 * whose stored record has the flag set.
 */
using System;
using System.Collections.Generic;
namespace BBTCore
{
    public class DailyPlanMasterLogic
    {
        public DailyPlanMasterDao dao = new DailyPlanMasterDao();

        public virtual void Delete(DateTime day)
        {
            this.dao.Delete(day);
        }

        public virtual List<DailyPlanMaster> Get()
        {
            List<DailyPlanMaster> DailyPlanMasterList = this.dao.Select();
            return DailyPlanMasterList;
        }

        public virtual DailyPlanMaster Get(DateTime day)
        {
            DailyPlanMaster DailyPlanMaster = this.dao.Select(day);
            return DailyPlanMaster;
        }

        public virtual List<DailyPlanMaster> GetWithRange(DateTime fromDay, DateTime toDay)
        {
            List<DailyPlanMaster> dailyPlanMasterList = this.dao.SelectWithRange(fromDay, toDay);
            return dailyPlanMasterList;
        }

        /// <summary>
        /// Each call writes a new record for the day, with both timestamps set to today's date.
        /// </summary>
        public virtual void SaveOrEdit(DateTime day, Boolean sFlag)
        {
            DailyPlanMaster dailyPlan = new DailyPlanMaster();
            dailyPlan.RecordDate = day;
            dailyPlan.Sex = sFlag;
            dailyPlan.CreatedAt = System.DateTime.Today;
            dailyPlan.UpdatedAt = System.DateTime.Today;
            dao.InsertOrReplace(dailyPlan);
        }

        /// <summary>
        /// The list goes to the dao as given, without checks.
        /// </summary>
        public virtual void SaveOrEditAllData(List<DailyPlanMaster> dataList)
        {
            dao.InsertOrReplaceAll(dataList);
        }

        public virtual void DeleteAll()
        {
            this.dao.DeleteAll<DailyPlanMaster>();
        }
        public virtual Boolean IsExists(DateTime day)
        {
            //日付保存のみのレコードを考慮
            Boolean isExistsFlag = false;
            DailyPlanMaster dailyPlanMaster = this.dao.Select(day);
            if (dailyPlanMaster != null)
            {
                // A stored record whose Sex is false counts as absent, so IsExists(day) can return
                // false while Get(day) still returns a record.
                if (dailyPlanMaster.Sex)
                {
                    isExistsFlag = true;
                }
            }
            return isExistsFlag;
        }
    }
}
