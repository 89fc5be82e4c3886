using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using SYSAFEN.Droid;

namespace BBT.Droid
{
    /// <summary>
    /// The ringing BBT alarm, opened by the alarm of SettingAlarmActivity. BaseActivity.OnResume
    /// leaves the sound on for this screen only.
    /// </summary>
    [Activity(Label = "@string/setting_alarm_title", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/CustomActivityTheme")]
    public class NotifyAlarmActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.notify_alarm);

            FindViewById<TextView>(Resource.Id.notify_alarm_time).Text = SharedPreferencesManager.GetAlarmFireDate(ApplicationContext).ToShortTimeString();
            // The alarm rings every day: the next one is set as this one rings.
            SettingAlarmActivity.SetAlarm(ApplicationContext);

            var soundUri = SharedPreferencesManager.GetAlarmSoundUri(ApplicationContext);
            var player = CustomMediaPlayer.GetInstance();
            player.IsLooping = true;
            player.PlaySound(this, soundUri == null ? null : Android.Net.Uri.Parse(soundUri));

            FindViewById<Button>(Resource.Id.notify_alarm_stop).Click += (sender, e) =>
            {
                player.StopSound();
                Finish();
            };
        }
    }
}
