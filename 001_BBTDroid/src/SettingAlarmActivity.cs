/*
 * Manages a daily alarm whose settings live in a preference fragment and SharedPreferencesManager.
 * When the fragment is attached, the activity subscribes to its view-created event and then wires
 * the on/off switch, the time row and the sound row. The fire time is stored as a full DateTime,
 * where zero ticks means no time has been chosen. When scheduling, only its time of day is used.
 * The static SetAlarm and CancelAlarm use one-shot AlarmManager calls that open
 * NotifyAlarmActivity. Both build the PendingIntent the same way, so a cancel matches the earlier
 * set.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Views;
using BBTCore;
using SYSAFEN.Droid;

namespace BBT.Droid
{
    /// <summary>
    /// BBT alarm settings: on/off (the switch of settingalarms stores the alarm state), the time it
    /// rings every day and its sound. When due, the alarm opens NotifyAlarmActivity.
    /// </summary>
    [Activity(Name = "bbt.droid.SettingAlarmActivity", Label = "@string/setting_alarm_title", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/CustomActivityTheme")]
    public class SettingAlarmActivity : BaseActivity
    {
        /// <summary>
        /// Request code of the alarm; 1 and 2 are the forecast alarms of CustomAlarmManager.
        /// </summary>
        private const int AlarmId = 3;

        /// <summary>
        /// Assigned in OnAttachFragment; SettingPreferences and SettingSummaries rely on it being
        /// set.
        /// </summary>
        private SettingAlarmFragment settingAlarmFragment;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.setting_alarm);

            ActionBar.SetDisplayHomeAsUpEnabled(true);
            ActionBar.SetHomeButtonEnabled(true);
        }

        /// <summary>
        /// The fragment raises OnFragmentViewCreated unchecked, so it is subscribed here, before the
        /// fragment is created.
        /// </summary>
        public override void OnAttachFragment(Fragment fragment)
        {
            base.OnAttachFragment(fragment);
            if (fragment is SettingAlarmFragment alarmFragment)
            {
                settingAlarmFragment = alarmFragment;
                alarmFragment.OnFragmentViewCreated += (sender, e) => SettingPreferences();
            }
        }

        private void SettingPreferences()
        {
            // The cast assumes the preference under this key is a SwitchPreference.
            var alarmSwitch = (SwitchPreference)settingAlarmFragment.FindPreference(GetString(Resource.String.sharedata_isalarms_state_detect_key));
            alarmSwitch.PreferenceChange += (sender, e) =>
            {
                // Turning the switch off cancels any pending alarm, while turning it on schedules
                // right away only when a time has already been saved.
                if (!(bool)e.NewValue)
                {
                    CancelAlarm(ApplicationContext);
                }
                else if (SharedPreferencesManager.GetAlarmFireDate(ApplicationContext).Ticks == 0)
                {
                    // No time chosen yet: the switch stays off until a time is picked.
                    e.Handled = false;
                    ShowTimePicker(alarmSwitch);
                }
                else
                {
                    SetAlarm(ApplicationContext);
                }
            };
            // Opened without the switch, so choosing a time here never turns the alarm on.
            settingAlarmFragment.FindPreference(GetString(Resource.String.preference_key_alarm_time)).PreferenceClick += (sender, e) => ShowTimePicker();
            settingAlarmFragment.FindPreference(GetString(Resource.String.preference_key_alarm_sound)).PreferenceClick += (sender, e) => ShowSoundDialog();
            SettingSummaries();
        }

        private void SettingSummaries()
        {
            // Ticks of zero means the default DateTime, that is, nothing saved, so the row shows
            // the unregistered text; otherwise only the time part is shown.
            var fireDate = SharedPreferencesManager.GetAlarmFireDate(ApplicationContext);
            settingAlarmFragment.FindPreference(GetString(Resource.String.preference_key_alarm_time)).Summary =
                fireDate.Ticks == 0 ? GetString(Resource.String.normal_unregist) : fireDate.ToShortTimeString();
            // A missing sound name also shows the unregistered text.
            settingAlarmFragment.FindPreference(GetString(Resource.String.preference_key_alarm_sound)).Summary =
                SharedPreferencesManager.GetAlarmSoundName(ApplicationContext) ?? GetString(Resource.String.normal_unregist);
        }

        /// <summary>
        /// alarmSwitch is passed only from the switch-on path, so it is ticked once a time is
        /// picked.
        /// </summary>
        private void ShowTimePicker(SwitchPreference alarmSwitch = null)
        {
            // With nothing saved, the default DateTime makes the picker start at 0:00.
            var fireDate = SharedPreferencesManager.GetAlarmFireDate(ApplicationContext);
            new TimePickerDialog(this, (sender, e) =>
            {
                // Stores today's date with the picked time, for example 7:30 becomes today 07:30;
                // SetAlarm later replaces the date part.
                SharedPreferencesManager.SaveAlarmFireDate(ApplicationContext, DateTime.Today.AddHours(e.HourOfDay).AddMinutes(e.Minute));
                if (alarmSwitch != null)
                {
                    alarmSwitch.Checked = true;
                }
                // Schedules only while the stored state is on, so a time change with the alarm off
                // just saves the time.
                if (SharedPreferencesManager.GetAlarmState(ApplicationContext))
                {
                    SetAlarm(ApplicationContext);
                }
                SettingSummaries();
            }, fireDate.Hour, fireDate.Minute, true).Show();
        }

        /// <summary>
        /// Lists the device's alarm sounds; a tap plays it as a settings preview, OK keeps it.
        /// </summary>
        private void ShowSoundDialog()
        {
            var ringtoneManager = new RingtoneManager(this);
            ringtoneManager.SetType(RingtoneType.Alarm);
            var cursor = ringtoneManager.Cursor;
            // Sized from the cursor count and filled in cursor order, so index i matches the
            // position passed to GetRingtoneUri.
            var names = new string[cursor.Count];
            for (int i = 0; cursor.MoveToNext(); i++)
            {
                names[i] = cursor.GetString(RingtoneManager.TitleColumnIndex);
            }

            var player = CustomMediaPlayer.GetInstance();
            player.IsLooping = false;
            // -1 means nothing was tapped, and OK then saves nothing.
            int selected = -1;
            new AlertDialog.Builder(this)
                .SetCancelable(false)
                .SetSingleChoiceItems(names, -1, (sender, e) =>
                {
                    selected = e.Which;
                    // Each tap previews the tapped sound and replaces the pending choice.
                    player.PlaySound(this, ringtoneManager.GetRingtoneUri(selected), true);
                })
                .SetPositiveButton(Resource.String.ok, (sender, e) =>
                {
                    // The dialog is not cancelable, so one of the two buttons always closes it,
                    // and both stop the preview.
                    player.StopSound();
                    if (selected >= 0)
                    {
                        SharedPreferencesManager.SaveAlarmSoundName(ApplicationContext, names[selected]);
                        SharedPreferencesManager.SaveAlarmSoundUri(ApplicationContext, ringtoneManager.GetRingtoneUri(selected).ToString());
                        SettingSummaries();
                    }
                })
                .SetNegativeButton(Resource.String.cancel, (sender, e) => player.StopSound())
                .Create().Show();
        }

        /// <summary>
        /// Sets the alarm at the next coming saved time of day and saves that as the fire date.
        /// </summary>
        public static void SetAlarm(Context context)
        {
            // Today's date plus the saved time of day, pushed to tomorrow when that moment is not
            // later than now. With 07:00 saved, at 08:15 the alarm is set for tomorrow 07:00, and
            // at 06:00 for today 07:00.
            var fireDate = DateTime.Today.Add(SharedPreferencesManager.GetAlarmFireDate(context).TimeOfDay);
            if (fireDate <= DateTime.Now)
            {
                fireDate = fireDate.AddDays(1);
            }
            // Saves the real next fire date so the summary and later scheduling use it.
            SharedPreferencesManager.SaveAlarmFireDate(context, fireDate);

            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            // A one-shot RTC wakeup given in milliseconds since 1970, so each ring needs a new
            // SetAlarm call to fire again.
            alarmManager.Set(AlarmType.RtcWakeup, DateUtils.GetTimeMilisecondsFrom1970(fireDate), CreatePendingIntent(context));
        }

        public static void CancelAlarm(Context context)
        {
            var alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
            // Cancel finds the alarm by an equal PendingIntent, which needs the same request code
            // and target activity as in SetAlarm.
            alarmManager.Cancel(CreatePendingIntent(context));
        }

        private static PendingIntent CreatePendingIntent(Context context)
        {
            var intent = new Intent(context, typeof(NotifyAlarmActivity));
            // UpdateCurrent keeps a single PendingIntent for this request code, and Immutable
            // stops its intent from being changed by whoever fires it.
            return PendingIntent.GetActivity(context, AlarmId, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        }

        /// <summary>
        /// Home closes the screen; other items go to the base handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
