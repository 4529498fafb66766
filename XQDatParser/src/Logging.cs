/*
 * Logging entry points used by the catch blocks; as shown, all three overloads discard their
 * input, and the format overload only builds the string.
 */
using System;

namespace XQDatParser
{
    internal class Logging
    {
        public static void RecordInfo(string format, params object[] args)
        {
            string content = string.Format(format, args);
        }

        public static void RecordInfo(Exception exp)
        {
        }

        public static void RecordInfo(string content)
        {
        }
    }
}
