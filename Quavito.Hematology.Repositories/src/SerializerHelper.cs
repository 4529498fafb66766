/*
 * Converts between nullable doubles and invariant-culture text, so stored numbers read back the
 * same under any machine locale.
 */
using System.Globalization;

namespace Quavito.Hematology.Repositories
{
    internal class SerializerHelper
    {
        private SerializerHelper()
        {
        }

        public static double? ToNullableDouble(string text)
        {
            double result = 0;
            // Any text TryParse rejects, including null or empty text, yields null.
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return null;
            }

            return result;
        }

        public static string ToString(double? value)
        {
            if (value.HasValue)
            {
                return value.Value.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }
    }
}
