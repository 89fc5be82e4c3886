/*
 * Turns the app's stored user state into Firebase Analytics user properties and logs screen views
 * and custom events against them. A single instance, created by GetInstance and holding the
 * application context, is shared by all callers. TrackPageViewByKey turns a key into a screen name
 * through the pageViewNames table and hands it to TrackingView. Both TrackingView and TrackEvent
 * first call SendUserProperties, which rebuilds the whole property list through GetUserProperties
 * and sets each entry before the event is logged, so every event carries the state read at that
 * moment. Private helpers reduce ages, month spans, cycle lengths and purpose lists to fixed label
 * strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Firebase.Analytics;

namespace BBT.Droid
{
    public class GAManager
    {
        /// <summary>
        /// Compared with the value from SharedPreferencesManager.GetDownLoadOrigin: FromHospital
        /// and Normal each get their own label, and any other value, Undefine included, gets the
        /// unselected label.
        /// </summary>
        public enum DownLoadOriginCode
        {
            Undefine = 0,
            FromHospital = 1,
            Normal = 2,
        }

        /// <summary>
        /// The shared instance, created on the first GetInstance call and kept in a static for the
        /// rest of the process.
        /// </summary>
        private static GAManager gaManager;
        /// <summary>
        /// Lock object that makes concurrent first calls to GetInstance create only one instance.
        /// </summary>
        private static readonly object lockObj = new();
        /// <summary>
        /// Application context used for Firebase, string resources, preferences and the package
        /// manager.
        /// </summary>
        private Context context;
        /// <summary>
        /// Maps a tracking key to the screen name sent as ScreenName. Activity keys come from
        /// typeof(...).Name, so renaming an activity class changes its key; the plain string keys
        /// are for menus, popups and dialogs that are not activities. A key missing from this table
        /// is silently not tracked.
        /// </summary>
        private Hashtable pageViewNames = new Hashtable()
        {
            { typeof(StartSettingActivity).Name, "ログイン確認" },
            { typeof(LunaIDLoginInLunaAppActivity).Name, "IDあり通知画面" },
            { typeof(LunaIDRegisterInLunaAppActivity).Name, "ID作成促進画面" },
            { typeof(SelectFirstMenstruationActivity).Name, "初回生理日入力（１回目）" },
            { typeof(SelectSecondMenstruationActivity).Name, "初回生理日入力（２回目）" },
            { typeof(InputCycleActivity).Name, "初回生理日入力（周期）" },
            { typeof(FirstFlowFinishActivity).Name, "初回情報登録完了" },
            { typeof(HopeStageSelectActivity).Name, "初回フロー_希望ステージの選択" },
            { typeof(HomeActivity).Name, "ホーム" },
            { typeof(NoticeActivity).Name, "お知らせ" },
            { typeof(MedicoActivity).Name, "病院受診" },
            { typeof(GraphActivity).Name, "グラフ" },
            { typeof(RecordActivity).Name, "記録" },
            { typeof(BodyActivity).Name, "今のあなたのカラダ" },
            { typeof(CommentActivity).Name, "コメント" },
            { typeof(MenstruationListActivity).Name, "生理日一覧" },
            { typeof(UtilizationActivity).Name, "ご利用ガイド" },
            { typeof(HelpActivity).Name, "お客様サポート" },
            { typeof(SettingActivity).Name, "設定" },
            { typeof(SettingInfoActivity).Name, "取得情報について" },
            { typeof(SettingAlarmActivity).Name, "基礎体温アラーム設定" },
            { typeof(PasscodeSettingActivity).Name, "パスコード設定" },
            { typeof(GraphOutPutActivity).Name, "グラフを画像保存" },
            { typeof(ValneVikProfileActivity).Name, "設定_ルナルナIDプロフィール" },
            { typeof(SettingStageActivity).Name, "設定_ステージの設定" },
            { typeof(ValneVikAboutUseActivity).Name, "チュートリアル_ルナルナID利用にあたって" },
            { typeof(ValneVikCancelLoginFlowActivity).Name, "チュートリアル_Link利用キャンセル" },
            { typeof(SettingThermoActivity).Name, "設定_基礎体温計データ転送の設定" },
            { typeof(SelectionThermometerActivity).Name, "設定_基礎体温計の選択" },
            { typeof(ThermometerInitialSettingActivity).Name, "設定_東芝体温計_初期設定" },
            { typeof(ThermometerInitialSuccessActivity).Name, "設定_東芝体温計_初期設定完了" },
            { "menu", "メニュー" },
            { "home_error_pattern1", "ホーム_エラー1ポップアップ_過去の生理日の登録不足" },
            { "home_error_pattern2", "ホーム_エラー2ポップアップ_周期不安定(15~45外/予測不可)" },
            { "home_error_pattern3", "ホーム_エラー2ポップアップ_周期不安定(24~45外/妊娠可能性の予測不可)" },
            { "home_error_pattern4", "ホーム_エラー4ポップアップ_生理日超過" },
            { "home_error_pattern5", "ホーム_エラー3ポップアップ_周期不安定(期間外)" },
            { "home_error_unexpected", "ホーム_エラー予想外" },
            { "record_bbt_error_dialog", "記録_範囲エラーダイアログ" },
            { "record_delete_editing_dialog", "記録_破棄確認ダイアログ" },
            { "thermo_setting", "設定_記録方法" },
            { "thermo_sync_toshiba", "記録_東芝体温計データ転送" },
            { "thermo_sync_terumo", "記録_テルモ体温計データ転送" },
            { "thermo_temperautre_list_toshiba", "記録_複数データ記録（東芝）" },
            { "thermo_temperautre_list_terumo", "記録_複数データ記録（テルモ）" },
        };

        /// <summary>
        /// Private, so instances are made only through GetInstance.
        /// </summary>
        private GAManager()
        {
        }

        private GAManager(Context context)
        {
            // Keeps the application context rather than the caller's, so the long-lived singleton
            // does not hold on to an activity.
            this.context = context.ApplicationContext;
        }

        /// <summary>
        /// Double-checked creation: only the context from the very first call is used, and the ctx
        /// passed on later calls is ignored.
        /// </summary>
        public static GAManager GetInstance(Context ctx)
        {
            // Fast path without locking once the instance exists.
            if (gaManager == null)
            {
                lock (lockObj)
                {
                    // Checked again inside the lock because another thread may have created the
                    // instance between the first check and taking the lock.
                    if (gaManager == null)
                    {
                        gaManager = new GAManager(ctx.ApplicationContext);
                    }
                }
            }

            return gaManager;
        }

        /// <summary>
        /// Switches Firebase Analytics collection on or off. The tracking methods below keep
        /// calling Firebase either way.
        /// </summary>
        public void SettingAppTracking(bool on)
        {
            FirebaseAnalytics.GetInstance(context).SetAnalyticsCollectionEnabled(on);
        }

        // 画面遷移トラッキング
        public void TrackPageViewByKey(string key)
        {
            // GetPageViewValue gives null for a null or unmapped key. In that case nothing is
            // sent, not even the user properties. Example: "menu" yields its menu label, which is
            // logged with screen class "menu".
            string screenName = GetPageViewValue(key);

            if (screenName != null)
            {
                // The key doubles as the screen class, so the class is either the activity type
                // name or the plain string key.
                TrackingView(screenName, key);
            }
        }

        /// <summary>
        /// Public, so a caller can log any screen name directly and bypass the pageViewNames table.
        /// </summary>
        public void TrackingView(string screenName, string screenClass)
        {
            // User properties are set before the event so that the event is attributed with the
            // current login, mode and stage state.
            SendUserProperties();

            Bundle bundle = new Bundle();
            bundle.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
            bundle.PutString(FirebaseAnalytics.Param.ScreenClass, screenClass);
            // Logged as Firebase's standard screen_view event, carrying both the screen name and
            // the screen class.
            FirebaseAnalytics.GetInstance(context).LogEvent(FirebaseAnalytics.Event.ScreenView, bundle);
        }

        // イベントトラッキング
        public void TrackEvent(string category, string action, string label,
                               int count = 1)
        {
            // The count parameter is not put into the bundle; only category, action and label are
            // sent.
            SendUserProperties();

            Bundle bundle = new Bundle();

            bundle.PutString(context.GetString(Resource.String.Category), category);
            bundle.PutString(context.GetString(Resource.String.Action), action);
            bundle.PutString(context.GetString(Resource.String.Label), label);

            FirebaseAnalytics.GetInstance(context).LogEvent(context.GetString(Resource.String.TrackEvent), bundle);
        }

        /// <summary>
        /// Sets one Firebase user property per pair, in list order. A property omitted from the
        /// list (for example an empty charge type) is not reset here and keeps whatever value was
        /// set before.
        /// </summary>
        private void SendUserProperties()
        {
            // ユーザープロパティ取得と送信
            var dic = GetUserProperties();
            foreach (var d in dic)
            {
                FirebaseAnalytics.GetInstance(context).SetUserProperty(d.Key, d.Value);
            }
        }

        private string GetPageViewValue(string key)
        {
            if (key == null) return null;
            // The Hashtable indexer gives null for a missing key, and `as string` gives null for a
            // non-string value, so both cases come back as null.
            var screenName = pageViewNames[key] as string;
            if (screenName == null)
            {
                return null;
            }

            return screenName;
        }

        /// <summary>
        /// Builds the property list fresh on each call by reading preferences, the profile objects
        /// and the package manager. Each key is a dimensionN string resource, and some entries are
        /// added only when their data exists. As a side effect it also sets or clears the Firebase
        /// user ID.
        /// </summary>
        private List<KeyValuePair<string, string>> GetUserProperties()
        {
            var dimensions = new List<KeyValuePair<string, string>>();

            // ログインの有無
            if (SharedPreferencesManager.GetClientToken(context) != null)
            {
                // Any non-null client token counts as logged in; only a null token gives the
                // non-member label.
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension12), "会員"));
            }
            else
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension12), "非会員"));
            }

            // ユーザーID
            string uid = SharedPreferencesManager.GetUid(context);
            // An empty or null uid clears the Firebase user ID with SetUserId(null), so later
            // events are not tied to an ID set earlier.
            if (!string.IsNullOrEmpty(uid))
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension4), uid));
                FirebaseAnalytics.GetInstance(context).SetUserId(uid);
            }
            else
            {
                FirebaseAnalytics.GetInstance(context).SetUserId(null);
            }

            // モード
            if (SharedPreferencesManager.GetHopeType(context) == BBTCore.ProfileDto.HopeTypeCode.BirthControl)
            {
                // Only BirthControl and DuringPregnancy have their own labels; every other hope
                // type falls through to the pregnancy-hope label.
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension3),
                                                                "避妊希望モード"));
            }
            else if (SharedPreferencesManager.GetHopeType(context) == BBTCore.ProfileDto.HopeTypeCode.DuringPregnancy)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension3),
                                                                "妊娠中モード"));
            }
            else
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension3),
                                                                "妊娠希望モード"));
            }

            // ステージ
            DateTime nextMenstruationDate = SharedPreferencesManager.GetNextMenstruation(context);
            int averageCycle = SharedPreferencesManager.GetAverageCycle(context);
            BBTCore.StageRangeDto.FourStageType fourStageType = SharedPreferencesManager.GetFourStageType(context);
            // The stage is chosen by priority: overdue first, then abnormal cycle, then the stored
            // stage type. Example: next period date yesterday gives a difference of 1 day, so it
            // is overdue whatever the cycle. A date of today gives 0 and falls through. A cycle of
            // 14 or 46 is abnormal, while 15 to 45 reaches the switch.
            if ((DateTime.Now.Date - nextMenstruationDate.Date).Days >= 1)
            {
                // 月経超過
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension2),
                                                                "生理超過"));
            }
            else if (averageCycle <= 14
                     || averageCycle >= 46)
            {
                // 周期異常
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension2),
                                                                "周期異常"));
            }
            else
            {
                // Yellow and Green share one label. Any other FourStageType value adds no stage
                // property at all.
                switch (fourStageType)
                {
                    case BBTCore.StageRangeDto.FourStageType.StageBlue:
                        dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension2),
                                                                        "月経期"));
                        break;
                    case BBTCore.StageRangeDto.FourStageType.StagePink:
                        dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension2),
                                                                        "卵胞期"));
                        break;
                    case BBTCore.StageRangeDto.FourStageType.StageYellow:
                    case BBTCore.StageRangeDto.FourStageType.StageGreen:
                        dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension2),
                                                                        "黄体期"));
                        break;
                }
            }

            // ダウンロード後の使用月数
            DateTime dt = new DateTime(SharedPreferencesManager.GetDownLoadTime(context));
            DateTime con = DateTime.Now;
            // Counts calendar-month boundaries only and ignores the day of the month. Example:
            // downloaded in November and now February of the next year gives 2 + 12 - 11 = 3. The
            // last day of one month against the first day of the next already gives 1.
            int cnt = (con.Month + ((con.Year - dt.Year) * 12)) - dt.Month;
            // The download time is stored as ticks and rebuilt with the DateTime(long) constructor
            // on the line above.
            dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension11), cnt.ToString()));

            // 課金状態
            string lunaChargeType = SharedPreferencesManager.GetLunaChargeType(context);
            // The charge type and, below, the contract status are sent only when non-empty.
            // Otherwise that property is left untouched.
            if (!string.IsNullOrEmpty(lunaChargeType))
            {
                // null or empty では取得できない項目
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension8), lunaChargeType));
            }

            // 契約状態
            string lunaChargeStatus = SharedPreferencesManager.GetLunaChargeStatus(context);
            if (!string.IsNullOrEmpty(lunaChargeStatus))
            {
                // null or empty では取得できない項目
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension15), lunaChargeStatus));
            }

            // 他アプリインストール状況
            if (isAppInstalled(Settings.GetStringConfiguration(context, "newapp_package_id")))
            {
                // Installation is tested through a launch intent for the configured package ID, so
                // a package with no launchable activity counts as not installed.
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension9), "アプリあり"));
            }
            else
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension9), "アプリなし"));
            }

            // ダウンロード元
            if (SharedPreferencesManager.GetDownLoadOrigin(context) == DownLoadOriginCode.FromHospital)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension5), "病院紹介ダウンロード者"));
            }
            else if (SharedPreferencesManager.GetDownLoadOrigin(context) == DownLoadOriginCode.Normal)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension5), "通常ダウンロード者"));
            }
            else
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension5), "未選択者"));
            }

            // ルナルナIDプロフィールデータ取得
            BBTCore.ProfileDto profile = SharedPreferencesManager.GetProfileData(context);
            BBTCore.CustomProfileDto customProfile = SharedPreferencesManager.GetCustomProfileData(context);
            // The age label is empty only when the computed age is negative, that is a birth date
            // in the future. In that case the age property is omitted.
            DateTime birthDay = BBTCore.DateUtils.DateFromString(profile.BirthDate);
            if (!string.IsNullOrEmpty(GetAgeString(birthDay)))
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension1), GetAgeString(birthDay)));
            }

            // Area code and sex are added unconditionally. A false IsFemale always gives the male
            // label.
            dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension6), profile.AreaCode));
            dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension10), profile.IsFemale ? "女性" : "男性"));

            // Default means not answered and is skipped. Any value not handled by
            // GetMaritalStatusString is still added, as an empty string.
            if (profile.MaritalStatus != BBTCore.ProfileDto.MaritalStatusType.Default)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension7), GetMaritalStatusString(profile.MaritalStatus)));
            }

            // NullDate marks an unset date. The marriage date is reported as months elapsed up to
            // now, through GetPeriodFromNowForFuture.
            if (customProfile.MarriageDate != BBTCore.DateUtils.NullDate)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension13), GetPeriodFromNowForFuture(customProfile.MarriageDate)));
            }

            if (profile.PartnerStatus != BBTCore.ProfileDto.PartnerStatusType.Default)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension14), GetPartnerStatusString(profile.PartnerStatus)));
            }

            if (customProfile.Child != BBTCore.CustomProfileDto.ChildStatusCode.Default)
            {
                // Only Yes gives the "yes" label; any other non-Default value gives "no".
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension16), customProfile.Child == BBTCore.CustomProfileDto.ChildStatusCode.Yes ? "あり" : "なし"));
            }

            // The outpatient property is always added; only YES gives the "yes" label.
            dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension17), customProfile.OutpatientStatus == BBTCore.CustomProfileDto.OutpatientStatusCode.YES ? "あり" : "なし"));

            if (customProfile.HopePregnancyStartDate != BBTCore.DateUtils.NullDate)
            {
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension19), GetPeriodFromNowForFuture(customProfile.HopePregnancyStartDate)));
            }

            if (customProfile.DesiredPregnancyTime != BBTCore.DateUtils.NullDate)
            {
                // Unlike the two dates above, the desired pregnancy time is measured forward from
                // now with GetPeriodFromNow, so a past date gets one of the "before" labels.
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension20), GetPeriodFromNow(customProfile.DesiredPregnancyTime)));
            }

            if (!string.IsNullOrEmpty(SharedPreferencesManager.GetValneVikPurposeDataForGA(context)))
            {
                // The stored purposes are a comma-separated string reduced to a single code. Split
                // does not trim, so each token must match a purpose name exactly.
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension21), GetPurposeString(SharedPreferencesManager.GetValneVikPurposeDataForGA(context).Split(',').ToList())));
            }


            // ルナルナ使用状況取得
            if (!string.IsNullOrEmpty(GetMenstruationDelayString(SharedPreferencesManager.GetNextMenstruation(context))))
            {
                // The delay label is empty unless the next period date has passed, so this
                // property is sent only when overdue.
                dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension18),
                                                                GetMenstruationDelayString(SharedPreferencesManager.GetNextMenstruation(context))));
            }

            // Uses the record count and the average cycle; see GetAverageCycleString for the
            // buckets.
            dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension22),
                                                            GetAverageCycleString(SharedPreferencesManager.GetMenstruationDataCount(context), SharedPreferencesManager.GetAverageCycle(context))));

            // Each of the three supported thermometer input types maps to its maker's label. Any
            // other input type keeps the not-linked label.
            string sta = "未連携";
            switch (SharedPreferencesManager.GetTemperatureInputType(context))
            {
                case TemperatureInputType.HT201:
                    sta = "TDK";
                    break;
                case TemperatureInputType.W525DZ:
                    sta = "テルモ";
                    break;
                case TemperatureInputType.OMRON:
                    sta = "オムロン";
                    break;
                default:
                    sta = "未連携";
                    break;
            }

            dimensions.Add(new KeyValuePair<string, string>(context.GetString(Resource.String.dimension23), sta));

            return dimensions;
        }

        private bool isAppInstalled(string appPackage)
        {
            // GetLaunchIntentForPackage returns null when the package is absent or has no launcher
            // entry.
            return context.PackageManager.GetLaunchIntentForPackage(appPackage) != null;
        }

        /// <summary>
        /// Turns a birth date into an age band: five-year bands up to 59, then 60_99, then the
        /// 100-plus label. Example: born 30 years ago with the birthday later this year, age starts
        /// at 30, drops to 29, and gives "25_29".
        /// </summary>
        private string GetAgeString(DateTime birthday)
        {
            var age = DateTime.Now.Year - birthday.Year;
            // If the birth date falls after today's date shifted back by age years, this year's
            // birthday has not come yet, so one year is taken off.
            if (birthday.Date > DateTime.Now.AddYears(-age))
            {
                age--;
            }
            // A negative age only arises from a future birth date. It returns empty so that the
            // caller omits the property.
            if (age < 0)
            {
                return string.Empty;
            }
            else if (age <= 14)
            {
                return "00_14";
            }
            else if (age <= 19)
            {
                return "15_19";
            }
            else if (age <= 24)
            {
                return "20_24";
            }
            else if (age <= 29)
            {
                return "25_29";
            }
            else if (age <= 34)
            {
                return "30_34";
            }
            else if (age <= 39)
            {
                return "35_39";
            }
            else if (age <= 44)
            {
                return "40_44";
            }
            else if (age <= 49)
            {
                return "45_49";
            }
            else if (age <= 54)
            {
                return "50_54";
            }
            else if (age <= 59)
            {
                return "55_59";
            }
            else if (age <= 99)
            {
                return "60_99";
            }
            else
            {
                return "100歳以上";
            }
        }

        /// <summary>
        /// Maps the four known marital states to labels. Any other value gives an empty string.
        /// </summary>
        private string GetMaritalStatusString(BBTCore.ProfileDto.MaritalStatusType maritalStatus)
        {
            switch (maritalStatus)
            {
                case BBTCore.ProfileDto.MaritalStatusType.Divorce:
                    return "離死別";
                case BBTCore.ProfileDto.MaritalStatusType.Engaged:
                    return "婚約中";
                case BBTCore.ProfileDto.MaritalStatusType.Wedlock:
                    return "既婚";
                case BBTCore.ProfileDto.MaritalStatusType.NonWedlock:
                    return "未婚";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Counts calendar months from the given date up to now, ignoring days. A date in a later
        /// month gives a negative count and the "not yet" label. Below 36 the result is years and
        /// months, e.g. 14 gives "1y2m". From 36 to 71 it is bucketed per year, and 72 or more
        /// gives the six-years-or-more label.
        /// </summary>
        private string GetPeriodFromNowForFuture(DateTime date)
        {
            int month = DateTime.Now.Month - date.Month + 12 * (DateTime.Now.Year - date.Year);

            if (month < 0)
            {
                return "これから";
            }
            else if (month < 36)
            {
                return (month / 12).ToString() + "y" + (month % 12).ToString() + "m";
            }
            else if (month < 48)
            {
                return "3y";
            }
            else if (month < 60)
            {
                return "4y";
            }
            else if (month < 72)
            {
                return "5y";
            }
            else
            {
                return "6y以上前";
            }
        }

        /// <summary>
        /// Maps the three known partner states to labels. Any other value gives an empty string.
        /// </summary>
        private string GetPartnerStatusString(BBTCore.ProfileDto.PartnerStatusType partnerStatusType)
        {
            switch (partnerStatusType)
            {
                case BBTCore.ProfileDto.PartnerStatusType.Have:
                    return "あり";
                case BBTCore.ProfileDto.PartnerStatusType.NoHave:
                    return "なし";
                case BBTCore.ProfileDto.PartnerStatusType.HaveSweetheart:
                    return "気になる";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Counts calendar months from now forward to the date. -12 or less gives "1ybefore", -11
        /// to -7 gives "7-11mbefore", -6 to -4 gives "4-6mbefore", and -3 to -1 gives "1-3mbefore".
        /// 0 to 35 gives years and months (5 gives "0y5m"), and 36 or more gives the
        /// three-years-or-more label.
        /// </summary>
        private string GetPeriodFromNow(DateTime date)
        {
            int month = date.Month - DateTime.Now.Month + 12 * (date.Year - DateTime.Now.Year);

            if (month <= -12)
            {
                return "1ybefore";
            }
            else if (month < -6)
            {
                return "7-11mbefore";
            }
            else if (month < -3)
            {
                return "4-6mbefore";
            }
            else if (month < 0)
            {
                return "1-3mbefore";
            }
            else if (month < 36)
            {
                return (month / 12).ToString() + "y" + (month % 12).ToString() + "m";
            }
            else
            {
                return "3y以上先";
            }
        }

        /// <summary>
        /// Encodes which of three purpose names are present as one code: singles are 1 to 3, pairs
        /// are 4 to 6, all three is 7, and none is 8. The all-three test must stay ahead of the
        /// pair tests, and the pairs ahead of the singles, or broader combinations would match a
        /// narrower code. Example: PeriodManagement plus Contraception gives "5".
        /// </summary>
        private string GetPurposeString(List<string> purposes)
        {
            bool periodManagement = purposes.Contains("PeriodManagement");
            bool physicalConditionManagement = purposes.Contains("PhysicalConditionManagement");
            bool contraception = purposes.Contains("Contraception");

            if (periodManagement && physicalConditionManagement && contraception)
            {
                return "7";
            }
            if (periodManagement && physicalConditionManagement)
            {
                return "4";
            }
            if (periodManagement && contraception)
            {
                return "5";
            }
            if (physicalConditionManagement && contraception)
            {
                return "6";
            }
            if (periodManagement)
            {
                return "1";
            }
            if (physicalConditionManagement)
            {
                return "2";
            }
            if (contraception)
            {
                return "3";
            }

            return "8";
        }

        private string GetMenstruationDelayString(DateTime nextMenstruationDate)
        {
            // Days by which today is past the next period date, counted in whole dates. 1 to 6 and
            // 7 or more get labels, while 0 or negative (not yet due) gives empty.
            int delayDays = (DateTime.Now.Date - nextMenstruationDate.Date).Days;

            if (delayDays >= 1 && delayDays <= 6)
            {
                return "6日以内";
            }
            else if (delayDays >= 7)
            {
                return "7日以上";
            }

            return string.Empty;
        }

        /// <summary>
        /// The record count is checked first, so 0 or 1 records gives a count label whatever the
        /// cycle. After that the same 15 to 45 bounds as the stage check apply. Example: 3 records
        /// with a 28-day cycle gives the 25–38 band, and 40 falls through to the 39–45 band.
        /// </summary>
        private string GetAverageCycleString(int menstruationDataCount, int averageCycle)
        {
            if (menstruationDataCount == 0)
            {
                return "0件";
            }
            else if (menstruationDataCount == 1)
            {
                return "1件";
            }
            else if (averageCycle <= 14
                     || averageCycle >= 46)
            {
                return "周期異常";
            }
            else if (averageCycle <= 19)
            {
                return "15日～19日";
            }
            else if (averageCycle <= 24)
            {
                return "20日～24日";
            }
            else if (averageCycle <= 38)
            {
                return "25日～38日";
            }

            return "39日～45日";
        }
    }
}
