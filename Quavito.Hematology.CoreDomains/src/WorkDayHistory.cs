/*
 * Holds per-work-day tallies: a date, a count of auto-audit rule edits and six sample counts.
 * Every member locks on the instance itself, so each read and write is serialized with the bulk
 * update. Each counter has a read-only property and a matching Internal property that reads and
 * writes the same field. UpdateWorkDayHistorySampleCount replaces all six sample counts in one
 * locked step and reports whether any changed, while the rule-edit count changes only through its
 * increment method or its Internal setter. WorkDayHistoryFactory hands out new instances keyed by
 * a fresh GUID string.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 工作日
    /// </summary>
    internal class WorkDayHistory : EntityObjectRoot<string>, IWorkDayHistory
    {
        #region 字段
        /// <summary>
        /// Set from DateTimeHelper.Now at construction and afterwards changed only through
        /// DateInternal; neither update method touches it.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Raised by one on each UpdateWorkDayHistoryEditAutoAuditRuleCount call; the sample-count
        /// update leaves it alone.
        /// </summary>
        private int editAutoAuditRuleCount;
        /// <summary>
        /// The six sample counters are replaced together by UpdateWorkDayHistorySampleCount, or one
        /// at a time through their Internal setters.
        /// </summary>
        private int sampleCount;
        private int autoAuditSampleCount;
        private int manualAuditSampleCount;
        private int smearSampleCount;
        private int reexamSampleCount;
        private int reviseSampleCount;
        #endregion
        #region 公共方法
      
        /// <summary>
        /// The id goes to the EntityObjectRoot base; the date starts at DateTimeHelper.Now and all
        /// counters start at zero.
        /// </summary>
        public WorkDayHistory(string id)
            : base(id)
        {
            this.date = Quavito.Hematology.Utility.DateTimeHelper.Now;
        }
        #endregion
        #region 属性
        public DateTime Date
        {
            get
            {
                // Locking on the instance makes a read wait until any running update or setter on
                // this object has finished.
                lock (this)
                {
                    return this.date;
                }
            }
        }
        /// <summary>
        /// Writable twin of Date over the same field, used to set the date after construction.
        /// </summary>
        public DateTime DateInternal
        {
            get
            {
                lock (this)
                {
                    return this.date;
                }
            }
            set
            {
                lock (this)
                {
                    this.date = value;
                }
            }
        }

        public int EditAutoAuditRuleCount
        {
            get
            {
                lock (this)
                {
                    return this.editAutoAuditRuleCount;
                }
            }
        }
        /// <summary>
        /// Writable twin of EditAutoAuditRuleCount; assigning here replaces the count outright
        /// instead of adding one.
        /// </summary>
        public int EditAutoAuditRuleCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.editAutoAuditRuleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.editAutoAuditRuleCount = value;
                }
            }
        }
        public int SampleCount
        {
            get
            {
                lock (this)
                {
                    return this.sampleCount;
                }
            }
        }
        public int SampleCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.sampleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.sampleCount = value;
                }
            }
        }
        public int AutoAuditSampleCount
        {
            get
            {
                lock (this)
                {
                    return this.autoAuditSampleCount;
                }
            }
        }
        public int AutoAuditSampleCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.autoAuditSampleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.autoAuditSampleCount = value;
                }
            }
        }
        public int ManualAuditSampleCount
        {
            get
            {
                lock (this)
                {
                    return this.manualAuditSampleCount;
                }
            }
        }
        public int ManualAuditSampleCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.manualAuditSampleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.manualAuditSampleCount = value;
                }
            }
        }
        //标本包含涂片图像的标本数
        public int SmearSampleCount
        {
            get
            {
                lock (this)
                {
                    return this.smearSampleCount;
                }
            }
        }
        /// <summary>
        /// Writable twin of SmearSampleCount; it reads and writes smearSampleCount.
        /// </summary>
        public int SmearSampleCountCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.smearSampleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.smearSampleCount = value;
                }
            }
        }
        //复检标本数
        public int ReexamSampleCount
        {
            get
            {
                lock (this)
                {
                    return this.reexamSampleCount;
                }
            }
        }
        public int ReexamSampleCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.reexamSampleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.reexamSampleCount = value;
                }
            }
        }
        //修正标本数
        public int ReviseSampleCount
        {
            get
            {
                lock (this)
                {
                    return this.reviseSampleCount;
                }
            }
        }
        public int ReviseSampleCountInternal
        {
            get
            {
                lock (this)
                {
                    return this.reviseSampleCount;
                }
            }
            set
            {
                lock (this)
                {
                    this.reviseSampleCount = value;
                }
            }
        }
  
        #endregion
        #region 内部方法
        /// <summary>
        /// Compares every stored sample count with its new value, then overwrites all six
        /// regardless, and returns true if at least one differed. Example: stored counts
        /// 10,4,6,1,0,0 and arguments 10,4,6,1,0,0 give false; arguments 11,4,6,1,0,0 give true and
        /// sampleCount becomes 11.
        /// </summary>
        public bool UpdateWorkDayHistorySampleCount(int srcSampleCount, int srcAutoAuditSampleCount,
           int srcManualAuditSampleCount, int srcSmearSampleCount, int srcReexamSampleCount, int srcReviseSampleCount)
        {
            bool isModified;
            // Comparison and assignment share one lock, so no other reader or setter on this
            // object sees a mix of old and new counts, and the returned flag matches exactly the
            // values replaced.
            lock (this)
            {
                isModified = (this.sampleCount != srcSampleCount) || (this.autoAuditSampleCount != srcAutoAuditSampleCount) ||
                    (this.manualAuditSampleCount != srcManualAuditSampleCount) || (this.smearSampleCount != srcSmearSampleCount) ||
                     (this.reexamSampleCount != srcReexamSampleCount) || (this.reviseSampleCount != srcReviseSampleCount);

                this.sampleCount = srcSampleCount;
                this.autoAuditSampleCount = srcAutoAuditSampleCount;
                this.manualAuditSampleCount = srcManualAuditSampleCount;
                this.smearSampleCount = srcSmearSampleCount;
                this.reexamSampleCount = srcReexamSampleCount;
                this.reviseSampleCount = srcReviseSampleCount;
            }
            return isModified;
        }
        /// <summary>
        /// The increment runs under the lock, so two concurrent calls raise the count by two.
        /// </summary>
        public void UpdateWorkDayHistoryEditAutoAuditRuleCount()
        {
            lock (this)
            {
                this.editAutoAuditRuleCount++;
            }
        }
        #endregion
    }
    /// <summary>
    /// Singleton factory for work-day tallies; its private constructor leaves Instance as the only
    /// way to get one.
    /// </summary>
    public class WorkDayHistoryFactory : IWorkDayHistoryFactory
    {
        private WorkDayHistoryFactory()
        {
        }
        public static WorkDayHistoryFactory Instance
        {
            get
            {
                // The static initializer already creates the instance, so this branch runs only if
                // the field is null when read.
                if (null == WorkDayHistoryFactory.instance)
                {
                    WorkDayHistoryFactory.instance = new WorkDayHistoryFactory();
                }
                return WorkDayHistoryFactory.instance;
            }
        }
        private static WorkDayHistoryFactory instance = new WorkDayHistoryFactory();
        public IWorkDayHistory Create()
        {
            // Each tally gets a new GUID string from GuidCreator as its entity id, with the date
            // set by the constructor.
            return new WorkDayHistory(CommonTypes.GuidCreator.NewGuid().ToString());
        }
    }
}
