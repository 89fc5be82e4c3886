/*
 * Shows an error-simulation screen where each button's view tag carries an API error code. The
 * screen displays the result ValneVikResultHandler builds for that code, or "None" for code 0.
 */
using Android.App;
using Android.OS;
using BBTCore;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace BBT.Droid
{
    [ActivityAttribute(Label = "MockAPIErrorActivity")]
    public class MockAPIErrorActivity : BaseActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.error);
        }

        /// <summary>
        /// Export lets the layout's onClick attribute reach this method by name from Java. Each
        /// button's tag must hold integer text, or int.Parse throws.
        /// </summary>
        [Export("OnClickButton")]
        public void OnClickButton(View view) 
        {
            var errorCode = int.Parse(view.Tag.ToString());
            UpdateErrorStatus(errorCode);
        }

        private void UpdateErrorStatus(int errorCode)
        {
            // Code 0 means no simulated error; any other code is turned into a result by
            // ValneVikResultHandler with a fixed description.
            if (errorCode == 0)
            {
                var textView = this.FindViewById<TextView>(Resource.Id.textViewStatus);
                textView.Text = "None";
            }
            else
            {
                // The result's ToString output is what the status text view shows.
                var result = ValneVikResultHandler.GetResult(errorCode.ToString(), "desc");
                var textView = this.FindViewById<TextView>(Resource.Id.textViewStatus);
                textView.Text = result.ToString();
            }
        }
    }
}
