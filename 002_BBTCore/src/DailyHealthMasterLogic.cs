/*
 * Reads and writes daily health records through DailyHealthMasterDao. A record can be saved as a
 * built entity, as a list of entities, or from separate flags and three integer levels, and every
 * path ends in the dao's InsertOrReplace. IsExists is stricter than a plain lookup: a stored
 * record counts only when at least one flag is set or one level is nonzero.
 */
using System;
using System.Collections.Generic;
namespace BBTCore
{
    public class DailyHealthMasterLogic
    {
        public DailyHealthMasterDao dao = new DailyHealthMasterDao();

        public virtual List<DailyHealthMaster> Get()
        {
            return this.dao.Select();
        }

        public virtual DailyHealthMaster Get(DateTime day)
        {
            return this.dao.Select(day);
        }

        public virtual List<DailyHealthMaster> GetWithRange(DateTime fromDate,DateTime toDate)
        {
            return this.dao.SelectWithRange(fromDate, toDate);
        }

        public virtual void SaveOrEdit(DailyHealthMaster entity)
        {
            // A null entity is skipped without error, so the list overload also passes over null
            // elements.
            if (entity != null)
            {
                dao.InsertOrReplace(entity);
            }
        }

        public virtual void SaveOrEdit(List<DailyHealthMaster> list) 
        {
            // Each element is written with its own InsertOrReplace call; the list itself must not
            // be null.
            list.ForEach(entity => {
                this.SaveOrEdit(entity);
            });
        }

        /// <summary>
        /// Builds a complete record from the arguments: lq, lv and lc go to LeukorrheaQuantity,
        /// LeukorrheaViscosity and LeukorrheaColor, and abFlag, apFlag, mpFlag and opFlag go to
        /// AbnormalBlood, AbdominalPain, MenstrualPain and OvulationPain.
        /// </summary>
        public virtual void SaveOrEdit(DateTime day, Boolean medicineFlag, Boolean drinkFlag, Boolean stayingUpFlag, Boolean timeShiftedFlag, Boolean ovulationFlg, String ovulationChecker,
            Boolean abFlag, Boolean apFlag, Boolean mpFlag, Boolean opFlag, int lq, int lv, int lc)
        {
            DailyHealthMaster dailyHealth = new DailyHealthMaster();
            dailyHealth.RecordDate = day;
            dailyHealth.Medicine = medicineFlag;
            dailyHealth.Drink = drinkFlag;
            dailyHealth.StayingUp = stayingUpFlag;
            dailyHealth.TimeShifted = timeShiftedFlag;
            dailyHealth.Ovulation = ovulationFlg;
            dailyHealth.OvulationChecker = ovulationChecker;
            dailyHealth.AbnormalBlood = abFlag;
            dailyHealth.AbdominalPain = apFlag;
            dailyHealth.MenstrualPain = mpFlag;
            dailyHealth.OvulationPain = opFlag;
            dailyHealth.LeukorrheaQuantity = lq;
            dailyHealth.LeukorrheaViscosity = lv;
            dailyHealth.LeukorrheaColor = lc;
            // Both timestamps use DateTime.Today, so they hold the date with a midnight time
            // rather than the moment of saving.
            dailyHealth.CreatedAt = System.DateTime.Today;
            dailyHealth.UpdatedAt = System.DateTime.Today;
            dao.InsertOrReplace(dailyHealth);
        }


        public virtual void Delete(DateTime day)
        {
            this.dao.Delete(day);
        }

        public virtual void DeleteAll()
        {
            this.dao.DeleteAll<DailyHealthMaster>();
        }
        public virtual Boolean IsExists(DateTime day)
        {
            Boolean isExistsFlag = false;
            DailyHealthMaster dailyHealth = this.dao.Select(day);
            if (dailyHealth != null)
            {
                // OvulationChecker is not part of this test, so a record with all flags false and
                // all three levels 0 reports false, the same as a missing record.
                if (dailyHealth.Drink || dailyHealth.Medicine || dailyHealth.StayingUp || dailyHealth.TimeShifted || dailyHealth.Ovulation || dailyHealth.AbnormalBlood || dailyHealth.AbdominalPain
                    || dailyHealth.MenstrualPain || dailyHealth.OvulationPain || dailyHealth.LeukorrheaColor != 0 || dailyHealth.LeukorrheaQuantity != 0 || dailyHealth.LeukorrheaViscosity != 0)
                {
                    isExistsFlag = true;
                }
            }
            return isExistsFlag;
        }
    }
}
