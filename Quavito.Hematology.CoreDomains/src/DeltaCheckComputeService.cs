/*
 * Computes delta checks: how far each parameter result of a sample has moved from the same
 * parameter in the patient's newest earlier sample, both as a difference and as a percentage of
 * the earlier value. ComputeDeltaCheckValues walks the sample's tests. It fetches one history
 * report per report type through PrepareHistoryTests and caches it in a dictionary that lives only
 * for that call. It then hands each current/history test pair to the accessor-based
 * ComputeDeltaCheck. ComputeCustomDeltaCheckValues does the same for custom parameters by matching
 * name and unit in the previous blood-routine sample. Both paths end in the private
 * ComputeDeltaCheck, and each public method logs from its finally block when it did not reach its
 * success flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class DeltaCheckComputeService : IDeltaCheckComputeService
    {
        #region Private Integrant

        /// <summary>
        /// Shared instance created when the type is first used; the class holds no other fields, so
        /// all working data of a call lives in locals.
        /// </summary>
        private static DeltaCheckComputeService instance = new DeltaCheckComputeService();

        #endregion

        #region Public Properties

        public static DeltaCheckComputeService Instance 
        { 
            get 
            { 
                return instance; 
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null when there is no current accessor or no current result, so callers can tell
        /// "nothing measured" apart from "measured but nothing to compare with", which is
        /// DeltaCheckValue(null, null). The same unit is passed to both lookups, so the two values
        /// are read in one unit before they are subtracted.
        /// </summary>
        public static DeltaCheckValue ComputeDeltaCheck(
            IRuleProcessDataAccessor adapter, 
            IRuleProcessDataAccessor historyAdapter, 
            string paramName, string unit)
        {
            ParameterResult result = (adapter == null) ? null : adapter.GetsParameter(paramName, unit);
            if (result == null)
            {
                return null;
            }
            ParameterResult historyResult = (historyAdapter == null) ? null : historyAdapter.GetsParameter(paramName, unit);
            if (historyResult == null)
            {
                return new DeltaCheckValue(null, null);
            }
            return ComputeDeltaCheck(result.Result, historyResult.Result);
        }

        /// <summary>
        /// Throws for a null sample or null units and returns null for null tests; otherwise maps
        /// each parameter name to its delta. Tests with no parameters in current units are skipped,
        /// and so are names listed in AbnormalParams. A name that occurs in several tests keeps the
        /// value from the first test, because later ones fail the ContainsKey check.
        /// </summary>
        public Dictionary<string, DeltaCheckValue> ComputeDeltaCheckValues(
            ISample sample, 
            IPatient patient, 
            CurrentParamUnitConfig currentUnits, List<ITest> tests)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }
            if (currentUnits == null)
            {
                throw new ArgumentNullException("currentUnits");
            }

            // Set only after the loop finishes, so the finally block logs a failure both when an
            // exception escapes and on the early null return for tests.
            bool result = false;
            try
            {
                if (tests == null)
                {
                    return null;
                }

                // Keyed by report type so the patient history is read once per report type per
                // call, even when several tests share a type; a key stored with a null list also
                // counts as already looked up.
                Dictionary<ReportType, List<ITest>> historyTests = new Dictionary<ReportType, List<ITest>>();
                var resultDeltaCheck =new Dictionary<string, DeltaCheckValue>();
                foreach (ITest test in tests)
                {
                    //  Check if test is available .
                    Parameters parameters = test.ParametersInCurrentUnit;
                    if (parameters == null || parameters.Count <= 0)
                    {
                        continue;
                    }
                    //  Prepare history tests.
                    ReportType reportType = ReportTypeHelper.GetReport(test.Type);
                    PrepareHistoryTests(historyTests, sample, patient, reportType);
                    
                    List<ITest> historyTestsList = historyTests.ContainsKey(reportType) ? historyTests[reportType] : null;
                    // Takes the first history test of the same test type; null when there is no
                    // history report or no such test, which later yields DeltaCheckValue(null,
                    // null) for every parameter of this test.
                    ITest historyTest = (historyTestsList == null) ? null : (from t in historyTestsList where t.Type == test.Type select t).FirstOrDefault();

                    foreach (ParamObject param in parameters)
                    {
                        string paramName = param.Name;
                        // The unit is resolved before the abnormal-parameter check and is used for
                        // both the current and the history lookup.
                        string currentUnit = currentUnits.FindCurrentParameterUnit(paramName);
                        if (ParaNameWordsProvider.Instance.AbnormalParams.Contains(paramName))
                        {
                            continue;
                        }

                        if (!resultDeltaCheck.ContainsKey(paramName))
                        {
                            // The tests themselves are passed as the data accessors; test is never
                            // null here, while historyTest may be.
                            resultDeltaCheck.Add(paramName, ComputeDeltaCheck(test, historyTest, paramName, currentUnit));
                        }
                    }
                }
                result = true;
                return resultDeltaCheck;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "DeltaCheckComputeService.ComputeDeltaCheckValue:fail, sample is {0}, patient is {1}.", sample, patient);
            }
        }

        /// <summary>
        /// Returns null when the sample has no custom results. The previous sample is the single
        /// newest history sample of report type BloodRoutine. A parameter gets (null, null) when
        /// there is no previous sample, when that sample has no custom results, or when it has no
        /// entry with the same name and unit. A name repeated in the current custom results makes
        /// Dictionary.Add throw, and the finally block then logs the failure.
        /// </summary>
        public Dictionary<string, DeltaCheckValue> ComputeCustomDeltaCheckValues(ISample sample, IPatient patient)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }
            if (sample.CustomParamResult == null)
            {
                return null;
            }

            bool result = false;
            try
            {
                var resultDeltaCheck = new Dictionary<string, DeltaCheckValue>();
                List<ISample> samples = (patient == null) ? null : patient.GetHistorySamples(sample, ReportType.BloodRoutine, 1);
                ISample lastSample = (samples == null || samples.Count <= 0) ? null : samples[0];

                var customParamResults = sample.CustomParamResult;
                var lastCustomParamResults = (lastSample == null) ? null : lastSample.CustomParamResult;
                foreach (CustomParamObject customParamResult in customParamResults)
                {
                    string paramName =customParamResult.ParamName;
                    string unit = customParamResult.Unit;
                    if (lastCustomParamResults == null)
                    {
                        resultDeltaCheck.Add(paramName, new DeltaCheckValue(null, null));
                        continue;
                    }

                    // Name and unit must both match, so a parameter whose unit changed gets no
                    // delta instead of a difference across two units.
                    CustomParamObject lastCustomParamResult = (from p in lastCustomParamResults where p.ParamName == paramName && p.Unit == unit select p).FirstOrDefault();
                    if (null == lastCustomParamResult)
                    {
                        resultDeltaCheck.Add(paramName, new DeltaCheckValue(null, null));
                        continue;
                    }

                    resultDeltaCheck.Add(paramName, ComputeDeltaCheck(customParamResult.Result, lastCustomParamResult.Result));
                }

                result = true;
                return resultDeltaCheck;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "ComputeCustomDeltaCheckValues.ComputeDeltaCheckValue:fail, sample is {0}, patient is {1}.", sample, patient);
            }
        }

        #endregion

        #region Private Internal Impletement

        /// <summary>
        /// Requests one history sample for the report type and stores that sample's current tests
        /// under the key. Any missing link stores null: no patient, no earlier sample, a sample
        /// that is not the concrete Sample class, or no report. Later tests of the same report type
        /// then skip the lookup entirely.
        /// </summary>
        private static void PrepareHistoryTests(
            Dictionary<ReportType, List<ITest>> historyTests,
            ISample sample, IPatient patient,
            ReportType reportType)
        {
            if (historyTests.ContainsKey(reportType))
            {
                return;
            }
            List<ISample> samples = (patient == null) ? null : patient.GetHistorySamples(sample, reportType, 1);
            ISample lastSample = (samples == null || samples.Count <= 0) ? null : samples[0];
            // GetReportInternal is reached only through the concrete Sample class; any other
            // ISample implementation gives no history tests.
            Sample coreSample = lastSample as Sample;
            IReport report = (coreSample == null) ? null : coreSample.GetReportInternal(reportType);
            historyTests[reportType] = (report == null) ? null : report.CurrentTests;
        }

        /// <summary>
        /// Both values must be boxed doubles; null, strings and boxed values of other numeric types
        /// all give (null, null). SD is current minus history, and CV is that difference as a
        /// percentage of history. Example: current 5.5 and history 5.0 give SD 0.5 and CV 0.5 / 5.0
        /// * 100 = 10. Current 3 and history 0 give SD 3 and CV null, because the division is
        /// skipped.
        /// </summary>
        private static DeltaCheckValue ComputeDeltaCheck(object resultObj, object historyResultObj)
        {
            if ((!(resultObj is double)) || (!(historyResultObj is double)))
            {
                return new DeltaCheckValue(null, null);
            }
            // The type check above has passed, so these conversions only unbox.
            double result = Convert.ToDouble(resultObj);
            double historyResult = Convert.ToDouble(historyResultObj);

            double resultSD = result - historyResult;
            double? sd = (historyResult == 0) ? null : (double?)(resultSD / historyResult * 100.0);
            return new DeltaCheckValue(resultSD, sd);
        }

        #endregion

    }
}
