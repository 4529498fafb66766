/*
 * Reads the report-type metadata attached to the ReportType enum once, at static initialization.
 * It then answers questions about that metadata: which tests and analyze modes belong to a report
 * type, which flags the type sets, and which report a given test or mode belongs to. The grouping
 * methods take caller objects, use typeFetcher to learn each object's test and reportMatcher to
 * prefer objects that match. They split the objects into task lists following the display,
 * communication or print groups declared for the report type. FindCurrentDisplayItem goes the
 * other way: it chooses, from lists already built, the one that best fits the first display group
 * that finds any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public static class ReportTypeHelper
    {
        #region Fields

        private static Dictionary<ReportType, ReportTypeAttribute> attributes =
            ReflectionHelper.ReadStaticAttributes<ReportType, ReportTypeAttribute>(typeof (ReportType));

        private static Dictionary<ReportType, ReportTypeLisCommunicationAttribute> communicationAttributes =
            ReflectionHelper.ReadStaticAttributes<ReportType, ReportTypeLisCommunicationAttribute>(typeof (ReportType));

        private static Dictionary<ReportType, ReportTypePrintAttribute> printAttributes =
            ReflectionHelper.ReadStaticAttributes<ReportType, ReportTypePrintAttribute>(typeof (ReportType));

        private static Dictionary<ReportType, ReportTypeDisplayAttribute> displayAttributes =
            ReflectionHelper.ReadStaticAttributes<ReportType, ReportTypeDisplayAttribute>(typeof (ReportType));

        /// <summary>
        /// Every enum value except Unknown, in the order Enum.GetValues returns them (sorted by
        /// underlying value). GetReport scans in this order, so when two reports list the same
        /// test, the earlier one wins.
        /// </summary>
        private static ReportType[] validReportTypes =
            Enum.GetValues(typeof (ReportType)).Cast<ReportType>().Except(new[] {ReportType.Unknown}).ToArray();

        /// <summary>
        /// These builders read attributes, which static initialization in textual order sets up
        /// first; moving these lines above it would have them enumerate a null dictionary during
        /// type initialization.
        /// </summary>
        private static Dictionary<ReportType, string> reportTypeEnumToIdsDict = GetReportTypeEnumToIdsDict();
        private static Dictionary<ReportType, TestType[]> reportTypeTests = GetReportTypeTests();
        private static Dictionary<ReportType, AnalyzeModeGroup[]> reportTypeAnalyzeModeGroupses = GetReportTypeAnalyzeModeGroupses();
        private static Dictionary<ReportType, bool> isReportTypesConcernDanger = GetReportTypesConcernDanger();
        #endregion
        #region Properties

        public static ReportType[] ValidReportTypes
        {
            get { return validReportTypes; }
        }

        /// <summary>
        /// These properties return the shared dictionaries and the shared array themselves, not
        /// copies, so anything a caller changes is seen by every other user of this class.
        /// </summary>
        public static Dictionary<ReportType, string> ReportTypeEnumToIdsDict
        {
            get { return reportTypeEnumToIdsDict; }
        }

        public static Dictionary<ReportType, TestType[]> ReportTypeTests
        {
            get { return reportTypeTests; }
        }

        public static Dictionary<ReportType, AnalyzeModeGroup[]> ReportTypeAnalyzeModeGroupses
        {
            get { return reportTypeAnalyzeModeGroupses; }
        }

        public static Dictionary<ReportType, bool> IsReportTypesConcernDanger
        {
            get { return isReportTypesConcernDanger; }
        }
        #endregion

        #region Public Methods

        #region Extension Function

        /// <summary>
        /// Only BloodRoutine supports micro check; every other type, Unknown included, returns
        /// false.
        /// </summary>
        public static bool CanMicroCheck(this ReportType reportType)
        {
            return reportType == ReportType.BloodRoutine;
        }

        /// <summary>
        /// Returns null when any argument is null. When the report type has no display attribute,
        /// it returns the first list, or null if there are none; otherwise FindCurrentItem scores
        /// the lists against each display group.
        /// </summary>
        public static List<T> FindCurrentDisplayItem<T>(this ReportType reportType, IList<List<T>> itemGroups,
            Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            return FindCurrentItem(reportType, displayAttributes, itemGroups, typeFetcher, reportMatcher);
        }

        public static List<List<T>> GroupDisplayItems<T>(this ReportType reportType, IEnumerable<T> sourceObjects,
            Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            return GroupAppTask(reportType, displayAttributes, sourceObjects, typeFetcher, reportMatcher);
        }

        /// <summary>
        /// Works like the other groupers, except that objects of this report which aloneMatcher
        /// accepts skip grouping and are appended at the end, each in its own list.
        /// </summary>
        public static List<List<T>> GroupCommunicationMessage<T>(this ReportType reportType, IEnumerable<T> sourceObjects,
            Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher, Func<T,bool> aloneMatcher) where T : class
        {
            return GroupAppTask(reportType, communicationAttributes, sourceObjects, typeFetcher, reportMatcher, aloneMatcher);
        }

        public static List<List<T>> GroupPrintTask<T>(this ReportType reportType, IEnumerable<T> sourceObjects,
            Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            return GroupAppTask(reportType, printAttributes, sourceObjects, typeFetcher, reportMatcher);
        }

        /// <summary>
        /// A type without a print attribute yields an empty array rather than null, so callers can
        /// enumerate the result directly.
        /// </summary>
        public static TestType[] GetPrintTests(this ReportType reportType)
        {
            var attribute = printAttributes.ContainsKey(reportType) ? printAttributes[reportType] : null;
            return attribute != null ? attribute.AllTests : new TestType[0];
        }

        public static TestType[] GetMicroCheckPrintTests(this ReportType reportType)
        {
            var attribute = printAttributes.ContainsKey(reportType) ? printAttributes[reportType] : null;
            return attribute != null ? attribute.MicroCheckPrintTests : new TestType[0];
        }

        /// <summary>
        /// A type with no ReportTypeAttribute reports false for this flag and for the three flags
        /// below.
        /// </summary>
        public static Boolean IsShowHistory(this ReportType reportType)
        {
            var attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            return attribute != null && attribute.ShowHistory;
        }

        public static Boolean ConcernTat(this ReportType reportType)
        {
            var attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            return attribute != null && attribute.ConcernTat;
        }

        public static Boolean ConcernDanger(this ReportType reportType)
        {
            var attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            return attribute != null && attribute.ConcernDanger;
        }

        public static Boolean ConcernResolveState(this ReportType reportType)
        {
            var attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            return attribute != null && attribute.ConcernResolveState;
        }

        /// <summary>
        /// Like GetModes below, this returns an empty array, not null, for a type without a
        /// ReportTypeAttribute.
        /// </summary>
        public static TestType[] GetTests(this ReportType reportType)
        {
            var attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            return attribute != null ? attribute.Tests : new TestType[0];
        }

        public static AnalyzeModeGroup[] GetModes(this ReportType reportType)
        {
            var attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            return attribute != null ? attribute.Modes : new AnalyzeModeGroup[0];
        }

        /// <summary>
        /// Returns the first valid report, in ValidReportTypes order, whose Tests contains the
        /// test, or Unknown if none does. The groupers rely on this to keep only the objects that
        /// belong to the report being grouped.
        /// </summary>
        public static ReportType GetReport(this TestType testType)
        {
            foreach (ReportType report in ValidReportTypes)
            {
                var attribute = attributes.ContainsKey(report) ? attributes[report] : null;
                if (attribute != null && attribute.Tests.Contains(testType))
                {
                    return report;
                }
            }
            return ReportType.Unknown;
        }

        /// <summary>
        /// Same search as the test overload, but over each report's Modes.
        /// </summary>
        public static ReportType GetReport(this AnalyzeModeGroup group)
        {
            foreach (ReportType report in ValidReportTypes)
            {
                var attribute = attributes.ContainsKey(report) ? attributes[report] : null;
                if (attribute != null && attribute.Modes.Contains(group))
                {
                    return report;
                }
            }
            return ReportType.Unknown;
        }

        #endregion

        #endregion

        #region Common Private Funtions

        #region Common Funtions

        /// <summary>
        /// Each of these four builders copies one member of every entry in attributes into a new
        /// dictionary with the same keys. Types without a ReportTypeAttribute are therefore absent
        /// from all four dictionaries.
        /// </summary>
        private static Dictionary<ReportType, string> GetReportTypeEnumToIdsDict()
        {
            var dict = new Dictionary<ReportType, string>();
            foreach (var key in attributes)
            {
                dict.Add(key.Key, key.Value.EnumIds);
            }
            return dict;
        }

        private static Dictionary<ReportType, TestType[]> GetReportTypeTests()
        {
            var dict = new Dictionary<ReportType, TestType[]>();
            foreach (var key in attributes)
            {
                dict.Add(key.Key, key.Value.Tests);
            }
            return dict;
        }

        private static Dictionary<ReportType, AnalyzeModeGroup[]> GetReportTypeAnalyzeModeGroupses()
        {
            var dict = new Dictionary<ReportType, AnalyzeModeGroup[]>();
            foreach (var key in attributes)
            {
                dict.Add(key.Key, key.Value.Modes);
            }
            return dict;
        }

        private static Dictionary<ReportType, bool> GetReportTypesConcernDanger()
        {
            var dict = new Dictionary<ReportType, bool>();
            foreach (var key in attributes)
            {
                dict.Add(key.Key, key.Value.ConcernDanger);
            }
            return dict;
        }

        #endregion

        #region Grouper

        /// <summary>
        /// Splits off the objects that belong to this report and that aloneMatcher accepts. It then
        /// groups the rest through the overload below and appends each split-off object as a
        /// one-item list after the grouped tasks. Objects whose test maps to another report stay in
        /// the remaining set, where the inner grouping drops them. With a null typeFetcher, nothing
        /// is split off.
        /// </summary>
        private static List<List<T>> GroupAppTask<T, TAttribute>(this ReportType reportType, Dictionary<ReportType, TAttribute> attributes
                                                            , IEnumerable<T> sourceObjects, Func<T, TestType> typeFetcher
                                                            , Func<T, bool> reportMatcher, Func<T, bool> aloneMatcher)
            where T : class
            where TAttribute : ReportTypeAppTaskAttribute
        {
            List<T> aloneObjs = null;
            if (aloneMatcher != null)
            {
                var remainingObjs = new List<T>();
                aloneObjs = new List<T>();
                foreach (var o in sourceObjects)
                {
                    bool isReportMatched = typeFetcher != null && typeFetcher(o).GetReport() == reportType;
                    bool isAlone = isReportMatched && aloneMatcher(o);
                    if (isAlone)
                    {
                        aloneObjs.Add(o);
                    }
                    else
                    {
                        remainingObjs.Add(o);
                    }
                }
                sourceObjects = remainingObjs;
            }
            var result = GroupAppTask(reportType, attributes, sourceObjects, typeFetcher, reportMatcher);
            if (aloneObjs != null)
            {
                result.AddRange(aloneObjs.Select(o => new List<T> { o }));
            }
            return result;
        }

        /// <summary>
        /// The parameter attributes shadows the static field; it holds whichever display,
        /// communication or print dictionary the caller passed. Groups add their tasks to result in
        /// declared order, so if two groups list the same test, its object appears in tasks from
        /// both.
        /// </summary>
        private static List<List<T>> GroupAppTask<T, TAttribute>(this ReportType reportType, Dictionary<ReportType, TAttribute> attributes
                                                            , IEnumerable<T> sourceObjects, Func<T, TestType> typeFetcher
                                                            , Func<T, bool> reportMatcher)
            where T : class
            where TAttribute : ReportTypeAppTaskAttribute
        {
            ReportTypeAppTaskAttribute attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            // A missing attribute, or any null input, gives an empty list rather than null.
            if (attribute == null || sourceObjects == null || typeFetcher == null || reportMatcher == null)
            {
                return new List<List<T>>();
            }

            var result = new List<List<T>>();
            var groups = attribute.Groups;
            foreach (var group in groups)
            {
                reportType.Group(group, result, sourceObjects, typeFetcher, reportMatcher);
            }
            return result;
        }

        /// <summary>
        /// True when any LIS communication group names this test as its main test. TestType.Unknown
        /// matches every group that has no main test.
        /// </summary>
        public static Boolean IsMainTest(TestType testType)
        {
            return communicationAttributes.Any(a =>
            {
                var atts = a.Value;
                return atts != null && atts.Groups.Any(g => g.MainTest == testType);
            });
        }

        private static void Group<T>(this ReportType reportType, ReportTypeAppTaskGroup group, List<List<T>> tasks
            , IEnumerable<T> sourceObjects, Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            var mainTest = group.MainTest;
            var tests = group.Tests;
            // This is a lazy query. It keeps objects whose test maps to this report and is listed
            // in the group, and it runs again, calling typeFetcher afresh, each time it is
            // enumerated below.
            var sourceObjsInReport = sourceObjects
                .Where(o => typeFetcher(o).GetReport() == reportType)
                .Where(t => tests.Contains(typeFetcher(t)));
            // A group without a main test makes every matching object its own one-item task.
            if (mainTest == TestType.Unknown)
            {
                tasks.AddRange(sourceObjsInReport.Select(o => new List<T> { o }));
            }
            else
            {
                var groupsInReportMainTask = sourceObjsInReport.Where(o => typeFetcher(o) == mainTest);
                // With no main-test object present, the group yields one task holding at most one
                // object per listed test, in the group's test order. If none of the listed tests
                // has an object, nothing is added.
                if (groupsInReportMainTask.Count() <= 0)
                {
                    var task = new List<T>();
                    foreach (var testType in tests)
                    {
                        T matchTest = FindCommunicationMatchObject(sourceObjsInReport, testType, typeFetcher, reportMatcher);
                        if (matchTest != null)
                        {
                            task.Add(matchTest);
                        }
                    }
                    if (task.Count > 0)
                    {
                        tasks.Add(task);
                    }
                }
                else
                {
                    // Each main-test object starts its own task, and the best object for every
                    // other listed test is appended to all of them, so that one object is shared.
                    // Example: tests {A,B}, main test A, objects A1, A2, B1, B2 where only B2
                    // passes reportMatcher, gives [A1,B2] and [A2,B2].
                    var matchTestTask = groupsInReportMainTask.Select(o => new List<T> { o }).ToList();
                    foreach (var testType in tests)
                    {
                        if (testType != mainTest)
                        {
                            T matchTest = FindCommunicationMatchObject(sourceObjsInReport, testType, typeFetcher, reportMatcher);
                            if (matchTest != null)
                            {
                                matchTestTask.ForEach(m => m.Add(matchTest));
                            }
                        }
                    }
                    tasks.AddRange(matchTestTask);
                }
            }
        }

        /// <summary>
        /// Returns the first object of the test that passes reportMatcher, else the first object of
        /// that test, else null. MoreCommunicationMatch keeps the earlier object on a tie, so a
        /// later object replaces it only by scoring higher.
        /// </summary>
        private static T FindCommunicationMatchObject<T>(IEnumerable<T> sourceObjects, TestType testType
                , Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            T result = null;
            foreach (var obj in sourceObjects)
            {
                TestType t = typeFetcher(obj);
                if (t == testType)
                {
                    result = MoreCommunicationMatch(result, obj, reportMatcher);
                }
            }
            return result;
        }

        /// <summary>
        /// Scores a candidate: -1 for null, 0 when reportMatcher rejects it, 1 when it accepts it.
        /// reportMatcher is never called with null.
        /// </summary>
        private static int GetCommunicationMatchPoint<T>(T obj, Func<T, bool> reportMatcher) where T : class
        {
            if (obj == null)
            {
                return -1;
            }
            if (!reportMatcher(obj))
            {
                return 0;
            }
            return 1;
        }

        private static T MoreCommunicationMatch<T>(T obj1, T obj2, Func<T, bool> reportMatcher) where T : class
        {
            int v1 = GetCommunicationMatchPoint(obj1, reportMatcher);
            int v2 = GetCommunicationMatchPoint(obj2, reportMatcher);

            if (v1 < v2)
            {
                return obj2;
            }
            return obj1;
        }
        #endregion

        #region 查找

        /// <summary>
        /// Tries each group of the report type in declared order and returns the first non-null
        /// best list; if no group finds one, the result is null.
        /// </summary>
        private static List<T> FindCurrentItem<T, TAttribute>(this ReportType reportType, Dictionary<ReportType, TAttribute> attributes
                                                            , IList<List<T>> itemGroups, Func<T, TestType> typeFetcher
                                                            , Func<T, bool> reportMatcher)
            where T : class
            where TAttribute : ReportTypeAppTaskAttribute
        {
            if (itemGroups == null || typeFetcher == null || reportMatcher == null)
            {
                return null;
            }
            ReportTypeAppTaskAttribute attribute = attributes.ContainsKey(reportType) ? attributes[reportType] : null;
            if (attribute == null)
            {
                return itemGroups.FirstOrDefault();
            }
            List<T> task = null;
            ReportTypeAppTaskGroup[] groups = attribute.Groups;
            foreach (var group in groups)
            {
                task = reportType.FindCurrentItem(group, itemGroups, typeFetcher, reportMatcher);
                if (task != null)
                {
                    return task;
                }
            }
            return task;
        }

        /// <summary>
        /// Scores every list against the group and keeps the earlier list on ties. The search
        /// starts from null, which scores -1, and a list with none of the group's tests scores -2
        /// and never replaces it. The result is therefore null unless some list holds at least one
        /// of the group's tests.
        /// </summary>
        private static List<T> FindCurrentItem<T>(this ReportType reportType, ReportTypeAppTaskGroup group
                                                , IList<List<T>> itemGroups, Func<T, TestType> typeFetcher
                                                , Func<T, bool> reportMatcher) where T : class
        {
            List<T> result = null;
            foreach (List<T> list in itemGroups)
            {
                result = MoreMatchCurrent(result, list, group, typeFetcher, reportMatcher);
            }
            return result;
        }

        /// <summary>
        /// Ranks a list for a group: -2 when none of its tests is in the group (an empty list too,
        /// since All holds for no items), -1 when the list is null, 0 when the group has no main
        /// test, 1 when there is no main-test item, 2 when the first main-test item fails
        /// reportMatcher, 3 when it passes. Example: for main test A, [A1 matched, B1] scores 3 and
        /// beats [A2 unmatched, B2], which scores 2.
        /// </summary>
        private static int GetMatchCurrentPoint<T>(List<T> list, ReportTypeAppTaskGroup group, Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            if (list == null)
            {
                return -1;
            }
            if (list.All(t => !group.Tests.Contains(typeFetcher(t))))
            {
                return -2;
            }
            if (group.MainTest == TestType.Unknown)
            {
                return 0;
            }
            var match = list.FirstOrDefault(t => typeFetcher(t) == group.MainTest);
            if (match == null)
            {
                return 1;
            }
            if (!reportMatcher(match))
            {
                return 2;
            }
            return 3;
        }

        private static List<T> MoreMatchCurrent<T>(List<T> list1, List<T> list2, ReportTypeAppTaskGroup group, Func<T, TestType> typeFetcher, Func<T, bool> reportMatcher) where T : class
        {
            int v1 = GetMatchCurrentPoint(list1, group, typeFetcher, reportMatcher);
            int v2 = GetMatchCurrentPoint(list2, group, typeFetcher, reportMatcher);

            if (v1 < v2)
            {
                return list2;
            }
            return list1;
        }
        #endregion
        #endregion

    }
}
