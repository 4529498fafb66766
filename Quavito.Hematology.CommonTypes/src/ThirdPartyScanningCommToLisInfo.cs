/*
 * Carries the review data and the WBC, RBC and PLT sub-results of a scanning result that is sent
 * to a LIS. It repeats members of AnalyzerThirdPartyScanningResult with the same types but holds
 * no reference to one. Values reach it only through its setters.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 第三方扫描(BC-6800)发送结果给LIS的对象
    /// </summary>
    public class ThirdPartyScanningCommToLisInfo
    {
        /// <summary>
        /// 审核角色.
        /// </summary>
        private string signOperator = string.Empty;

        /// <summary>
        /// 审核角色..Get or set.
        /// </summary>
        public string SignOperator
        {
            get { return this.signOperator; }
            set { this.signOperator = value; }
        }

        /// <summary>
        /// 审核时间.
        /// </summary>
        private DateTime? signTime = null;

        /// <summary>
        /// 审核时间..Get or set.
        /// </summary>
        public DateTime? SignTime
        {
            // Null until a sign time is assigned.
            get { return this.signTime; }
            set { this.signTime = value; }
        }

        /// <summary>
        /// 结果评语.
        /// </summary>
        private string resultComment = string.Empty;

        /// <summary>
        /// 结果评语..Get or set.
        /// </summary>
        public string ResultComment
        {
            get { return this.resultComment; }
            set { this.resultComment = value; }
        }

        /// <summary>
        /// 扫描模式参数个数.
        /// </summary>
        private int? scanningModeExtraNumber = null;

        /// <summary>
        /// 扫描模式参数个数.
        /// </summary>
        public int? ScanningModeExtraNumber
        {
            // Nullable and starts null, unlike the default of 100 in
            // AnalyzerThirdPartyScanningResult, so null here means no count was given.
            get { return this.scanningModeExtraNumber; }
            set { this.scanningModeExtraNumber = value; }
        }

        /// <summary>
        /// 白细胞扫描结果
        /// </summary>
        private AnalyzerThirdPartyScanningWbcResult thirdPartyScanningWbcResult = new AnalyzerThirdPartyScanningWbcResult();

        /// <summary>
        /// 白细胞扫描结果
        /// </summary>
        public AnalyzerThirdPartyScanningWbcResult ThirdPartyScanningWbcResult
        {
            // Sub-results start as new, empty instances. Assigning one shares the same object with
            // its source, so later edits show in both.
            get { return this.thirdPartyScanningWbcResult; }
            set { this.thirdPartyScanningWbcResult = value; }
        }

        /// <summary>
        /// 红细胞扫描结果
        /// </summary>
        private AnalyzerThirdPartyScanningRbcResult thirdPartyScanningRbcResult = new AnalyzerThirdPartyScanningRbcResult();

        /// <summary>
        /// 红细胞扫描结果
        /// </summary>
        public AnalyzerThirdPartyScanningRbcResult ThirdPartyScanningRbcResult
        {
            // Same sharing as the WBC result: the getter returns the stored object itself.
            get { return this.thirdPartyScanningRbcResult; }
            set { this.thirdPartyScanningRbcResult = value; }
        }

        /// <summary>
        /// 血小板扫描结果
        /// </summary>
        private AnalyzerThirdPartyScanningPltResult thirdPartyScanningPLTResult = new AnalyzerThirdPartyScanningPltResult();

        /// <summary>
        /// 血小板扫描结果
        /// </summary>
        public AnalyzerThirdPartyScanningPltResult ThirdPartyScanningPltResult
        {
            // Same sharing as the WBC result: the getter returns the stored object itself.
            get { return this.thirdPartyScanningPLTResult; }
            set { this.thirdPartyScanningPLTResult = value; }
        }
    }
}
