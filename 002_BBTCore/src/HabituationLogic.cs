/*
 * Keeps one Habituation row of notification state: the last displayed day, the expected
 * menstruation and ovulation days, and two notification flags. Get creates and stores a default
 * row on first use, with NullDate dates and both flags on. Each SaveOrEditHabituation overload
 * reads the row, changes some fields and writes it back. Only the two-date overload reads through
 * Get, so the other two expect the row to exist already.
 */
using System;
namespace BBTCore
{
    public class HabituationLogic
    {
        /// <summary>
        /// Picks which flag the Boolean overload changes; any value other than menstruation changes
        /// the ovulation flag.
        /// </summary>
        public enum DisplayNotificationType { menstruation, ovulation }
        public HabituationDao dao = new HabituationDao();

        public virtual Habituation Get()
        {
            Habituation habituation = dao.Select();
            if (habituation == null)
            {
                // The default row is written at once, so later calls to dao.Select find it.
                habituation = new Habituation();
                habituation.Id = 0;
                habituation.CreatedAt = System.DateTime.Now;
                habituation.UpdatedAt = System.DateTime.Now;
                habituation.DisplayedDay = DateUtils.NullDate;
                habituation.MenstruationExpectationDay = DateUtils.NullDate;
                habituation.OvulationExpectationDay = DateUtils.NullDate;
                habituation.MenstruationNotificationFlag = true;
                habituation.OvulationNotificationFlag = true;
                dao.InsertOrReplace(habituation);
            }
            return habituation;
        }
        public virtual void SaveOrEditHabituation(DateTime displayedDay)
        {
            // Reads with dao.Select rather than Get, so it relies on an earlier Get having created
            // the row.
            Habituation habituation = dao.Select();
            habituation.DisplayedDay = displayedDay;
            dao.InsertOrReplace(habituation);
        }
        public virtual void SaveOrEditHabituation(DateTime mensturationDay, DateTime ovulationDay)
        {
            Habituation habituation = this.Get();
            // Storing new expected days clears DisplayedDay and turns both notification flags back
            // on.
            habituation.DisplayedDay = DateUtils.NullDate;
            habituation.MenstruationExpectationDay = mensturationDay;
            habituation.OvulationExpectationDay = ovulationDay;
            habituation.MenstruationNotificationFlag = true;
            habituation.OvulationNotificationFlag = true;
            dao.InsertOrReplace(habituation);
        }
        public virtual void SaveOrEditHabituation(Boolean isNotification, DisplayNotificationType type)
        {
            Habituation habituation = dao.Select();
            if (type == DisplayNotificationType.menstruation)
            {
                habituation.MenstruationNotificationFlag = isNotification;
            }
            else
            {
                habituation.OvulationNotificationFlag = isNotification;
            }
            dao.InsertOrReplace(habituation);
        }
    }
}
