/*
 * Observable flag. Every assignment to IsSyncFinish, even of the same value, marks it changed and
 * notifies all registered observers.
 */
using Java.Util;

namespace BBT.Droid
{
    public class FinishSyncValneVik : Observable
    {
        bool isSyncFinish = false;
        public bool IsSyncFinish
        {
            get { return isSyncFinish; }
            set
            {
                this.isSyncFinish = value;
                SetChanged();
                NotifyObservers();
            }
        }
    }
}
