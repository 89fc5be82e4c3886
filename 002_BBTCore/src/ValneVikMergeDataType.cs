/*
 * Eight record kinds, implicitly valued 0 to 7 in declaration order.
 */
namespace BBTCore
{
    public enum ValneVikMergeDataType
    {
        Menstruation,
        Bbt,
        Sex,
        Condition,
        Comment,
        Temp,
        Weight,
        BloodPressure
    }
}
