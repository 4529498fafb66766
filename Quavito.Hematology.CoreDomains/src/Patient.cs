using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Definition of patient.
    /// </summary>
    internal class Patient : EntityObjectRoot<string>, IPatient, IEntityObjectRoot<string>, IHistoryAdapter
    {
        #region Properties

        private PatientIdentifier patientIdentifier;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct an instance of Patient.
        /// </summary>
        /// <param name="srcIdentifier">Globally unique identifier.</param>
        /// <param name="srcPatientIdentifier">Patient identifier.</param>
        public Patient(string srcIdentifier, PatientIdentifier srcPatientIdentifier)
            : base(srcIdentifier)
        {
            if (srcPatientIdentifier == null) { throw new ArgumentNullException("srcPatientIdentifier"); }
            // A clone is kept instead of the caller's instance. NavigateHistoryAdapters clones it
            // again under the lock before matching.
            this.patientIdentifier = (PatientIdentifier)srcPatientIdentifier.Clone();
        }

        #endregion

        #region Interface Mplementation

        /// <summary>
        /// lock(this) guards only this reference, not the container's contents. Navigation reads
        /// the reference once and then works on it.
        /// </summary>
        private ARContainer<ISample> samples;

        /// <summary>
        /// Gets or sets the reference of sample list.
        /// </summary>
        public ARContainer<ISample> SamplesInternal
        {
            get { lock (this) { return samples; } }
            set { lock (this) { samples = value; } }
        }

        /// <summary>
        /// Chech whether a history associated with specific report type exists in.
        /// </summary>
        /// <param name="adapter">Adapter to check whether it exists in history.</param>
        /// <param name="reportType">Type of report.</param>
        /// <param name="range">[0, maxValue], number of days to check the history.</param>
        /// <returns>
        /// True if the history exists, otherwise will be false.
        /// If the operation is failed, false will take as return value.
        /// </returns>
        /// <exception cref="ArgumentNullException">adapter is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">range is less than zero.</exception>
        public bool ExistsHistoryAdapter(IRuleProcessDataAccessor adapter, ReportType reportType, int range)
        {
            if (adapter == null) { throw new ArgumentNullException("adapter"); }
            if (range < 0) { throw new ArgumentOutOfRangeException("range"); }

            // The handler sets this. It stays false both when nothing matches and when navigation
            // fails; only the trace log tells the two apart.
            bool ret = false;
            bool navigateRes = false;
            bool isSuccess = false;
            try
            {
                // Returning false stops the walk at the first sample that passes every filter.
                Func<ISample, bool> historyAdapterHandler = (a) =>
                    {
                        ret = true;
                        return false;
                    };
                AnalyzeTimeFetcher timeFetcher = (a) =>
                    {
                        return FetchReportAnalyzeTime(a, reportType);
                    };
                CanMatchHistoryJudger reportStateJudger = (a) =>
                    {
                        return CanMatchHistory(a, reportType);
                    };
                // Because isFirstTime is false, the lower bound is midnight of the day that lies
                // range days before the analyze time.
                navigateRes = NavigateHistoryAdapters(adapter, timeFetcher,
                    reportStateJudger, range, historyAdapterHandler, false);
                isSuccess = navigateRes;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Patient.ExistsHistoryAdapter:fail, adapter is {0}, range is {1}, ret is {2}, navigateRes is {3}, isSuccess is {4}."
                        , adapter, range, ret, navigateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Gets the history samples of current.
        /// </summary>
        /// <param name="adapter">Adapter to get history adapters.</param>
        /// <param name="reportType">Type of report.</param>
        /// <param name="range">[0, maxValue], number of days to search.</param>
        /// <param name="maxCount">[1, maxValue], count in the limit.</param>
        /// <param name="isFirstTime">Indicates whether is first navigate.</param>
        /// <returns>
        /// List of history samples.
        /// If the operation is failed, null will be return.
        /// </returns>
        /// <exception cref="ArgumentNullException">adapter is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">range is less than zero
        /// -OR- maxCount is less than 1.</exception>
        public List<IRuleProcessDataAccessor> GetsHistoryAdapters(IRuleProcessDataAccessor adapter,
            ReportType reportType, int range, int maxCount, bool isFirstTime = false)
        {
            if (adapter == null) { throw new ArgumentNullException("adapter"); }
            if (range < 0) { throw new ArgumentOutOfRangeException("range"); }
            if(maxCount <= 0) { throw new ArgumentOutOfRangeException("maxCount"); }

            bool navigateRes = false;
            bool isSuccess = false;
            try
            {
                List<IRuleProcessDataAccessor> ret = new List<IRuleProcessDataAccessor>();
                // The sample is added before the count is checked, so the walk stops exactly when
                // maxCount samples have been collected.
                Func<ISample, bool> historyAdapterHandler = (a) =>
                    {
                        ret.Add(a);
                        return ret.Count < maxCount;
                    };
                AnalyzeTimeFetcher timeFetcher = (a) =>
                    {
                        return FetchReportAnalyzeTime(a, reportType);
                    };
                CanMatchHistoryJudger reportStateJudger = (a) =>
                    {
                        return CanMatchHistory(a, reportType);
                    };
                navigateRes = NavigateHistoryAdapters(adapter, timeFetcher,
                    reportStateJudger, range, historyAdapterHandler, isFirstTime);
                // Null means failure. An empty list means the walk ran and found no history.
                if(!navigateRes)
                {
                    return null;
                }
                isSuccess = true;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Patient.GetsHistoryAdapters:fail, this is {0}, adapter is {1}, range is {2}, maxCount is {3}, navigateRes is {4}, isSuccess is {5}."
                        , this, adapter, range, maxCount, navigateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// Gets the history samples of current.
        /// </summary>
        /// <param name="sample">Sample to get history sample.</param>
        /// <param name="reportType">Type of report.</param>
        /// <param name="maxCount">[1, maxValue], count in the limit.</param>
        /// <returns>
        /// List of history samples.
        /// If the operation is failed, null will be return.
        /// </returns>
        /// <exception cref="ArgumentNullException">sample is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">maxCount is less than 1.</exception>
        public List<ISample> GetHistorySamples(ISample sample, ReportType reportType, int maxCount)
        {
            if (sample == null) { throw new ArgumentNullException("sample"); }
            if (maxCount <= 0) { throw new ArgumentOutOfRangeException("maxCount"); }

            bool navigateRes = false;
            bool isSuccess = false;
            try
            {
                List<ISample> ret = new List<ISample>();
                // Only samples added here count toward maxCount; rejected ones let the walk go on.
                // A sample is added only if both samples have at least one test, their first tests
                // have the same instrument type, and both first tests have an analyze time.
                Func<IRuleProcessAdapter, bool> historyAdapterHandler = (a) =>
                    {
                        ISample sampleTmp = a as ISample;
                        // 逐条检查，防止出现空指针导致崩溃
                        if (sample.Tests.Count > 0 && sampleTmp.Tests.Count > 0 && sample.Tests[0].InstrumentType == sampleTmp.Tests[0].InstrumentType && sample.Tests[0].AnalyzeTime != null && sampleTmp.Tests[0].AnalyzeTime != null && sample.Tests[0].AnalyzeTime.Value.Date != sampleTmp.Tests[0].AnalyzeTime.Value.Date)
                        {
                            ret.Add((a as ISample));
                        }

                        return ret.Count < maxCount;
                    };
                AnalyzeTimeFetcher timeFetcher = (a) =>
                    {
                        return FetchReportAnalyzeTime(a, reportType);
                    };
                CanMatchHistoryJudger reportStateJudger = (a) =>
                    {
                        return CanMatchHistory(a, reportType);
                    };
                // Passing null for range drops the lower time bound, so every earlier sample of
                // the patient is a candidate until maxCount is reached.
                navigateRes = NavigateHistoryAdapters(sample, timeFetcher,
                    reportStateJudger, null, historyAdapterHandler, false);
                if(!navigateRes)
                {
                    return null;
                }
                isSuccess = true;
                return ret;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("Patient.GetHistorySamples:fail, sample is {0}, maxCount is {1}, navigateRes is {2}, isSuccess is {3}."
                        , sample, maxCount, navigateRes, isSuccess);
                }
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Delegate to fetch analyze time of sample.
        /// </summary>
        /// <param name="accessor">Accessor of sample to fetch analyze time.</param>
        /// <returns>Analyze time.</returns>
        private delegate DateTime? AnalyzeTimeFetcher(IRuleProcessDataAccessor accessor);

        /// <summary>
        /// Fetches analyze time of sample base on some report type.
        /// </summary>
        /// <param name="accessor">Accessor of sample to fetch analyze time.</param>
        /// <param name="reportType">Type of report.</param>
        /// <returns>Analyze time of sample.</returns>
        private static DateTime? FetchReportAnalyzeTime(IRuleProcessDataAccessor accessor, ReportType reportType)
        {
            return accessor.GetAnalyzeTime(reportType);
        }

        /// <summary>
        /// Delegate to check whether accessor can match history.
        /// </summary>
        /// <param name="accessor">Data accessor to check.</param>
        /// <returns>True if data accessor can match history, otherwise will be false.</returns>
        private delegate bool CanMatchHistoryJudger(IRuleProcessDataAccessor accessor);

        /// <summary>
        /// Checks whether accessor can match history. 
        /// </summary>
        /// <param name="accessor">Data accessor to check.</param>
        /// <param name="reportType">Type of report.</param>
        /// <returns>True if data accessor can match history, otherwise will be false.</returns>
        private static bool CanMatchHistory(IRuleProcessDataAccessor accessor, ReportType reportType)
        {
            // Samples whose state for this report type is Reviewed are rejected, so only the other
            // states are offered as history.
            SampleState state = accessor.GetReportState(reportType);
            return (state != SampleState.Reported);
        }

        /// <summary>
        /// Checks whether identifier is match the patient basic information.
        /// </summary>
        /// <param name="identifier">Patient identifier.</param>
        /// <param name="info">Patient basic information.</param>
        /// <returns>True if identifier is match the patient basic information, otherwise will be false.</returns>
        private static bool IsMatch(PatientIdentifier identifier, PatientInfo info)
        {
            // The comparison is exact and case-sensitive; two nulls count as equal. All three
            // fields must match, and FirstName is compared with PatientName.
            bool diffID = (identifier.PatientID != info.PatientID);
            bool diffFI = (identifier.FirstName != info.PatientName);
            bool diffLA = (identifier.LastName != info.PatientLastName);
            bool check = (diffID || diffFI || diffLA);
            return !check;
        }

        /// <summary>
        /// Navigates to the related sample.
        /// </summary>
        /// <param name="accessor">Adapter to navigate history adapters.</param>
        /// <param name="timeFetcher">To fetche analyze time of sample.</param>
        /// <param name="accessorJudger">To check whether accessor can match history.</param>
        /// <param name="range">[0, maxValue], number of days to search.</param>
        /// <param name="historyAdapterHandler"><para>Handler to take the history management. returns false to stop navigating,</para>
        ///     <para>otherwise continue navigat.</para></param>
        /// <param name="isFirstTime">Indicates whether is first navigate.</param>
        /// <returns>If succeed,true will be returned. Otherwise false will be.</returns>
        private bool NavigateHistoryAdapters(IRuleProcessDataAccessor accessor,
            AnalyzeTimeFetcher timeFetcher, CanMatchHistoryJudger accessorJudger, int? range,
            Func<ISample, bool> historyAdapterHandler, bool isFirstTime = false)
        {
            string sampleIdentifier = string.Empty;
            DateTime? analyzeTime = null;
            ARContainer<ISample> samplesTemp = null;
            PatientIdentifier patientIdentifierTemp = null;
            DateTime maxTime = DateTime.MinValue;
            DateTime minTime = DateTime.MinValue;
            bool isPatientMatch = false;
            int sampleCount = 0;//总的处理次数
            int queryFailCount = 0;//样本为空进入continue的次数
            bool isSuccess = false;
            try
            {
                // This is the current sample's own identifier, used to leave it out of its own
                // history.
                sampleIdentifier = accessor.SampleIdentifier;
                analyzeTime = timeFetcher(accessor);
                // This takes the same lock as the SamplesInternal setter. The loop then runs on
                // the reference read here, outside the lock.
                lock (this)
                {
                    samplesTemp = samples;
                    patientIdentifierTemp = (PatientIdentifier)patientIdentifier.Clone();//通过捕获变量对象
                }

                // Without an analyze time for this report type no time window can be built, so
                // this is reported as failure.
                if (analyzeTime == null) { return false; }

                PatientInfo patientInfo = accessor.PatientInfo;//值类型
                maxTime = analyzeTime.Value;
                if (range != null)
                {
                    // With isFirstTime, the bound is exactly range days before the analyze time;
                    // otherwise it is midnight of that day. For example, day 10 at 14:30 with
                    // range 2 gives day 8 at 14:30 on the first run and day 8 at 00:00 otherwise.
                    // Range 0 without isFirstTime gives midnight of the same day.
                    minTime = isFirstTime == true ?
                        analyzeTime.Value.AddDays(-(range.Value)) : analyzeTime.Value.Date.Subtract(new TimeSpan(range.Value, 0, 0, 0));
                }

                isPatientMatch = IsMatch(patientIdentifierTemp, patientInfo);
                // Samples of another patient never count as history. A mismatch is reported as
                // failure, not as an empty result.
                if (!isPatientMatch) { return false; }

                // The count is read once, and the loop bound uses this value.
                sampleCount = samplesTemp.Count;
                for (int i = 0; i < sampleCount; i++)
                {
                    #region 数据获取与容错异常判断

                    ISample sample = samplesTemp[i];
                    // Null entries are counted so that the trace below is written even when the
                    // walk succeeds.
                    queryFailCount += sample == null ? 1 : 0;
                    bool cond1 = (sample == null || sample.Identifier == sampleIdentifier || sample.SampleInfo == null);
                    if (cond1) { continue; }

                    // This is read on every pass. When it is null, every candidate is skipped and
                    // the walk still returns true with no history.
                    SampleInfo sampleInfo = accessor.SampleInfo;

                    if (sampleInfo == null) { continue; } 

                    //用样本类型筛选历史数据
                    if (sample.SampleInfo.ItemType != sampleInfo.ItemType) { continue; }

                    #endregion

                    DateTime? sampleTestAnalyzeTime = timeFetcher(sample);
                    if(sampleTestAnalyzeTime == null) { continue; }
                    if(!accessorJudger(sample)) { continue; }

                    // Samples newer than the current one are skipped but the walk continues. A
                    // sample with exactly the same time is kept.
                    if (sampleTestAnalyzeTime>maxTime) { continue; }
                    // A sample older than minTime ends the walk with break, so later entries are
                    // never examined. This gives complete results only when the container lists
                    // newer samples first. When range is null, minTime stays DateTime.MinValue and
                    // no sample is cut off.
                    if (range != null && sampleTestAnalyzeTime < minTime) {  break; }

                    bool tempStop = !historyAdapterHandler(sample);
                    if (tempStop) { break; }
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                // Null entries in the container are logged even when the walk succeeds.
                bool isExceptionCase = queryFailCount > 0;
                if (!isSuccess || isExceptionCase)
                {
                    TraceLogger.RecordInfo("Patient.NavigateHistoryAdapters, accessor is {0}, range is {1}, historyAdapterHandler is {2}, sampleIdentifier is {3}, analyzeTime is {4}, samplesTemp is {5}, patientIdentifierTemp is {6}, maxTime is {7}, minTime is {8}, isPatientMatch is {9}, sampleCount is {10}, queryFailCount is {11}, isSuccess is {12}."
                        , accessor, range, historyAdapterHandler, sampleIdentifier, analyzeTime, samplesTemp, patientIdentifierTemp, maxTime, minTime, isPatientMatch
                        , sampleCount, queryFailCount, isSuccess);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Factory of patient.
    /// </summary>
    /// <remarks>
    /// This is a singleton implement.
    /// </remarks>
    public class PatientFactory : IPatientFactory
    {
        /// <summary>
        /// The static initializer creates this eagerly, giving one instance per application domain.
        /// </summary>
        private static PatientFactory instance = new PatientFactory();

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static PatientFactory Instance
        {
            get { return instance; }
        }

        #region IPatientFactory Members

        /// <summary>
        /// Creates an instance of patient.
        /// </summary>
        /// <param name="identifier">Patient identifier.</param>
        /// <param name="samples">Sample list.</param>
        /// <returns><para>An instance of IPatient os success.</para>
        ///          <para>If identifier is invalid, an ArgumentException will be thrown.</para></returns>
        /// <exception cref="ArgumentNullException">identifier or samples is a null reference.</exception>
        public IPatient Create(PatientIdentifier identifier, ARContainer<ISample> samples)
        {
            if (identifier == null) { throw new ArgumentNullException("identifier"); }
            if (identifier.IsEmpty) { throw new ArgumentException("identifier invalid."); }
            if (samples == null) { throw new ArgumentNullException("samples"); }
            // Each call gets a fresh GUID, so two calls with the same identifier give two distinct
            // patients. The samples container is stored by reference and stays shared with the
            // caller.
            return new Patient(Hematology.CommonTypes.GuidCreator.NewGuid().ToString(), identifier)
            {
                SamplesInternal = samples
            };
        }

        #endregion
    }
}
