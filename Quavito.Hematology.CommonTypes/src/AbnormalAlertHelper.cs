/*
 * Answers questions about AbnormalAlert values by reading attributes declared on enum members.
 * Four dictionaries are filled once, when the class is first used, by
 * ReflectionHelper.ReadStaticAttributes: alert attributes (groups, display IDs, measure-error
 * flag), alert-type display strings, the test type of each Group, and the alert type of each
 * alert. Lookups chain from an alert to its groups, then from each group to a TestType, then from
 * each TestType to a ReportType through ReportTypeHelper. HasFlagAlarm does not use the metadata;
 * it tests raw alarm bitmaps against the numeric values of alarms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public static class AbnormalAlertHelper
    {
        // abnormal alerts attributes in AbnormalAlert enum
        private static Dictionary<AbnormalAlert, AbnormalAlertAttribute> attributes = ReflectionHelper.ReadStaticAttributes<AbnormalAlert, AbnormalAlertAttribute>(typeof(AbnormalAlert));

        // abnormal alerts attributes in AbnormalAlertType enum
        private static Dictionary<AbnormalAlertType, AbnormalAlertTypeStrAttribute> flagAttributes = ReflectionHelper.ReadStaticAttributes<AbnormalAlertType, AbnormalAlertTypeStrAttribute>(typeof(AbnormalAlertType));

        // AlertGroup属性
        private static Dictionary<Group, AlertGroupTestTypeAttribute> alertGroupTestTypeAttributes = ReflectionHelper.ReadStaticAttributes<Group, AlertGroupTestTypeAttribute>(typeof(Group));

        // abnormal alertType attributes in AbnormalAlert enum
        private static Dictionary<AbnormalAlert, AbnormalAlertTypeAttribute> alertTypeAttributes = ReflectionHelper.ReadStaticAttributes<AbnormalAlert, AbnormalAlertTypeAttribute>(typeof(AbnormalAlert));

        public static IList<AbnormalAlert> GetAlerts()
        {
            // Only alerts whose enum member carries an AbnormalAlertAttribute are keys here, so
            // members without that attribute are never returned.
            return attributes.Keys.ToList();
        }

        public static IList<AbnormalAlert> GetAlerts(Group group)
        {
            // An alert is kept when its attribute lists the requested group among its Groups; an
            // alert can belong to several groups and so appear in several results.
            return attributes.Keys.Where(k => attributes[k].Groups.Contains(group)).ToList();
        }

        public static IList<AbnormalAlert> GetMeasureErrorAlerts()
        {
            // Keeps only alerts whose attribute marks them as measurement errors.
            return attributes.Keys.Where(k => attributes[k].IsMeasureError).ToList();
        }

        public static string GetIds(this AbnormalAlert alert)
        {
            // Alerts with no attribute yield an empty string rather than null, so callers can show
            // the result directly.
            AbnormalAlertAttribute attr
                = attributes.ContainsKey(alert) ? attributes[alert] : null;
            if (attr != null)
            {
                return attr.DisplayIds;
            }

            return string.Empty;
        }

        public static string GetAbnormalAlertTypeStr(this AbnormalAlertType alertType)
        {
            AbnormalAlertTypeStrAttribute attr
                = flagAttributes.ContainsKey(alertType) ? flagAttributes[alertType] : null;
            if (attr != null)
            {
                return attr.DisplayStr;
            }
            return string.Empty;
        }

        public static AbnormalAlertType GetAbnormalAlertType(this AbnormalAlert alert)
        {
            // An alert with no alert-type attribute reports AbnormalAlertType.None.
            AbnormalAlertTypeAttribute attr
                = alertTypeAttributes.ContainsKey(alert) ? alertTypeAttributes[alert] : null;
            if (attr != null)
            {
                return attr.AlertType;
            }
            return AbnormalAlertType.None;
        }

        public static List<TestType> GetAlertTestType(this AbnormalAlert alert)
        {
            // An alert with no AbnormalAlertAttribute yields a one-item list holding
            // TestType.Unknown, so the result is never empty for such alerts.
            if (!attributes.ContainsKey(alert))
            {
                return new List<TestType> { TestType.Unknown };
            }
            List<TestType> alerts = new List<TestType>();
            Group[] group = attributes[alert].Groups;
            // Each group maps to its test type, and a group with no test-type attribute maps to
            // Unknown; duplicates are dropped, so two groups sharing one test type add a single
            // entry in first-seen order.
            foreach (var item in group)
            {
                AlertGroupTestTypeAttribute attr = alertGroupTestTypeAttributes.ContainsKey(item) ? alertGroupTestTypeAttributes[item] : null;
                TestType tempTestType = attr == null ? TestType.Unknown : attr.GroupTestType;
                if (!alerts.Contains(tempTestType))
                {
                    alerts.Add(tempTestType);
                }
            }
            return alerts;
        }

        public static Group GetTestTypeAlerts(TestType testType)
        {
            // Returns the first group, in dictionary enumeration order, whose attribute names the
            // requested test type; Group.None when no group matches.
            foreach (KeyValuePair<Group, AlertGroupTestTypeAttribute> item in alertGroupTestTypeAttributes)
            {
                if (item.Value.GroupTestType == testType)
                {
                    return item.Key;
                }
            }
            return Group.None;
        }

        public static List<ReportType> GetAlertReportType(this AbnormalAlert alert)
        {
            if (!attributes.ContainsKey(alert))
            {
                return new List<ReportType> { ReportType.Unknown };
            }

            // Test types are mapped to report types and Distinct removes repeats, so two test
            // types that map to one report give a single entry.
            List<TestType> alerts = alert.GetAlertTestType();
            return alerts.Select(p => ReportTypeHelper.GetReport(p)).Distinct().ToList();
        }

        public static bool HasFlagAlarm(IEnumerable<byte[]> alarmsData, IList<AbnormalAlert> alarms)
        {
            // Each byte array is read as a bitmap where alarm value n lives in byte n / 8 at bit n
            // % 8, lowest bit first. Example: alarm value 13 gives byte 1, bit 5, mask 0x20. The
            // first set bit in any array returns true; an array too short for an alarm's byte is
            // skipped for that alarm, and empty inputs return false.
            foreach (var data in alarmsData)
            {
                foreach (var alarm in alarms)
                {
                    int index = (int)alarm / 8;

                    if (index < data.Length)
                    {
                        int bit = (int)alarm % 8;
                        byte b = (byte)(data[index] & (1 << bit));
                        if (b != 0x0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
