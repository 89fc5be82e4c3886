/*
 * Thin layer over MenstruationDao for period start records: reading, existence checks, saving one
 * or many start days and deletion. It also finds the latest start day in a list that is already
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    // 生理管理
    public class MenstruationLogic
    {
        /// <summary>
        /// Each instance creates its own DAO; the field is public and writable, so it can be
        /// swapped after construction.
        /// </summary>
        public MenstruationDao dao = new MenstruationDao();

        // 取得
        public virtual List<Menstruation> Get()
        {
            return dao.Select();
        }
        public virtual DateTime GetRecentDate(List<Menstruation> menstruationList)
        {
            if (menstruationList.Count == 0)
            {
                // Empty input yields the Const.DateNull sentinel instead of failing on index 0.
                return new DateTime(Const.DateNull);
            }
            return menstruationList
                .OrderByDescending(i => i.StartDay)
                .ToList()[0].StartDay;
        }

        // 記録存在確認
        public virtual bool Exists(DateTime day)
        {
            Boolean result = false;

            // A record counts as existing when the DAO's lookup for that day returns non-null.
            if (dao.Select(day) != null)
            {
                result = true;
            }

            return result;
        }

        // 削除
        public virtual void Delete(DateTime day)
        {
            dao.Delete(day);
        }

        // 保存か編集
        public virtual void SaveOrEdit(DateTime day)
        {
            // Only StartDay and both timestamps are set. Whether an existing day is overwritten is
            // left to InsertOrReplace.
            Menstruation menstruation = new Menstruation();
            menstruation.StartDay = day;
            menstruation.CreatedAt = DateTime.Now;
            menstruation.UpdatedAt = DateTime.Now;
            dao.InsertOrReplace(menstruation);
        }

        public virtual void SaveOrEdit(List<DateTime> dateList)
        {
            // One InsertOrReplace per date, in list order; an empty list writes nothing.
            dateList.ForEach((day) =>
            {
                Menstruation menstruation = new Menstruation();
                menstruation.StartDay = day;
                menstruation.CreatedAt = DateTime.Now;
                menstruation.UpdatedAt = DateTime.Now;
                dao.InsertOrReplace(menstruation);
            });

        }

        public void DeleteAll()
        {
            dao.DeleteAll<Menstruation>();

        }

        public virtual void DeleteTwelveTimes()
        {
            dao.DeleteTwelveTimes();
        }

    }
}
