/*
 * Exposes a set of methods to the page's JavaScript under the names in their Export attributes,
 * each forwarding to a C# event. Getter methods create an args object, raise the event so that the
 * subscriber can fill it, and return the filled field, with dates formatted through DateUtils.
 * Notification methods raise their event with null args. When nothing is subscribed, getters
 * return null and notifications do nothing. Android calls JavaScript interface methods on a
 * WebView background thread, and the events are raised synchronously there.
 */
using System;
using Android.Graphics;
using Android.Webkit;
using BBTCore;
using Java.Interop;
using Java.Lang;

namespace BBT.Droid
{
    /// <summary>
    /// Derives from Java.Lang.Object so that a Java peer exists for the WebView's JavaScript bridge
    /// to call.
    /// </summary>
    public class JSBridge : Java.Lang.Object
    {
        public event EventHandler<DateEventArgs> OnScroll;

        public event EventHandler<DataEventArgs> OnLoadData;

        public event EventHandler<PeriodEventArgs> OnLoadPeriodData;

        public event EventHandler<StatusEventArgs> OnLoadStatusData;

        public event EventHandler<DateEventArgs> GetCurrentDay;

        public event EventHandler<EventArgs> TouchOpen;

        public event EventHandler<EventArgs> TouchClose;

        public event EventHandler<EventArgs> ClickInsert;

        public event EventHandler<EventArgs> ClickUpdate;

        public event EventHandler<EventArgs> ClickDelete;

        public event EventHandler<DateEventArgs> GetGraphOutPutMinDay;

        public event EventHandler<PurchaseEventArgs> GetPurchaseFlag;

        /// <summary>
        /// The Export name is what JavaScript calls. JavascriptInterface is what makes the method
        /// reachable from the page.
        /// </summary>
        [Export("getCurrentDate")]
        [JavascriptInterface]
        public string GetCurrentDate()
        {
            // With no subscriber the script receives null instead of a date string.
            if (GetCurrentDay == null) return null;

            var args = new DateEventArgs();
            GetCurrentDay(this, args);
            // Whatever DraftDate the handler leaves in the args, including the default value if it
            // sets none, is formatted and returned.
            return DateUtils.StringFromDate(args.DraftDate);
        }

        [Export("updateDateBarFromScroll")]
        [JavascriptInterface]
        public void UpdateDateBarFromScroll(Java.Lang.String date)
        {
            if (OnScroll == null) return;
            var args = new DateEventArgs();
            // The date arrives as a Java string. The null-conditional ToString passes a null from
            // the script through as null.
            args.DraftDate = DateUtils.DateFromString(date?.ToString());
            OnScroll(this, args);
        }

        [Export("getGraphData")]
        [JavascriptInterface]
        public string GetGraphData()
        {
            if (OnLoadData == null) return null;

            var args = new DataEventArgs();
            OnLoadData(this, args);
            // The handler's AllData string is returned unchanged; its format is agreed between the
            // handler and the page script.
            return args.AllData;
        }

        [Export("getPeriodData")]
        [JavascriptInterface]
        public string GetPeriodData()
        {
            if (OnLoadPeriodData == null) return null;

            var args = new PeriodEventArgs();
            OnLoadPeriodData(this, args);
            return args.AllData;
        }

        [Export("getStatusData")]
        [JavascriptInterface]
        public string GetStatusData(Java.Lang.String date)
        {
            if (OnLoadStatusData == null) return null;

            var args = new StatusEventArgs();
            // The requested date is parsed before the event, so the handler reads args.Date and
            // writes StatusData.
            args.Date = DateUtils.DateFromString(date?.ToString());
            OnLoadStatusData(this, args);
            return args.StatusData;
        }

        [Export("onTouchOpen")]
        [JavascriptInterface]
        public void OnTouchOpen()
        {
            if (TouchOpen == null) return;
            // The args are null, so TouchOpen handlers must not read the EventArgs parameter; the
            // same holds for the other notifications.
            TouchOpen(this, null);
        }

        [Export("onTouchClose")]
        [JavascriptInterface]
        public void OnTouchClose()
        {
            if (TouchClose == null) return;
            TouchClose(this, null);
        }

        [Export("onClickInsert")]
        [JavascriptInterface]
        public void OnClickInsert()
        {
            if (ClickInsert == null) return;
            ClickInsert(this, null);
        }

        [Export("onClickUpdate")]
        [JavascriptInterface]
        public void OnClickUpadte()
        {
            if (ClickUpdate == null) return;
            ClickUpdate(this, null);
        }

        [Export("onClickDelete")]
        [JavascriptInterface]
        public void OnClickDelete()
        {
            if (ClickDelete == null) return;
            ClickDelete(this, null);
        }

        [Export("getGraphOutPutMinDate")]
        [JavascriptInterface]
        public string GetGraphOutPutMinDate()
        {
            if (GetGraphOutPutMinDay == null) return null;

            var args = new DateEventArgs();
            GetGraphOutPutMinDay(this, args);
            // Same pattern as GetCurrentDate, but the date is supplied by the GetGraphOutPutMinDay
            // subscriber.
            return DateUtils.StringFromDate(args.DraftDate);
        }

        /// <summary>
        /// Exposed to the script as getPurchasedFlags; the string comes from the GetPurchaseFlag
        /// handler's AllData.
        /// </summary>
        [Export("getPurchasedFlags")]
        [JavascriptInterface]
        public string GetDroidPurchase()
        {
            if (GetPurchaseFlag == null) return null;

            var args = new PurchaseEventArgs();
            GetPurchaseFlag(this, args);
            return args.AllData;
        }

    }
}
