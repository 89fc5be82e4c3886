/*
 * Wraps a PastOvulationMasterDao for past ovulation dates. It reads all rows, builds an entity
 * from a single date or forwards a ready list, and deletes everything, with each call going to the
 * one dao field.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    public class PastOvulationMasterLogic
    {
        /// <summary>
        /// Public and created per instance, so callers can swap it before any call; every method
        /// below goes through this object.
        /// </summary>
        public PastOvulationMasterDao dao = new PastOvulationMasterDao();

        /// <summary>
        /// 全データを取得する
        /// </summary>
        public virtual List<PastOvulationMaster> Get()
        {
            return dao.Select();
        }

        /// <summary>
        /// 保存or編集
        /// </summary>
        public virtual void SaveOrEdit(DateTime date)
        {
            // Only OvulationDate is set, so any other properties of the entity keep their
            // defaults.
            var entity = new PastOvulationMaster
            {
                OvulationDate = date
            };
            dao.InsertOrReplace(entity);
        }

        /// <summary>
        /// リストにあるオブジェクトを全て保存する
        /// </summary>
        public virtual void SaveOrEditAllData(List<PastOvulationMaster> dataList)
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
