/*
 * Turns the attributes placed on TestType members into extension methods and lookups. Each
 * attribute type is read once, at type initialization, into its own dictionary keyed by test type.
 * Every query looks the test type up with Get and, when no attribute is found, falls back to false
 * or 0 instead of failing. GetTest works the other way, scanning the TestTypeAttribute dictionary
 * for a mode group, and GetSupportAlarmFlagTestTypes filters one dictionary into a sorted array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Reads the settings placed as attributes on the TestType members. A test type without the
    /// attribute reads as false (or as Unknown / order 0).
    /// </summary>
    public static class TestTypeHelper
    {
        /// <summary>
        /// Static initializers fill all ten dictionaries when the class is first touched. If one of
        /// these reads throws, that use and every later use of the class fail with
        /// TypeInitializationException.
        /// </summary>
        private static Dictionary<TestType, AutoReexamTestAttribute> autoReexamAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, AutoReexamTestAttribute>(typeof(TestType));

        private static Dictionary<TestType, HasParamAttribute> hasParamAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, HasParamAttribute>(typeof(TestType));

        private static Dictionary<TestType, MainTestAttribueAttribute> mainTestAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, MainTestAttribueAttribute>(typeof(TestType));

        private static Dictionary<TestType, SupportAlarmFlagAttribute> supportAlarmFlagAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, SupportAlarmFlagAttribute>(typeof(TestType));

        private static Dictionary<TestType, DefaultReportLatestResultTestTypeAttribute> latestResultAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, DefaultReportLatestResultTestTypeAttribute>(typeof(TestType));

        private static Dictionary<TestType, SupportAlarmAttribute> supportAlarmAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, SupportAlarmAttribute>(typeof(TestType));

        private static Dictionary<TestType, TestTypeAttribute> testTypeAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, TestTypeAttribute>(typeof(TestType));

        private static Dictionary<TestType, TableDisplayFieldsAttribute> tableDisplayAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, TableDisplayFieldsAttribute>(typeof(TestType));

        private static Dictionary<TestType, DryRunAttribute> dryRunAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, DryRunAttribute>(typeof(TestType));

        private static Dictionary<TestType, SuggestedMicroCheckAttribute> microCheckAttributes =
            ReflectionHelper.ReadStaticAttributes<TestType, SuggestedMicroCheckAttribute>(typeof(TestType));

        /// <summary>
        /// Returns null for a test type that has no such attribute, so each caller checks for null
        /// before reading a property; this is why a missing attribute reads the same as one set to
        /// false.
        /// </summary>
        private static TAttribute Get<TAttribute>(Dictionary<TestType, TAttribute> attributes, TestType testType)
            where TAttribute : Attribute
        {
            TAttribute attribute;
            return attributes.TryGetValue(testType, out attribute) ? attribute : null;
        }

        /// <summary>
        /// The test type whose analyze mode group is the given one, Unknown if none.
        /// </summary>
        public static TestType GetTest(this AnalyzeModeGroup group)
        {
            // When two test types share a mode group, dictionary order decides which one is
            // returned first. Mode holds the enum's default value when an attribute never sets it,
            // so asking for that group can match such a test type instead of giving Unknown.
            foreach (var pair in testTypeAttributes)
            {
                if (pair.Value.Mode == group)
                {
                    return pair.Key;
                }
            }
            return TestType.Unknown;
        }

        public static bool IsAutoReexamTest(this TestType testType)
        {
            // For example, a test type tagged AutoReexamTest(false) and a test type with no
            // attribute both return false; only AutoReexamTest(true) returns true.
            var attribute = Get(autoReexamAttributes, testType);
            return attribute != null && attribute.IsAutoReexamTest;
        }

        public static bool HasParam(this TestType testType)
        {
            var attribute = Get(hasParamAttributes, testType);
            return attribute != null && attribute.HasParam;
        }

        public static bool IsMainTest(this TestType testType)
        {
            var attribute = Get(mainTestAttributes, testType);
            return attribute != null && attribute.IsMainTest;
        }

        public static bool IsDefaultReportLatestResultTestType(this TestType testType)
        {
            var attribute = Get(latestResultAttributes, testType);
            return attribute != null && attribute.IsDefaultReportLatestResult;
        }

        public static bool IsSupportAlarm(this TestType testType)
        {
            var attribute = Get(supportAlarmAttributes, testType);
            return attribute != null && attribute.IsSupportAlarm;
        }

        public static int GetAlarmOrder(this TestType testType)
        {
            var attribute = Get(supportAlarmAttributes, testType);
            // A test type without SupportAlarmAttribute gets 0, the same order as one set
            // explicitly to 0, so the two sort side by side.
            return attribute == null ? 0 : attribute.AlarmOrder;
        }

        /// <summary>
        /// Test types whose flag alarms make up the sample's current alarm, in enum order.
        /// </summary>
        public static TestType[] GetSupportAlarmFlagTestTypes()
        {
            // Dictionary enumeration order is not part of its contract, so OrderBy on the enum's
            // underlying value fixes the order. When no test type is flagged, the result is an
            // empty array.
            return supportAlarmFlagAttributes.Where(p => p.Value.IsSupportAlarmFlag).Select(p => p.Key).OrderBy(t => t).ToArray();
        }

        public static bool ConcernPrintReport(this TestType testType)
        {
            // ConcernPrintReport, ConcernAbnormalAlarm and IsSupportCustomParamCommunication read
            // the same TestTypeAttribute dictionary that GetTest scans.
            var attribute = Get(testTypeAttributes, testType);
            return attribute != null && attribute.ConcernPrintReport;
        }

        public static bool ConcernAbnormalAlarm(this TestType testType)
        {
            var attribute = Get(testTypeAttributes, testType);
            return attribute != null && attribute.ConcernAbnormalAlarm;
        }

        public static bool IsSupportCustomParamCommunication(this TestType testType)
        {
            var attribute = Get(testTypeAttributes, testType);
            return attribute != null && attribute.IsSupportCustomParamCommunication;
        }

        /// <summary>
        /// A report can shift between manual and microscope audit only for a test type that allows both.
        /// </summary>
        public static bool AllowShiftAuditMethod(this TestType testType)
        {
            var attribute = Get(testTypeAttributes, testType);
            // AuditMethods is never null, because its setter replaces null with an empty array, so
            // Contains needs no check. An attribute listing only Manual yields false; one listing
            // Manual and MicroCheck yields true.
            return attribute != null && attribute.AuditMethods.Contains(UserAuditMethod.Manual)
                && attribute.AuditMethods.Contains(UserAuditMethod.MicroCheck);
        }

        public static bool IsTableDisplayFieldsShowAnalyzeMode(this TestType testType)
        {
            // The five table-display queries read one attribute instance, whose unset properties
            // stay false.
            var attribute = Get(tableDisplayAttributes, testType);
            return attribute != null && attribute.ShowAnalyzeMode;
        }

        public static bool IsTableDisplayFieldsShowReagents(this TestType testType)
        {
            var attribute = Get(tableDisplayAttributes, testType);
            return attribute != null && attribute.ShowReagents;
        }

        public static bool IsTableDisplayFieldsShowRepeatNo(this TestType testType)
        {
            var attribute = Get(tableDisplayAttributes, testType);
            return attribute != null && attribute.ShowRepeatNo;
        }

        public static bool IsTableDisplayFieldsShowBloodMode(this TestType testType)
        {
            var attribute = Get(tableDisplayAttributes, testType);
            return attribute != null && attribute.ShowBloodMode;
        }

        public static bool IsTableDisplayFieldsShowSampleMode(this TestType testType)
        {
            var attribute = Get(tableDisplayAttributes, testType);
            return attribute != null && attribute.ShowSampleMode;
        }

        public static bool IsDryRunExportAnalyzeMode(this TestType testType)
        {
            var attribute = Get(dryRunAttributes, testType);
            return attribute != null && attribute.ExportAnalyzeMode;
        }

        public static bool IsSuggestedMicroCheck(this TestType testType)
        {
            // Unlike the attributes that take a bool in their constructor, SuggestedMicroCheck is
            // a settable property, so an attribute written without it still reads as false.
            var attribute = Get(microCheckAttributes, testType);
            return attribute != null && attribute.SuggestedMicroCheck;
        }
    }
}
