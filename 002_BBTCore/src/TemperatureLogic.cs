using System;
using System.Collections.Generic;
namespace BBTCore
{
    /// <summary>
    /// Local temperature records; the twin of BbtMasterLogic on the Temperature table.
    /// </summary>
    public class TemperatureLogic
    {
        public enum Result
        {
            InvalidTemperature,
            InvalidTemperatureStyle,
            InvalidDay,
            OutOfDay,
            Success,
            SQLiteError,
        }

        public TemperatureDao dao = new TemperatureDao();

        /// <summary>
        /// Checks in the order of BbtMasterLogic.SaveOrEdit (style, unreadable day, range, value),
        /// then saves; the first failure is returned.
        /// </summary>
        public virtual Result SaveOrEditWithCheck(string inputDayString, string temperatureString, int inputType, string? modelInfo)
        {
            DateTime inputDay = DateUtils.DateFromString(inputDayString);
            if (!CheckUtils.IsValidTemperatureStyle(temperatureString)) return Result.InvalidTemperatureStyle;
            decimal temperature = ParseUtils.DecimalParse(temperatureString);
            if (DateTime.Compare(DateUtils.NullDate, inputDay) == 0) return Result.InvalidDay;
            if (!CheckUtils.IsValidDate(inputDay)) return Result.OutOfDay;
            if (!CheckUtils.IsValidTemperature(temperature)) return Result.InvalidTemperature;
            Temperature entity = new Temperature();
            entity.Day = inputDay;
            entity.BasalBodyTemperature = temperature;
            entity.InputType = inputType;
            entity.ModelInfo = modelInfo;
            entity.CreatedAt = DateTime.Now;
            entity.UpdatedAt = DateTime.Now;
            dao.InsertOrReplace(entity);
            return Result.Success;
        }

        /// <summary>
        /// Only SQLite errors turn into SQLiteError; any other exception reaches the caller.
        /// </summary>
        public virtual Result InsertOrReplaceAll(List<Temperature> dataList)
        {
            try
            {
                dao.InsertOrReplaceAll(dataList);
            }
            catch (SQLite.SQLiteException)
            {
                return Result.SQLiteError;
            }
            return Result.Success;
        }

        /// <summary>
        /// The thermometer readings worth offering for recording: taken on or after the last sync
        /// day, on a day that may be recorded (CheckUtils.IsValidDate) and with a value in range.
        /// </summary>
        public virtual List<Temperature> SelectValidTemperatures(List<Temperature> temperatureList, DateTime lastSyncDate)
        {
            return temperatureList.FindAll(t => t.Day.Date >= lastSyncDate.Date
                && CheckUtils.IsValidDate(t.Day) && CheckUtils.IsValidTemperature(t.BasalBodyTemperature));
        }

        public virtual Temperature? Get(DateTime day)
        {
            return dao.Select(day);
        }

        public virtual List<Temperature> GetWithRange(DateTime fromDate, DateTime toDate)
        {
            List<Temperature> temperatureList = dao.SelectWithRange(fromDate, toDate);
            foreach (Temperature temperature in temperatureList)
            {
                // Rounded to two decimals for display, as BbtMasterLogic does.
                temperature.BasalBodyTemperature = Decimal.Round(temperature.BasalBodyTemperature, 2);
            }
            return temperatureList;
        }

        public virtual void Delete(DateTime day)
        {
            dao.Delete(day);
        }

        public virtual void DeleteAll()
        {
            dao.DeleteAll<Temperature>();
        }
    }
}
