/*
 * Carries the inputs for a QC control status calculation: the QC batch, the quality base info and
 * the list of QC parameter names. Values come only through the constructor and are exposed
 * read-only. The default constructor leaves the batch null, an empty QualityInfo and an empty
 * list.
 */
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 用于QC分类计算的参数类。
    /// </summary>
    public class QCFileControlStatusCalculateParams
    {
        /// <summary>
        /// 默认构造函数。
        /// </summary>
        public QCFileControlStatusCalculateParams()
        {
        }

        /// <summary>
        /// 带参构造函数。
        /// </summary>
        /// <param name="srcBatch">QC文件。</param>
        /// <param name="srcQCBasicInfo">质控基础信息。</param>
        /// <param name="srcQCParams">质控参数。</param>
        public QCFileControlStatusCalculateParams(IQCBatchBase srcBatch, QualityInfo srcQCBasicInfo,
            List<string> srcQCParams)
        {
            // Arguments are stored as given, with no copies and no null checks, so a null argument
            // replaces the empty default.
            this.batch = srcBatch;
            this.qcBasicInfo = srcQCBasicInfo;
            this.qcParams = srcQCParams;
        }

        //
        // Class Properties
        //
        /// <summary>
        /// 获取QC文件。
        /// </summary>
        public IQCBatchBase Batch
        {
            get
            {
                return this.batch;
            }
        }
        /// <summary>
        /// 获取质控基础信息。
        /// </summary>
        public QualityInfo QCBasicInfo
        {
            get
            {
                return this.qcBasicInfo;
            }
        }
        /// <summary>
        /// 获取质控参数集合。
        /// </summary>
        public List<string> QCParams
        {
            get
            {
                // Returns the stored list itself, so changes made through it are seen by every
                // holder of this object.
                return this.qcParams;
            }
        }

        //
        // Class Fields
        //
        private IQCBatchBase     batch = null;
        private QualityInfo qcBasicInfo = new QualityInfo();
        private List<string> qcParams = new List<string>();
    }
}
