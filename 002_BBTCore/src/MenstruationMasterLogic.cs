/*
 * Stores menstruation periods, each with a Start and an End date, through MenstruationMasterDao. A
 * period can be saved open, with End set to DateUtils.NullDate, or with both dates given. Lookups
 * by day, by containing period and by previous period are dao queries passed straight through.
 * GetRecentDate works on a list the caller supplies, such as the result of Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace BBTCore
{
    public class MenstruationMasterLogic
    {
        public MenstruationMasterDao dao = new MenstruationMasterDao();
        public virtual List<MenstruationMaster> Get()
        {
            return this.dao.Select();
        }

        public virtual DateTime GetRecentDate(List<MenstruationMaster> menstruationList)
        {
            // An empty list gives NullDate rather than throwing; the list itself must not be null.
            if(menstruationList.Count == 0)
            {
                return DateUtils.NullDate;
            }
            // Sorting by Start descending puts the latest start first; for starts on day 3 and day
            // 30 of a month, it returns the day-30 start.
            return menstruationList.OrderByDescending(i=>i.Start).ToList()[0].Start;
        }

        public virtual Boolean Exists(DateTime day)
        {
            // Same test as IsExists below: true whenever dao.Select(day) returns a row.
            Boolean existsFlag = false;
            if (this.dao.Select(day) != null)
            {
                existsFlag = true;   
            }
            return existsFlag;
        }

        public virtual void Delete(DateTime startDate)
        {
            this.dao.Delete(startDate);
        }

        public virtual void SaveOrEdit(DateTime day)
        {
            MenstruationMaster menstruationMaster = new MenstruationMaster();
            menstruationMaster.Start = day;
            // NullDate in End marks a period that has started but has no end date yet.
            menstruationMaster.End = DateUtils.NullDate;
            menstruationMaster.CreatedAt = System.DateTime.Now;
            menstruationMaster.UpdatedAt = System.DateTime.Now;
            dao.InsertOrReplace(menstruationMaster);
        }

        /// <summary>
        /// Saves a closed period; the dates are stored as given, without checking that end falls
        /// after start.
        /// </summary>
        public virtual void SaveOrEdit(DateTime startDate, DateTime endDate)
        {
            MenstruationMaster menstruationMaster = new MenstruationMaster();
            menstruationMaster.Start = startDate;
            menstruationMaster.End = endDate;
            menstruationMaster.CreatedAt = System.DateTime.Now;
            menstruationMaster.UpdatedAt = System.DateTime.Now;
            dao.InsertOrReplace(menstruationMaster);
        }

        public virtual void SaveOrEditAllData(List<MenstruationMaster> dataList)
        {
            dao.InsertOrReplaceAll(dataList);
        }

        public virtual void DeleteAll()
        {
            this.dao.DeleteAll<MenstruationMaster>();
        }
        public virtual Boolean IsExists(DateTime day)
        {
            Boolean existsFlag = false;
            if (this.dao.Select(day) != null)
            {
                existsFlag = true;   
            }
            return existsFlag;
        }

        public virtual MenstruationMaster GetPeriod(DateTime day){
            return this.dao.SelectPeriod(day);
        }

        public virtual MenstruationMaster GetPreviousDate(DateTime day){
            return this.dao.SelectPrevious(day);
        }
    }
}
