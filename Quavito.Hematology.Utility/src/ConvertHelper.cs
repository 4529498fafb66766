/*
 * Wraps int and float parsing so that a failed parse yields null or a caller-supplied default
 * instead of an exception.
 */
namespace Quavito.Hematology.Utility
{
    public class ConvertHelper
    {
        public static int? TryParseInt(string text)
        {
            int result = 0;
            //求转换成功与否
            bool convertSuccess = int.TryParse(text, out result);
            if (convertSuccess == false)
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        public static float ParseFloat(string text, float defaultValue)
        {
            // init result irt defaultValue
            float result = defaultValue;

            //return and convert resule
            bool convertSucceeded = float.TryParse(text, out result);

            // if converted failed, return default value
            if (convertSucceeded == false)
            {
                // TryParse sets result to 0 on failure, overwriting the earlier default, so the
                // default has to be returned here explicitly.
                return defaultValue;
            }

            return result;
        }
    }
}
