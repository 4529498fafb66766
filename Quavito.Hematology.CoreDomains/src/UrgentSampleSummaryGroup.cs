/*
 * Holds urgent sample summaries in five lists: danger, TAT alarm, TAT warning, STAT and ASAP.
 * Unlike SampleSummaryGroup it has no general list and uses concrete List fields. Each list is
 * returned directly by its property, and the lists given to the constructor are kept as given, so
 * changes made through either reference show up in the group. AllSamples builds a new combined
 * list on every read.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// DAL返回的样本查询列表
    /// </summary>
    public class UrgentSampleSummaryGroup
    {
        /// <summary>
        /// The declaration initializers give the parameterless constructor five empty lists. The
        /// other constructor replaces them with the caller's lists.
        /// </summary>
        private List<ISampleSummary> dangerSamples = new List<ISampleSummary>();
        private List<ISampleSummary> tatAlarmSamples = new List<ISampleSummary>();
        private List<ISampleSummary> tatWarningSamples = new List<ISampleSummary>();
        private List<ISampleSummary> statSamples = new List<ISampleSummary>();
        private List<ISampleSummary> asapSamples = new List<ISampleSummary>();

        /// <summary>
        /// 所有类型的样本的列表
        /// </summary>
        public IList<ISampleSummary> AllSamples
        {
            get
            {
                // Concatenates in the order danger, TAT alarm, TAT warning, STAT, ASAP. For
                // example, 1 danger and 2 ASAP samples give 3 items with the danger sample first.
                // The result is a new list, and a sample present in two lists appears twice.
                return dangerSamples.Concat(tatAlarmSamples).Concat(tatWarningSamples).Concat(statSamples).Concat(asapSamples).ToList();
            }
        }

        /// <summary>
        /// 以Danger方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> DangerSamples
        {
            get
            {
                // Returned as IList, but it is the stored List itself, so callers can add to or
                // remove from the group through it.
                return this.dangerSamples;
            }
        }

        /// <summary>
        /// 以TAT Alarm方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> TatAlarmSamples
        {
            get
            {
                // The stored list itself; AllSamples places it second.
                return this.tatAlarmSamples;
            }
        }

        /// <summary>
        /// 以TAT警告方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> TatWarningSamples
        {
            get
            {
                // The stored list itself; AllSamples places it third.
                return this.tatWarningSamples;
            }
        }

        /// <summary>
        /// 以STAT方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> STATSamples
        {
            get
            {
                // The stored list itself; AllSamples places it fourth.
                return this.statSamples;
            }
        }

        /// <summary>
        /// 以ASAP方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> ASAPSamples
        {
            get
            {
                // The stored list itself; AllSamples places it last.
                return this.asapSamples;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UrgentSampleSummaryGroup()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcDangerSamples">警戒类型的样本列表</param>
        /// <param name="srcTatAlarmSamples">超时警戒类型的样本列表</param>
        /// <param name="srcTatWarningSamples">超时警告类型的样本列表</param>
        /// <param name="srcSTATSamples">急诊类型与STAT类型的样本列表</param>
        /// <param name="srcASAPSamples">急诊类型与ASAP类型的样本列表</param>
        public UrgentSampleSummaryGroup(
            List<ISampleSummary> srcDangerSamples,
            List<ISampleSummary> srcTatAlarmSamples,
            List<ISampleSummary> srcTatWarningSamples,
            List<ISampleSummary> srcSTATSamples,
            List<ISampleSummary> srcASAPSamples)
        {
            // Each argument is checked in parameter order. The first null one is named in the
            // exception, and no field is replaced. Empty lists are accepted.
            if (srcDangerSamples == null)
            {
                throw new ArgumentNullException("srcDangerSamples");
            }

            if (srcTatAlarmSamples == null)
            {
                throw new ArgumentNullException("srcTatAlarmSamples");
            }

            if (srcTatWarningSamples == null)
            {
                throw new ArgumentNullException("srcTatWarningSamples");
            }

            if (srcSTATSamples == null)
            {
                throw new ArgumentNullException("srcSTATSamples");
            }

            if (srcASAPSamples == null)
            {
                throw new ArgumentNullException("srcASAPSamples");
            }

            // The caller's lists are stored by reference, so the caller and this group share the
            // same list objects.
            this.dangerSamples = srcDangerSamples;
            this.tatAlarmSamples = srcTatAlarmSamples;
            this.tatWarningSamples = srcTatWarningSamples;
            this.statSamples = srcSTATSamples;
            this.asapSamples = srcASAPSamples;
        }
    }
}
