/*
 * Developer screen that shows the stored last thermo sync date and offers three resets: the date
 * itself, the flags cleared by HabituationFacade, and the thermo sync notification state kept in
 * shared preferences.
 */
using System;
using System.Threading;
using System.Net.Http;
using System.Xml.Serialization;

using Android.App;
using Android.Content;
using Android.Util;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;

using Java.Util.Concurrent.Atomic;

using BBTCore;

using Thread = System.Threading.Thread;
using Java.Interop;

namespace BBT.Droid
{
    [Activity(Label="MockLastThermoSyncDateActivity")]
    public class MockLastThermoSyncDateActivity : BaseActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.mock_last_thermo_sync_date);

            var dateText = FindViewById<TextView>(Resource.Id.lastThermoSyncDateText);
            // The stored date is shown with DateTime.ToString, so its format follows the current
            // culture.
            dateText.Text = SharedPreferencesManager.GetLastThermoSyncDate(this).ToString();

            FindViewById<Button>(Resource.Id.lastThermoDeleteDateButton).Click += (sender, e) =>
            {
                // new DateTime() is DateTime.MinValue; the text is then re-read from storage
                // rather than set directly, so it shows what was actually saved.
                SharedPreferencesManager.SaveLastThermoSyncDate(this, new DateTime());
                dateText.Text = SharedPreferencesManager.GetLastThermoSyncDate(this).ToString();
            };

            FindViewById<Button>(Resource.Id.lastThermoClearAllNotifyFlag).Click += (sender, e) =>
            {
                // A new facade over a new DAO is built on every click.
                var habituationFacade = new HabituationFacade(new ValneVikInfoDao(this.ApplicationContext));
                habituationFacade.ClearAllNotifyFlag();
            };

            FindViewById<Button>(Resource.Id.lastThermoClearNotifyFlag).Click += (sender, e) =>
            {
                // The display count returns to the none definition and the show flag is turned
                // back on, through two separate preference writes.
                SharedPreferencesManager.SaveDisplayCountNotifyThermoSyncView(this, NotifyThermoSyncDisplayDefinition.THERMO_SYNC_VIEW_DISPLAY_NONE);
                SharedPreferencesManager.SaveShowNotifyThermoSyncViewFlag(this, true);
            };
        }   
    }
}
