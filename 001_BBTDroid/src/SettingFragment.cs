/*
 * Builds the main settings screen from its preference XML, then reshapes parts of it in code
 * according to whether a client token is stored, that is, whether the user is logged in. OnCreate
 * runs SettingPreferences, which wires the two notification switches, swaps the data area between
 * the logged-out sign-in entries and the logged-in account category, fills the alarm, passcode and
 * thermometer summaries, and adds or removes the stage entry; SharedListClick then sets the
 * link-list path. Each builder looks its keys up first, creating only entries that are missing and
 * removing only ones it finds.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Security;
using Android.Views;
using Android.Widget;
using BBTCore;
using Android.Content;
using Android.Content.PM;
using Android.Preferences;
using Java.IO;
using Object = Java.Lang.Object;
using Preference = Android.Preferences.Preference;
using Android.Runtime;
using AlertDialog = Android.App.AlertDialog;
using System.Text;

namespace BBT.Droid
{
    [System.Obsolete]
    public class SettingFragment : PreferenceFragment
    {
        /// <summary>
        /// Child group of the data category, found by its data-item key in SettingDataPreference;
        /// RemoveDataPreferences takes the device-status entry out of this group.
        /// </summary>
        public PreferenceGroup datasGroup;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AddPreferencesFromResource(Resource.Xml.settingmenu);
            Activity.SetTheme(Resource.Style.NaviSettingTheme);

            // SettingPreferences runs first so that the link-list entry, which
            // SettingDataPreference may add in code, already exists when SharedListClick looks it
            // up by key.
            SettingPreferences();
            SharedListClick();
        }

        /// <summary>
        /// Finds the link-list entry anywhere in the screen and puts the configured link-list URL
        /// into its Intent under "path"; the entries built in AddValneVikPreference and
        /// AddDataPreferences already carry the same extra from the same configuration value, so
        /// this sets it again.
        /// </summary>
        public void SharedListClick()
        {
            var linkListPreference = PreferenceManager.FindPreference(GetString(Resource.String.preference_key_link_list));
            var linkListUrl = Settings.GetStringConfiguration(Activity, "valneVik_link_list");
            linkListPreference.Intent.PutExtra("path", linkListUrl);
        }

        public void SettingPreferences()
        {
            SettingNotificationPreference();
            SettingDataPreference();
            SettingAlermPreference();
            SettingThermoPreference();
            SettingHomeModePreference();
        }

        private void SettingNotificationPreference()
        {
            // 生理予定日通知
            var menstruationNotification =
                (SwitchPreference)FindPreference(
                    GetString(Resource.String.preference_key_setting_notification_menstruation));
            // A switch change both schedules the OS alarm and stores the date. Turning it
            // off stores DateUtils.NullDate, so both stay in step.
            menstruationNotification.PreferenceChange += (sender, e) =>
            {
                // NewValue is the switch's state after the tap, boxed as bool, so true means the
                // notice was just turned on.
                if ((bool)e.NewValue)
                {
                    GAManager.GetInstance(Activity.ApplicationContext).TrackEvent(
                        "設定", "クリック", "設定_生理予定日通知on", 1);

                    // 生理予定日のアラームを生成する
                    var dto = new NotificatoinFacade(new ValneVikInfoDao(Activity.ApplicationContext))
                        .GetExpectedData();
                    // The alarm and the saved date both use dto.NextMenstruation, recomputed from
                    // stored data at toggle time, so they name the same day; the alarm is keyed by
                    // MenstruationAlarmId, the same id CancelAlarm uses in the off branch.
                    CustomAlarmManager.SetAlarm(Activity.ApplicationContext, CustomAlarmManager.MenstruationAlarmId, dto.NextMenstruation);
                    SharedPreferencesManager.SaveMenstruationNotificationDate(Activity.ApplicationContext, dto.NextMenstruation);
                }
                else
                {
                    GAManager.GetInstance(Activity.ApplicationContext).TrackEvent(
                        "設定", "クリック", "設定_生理予定日通知off", 1);

                    // 生理予定日のアラームを停止する
                    CustomAlarmManager.CancelAlarm(Activity.ApplicationContext, CustomAlarmManager.MenstruationAlarmId);
                    SharedPreferencesManager.SaveMenstruationNotificationDate(Activity.ApplicationContext, DateUtils.NullDate);
                }
            };

            // 排卵予想日通知
            var ovulationNotification =
                (SwitchPreference)
                    PreferenceManager.FindPreference(
                        GetString(Resource.String.preference_key_setting_notification_ovulation));
            // Same flow as the menstruation switch, keyed by OvulationAlarmId and
            // dto.NextOvulation; the two alarms use separate ids, so turning one off leaves the
            // other scheduled.
            ovulationNotification.PreferenceChange += (sender, e) =>
            {
                if ((bool)e.NewValue)
                {
                    GAManager.GetInstance(Activity.ApplicationContext).TrackEvent(
                       "設定", "クリック", "設定_排卵予定日通知on", 1);

                    // 排卵予定日のアラームを生成する
                    var dto = new NotificatoinFacade(new ValneVikInfoDao(Activity.ApplicationContext))
                        .GetExpectedData();
                    CustomAlarmManager.SetAlarm(Activity.ApplicationContext, CustomAlarmManager.OvulationAlarmId, dto.NextOvulation);
                    SharedPreferencesManager.SaveOvulationNotificationDate(Activity.ApplicationContext, dto.NextOvulation);
                }
                else
                {
                    GAManager.GetInstance(Activity.ApplicationContext).TrackEvent(
                       "設定", "クリック", "設定_排卵予定日通知off", 1);

                    // 排卵予定日のアラームを停止する
                    CustomAlarmManager.CancelAlarm(Activity.ApplicationContext, CustomAlarmManager.OvulationAlarmId);
                    SharedPreferencesManager.SaveOvulationNotificationDate(Activity.ApplicationContext, DateUtils.NullDate);
                }
            };
        }

        /// <summary>
        /// Chooses the data-area layout by login state: with no client token it shows the device
        /// category with the sign-in entries; otherwise it shows the account category built by
        /// AddValneVikPreference, and when that category is already there it only refreshes the
        /// stage summary.
        /// </summary>
        private void SettingDataPreference()
        {
            var dataGroup =
                (PreferenceGroup) PreferenceManager.FindPreference(GetString(Resource.String.preference_key_data));

            datasGroup = (PreferenceGroup) dataGroup.FindPreference(base.GetString(Resource.String.preference_key_data_item));

            //端末状態取得
            var settinggroup = (PreferenceGroup)dataGroup.FindPreference(GetString(Resource.String.preference_key_device_item));
            // The account category is found by the ValneVik key, and whether it is present decides
            // whether the logged-in branch builds it or only refreshes it.
            var valnevikgroup = (PreferenceGroup)dataGroup.FindPreference(GetString(Resource.String.preference_key_valnevik_item));

            //ログイン以前
            if (SharedPreferencesManager.GetClientToken(Activity) == null)
            {
                // When logged out, the account category is removed if present, so it never shows
                // beside the sign-in entries.
                if (valnevikgroup != null)
                {
                    dataGroup.RemovePreference(valnevikgroup);
                }
                if (settinggroup == null)
                {
                    //ログイン ～ 登録後処理
                    settinggroup = new PreferenceCategory(Activity);
                    // Key and title both come from the device-item string, so the lookup by that
                    // key above finds this category again; Order 2 matches the account category,
                    // so either one takes the same slot in the data area.
                    settinggroup.Key = GetString(Resource.String.preference_key_device_item);
                    settinggroup.Title = GetString(Resource.String.preference_key_device_item);
                    settinggroup.Order = 2;
                    // The category joins dataGroup before AddDataPreferences fills it, because
                    // android.preference attaches each added child through its group's preference
                    // manager, which a category has only once it is in the hierarchy.
                    dataGroup.AddPreference(settinggroup);
                }
                AddDataPreferences(settinggroup);
            }
            else
            {
                //ログイン以降
                if (valnevikgroup == null)
                {
                    //設定画面生成
                    AddValneVikPreference(dataGroup);
                    // settinggroup can be null here.
                    if (settinggroup != null)
                        RemoveDataPreferences(settinggroup);

                    // The device category is removed after being emptied, so the logged-in screen
                    // shows the account category in its place.
                    if (settinggroup != null)
                    {
                        dataGroup.RemovePreference(settinggroup);
                    }
                }
                else
                {
                    // The account category already exists, so only the stage summary is rewritten,
                    // since the stored stage may have changed after the category was built.
                    RefreshHomeModePreference();
                }
            }
        }

        //妊娠希望ステージ表示更新
        private void RefreshHomeModePreference()
        {
            // Looks up the logged-in stage entry by the hope-type key, not the stage group's aific
            // key, and rewrites its summary from the stored stage; if no such entry exists,
            // nothing changes.
            var preferenceScreen = (PreferenceScreen)PreferenceManager.FindPreference(GetString(Resource.String.preference_key_hope_type));
            if (preferenceScreen != null)
            {
                var strHopeTypeCode = GetHopeTypeStrByHopeTypeCode(SharedPreferencesManager.GetHopeType(Activity.ApplicationContext));
                preferenceScreen.Summary = strHopeTypeCode;
            }
        }

        /// <summary>
        /// Builds the logged-in account entries. The category key is the ValneVik key, so a later
        /// SettingDataPreference finds it and takes the refresh path.
        /// </summary>
        private void AddValneVikPreference(PreferenceGroup parent)
        {
            //プロフィール情報
            var profilePrefs = PreferenceManager.CreatePreferenceScreen(Activity);
            // Each entry uses its title string as its key, so one resource string both labels the
            // row and lets FindPreference locate it.
            profilePrefs.Title = GetString(Resource.String.valnevik_category_profile_edit);
            profilePrefs.Key = GetString(Resource.String.valnevik_category_profile_edit);
            profilePrefs.Intent = new Intent(Activity, typeof(ProfileActivity));

            //クーポン確認
            var couponPrefs = PreferenceManager.CreatePreferenceScreen(Activity);
            couponPrefs.Title = GetString(Resource.String.valnevik_category_coupon_list);
            couponPrefs.Key = GetString(Resource.String.valnevik_category_coupon_list);
            couponPrefs.Intent = new Intent(Activity, typeof(ChargeStatusWebViewActivity));

            //妊娠希望ステージ
            PreferenceScreen hopePrefs = PreferenceManager.CreatePreferenceScreen(Activity);
            hopePrefs.Title = GetString(Resource.String.preference_key_hope_type);
            hopePrefs.Key = GetString(Resource.String.preference_key_hope_type);
            string StrHopeTypeCode = GetHopeTypeStrByHopeTypeCode(SharedPreferencesManager.GetHopeType(Activity.ApplicationContext));
            // The summary shows the stored stage's label, with unknown codes falling back to the
            // pregnancy-hope label; RefreshHomeModePreference later rewrites it under the same
            // key.
            hopePrefs.Summary = StrHopeTypeCode;
            hopePrefs.Intent = new Intent(Activity, typeof(SettingStageActivity));

            //ルナID管理画面
            var idPrefs = PreferenceManager.CreatePreferenceScreen(Activity);
            idPrefs.Title = GetString(Resource.String.preference_key_manager_id);
            idPrefs.Key = GetString(Resource.String.preference_key_manager_id);
            idPrefs.Intent = new Intent(Activity, typeof(LunaIdManagerActivity));
            // パス設定
            string valnevikIdManagerUrl = Settings.GetStringConfiguration(Activity, "valnevik_lunaid_manager_url");
            idPrefs.Intent.PutExtra("path", valnevikIdManagerUrl);

            //ルナID退会
            var logoutPrefs = PreferenceManager.CreatePreferenceScreen(Activity);
            logoutPrefs.Title = GetString(Resource.String.preference_key_logout_by_luna_id);
            logoutPrefs.Key = GetString(Resource.String.preference_key_logout_by_luna_id);
            logoutPrefs.Intent = new Intent(Activity, typeof(LunaIDLogoutActivity));

            //外部リンク
            var linklistPrefs = PreferenceManager.CreatePreferenceScreen(Activity);
            linklistPrefs.Title = GetString(Resource.String.preference_key_link_list);
            linklistPrefs.Key = GetString(Resource.String.preference_key_link_list);
            linklistPrefs.Intent = new Intent(Activity, typeof(ValneVikWebViewActivity));
            //紐付けリンク設定
            var linkListUrl = Settings.GetStringConfiguration(Activity, "valneVik_link_list");
            // パス設定
            linklistPrefs.Intent.PutExtra("path", linkListUrl);

            //端末接続(全体)
            var dataGroup = new PreferenceCategory(Activity);
            // Keyed with the ValneVik item key but titled with the device-item string, so users
            // see the same heading as the logged-out category while key lookups tell the two
            // apart.
            dataGroup.Key = (GetString(Resource.String.preference_key_valnevik_item));
            dataGroup.Title = GetString(Resource.String.preference_key_device_item);
            dataGroup.Order = 2;

            //端末接続(詳細)
            var dataCheckStatus = PreferenceManager.CreatePreferenceScreen(Activity);
            // Drawn through its own layout and disabled, so the row shows device status but does
            // not respond to taps.
            dataCheckStatus.LayoutResource = Resource.Layout.web_device_status;
            dataCheckStatus.Enabled = false;
            dataCheckStatus.Key = (GetString(Resource.String.preference_key_device_status));

            // Attached to parent before any child is added, for the same hierarchy reason as the
            // logged-out category.
            parent.AddPreference(dataGroup);

            // The children get no explicit Order, so they appear in the order added here, because
            // a PreferenceGroup orders by insertion by default; when the logout row is added, it
            // sits between ID management and the link list.
            dataGroup.AddPreference(profilePrefs);
            dataGroup.AddPreference(couponPrefs);
            dataGroup.AddPreference(hopePrefs);
            dataGroup.AddPreference(idPrefs);

            if (SharedPreferencesManager.GetIsCarrierIdFlag(Activity.ApplicationContext)
                != BbtApplication.ProviderTypeReceive.CarrierTypeId)
            {
                //利用者指定のキャリアの場合ルナID退会の導線を非表示にする
                dataGroup.AddPreference(logoutPrefs);
            }

            dataGroup.AddPreference(linklistPrefs);
            dataGroup.AddPreference(dataCheckStatus);
        }

        /// <summary>
        /// Looks up the four logged-out entries in the given group and removes the login, agree and
        /// link entries that are present; null results are skipped.
        /// </summary>
        private void RemoveDataPreferences(PreferenceGroup dataGroup)
        {
            var login = dataGroup.FindPreference(GetString(Resource.String.preference_key_login));
            var agree = dataGroup.FindPreference(GetString(Resource.String.preference_key_agree));
            var link = dataGroup.FindPreference(GetString(Resource.String.preference_key_link_list));
            var status = dataGroup.FindPreference(GetString(Resource.String.preference_key_device_status));

            if (login != null)
                dataGroup.RemovePreference(login);

            if (agree != null)
                dataGroup.RemovePreference(agree);

            if (link != null)
                dataGroup.RemovePreference(link);

            if (status != null)
                datasGroup.RemovePreference(status);
        }
        /// <summary>
        /// Creates only those of the four logged-out entries that the group lacks, with fixed
        /// Orders 0 to 3 so that login, agree, link list and device status keep that sequence.
        /// Example: if only the link entry exists, login (0), agree (1) and status (3) are added
        /// around its slot 2.
        /// </summary>
        private void AddDataPreferences(PreferenceGroup dataGroup)
        {
            var login = dataGroup.FindPreference(GetString(Resource.String.preference_key_login));
            var agree = dataGroup.FindPreference(GetString(Resource.String.preference_key_agree));
            var link = dataGroup.FindPreference(GetString(Resource.String.preference_key_link_list));
            var status = dataGroup.FindPreference(GetString(Resource.String.preference_key_device_status));

            if (login == null)
            {
                login = PreferenceManager.CreatePreferenceScreen(Activity);
                login.Title = GetString(Resource.String.preference_key_login);
                login.Key = GetString(Resource.String.preference_key_login);
                login.Intent = new Intent(Activity, typeof(LunaIDRegisterActivity));
                login.Order = 0;

                dataGroup.AddPreference(login);
            }

            if (agree == null)
            {
                agree = PreferenceManager.CreatePreferenceScreen(Activity);
                agree.Title = GetString(Resource.String.preference_key_agree);
                agree.Key = GetString(Resource.String.preference_key_agree);
                agree.Intent = new Intent(Activity, typeof(LunaIDLoginActivity));
                agree.Order = 1;

                dataGroup.AddPreference(agree);
            }

            if (link == null)
            {
                link = PreferenceManager.CreatePreferenceScreen(Activity);
                link.Title = GetString(Resource.String.preference_key_link_list);
                link.Key = GetString(Resource.String.preference_key_link_list);
                link.Intent = new Intent(Activity, typeof(ValneVikWebViewActivity));

                //紐付けリンク設定
                var linkListUrl = Settings.GetStringConfiguration(Activity, "valneVik_link_list");
                link.Intent.PutExtra("path", linkListUrl);

                link.Order = 2;

                dataGroup.AddPreference(link);
            }

            if (status == null)
            {
                status = PreferenceManager.CreatePreferenceScreen(Activity);
                status.LayoutResource = Resource.Layout.web_device_status;
                status.Enabled = false;
                status.Key = GetString(Resource.String.preference_key_device_status);
                status.Order = 3;

                dataGroup.AddPreference(status);
            }
        }

        /// <summary>
        /// Fills the summaries of two fixed entries. The alarm entry shows the fire time only while
        /// the stored alarm state is on, and the unregistered text otherwise. The passcode entry's
        /// text depends on whether an encrypted passcode is stored.
        /// </summary>
        private void SettingAlermPreference()
        {
            var alarmClockPreference = (PreferenceScreen)PreferenceManager.FindPreference(GetString(Resource.String.preference_key_setting_alarm_clock));
            var alarmSummary = GetString(Resource.String.normal_unregist);
            if (SharedPreferencesManager.GetAlarmState(Activity.ApplicationContext))
            {
                var alarmDate = SharedPreferencesManager.GetAlarmFireDate(Activity.ApplicationContext);
                // ToShortTimeString follows the current culture's short time pattern, so under
                // ja-JP a fire date at 6:30 in the morning shows as "6:30" with the date dropped.
                alarmSummary = alarmDate.ToShortTimeString();
            }
            alarmClockPreference.Summary = alarmSummary;

            //パスコード
            var passcodePreference = (PreferenceScreen)PreferenceManager.FindPreference(GetString(Resource.String.preference_key_setting_passcode));
            var passcode = SharedPreferencesManager.GetEncryptedPasscode(Activity.ApplicationContext);
            // Only a null result counts as no passcode; any stored value selects the operation
            // text.
            var passcodeSummary = passcode != null ? GetString(Resource.String.passcode_opration) : GetString(Resource.String.passcode_tap);
            passcodePreference.Summary = passcodeSummary;
        }

        /// <summary>
        /// Maps the stored thermometer type to a summary; any type other than the three listed
        /// shows the unselected text.
        /// </summary>
        private void SettingThermoPreference()
        {
            var thermoDevicePreference = (PreferenceScreen)PreferenceManager.FindPreference(GetString(Resource.String.preference_key_thermo_device));
            var deviceType = SharedPreferencesManager.GetTemperatureInputType(Activity);

            if (deviceType == TemperatureInputType.HT201)
            {
                thermoDevicePreference.Summary = GetString(Resource.String.preference_ht201_device);   // HT-201
            }
            else if (deviceType == TemperatureInputType.W525DZ)
            {
                thermoDevicePreference.Summary = GetString(Resource.String.preference_w525dz_device);   // W525DZ
            }
            else if (deviceType == TemperatureInputType.OMRON)
            {
                thermoDevicePreference.Summary = GetString(Resource.String.settinomron_HT20);           // OMRON
            }
            else
            {
                thermoDevicePreference.Summary = GetString(Resource.String.preference_deviceNo_unselect);     // 登録なし
            }

            thermoDevicePreference.PreferenceClick += (sender, e) =>
            {
                // Handled = false leaves the click unconsumed, so the preference's default
                // handling, such as starting its Intent, still runs after the tracking event.
                e.Handled = false;

                GAManager.GetInstance(Activity).TrackEvent(
                    "設定", "クリック", "設定_基礎体温計データ転送の設定", 1);
            };
        }

        /// <summary>
        /// The stage group's entry is built in code only when missing, at Order 0 so it heads the
        /// group; if the entry already exists, only its summary is updated from the stored stage.
        /// </summary>
        private void SettingHomeModePreference()
        {
            var dataGroup =
                (PreferenceGroup)PreferenceManager.FindPreference(GetString(Resource.String.preference_key_stage_item));

            var hopePrefs = (PreferenceScreen)dataGroup.FindPreference(GetString(Resource.String.preference_key_hope_type_aific));

            // The stage entry in this group is for logged-out users only. When logged in, the
            // stage is shown inside the ValneVik group instead.
            if (SharedPreferencesManager.GetClientToken(Activity) != null)
            {
                if (hopePrefs != null)
                {
                    dataGroup.RemovePreference(hopePrefs);
                }
            }
            else
            {
                string strHopeTypeCode = GetHopeTypeStrByHopeTypeCode(SharedPreferencesManager.GetHopeType(Activity.ApplicationContext));
                if (hopePrefs == null)
                {
                    hopePrefs = PreferenceManager.CreatePreferenceScreen(Activity);
                    hopePrefs.Title = GetString(Resource.String.preference_key_hope_type_aific);
                    // Uses the aific key, distinct from the logged-in hope-type key, so
                    // RefreshHomeModePreference never finds this entry.
                    hopePrefs.Key = GetString(Resource.String.preference_key_hope_type_aific);
                    hopePrefs.Summary = strHopeTypeCode;
                    //妊娠希望・継続・タイミング確認
                    hopePrefs.Intent = new Intent(Activity, typeof(SettingStageActivity));
                    hopePrefs.Order = 0;

                    dataGroup.AddPreference(hopePrefs);
                }
                else
                {
                    hopePrefs.Summary = strHopeTypeCode;
                }
            }
        }

        /// <summary>
        /// Maps a stage code to its fixed display label. Pregnancy and any unlisted code share one
        /// label, so an unrecognised stored value shows as the pregnancy-hope stage.
        /// </summary>
        private string GetHopeTypeStrByHopeTypeCode(ProfileDto.HopeTypeCode hopeTypeCode)
        {
            switch (hopeTypeCode)
            {
                case ProfileDto.HopeTypeCode.BirthControl:
                    return "一般ステージ";
                case ProfileDto.HopeTypeCode.Pregnancy:
                    return "妊娠希望ステージ";
                case ProfileDto.HopeTypeCode.DuringPregnancy:
                    return "妊娠中ステージ";
                default:
                    return "妊娠希望ステージ";
            }
        }
    }
}
