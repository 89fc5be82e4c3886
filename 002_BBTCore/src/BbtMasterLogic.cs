/*
 * Validates and stores per-day records in BbtMaster through BbtMasterDao, and passes reads, range
 * reads and deletes through to that dao. SaveOrEdit parses the day and temperature strings and
 * checks the text style before the parsed values. It returns the first failing Result, or writes
 * the record and returns Success. Range reads round each temperature to two decimals before
 * returning, while the other reads return dao results unchanged.
 */
using System;
using System.Collections.Generic;
namespace BBTCore
{
    public class BbtMasterLogic
    {
        /// <summary>
        /// Outcome codes from SaveOrEdit, InsertOrReplaceAll and the two validation methods; only
        /// Success means the data passed or was written.
        /// </summary>
        public enum Result
        {
            InvalidTemperature,
            InvalidTemperatureStyle,
            InvalidDay,
            OutOfDay,
            Success,
            SQLiteError,
        }

        /// <summary>
        /// Public field that callers can replace with another dao; every data method of this class
        /// goes through it.
        /// </summary>
        public BbtMasterDao dao = new BbtMasterDao();

        public virtual Result SaveOrEdit(String inputDayString, String temperatureString, int inputType, String modelInfo)
        {
            DateTime inputDay = DateUtils.DateFromString(inputDayString);
            // The style check runs on the raw string before parsing, so text with a rejected style
            // returns InvalidTemperatureStyle and is never parsed.
            if(IsValidTemperatureStyle(temperatureString) != Result.Success) return IsValidTemperatureStyle(temperatureString);
            Decimal temperature = ParseUtils.DecimalParse(temperatureString);
            // The record is built only after both checks pass; otherwise the failing code is
            // returned and nothing is written.
            if(IsValidData(inputDay, temperature) != Result.Success) return IsValidData(inputDay, temperature);
            BbtMaster bbtMaster = new BbtMaster();
            bbtMaster.RecordDate = inputDay;
            bbtMaster.Bbt = temperature;
            bbtMaster.InputType = inputType;
            bbtMaster.ModelInfo = modelInfo;
            // CreatedAt is set to the current time on every call, so saving again for the same day
            // also resets it.
            bbtMaster.CreatedAt = System.DateTime.Now;
            bbtMaster.UpdatedAt = System.DateTime.Now;
            dao.InsertOrReplace(bbtMaster);
            return Result.Success;
        }

        /// <summary>
        /// Turns a SQLite.SQLiteException from the bulk write into SQLiteError instead of letting
        /// it propagate; other exception types still propagate.
        /// </summary>
        public virtual Result InsertOrReplaceAll(List<BbtMaster> dataList)
        {
            Result queryResult = Result.Success;
            try
            {
                dao.InsertOrReplaceAll(dataList);
            }
            catch(SQLite.SQLiteException)
            {
                queryResult = Result.SQLiteError;
            }
            
            return queryResult;
        }


        public Result IsValidTemperatureStyle(String temperatureString)
        {
            if(CheckUtils.IsValidTemperatureStyle(temperatureString))
            {
                return Result.Success;
            }

            return Result.InvalidTemperatureStyle;
        }

        public Result IsValidData(DateTime inputDay, Decimal temperature)
        {
            // A day equal to DateUtils.NullDate gives InvalidDay before the range check runs,
            // which keeps InvalidDay and OutOfDay distinct.
            if (System.DateTime.Compare(DateUtils.NullDate, inputDay) == 0) return Result.InvalidDay;
            if(!CheckUtils.IsValidDate(inputDay)) return Result.OutOfDay;
            if(!CheckUtils.IsValidTemperature(temperature)) return Result.InvalidTemperature;
            return Result.Success;
        }

        public virtual List<BbtMaster> Get()
        {
            return this.dao.Select();
        }

        public virtual BbtMaster Get(DateTime day)
        {
            return this.dao.Select(day);
        }

        public virtual List<BbtMaster> GetWithRange(DateTime fromDate,DateTime toDate)
        {
            List<BbtMaster> BbtMasterList = this.dao.SelectWithRange(fromDate,toDate);
            foreach (BbtMaster bbtMaster in BbtMasterList)
            {
                // Rounding to two places changes the returned objects, for example 36.456 becomes
                // 36.46; nothing here writes the rounded values back through the dao.
                bbtMaster.Bbt = Decimal.Round(bbtMaster.Bbt, 2);
            }
            return BbtMasterList;
        }
        
        public virtual void Delete(DateTime day)
        {
            this.dao.Delete(day);
        }

        public virtual void DeleteAll()
        {
            this.dao.DeleteAll<BbtMaster>();
        }
        public virtual Boolean IsExists(DateTime day)
        {
            Boolean existsFlag = false;
            // Any record the dao returns for the day counts, whatever its values.
            if (this.dao.Select(day) != null)
            {
                existsFlag = true;
            }
            return existsFlag;
        }
    }
}
