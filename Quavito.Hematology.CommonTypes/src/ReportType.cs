/*
 * Declares attributes that attach metadata to enum fields. ReportTypeAttribute carries
 * per-report-type flags, allowed tests, analyze mode groups and an id string. The
 * ReportTypeAppTaskAttribute family describes which tests belong to each main test for a task such
 * as LIS communication, printing or display. Those task attributes take their per-main-test test
 * lists as one flat array cut at TestType.Unknown entries. They expose both the grouped form and a
 * de-duplicated list of every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class ReportTypeAttribute : Attribute
    {
        /// <summary>
        /// Internal, so it can only be applied within this assembly; the arrays are stored as
        /// passed, not copied.
        /// </summary>
        internal ReportTypeAttribute(
            bool srcShowHistory,
            bool srcConcernResolveState,
            bool srcConcernTat,
            TestType[] srcTests,
            AnalyzeModeGroup[] srcModes,
            string enumIds,
            bool srcConcernDanger
            )
        {
            this.showHistory = srcShowHistory;
            this.concernResolveState = srcConcernResolveState;
            this.concernTat = srcConcernTat;
            this.tests = srcTests;
            this.modes = srcModes;
            this.enumIds = enumIds;
            this.concernDanger = srcConcernDanger;
        }

        private bool showHistory = false;
        private bool concernResolveState = false;
        private bool concernTat = false;
        private bool concernDanger = false;
        private TestType[] tests = new TestType[0];
        private AnalyzeModeGroup[] modes = new AnalyzeModeGroup[0];
        private string enumIds = string.Empty;

        public bool ShowHistory
        {
            get { return showHistory; }
        }

        // test result state concern flag
        public bool ConcernResolveState
        {
            get { return concernResolveState; }
        }

        public bool ConcernTat
        {
            get { return concernTat; }
        }

        public bool ConcernDanger
        {
            get { return concernDanger; }
        }
        /// <summary>
        /// Report Test Type
        /// </summary>
        public TestType[] Tests
        {
            get { return tests; }
        }

        // Report Mode Type
        public AnalyzeModeGroup[] Modes
        {
            get { return modes; }
        }

        public string EnumIds
        {
            get { return enumIds; }
        }
    }

    /// <summary>
    /// Pairs one main test with the tests grouped under it in a task attribute; both members stay
    /// settable after construction.
    /// </summary>
    class ReportTypeAppTaskGroup
    {
        internal ReportTypeAppTaskGroup(TestType srcMainTest, TestType[] srcTests)
        {
            this.mainTest = srcMainTest;
            this.tests = srcTests;
        }

        private TestType mainTest;
        public TestType MainTest
        {
            get { return mainTest; }
            set { mainTest = value; }
        }

        private TestType[] tests = new TestType[0];
        public TestType[] Tests
        {
            get { return tests; }
            set { tests = value; }
        }
    }

    class ReportTypeAppTaskAttribute : Attribute
    {
        internal ReportTypeAppTaskAttribute(TestType[] mainTests, TestType[] tests)
        {
            // Each TestType.Unknown entry acts as a separator, so the flat tests array is cut into
            // one segment per main test.
            List<List<TestType>> testGroups = CollectionAdditory.Split(tests, (TestType t) => { return t == TestType.Unknown; });
            this.groups = new ReportTypeAppTaskGroup[mainTests.Length];
            // Group i takes segment i, so the split must yield at least as many segments as
            // mainTests has entries, or the List indexer throws ArgumentOutOfRangeException; extra
            // segments are ignored.
            for (int i = 0; i < mainTests.Length; i++)
            {
                this.groups[i] = new ReportTypeAppTaskGroup(mainTests[i], testGroups[i].ToArray());
            }

            // A thread-safe Lazy: the union is computed once, on the first read of AllTests, and
            // then cached, so later changes to a group's Tests are not reflected.
            this.allTests = new Lazy<TestType[]>(() => { return this.RetrieveAllTests(); }, true);
        }

        private ReportTypeAppTaskGroup[] groups = new ReportTypeAppTaskGroup[0];
        public ReportTypeAppTaskGroup[] Groups
        {
            get { return this.groups; }
        }
        
        private Lazy<TestType[]> allTests;
        public TestType[] AllTests
        {
            get
            {
                if (this.allTests != null)
                {
                    return this.allTests.Value;
                }
                else
                {
                    return new TestType[0];
                }
            }
        }
        
        private TestType[] RetrieveAllTests()
        {
            if (groups != null)
            {
                // Flattens the groups in order and drops repeats with Distinct, so a test shared
                // by two main tests appears once.
                return (from g in groups from t in g.Tests select t).Distinct().ToArray();
            }
            else
            {
                return new TestType[0];
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    class ReportTypeLisCommunicationAttribute : ReportTypeAppTaskAttribute
    {
        internal ReportTypeLisCommunicationAttribute(TestType[] mainTests, TestType[] tests)
            : base(mainTests, tests)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    class ReportTypePrintAttribute : ReportTypeAppTaskAttribute
    {
        internal ReportTypePrintAttribute(TestType[] mainTests, TestType[] tests)
            : base(mainTests, tests)
        {
        }

        /// <summary>
        /// Settable so that it can be given as a named argument where the attribute is applied; it
        /// defaults to an empty array.
        /// </summary>
        private TestType[] microCheckPrintTests = new TestType[0];
        public TestType[] MicroCheckPrintTests
        {
            get { return this.microCheckPrintTests; }
            set { this.microCheckPrintTests = value; }
        }
    }

    /// <summary>
    /// Display variant of the task grouping; it adds nothing to the base behaviour.
    /// </summary>
    class ReportTypeDisplayAttribute : ReportTypeAppTaskAttribute
    {
        internal ReportTypeDisplayAttribute(TestType[] mainTests, TestType[] tests)
            : base(mainTests, tests)
        {
        }
    }
}
