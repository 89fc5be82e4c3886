/*
 * Event data with one flag telling handlers whether an error occurred.
 */
using System;

namespace BBT.Droid
{
    public class ErrorEventArgs : EventArgs
    {
        public bool IsErrorOccurred { get; set; }
    }
}
