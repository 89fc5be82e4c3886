/*
 * Event data that passes a single survey URL string to handlers.
 */
using System;

namespace BBT.Droid
{
    public class EnqueteEventArgs : EventArgs
    {
        public string EnqueteUrl { get; set; }
    }
}
