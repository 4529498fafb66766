/*
 * Holds sample summaries split into six lists: danger, TAT alarm, TAT warning, general, STAT and
 * ASAP. Each list is returned directly by its own property. The lists passed to the constructor
 * are kept as given, so anything a caller adds through a property or through the original
 * reference appears in the group. AllSamples builds a new combined list every time it is read.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// DAL返回的样本查询列表
    /// </summary>
    public class SampleSummaryGroup
    {
        /// <summary>
        /// Both constructors assign all six list fields, and the second constructor refuses null
        /// arguments, so none of them is null after construction.
        /// </summary>
        private IList<ISampleSummary> dangerSamples;
        private IList<ISampleSummary> tatAlarmSamples;
        private IList<ISampleSummary> tatWarningSamples;
        private IList<ISampleSummary> generalSamples;
        /// <summary>
        /// Both constructors assign this field again.
        /// </summary>
        private IList<ISampleSummary> statSamples = new List<ISampleSummary>();
        private IList<ISampleSummary> asapSamples = new List<ISampleSummary>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public SampleSummaryGroup()
        {
            // Starts every list empty, so the properties and AllSamples work on a new group
            // without further setup.
            dangerSamples = new List<ISampleSummary>();
            tatAlarmSamples = new List<ISampleSummary>();
            tatWarningSamples = new List<ISampleSummary>();
            generalSamples = new List<ISampleSummary>();
            statSamples = new List<ISampleSummary>();
            asapSamples = new List<ISampleSummary>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcDangerSamples">警戒类型的样本列表</param>
        /// <param name="srcTatAlarmSamples">超时警戒类型的样本列表</param>
        /// <param name="srcTatWarningSamples">超时警告类型的样本列表</param>
        /// <param name="srcGeneralSamples">普通类型的样本列表</param>
        /// <param name="srcSTATSamples">急诊类型与STAT类型的样本列表</param>
        /// <param name="srcASAPSamples">急诊类型与ASAP类型的样本列表</param>
        public SampleSummaryGroup(
            IList<ISampleSummary> srcDangerSamples,
            IList<ISampleSummary> srcTatAlarmSamples,
            IList<ISampleSummary> srcTatWarningSamples,
            IList<ISampleSummary> srcGeneralSamples,
            IList<ISampleSummary> srcSTATSamples,
            IList<ISampleSummary> srcASAPSamples)
        {
            // Each argument is checked in parameter order. The first null one is named in the
            // exception, and no field is assigned. Empty lists are accepted.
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

            if (srcGeneralSamples == null)
            {
                throw new ArgumentNullException("srcGeneralSamples");
            }

            if (srcSTATSamples == null)
            {
                throw new ArgumentNullException("srcSTATSamples");
            }

            if (srcASAPSamples == null)
            {
                throw new ArgumentNullException("srcASAPSamples");
            }

            // The caller's list objects are stored by reference, not copied.
            this.dangerSamples = srcDangerSamples;
            this.tatAlarmSamples = srcTatAlarmSamples;
            this.tatWarningSamples = srcTatWarningSamples;
            this.generalSamples = srcGeneralSamples;
            this.statSamples = srcSTATSamples;
            this.asapSamples = srcASAPSamples;
        }

        /// <summary>
        /// 所有类型的样本的列表
        /// </summary>
        public IList<ISampleSummary> AllSamples
        {
            get
            {
                // Concatenates in the order danger, TAT alarm, TAT warning, general, STAT, ASAP.
                // For example, 2 danger and 3 general samples give 5 items with the danger samples
                // first. A sample present in two lists appears twice. The result is a new list, so
                // adding to it does not change the group.
                return dangerSamples.Concat(tatAlarmSamples).Concat(tatWarningSamples).Concat(generalSamples).Concat(statSamples).Concat(asapSamples).ToList();
            }
        }

        /// <summary>
        /// 以Danger方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> DangerSamples
        {
            get
            {
                // Returns the stored list itself, so callers can change the group's contents
                // through it.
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
                // The stored list itself, shared with whoever supplied it.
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
                return this.tatWarningSamples;
            }
        }

        /// <summary>
        /// 以普通方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> GeneralSamples
        {
            get
            {
                // Returns the stored general list, which AllSamples places after the three alert
                // lists.
                return this.generalSamples;
            }
        }

        /// <summary>
        /// 以STAT方式出现的样本列表
        /// </summary>
        public IList<ISampleSummary> STATSamples
        {
            get
            {
                // The stored list itself; AllSamples places it after the general samples.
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
    }
}
