/*
 * Builds "temporary" plus a 32-digit hyphenless GUID, 41 characters in all.
 */
using System;

namespace BBTCore
{
    public class TemporaryUidCreateUtils
    {
        public static string TemporaryUidCode()
        {
            return $"{"temporary"}{Guid.NewGuid().ToString("N")}";
        }
    }
}
