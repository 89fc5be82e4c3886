/*
 * Event data pairing a status string with a date.
 */
using System;

namespace BBT.Droid
{
    public class StatusEventArgs : EventArgs
    {
        public string StatusData { get; set; }
        public  DateTime Date { get; set; }
    }
}
