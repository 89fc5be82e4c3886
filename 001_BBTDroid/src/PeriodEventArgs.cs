/*
 * Holds one string with the whole period payload. Unlike the other argument classes, it does not
 * derive from EventArgs.
 */
namespace BBT.Droid
{
    public class PeriodEventArgs
    {
        public string AllData { get; set; }
    }
}
