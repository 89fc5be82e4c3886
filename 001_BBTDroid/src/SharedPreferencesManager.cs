/*
 * Keeps the app's settings, one-time flags, timestamps, account identifiers and profile fields in
 * the Android default shared preferences file, through a static class that cannot be instantiated.
 * Each method opens that same file from the Context it is given. It then reads keys with fixed
 * fallbacks, or writes, removes or clears through an editor that is committed synchronously, so
 * values are shared by key string and not by any state held in this class. Dates are stored as
 * DateTime tick counts, as DateUtils strings, or as formatted text, and enums are stored as their
 * int values and cast back unchecked. The two profile savers batch several keys into one commit,
 * and ClearSharedPreferences wipes the whole file so that every getter falls back to its default.
 */
using Android.Content;
using Android.Preferences;
using BBTCore;
using static BBT.Droid.GAManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BBT.Droid
{
    /// <summary>
    /// All members are static and the constructor is private, so callers always go through these
    /// methods with a Context; nothing is held between calls, so a getter sees whatever was last
    /// committed under its key.
    /// </summary>
    public class SharedPreferencesManager
    {
        /// <summary>
        /// The string value, not the field name, is what lands in the preferences file: renaming a
        /// field is harmless, but editing its text leaves earlier data stranded under the old key,
        /// and two fields with the same text would overwrite each other.
        /// </summary>
        public readonly static string PermissionCompleteFlag = "PermissionCompleteFlag";
        /// <summary>
        /// The stored text drops the Key suffix that the field name carries; only
        /// SaveConnectionResultToValneVik and GetConnectionResultToValneVik use it here.
        /// </summary>
        public readonly static string ConnectionResultToValneVikKey = "ConnectionResultToValneVik";
        public readonly static string IsCompleteLogoutInAppKey = "IsCompleteLogoutInApp";
        private readonly static string CompleteDailyEventMigration = "CompleteDailyEventMigration";
        public readonly static string ValneVikFlowType = "ValneVikFlowType";
        /// <summary>
        /// The persisted text lacks the Flag suffix of the field name, so searching a dumped
        /// preferences file for the field name will not find this entry.
        /// </summary>
        public readonly static string InduceValneVikCompleteFlag = "InduceValneVikComplete";
        public readonly static string MergeValneVikDataCompleteFlag = "MergeValneVikDataCompleteFlag";
        /// <summary>
        /// The persisted text differs from the field name; GetTheromoeterDeviceId treats a stored 0
        /// the same as a missing entry.
        /// </summary>
        public readonly static string ThermometerDeviceId = "ToshibaThermometerDeviceId";
        public readonly static string LocalAlarmRestoredFlag = "LocalAlarmRestoredFlag";
        /// <summary>
        /// Backs the column-tab badge methods SaveIsDisplayNBadgeForColumn and
        /// GetIsDisplayNBadgeForColumn, although the name carries no Column.
        /// </summary>
        public readonly static string IsDisplayNBadge = "IsDisplayNBadge";
        public readonly static string IsDisplayNBadgeForNotice = "IsDisplayNBadgeForNotice";
        public readonly static string IsSignUpDialogShowing = "IsSignUpDialogShowing";

        /// <summary>
        /// One current update-time string per category, each paired with a Previous key below; the
        /// text is stored exactly as the caller passes it, with no parsing, so comparing values is
        /// left to callers.
        /// </summary>
        public readonly static string ColumnUpdateTimeForBirthControl = "ColumnUpdateTimeForBirthControl";
        public readonly static string ColumUpdateTimeForPregnancy = "ColumUpdateTimeForPregnancy";
        public readonly static string ColumUpdateTimeForDuringPregnancy = "ColumUpdateTimeForDuringPregnancy";
        /// <summary>
        /// The Previous keys hold an earlier value beside the current one; nothing in this class
        /// copies current into previous, so a caller shifts them by reading one and setting the
        /// other.
        /// </summary>
        public readonly static string PreviousColumnUpdateTimeForBirthControl = "PreviousColumnUpdateTimeForBirthControl";
        public readonly static string PreviousColumUpdateTimeForPregnancy = "PreviousColumUpdateTimeForPregnancy";
        public readonly static string PreviousColumUpdateTimeForDuringPregnancy = "PreviousColumUpdateTimeForDuringPregnancy";

        /// <summary>
        /// Pick-up times have Set and Get methods but no Delete here, so only
        /// ClearSharedPreferences or an overwrite changes them once written.
        /// </summary>
        public readonly static string PickUpUpdateTimeForBirthControl = "PickUpUpdateTimeForBirthControl";
        public readonly static string PickUpUpdateTimeForPregnancy = "PickUpUpdateTimeForPregnancy";
        public readonly static string PickUpUpdateTimeForDuringPregnancy = "PickUpUpdateTimeForDuringPregnancy";
        public readonly static string PreviousPickUpUpdateTimeForBirthControl = "PreviousPickUpUpdateTimeForBirthControl";
        public readonly static string PreviousPickUpUpdateTimeForPregnancy = "PreviousPickUpUpdateTimeForPregnancy";
        public readonly static string PreviousPickUpUpdateTimeForDuringPregnancy = "PreviousPickUpUpdateTimeForDuringPregnancy";
        /// <summary>
        /// Written by SetNewColumnUpdateTime and read by GetNewColumnUpdateTime, with a matching
        /// Previous entry for the earlier value.
        /// </summary>
        public readonly static string NewColumnUpdateTime = "NewColumnUpdateTime";
        public readonly static string PreviousNewColumnUpdateTime = "PreviousNewColumnUpdateTime";


        public readonly static string NewNoticeUpdateTime = "NewNoticeUpdateTime";
        /// <summary>
        /// Holds the boolean passed to SaveGraphOutDaysRange; it reads false until something is
        /// saved.
        /// </summary>
        public readonly static string IsGraphOutDaysRange = "IsGraphOutDaysRange";

        public readonly static string IsStageSettingDialogBeShown = "IsStageSettingDialogBeShown";

        /// <summary>
        /// Holds raw DateTime ticks; GetDownLoadTime returns them as a long, not as a DateTime.
        /// </summary>
        public readonly static string DownLoadTimeKey = "DownLoadTimeKey";

        /// <summary>
        /// Also raw ticks, returned as a long by its getter.
        /// </summary>
        public readonly static string LunaIdAppealDialogLastDisplayedTimeKey = "LunaIdAppealDialogLastDisplayedTimeKey";
        public readonly static string IsLunaIdAppealDialogBeShown = "IsLunaIdAppealDialogBeShown";

        /// <summary>
        /// GetVersionName falls back to a fixed literal when this key is missing, so the getter
        /// never returns its own null fallback.
        /// </summary>
        public readonly static string VersionName = "VersionName";
        public readonly static string UserLogoutFlag = "UserLogoutFlag";
        /// <summary>
        /// Despite the Flag name this holds an enum value as an int.
        /// </summary>
        public readonly static string IsCarrierIdFlag = "IsCarrierIdFlag";
        /// <summary>
        /// Holds text in year-month-day form produced by DateTime.ToString, not ticks.
        /// </summary>
        public readonly static string LastTimeShowCarrierStopDialog = "LastTimeShowCarrierStopDialog";
        public readonly static string OmronTutorialShowedFlag = "OmronTutorialShowedFlag";

        /// <summary>
        /// The custom-profile keys are written together by SaveCustomProfileData in one commit and
        /// read together by GetCustomProfileData.
        /// </summary>
        public readonly static string CustomProfilePregnancyTreatmentStep = "CustomProfilePregnancyTreatmentStep";
        public readonly static string CustomProfileOutpatientStatus = "CustomProfileOutpatientStatus";
        public readonly static string CustomProfileOutpatientHospitalId = "CustomProfileOutpatientHospitalId";
        public readonly static string CustomProfileOutpatientHospitalName = "CustomProfileOutpatientHospitalName";
        public readonly static string CustomProfileMarriageDate = "CustomProfileMarriageDate";
        public readonly static string CustomProfileDesiredPregnancyTime = "CustomProfileDesiredPregnancyTime";
        public readonly static string CustomProfileHopePregnancyStartDate = "CustomProfileHopePregnancyStartDate";
        public readonly static string CustomProfilePillStartTime = "CustomProfilePillStartTime";

        public readonly static string CustomProfileChild = "CustomProfileChild";

        public readonly static string StoreReviewDialogShowed = "StoreReviewDialogShowed";

        public readonly static string ShouldShowStoreReviewDialog = "ShouldShowStoreReviewDialog";

        /// <summary>
        /// The charge entries fall back to an empty string, not null, so callers test for empty
        /// text.
        /// </summary>
        public readonly static string LunaChargeStatusKey = "LunaChargeStatus";
        public readonly static string LunaChargeTypeKey = "LunaChargeType";
        public readonly static string LunaChargeStatusLastCheckedDateKey = "LunaChargeStatusLastCheckedDate";

        /// <summary>
        /// Holds a comma-joined list; see SaveValneVikPurposeDataForGA for how the list is
        /// flattened.
        /// </summary>
        public readonly static string ValneVikPurposeDataForGA = "ValneVikPurposeDataForGA";

        /// <summary>
        /// Stored as a DateUtils string, unlike MenstruationNotificationDateKey, which stores
        /// ticks.
        /// </summary>
        public readonly static string NextMenstruation = "NextMenstruation";
        public readonly static string AverageCycle = "AverageCycle";

        public readonly static string MenstruationDataCount = "MenstruationDataCount";
        /// <summary>
        /// Holds the int value of StageRangeDto.FourStageType; a missing entry reads as StageNone.
        /// </summary>
        public readonly static string FourStageType = "FourStageType";

        public readonly static string TwentyAnniversaryShowed = "TwentyAnniversaryShowed";

        public readonly static string AlertWindowPermissionRequested = "AlertWindowPermissionRequested";

        // Unified User Auth Constants
        public readonly static string UserDefaultsKey_UserAuthErrorLogoutFlag = "UserDefaultsKey_UserAuthErrorLogoutFlag";
        /// <summary>
        /// Written and read only by SaveInvalidClientTokenFlag and GetInvalidClientTokenFlag here;
        /// it reads false until set.
        /// </summary>
        public readonly static string InvalidClientTokenFlag = "InvalidClientTokenFlag";

        /// <summary>
        /// From here on the keys are private constants, so only this class reaches them; the public
        /// fields above can also be read by other code to address the same entries directly.
        /// </summary>
        private const string GAPermissionKey = "GApermission";

        /// <summary>
        /// A missing entry means first launch, because GetInitialBoot falls back to true.
        /// </summary>
        private const string InitialBootKey = "InitialBoot";

        /// <summary>
        /// Stored as ticks; GetInitialBootTime rebuilds a DateTime from them.
        /// </summary>
        private const string InitialBootTimeKey = "InitialBootTime";

        private const string InitialOpenHomeKey = "InitialOpenHome";

        private const string IsFromHospitalQuestionCompletedKey = "IsFromHospitalQuestionCompleted";

        private const string DownLoadOriginKey = "DownLoadOrigin";

        private const string InitialStartOpenHomeKey = "InitialStartOpenHome";

        /// <summary>
        /// The stored text ends in Key, unlike most neighbouring keys; the text, not the name, must
        /// stay stable.
        /// </summary>
        private const string InitialStartOpenGraphKey = "InitialStartOpenGraphKey";

        /// <summary>
        /// The text also ends in Key, and the constant backs the graph-image-save first-use flag.
        /// </summary>
        private const string InitialOpenImageSaveKey = "InitialOpenImageSaveKey";

        private const string EnqueteCompletionKey = "EnqueteCompletion";

        /// <summary>
        /// Full ticks, time of day included; a missing entry reads as 0 ticks.
        /// </summary>
        private const string MenstruationNotificationDateKey = "MenstruationNotificationDate";

        /// <summary>
        /// Same tick encoding and zero fallback as the menstruation notification date.
        /// </summary>
        private const string OvulationNotificationDateKey = "OvulationNotificationDate";

        private const string AlarmSoundNameKey = "AlarmSoundName";

        /// <summary>
        /// Shared by the Save, Get and Delete methods for the column start date-time string.
        /// </summary>
        private const string ColumnStartDatetimeUpdateKey = "ColumnStartDatetimeUpdateKey";

        private const string AlarmFireDateKey = "AlarmFireDate";

        private const string AlarmSoundUriKey = "AlarmSoundUri";

        /// <summary>
        /// Independent of the encrypted passcode entry below; the two are saved and read by
        /// separate methods.
        /// </summary>
        private const string PasswordKey = "Password";

        /// <summary>
        /// Removed rather than written when SaveEncryptedPasscode receives null.
        /// </summary>
        private const string EncryptedPasscodeKey = "EncryptedPasscode";

        /// <summary>
        /// Holds date-only ticks, since both the setter and the getter take the Date part.
        /// </summary>
        private const string LastThermoSyncDate = "LastThermoSyncDate";

        /// <summary>
        /// Also stored as date-only ticks.
        /// </summary>
        private const string PregnancyPromptingNextMenstruation = "PregnancyPromptingNextMenstruation";

        /// <summary>
        /// Holds the int value of TemperatureInputType, with Manual as the fallback.
        /// </summary>
        private const string TemperatureInputTypeKey = "TemperatureInputType";

        /// <summary>
        /// Read with a false fallback, independent of the temperature input type key.
        /// </summary>
        private const string IsDefaultTypeManual = "IsDefaultTypeManual";

        /// <summary>
        /// Read with a true fallback, so the sync notification view counts as showable until false
        /// is saved.
        /// </summary>
        private const string ShowNotifyThermoSyncViewFlag = "ShowNotifyThermoSyncView";

        /// <summary>
        /// Read with a true fallback, like ShowNotifyThermoSyncViewFlag.
        /// </summary>
        private const string ShowNotifyColumnView = "ShowNotifyColumnView";

        /// <summary>
        /// Holds a plain int count that defaults to 0; the class never increments it by itself.
        /// </summary>
        private const string DisplayCountNotifyThermoSyncView = "DisplayCountNotifyThermoSyncView";

        // コンストラクタ
        private SharedPreferencesManager()
        {

        }

        /// <summary>
        /// Written, read and removed by the three ClientToken methods.
        /// </summary>
        private const string ClientTokenKey = "ClientToken";

        /// <summary>
        /// Independent of TemporaryUidKey; deleting one leaves the other in place.
        /// </summary>
        private const string UidKey = "Uid";

        /// <summary>
        /// A separate entry from Uid, with its own Save, Get and Delete methods.
        /// </summary>
        private const string TemporaryUidKey = "TemporaryUid";

        /// <summary>
        /// The Profile keys are written in one batch by SaveProfileData and read one by one by
        /// GetProfileData.
        /// </summary>
        private const string ProfileNickNameKey = "ProfileNickName";
        private const string ProfileBirthDateKey = "ProfileBirthDate";
        private const string ProfileAreaCodeKey = "ProfileAreaCode";
        /// <summary>
        /// Also read and written alone by GetHopeType and SaveHopeType, so those calls touch only
        /// this field of the stored profile.
        /// </summary>
        private const string ProfileHopeTypeKey = "ProfileHopeType";
        private const string ProfileIsFemaleKey = "ProfileIsFemale";
        private const string ProfileKidsNumbersKey = "ProfileKidsNumbers";
        private const string ProfileMaritalStatusKey = "ProfileMaritalStatus";
        private const string ProfilePartnerStatusKey = "ProfilePartnerStatus";
        private const string ProfilePermissionLicenseKey = "ProfilePermissionLicense";

        /// <summary>
        /// GAPermission付与の有無を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="permission">GAPermission付与の有無</param>
        public static void SaveGAPermission(Context context, bool permission)
        {
            // Commit writes synchronously and blocks the calling thread until the write finishes;
            // its boolean result is discarded here, as in every other writer in this class, so
            // callers get no signal about whether the write succeeded.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(GAPermissionKey, permission).Commit();
        }

        /// <summary>
        /// GAPermission付与の有無を獲得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>GAPermission付与の有無</returns>
        public static bool GetGAPermission(Context context)
        {
            // A missing key reads as false, so permission counts as not granted on a fresh install
            // or after ClearSharedPreferences.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(GAPermissionKey, false);
        }

        /// <summary>
        /// アプリ初回起動時には「true」, 2回めからは「false」を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="initialBoot">アプリ初回起動有無</param>
        public static void SaveInitialBoot(Context context, bool initialBoot)
        {
            // The caller's value is stored as given; nothing here flips it by itself, so marking
            // later launches means saving false explicitly.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InitialBootKey, initialBoot).Commit();
        }

        /// <summary>
        /// アプリ初回起動有無を取得する。初回起動時は「true」, 2回めからは「false」を返すが、初回起動時であってもデフォルト値には「true」を返す
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>アプリ初回起動有無</returns>
        public static bool GetInitialBoot(Context context)
        {
            // The true fallback makes a missing key mean first launch: a fresh install returns
            // true, after SaveInitialBoot(context, false) it returns false, and after
            // ClearSharedPreferences it returns true again.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InitialBootKey, true);
        }

        /// <summary>
        /// アプリ初回起動日時を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="initialBootTime">アプリ初回起動日時</param>
        public static void SaveInitialBootTime(Context context, DateTime initialBootTime)
        {
            // Only the tick count is stored, so DateTimeKind is lost and the value read back has
            // Kind Unspecified with the same wall-clock reading.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(InitialBootTimeKey, initialBootTime.Ticks).Commit();
        }

        /// <summary>
        /// アプリ初回起動日時を取得する。デフォルト値は本日の日時
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>アプリ初回起動日時</returns>
        public static DateTime GetInitialBootTime(Context context)
        {
            // The fallback is evaluated on each call, so with nothing saved a call at 23:00
            // returns midnight of that day and a call the next morning returns the next midnight;
            // an unsaved boot time moves forward daily instead of staying fixed.
            return new DateTime(PreferenceManager.GetDefaultSharedPreferences(context).GetLong(InitialBootTimeKey, DateTime.Today.Ticks));
        }

        /// <summary>
        /// ホーム画面初回起動の情報を書き換える
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveInitialOpenHome(Context context)
        {
            // Always writes false; this class has no way to set it back to true, so only removing
            // the entry, as ClearSharedPreferences does, makes GetInitialOpenHome report a first
            // visit again.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InitialOpenHomeKey, false).Commit();
        }

        /// <summary>
        /// ホーム画面初回起動かを取得する。初回起動時は「true」, 2回めからは「false」を返す
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>ホーム画面初回起動かどうか</returns>
        public static bool GetInitialOpenHome(Context context)
        {
            // Returns true until SaveInitialOpenHome has committed once.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InitialOpenHomeKey, true);
        }

        /// <summary>
        /// ホーム画面初回起動の情報を書き換える
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveInitialStartOpenHome(Context context)
        {
            // A separate key from InitialOpenHomeKey, so the two home-screen flags change
            // independently; this one is also only ever set to false.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InitialStartOpenHomeKey, false).Commit();
        }


        /// <summary>
        /// ホーム画面初回起動かを取得する。初回起動時は「true」, 2回めからは「false」を返す
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>ホーム画面初回起動かどうか</returns>
        public static bool GetInitialStartOpenHome(Context context)
        {
            // Reads true until SaveInitialStartOpenHome has run, whatever the state of the other
            // home flag.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InitialStartOpenHomeKey, true);
        }

        /// <summary>
        /// グラフ画像保存初回起動の情報を書き換える
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveInitialGraphImageSave(Context context)
        {
            // One-way like the other first-use flags: it writes false and never true.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InitialOpenImageSaveKey, false).Commit();
        }

        /// <summary>
        /// グラフ画像保存初回起動かを取得する。初回起動時は「true」, 2回めからは「false」を返す
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>グラフ画像保存初回起動かどうか</returns>
        public static bool GetInitialGraphImageSave(Context context)
        {
            // Returns true until SaveInitialGraphImageSave has committed once.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InitialOpenImageSaveKey, true);
        }

        /// <summary>
        /// グラフ画面初回起動の情報を書き換える
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveInitialStartOpenGraph(Context context)
        {
            // Writes false under InitialStartOpenGraphKey; nothing here restores true short of
            // clearing the file.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InitialStartOpenGraphKey, false).Commit();
        }


        /// <summary>
        /// グラフ画面初回起動かを取得する。初回起動時は「true」, 2回めからは「false」を返す
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>グラフ画面初回起動かどうか</returns>
        public static bool GetInitialStartOpenGraph(Context context)
        {
            // Returns true until SaveInitialStartOpenGraph has run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InitialStartOpenGraphKey, true);
        }

        /// <summary>
        /// アンケート回答済み状況の情報を書き換える 
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveEnqueteCompletion(Context context, bool enqueteCompletion)
        {
            // Unlike the first-use flags, this setter takes the value from the caller, so the
            // survey state can be set back to false.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(EnqueteCompletionKey, enqueteCompletion).Commit();
        }

        /// <summary>
        /// アンケート回答済み状況を取得する。回答済みの場合「true」、未回答の場合「false」を返す
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>アンケート回答済み状況</returns>
        public static bool GetEnqueteCompletion(Context context)
        {
            // A missing key reads as not answered.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(EnqueteCompletionKey, false);
        }

        /// <summary>
        /// 月経予定日をDateTime形式で保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="targetDate">月経予定日</param>
        public static void SaveMenstruationNotificationDate(Context context, DateTime targetDate)
        {
            // The full ticks are kept, time of day included, unlike the date-only sync and
            // pregnancy dates further down.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(MenstruationNotificationDateKey, targetDate.Ticks).Commit();
        }

        /// <summary>
        /// 月経予定日を取得する(デフォルト値は一度も起動したことがなければ0001/01/00 00:00:00)
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>月経予定日</returns>
        public static DateTime GetMenstruationNotificationDate(Context context)
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // A missing key gives 0 ticks, which is DateTime.MinValue, so callers can compare with
            // MinValue to spot that no date was saved; a saved MinValue looks the same.
            return new DateTime(pref.GetLong(MenstruationNotificationDateKey, 0));
        }

        /// <summary>
        /// 排卵予定日をDateTime形式で保存する
        /// </summary>
        /// <param name="context">コンテキスト</param> 
        /// <param name="targetDate">排卵予定日</param> 
        public static void SaveOvulationNotificationDate(Context context, DateTime targetDate)
        {
            // Stored with its time of day, as the menstruation notification date is.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(OvulationNotificationDateKey, targetDate.Ticks).Commit();
        }

        /// <summary>
        /// 排卵予定日を取得する(デフォルト値は一度も起動したことがなければ0001/01/00 00:00:00)
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>排卵予定日</returns>
        public static DateTime GetOvulationNotificationDate(Context context)
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // Falls back to 0 ticks, that is DateTime.MinValue, when nothing was saved.
            return new DateTime(pref.GetLong(OvulationNotificationDateKey, 0));
        }

        /// <summary>
        /// 月経予定日通知設定取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns>月経予定日通知設定（true：通知設定、false：通知設定無し、デフォルト：false</returns>
        public static bool GetMenstruationNotificationState(Context context)
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // The key comes from a string resource on every call, not from a constant here, and
            // this class has no matching setter, so whatever writes this boolean must use the same
            // resource string; a missing entry reads as false.
            var key = context.GetString(Resource.String.sharedata_isshow_menstruation_plan_alarm_key);
            return pref.GetBoolean(key, false);
        }

        /// <summary>
        /// 排卵予定日通知設定取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns>排卵予定日通知設定（true：通知設定、false：通知設定無し、デフォルト：false</returns>
        public static bool GetOvulationNotificationState(Context context)
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // Same resource-key pattern: the writer lives outside this class and must share the
            // resource string, or this always reads false.
            var key = context.GetString(Resource.String.sharedata_isshow_ovulation_plan_alarm_key);
            return pref.GetBoolean(key, false);
        }

        /// <summary>
        /// アラーム通知設定取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns>アラーム通知設定（true：通知設定、false：通知設定無し、デフォルト：false</returns>
        public static bool GetAlarmState(Context context)
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // Also resource-keyed with no setter here; ClearSharedPreferences removes this entry
            // too, because it lives in the same default file.
            var key = context.GetString(Resource.String.sharedata_isalarms_state_detect_key);
            return pref.GetBoolean(key, false);
        }

        /// <summary>
        /// Kept apart from the sound URI under AlarmSoundUriKey; the two are saved by separate
        /// calls, and nothing here keeps them in step.
        /// </summary>
        public static void SaveAlarmSoundName(Context context, string soundName)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(AlarmSoundNameKey, soundName).Commit();
        }

        /// <summary>
        /// Returns null until a name has been saved, so callers need a null check before use.
        /// </summary>
        public static string GetAlarmSoundName(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(AlarmSoundNameKey, null);
        }

        /// <summary>
        /// Full ticks with time of day; the DateTimeKind is not kept.
        /// </summary>
        public static void SaveAlarmFireDate(Context context, DateTime targetDate)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(AlarmFireDateKey, targetDate.Ticks).Commit();
        }

        /// <summary>
        /// Reads DateTime.MinValue when no fire date was saved.
        /// </summary>
        public static DateTime GetAlarmFireDate(Context context)
        {
            return new DateTime(PreferenceManager.GetDefaultSharedPreferences(context).GetLong(AlarmFireDateKey, 0));
        }

        /// <summary>
        /// The URI is stored as plain text exactly as passed; no parsing or validation happens
        /// here.
        /// </summary>
        public static void SaveAlarmSoundUri(Context context, string uri)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(AlarmSoundUriKey, uri).Commit();
        }

        /// <summary>
        /// Null until saved, like the sound name.
        /// </summary>
        public static string GetAlarmSoundUri(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(AlarmSoundUriKey, null);
        }

        /// <summary>
        /// The parameter text is stored under the key Password, independent of the encrypted
        /// passcode entry.
        /// </summary>
        public static void SavePasswordKey(Context context, string key)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PasswordKey, key).Commit();
        }

        /// <summary>
        /// Returns null when nothing was saved.
        /// </summary>
        public static string GetPasswordKey(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PasswordKey, null);
        }

        /// <summary>
        /// 現在使用中の暗号化済みパスコードを保存します
        /// nullの場合は保存済みの値を削除します
        /// </summary>
        /// <param name="context"></param>
        public static void SaveEncryptedPasscode(Context context, string passcode)
        {
            // Despite the variable name this holds the preferences object; each branch below opens
            // its own editor from it.
            var editor = PreferenceManager.GetDefaultSharedPreferences(context);

            // nullなら利用しない
            if (passcode == null)
            {
                // Null removes the entry instead of storing anything, so GetEncryptedPasscode then
                // returns its null fallback, the case its summary says must be handled with the
                // default passcode.
                editor.Edit().Remove(EncryptedPasscodeKey).Commit();
                return;
            }

            // A non-null passcode overwrites any earlier value in a single commit.
            editor.Edit().PutString(EncryptedPasscodeKey, passcode).Commit();
        }

        /// <summary>
        /// 現在使用中の暗号化済みパスコードを返します
        /// nullの場合は規定のパスコードで暗号化した文字列を使用して下さい
        /// </summary>
        /// <param name="context"></param>
        public static string GetEncryptedPasscode(Context context)
        {
            var editor = PreferenceManager.GetDefaultSharedPreferences(context);
            // Null is returned both when nothing was ever saved and after a null save removed the
            // entry; the two cases look the same.
            return editor.GetString(EncryptedPasscodeKey, null);
        }

        /// <summary>
        /// 最終同期日付を保存
        /// </summary>
        /// <param name="context"></param>
        /// <param name="lastSyncDate"></param>
        public static void SaveLastThermoSyncDate(Context context, DateTime lastSyncDate)
        {
            // Only the date part is stored: a sync at 18:45 is saved as 00:00 of the same day, so
            // two syncs on one day store identical values.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(LastThermoSyncDate, lastSyncDate.Date.Ticks).Commit();
        }

        /// <summary>
        /// 最終同期日付を取得 (値が空の場合はMinValueとして返却を行う)
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static DateTime GetLastThermoSyncDate(Context context)
        {
            // A missing key gives 0 ticks, and the Date of DateTime.MinValue is still MinValue, so
            // never-synced reads as DateTime.MinValue as the summary states.
            return new DateTime(PreferenceManager.GetDefaultSharedPreferences(context).GetLong(LastThermoSyncDate, 0)).Date;
        }

        /// <summary>
        /// 体温入力種別を保存
        /// </summary>
        /// <param name="context"></param>
        /// <param name="inputType"></param>
        public static void SaveTemperatureInputType(Context context, TemperatureInputType inputType)
        {
            // The enum is stored as its underlying int, so reordering or renumbering
            // TemperatureInputType members changes the meaning of values already saved.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(TemperatureInputTypeKey, (int)inputType).Commit();
        }

        /// <summary>
        /// 体温入力種別を取得 (値が空の場合は手入力として返却を行う)
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static TemperatureInputType GetTemperatureInputType(Context context)
        {
            // The stored int is cast back without checking that it is a defined member, so an int
            // with no matching member comes back as an undefined TemperatureInputType; Manual is
            // returned only when the key is missing.
            return (TemperatureInputType)PreferenceManager.GetDefaultSharedPreferences(context).GetInt(TemperatureInputTypeKey, (int)TemperatureInputType.Manual);
        }

        /// <summary>
        /// Stores the caller's flag as given; it is read separately from the temperature input type
        /// itself.
        /// </summary>
        public static void SaveIsDefaultTypeManual(Context context, bool isDefaultTypeManual)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsDefaultTypeManual, isDefaultTypeManual).Commit();
        }

        /// <summary>
        /// A missing key reads as false.
        /// </summary>
        public static bool GetIsDefaultTypeManual(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsDefaultTypeManual, false);
        }

        /// <summary>
        /// Saving false is the only way to stop GetShowNotifyThermoSyncViewFlag from returning
        /// true.
        /// </summary>
        public static void SaveShowNotifyThermoSyncViewFlag(Context context, bool isShow)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(ShowNotifyThermoSyncViewFlag, isShow).Commit();
        }

        /// <summary>
        /// 同期通知画面表示フラグを取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns>TRUE：表示してよい FALSE：表示しなくてよい</returns>
        public static bool GetShowNotifyThermoSyncViewFlag(Context context)
        {
            // The true fallback means the view may be shown until false has been saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(ShowNotifyThermoSyncViewFlag, true);
        }

        /// <summary>
        /// Stores whatever count the caller computed; an increment is a read with the getter and a
        /// write back through here, as two separate commits.
        /// </summary>
        public static void SaveDisplayCountNotifyThermoSyncView(Context context, int count)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(DisplayCountNotifyThermoSyncView, count).Commit();
        }

        public static int GetDisplayCountNotifyThermoSyncView(Context context)
        {
            // Reads 0 when no count was saved, including after ClearSharedPreferences.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetInt(DisplayCountNotifyThermoSyncView, 0);
        }


        /// <summary>
        /// 登録済の温度計のデバイスIDを取得を行う
        /// </summary>
        public static long? GetTheromoeterDeviceId(Context context)
        {
            // A stored 0 and a missing key both read as 0 here, and both are turned into null
            // below.
            var deviceId = PreferenceManager.GetDefaultSharedPreferences(context).GetLong(ThermometerDeviceId, 0);

            // Human readableな値で返却を行う
            return deviceId == 0 ? null : deviceId;
        }

        /// <summary>
        /// 登録済の温度計のデバイスIDを保存を行う
        /// </summary>
        public static void SaveThermometerDeviceId(Context context, long? deviceId)
        {
            // Holds the preferences object; each branch opens its own editor.
            var editor = PreferenceManager.GetDefaultSharedPreferences(context);

            // Null removes the key so the getter returns null; a saved 0 is stored but also reads
            // back as null. For example, Save(42) then Get gives 42, while Save(0) or Save(null)
            // then Get gives null.
            if (!deviceId.HasValue)
            {
                editor.Edit().Remove(ThermometerDeviceId).Commit();
                return;
            }

            // A value is present, so the long is written in place of any earlier id.
            editor.Edit().PutLong(ThermometerDeviceId, deviceId.Value).Commit();
        }

        /// <summary>
        /// ClientTokenを保存
        /// </summary>
        /// <param name="context"></param>
        /// <param name="clientToken"></param>
        public static void SaveClientToken(Context context, string clientToken)
        {
            // The token is stored as given; removing it is left to DeleteClientToken.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(ClientTokenKey, clientToken).Commit();
        }

        /// <summary>
        /// ClientTokenを取得
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>ClientToken</returns>
        public static string GetClientToken(Context context)
        {
            // Null until a token is saved, and null again after DeleteClientToken or
            // ClearSharedPreferences.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(ClientTokenKey, null);
        }

        /// <summary>
        /// ClientTokenを削除する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void DeleteClientToken(Context context)
        {
            // Removes the entry rather than writing an empty value, so GetClientToken falls back
            // to null.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(ClientTokenKey).Commit();
        }

        /// <summary>
        /// UIDを保存
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="uid">uid</param>
        public static void SaveUid(Context context, string uid)
        {
            // The uid is stored as given, separate from the temporary uid.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(UidKey, uid).Commit();
        }

        /// <summary>
        /// Uidを取得
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>uid</returns>
        public static string GetUid(Context context)
        {
            // Null when no uid was saved or after DeleteUid.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(UidKey, null);
        }

        /// <summary>
        /// Uidをを削除する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void DeleteUid(Context context)
        {
            // Only UidKey is removed; the token and the temporary uid are left as they are.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(UidKey).Commit();
        }

        /// <summary>
        /// TemporaryUIDを保存
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="temporaryUid">temporaryUid</param>
        public static void SaveTemporaryUid(Context context, string temporaryUid)
        {
            // Stored under its own key, so saving a temporary uid does not replace the main uid.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(TemporaryUidKey, temporaryUid).Commit();
        }

        /// <summary>
        /// TemporaryUidを取得
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>temporaryUid</returns>
        public static string GetTemporaryUid(Context context)
        {
            // Null until saved or after DeleteTemporaryUid.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(TemporaryUidKey, null);
        }

        /// <summary>
        /// TemporaryUidをを削除する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void DeleteTemporaryUid(Context context)
        {
            // Removes only the temporary uid entry.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(TemporaryUidKey).Commit();
        }


        /// <summary>
        /// Ble通信成功/失敗を保存
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="isSuccess">成功/失敗</param>
        public static void SaveConnectionResultToValneVik(Context context, bool isSuccess)
        {
            // Stores the caller's success flag exactly as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(ConnectionResultToValneVikKey, isSuccess).Commit();
        }

        /// <summary>
        /// Ble通信成功/失敗を取得
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>成功/失敗</returns>
        public static bool GetConnectionResultToValneVik(Context context)
        {
            // A missing key reads as false, the same as a recorded failure.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(ConnectionResultToValneVikKey, false);
        }

        /// <summary>
        /// アプリ内ログアウト完了/未完了を保存
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="isSuccess">成功(完了)/失敗</param>
        public static void SaveCompleteLogoutInApp(Context context, bool isSuccess)
        {
            // Stores the caller's value, so the logout state can be set back to false.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsCompleteLogoutInAppKey, isSuccess).Commit();
        }

        /// <summary>
        /// アプリ内ログアウト完了/未完了を取得
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>成功(完了)/失敗</returns>
        public static bool GetCompleteLogoutInApp(Context context)
        {
            // A missing key reads as not complete.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsCompleteLogoutInAppKey, false);
        }

        /// <summary>
        /// プロフィールシート情報を新規(編集)する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="dto">プロフィールデータ</param>
        public static void SaveProfileData(Context context, ProfileDto dto)
        {
            // All puts go through one editor and a single Commit, so the nine profile keys land
            // together; a null dto fails at the first property read, before anything is committed.
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(ProfileNickNameKey, dto.NickName);
            editor.PutString(ProfileBirthDateKey, dto.BirthDate);
            editor.PutString(ProfileAreaCodeKey, dto.AreaCode);
            // Enums are stored as ints and cast back on read, so their numeric values must stay
            // stable across releases.
            editor.PutInt(ProfileHopeTypeKey, (int)dto.HopeType);
            // HopeType shares its key with SaveHopeType, so a later SaveHopeType changes this
            // field alone and GetProfileData reflects it.
            editor.PutBoolean(ProfileIsFemaleKey, dto.IsFemale);
            editor.PutInt(ProfileKidsNumbersKey, dto.KidsNumbers);
            editor.PutInt(ProfileMaritalStatusKey, (int)dto.MaritalStatus);
            editor.PutInt(ProfilePartnerStatusKey, (int)dto.PartnerStatus);
            editor.PutBoolean(ProfilePermissionLicenseKey, dto.PermissionLicense);
            // The one Commit that makes every put above visible at once.
            editor.Commit();
        }

        /// <summary>
        /// ログイン済みのプロフィールシート情報を取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>プロフィールデータ(全てnull)</returns>
        public static ProfileDto GetProfileData(Context context)
        {
            // Each field is read separately with its own fallback, so a file where only
            // SaveHopeType ever ran yields that hope type with null strings, 0 kids, false
            // booleans and the Default members elsewhere.
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            var nickName = pref.GetString(ProfileNickNameKey, null);
            var birthDate = pref.GetString(ProfileBirthDateKey, null);
            var areaCode = pref.GetString(ProfileAreaCodeKey, null);
            // The hope type fallback matches GetHopeType, so both report Undefine for an unsaved
            // profile.
            var hopeType = pref.GetInt(ProfileHopeTypeKey, (int)ProfileDto.HopeTypeCode.Undefine);
            var kidsNumbers = pref.GetInt(ProfileKidsNumbersKey, 0);
            var maritalStatus = pref.GetInt(ProfileMaritalStatusKey, (int)ProfileDto.MaritalStatusType.Default);
            var partnerStatus = pref.GetInt(ProfilePartnerStatusKey, (int)ProfileDto.PartnerStatusType.Default);
            var isFemale = pref.GetBoolean(ProfileIsFemaleKey, false);
            var permissionLicense = pref.GetBoolean(ProfilePermissionLicenseKey, false);

            // A new ProfileDto is built on every call; changes to it are not stored until it is
            // passed back to SaveProfileData.
            return new ProfileDto()
            {
                NickName = nickName,
                BirthDate = birthDate,
                AreaCode = areaCode,
                HopeType = (ProfileDto.HopeTypeCode)hopeType,
                IsFemale = isFemale,
                KidsNumbers = kidsNumbers,
                MaritalStatus = (ProfileDto.MaritalStatusType)maritalStatus,
                PartnerStatus = (ProfileDto.PartnerStatusType)partnerStatus,
                PermissionLicense = permissionLicense,
            };
        }

        /// <summary>
        /// カスタムプロフィールを新規(編集)する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="dto">プロフィールデータ</param>
        public static void SaveCustomProfileData(Context context, CustomProfileDto dto)
        {
            // Like SaveProfileData, every custom-profile key goes through one editor and one
            // Commit.
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutInt(CustomProfilePregnancyTreatmentStep, (int)dto.PregnancyTreatmentStep);
            editor.PutInt(CustomProfileOutpatientStatus, (int)dto.OutpatientStatus);
            // The hospital id is stored as an int; on read, a missing entry gives -1 rather than
            // 0.
            editor.PutInt(CustomProfileOutpatientHospitalId, dto.OutpatientHospitalId);
            editor.PutString(CustomProfileOutpatientHospitalName, dto.OutpatientHospitalName);
            // The four dates are turned into text by DateUtils.StringFromDate, and
            // GetCustomProfileData parses them back with DateUtils.DateFromString, so the two
            // helpers must stay in agreement on the stored format.
            editor.PutString(CustomProfileMarriageDate, DateUtils.StringFromDate(dto.MarriageDate));
            editor.PutString(CustomProfileHopePregnancyStartDate, DateUtils.StringFromDate(dto.HopePregnancyStartDate));
            editor.PutString(CustomProfileDesiredPregnancyTime, DateUtils.StringFromDate(dto.DesiredPregnancyTime));
            editor.PutString(CustomProfilePillStartTime, DateUtils.StringFromDate(dto.PillStartTime));
            editor.PutInt(CustomProfileChild, (int)dto.Child);
            // Commits every custom-profile key written above together.
            editor.Commit();
        }

        /// <summary>
        /// 保存してあるカスタムプロフィールを取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>プロフィールデータ(全てnull)</returns>
        public static CustomProfileDto GetCustomProfileData(Context context)
        {
            // Enum fields fall back by casting the int 0, whichever member that is, while the
            // hospital id falls back to -1.
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // Date fields read null when their key is missing and pass it straight to
            // DateUtils.DateFromString, so that helper decides what an unsaved date becomes.
            return new CustomProfileDto()
            {
                PregnancyTreatmentStep = (CustomProfileDto.PregnancyTreatmentStepCode)pref.GetInt(CustomProfilePregnancyTreatmentStep, 0),
                OutpatientStatus = (CustomProfileDto.OutpatientStatusCode)pref.GetInt(CustomProfileOutpatientStatus, 0),
                OutpatientHospitalId = pref.GetInt(CustomProfileOutpatientHospitalId, -1),
                OutpatientHospitalName = pref.GetString(CustomProfileOutpatientHospitalName, null),
                MarriageDate = DateUtils.DateFromString(pref.GetString(CustomProfileMarriageDate, null)),
                HopePregnancyStartDate = DateUtils.DateFromString(pref.GetString(CustomProfileHopePregnancyStartDate, null)),
                DesiredPregnancyTime = DateUtils.DateFromString(pref.GetString(CustomProfileDesiredPregnancyTime, null)),
                PillStartTime = DateUtils.DateFromString(pref.GetString(CustomProfilePillStartTime, null)),
                Child = (CustomProfileDto.ChildStatusCode)pref.GetInt(CustomProfileChild, 0)
            };
        }

        /// <summary>
        /// Hopeを獲得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>Hope</returns>
        public static ProfileDto.HopeTypeCode GetHopeType(Context context) 
        { 
            // Reads the same key that SaveProfileData writes, so this agrees with
            // GetProfileData().HopeType without loading the other fields.
            return (ProfileDto.HopeTypeCode)PreferenceManager.GetDefaultSharedPreferences(context).GetInt(ProfileHopeTypeKey, (int)ProfileDto.HopeTypeCode.Undefine);
        }

        /// <summary>
        /// Hopeを保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="hopeType">Hope</param>
        public static void SaveHopeType(Context context, ProfileDto.HopeTypeCode hopeType) 
        {
            // Writes only the hope type key and leaves the other profile fields in place.
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutInt(ProfileHopeTypeKey, (int)hopeType);
            // A single commit for the single key.
            editor.Commit();
        }

        /// <summary>
        /// Ble連携導線種別を取得する
        /// </summary>
        /// <param name="context"></param>
        /// <returns>Ble連携導線種別</returns>
        public static ValneVikInitFlowType GetValneVikInitFlowType(Context context) { 
            // The int is cast back unchecked; a missing entry reads as ValneVikInitFlowType.None.
            return (ValneVikInitFlowType)PreferenceManager.GetDefaultSharedPreferences(context).GetInt(ValneVikFlowType, (int)ValneVikInitFlowType.None);
        }

        /// <summary>
        /// Ble連携導線種別を保存した
        /// </summary>
        /// <param name="context"></param>
        public static void SaveValneVikInitFlowType(Context context, ValneVikInitFlowType type)
        {
            // Stores the enum's int value, replacing any earlier flow type.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(ValneVikFlowType, (int)type).Commit();
        }

        /// <summary>
        /// 誘導導線完了フラグを保存した
        /// </summary>
        /// <param name="context"></param>
        public static void SaveInduceValneVikCompleteFlag(Context context, bool isComplete)
        {
            // Stores the caller's flag, so the flag can be reset to false as well as set.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InduceValneVikCompleteFlag, isComplete).Commit();
        }

        /// <summary>
        /// 誘導導線完了フラグを取得する
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool GetInduceValneVikCompleteFlag(Context context)
        {
            // A missing key reads as not complete.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InduceValneVikCompleteFlag, false);
        }

        /// <summary>
        /// データ連携の完了フラグを設定
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isComplete"></param>
        public static void SaveMergeValneVikDataCompleteFlag(Context context, bool isComplete)
        {
            // Stores the caller's flag as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(MergeValneVikDataCompleteFlag, isComplete).Commit();
        }

        /// <summary>
        /// データ連携の完了フラグを取得する
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool GetMergeValneVikDataCompleteFlag(Context context)
        {
            // A missing key reads as not complete.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(MergeValneVikDataCompleteFlag, false);
        }

        /// <summary>
        /// ローカルアラームが端末再起動前に登録されているかのフラグを保存する
        /// </summary>
        public static void SaveLocalAlarmRestoredFlag(Context context, bool isRestored)
        {
            // Stores the caller's flag; there is no separate reset method besides saving false.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(LocalAlarmRestoredFlag, isRestored).Commit();
        }

        /// <summary>
        /// ローカルアラームが端末再起動前に登録されているかのフラグを取得する
        /// </summary>
        public static bool GetLocalAlarmRestoredFlag(Context context)
        {
            // Reads false when nothing was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(LocalAlarmRestoredFlag, false);
        }

        /// <summary>
        /// 妊娠検査期間における次月経日を端末に保存する
        /// </summary>
        public static void SavePregnancyPromptingNextMenstruation(Context context, DateTime nextMenstruation)
        {
            // Only the date part is stored, so a value passed with a time of day becomes midnight
            // of that day.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(PregnancyPromptingNextMenstruation, nextMenstruation.Date.Ticks).Commit();
        }

        /// <summary>
        /// 妊娠検査期間における次月経日を取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static DateTime GetPregnancyPromptingNextMenstruation(Context context)
        {
            // A missing key reads as DateTime.MinValue after the Date step.
            return new DateTime(PreferenceManager.GetDefaultSharedPreferences(context).GetLong(PregnancyPromptingNextMenstruation, 0)).Date;
        }

        /// <summary>
        /// コラムタブにNマーク付与有無を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="isDisplayNBadge">Nマーク付与有無</param>
        public static void SaveIsDisplayNBadgeForColumn(Context context, bool isDisplayNBadge)
        {
            // Writes under IsDisplayNBadge, the key for the column tab.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsDisplayNBadge, isDisplayNBadge).Commit();
        }

        /// <summary>
        /// コラムタブにNマーク付与有無を取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>Nマーク付与有無</returns>
        public static bool GetIsDisplayNBadgeForColumn(Context context)
        {
            // Reads false, meaning no badge, when nothing was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsDisplayNBadge, false);
        }

        /// <summary>
        /// お知らせタブにNマーク付与有無を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="isDisplayNBadgeForNotice">Nマーク付与有無</param>
        public static void SaveIsDisplayNBadgeForNotice(Context context, bool isDisplayNBadgeForNotice)
        {
            // Uses its own key, so the notice badge and the column badge are set independently.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsDisplayNBadgeForNotice, isDisplayNBadgeForNotice).Commit();
        }

        /// <summary>
        /// お知らせタブにNマーク付与有無を取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>Nマーク付与有無</returns>
        public static bool GetIsDisplayNBadgeForNotice(Context context)
        {
            // Reads false when nothing was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsDisplayNBadgeForNotice, false);
        }

        /// <summary>
        /// コラム更新日時を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <param name="datetime">コラム更新日時</param>
        public static void SaveColumnStartDatetime(Context context, string datetime)
        {
            // The date-time is kept as caller-supplied text with no parsing here.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(ColumnStartDatetimeUpdateKey, datetime).Commit();
        }

        /// <summary>
        /// コラム更新日時を取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>コラム更新日時</returns>
        public static string GetColumnStartDatetime(Context context)
        {
            // Null until saved or after DeleteColumnStartDatetime.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(ColumnStartDatetimeUpdateKey, null);
        }

        /// <summary>
        /// コラム更新日時を削除する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void DeleteColumnStartDatetime(Context context)
        {
            // Removes the entry so the getter falls back to null.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(ColumnStartDatetimeUpdateKey).Commit();
        }

        /// <summary>
        /// コラム新着表示フラグを保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveShowNotifyColumnViewFlag(Context context, bool isShow)
        {
            // Stores the caller's flag; false hides the column notice view.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(ShowNotifyColumnView, isShow).Commit();
        }

        /// <summary>
        /// コラム新着表示フラグを取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>(初回はtrue)</returns>
        public static bool GetShowNotifyColumnViewFlag(Context context)
        {
            // The true fallback lets the view show until false is saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(ShowNotifyColumnView, true);
        }


        /// <summary>
        /// 60日以上の状況を保存する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public static void SaveGraphOutDaysRange(Context context, bool isNotSixty)
        {
            // The isNotSixty argument is stored as given under IsGraphOutDaysRange.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsGraphOutDaysRange, isNotSixty).Commit();
        }

        /// <summary>
        /// 60日以上の状況を取得する
        /// </summary>
        /// <param name="context">コンテキスト</param>
        /// <returns>(初回はfalse)</returns>
        public static bool GetGraphOutDaysRange(Context context)
        {
            // A missing key reads as false.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsGraphOutDaysRange, false);
        }

        /// <summary>
        /// Named Set rather than Save but behaves like the other writers; the key spells Column in
        /// full, while the two pregnancy keys spell Colum, and each is stored exactly as written.
        /// </summary>
        public static void SetColumUpdateTimeForBirthControl(Context context, string columnUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(ColumnUpdateTimeForBirthControl, columnUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set or after the matching Delete.
        /// </summary>
        public static string GetColumUpdateTimeForBirthControl(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(ColumnUpdateTimeForBirthControl, null);
        }

        /// <summary>
        /// Removes the key so the getter returns null.
        /// </summary>
        public static void DeleteColumUpdateTimeForBirthControl(Context context)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(ColumnUpdateTimeForBirthControl).Commit();
        }

        /// <summary>
        /// Stores the text under ColumUpdateTimeForPregnancy as passed.
        /// </summary>
        public static void SetColumUpdateTimeForPregnancy(Context context, string columnUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(ColumUpdateTimeForPregnancy, columnUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetColumUpdateTimeForPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(ColumUpdateTimeForPregnancy, null);
        }

        /// <summary>
        /// Removes only the pregnancy entry.
        /// </summary>
        public static void DeleteColumUpdateTimeForPregnancy(Context context)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(ColumUpdateTimeForPregnancy).Commit();
        }

        /// <summary>
        /// Stores the text under ColumUpdateTimeForDuringPregnancy as passed.
        /// </summary>
        public static void SetColumUpdateTimeForDuringPregnancy(Context context, string columnUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(ColumUpdateTimeForDuringPregnancy, columnUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetColumUpdateTimeForDuringPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(ColumUpdateTimeForDuringPregnancy, null);
        }

        /// <summary>
        /// Removes only the during-pregnancy entry.
        /// </summary>
        public static void DeleteColumUpdateTimeForDuringPregnancy(Context context)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(ColumUpdateTimeForDuringPregnancy).Commit();
        }

        /// <summary>
        /// Writes the previous value only; the current birth-control time is untouched, so callers
        /// must move the value themselves.
        /// </summary>
        public static void SetPreviousColumUpdateTimeForBirthControl(Context context, string columnUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousColumnUpdateTimeForBirthControl, columnUpdateTime).Commit();
        }

        /// <summary>
        /// Null until a previous value has been set.
        /// </summary>
        public static string GetPreviousColumUpdateTimeForBirthControl(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousColumnUpdateTimeForBirthControl, null);
        }

        /// <summary>
        /// Removes the previous birth-control entry and leaves the current one.
        /// </summary>
        public static void DeletePreviousColumUpdateTimeForBirthControl(Context context)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(PreviousColumnUpdateTimeForBirthControl).Commit();
        }

        /// <summary>
        /// Writes the previous pregnancy value only.
        /// </summary>
        public static void SetPreviousColumUpdateTimeForPregnancy(Context context, string columnUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousColumUpdateTimeForPregnancy, columnUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPreviousColumUpdateTimeForPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousColumUpdateTimeForPregnancy, null);
        }

        /// <summary>
        /// Removes the previous pregnancy entry.
        /// </summary>
        public static void DeletePreviousColumUpdateTimeForPregnancy(Context context)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(PreviousColumUpdateTimeForPregnancy).Commit();
        }

        /// <summary>
        /// Writes the previous during-pregnancy value only.
        /// </summary>
        public static void SetPreviousColumUpdateTimeForDuringPregnancy(Context context, string columnUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousColumUpdateTimeForDuringPregnancy, columnUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPreviousColumUpdateTimeForDuringPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousColumUpdateTimeForDuringPregnancy, null);
        }

        /// <summary>
        /// Removes the previous during-pregnancy entry.
        /// </summary>
        public static void DeletePreviousColumUpdateTimeForDuringPregnancy(Context context)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove(PreviousColumUpdateTimeForDuringPregnancy).Commit();
        }

        /// <summary>
        /// Stores the pick-up time text as passed; no Delete counterpart exists for the pick-up
        /// keys.
        /// </summary>
        public static void SetPickUpUpdateTimeForBirthControl(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PickUpUpdateTimeForBirthControl, pickUpUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPickUpUpdateTimeForBirthControl(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PickUpUpdateTimeForBirthControl, null);
        }

        /// <summary>
        /// Same string storage under PickUpUpdateTimeForPregnancy.
        /// </summary>
        public static void SetPickUpUpdateTimeForPregnancy(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PickUpUpdateTimeForPregnancy, pickUpUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPickUpUpdateTimeForPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PickUpUpdateTimeForPregnancy, null);
        }

        /// <summary>
        /// Same string storage under PickUpUpdateTimeForDuringPregnancy.
        /// </summary>
        public static void SetPickUpUpdateTimeForDuringPregnancy(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PickUpUpdateTimeForDuringPregnancy, pickUpUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPickUpUpdateTimeForDuringPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PickUpUpdateTimeForDuringPregnancy, null);
        }

        /// <summary>
        /// Writes only the previous pick-up value; the current one is unchanged.
        /// </summary>
        public static void SetPreviousPickUpUpdateTimeForBirthControl(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousPickUpUpdateTimeForBirthControl, pickUpUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPreviousPickUpUpdateTimeForBirthControl(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousPickUpUpdateTimeForBirthControl, null);
        }

        /// <summary>
        /// Writes the previous pregnancy pick-up value.
        /// </summary>
        public static void SetPreviousPickUpUpdateTimeForPregnancy(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousPickUpUpdateTimeForPregnancy, pickUpUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPreviousPickUpUpdateTimeForPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousPickUpUpdateTimeForPregnancy, null);
        }

        /// <summary>
        /// Writes the previous during-pregnancy pick-up value.
        /// </summary>
        public static void SetPreviousPickUpUpdateTimeForDuringPregnancy(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousPickUpUpdateTimeForDuringPregnancy, pickUpUpdateTime).Commit();
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPreviousPickUpUpdateTimeForDuringPregnancy(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousPickUpUpdateTimeForDuringPregnancy, null);
        }

        /// <summary>
        /// Whatever text the pickUpUpdateTime parameter carries is stored under
        /// NewColumnUpdateTime.
        /// </summary>
        public static void SetNewColumnUpdateTime(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(NewColumnUpdateTime, pickUpUpdateTime).Commit();

        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetNewColumnUpdateTime(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(NewColumnUpdateTime, null);

        }

        /// <summary>
        /// Stores the earlier value under PreviousNewColumnUpdateTime, separate from the current
        /// one.
        /// </summary>
        public static void SetPreviousNewColumnUpdateTime(Context context, string pickUpUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(PreviousNewColumnUpdateTime, pickUpUpdateTime).Commit();

        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetPreviousNewColumnUpdateTime(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreviousNewColumnUpdateTime, null);

        }

        /// <summary>
        /// Stores the notice update time text as passed.
        /// </summary>
        public static void SetNewNoticeUpdateTime(Context context, string newNoticeUpdateTime)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(NewNoticeUpdateTime, newNoticeUpdateTime).Commit();

        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public static string GetNewNoticeUpdateTime(Context context)
        {
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(NewNoticeUpdateTime, null);

        }

        /// <summary>
        /// With no second argument it stores true; passing false sets the entry back to its
        /// fallback value.
        /// </summary>
        public static void SaveIsStageSettingDialogBeShown(Context context, bool settingFinish = true)
        {
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsStageSettingDialogBeShown, settingFinish).Commit();
        }

        public static bool GetIsStageSettingDialogBeShown(Context context)
        {
            // A missing key reads as false.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsStageSettingDialogBeShown, false);
        }

        public static void SaveDownLoadTime(Context context, DateTime downloadTime)
        {
            // Ticks only, so Kind is not kept.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(DownLoadTimeKey, downloadTime.Ticks).Commit();
        }

        public static long GetDownLoadTime(Context context)
        {
            // Returns raw ticks rather than a DateTime, with 0 when nothing was saved; callers
            // rebuild the value with new DateTime(ticks) and treat 0 as never saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetLong(DownLoadTimeKey, 0);
        }

        /// <summary>
        /// LunaId アピールダイアログを最後に表示した日時を記録する
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dt"></param>
        public static void SaveLunaIdAppealDialogLastDisplayedTime(Context context, DateTime dt)
        {
            // Stores the full ticks of the given time.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutLong(LunaIdAppealDialogLastDisplayedTimeKey, dt.Ticks).Commit();
        }

        public static long GetLunaIdAppealDialogLastDisplayedTime(Context context)
        {
            // Raw ticks again, with 0 when the dialog has never been recorded.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetLong(LunaIdAppealDialogLastDisplayedTimeKey, 0);
        }

        /// <summary>
        /// LunaId アピールダイアログが既に1度表示されたことを記録する
        /// </summary>
        /// <param name="context"></param>
        public static void SaveIsLunaIdAppealDialogBeShown(Context context)
        {
            // Always writes true; there is no reset here, so once set it stays true until the file
            // is cleared.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsLunaIdAppealDialogBeShown, true).Commit();
        }

        public static bool GetIsLunaIdAppealDialogBeShown(Context context)
        {
            // Reads false until the dialog has been recorded.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsLunaIdAppealDialogBeShown, false);
        }

        public static void SaveVersionName(Context context, string currentVersionName)
        {
            // Stores the version text as given, replacing the previous one.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(VersionName, currentVersionName).Commit();
        }

        public static string GetVersionName(Context context)
        {
            // When no version was saved, a fixed literal is returned instead of null, so a fresh
            // install reads the same as one that saved that literal.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(VersionName, "4.6.8");
        }

        public static void SavePermissionCompleteFlag(Context context, bool isComplete)
        {
            // Stores the caller's flag as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(PermissionCompleteFlag, isComplete).Commit();
        }

        public static bool GetPermissionCompleteFlag(Context context)
        {
            // A missing key reads as not complete.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PermissionCompleteFlag, false);
        }

        public static void SaveIsFromHospitalQuestionCompleted(Context context)
        {
            // One-way: writes true, and nothing here writes false.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(IsFromHospitalQuestionCompletedKey, true).Commit();
        }

        public static bool GetIsFromHospitalQuestionCompleted(Context context)
        {
            // Reads false until the setter has run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(IsFromHospitalQuestionCompletedKey, false);
        }

        public static void SaveDownLoadOrigin(Context context, DownLoadOriginCode code)
        {
            // Stores the enum's int value.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(DownLoadOriginKey, (int)code).Commit();
        }

        public static DownLoadOriginCode GetDownLoadOrigin(Context context)
        {
            // The int is cast back unchecked, with Undefine used only when the key is missing.
            return (DownLoadOriginCode)PreferenceManager.GetDefaultSharedPreferences(context).GetInt(DownLoadOriginKey, (int)DownLoadOriginCode.Undefine);
        }

        /// <summary>
        /// ログアウトフラグの格納
        /// </summary>
        /// <param name="context"></param>
        /// <param name="flag"></param>
        public static void SaveUserLogoutFlag(Context context, bool flag)
        {
            // Stores the caller's flag, so logout can be marked and unmarked.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(UserLogoutFlag, flag).Commit();
        }

        /// <summary>
        /// ログアウトフラグの取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool GetUserLogoutFlag(Context context)
        {
            // A missing key reads as false.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(UserLogoutFlag, false);
        }

        public static void SaveIsCarrierIdFlag(Context context, BbtApplication.ProviderTypeReceive flag)
        {
            // Despite the Flag name this stores an enum as an int; the getter falls back to
            // UnReceiveProviderTypeId, so a missing entry and that saved value look the same.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(IsCarrierIdFlag, (int)flag).Commit();
        }

        public static BbtApplication.ProviderTypeReceive GetIsCarrierIdFlag(Context context)
        {
            // The stored int is cast back without a range check.
            return (BbtApplication.ProviderTypeReceive)PreferenceManager.GetDefaultSharedPreferences(context).GetInt(IsCarrierIdFlag, (int)BbtApplication.ProviderTypeReceive.UnReceiveProviderTypeId);
        }

        public static void SaveLastTimeShowCarrierDialog(Context context)
        {
            // Stamps the current local date as zero-padded year-month-day text and drops the time;
            // fixed-width text in this order sorts like the dates, so two such values can be
            // compared as strings. No format provider is passed, so the current culture's calendar
            // is used.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(LastTimeShowCarrierStopDialog, DateTime.Now.ToString("yyyy-MM-dd")).Commit();
        }

        public static string GetLastTimeShowCarrierDialog(Context context)
        {
            // The fallback formats DateUtils.NullDate with the same pattern, so the getter returns
            // text in that pattern whether or not a value was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(LastTimeShowCarrierStopDialog, DateUtils.NullDate.ToString("yyyy-MM-dd"));
        }

        public static void SaveOmrontutorialShowedFlag(Context context)
        {
            // One-way: marks the tutorial as shown and never clears it.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(OmronTutorialShowedFlag, true).Commit();
        }

        public static bool GetOmronTutorialShowedFlag(Context context)
        {
            // Reads false until the setter has run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(OmronTutorialShowedFlag, false);
        }

        public static void SaveStoreReviewDialogShowedFlag(Context context, bool flag = true)
        {
            // Defaults to true when called without a flag; passing false resets the entry.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(StoreReviewDialogShowed, flag).Commit();
        }

        public static bool GetStoreReviewDialogShowedFlag(Context context)
        {
            // A missing key reads as not shown.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(StoreReviewDialogShowed, false);
        }

        /// <summary>
        /// エンカレッジアプリの利用有無のフラグを保存
        /// </summary>
        /// <param name="context"></param>
        public static void SaveShouldShowStoreReviewDialogFlag(Context context)
        {
            // Always writes true, with no method here to set it back.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(ShouldShowStoreReviewDialog, true).Commit();
        }

        /// <summary>
        /// エンカレッジアプリの利用有無のフラグを返却
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool GetShouldShowStoreReviewDialogFlag(Context context)
        {
            // Reads false until the setter has run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(ShouldShowStoreReviewDialog, false);
        }

        /// <summary>
        /// Lunaのバッテリー残量レベルを保存する
        /// </summary>
        /// <param name="context"></param>
        public static void SetLunaChargeStatus(Context context, string chargeStatus)
        {
            // Stores the charge status text as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(LunaChargeStatusKey, chargeStatus).Commit();
        }

        public static string GetLunaChargeStatus(Context context)
        {
            // Falls back to an empty string, so callers check for empty text rather than null.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(LunaChargeStatusKey, "");
        }


        /// <summary>
        /// Lunaのバッテリーが追加/取り消したかを保存する
        /// </summary>
        /// <param name="context"></param>
        public static void SetLunaChargeType(Context context, string chargeType)
        {
            // Stores the charge type text as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(LunaChargeTypeKey, chargeType).Commit();
        }

        public static string GetLunaChargeType(Context context)
        {
            // An empty string when nothing was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(LunaChargeTypeKey, "");
        }

        /// <summary>
        /// 前回保存した日時を保存する
        /// </summary>
        /// <param name="context"></param>
        public static void SetLunaChargeStatusLastCheckedDate(Context context, string chargeStatus)
        {
            // The parameter is named chargeStatus, but its text is stored under the
            // last-checked-date key.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(LunaChargeStatusLastCheckedDateKey, chargeStatus).Commit();
        }

        public static string GetLunaChargeStatusLastCheckedDate(Context context)
        {
            // An empty string when nothing was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(LunaChargeStatusLastCheckedDateKey, "");
        }

        /// <summary>
        /// Lunaとの連携目的の入力情報をGAから確認するためにシリアライズして保存
        /// </summary>
        /// <param name="context"></param>
        /// <param name="strs"></param>
        public static void SaveValneVikPurposeDataForGA(Context context, List<string> strs)
        {
            // The list is flattened with a comma separator: two items a and b become "a,b", and an
            // empty list becomes an empty string. An item that itself contains a comma cannot be
            // told apart from two items once joined.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(ValneVikPurposeDataForGA, string.Join(',', strs)).Commit();
        }

        public static string GetValneVikPurposeDataForGA(Context context)
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(context);
            // Returns the joined text, or an empty string when nothing was saved; splitting back
            // into a list is left to the caller.
            return pref.GetString(ValneVikPurposeDataForGA, string.Empty);
        }

        /// <summary>
        /// 月経予定日を保存する
        /// </summary>
        /// <param name="context"></param>
        public static void SaveNextMenstruation(Context context, DateTime nextMenstruation)
        {
            // Stored as DateUtils text, not ticks, so its format follows DateUtils.StringFromDate.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutString(NextMenstruation, DateUtils.StringFromDate(nextMenstruation)).Commit();
        }

        /// <summary>
        /// 月経予定日を取得する
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static DateTime GetNextMenstruation(Context context)
        {
            // The fallback is DateUtils.NullDate turned into text, so a missing entry goes through
            // the same parse step as a saved one.
            var nextMenstruation = PreferenceManager.GetDefaultSharedPreferences(context).GetString(NextMenstruation, DateUtils.StringFromDate(DateUtils.NullDate));
            // Parsing is done entirely by DateUtils.DateFromString on either the saved text or the
            // fallback.
            return DateUtils.DateFromString(nextMenstruation);
        }

        /// <summary>
        /// 平均周期を保存する
        /// </summary>
        /// <param name="context"></param>
        public static void SaveAverageCycle(Context context, int averageCycle)
        {
            // Stores the int as given; no range check is made.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(AverageCycle, averageCycle).Commit();
        }

        /// <summary>
        /// 平均周期を取得する
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static int GetAverageCycle(Context context)
        {
            // Reads 0 when nothing was saved, the same as a saved 0.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetInt(AverageCycle, 0);
        }

        /// <summary>
        /// 月経データの数を保存する
        /// </summary>
        /// <param name="context"></param>
        /// <param name="count"></param>
        public static void SaveMenstruationDataCount(Context context, int count)
        {
            // Stores the caller's count as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(MenstruationDataCount, count).Commit();
        }

        /// <summary>
        /// 月経データの数を取得する
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static int GetMenstruationDataCount(Context context)
        {
            // Reads 0 when nothing was saved.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetInt(MenstruationDataCount, 0);
        }

        /// <summary>
        /// 4段階制かどうか
        /// </summary>
        /// <param name="context"></param>
        public static void SaveFourStageType(Context context, StageRangeDto.FourStageType stageType)
        {
            // Stores the enum's int value.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutInt(FourStageType, (int)stageType).Commit();
        }

        /// <summary>
        /// 4段階制かどうか
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static StageRangeDto.FourStageType GetFourStageType(Context context)
        {
            // The int is cast back unchecked, with StageNone used when the key is missing.
            return (StageRangeDto.FourStageType)PreferenceManager.GetDefaultSharedPreferences(context).GetInt(FourStageType, (int)StageRangeDto.FourStageType.StageNone);
        }

        public static void SaveTwentyAnniversaryDialogShowed(Context context)
        {
            // One-way: writes true only.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(TwentyAnniversaryShowed, true).Commit();
        }

        public static bool GetTwentyAnniversaryDialogShowed(Context context)
        {
            // Reads false until the setter has run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(TwentyAnniversaryShowed, false);
        }

        public static void SaveAlertWindowPermissionRequestDialogShowed(Context context)
        {
            // One-way: records that the request dialog was shown.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(AlertWindowPermissionRequested, true).Commit();
        }

        public static bool GetAlertWindowPermissionRequestDialogShowed(Context context)
        {
            // Reads false until the setter has run.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(AlertWindowPermissionRequested, false);
        }

        // Unified User Auth Methods

        /// <summary>
        /// ユーザエラーフラグの保存
        /// </summary>
        /// <param name="context"></param>
        /// <param name="flag"></param>
        public static void SaveUserAuthErrorLogoutFlag(Context context, bool flag)
        {
            // Stores the caller's flag so the auth-error logout state can be set and cleared.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(UserDefaultsKey_UserAuthErrorLogoutFlag, flag).Commit();
        }

        /// <summary>
        /// ユーザエラーフラグの取得
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool GetUserAuthErrorLogoutFlag(Context context)
        {
            // A missing key reads as false.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(UserDefaultsKey_UserAuthErrorLogoutFlag, false);
        }

        /// <summary>
        /// クライアントトークン無効化フラグの保存
        /// </summary>
        public static void SaveInvalidClientTokenFlag(Context context, bool flag)
        {

            // Stores the caller's flag as given.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().PutBoolean(InvalidClientTokenFlag, flag).Commit();
        }

        /// <summary>
        /// クライアントトークン無効化フラグの取得
        /// </summary>
        public static bool GetInvalidClientTokenFlag(Context context)
        {

            // A missing key reads as false.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(InvalidClientTokenFlag, false);
        }

        /// <summary>
        /// Removes every entry in the default preferences file, including keys written with
        /// resource strings elsewhere, so afterwards each getter here returns its fallback; for
        /// example GetInitialBoot returns true again and GetClientToken returns null.
        /// </summary>
        public static void ClearSharedPreferences(Context context)
        {
            // Clear runs on a fresh editor with no other changes, so the commit leaves the file
            // empty.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Clear().Commit();
        }
    }

}
