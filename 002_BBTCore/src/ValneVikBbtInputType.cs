/*
 * Temperature input kinds valued 1 and 2. Zero is not defined.
 */
namespace BBTCore
{
    public enum ValneVikBbtInputType
    {
        Manual = 1,
        Device = 2
    }
}
