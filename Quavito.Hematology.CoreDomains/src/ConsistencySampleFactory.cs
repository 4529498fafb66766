namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// The ConsistencySample factory.
    /// </summary>
    public class ConsistencySampleFactory : IConsistencySampleFactory
    {
        #region FIELD

        /// <summary>
        /// the instance of the factory.
        /// </summary>
        private static IConsistencySampleFactory instance;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the ConsistencySampleFactory class.
        /// </summary>
        private ConsistencySampleFactory()
        {
        }

        #endregion

        #region PROPERTY

        /// <summary>
        /// Gets the instance of factory.
        /// </summary>
        public static IConsistencySampleFactory Instance
        {
            // The factory is created on first access, and later calls return that same object.
            get
            {
                if (instance == null)
                {
                    instance = new ConsistencySampleFactory();
                }

                return instance;
            }
        }

        #endregion

        #region METHOD

        /// <summary>
        /// To create ConsistencySample by rerun instance.
        /// </summary>
        /// <param name="srcSampleInfo">The source sample information.</param>
        /// <returns>
        /// The ConsistencySample object or return null if fail.
        /// </returns>
        public IConsistencySample CreateResultMatchingSample(SampleInfo srcSampleInfo)
        {
            // The check happens before anything is built, because the source is passed on to a new
            // SampleInfo below.
            if (srcSampleInfo == null)
            {
                throw new ArgumentNullException("sampleInfo");
            }

            // These are declared outside the try so the finally block can log them. The flag stays
            // false if Create throws or returns null.
            IConsistencySample ret = null;
            bool containsParam = false;

            try
            {
                // A sample made this way has an empty test list, and only its SampleInfo is
                // carried over.
                CreateConsistencyTestsFunc createTestsFunc = delegate(IConsistencySample owner)
                {
                    var tests = new List<IConsistencyTest>();
                    return tests;
                };

                // A new SampleInfo is built from the source rather than storing the caller's
                // instance.
                SampleInfo sampleInfo = new SampleInfo(srcSampleInfo);

                ret = Create(sampleInfo, createTestsFunc);
                containsParam = ret != null;
                return ret;
            }
            finally
            {
                // This logs only when the flag is still false, meaning Create threw or gave null.
                // On success nothing is logged.
                TraceLogger.RecordInfoIf(
                    !containsParam,
                    "ConsistencySampleFactory.CreateQueringSample:fail, sampleInfo is {0}, sample is {1}.",
                    srcSampleInfo,
                    ret);
            }
        }

        /// <summary>
        /// To create ConsistencySample that can be used to query.
        /// </summary>
        /// <param name="createTime">The sample create time.</param>
        /// <param name="query">The analyzer query.</param>
        /// <returns>
        /// The ConsistencySample object or return null if fail.
        /// </returns>
        public IConsistencySample CreateQueringSample(DateTime createTime, AnalyzerQuery query)
        {
            // The query is required because its SampleID and ProjectType fill the new SampleInfo.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            IConsistencySample ret = null;
            bool containsParam = false;

            try
            {
                // A query sample has no tests; it only carries the identifying fields below.
                CreateConsistencyTestsFunc createTestsFunc = delegate(IConsistencySample owner)
                {
                    var tests = new List<IConsistencyTest>();
                    return tests;
                };

                // Only CreateTime, SampleID and ItemType are set. ItemType comes from the query's
                // ProjectType, and every other field keeps its default.
                SampleInfo sampleInfo = new SampleInfo
                {
                    CreateTime = createTime,
                    SampleID = query.SampleID,
                    ItemType = query.ProjectType,
                };

                ret = Create(sampleInfo, createTestsFunc);
                containsParam = ret != null;
                return ret;
            }
            finally
            {
                // As above, this logs only when creation threw or gave null.
                TraceLogger.RecordInfoIf(
                    !containsParam,
                    "SampleFactory.CreateQueringSample:fail, createTime is {0}, query is {1}, sample is {2}.",
                    createTime,
                    query,
                    ret);
            }
        }

        /// <summary>
        /// Creates a ConsistencySample without GraphParameters and Parameters.
        /// </summary>
        /// <param name="sampleInfo">The sample information.</param>
        /// <param name="analyseInfo">The analyzeInfo.</param>
        /// <returns>
        /// The ConsistencySample object or return null if fail.
        /// </returns>
        public IConsistencySample Create(SampleInfo sampleInfo, AnalyseInfo analyseInfo)
        {
            // The sample is created with one test that carries only the analyse information.
            CreateConsistencyTestsFunc createTestsFunc = delegate(IConsistencySample owner)
            {
                var test = new ConsistencyTest(owner, GuidCreator.NewGuid().ToString());
                test.Type = TestType.BloodRoutine;
                test.AnalyseInfo = analyseInfo;
                var tests = new List<IConsistencyTest> { test };
                return tests;
            };

            return Create(sampleInfo, createTestsFunc);
        }

        /// <summary>
        /// Creates a ConsistencySample.
        /// </summary>
        /// <param name="sampleInfo">The sample information.</param>
        /// <param name="analyseInfo">The analyzeInfo.</param>
        /// <param name="graphData">The GraphData.</param>
        /// <param name="testParams">The Params.</param>
        /// <param name="alarms">The Alarms.</param>
        /// <returns>
        /// The ConsistencySample object or return null if fail.
        /// </returns>
        public IConsistencySample Create(SampleInfo sampleInfo, AnalyseInfo analyseInfo, GraphData graphData, Parameters testParams, AbnormalAlarm alarms)
        {
            // This runs inside Create after the sample exists, so the new test can take the sample
            // as its owner.
            CreateConsistencyTestsFunc createTestsFunc = delegate(IConsistencySample owner)
            {
                // The test setters clone their values and throw ArgumentNullException on null. A
                // null analyseInfo, testParams or alarms therefore makes creation fail.
                var tests = new List<IConsistencyTest>
                                {
                                    CreateTest(owner, analyseInfo, graphData, testParams, alarms)
                                };

                return tests;
            };

            return Create(sampleInfo, createTestsFunc);
        }

        /// <summary>
        /// Creates a ConsistencySample with a CRP test.
        /// </summary>
        /// <param name="sampleInfo">The sample information.</param>
        /// <param name="analyzeInfo">The analyze information.</param>
        /// <param name="crps">The crps.</param>
        /// <param name="alarms">The alarms.</param>
        /// <returns>The Sample.</returns>
        public IConsistencySample Create(SampleInfo sampleInfo, CrpAnalyseInfo analyzeInfo, Parameters crps, AbnormalAlarm alarms)
        {
            // This creates one CRP test, which has no graph data.
            CreateConsistencyTestsFunc createTestsFunc = delegate(IConsistencySample owner)
            {
                var tests = new List<IConsistencyTest>
                                {
                                    CreateTest(
                                        owner,
                                        analyzeInfo,
                                        crps,
                                        alarms)
                                };

                return tests;
            };

            return Create(sampleInfo, createTestsFunc);
        }

        /// <summary>
        /// Creates IConsistencySample.
        /// </summary>
        /// <param name="sampleInfo">The sample information.</param>
        /// <param name="createTestsFunc">The function to create tests.</param>
        /// <returns>
        /// The IConsistencySample object.
        /// </returns>
        private static IConsistencySample Create(SampleInfo sampleInfo, CreateConsistencyTestsFunc createTestsFunc)
        {
            // Each sample gets a new GUID string as its identifier.
            string id = GuidCreator.NewGuid().ToString();
            var sample = new ConsistencySample(id);

            // Tests are built only after the sample is constructed, because ConsistencyTest
            // rejects a null owner.
            var tests = createTestsFunc(sample);

            // sampleInfo must not be null, since it is dereferenced here and the public overloads
            // do not check it.
            sample.IsInvalid = SampleDataHelper.IsSampleInvalid(sampleInfo.SampleID);

            // The test list is complete before it is attached to the sample.
            sample.SampleInfo = sampleInfo;
            sample.Tests = tests;
            return sample;
        }

        /// <summary>
        /// Creates ConsistencyTest.
        /// </summary>
        /// <param name="owner">The owner ConsistencySample.</param>
        /// <param name="analyseInfo">The analyze information.</param>
        /// <param name="graphData">The GraphData.</param>
        /// <param name="testParams">The Params.</param>
        /// <param name="alarms">The FlagAlarms.</param>
        /// <returns>
        /// The ConsistencyTest object.
        /// </returns>
        private static IConsistencyTest CreateTest(IConsistencySample owner, AnalyseInfo analyseInfo, GraphData graphData, Parameters testParams, AbnormalAlarm alarms)
        {
            // Each test gets its own GUID identifier, which is separate from the sample's.
            string id = GuidCreator.NewGuid().ToString();
            var test = new ConsistencyTest(owner, id);

            test.Type = TestType.BloodRoutine;
            test.AnalyseInfo = analyseInfo;

            // The creator gives back the graphData captured here rather than a new one. The
            // field's default, by contrast, creates an empty GraphData.
            Func<GraphData> creator = delegate()
            {
                return graphData;
            };

            test.GraphDataInternal = new LightWeight<GraphData>(graphData, creator);
            test.Parameters = testParams;
            test.FlagAlarms = alarms;

            return test;
        }

        /// <summary>
        /// Creates ConsistencyTest.
        /// </summary>
        /// <param name="owner">The sample.</param>
        /// <param name="analyseInfo">The analyzeInfo.</param>
        /// <param name="crps">The crps.</param>
        /// <param name="alarms">The alarms.</param>
        /// <returns>
        /// The IConsistencyTest Object.
        /// </returns>
        private static IConsistencyTest CreateTest(IConsistencySample owner, CrpAnalyseInfo analyseInfo, Parameters crps, AbnormalAlarm alarms)
        {
            string id = GuidCreator.NewGuid().ToString();

            var test = new ConsistencyTest(owner, id);

            // A CRP test has no graph data, so its GraphData property returns null.
            test.Type = TestType.Crp;
            test.AnalyseInfo = analyseInfo;
            // A null GraphDataInternal makes the GraphData getter return null instead of an empty
            // object.
            test.GraphDataInternal = null;
            test.Parameters = crps;
            test.FlagAlarms = alarms;

            return test;
        }

        /// <summary>
        /// Creates ConsistencyTest.
        /// </summary>
        /// <param name="owner">The sample.</param>
        /// <param name="analyseInfo">The analyze information.</param>
        /// <param name="source">The source.</param>
        /// <returns>
        /// The IConsistencyTest object.
        /// </returns>
        private static IConsistencyTest CreateTest(IConsistencySample owner, SmearAnalyseInfo analyseInfo, ItemSource source)
        {
            string id = GuidCreator.NewGuid().ToString();
            var test = new ConsistencyTest(owner, id);

            // A smear test sets no parameters or alarms, so the empty defaults created in
            // ConsistencyTest remain.
            test.Type = TestType.Smear;
            test.AnalyseInfo = analyseInfo;
            // Like CRP, a smear test exposes null GraphData.
            test.GraphDataInternal = null;
            // The source is stored as given, with no clone and no lock.
            test.ItemSource = source;

            return test;
        }
        #endregion
    }
}
