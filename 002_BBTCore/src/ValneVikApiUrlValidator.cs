/*
 * Validation rules for ValneVikApiUrlCreator. They check whether enum values are defined, whether
 * a period is unset, and which mix of period and record count each category's getData request
 * accepts.
 */
using System;
using static BBTCore.ValneVikApiUrlCreator;

namespace BBTCore
{
    public static class ValneVikApiUrlValidator
    {
        public static bool IsValidApiType(Category apiCategory)
        {
            // Enum.IsDefined rejects any cast integer that matches no declared member.
            return Enum.IsDefined(typeof(Category), apiCategory);
        }

        public static bool IsValidApiForecastType(ApiForecastType forecastType)
        {
            return Enum.IsDefined(typeof(ApiForecastType), forecastType);
        }

        public static bool PeriodParmeterIsNull(DateTime startDate, DateTime endDate)
        {
            // This is true only when both dates equal DateUtils.NullDate. A single set date makes
            // the period count as given.
            return startDate == DateUtils.NullDate && endDate == DateUtils.NullDate;
        }

        public static bool IsValidApiTypeWithParam(Category apiCategory, DateTime startDate, DateTime endDate, int numberOfRecord)
        {
            // Bbt, DailyMemo and DailyEvent need a period and no count. Profile and CustomProfile
            // need neither. Menstruation needs a count and no period. DataExistsConfirm and
            // Purpose fall to default and are always rejected.
            switch (apiCategory)
            {
                case Category.Bbt:
                case Category.DailyMemo:
                case Category.DailyEvent:
                    return numberOfRecord == 0 && !PeriodParmeterIsNull(startDate, endDate);
                case Category.Profile:
                    return numberOfRecord == 0 && PeriodParmeterIsNull(startDate, endDate);
                case Category.Menstruation:
                    return numberOfRecord != 0 && PeriodParmeterIsNull(startDate, endDate);
                case Category.CustomProfile:
                    return numberOfRecord == 0 && PeriodParmeterIsNull(startDate, endDate);
                default:
                    return false;
            }
        }
    }
}
