/*
 * Builds request URLs for the remote record API by joining a fixed prefix, a version segment, a
 * data-category segment, an operation segment and an optional query string. The public builders
 * choose the segments for each operation. The private CreateUrlGetData,
 * CreateApiCategoryRequestUrl and AppendRequestData share the common path. ValneVikApiUrlValidator
 * decides which categories and parameter mixes are allowed. Builders that take a category or
 * forecast type return null when it is rejected, while the Type-to-APIType mappers throw
 * ArgumentException for unknown types.
 */
using System;
using System.Net.Http;
using System.Web;
using Newtonsoft.Json;

namespace BBTCore
{
    public static class ValneVikApiUrlCreator
    {
        /// <summary>
        /// Every URL starts with this prefix, followed directly by a version string with no leading
        /// slash. That is why each category and operation segment below begins with one.
        /// </summary>
        private const string ApiPrefix = "https://auth-client.example/consumer/api/fw/";
        private const string ApiCategoryBbt = "/bbt";
        private const string ApiCategoryDailyMemo = "/dailymemo";
        private const string ApiCategoryDailyEvent = "/dailyevent";
        private const string ApiCategoryMenstruation = "/menstruation";
        private const string ApiCategoryProfile = "/userprofile";
        private const string ApiCategoryDataExistsConfirm = "/dataexistsconfirm";
        private const string ApiCategoryCustomProfile = "/customprofile";
        private const string ApiCategoryPurpose = "/purpose";
        private const string ApiCategoryForecast = "/forecast";
        private const string ApiRequestGetData = "/getData";
        private const string ApiCategorylastmodifiedtime = "/lastmodifiedtime";
        private const string ApiRequestEntryData = "/entry";
        private const string ApiRequestDeleteData = "/delete";
        private const string ApiRequestUpdateData = "/update";
        private const string ApiRequestGetExpectedMenstruation = "/getMenstruation";
        private const string ApiRequestGetExpectedOvulation = "/getOvulation";
        private const string ApiRequestGetPregnancyPossible = "/getPregnancyPossible";
        private const string ApiRequestGetPregnancyPossiblePeriod = "/getPregnancyPossiblePeriod";
        private const string ApiRequestGetPregnancyPossibleByDateRange = "/getPregnancyPossibleByDateRange";
        private const string ApiRequestGetOvulationByDateRange = "/getOvulationByDateRange";
        private const string ApiRequestGetAverageCycle = "/getAverageCycle";
        private const string ApiRequestGetPeriodStagePeriod = "/getPeriodStagePeriod";
        private const string ApiRequestGetPurposeItem = "/getitem";
        /// <summary>
        /// The query parameter names include their "=", so the builders append only the formatted
        /// value after them.
        /// </summary>
        private const string ApiParamStartDate = "StartDate=";
        private const string ApiParamEndDate = "EndDate=";
        private const string ApiParamRecord = "Records=";
        private const string ApiParamSeparator = "&";
        private const string ApiParamDate = "Date=";
        private const string ApiParamDataTypes = "DataTypes=";
        /// <summary>
        /// With no period and no record count, the validator admits only Profile and CustomProfile,
        /// and the result is their getData URL with no query.
        /// </summary>
        public static string CreateUrlGetData(APIType apiType)
        {
            return CreateUrlGetData(apiType, DateUtils.NullDate, DateUtils.NullDate, 0);
        }

        /// <summary>
        /// The period form is admitted for Bbt, DailyMemo and DailyEvent. These need a period that
        /// is not entirely NullDate and a record count of 0.
        /// </summary>
        public static string CreateUrlGetData(APIType apiType, DateTime startDate, DateTime endDate)
        {
            return CreateUrlGetData(apiType, startDate, endDate, 0);
        }

        /// <summary>
        /// In the record-count form, only Menstruation with a non-zero count passes. A count of 0
        /// behaves like the overload that takes no arguments.
        /// </summary>
        public static string CreateUrlGetData(APIType apiType, int numberOfRecord)
        {
            return CreateUrlGetData(apiType, DateUtils.NullDate, DateUtils.NullDate, numberOfRecord);
        }

        /// <summary>
        /// Forecast types not defined in ApiForecastType, such as a cast integer, return null. For
        /// Ovulation the result ends in v3/forecast/getOvulation after the prefix.
        /// </summary>
        public static string CreateUrlGetForecastData(ApiForecastType forecastType)
        {
            if (!ValneVikApiUrlValidator.IsValidApiForecastType(forecastType))
            {
                return null;
            }

            string forecastRequest = GetForecastRequest(forecastType);
            if (forecastRequest != null)
            {
                // Version.V3 has the value 0, so it picks the "v3" entry of VersioningStrings.
                return ApiPrefix + VersioningStrings[(int)Version.V3] + ApiCategoryForecast + forecastRequest;
            }
            return null;
        }

        public static string CreateUrlGetPregnancyPossible(DateTime targetDate)
        {
            string wkUrl = ApiPrefix + VersioningStrings[(int)Version.V3] + ApiCategoryForecast + ApiRequestGetPregnancyPossible;
            // Adds Date= with the target day written as yyyy-MM-dd. The time of day is dropped.
            return wkUrl + "?" + ApiParamDate + FormatDateParam(Version.V3, targetDate);
        }

        public static string CreateUrlGetPregnancyPossiblePeriod()
        {
            return ApiPrefix + VersioningStrings[(int)Version.V3] + ApiCategoryForecast + ApiRequestGetPregnancyPossiblePeriod;
        }

        public static string CreateUrlGetPregnancyPossibleByDateRange(DateTime startDate, DateTime endDate)
        {
            string wkUrl = ApiPrefix + VersioningStrings[(int)Version.V3]
                            + ApiCategoryForecast + ApiRequestGetPregnancyPossibleByDateRange;
            // StartDate and EndDate are both written as yyyy-MM-dd and joined with the &
            // separator.
            return wkUrl + "?" + ApiParamStartDate + FormatDateParam(Version.V3, startDate)
                        + ApiParamSeparator + ApiParamEndDate + FormatDateParam(Version.V3, endDate);
        }

        public static string CreateUrlGetOvulationByDateRange(DateTime startDate, DateTime endDate)
        {
            string wkUrl = ApiPrefix + VersioningStrings[(int)Version.V3]
                            + ApiCategoryForecast + ApiRequestGetOvulationByDateRange;
            return wkUrl + "?" + ApiParamStartDate + FormatDateParam(Version.V3, startDate)
                        + ApiParamSeparator + ApiParamEndDate + FormatDateParam(Version.V3, endDate);
        }

        public static string CreateUrlGetPeriodStagePeriod()
        {
            return ApiPrefix + VersioningStrings[(int)Version.V3] + ApiCategoryForecast + ApiRequestGetPeriodStagePeriod;
        }

        public static string CreateUrlGetDataExistsConfirmV3()
        {
            string wkUrl = ApiPrefix + VersioningStrings[(int)Version.V3]
                                     + ApiCategoryDataExistsConfirm + ApiRequestGetData;
            // The DataTypes list is fixed to four type names and takes no caller input.
            return wkUrl + "?" + ApiParamDataTypes + "Menstruation,Bbt,DailyEvent,Memo";
        }

        public static string CreateUrlEntryData(APIType apiType)
        {
            // Profile is refused and yields null before any URL is built.
            if (Category.Profile == apiType.Category)
            {
                return null;
            }

            string requestApiCategoryUrl = CreateApiCategoryRequestUrl(apiType);
            if (requestApiCategoryUrl == null)
            {
                return null;
            }

            // For Bbt, the result ends in v3/bbt/entry.
            return requestApiCategoryUrl + ApiRequestEntryData;
        }

        public static string CreateUrlDeleteData(APIType apiType)
        {
            if (Category.Profile == apiType.Category)
            {
                return null;
            }

            string requestApiCategoryUrl = CreateApiCategoryRequestUrl(apiType);
            if (requestApiCategoryUrl == null)
            {
                return null;
            }

            // For DailyMemo, the result ends in v3/dailymemo/delete. Profile and undefined
            // categories give null.
            return requestApiCategoryUrl + ApiRequestDeleteData;
        }
        public static string CreateUrlDeleteDailyEventData()
        {
            // A fixed DailyEvent delete URL that skips the category validation used by
            // CreateUrlDeleteData.
            string wkUrl = ApiPrefix + GetVersioningString(Version.V3) + GetApiCategory(Category.DailyEvent);
            return wkUrl + ApiRequestDeleteData;
        }

        public static string CreateUrlUpdateData(ValneVikApiUrlCreator.APIType apiType)
        {
            // Only Menstruation, Profile and CustomProfile get an update URL. All three are
            // defined categories with a segment, so the category URL below is never null.
            if ((ValneVikApiUrlCreator.Category.Menstruation != apiType.Category) && (ValneVikApiUrlCreator.Category.Profile != apiType.Category) && (ValneVikApiUrlCreator.Category.CustomProfile != apiType.Category))
            {
                return null;
            }
            return ValneVikApiUrlCreator.CreateApiCategoryRequestUrl(apiType) + "/update";
        }
        public static string CreateUrlGetlastmodifiedtime(string DataTypes)
        {
            string wkUrl = ApiPrefix + GetVersioningString(ValneVikApiUrlCreator.Version.V3)
                                     + ApiCategorylastmodifiedtime + ApiRequestGetData;
            // DataTypes is appended as given, so the caller must pass ready query text, such as a
            // comma-separated list of type names.
            return wkUrl + "?" + ApiParamDataTypes + DataTypes;
        }

        public static string CreateUrlGetPurposeItems()
        {
            return ApiPrefix + GetVersioningString(ValneVikApiUrlCreator.Version.V3)
                                + ApiCategoryPurpose + ApiRequestGetPurposeItem;
        }

        /// <summary>
        /// Purpose data is read from getData and written through update under the purpose segment.
        /// </summary>
        public static string CreateUrlGetPurposeData()
        {
            return ApiPrefix + GetVersioningString(ValneVikApiUrlCreator.Version.V3) + ApiCategoryPurpose + ApiRequestGetData;
        }

        public static string CreateUrlSavePurposeData()
        {
            return ApiPrefix + GetVersioningString(ValneVikApiUrlCreator.Version.V3) + ApiCategoryPurpose + ApiRequestUpdateData;
        }
        /// <summary>
        /// Maps a local master table type to its V3 APIType. The Bbt, Menstruation, DailyMemo and
        /// DailyEvent masters are the only accepted types, and any other type throws
        /// ArgumentException.
        /// </summary>
        public static APIType GetApiTypeWithLocalMasterType(Type type)
        {
            if (type == typeof(BbtMaster))
            {
                return new APIType { Category = Category.Bbt, Version = Version.V3 };
            }
            else if (type == typeof(MenstruationMaster))
            {
                return new APIType { Category = Category.Menstruation, Version = Version.V3 };
            }
            else if (type == typeof(DailyMemoMaster))
            {
                return new APIType { Category = Category.DailyMemo, Version = Version.V3 };
            }
            else if (type == typeof(DailyEventMaster))
            {
                return new APIType { Category = Category.DailyEvent, Version = Version.V3 };
            }
            throw new ArgumentException("引数の型が不正です");
        }
        
        public static APIType GetProfileApiType()
        {
            return new APIType { Category = Category.Profile, Version = Version.V3 };
        }

        /// <summary>
        /// Maps a forecast receive type to its ApiForecastType and throws ArgumentException for any
        /// other type.
        /// </summary>
        public static ApiForecastType GetApiForecastTypeWithValneVikReceiveType(Type type)
        {
            if (type == typeof(ValneVikReceiveExpectedMenstruation))
            {
                return ApiForecastType.Menstruation;
            }
            else if (type == typeof(ValneVikReceiveExpectedOvulation))
            {
                return ApiForecastType.Ovulation;
            }
            else if (type == typeof(ValneVikReceiveAverageCycle))
            {
                return ApiForecastType.AverageCycle;
            }
            throw new ArgumentException("引数の型が不正です");
        }

        private static string CreateUrlGetData(APIType apiType, DateTime startDate, DateTime endDate, int numberOfRecord)
        {
            // The validator checks that the parameters match the category's allowed shape before
            // any text is built. A mismatch returns null.
            if (!ValneVikApiUrlValidator.IsValidApiTypeWithParam(apiType.Category, startDate, endDate, numberOfRecord))
            {
                return null;
            }

            string requestApiCategoryUrl = CreateApiCategoryRequestUrl(apiType);
            // For example, Menstruation with 12 records ends in
            // v3/menstruation/getData?Records=12, and Profile ends in v3/userprofile/getData with
            // no query.
            return AppendRequestData(apiType.Version, requestApiCategoryUrl,
                                                    startDate, endDate, numberOfRecord);
        }

        private static string CreateApiCategoryRequestUrl(APIType apiType)
        {
            // Undefined category values, such as a cast integer, give null instead of a URL.
            if (!ValneVikApiUrlValidator.IsValidApiType(apiType.Category))
            {
                return null;
            }

            return ApiPrefix + GetVersioningString(apiType.Version) + GetApiCategory(apiType.Category);
        }

        private static string GetApiCategory(Category apiCategory)
        {
            // DataExistsConfirm has no case and returns null. Its URL is built only by
            // CreateUrlGetDataExistsConfirmV3, from its own constant.
            switch (apiCategory)
            {
                case Category.Bbt:
                    return ApiCategoryBbt;
                case Category.DailyMemo:
                    return ApiCategoryDailyMemo;
                case Category.DailyEvent:
                    return ApiCategoryDailyEvent;
                case Category.Menstruation:
                    return ApiCategoryMenstruation;
                case Category.Profile:
                    return ApiCategoryProfile;
                case Category.CustomProfile:
                    return ApiCategoryCustomProfile;
                case Category.Purpose:
                    return ApiCategoryPurpose;
            }
            return null;
        }

        private static string AppendRequestData(Version version, string baseUrl, DateTime startDate, DateTime endDate, int numberOfRecord)
        {
            string url = baseUrl + ApiRequestGetData;
            // A period counts as set when either date differs from DateUtils.NullDate. In that
            // case both dates are written and any record count is ignored.
            if (ValneVikApiUrlValidator.PeriodParmeterIsNull(startDate, endDate))
            {
                // With no period and a count of 0, the getData URL gets no query at all.
                if (numberOfRecord != 0)
                {
                    url += "?" + ApiParamRecord + numberOfRecord;
                }
            }
            else
            {
                url += "?" + ApiParamStartDate + FormatDateParam(version, startDate)
                           + ApiParamSeparator + ApiParamEndDate + FormatDateParam(version, endDate);
            }
            return url;
        }

               private static string FormatDateParam(Version version, DateTime date)
        {
            // A fixed ja-JP culture makes the text independent of the device's culture. Its
            // Gregorian calendar and the hyphen literals give yyyy-MM-dd.
            return date.ToString("yyyy-MM-dd", new System.Globalization.CultureInfo("ja-JP"));
        }

        private static string GetForecastRequest(ApiForecastType forecastType)
        {
            // Each defined ApiForecastType has a case. Null comes back only for undefined values,
            // which CreateUrlGetForecastData rejects first anyway.
            switch (forecastType)
                {
                case ApiForecastType.Menstruation:
                    return ApiRequestGetExpectedMenstruation;
                case ApiForecastType.Ovulation:
                    return ApiRequestGetExpectedOvulation;
                case ApiForecastType.AverageCycle:
                    return ApiRequestGetAverageCycle;
				default:
					return null;
            }
        }

        public static string GetVersioningString(Version version)
        {
            // The enum's numeric value is used as the array index, so the order of the Version
            // members and of VersioningStrings must line up.
            return VersioningStrings[(int)version];
        }

        public static APIType GetCustomProfileApiType()
        {
            return new APIType { Category = Category.CustomProfile, Version = Version.V3 };
        }

        public static string CreateUrlDeleteCustomProfile()
        {
            return ApiPrefix + GetVersioningString(Version.V3) + GetApiCategory(Category.CustomProfile) + ApiRequestDeleteData;
        }

        /// <summary>
        /// A Purpose APIType is rejected by IsValidApiTypeWithParam, so purpose getData URLs come
        /// from CreateUrlGetPurposeData rather than CreateUrlGetData.
        /// </summary>
        public static APIType GetPurposeApiType()
        {
            return new APIType { Category = Category.Purpose, Version = Version.V3 };
        }
        public enum Category
        {
            Bbt,
            DailyMemo,
            Menstruation,
            Profile,
            DataExistsConfirm,
            DailyEvent,
            CustomProfile,
            Purpose,
        }

        /// <summary>
        /// The declaration order fixes the numeric values: V3 is 0 and indexes the single entry of
        /// VersioningStrings.
        /// </summary>
        public enum Version
        {
            V3,
            V1,
        }

        public enum ApiForecastType
        {
            Menstruation,
            Ovulation,
            AverageCycle
        }

        private static readonly string[] VersioningStrings = { "v3" };
        /// <summary>
        /// Pairs a category with a version. Every factory method in this class sets Version to V3.
        /// </summary>
        public class APIType
        {
            public Category Category { get; set; }
            public Version Version { get; set; }
        }
    }
}
