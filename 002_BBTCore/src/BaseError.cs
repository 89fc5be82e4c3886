/*
 * Declares an empty error type that has only a parameterless constructor.
 */
namespace BBTCore
{
    public class BaseError
    {
        public BaseError()
        {

        }
    }
}
