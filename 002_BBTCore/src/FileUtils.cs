/*
 * Deletes a file, returning false for a blank path or any exception. A missing file returns true,
 * since File.Delete does not throw for it.
 */
using System;
using System.IO;

namespace BBTCore
{
    public static class FileUtils
    {
        public static bool DeleteFile(string filePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                    return false;

                File.Delete(filePath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
