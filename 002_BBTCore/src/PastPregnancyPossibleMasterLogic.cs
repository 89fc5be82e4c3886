/*
 * Wraps a PastPregnancyPossibleMasterDao for per-date pregnancy-possible values. It reads all
 * rows, builds one entity from a date and a string or forwards a whole list, and deletes all data,
 * with each call going straight to the dao field.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    public class PastPregnancyPossibleMasterLogic
    {
        /// <summary>
        /// Public and mutable, so it can be replaced before any method is called.
        /// </summary>
        public PastPregnancyPossibleMasterDao dao = new PastPregnancyPossibleMasterDao();

        /// <summary>
        /// 全データを取得する
        /// </summary>
        public virtual List<PastPregnancyPossibleMaster> Get()
        {
            return dao.Select();
        }

        /// <summary>
        /// 保存or編集
        /// </summary>
        public virtual void SaveOrEdit(DateTime date, string pregnanyPossible)
        {
            // Date and PregnancyPossible are the only properties set, and the string is passed on
            // with no check for null or empty.
            var entity = new PastPregnancyPossibleMaster
            {
                Date = date,
                PregnancyPossible = pregnanyPossible
            };
            dao.InsertOrReplace(entity);
        }

        /// <summary>
        /// リストにあるオブジェクトを全て保存する
        /// </summary>
        public virtual void SaveOrEditAllData(List<PastPregnancyPossibleMaster> dataList)
        {
            dao.InsertOrReplaceAll(dataList);
        }

        /// <summary>
        /// 全データを削除する
        /// </summary>
        public virtual void Delete()
        {
            dao.Delete();
        }
    }
}
