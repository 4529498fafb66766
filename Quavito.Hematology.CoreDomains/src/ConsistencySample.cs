/*
 * Keeps one sample together with its patient data and the list of tests run on it, and merges
 * analyzer output into that list. Order creates empty placeholder tests from an order's analyse
 * mode. Match then routes each analyzer result by its runtime type. Blood routine results fill the
 * first placeholder whose analyse time is unset, or else append a new test. CRP and SAA results
 * always append a new test, and CorrectCRP later rewrites the first CRP test. The members lock on
 * the instance itself, and Monitor locks are reentrant, so the public methods can call the private
 * helpers and properties that lock again.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
	/// <summary>
	/// Aggregate root for one sample, keyed by the non-empty string given to the base constructor
	/// and exposed again as SampleIdentifier.
	/// </summary>
	internal class ConsistencySample : ARWithSnapShot<string, DataSetSnapshot>, IConsistencySample, IEntityObjectRoot<string>, ITubeBasicAccess
	{
        /// <summary>
        /// Exposed through SyncObj, but none of the members below lock on this object; they all
        /// lock on the instance, so holding SyncObj does not block them.
        /// </summary>
        private object syncObj = new object();
		private SampleInfo sampleInfo = new SampleInfo();
		private PatientInfo patientInfo = new PatientInfo();
		/// <summary>
		/// The Tests setter can set this to null. Match, MergeCRP and MatchSaa replace a null list
		/// with an empty one before they use it.
		/// </summary>
		private List<ConsistencyTest> tests = new List<ConsistencyTest>();
		private bool isInvalid;
		/// <summary>
		/// Replaced with a fresh GUID string by UpdateVersion, so a caller holding an earlier value
		/// gets false from CheckVersion afterwards.
		/// </summary>
		private string version = GuidCreator.NewGuid().ToString();
		private AbnormalAlertType sampleAlertFlags;
		private ResolvedState resolvedState;
		/// <summary>
		/// MergeCRP copies this, through the cloning CrpCorrectInfo getter, onto each CRP test it
		/// creates.
		/// </summary>
		private CrpCorrectInfo crpCorrectInfo = new CrpCorrectInfo(string.Empty, string.Empty);

		public ConsistencySample(string srcId)
			: base(srcId)
		{
			// Both null and empty identifiers are rejected with the same exception type.
			if (string.IsNullOrEmpty(srcId))
			{
				throw new ArgumentNullException("srcId");
			}
		}

        public object SyncObj
        {
            get { return this.syncObj; }
        }


		public string SampleIdentifier
		{
			get
			{
				return Identifier;
			}
		}

		public string SampleID
		{
			get
			{
                lock (this)
                {
                    return this.sampleInfo.SampleID;
                }
			}
		}

		public DateTime CreateTime
		{
			get
			{
                lock (this)
                {
                    return this.sampleInfo.CreateTime;
                }
			}
		}

		public ItemType ItemType
		{
			get
			{
                lock (this)
                {
                    return this.sampleInfo.ItemType;
                }
			}
		}

		public bool IsInvalid
		{
			get
			{
				return this.isInvalid;
			}
			set
			{
				this.isInvalid = value;
			}
		}

		public SampleInfo SampleInfo
		{
			get
			{
                lock (this)
                {
                    // Hands out the result of Clone instead of the stored object. The internal
                    // setter, by contrast, stores the given reference itself.
                    // EditSampleRefGroupName and the private Match write to the stored object
                    // directly.
                    return (SampleInfo)this.sampleInfo.Clone();
                }
			}
			internal set
			{
				if (null == value)
				{
					throw new ArgumentNullException("value");
				}
                lock (this)
                {
                    this.sampleInfo = value;
                }
			}
		}

		public PatientInfo PatientInfo
		{
			get
			{
                lock (this)
                {
                    // Unlike SampleInfo, this returns the stored reference itself, not a clone.
                    return this.patientInfo;
                }
			}
			internal set
			{
                lock (this)
                {
                    this.patientInfo = value;
                }
			}
		}

		public SampleMode SampleMode
		{
			get
			{
                lock (this)
                {
                    IConsistencyTest consistencyTest = null;
                    consistencyTest = this.tests.FirstOrDefault();
                    // Only the first test in the list decides the mode. With no tests the result
                    // is SampleMode.Auto.
                    return (consistencyTest == null) ? SampleMode.Auto : consistencyTest.AnalyseInfo.SampleMode;
                }
			}
		}

		public BloodMode BloodMode
		{
			get
			{
                lock (this)
                {
                    IConsistencyTest consistencyTest = null;
                    consistencyTest = this.tests.FirstOrDefault();
                    // Same rule as SampleMode: the first test decides, and with an empty list the
                    // result is WholeBlood.
                    return (consistencyTest == null) ? BloodMode.WholeBlood : consistencyTest.AnalyseInfo.BloodMode;
                }
				
			}
		}

		public List<IConsistencyTest> Tests
		{
			get
			{
                lock (this)
                {
                    if (this.tests == null)
                    {
                        return null;
                    }
                    // A new list holding the same test objects, so adding to or removing from the
                    // result leaves the sample's list as it was.
                    List<IConsistencyTest> result = new List<IConsistencyTest>(this.tests);
                    return result;
                }
			}
			set
			{
                lock (this)
                {
                    // Cast throws InvalidCastException if any element is not a ConsistencyTest. A
                    // null value stores null.
                    this.tests = ((value == null) ? null : value.Cast<ConsistencyTest>().ToList<ConsistencyTest>());
                }
			}
		}

		public DateTime? SampleAnalyzeTime
		{
			get
			{
                lock (this)
                {
                    List<ConsistencyTest> list = this.tests;
                    if (list == null || list.Count <= 0)
                    {
                        return null;
                    }
                    // Tests without AnalyseInfo are filtered out, and LINQ Max over DateTime?
                    // skips null times, so placeholders from Order do not count. For example,
                    // times 10:00, none and 10:05 give 10:05; if every time is null the result is
                    // null.
                    return (from t in list
                            select t.AnalyseInfo into i
                            where i != null
                            select i into i
                            select i.AnalyseTime).Max();
                }
			}
		}

		public string Version
		{
			get
			{
                lock (this)
                {
                    return this.version;
                }
			}
		}

		public ResolvedState ResolvedState
		{
			get
			{
				return ResolvedState.UnResolved;
			}
			set
			{
				this.resolvedState = value;
			}
		}

		public AbnormalAlertType SampleAlertFlags
		{
			get
			{
                lock (this)
                {
                    return this.sampleAlertFlags;
                }
			}
			set
			{
                lock (this)
                {
                    this.sampleAlertFlags = value;
                }
			}
		}

		public CrpCorrectInfo CrpCorrectInfo
		{
			get
			{
                lock (this)
                {
                    return (CrpCorrectInfo)this.crpCorrectInfo.Clone();
                }
			}
			set
			{
                lock (this)
                {
                    // Stores a clone of the given value, so later changes to the caller's object
                    // are not seen here.
                    this.crpCorrectInfo = (CrpCorrectInfo)value.Clone();
                }
			}
		}

		public bool IsIdentified(string specifiedSampleId, ItemType specifiedItemType)
		{
			if (string.IsNullOrEmpty(specifiedSampleId))
			{
				throw new ArgumentNullException("specifiedSampleId");
			}
			// Both the ID and the item type must equal the stored values. Each property takes the
			// lock on its own.
			return this.SampleID == specifiedSampleId && specifiedItemType == this.ItemType;
		}

		public override string ToString()
		{
            return string.Format(CultureInfo.CurrentCulture, "ConsistencySample(Identifier={0},SampleID={1})", new object[]
			{
				this.Identifier,
				this.SampleID
			});
		}

		public bool EditSampleRefGroupName(string matchedRefGroupName)
		{
			// isSuccess stays false only if the assignment throws; in that case the finally block
			// logs and the exception propagates.
			bool isSuccess = false;
			bool result;
			try
			{
                lock (this)
                {
                    // Writes to the stored sampleInfo, not to the clone that the SampleInfo getter
                    // returns.
                    this.sampleInfo.RefGroup = matchedRefGroupName;
                    isSuccess = true;
                    result = true;
                }
			}
			finally
			{
				if (!isSuccess)
				{
					TraceLogger.RecordInfo("ConsistencySample.EditSampleRefGroupName:fail, sampleinfo is {0},matchedRefGroupName is {1}, isSuccess is {2}.", new object[]
					{
						this.sampleInfo,
						matchedRefGroupName,
						isSuccess
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Processes every entry of analyzerResults.Results in order, dispatching on runtime type.
		/// AnalyzerResult goes to the private Match, AnalyzerCrpResult to MergeCRP, and
		/// AnalyzerSaaResult to MatchSaa; entries of any other type are skipped. matchedTests stays
		/// null when Results is empty.
		/// </summary>
		public CommonMatchResult Match(AnalyzerResults analyzerResults, out List<IConsistencyTest> matchedTests)
		{
            matchedTests = null;
			if (null == analyzerResults)
			{
				throw new ArgumentNullException("analyzerResults");
			}
			bool isSuccess = false;
			IConsistencyTest consistencyTest = null;
			List<AnalyzerResultBase> list = null;
			CommonMatchResult commonMatchResult = new CommonMatchResult();
			CommonMatchResult result;
			try
			{
                lock (this)
                {
                    if (this.tests == null)
                    {
                        this.tests = new List<ConsistencyTest>();
                    }
                    list = analyzerResults.Results;
                    if (list.Count > 0)
                    {
                        // Only created when there is at least one result, so callers must handle a
                        // null list for an empty result set.
                        matchedTests = new List<IConsistencyTest>();
                    }
                    foreach (AnalyzerResultBase current in list)
                    {
                        if (current is AnalyzerResult)
                        {
                            // A later blood result overwrites MatchRes from an earlier one, so the
                            // returned value reflects the last one. For example, [blood, crp]
                            // gives MatchRes from the blood result and MergeCRPRes = CrpAdded. A
                            // Repeat leaves consistencyTest null, so nothing is added for it.
                            commonMatchResult.MatchRes = this.Match(((AnalyzerResult)current).SampleInfo, ((AnalyzerResult)current).AnalyzeInfo, ((AnalyzerResult)current).TestParameters, ((AnalyzerResult)current).Alarms, ((AnalyzerResult)current).GraphData, out consistencyTest);
                            if (consistencyTest != null)
                            {
                                matchedTests.Add(consistencyTest);
                            }
                        }
                        else
                        {
                            if (current is AnalyzerCrpResult)
                            {
                                commonMatchResult.MergeCRPRes = this.MergeCRP((AnalyzerCrpResult)current);
                                // MergeCRP has just appended a CRP test at the end of the list, so
                                // FindLast returns that new test.
                                matchedTests.Add(this.tests.FindLast(t => TestType.Crp == t.Type));
                            }
                            else
                            {
                                if (current is AnalyzerSaaResult)
                                {
                                    this.MatchSaa((AnalyzerSaaResult)current);
                                    // As with CRP, FindLast picks the SAA test that MatchSaa has
                                    // just appended.
                                    matchedTests.Add(this.tests.FindLast(t => TestType.SAA == t.Type));
                                }
                            }
                        }
                    }
                    result = commonMatchResult;
                }
			}
			finally
			{
				if (!isSuccess)
				{
					TraceLogger.RecordInfo("ConsistencySample.Match:fail, analyzerResults is {0}, matchedTest is {1}, isSuccess is {2}.", new object[]
					{
						analyzerResults,
						consistencyTest,
						isSuccess
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Merges one blood routine result. All five arguments must be non-null, and the checks run
		/// before the lock is taken. The outcome is Repeat when a blood routine test already has
		/// the same analyse time. Otherwise the first time-less blood routine placeholder is filled
		/// in place, and if there is none a new test is appended.
		/// </summary>
		private MatchResult Match(SampleInfo sampleInfo, AnalyseInfo analyseInfo, Parameters testParams, AbnormalAlarm alarms, GraphData graphData, out IConsistencyTest matchedTest)
		{
            matchedTest = null;
			if (sampleInfo == null)
			{
				throw new ArgumentNullException("sampleInfo");
			}
			if (analyseInfo == null)
			{
				throw new ArgumentNullException("analyseInfo");
			}
			if (testParams == null)
			{
				throw new ArgumentNullException("testParams");
			}
			if (alarms == null)
			{
				throw new ArgumentNullException("alarms");
			}
			if (graphData == null)
			{
				throw new ArgumentNullException("graphData");
			}
			bool containsDuplicateTest = false;
			ConsistencyTest noResultTest = null;
			bool isOrderSampleModeMatch = false;
			bool isOrderBloodModeMatch = false;
			bool isOrderAnalyzeModeMatch = false;
			bool isRBTestsFilled = false;
			bool isSuccess = false;
			MatchResult result;
			try
			{
                lock (this)
                {
                    if (this.tests == null)
                    {
                        this.tests = new List<ConsistencyTest>();
                    }
                    // Uses Nullable equality, so two unset times also count as equal. An incoming
                    // result without a time is therefore a Repeat whenever a time-less blood
                    // routine test exists. On Repeat, nothing on the sample changes.
                    containsDuplicateTest = this.tests.Any(t => TestType.BloodRoutine == t.Type && t.AnalyseInfo.AnalyseTime == analyseInfo.AnalyseTime);
                    if (containsDuplicateTest)
                    {
                        result = MatchResult.Repeat;
                    }
                    else
                    {
                        // A placeholder is a blood routine test whose AnalyseTime has no value,
                        // such as one created by Order. Filling it keeps its identifier, so
                        // references to it stay valid.
                        noResultTest = this.tests.FirstOrDefault(t => TestType.BloodRoutine == t.Type && !t.AnalyseInfo.AnalyseTime.HasValue);
                        if (noResultTest != null)
                        {
                            // Only the reference group and the recheck suggestion are taken from
                            // the incoming sample info. The ID, item type and other fields of the
                            // stored info stay as they were.
                            this.sampleInfo.RefGroup = sampleInfo.RefGroup;
                            this.sampleInfo.IsSuggestRecheck = sampleInfo.IsSuggestRecheck;
                            // These three comparisons between ordered and measured modes feed only
                            // the failure log; they do not change the result.
                            isOrderSampleModeMatch = ((AnalyseInfo)noResultTest.AnalyseInfo).SampleMode == analyseInfo.SampleMode;
                            isOrderBloodModeMatch = ((AnalyseInfo)noResultTest.AnalyseInfo).BloodMode == analyseInfo.BloodMode;
                            isOrderAnalyzeModeMatch = ((AnalyseInfo)noResultTest.AnalyseInfo).AnalyseMode == analyseInfo.AnalyseMode;
                            noResultTest.AnalyseInfo = analyseInfo;
                            noResultTest.Parameters = testParams;
                            noResultTest.FlagAlarms = alarms;
                            // Wraps graphData with a factory that returns the same instance.
                            noResultTest.GraphDataInternal = new LightWeight<GraphData>(graphData, () => graphData);
                            matchedTest = noResultTest;
                            isSuccess = true;
                            result = MatchResult.Matched;
                        }
                        else
                        {
                            // The new test takes the sample's own ID, read through the cloning
                            // SampleInfo getter, not the ID in the incoming sampleInfo.
                            matchedTest = ConsistencySample.CreateTest(this, analyseInfo, graphData, testParams, alarms, this.SampleInfo.SampleID);
                            this.tests.Add((ConsistencyTest)matchedTest);
                            isSuccess = true;
                            result = MatchResult.Matched;
                        }
                    }
                }
			}
			finally
			{
				if (!isSuccess)
				{
					TraceLogger.RecordInfo("ConsistencySample.Match:fail, sampleInfo, analyseInfo is {0}, testParams is {1}, alarms is {2}, graphData is {3}, matchedTest is {4}, containsDuplicateTest is {5}, noResultTest is {6}, isOrderSampleModeMatch is {7}, isOrderBloodModeMatch is {8}, isOrderAnalyzeModeMatch is {9}, isRBTestsFilled is {10}, isSuccess is {11}.", new object[]
					{
						sampleInfo,
						analyseInfo,
						testParams,
						alarms,
						graphData,
						matchedTest,
						containsDuplicateTest,
						noResultTest,
						isOrderSampleModeMatch,
						isOrderBloodModeMatch,
						isOrderAnalyzeModeMatch,
						isRBTestsFilled,
						isSuccess
					});
				}
			}
			return result;
		}

		/// <summary>
		/// Always appends a new CRP test and returns CrpAdded. It neither fills a CRP placeholder
		/// created by Order nor checks for duplicates. Analyse info is cloned, while parameters and
		/// alarms are stored as given. SampleID comes from the CRP result, not from this sample.
		/// </summary>
		private MergeCRPResult MergeCRP(AnalyzerCrpResult crp)
		{
			if (crp == null)
			{
				throw new ArgumentNullException("crp");
			}
            lock (this)
            {
                if (this.tests == null)
                {
                    this.tests = new List<ConsistencyTest>();
                }
                ConsistencyTest consistencyTest = new ConsistencyTest(this, GuidCreator.NewGuid().ToString());
                consistencyTest.Type = TestType.Crp;
                consistencyTest.AnalyseInfo = (CrpAnalyseInfo)crp.AnalyzeInfo.Clone();
                consistencyTest.Parameters = crp.Parameters;
                consistencyTest.FlagAlarms = crp.Alaram;
                consistencyTest.CorrectInfo = this.CrpCorrectInfo;
                consistencyTest.SampleID = crp.SampleInfo.SampleID;
                this.tests.Add(consistencyTest);
                return MergeCRPResult.CrpAdded;
            }
		}

		/// <summary>
		/// Works like MergeCRP for SAA results: always appends, sets no correction info, and
		/// returns nothing.
		/// </summary>
		private void MatchSaa(AnalyzerSaaResult saaResult)
		{
			if (saaResult == null)
			{
				throw new ArgumentException("saaResult");
			}
            lock (this)
            {
                if (this.tests == null)
                {
                    this.tests = new List<ConsistencyTest>();
                }
                ConsistencyTest consistencyTest = new ConsistencyTest(this, GuidCreator.NewGuid().ToString());
                consistencyTest.Type = TestType.SAA;
                consistencyTest.AnalyseInfo = (AnalyseInfo)saaResult.AnalyzeInfo.Clone();
                consistencyTest.Parameters = saaResult.Parameters;
                consistencyTest.FlagAlarms = saaResult.Alaram;
                consistencyTest.SampleID = saaResult.SampleInfo.SampleID;
                this.tests.Add(consistencyTest);
            }
		}

		/// <summary>
		/// All or nothing: if any identifier does not match a test, the result is null. Matches
		/// come back sorted by ascending analyse time, with unset times first. For example, ids [a,
		/// b] with a at 10:00 and b at 09:00 give [b, a]. Repeated ids give repeated entries, and
		/// an empty input gives an empty list.
		/// </summary>
		public List<IConsistencyTest> GetRelatedTests(List<string> testsIdentifier)
		{
			if (testsIdentifier == null)
			{
				throw new ArgumentNullException("testsIdentifier");
			}            
            lock (this)
            {
                List<ConsistencyTest> list = new List<ConsistencyTest>();
                foreach (string testId in testsIdentifier)
                {
                    ConsistencyTest consistencyTest = this.tests.Find(t => t.Identifier.Equals(testId));
                    if (consistencyTest == null)
                    {
                        return null;
                    }
                    list.Add(consistencyTest);
                }
                return list.OrderBy(t => t.AnalyseInfo.AnalyseTime).Cast<IConsistencyTest>().ToList<IConsistencyTest>();
            }
		}

		public bool CheckVersion(string appCurVersion)
		{
			// Plain ordinal string comparison against the current version, done without taking the
			// lock.
			return appCurVersion == this.version;
		}

		/// <summary>
		/// Rewrites the first CRP test in the list; FirstOrDefault picks the earliest, not the
		/// latest. Returns false when there is no CRP test. Otherwise it replaces the analyse info,
		/// parameters and alarms with those from crp and returns true.
		/// </summary>
		public bool CorrectCRP(AnalyzerCrpResult crp)
		{
			if (crp == null)
			{
				throw new ArgumentNullException("crp");
			}
			ConsistencyTest consistencyTest = null;
			bool isSuccess = false;
			bool allLimitsConverted = true;
			bool result;
            lock (this)
            {
                try
                {
                    consistencyTest = this.tests.FirstOrDefault(t => TestType.Crp == t.Type);
                    if (consistencyTest == null)
                    {
                        result = false;
                    }
                    else
                    {
                        consistencyTest.AnalyseInfo = (CrpAnalyseInfo)crp.AnalyzeInfo.Clone();
                        Parameters parameters = crp.Parameters;
                        // Reference limits are carried over only when both the stored and the
                        // incoming parameter sets exist. Otherwise the incoming set is used
                        // unchanged.
                        if (consistencyTest.Parameters != null && crp.Parameters != null)
                        {
                            parameters = (Parameters)crp.Parameters.Clone();
                            Parameters storedParameters = consistencyTest.Parameters;
                            Dictionary<string, string> currentParamUnit = UnitContext.Instance.CurrentParamUnit;
                            // For each incoming parameter with a same-named stored one, the stored
                            // High and Low are converted from the stored unit into the incoming
                            // unit and written onto the clone. Incoming parameters with no stored
                            // counterpart keep their own limits.
                            foreach (ParamObject param in parameters)
                            {
                                ParamObject paramObject = storedParameters.FirstOrDefault(delegate(ParamObject p)
                                {
                                    return p.Name == param.Name;
                                });
                                if (paramObject != null)
                                {
                                    object high = UnitConvertor.UnitConvert(paramObject.Name, paramObject.Unit, param.Unit, paramObject.High);
                                    object low = UnitConvertor.UnitConvert(paramObject.Name, paramObject.Unit, param.Unit, paramObject.Low);
                                    if (high != null && low != null)
                                    {
                                        param.High = (double)high;
                                        param.Low = (double)low;
                                    }
                                    else
                                    {
                                        TraceLogger.RecordInfo("ConsistencySample.CorrectCRP failed because of convert high low litmit unit, test is {0}, crp is {1}", new object[]
                                        {
                                            consistencyTest,
                                            crp
                                        });
                                        // One failed conversion stops the loop and discards the
                                        // partly edited clone. The test then gets crp.Parameters
                                        // with no stored limits carried over.
                                        allLimitsConverted = false;
                                        break;
                                    }
                                }
                            }
                        }
                        if (allLimitsConverted)
                        {
                            consistencyTest.Parameters = parameters;
                        }
                        else
                        {
                            consistencyTest.Parameters = crp.Parameters;
                        }
                        consistencyTest.FlagAlarms = crp.Alaram;
                        isSuccess = true;
                        result = true;
                    }
                }
                finally
                {
                    // Runs both when no CRP test exists and when an exception is thrown, since
                    // isSuccess is set only at the end of the success path.
                    TraceLogger.RecordInfoIf(!isSuccess, "ConsistencySample.CorrectCRP failed, test is {0}, crp is {1}", new object[]
                    {
                        consistencyTest,
                        crp
                    });
                }
            }
			return result;
		}

		/// <summary>
		/// Removes every listed test that belongs to this sample, even when others in the list are
		/// missing. It returns true only if all were present. For example, [t1, tX] with tX unknown
		/// removes t1 and returns false. A null or empty list returns false and logs nothing.
		/// </summary>
		public bool RemoveTests(List<IConsistencyTest> removeTests)
		{
			bool hasMissingTest = false;
			bool result;
			try
			{
                lock (this)
                {
                    if (removeTests != null && removeTests.Count > 0)
                    {
                        hasMissingTest = removeTests.Exists(t => !this.tests.Contains<IConsistencyTest>(t));
                        foreach (IConsistencyTest current in removeTests)
                        {
                            // The cast throws InvalidCastException for an IConsistencyTest that is
                            // not a ConsistencyTest.
                            if (this.tests.Contains((ConsistencyTest)current))
                            {
                                this.tests.Remove((ConsistencyTest)current);
                            }
                        }
                        result = !hasMissingTest;
                    }
                    else
                    {
                        result = false;
                    }
                }
			}
			finally
			{
				TraceLogger.RecordInfoIf(hasMissingTest, "ConsistencySample.RemoveTestItems:fail, removeTests is {0}.", new object[]
				{
					removeTests
				});
			}
			return result;
		}
        
        public IList<AnalyseInfoBase> GetAllAnalyzeInfo()
        {
            lock (this)
            {
                // Lists one entry per test in list order, including placeholders whose analyse
                // time is unset.
                return this.tests.Select(t => t.AnalyseInfo).ToList();
            }
        }

		/// <summary>
		/// Adds placeholder tests for an order. One mode string can name both groups, and each
		/// group found gets its own test, with the mode narrowed by GetMode. The placeholders carry
		/// empty parameters, alarms and, for blood routine, empty graph data. The private Match
		/// later fills a blood routine test only if its AnalyseTime has no value. CorrectCRP
		/// rewrites the first CRP test, which is this placeholder when it was added before any CRP
		/// result.
		/// </summary>
		public void Order(AnalyzerResponse order)
		{
			bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // A null order or missing parts turn into empty strings here instead of
                    // throwing.
                    AnalyseInfo analyseInfo = ((order == null) ? null : order.AnalyzeInfo);
                    SampleInfo sampleInfo = ((order == null) ? null : order.SampleInfo);
                    string analyseMode = (analyseInfo == null) ? string.Empty : analyseInfo.AnalyseMode;
                    string sampleID = (sampleInfo == null) ? string.Empty : sampleInfo.SampleID;
                    if (AnalyzeModeWords.HasMode(analyseMode, AnalyzeModeGroup.BloodRoutine))
                    {
                        AnalyseInfo bloodAnalyseInfo = new AnalyseInfo(analyseInfo);
                        bloodAnalyseInfo.AnalyseMode = AnalyzeModeWords.GetMode(analyseMode, AnalyzeModeGroup.BloodRoutine);

                        tests.Add(CreateTest(this, bloodAnalyseInfo, new GraphData(), new Parameters(), new AbnormalAlarm(), sampleID));
                    }
                    if (AnalyzeModeWords.HasMode(analyseMode, AnalyzeModeGroup.Crp))
                    {
                        CrpAnalyseInfo crpAnalyseInfo = new CrpAnalyseInfo(analyseInfo);
                        crpAnalyseInfo.AnalyseMode = AnalyzeModeWords.GetMode(analyseMode, AnalyzeModeGroup.Crp);
                        tests.Add(CreateTest(this, crpAnalyseInfo, new Parameters(), new AbnormalAlarm(), sampleID));
                    }
                    if (sampleInfo != null)
                    {
                        SampleInfo currentSampleInfo = this.sampleInfo;
                        // The order's sample details replace the stored ones, but the sample's ID,
                        // item type and creation time keep their current values. The setter
                        // rejects null and takes the lock again, which is allowed because the lock
                        // is reentrant.
                        this.SampleInfo = new SampleInfo(sampleInfo)
                        {
                            SampleID = currentSampleInfo.SampleID,
                            ItemType = currentSampleInfo.ItemType,
                            CreateTime = currentSampleInfo.CreateTime
                        };
                    }
                    isSuccess = true;
                }
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ConsistencySample.Order:fail, order is {0}", new object[]
                {
                    order
                });
            }
		}

		/// <summary>
		/// Works in two phases. First it builds a new parameter set for every test from a clone of
		/// ParametersInCurrentUnit. If RefGroupHelper fails for any test, it stops before the write
		/// phase, so no test changes. Otherwise EditTestParameters stores the new sets, which are
		/// expressed in the current units.
		/// </summary>
		public bool UpdateParamRefLimits(Dictionary<string, ParamObject> paramLimitsDic)
		{
			bool isSuccess = false;
            bool result = true;
			try
			{
                Dictionary<string, Parameters> dictionary = new Dictionary<string, Parameters>();
                lock (this)
                {
                    foreach (ConsistencyTest test in this.tests)
                    {
                        Parameters parameters = (Parameters)test.ParametersInCurrentUnit.Clone();
                        result = RefGroupHelper.UpdateParamRefLimits(paramLimitsDic, parameters);
                        if (!result)
                        {
                            break;
                        }
                        // Dictionary.Add throws ArgumentException if two tests share an
                        // identifier.
                        dictionary.Add(test.Identifier, parameters);
                    }
                    if (result)
                    {
                        isSuccess = this.EditTestParameters(dictionary);
                    }
                    else
                    {
                        // This logs on the failure path, and the finally block logs the same call
                        // again because isSuccess is still false.
                        TraceLogger.RecordInfo("ConsistencySample.UpdateParamRefLimits fail, this is {0}, dict is {1}.", new object[]
					    {
						    this,
						    paramLimitsDic
					    });
                    }
                    return isSuccess;
                }
			}
			finally
			{
				if (!isSuccess)
				{
					TraceLogger.RecordInfo("ConsistencySample.UpdateParamRefLimits, this is {0}, dict is {1}.", new object[]
					{
						this,
						paramLimitsDic
					});
				}
			}
		}

		/// <summary>
		/// Builds a blood routine test with a fresh GUID identifier. The graph data is wrapped with
		/// a factory that returns the same instance.
		/// </summary>
		private static ConsistencyTest CreateTest(IConsistencySample owner, AnalyseInfo analyseInfo, GraphData graphData, Parameters testParams, AbnormalAlarm alarms, string sampleID)
		{
			string identifier = GuidCreator.NewGuid().ToString();
			return new ConsistencyTest(owner, identifier)
			{
				Type = TestType.BloodRoutine,
				AnalyseInfo = analyseInfo,
				GraphDataInternal = new LightWeight<GraphData>(graphData, () => graphData),
				Parameters = testParams,
				FlagAlarms = alarms,
				SampleID = sampleID
			};
		}

		/// <summary>
		/// CRP overload: no graph data. Type is Crp, and the identifier is a fresh GUID.
		/// </summary>
		private static ConsistencyTest CreateTest(IConsistencySample owner, CrpAnalyseInfo analyseInfo, Parameters testParams, AbnormalAlarm alarms, string sampleID)
		{
			string identifier = GuidCreator.NewGuid().ToString();
			return new ConsistencyTest(owner, identifier)
			{
				Type = TestType.Crp,
				AnalyseInfo = analyseInfo,
				GraphDataInternal = null,
				Parameters = testParams,
				FlagAlarms = alarms,
				SampleID = sampleID
			};
		}

		internal void UpdateVersion()
		{
			string oldVersion = this.version;
			// Any caller comparing with the old value through CheckVersion now gets false.
			this.version = GuidCreator.NewGuid().ToString();
			TraceLogger.RecordInfo("ConsistencySample.UpdateVersion:oldVer is {0}, newVer is {1}.", new object[]
			{
				oldVersion,
				this.version
			});
		}

		/// <summary>
		/// Checks first that every key names an existing test, so a single unknown identifier
		/// returns false and changes nothing. Only then does it assign each parameter set. An empty
		/// dictionary passes the check and returns true.
		/// </summary>
		private bool EditTestParameters(Dictionary<string, Parameters> dict)
		{
			bool isSuccess = false;
			bool result;
			try
			{
                lock (this)
                {
                    if (!dict.Keys.All(delegate(string id)
                    {
                        return this.tests.Exists(t => t.Identifier == id);
                    }))
                    {
                        result = false;
                    }
                    else
                    {
                        using (Dictionary<string, Parameters>.Enumerator enumerator = dict.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                var kvp = enumerator.Current;
                                ConsistencyTest consistencyTest = this.tests.FirstOrDefault(t => t.Identifier == kvp.Key);
                                
                                if (consistencyTest != null)
                                {
                                    // The check above guarantees a match for every key, so each
                                    // entry is written.
                                    consistencyTest.Parameters = kvp.Value;
                                }
                            }
                        }
                        isSuccess = true;
                        result = isSuccess;
                    }
                }
			}
			finally
			{
				if (!isSuccess)
				{
					TraceLogger.RecordInfo("Sample.EditTestParameters, this is {0}, dict is {1}, isSuccess is {2}.", new object[]
					{
                        this,
                        dict,
						isSuccess
					});
				}
			}
			return result;
		}	
	}
}
