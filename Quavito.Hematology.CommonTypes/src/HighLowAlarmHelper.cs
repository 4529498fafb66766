/*
 * Maps HighLowAlaram values to display text in two ways. GetText(alarm) looks up the
 * HighLowAlarmAttribute text in a dictionary read once by reflection. GetText(alarm, spec) ignores
 * attributes and picks the high or low flag text from a formatting specification.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System.Collections.Generic;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// high low alarm helper
    /// </summary>
    public static class HighLowAlarmHelper
    {
        /// <summary>
        /// Built once at type initialization and shared by every call; GetText only reads it.
        /// </summary>
        private static Dictionary<HighLowAlaram, HighLowAlarmAttribute> attributes =
            ReflectionHelper.ReadStaticAttributes<HighLowAlaram, HighLowAlarmAttribute>(typeof(HighLowAlaram));

        /// <summary>
        /// Returns text.
        /// </summary>
        /// <param name="alarm">The alarm.</param>
        /// <returns>The text.</returns>
        public static string GetText(this HighLowAlaram alarm)
        {
            // A missing key gives null instead of throwing, so an unmapped alarm yields an empty
            // string.
            HighLowAlarmAttribute attrib = attributes.ContainsKey(alarm) ? attributes[alarm] : null;
            if (attrib != null)
            {
                return attrib.Text;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns text.
        /// </summary>
        /// <param name="alarm">The alarm.</param>
        /// <param name="spec">The spec.</param>
        /// <returns>The text.</returns>
        public static string GetText(this HighLowAlaram alarm, SampleFormattingSpecification spec)
        {
            // A null spec falls back to a fresh default specification, so callers may pass null.
            spec = spec == null ? SampleFormattingSpecification.CreateDefault() : spec;

            switch (alarm)
            {
                case HighLowAlaram.High:
                    return spec.ParamHighFlagText;
                case HighLowAlaram.Low:
                    return spec.ParamLowFlagText;
                case HighLowAlaram.None:
                default:
                    return string.Empty;
            }
        }
    }
}
