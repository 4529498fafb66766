/*
 * Turns the BloodMode attributes on the BloodMode enum into lookups. A static table from mode to
 * attribute is read once by reflection. The mode-to-report-types table and the resource id
 * returned by GetIds are both taken from that table.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Field)]
    class BloodModeAttribute : Attribute
    {
        private string ids = string.Empty;
        public string Ids
        {
            get { return ids; }
            set { ids = value; }
        }

        private ReportType[] reportTypes = new ReportType[] { };
        public ReportType[] ReportTypes
        {
            get { return reportTypes; }
            set { reportTypes = value; }
        }
    }

    public static class BloodModeHelper
    {
        /// <summary>
        /// Static initializers run in textual order, so this table must stay above
        /// bloodModeToSupportReportTypesDict, whose initializer enumerates it. If the two were
        /// swapped, that foreach would meet a null table.
        /// </summary>
        private static Dictionary<BloodMode, BloodModeAttribute> attributes = ReflectionHelper.ReadStaticAttributes<BloodMode, BloodModeAttribute>(typeof(BloodMode));
        private static Dictionary<BloodMode, ReportType[]> bloodModeToSupportReportTypesDict = GetBloodModeToSupportReportTypesDict();
        public static Dictionary<BloodMode, ReportType[]> BloodModeToSupportReportTypesDict
        {
            get { return bloodModeToSupportReportTypesDict; }
        }

        /// <summary>
        /// Builds a fresh dictionary on each call, but the ReportType arrays in it are the
        /// attributes' own arrays, not copies.
        /// </summary>
        public static Dictionary<BloodMode, ReportType[]> GetBloodModeToSupportReportTypesDict()
        {
            Dictionary<BloodMode, ReportType[]> dict = new Dictionary<BloodMode, ReportType[]>();
            foreach (var a in attributes)
            {
                dict.Add(a.Key, a.Value.ReportTypes);
            }
            return dict;
        }
        public static string GetIds(this BloodMode mode)
        {
            // A mode absent from the attribute table yields an empty string rather than an
            // exception.
            BloodModeAttribute attr = attributes.ContainsKey(mode) ? attributes[mode] : null;
            if (attr != null)
            {
                return attr.Ids;
            }
            return string.Empty;
        }
    }
}
