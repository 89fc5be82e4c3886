/*
 * Shows the alarm settings screen from its preference XML under the settings theme, and tells the
 * host through OnFragmentViewCreated once the fragment's view exists, so the host can work with
 * the finished view.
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

namespace BBT.Droid
{
    public class SettingAlarmFragment : PreferenceFragment
    {
        public event EventHandler<EventArgs> OnFragmentViewCreated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AddPreferencesFromResource(Resource.Xml.settingalarms);
            Activity.SetTheme(Resource.Style.NaviSettingTheme);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The event is invoked with no null check, so a handler must be attached before the
            // view is created.
            OnFragmentViewCreated(this, EventArgs.Empty);
        }
    }

}
