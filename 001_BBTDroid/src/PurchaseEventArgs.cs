/*
 * Event data that passes a purchase payload as one string.
 */
using System;

namespace BBT.Droid
{
    public class PurchaseEventArgs : EventArgs
    {

        public string AllData { get; set; }
    }
}
