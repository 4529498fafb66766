/*
 * Exposes one shared instance with two independent jobs. UpdateWorkDayHistory walks the work day's
 * sample summaries, loads each counted sample and hands six counts to the history in a single
 * call. CalculateWorkDayHistoryStatistics reads stored histories back, groups them by date and
 * turns their counts into percentages. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 工作日统计：counts the samples of the working day into an IWorkDayHistory, and turns stored
    /// histories into per-day (Month) or per-month (Year) percentages.
    /// </summary>
    public class WorkDayHistoryStatisticsService : IWorkDayHistoryStatisticsService
    {
        private WorkDayHistoryStatisticsService()
        {
        }

        public static IWorkDayHistoryStatisticsService Instance
        {
            get
            {
                return WorkDayHistoryStatisticsService.instance;
            }
        }

        /// <summary>
        /// Background, invalid and directly transmitted QC samples are not counted. Returns true
        /// when any count of the history changed.
        /// </summary>
        public bool UpdateWorkDayHistory(IWorkDaySamplesQuerier workDaySamples, ILis lis, IWorkDayHistory history)
        {
            // Any null input leaves the history untouched and reports no change.
            if (null == workDaySamples || null == lis || null == history)
            {
                TraceLogger.RecordInfo("WorkDayHistoryStatisticsService.UpdateWorkDayHistory:fail, workDaySamples is {0}, lis is {1}, history is {2}.", workDaySamples, lis, history);
                return false;
            }

            int sampleCount = 0, autoAuditCount = 0, manualAuditCount = 0, smearCount = 0, reexamCount = 0, reviseCount = 0;
            foreach (ISampleSummary summary in workDaySamples.FindAllSamples())
            {
                // Either the summary's own direct-transmit flag or the LIS check on the sample ID
                // is enough to skip the sample.
                if (summary.IsBackground || summary.IsInvalid || summary.IsDirectTransmitQC || lis.IsDirectTransmitQcSample(summary.SampleID))
                {
                    continue;
                }

                // A summary whose sample cannot be loaded is skipped, so sampleCount covers loaded
                // samples only.
                ISample sample = workDaySamples.GetSample(summary);
                if (null == sample)
                {
                    continue;
                }

                // Each counter rises at most once per sample, however many reports or tests match;
                // a sample with one auto-audited and one manual-audited report counts in both.
                sampleCount++;
                // Null report or test lists are treated as empty, so such a sample adds only to
                // sampleCount and, if its summary says so, to reexamCount.
                List<IReport> reports = sample.EffectiveReports ?? new List<IReport>();
                if (reports.Any(r => r.AuditState == SampleState.AutoAudited))
                {
                    autoAuditCount++;
                }

                if (reports.Any(r => r.AuditState == SampleState.ManualAudited || r.AuditState == SampleState.MicroCheckAudited))
                {
                    manualAuditCount++;
                }

                List<ITest> tests = sample.Tests ?? new List<ITest>();
                if (tests.Any(t => t.Type == TestType.Smear))
                {
                    smearCount++;
                }

                if (summary.HasBloodRoutineReexam)
                {
                    reexamCount++;
                }

                if (tests.Any(t => t.IsMicroCorrected))
                {
                    reviseCount++;
                }
            }

            // The history compares the new counts with its own and that answer is returned.
            return history.UpdateWorkDayHistorySampleCount(sampleCount, autoAuditCount, manualAuditCount, smearCount, reexamCount, reviseCount);
        }

        /// <summary>
        /// Histories are grouped by day for StatisticType.Month and by month for StatisticType.Year.
        /// Percentages are of the group's sample count (0 when it has no samples).
        /// </summary>
        public WorkDayHistoryStatistic CalculateWorkDayHistoryStatistics(ARContainer<IWorkDayHistory> workDayHistories, StatisticType type)
        {
            // A null container and null entries are dropped, so either gives an empty list of
            // infos.
            var histories = new List<IWorkDayHistory>();
            for (int i = 0; null != workDayHistories && i < workDayHistories.Count; i++)
            {
                IWorkDayHistory history = workDayHistories[i];
                if (null != history)
                {
                    histories.Add(history);
                }
            }

            var infos = new List<WorkDayHistoryInfo>();
            // For Year, 14 March and 28 March both map to the 1 March group; otherwise the time of
            // day is dropped so each calendar day is one group.
            var groups = histories.GroupBy(h => StatisticType.Year == type ? new DateTime(h.Date.Year, h.Date.Month, 1) : h.Date.Date);
            foreach (var group in groups.OrderBy(g => g.Key))
            {
                int sampleCount = group.Sum(h => h.SampleCount);
                // Counts are summed over the group before dividing: 40 auto-audited out of 160
                // samples gives 25.0; a group with zero samples gives 0.0 instead of dividing by
                // zero.
                Func<Func<IWorkDayHistory, int>, double> percent = count => 0 == sampleCount ? 0.0 : 100.0 * group.Sum(count) / sampleCount;
                infos.Add(new WorkDayHistoryInfo
                {
                    Time = group.Key,
                    EditAutoAuditRule = group.Sum(h => h.EditAutoAuditRuleCount) > 0,
                    AutoAuditPercent = percent(h => h.AutoAuditSampleCount),
                    ManualAuditPercent = percent(h => h.ManualAuditSampleCount),
                    SmearPercent = percent(h => h.SmearSampleCount),
                    ReexamPercent = percent(h => h.ReexamSampleCount),
                    RevisePercent = percent(h => h.ReviseSampleCount),
                    HasWorkDayHistory = true,
                });
            }

            return new WorkDayHistoryStatistic { StaticType = type, StaticInfos = infos };
        }

        private static readonly WorkDayHistoryStatisticsService instance = new WorkDayHistoryStatisticsService();
    }
}
