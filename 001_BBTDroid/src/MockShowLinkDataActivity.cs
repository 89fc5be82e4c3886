/*
 * Debug screen that fetches menstruation records on a button tap, using ValneVikLogic built with
 * the stored client token. The records are written as numbered lines into a TextView, or "Empty"
 * is shown when the list is null or has no entries.
 */
using System;
using System.Text;
using Android.Widget;
using Android.App;
using Android.OS;

using BBTCore;

namespace BBT.Droid
{
    [Activity(Label = "MockShowLinkDataActivity")]
    public class MockShowLinkDataActivity : Activity
    {
        private ValneVikLogic valneVikLogic;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MockShowLinkData);

            // The client token is read only once here, so a token saved later is not used until
            // the activity is created again.
            valneVikLogic = new ValneVikLogic(SharedPreferencesManager.GetClientToken(this.ApplicationContext));

            var btnShowValneVikMens = FindViewById<Button>(Resource.Id.btnShowValneVikMens);
            btnShowValneVikMens.Click += ShowValneVikMensButtonClicked;
        }

        private void ShowValneVikMensButtonClicked(object sender, EventArgs args)
        {
            // NullDate is passed for both range arguments, and the result is cast to
            // ValneVikReceiveMenstruation.
            var mens = valneVikLogic.GetData<MenstruationMaster>(DateUtils.NullDate, DateUtils.NullDate) as ValneVikReceiveMenstruation;
            if (mens.MensDataList != null && mens.MensDataList.Length > 0)
            {
                var sb = new StringBuilder();
                int i = 1;
                // Each record becomes one line, numbered from 1 by the captured counter. For two
                // records where the second has no end, the text reads "1件目:start - end" and then
                // "2件目:start". The "d" format uses the current culture's short date.
                Array.ForEach(mens.MensDataList, mens =>
                {
                    sb.Append((i++).ToString() + "件目:");
                    sb.Append(mens.Start.ToString("d"));
                    // An unset end date leaves only the start date on that line.
                    if (mens.End != DateUtils.NullDate)
                    {
                        sb.Append(" - ");
                        sb.Append(mens.End.ToString("d"));
                    }
                    sb.Append("\n");
                });
                var tvShowValneVikMens = FindViewById<TextView>(Resource.Id.tvShowValneVikMens);
                tvShowValneVikMens.Text = sb.ToString();
            }
            else
            {
                var tvShowValneVikMens = FindViewById<TextView>(Resource.Id.tvShowValneVikMens);
                tvShowValneVikMens.Text = "Empty";
            }
        }
    }
}
