/*
 * Event data holding a date, today by default, and a validity flag for its term.
 */
using System;

namespace BBT.Droid
{
    public class DateEventArgs : EventArgs
    {
        public DateTime DraftDate { get; set; }

        public bool IsValidTerm { get; set; }

        public DateEventArgs()
        {
            DraftDate = DateTime.Today;
        }
    }
}
