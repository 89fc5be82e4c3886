/*
 * Event data for a menu choice: an action that starts the next screen, a resource id, and a finish
 * flag that defaults to true.
 */
using System;

namespace BBT.Droid
{
    public class MenuEventArgs : EventArgs
    {
        public MenuEventArgs()
        {
            IsFinishNeed = true;
        }
        public Action StartActivityAction { get; set; }

        public bool IsFinishNeed { get; set; }

        public int ResourceId { get; set; }
    }
}
