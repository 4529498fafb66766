namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Define the tat state machine's logic.
    /// </summary>
    public static class TatStateMachine
    {
        /// <summary>
        /// The order sets severity: later entries are more critical. States not listed rank below
        /// Warning.
        /// </summary>
        private static List<TATState> tatCriticalLevelAsc = new List<TATState>() 
        {
            TATState.Warning, TATState.Fail
        };

        /// <summary>
        /// To compare the critical level between two states. Higher level means more critical.
        /// </summary>
        /// <param name="state1">A state, may be null.</param>
        /// <param name="state2">The other state, may be null.</param>
        /// <returns>The more critical one. If neither state is Warning or Fail, then return null.</returns>
        public static TATState? MoreCritical(TATState? state1, TATState? state2)
        {
            // Null and unlisted states map to -1. So MoreCritical(Warning, Fail) gives Fail,
            // MoreCritical(Warning, OK) gives Warning, and MoreCritical(Running, null) gives null.
            int index1 = state1 == null ? -1: tatCriticalLevelAsc.IndexOf(state1.Value);
            int index2 = state2 == null ? -1 : tatCriticalLevelAsc.IndexOf(state2.Value);

            int index = Math.Max(index1, index2);
            if (index < 0 || index >= TatStateMachine.tatCriticalLevelAsc.Count)
            {
                return null;
            }

            return TatStateMachine.tatCriticalLevelAsc[index];
        }

        /// <summary>
        /// Get the tat start time.
        /// </summary>
        /// <param name="sampleInfo">The sample info to check.</param>
        /// <param name="runningTat">if tat is runnning.</param>
        /// <param name="useCollectTime">if useCollectTime is enabled.</param>
        /// <param name="useSubmitTime">if the use submit Time is enabled.</param>
        /// <returns>The tat start time.</returns>
        public static DateTime GetTatStartTime(SampleInfo sampleInfo, bool runningTat, bool useCollectTime, bool useSubmitTime)
        {
            // DateTime.MinValue stands for no start time, either because there is no sample or
            // because TAT is not running.
            bool sampleInfoExistedFlag = sampleInfo != null;
            if (!sampleInfoExistedFlag)
            {
                return DateTime.MinValue;
            }

            if (!runningTat)
            {
                return DateTime.MinValue;
            }

            // The start time is chosen in priority order: the collection time if enabled and set,
            // then the submission time if enabled and set, and otherwise the creation time.
            bool configUseSampleTime = useCollectTime;
            if (configUseSampleTime && sampleInfo.SampleTime != null)
            {
                return sampleInfo.SampleTime.Value;
            }

            bool configUseSubmitTime = useSubmitTime;
            if (configUseSubmitTime && sampleInfo.SubmissionTime != null)
            {
                return sampleInfo.SubmissionTime.Value;
            }

            // if indefinite, then use createTime to avoid NullReferenceException
            return sampleInfo.CreateTime;
        }

        /// <summary>
        /// Init the TATState by 
        /// [sample report type] 
        /// [config info]
        /// </summary>
        /// <param name="reportType">Report Type.</param>
        /// <param name="noNeedRunTat">If no need run TAT.</param>
        /// <param name="enable">If enable.</param>
        /// <param name="runImmdiate">If need run TAT immediately.</param>
        /// <param name="runningTat">output is running TAT.</param>
        /// <returns>TAT state.</returns>
        public static TATState Init(ReportType reportType, bool noNeedRunTat, bool enable, bool runImmdiate, out bool runningTat)
        {
            runningTat = false;
            // The checks run in order. A report type outside TAT, a sample exempt from TAT, or TAT
            // switched off each gives NonTAT with runningTat false.
            if (!ReportTypeHelper.ConcernTat(reportType))
            {
                return TATState.NonTAT;
            }

            if (noNeedRunTat)
            {
                return TATState.NonTAT;
            }

            if (!enable)
            {
                return TATState.NonTAT;
            }

            // runningTat is true for both results below. Unknown waits for Begin to move it to
            // Running.
            runningTat = true;
            if (runImmdiate)
            {
                return TATState.Running;
            }
            else
            {
                return TATState.Unknown;
            }
        }

        /// <summary>
        /// Begin the TAT count automatically.
        /// </summary>
        /// <param name="state">Current TAT state.</param>
        /// <param name="beginTat">If begin TAT.</param>
        /// <returns>Begin count TAT state.</returns>
        public static TATState Begin(this TATState state, out bool beginTat)
        {
            beginTat = false;
            // Only Unknown moves to Running, and beginTat reports whether that happened, so a
            // repeated call leaves the state alone.
            if (state != TATState.Unknown)
            {
                return state;
            }

            beginTat = true;
            return TATState.Running;
        }
        
        /// <summary>
        /// Check the TAT state by time.
        /// </summary>
        /// <param name="state">The datamodel TAT state.</param>
        /// <param name="time">Current time.</param>
        /// <param name="tatStartTime">TAT start time.</param>
        /// <param name="warningRange">TAT warningrange in minutes.</param>
        /// <param name="alarmRange">TAT alarmrange in minutes.</param>
        /// <param name="tatCheckChanged">TAT check changed.</param>
        /// <returns>TAT state.</returns>
        public static TATState CheckTAT(this TATState state, DateTime time, DateTime tatStartTime, int warningRange, int alarmRange, out bool tatCheckChanged)
        {
            tatCheckChanged = false;

            // With a warning range of 25 and an alarm range of 30, 27 elapsed minutes give Warning
            // and 31 give Fail.
            double elapsedMinutes = (time - tatStartTime).TotalMinutes;

            if (state == TATState.Running && elapsedMinutes > warningRange && elapsedMinutes < alarmRange)
            {
                tatCheckChanged = true;
                return TATState.Warning;
            }

            // A Running state past the alarm range goes straight to Fail without passing through
            // Warning. Exactly warningRange or alarmRange minutes matches neither test, so the
            // state is kept.
            if (state == TATState.Running || state == TATState.Warning)
            {
                if (elapsedMinutes > alarmRange)
                {
                    tatCheckChanged = true;
                    return TATState.Fail;
                }
            }

            // Any other state, including Fail, OK and NonTAT, passes through unchanged.
            return state;
        }

        /// <summary>
        /// Transit a state to TAT OK by user's acknowledgement(manually or review or edit).
        /// </summary>
        /// <param name="state">Current TAT state.</param>
        /// <returns>The state after update.</returns>
        public static TATState UserConfirm(this TATState state)
        {
            // Fail, NonTAT and OK stay as they are, so confirmation never clears a failed TAT.
            if (state == TATState.Unknown || state == TATState.Running || state == TATState.Warning)
            {
                return TATState.OK;
            }
            else 
            {
                return state;
            }
        }
    }
}
