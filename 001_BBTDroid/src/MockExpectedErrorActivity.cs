/*
 * Mock screen for the unexpected-error flow, showing the mock_expected_error layout and able to
 * turn an error code into a status line.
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
    [Activity(Label="MockExpectedErrorActivity")]
    public class MockExpectedErrorActivity : BaseActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.mock_expected_error);
            FindViewById<RadioGroup>(Resource.Id.radiogroup_result).CheckedChange += (sender, e) =>
            {
            };
        }

        /// <summary>
        /// Export makes this method callable by name from Java, as a layout onClick handler
        /// requires; the clicked view's Tag must hold an integer string, or Int32.Parse throws.
        /// </summary>
        [Export ("OnClickButton")]
        public void OnClickButton (View view)
        {
            var result = Int32.Parse(view.Tag.ToString());
        }

        /// <summary>
        /// Code 0 shows None; any other code becomes a ValneVikExecuteResult with the fixed
        /// description desc, shown through its ToString.
        /// </summary>
        private void UpdateErrorStatus(int errorCode)
        {
            if (errorCode == 0)
            {
                FindViewById<TextView>(Resource.Id.textView_status).Text = "None";
            }
            else
            {
            ValneVikExecuteResult executeResult = ValneVikResultHandler.GetResult(errorCode.ToString(), "desc");
            FindViewById<TextView>(Resource.Id.textView_status).Text = executeResult.ToString();
            }
        }
    }
}
