using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Helper to read SampleModeAttribute for SampleMode enum value.
    /// </summary>
    public static class SampleModeHelper
    {
        /// <summary>
        /// Dictionary keeps all the attributes.
        /// </summary>
        private static Dictionary<SampleMode, SampleModeAttribute> attributes =
            ReflectionHelper.ReadStaticAttributes<SampleMode, SampleModeAttribute>(typeof(SampleMode));

        /// <summary>
        /// The sample mode report types.
        /// </summary>
        private static Dictionary<SampleMode, ReportType[]> sampleModeReportTypes =
            SampleModeHelper.GetSampleModeReportTypes();

        /// <summary>
        /// Gets the sample mode report types.
        /// </summary>
        public static Dictionary<SampleMode, ReportType[]> SampleModeReportTypes
        {
            // The same dictionary, built once during type initialization, is returned every time,
            // so changes made through it are seen by all callers.
            get { return sampleModeReportTypes; }
        }

        /// <summary>
        /// Gets the ids of the sample mode.
        /// </summary>
        /// <param name="mode">The sample mode.</param>
        /// <returns>The ids, or an empty string if the mode has no attribute.</returns>
        public static string GetIds(this SampleMode mode)
        {
            // A mode without the attribute gives an empty string, the same as an attribute whose
            // Ids was left unset.
            SampleModeAttribute attri =
                SampleModeHelper.attributes.ContainsKey(mode) ? SampleModeHelper.attributes[mode] : null;
            if (attri != null)
            {
                return attri.Ids;
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets the sample mode report types.
        /// </summary>
        /// <returns>The report types of every sample mode.</returns>
        public static Dictionary<SampleMode, ReportType[]> GetSampleModeReportTypes()
        {
            Dictionary<SampleMode, ReportType[]> ret = new Dictionary<SampleMode, ReportType[]>();

            // Static initializers run in declaration order, and sampleModeReportTypes calls this
            // method during type initialization. The attributes field must therefore stay declared
            // above it, or this loop would read null.
            foreach (var kvp in SampleModeHelper.attributes)
            {
                // Each array is the attribute's own instance, not a copy. Every call builds a new
                // dictionary around the same arrays.
                ret.Add(kvp.Key, kvp.Value.ReportTypes);
            }

            return ret;
        }
    }
}
