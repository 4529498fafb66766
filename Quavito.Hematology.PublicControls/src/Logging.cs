/*
 * Writes diagnostic text to one shared TraceSource named after the controls' namespace, so that
 * source's listeners and switch decide where the output goes. Callers use either a conditional
 * formatted message or a full dump of an exception.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace Quavito.Hematology.PublicControls
{
    public static class Logging
    {
        private static TraceSource source = new TraceSource("Quavito.Hematology.PublicControls");

        public static TraceSource Source
        {
            get { return source; }
        }

        public static void TraceIf(bool condition, string format, params object[] objects)
        {
            if (condition)
            {
                // The message is formatted only when condition is true. No format provider is
                // passed, so the current culture applies.
                string message = string.Format(format, objects);
                source.TraceInformation(message);
            }
        }

        public static void Trace(Exception ex)
        {
            if (ex == null)
            {
                return;
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendLine(ex.GetType().ToString());
            builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Message:{0}", ex.Message));
            builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Source:{0}", ex.Source));
            builder.AppendLine(ex.StackTrace);
            // A null InnerException formats as an empty string and leaves a blank last line;
            // otherwise the inner exception's ToString is written.
            builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "{0}", ex.InnerException));

            string message = builder.ToString();
            source.TraceInformation(message);
        }
    }
}
