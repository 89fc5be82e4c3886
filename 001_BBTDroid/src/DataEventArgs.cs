/*
 * Carries chart and calendar data as strings in an event. One property holds the whole payload and
 * the others hold single parts, such as memo, sex, condition, menstruation, ovulation and phase
 * periods. Every property is a settable string that starts as null, so handlers must expect
 * missing parts.
 */
using System;

namespace BBT.Droid
{
    public class DataEventArgs : EventArgs
    {
        public string AllData { get; set; }
        public string ChartData { get; set; }
        public string MemoData { get; set; }
        public string SexData { get; set; }
        public string ConditionData { get; set; }
        public string HighPregnantPeriodData { get; set; }
        public string PastMenstruationData { get; set; }
        public string PastMenstruationPeriodData { get; set; }
        public string NextMenstruationData { get; set; }
        public string NextOvulationDayData { get; set; }
        public string OvulationbackgroundData { get; set; }
        public string OvulationData { get; set; }
        public string MenstruationPeriodData { get; set; }
        public string FollicularPeriodData { get; set; }
        public string LutealPeriodData { get; set; }
        public string AfterLutealPeriodData { get; set; }
    }
}
