using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using System;
using Quavito.Hematology.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CoreDomains
{
    partial class Sample : ARWithSnapShot<string, DataSetSnapshot>, ISample, IEntityObjectRoot<string>, IRuleProcessAdapter, IRuleProcessDataAccessor, IAnalyzeSample, ITubeBasicAccess
    {
        #region ISample Members

        /// <summary>
        /// Set current test.
        /// </summary>
        /// <param name="testID">The id of the test to be set as current, other tests of the same type
        /// are set to ResultType.OutDate</param>
        /// <returns>True if set current test successfully, otherwise, false.</returns>
        public bool SetCurrentTest(string testID)
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    var test = tests.FirstOrDefault(t => t.Identifier == testID);
                    if (test == null)
                    {
                        return false;
                    }
                    var type = test.Type;
                    foreach (var t in tests)
                    {
                        if (type == t.Type)
                        {
                            // Within the type of the chosen test, exactly one test ends up Current
                            // and all the others become OutDate. Tests of other types are not
                            // touched.
                            if (t.Identifier == testID)
                                t.State = ResultType.Matched;
                            else
                                t.State = ResultType.Repeated;
                        }
                    }
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                // A missing test id is only traced. No exception is thrown.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Sample.SetCurrentTest, this is {0},isSuccess is {1}.",
                        this, isSuccess);
                }
                else
                {
                    // This runs only on success, and after the lock has been released.
                    OnCurrentTestChanged();
                }
            }
        }

        /// <summary>
        /// Get current test by test type
        /// </summary>
        /// <param name="testType">test type.</param>
        /// <returns>If success, returns current test, otherwise, returns null.</returns>
        public ITest GetCurrentTest(TestType testType)
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // A sample without a tests list has no current test, and null is returned.
                    if (tests == null)
                        return null;

                    var test = tests.FirstOrDefault(
                        t => ResultType.Matched == t.State && t.Type == testType);

                    isSuccess = null != test;
                    return test;
                }
            }
            finally
            {
                // A missing current test is traced as a failure even though null is a normal
                // return value.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Sample.GetCurrentTest, this is {0}, "
                        + "is Success is {1}, testType is {2}",
                        this, isSuccess, testType);
                }
            }
        }

        /// <summary>
        /// Get range of tests.
        /// </summary>
        /// <param name="testsIdentifier">A list of test id, it must not be null.</param>
        /// <returns>Return range of tests, which is consisted of test id in the given testsIdentifier,
        /// if any test id is not found in the sample, returns null.</returns>
        public List<ITest> GetRelatedTests(List<string> testsIdentifier)
        {
            if (testsIdentifier == null)
            {
                throw new ArgumentNullException("testsIdentifier");
            }
            lock (this)
            {
                List<Test> listResults = new List<Test>();
                foreach (string testId in testsIdentifier)
                {
                    Test test = tests.Find(t => t.Identifier.Equals(testId));
                    if (test == null)
                    {
                        // One unknown id makes the whole result null, not a partial list.
                        // Duplicate ids give duplicate entries, and an empty input gives an empty
                        // list.
                        return null;
                    }
                    listResults.Add(test);
                }
                // The result is sorted by analyse time, not by the order of the given ids.
                return listResults.OrderBy(t => t.AnalyseInfo.AnalyseTime).Cast<ITest>().ToList();
            }
        }

        public bool EditMorphologyParameters(Parameters parameters)
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    morphologyCheckResult = parameters;
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Sample.EditMorphologyParameters, this is {0},isSuccess is {1}.",
                        this, isSuccess);
                }
            }
        }

        /// <summary>
        /// merge Diff or Cbc ResultShift,record the report modification info
        /// </summary>
        /// <param name="reportType">where is the report from</param>
        /// <param name="targetState">the shift Result State after require</param>
        /// <param name="version">the Datetime info whether the sample has been edited</param>
        /// <returns>the result of the shift operation</returns>
        public OperateResult ShiftAuditMethod(ReportType reportType, SampleState targetState, string version)
        {
            SampleOperateState oriOperateState = SampleOperateState.Idle;
            bool checkVersionOK = false;
            Report report = null;
            SampleState reportState = SampleState.None;
            OperateResult shiftOk = OperateResult.False;
            bool isReportUpdated = false;
            bool isSuccess = false;

            try
            {
                lock (this)
                {
                    oriOperateState = operateState;
                    // Audit shifts are only allowed while the sample is in the Default operate
                    // state. The version is checked after this state check.
                    if (oriOperateState != SampleOperateState.Idle)
                    {
                        return OperateResult.NotToday;
                    }

                    checkVersionOK = CheckVersion(version);
                    if (!checkVersionOK)
                    {
                        return OperateResult.OutOfDate;
                    }

                    report = GetReportInternal(reportType);
                    reportState = report == null ? SampleState.None : report.State;           //current state

                    shiftOk = report == null ? OperateResult.False :                   //can not find target report to change
                        report.ShiftAuditMethod(targetState, out isReportUpdated);

                    if (shiftOk == OperateResult.True)
                    {
                        // The manual resolved state is applied only when the shift succeeded and
                        // actually changed the report.
                        if (isReportUpdated)                                                         //the report has been modified
                            Resolve(ResolvedState.Resolved);
                    }

                    // The version changes whenever the report was modified, even when the shift
                    // itself did not return Ok. Clients holding the old version then get
                    // VersionOutdated on their next call.
                    if (isReportUpdated)                                                                //no matter changestatefail or success,version must update
                        UpdateVersion();

                    isSuccess = shiftOk == OperateResult.True;                                        //trace info only for whole function success
                    return shiftOk;
                }
            }
            finally
            {
                // The values traced here are captured before any early return, so a failed call
                // logs how far the checks got.
                TraceLogger.RecordInfoIf(!isSuccess, "Sample.ShiftAuditMethod:fail, this is {0}, reportType is {1}, "
                    + "targetState is {2}, opstate is {3}, checkVersionOK is {4}, "
                    + "targetReport is {5}, currentReportState is {6}, shiftRes is {7}, isReportUpdated is {8}.",
                    this, reportType, targetState, oriOperateState, checkVersionOK, report, reportState, shiftOk, isReportUpdated);
            }
        }

       /// <summary>
        /// Check whether the version is same with that in the sample.
        /// Sometimes the sample may be edited.
        /// </summary>
        /// <param name="version">The version is a date time string.</param>
        /// <returns>Return whether the version is the same, if the version 
        /// is not same, this function return false, otherwise returns true.</returns>
        public bool CheckVersion(string version)
        {
            // This is an exact string comparison, and the version is not parsed as a date.
            return version == this.version;
        }

        /// <summary>
        /// Check whether the sample TAT time is reached.
        /// </summary>
        /// <param name="cfg">The duration of TAT.</param>
        /// <returns>Returns whether the TAT time is reached.</returns>
        public bool CheckTATState(TATInfo cfg)
        {
            return CheckTATState(cfg, DateTimeHelper.Now);
        }

        /// <summary>
        /// Check whether TAT is reached.
        /// </summary>
        /// <param name="cfg">cfg.</param>
        /// <param name="time">time.</param>
        /// <returns>returns.</returns>
        public bool CheckTATState(TATInfo cfg, DateTime time)
        {
            lock (this)
            {
                // TAT is only checked for samples in the Default operate state. Any other state
                // always yields false.
                if (operateState == SampleOperateState.Idle)
                {
                    var result = false;
                    foreach (var report in reports)
                    {
                        var b = report.CheckTATState(cfg, time, tATStartTime);
                        // Every report is still evaluated after one has reached its TAT. The
                        // result is true if any report reached it, and false when there are no
                        // reports.
                        result = result ? true : b;
                    }
                    return result;
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Query parameters for crp correct
        /// </summary>
        /// <param name="forCrpCorrecting">for crp correcting</param>
        /// <param name="correctedInfo">crp correct info</param>
        /// <returns>parameters</returns>
        public Parameters QueryParametersForInstrument(bool forCrpCorrecting, out CrpCorrectInfo correctedInfo)
        {
            correctedInfo = new CrpCorrectInfo(string.Empty, string.Empty);
            // Without CRP correction, the sample's current parameters are returned and
            // correctedInfo keeps both identifiers empty.
            if (!forCrpCorrecting)
            {
                return CurrentParameters;
            }

            var test = GetCurrentTest(TestType.BloodRoutine);
            Parameters parameters = null;
            // A LIS test takes priority over the current CBC test. In that case only
            // LisTestIdentifier is filled in, and TestIdentifier stays empty.
            if (LisTest != null)
            {
                correctedInfo.LisTestIdentifier = lisTest.LisTestId;
                parameters = LisTest.Parameters;
            }
            else
            {
                correctedInfo.TestIdentifier = test == null ? string.Empty : test.Identifier;
                // With no current CBC test, an empty parameter set and an empty test identifier
                // are returned.
                parameters = test == null ? new Parameters() : test.ParametersInCurrentUnit;
            }

            return parameters;
        }

        /// <summary>
        /// implementation according to interface 
        /// </summary>
        /// <param name="smear">smear result of analyzer</param>
        /// <returns>merge result</returns>
        public MergeSmearResult MergeSmear(AnalyzerSmearResult smear)
        {
            if (null == smear)
            {
                throw new ArgumentNullException("smear");
            }

            ItemSource oriSmearItemSource = ItemSource.Default;
            ItemSource smearItemSource = smear.ItemSource;
            var result = MergeSmearResult.SmearAdded;
            string remainTestItemsTmp = string.Empty;
            try
            {
                lock (this)
                {
                    if (null == tests)
                    {
                        // The tests list is created lazily, so the first merge also works on a
                        // sample that has no tests yet.
                        tests = new List<Test>();
                    }
                    remainTestItemsTmp = remainTestItems;
                    bool isContainSmear = tests.Exists(t => TestType.Smear == t.Type);
                    // At most one smear test is kept per sample. When one exists, the first is
                    // updated in place instead of another being added.
                    Test test = isContainSmear ? tests.FirstOrDefault(t => TestType.Smear == t.Type) : new Test(this, GuidCreator.NewGuid().ToString());       //find test if any update update it,else add it

                    //backup data to trace finally
                    oriSmearItemSource = test.ItemSource;

                    //update data
                    test.State = ResultType.Matched;
                    // Type must be set before InitTransmitState, because the transmit state is
                    // derived from test.Type.
                    test.Type = TestType.Smear;
                    test.TransmitState = TransmitStateHelper.InitTransmitState(test.Type);
                    test.AnalyseInfo = (SmearAnalyseInfo)smear.AnalyzeInfo.Clone();
                    var smearResult = test.SmearResult;
                    test.SmearResult = smear.Result;
                    // The result counts as analyzer-sourced if the existing smear test already
                    // was, if the incoming smear is, or if the remaining test items still contain
                    // "SMST". Otherwise it is marked as user-entered.
                    test.ItemSource = (isContainSmear && ItemSource.Default == oriSmearItemSource)
                        || ItemSource.Default == smearItemSource                                                 //if orihas or update is actual then update to actual
                        || remainTestItemsTmp.Contains("SMST")               //if the remain contains the smear item ,then the update ItemSource is actual
                        ? ItemSource.Default : ItemSource.Extra;

                    //add to tests if is new
                    if (!isContainSmear)
                    {
                        tests.Add(test);
                    }

                    // "SMST" is reported as the merged item only for a pathologic smear. Otherwise
                    // an empty item is passed.
                    OnResultMergeFinished(SmearResult.Fail == smear.Result ? "SMST" : string.Empty,
                        new TestType[] { test.Type });

                    //update TAT timer start time
                    UpdateTATTime(smear.AnalyzeInfo.AnalyseTime);

                    // smearResult holds the value from before this merge. A non-default value
                    // means the sample already had a smear result, so the merge counts as a
                    // reanalysis.
                    result = default(SmearResult) != smearResult ? MergeSmearResult.SmearRefreshed : MergeSmearResult.SmearAdded;
                    return result;
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.RecordInfo(e);
                // Critical exceptions are rethrown. Any other exception is logged and reported as
                // SmearAdded.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return MergeSmearResult.SmearAdded;
            }
            finally
            {
                TraceLogger.RecordInfo("Sample.MergeSmear:" + "oriSmearItemSource is {0}, "
                    + "smearItemSource is {1}",
                    oriSmearItemSource, smearItemSource);
            }
        }

        /// <summary>
        /// Set measure error
        /// </summary>
        /// <param name="measureError">measure error</param>
        /// <returns>Set success</returns>
        public bool SetMeasureError(bool measureError)
        {
            lock (this)
            {
                MeasureError = measureError;
            }
            // This always returns true.
            return true;
        }

        /// <summary>
        /// update remain test items
        /// </summary>
        /// <param name="remainTestItems">remain test items</param>
        /// <param name="devicePolicy">analyzer device policy</param>
        /// <param name="dilute">if the sample measure mode is dilute</param>
        /// <param name="multiQuantity">if the sample measure mode is multiQuantity</param>
        public void UpdateRemainTestItems(string remainTestItems, RerunDevicePolicy devicePolicy, bool dilute, bool multiQuantity)
        {
            bool isChanged = false;
            lock (this)
            {
                //update AnalyzeMode and Settings
                var oldGroups = AnalyzeModeWords.GetGroups(this.remainTestItems);
                var newGroups = AnalyzeModeWords.GetGroups(remainTestItems);
                AnalyzeModeWords.IsAllCompleted(this.remainTestItems);
                AnalyzeModeWords.IsAllCompleted(remainTestItems);

                isChanged = this.remainTestItems != remainTestItems
                     || devicePolicyRB != devicePolicy
                     || diluteRB != dilute
                     || multiQuantityRB != multiQuantity;

                // When nothing changed, reports and tests stay untouched and no change event is
                // raised.
                if (!isChanged)
                {
                    return;
                }

                this.remainTestItems = remainTestItems;
                devicePolicyRB = devicePolicy;
                diluteRB = dilute;
                multiQuantityRB = multiQuantity;
                //update AnalyzeMode corresponding report and Settings
                reports.ForEach(r =>
                        {
                            r.AdjustStateAfterReviseTestItems(oldGroups, newGroups);
                        });
                //remove tests if any invalid
                RemoveInvalidTestOutOfTestItem();
            }
            // The event is raised after the lock is released, so handlers never run while this
            // sample is locked.
            RaiseRemainTestItemsChanged();
        }

        /// <summary>
        /// remove tests if any invalid
        /// </summary>
        /// <param name="removeTests">tests to be removed</param>
        /// <returns>if remove success</returns>
        public bool RemoveTests(List<ITest> removeTests)
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // A null or empty request counts as a failure.
                    if (null == removeTests || removeTests.Count <= 0)
                    {
                        return false;
                    }

                    // This flag is true when any requested test is not part of the sample. The
                    // tests that are present are still removed, and the method returns true only
                    // when every requested test was found.
                    isSuccess = removeTests.Exists(t => !tests.Contains(t as Test));

                    foreach (ITest t in removeTests)
                    {
                        if (tests.Contains((Test)t)) tests.Remove((Test)t);
                    }

                    // Removing a current test can leave its type with no current test. This step
                    // promotes an out-of-date test of that type to current.
                    ModifyTestsResultType();
                }
                // The finally block raises OnCurrentTestChanged even when the list is null or
                // empty and false is returned.
                return !isSuccess;
            }
            finally
            {
                OnCurrentTestChanged();
                TraceLogger.RecordInfoIf(isSuccess, "Sample.RemoveTestItems:fail, removeTests is {0}.", removeTests);
            }
        }

        /// <summary>
        /// modify tests result type
        /// </summary>
        private void ModifyTestsResultType()
        {
            lock (this)
            {
                var localTests = tests;
                if (null == localTests)
                {
                    return;
                }
                var allTestTypes = new List<TestType>();
                foreach (var test in localTests)
                {
                    if (!allTestTypes.Contains(test.Type))
                    {
                        allTestTypes.Add(test.Type);
                    }
                }
                foreach (var type in allTestTypes)
                {
                    // For each type with no current test but at least one out-of-date test, the
                    // first out-of-date test in list order becomes current. That test is not
                    // necessarily the most recently analysed one.
                    if (!localTests.Exists(t => type == t.Type && ResultType.Matched == t.State)     //have no current data
                        && localTests.Exists(t => type == t.Type && ResultType.Repeated == t.State))
                    {
                        var test = localTests.FirstOrDefault(t => type == t.Type && ResultType.Repeated == t.State);
                        if (test != null)
                        {
                            test.State = ResultType.Matched;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// get the analyze info in cur sample
        /// </summary>
        /// <returns>list of analyze info</returns>
        public IList<AnalyseInfoBase> GetAllAnalyzeInfo()
        {
            IList<AnalyseInfoBase> infos;
            lock (this)
            {
                // A new list is built under the lock, so the caller gets a snapshot rather than a
                // live view of the tests.
                infos = tests.Select(t => t.AnalyseInfo).ToList();
            }
            return infos;
        }

        /// <summary>
        /// determine if sample can rerun
        /// </summary>
        /// <param name="rerunMode">rerun mode</param>
        /// <param name="specification">Specification which determine whether test type can rerun.</param>
        /// <returns>if sample can rerun</returns>
        public bool CanRerun(string rerunMode, SampleAnalyzeSpecification specification)
        {
            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            IEnumerable<string> modes;
            bool canRerun;
            lock (this)
            {
                // Select is deferred. The rerun check is made inside the lock so that the tests
                // list is enumerated while it is locked.
                modes = tests.Select(t => t.ModeAnalyzed);
                canRerun = AnalyzeModeWords.CanAutoRerun(modes, rerunMode, specification);
            }
            return canRerun;
        }

        /// <summary>
        /// suggest review
        /// </summary>
        /// <param name="info">suggest item</param>
        /// <returns>previous suggest item</returns>
        public SuggestedReexamInfo SuggestReexam(SuggestedReexamInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            SuggestedReexamInfo prevSuggestedReexamInfo;
            lock (this)
            {
                prevSuggestedReexamInfo = suggestedReexamInfo;
                // A clone is stored so that later changes to the caller's object do not alter the
                // sample. The returned previous value is null if nothing was suggested before.
                suggestedReexamInfo = (SuggestedReexamInfo)info.Clone();
            }
            return prevSuggestedReexamInfo;
        }

        /// <summary>
        /// Set the test print state
        /// </summary>
        /// <param name="testIds">test id list</param>
        /// <returns>success</returns>
        public bool SetTestPrintState(List<string> testIds)
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    List<Test> cloneTests = tests;
                    if (null == cloneTests || 0 >= cloneTests.Count)
                    {
                        return false;
                    }

                    foreach (string testId in testIds)
                    {
                        Test test = cloneTests.FirstOrDefault(m => m.Identifier == testId);
                        if (null != test)
                        {
                            // Unknown ids are skipped. True is returned even if no id matched,
                            // provided the sample has at least one test.
                            test.PrintState = TestPrintState.HasPrinted; //set print state

                            // The sample becomes Printed as soon as any one of its tests is
                            // printed.
                            if (printState != SamplePrintState.HasPrinted)  //the first time to set printed
                            {
                                printState = SamplePrintState.HasPrinted;                            //set print state 
                            }
                        }
                    }

                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Sample.SetTestPrintState:fail, this is {0}, testIds is {1}, isSuccess is {2}.",
                        this, testIds, isSuccess);
                }
            }
        }

        /// <summary>
        /// resolve the reported result
        /// </summary>
        /// <param name="state">the state to resolve</param>
        public void Resolve(ResolvedState state)
        {
            lock (this)
            {
                // ResolvedMannual is sticky. Once it is set, later calls never change the resolved
                // state.
                if (ResolvedState.Resolved != resolvedState)
                {
                    resolvedState = state;
                }
            }
        }

        /// <summary>
        /// recovery crp-corrected result for sample
        /// </summary>
        /// <param name="crp">crp result of analyzer</param>
        /// <param name="crpCorrectInfo">crp correct info</param>
        /// <param name="correctCrpTest">corrected crp test</param>
        /// <returns>recovery success</returns>
        public bool CorrectCRP(AnalyzerCrpResult crp, CrpCorrectInfo crpCorrectInfo, ITest correctCrpTest)
        {
            if (null == crp)
            {
                throw new ArgumentNullException("crp");
            }

            if (null == crpCorrectInfo)
            {
                throw new ArgumentNullException("crpCorrectInfo");
            }

            // A missing target test is reported as false rather than by an exception.
            if (null == correctCrpTest)
            {
                return false;
            }
            Test test = null;
            bool isConvertSuccess = true;
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    test = correctCrpTest as Test;
                    // A test that is not a Test instance cannot be updated, and false is returned.
                    if (null == test)
                    {
                        return false;
                    }

                    // The analyse info is replaced before the parameters are converted.
                    test.AnalyseInfo = (CrpAnalyseInfo)crp.AnalyzeInfo.Clone();

                    //convert the paramobject to same as the corrected entire paramters
                    var newParams = (Parameters)crp.Parameters.Clone();
                    var curParams = test.Parameters;
                    foreach (var param in newParams)                                                                  //crp only has a few params
                    {
                        var paramName = param.Name;
                        var itemInCurrent = curParams.FirstOrDefault(p => p.Name == paramName);                       //the same param in crt data
                        if (itemInCurrent != null)
                        {
                            var curUnit = itemInCurrent.Unit;
                            var newUnit = param.Unit;
                            // The current upper and lower limits are converted from the current
                            // unit into the unit of the incoming CRP parameters. This lets the new
                            // values keep the existing limits but expressed in the new unit. A
                            // null return means the conversion failed.
                            var convertedHigh = UnitConvertor.UnitConvert(paramName, curUnit, newUnit, itemInCurrent.High);         //change to the same state of old unit
                            var convertedLow = UnitConvertor.UnitConvert(paramName, curUnit, newUnit, itemInCurrent.Low);
                            var convertSuccess = convertedHigh != null && convertedLow != null;
                            if (convertSuccess)                                                                          //change all params to same
                            {
                                param.High = (double)convertedHigh;
                                param.Low = (double)convertedLow;
                            }
                            else
                            {
                                TraceLogger.RecordInfo("Sample.CorrectCRP failed because of convert high low litmit unit, test is {0}, crp is {1}",
                                        test, crp);
                                isConvertSuccess = false;
                                break;
                            }
                        }
                    }
                    if (isConvertSuccess)
                    {
                        test.Parameters = newParams;
                    }
                    else
                    {
                        // If any conversion failed, the partly converted clone is dropped and the
                        // CRP parameters are used exactly as received, with their own limits.
                        // Parameters that have no match in the current data keep the incoming
                        // limits in either case.
                        test.Parameters = crp.Parameters;                                                            //if any convert failed use the original crp parameters as result
                    }
                    test.FlagAlarms = crp.Alaram;                                                                    //update other datas except params
                    test.CorrectInfo = crpCorrectInfo;

                    isSuccess = true;
                    return true;
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.RecordInfo(e);
                // Only critical exceptions escape. Other exceptions make the correction return
                // false.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return false;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "Sample.CorrectCRP failed, crp is {0}, crpCorrectInfo is {1}, test is {2}, isConvertSuccess is {3}.",
                    crp, crpCorrectInfo, test, isConvertSuccess);
            }
        }

        public MatchLisResult Match(string lisTestIdentifier, Parameters testParams)
        {
            if (null == testParams)
            {
                throw new ArgumentNullException("testParams");
            }
            var isLisIdDifferent = false;
            var isParamsDifferent = false;
            var isSuccess = false;
            try
            {
                // Invalid LIS results are discarded before the lock is taken, so the stored LIS
                // test is left unchanged.
                if (!IsValidLisResult(testParams))
                {
                    return MatchLisResult.Discard;
                }
                lock (this)
                {
                    var currLTId = lisTest == null ? string.Empty : lisTest.LisTestId;
                    var currParams = lisTest == null ? null : lisTest.Parameters;
                    isLisIdDifferent = lisTestIdentifier != currLTId;
                    // This uses the != operator on Parameters, which is reference inequality
                    // unless Parameters overloads it. A new object with equal content may
                    // therefore count as different.
                    isParamsDifferent = testParams != currParams;
                    bool isNewTest = isLisIdDifferent || isParamsDifferent; //pay attention about this property

                    // Repeated is returned only when both the LIS test id and the parameters match
                    // what is already stored.
                    if (!isNewTest)
                    {
                        isSuccess = true;
                        return MatchLisResult.Repeated;
                    }

                    if (null == lisTest)
                    {
                        // The LIS test object is created on the first refresh and reused
                        // afterwards. Only its id and parameters are replaced.
                        lisTest = new LisTest(this, GuidCreator.NewGuid().ToString());
                    }

                    lisTest.LisTestId = lisTestIdentifier;
                    lisTest.Parameters = testParams;

                    isSuccess = true;
                    return MatchLisResult.Refreshed;
                }
            }
            catch (Exception e)
            {
                ExceptionLogger.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                // Non-critical exceptions are logged and reported as InvalidOperation.
                return MatchLisResult.InvalidOperation;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "Sample.Match:fail,"
                    + "lisTestIdentifier is {0}, testParams is {1}, hasLisTestIDChanged is {2}, hasParametersChanged is {3}, isSuccess is {4}.",
                    lisTestIdentifier, testParams, isLisIdDifferent, isParamsDifferent, isSuccess);
            }
        }
    }
}
