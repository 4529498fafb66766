/*
 * Shares a single TraceSource named after the library. It emits information-level messages:
 * formatted text when a condition holds, or a multi-line dump of an exception.
 */
using System.Diagnostics;

namespace Quavito.Hematology.Utility
{
    internal class Logging
    {
        #region trace
        private static TraceSource source =
            new TraceSource("Quavito.Hematology.Utility");

        public static TraceSource Source
        {
            get { return source; }
        }

        public static void TraceIf(bool condition, string format, params object[] objects)
        {
            // The message is formatted only when the condition is true, so a false call costs
            // nothing beyond its argument array.
            if (condition)
            {
                string message = string.Format(format, objects);
                source.TraceInformation(message);
            }
        }

        public static void Trace(System.Exception ex)
        {
            // A null exception writes nothing.
            if (ex == null)
                return;
            var sb = new System.Text.StringBuilder();

            // Writes, on separate lines, the exception type, message, source, stack trace and
            // inner exception text. An absent inner exception leaves an empty line.
            sb.AppendLine(ex.GetType().ToString());
            sb.AppendLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Message:{0}", ex.Message));
            sb.AppendLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Source:{0}", ex.Source));
            sb.AppendLine(ex.StackTrace);
            sb.AppendLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", ex.InnerException));
            var msg = sb.ToString();

            source.TraceInformation(msg);
        }
        #endregion
    }
}
