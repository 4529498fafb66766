/*
 * Holds one scanning result as an AnalyzerResultBase: routing, counts, parameters, alarms, review
 * data, sample and patient info, and WBC, RBC, PLT and other sub-results with their image lists. A
 * single AnalyseInfo object backs ThirdPartyScanningSampleMode, Tester, AnalyzeTime and
 * GetAnalyseInfo. Replacing it through AnalyseInfo changes all four at once, and setting it to
 * null makes them fall back to an empty string or null. List, object and string fields start as
 * new instances or empty strings, so a fresh result can be read and filled without setup. Setters
 * keep the reference they are given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器扫描结果
    /// </summary>
    [Serializable]
    public class AnalyzerThirdPartyScanningResult : AnalyzerResultBase
    {
        /// <summary>
        /// 发送者
        /// </summary>
        private SystemCommunicationDescription sender = new SystemCommunicationDescription();

        /// <summary>
        /// 发送者
        /// </summary>
        public SystemCommunicationDescription Sender
        {
            // Starts as a new SystemCommunicationDescription, so it is non-null until a caller
            // assigns null.
            get { return this.sender; }
            // Keeps the given reference, with no null check.
            set { this.sender = value; }
        }

        /// <summary>
        /// 接收者
        /// </summary>
        private SystemCommunicationDescription receiver = new SystemCommunicationDescription();

        /// <summary>
        /// 接收者
        /// </summary>
        public SystemCommunicationDescription Receiver
        {
            // The getter returns the live object, so edits made through it change this result.
            get { return this.receiver; }
            set { this.receiver = value; }
        }

        /// <summary>
        /// 前端需要的结果类型
        /// </summary>
        private ScanningResultNotifyType scanningResultNotifyType;

        /// <summary>
        /// Gets or sets a value indicating whether the UI notify type.
        /// </summary>
        public ScanningResultNotifyType ScanningResultNotifyType
        {
            // The field has no initializer, so a new result reports the enum's zero value until it
            // is set.
            get { return this.scanningResultNotifyType; }
            set { this.scanningResultNotifyType = value; }
        }

        /// <summary>
        /// 扫描模式参数个数.
        /// </summary>
        private int scanningModeExtraNumber = 100;

        /// <summary>
        /// 扫描模式参数个数.
        /// </summary>
        public int ScanningModeExtraNumber
        {
            // Defaults to 100, the same value AnalyzerThirdPartyScanningResponse uses through
            // DefaultWbcCountingNumber, while
            // AnalyzerThirdPartyScanningResponseHelper.EmptyWbcCountingNumber is 0.
            get { return this.scanningModeExtraNumber; }
            set { this.scanningModeExtraNumber = value; }
        }

        /// <summary>
        /// 参数..Get or set.
        /// </summary>
        private Parameters parameters = new Parameters();

        /// <summary>
        /// 参数..Get or set.
        /// </summary>
        public override Parameters Parameters
        {
            // AnalyzerSmearResult returns null and ignores writes here; this override instead
            // keeps its own instance and stores whatever is assigned.
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        /// <summary>
        /// 报警信息.
        /// </summary>
        private AbnormalAlarm alarms = new AbnormalAlarm();

        /// <summary>
        /// 报警信息..Get or set.
        /// </summary>
        public AbnormalAlarm Alarms
        {
            // Starts as a new, empty AbnormalAlarm.
            get { return this.alarms; }
            set { this.alarms = value; }
        }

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
            // Null means no sign time has been recorded. It is the only stored time field here
            // that starts null.
            get { return this.signTime; }
            set { this.signTime = value; }
        }

        /// <summary>
        /// 接受评语.
        /// </summary>
        private string receivedComment = string.Empty;

        /// <summary>
        /// 接受评语..Get or set.
        /// </summary>
        public string ReceivedComment
        {
            get { return this.receivedComment; }
            set { this.receivedComment = value; }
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
        /// 样本信息
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();

        /// <summary>
        /// 样本信息
        /// </summary>
        public SampleInfo SampleInfo
        {
            // ToString reads SampleID through this field, so it needs SampleInfo to be non-null.
            get { return this.sampleInfo; }
            set { this.sampleInfo = value; }
        }

         /// <summary>
        /// 分析信息.
        /// </summary>
        private AnalyseInfo analyzeInfo = new AnalyseInfo();

        /// <summary>
        /// Third party smplae mode
        /// </summary>
        public string ThirdPartyScanningSampleMode
        {
            get
            {
                // Reads the mode from the same analyzeInfo object that AnalyseInfo exposes.
                if (this.analyzeInfo != null)
                {
                    return this.analyzeInfo.AnalyseMode;
                }
                else
                {
                    // With no analyzeInfo, the mode reads as an empty string rather than null.
                    return string.Empty;
                }
            }

            set
            {
                // A write made while analyzeInfo is null is dropped, so AnalyseInfo must be set
                // first for the mode to be kept.
                if (this.analyzeInfo != null)
                {
                    this.analyzeInfo.AnalyseMode = value;
                }
            }
        }

        /// <summary>
        /// 分析信息..Get or set.
        /// </summary>
        public AnalyseInfo AnalyseInfo
        {
            // Replacing this object also changes what ThirdPartyScanningSampleMode, Tester,
            // AnalyzeTime and GetAnalyseInfo return.
            get { return this.analyzeInfo; }
            set { this.analyzeInfo = value; }
        }

        /// <summary>
        /// 病人.
        /// </summary>
        private PatientInfo patientInfo = new PatientInfo();

        /// <summary>
        /// 病人..Get.
        /// </summary>
        public PatientInfo PatientInfo
        {
            get { return this.patientInfo; }
            set { this.patientInfo = value; }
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
            // Each of the four sub-results starts as a new, empty instance, so its lists can be
            // filled without creating it first.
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
            get { return this.thirdPartyScanningRbcResult; }
            set { this.thirdPartyScanningRbcResult = value; }
        }

        /// <summary>
        /// 血小板扫描结果图片
        /// </summary>
        private List<ThirdPartyScanningFrameImage> thirdPartyScanningRbcPltResultImages = new List<ThirdPartyScanningFrameImage>();

        /// <summary>
        /// 血小板扫描结果图片Property
        /// </summary>
        public List<ThirdPartyScanningFrameImage> ThirdPartyScanningRbcpltResultImages
        {
            // This list is separate from the ThirdPartyScanningPltResult object, and the two are
            // not linked.
            get { return this.thirdPartyScanningRbcPltResultImages; }
            set { this.thirdPartyScanningRbcPltResultImages = value; }
        }

        /// <summary>
        /// ThirdPartyScanningOtherResultImages
        /// </summary>
        private List<ThirdPartyScanningFrameImage> thirdPartyScanningOtherResultImages = new List<ThirdPartyScanningFrameImage>();

        /// <summary>
        /// ThirdPartyScanningOtherResultImages
        /// </summary>
        public List<ThirdPartyScanningFrameImage> ThirdPartyScanningOtherResultImages
        {
            // This list is separate from ThirdPartyScanningOtherResult.OtherResultImages; filling
            // one does not fill the other.
            get { return this.thirdPartyScanningOtherResultImages; }
            set { this.thirdPartyScanningOtherResultImages = value; }
        }

        /// <summary>
        /// 血小板扫描结果
        /// </summary>
        private AnalyzerThirdPartyScanningPltResult thirdPartyScanningPltResult = new AnalyzerThirdPartyScanningPltResult();

        /// <summary>
        /// 血小板扫描结果
        /// </summary>
        public AnalyzerThirdPartyScanningPltResult ThirdPartyScanningPltResult
        {
            get { return this.thirdPartyScanningPltResult; }
            set { this.thirdPartyScanningPltResult = value; }
        }

        /// <summary>
        /// 其它扫描结果
        /// </summary>
        private AnalyzerThirdPartyScanningOtherResult thirdPartyOtherResult = new AnalyzerThirdPartyScanningOtherResult();

        /// <summary>
        /// 其它扫描结果
        /// </summary>
        public AnalyzerThirdPartyScanningOtherResult ThirdPartyScanningOtherResult
        {
            get { return this.thirdPartyOtherResult; }
            set { this.thirdPartyOtherResult = value; }
        } 

        /// <summary>
        /// 测试者.
        /// </summary>
        public override string Tester
        {
            get
            {
                // Tester comes from analyzeInfo and is an empty string when that is null.
                if (this.analyzeInfo != null)
                {
                    return this.analyzeInfo.Tester;
                }
                else
                {
                    return string.Empty;
                }                
            }
        }
       
        /// <summary>
        /// 分析类型.
        /// </summary>
        public override TestType TestType
        {
            // A fixed tag that does not depend on any stored data.
            get { return TestType.ThirdPartyScanning; }
        }

        /// <summary>
        /// 分析时间.
        /// </summary>
        public override DateTime? AnalyzeTime
        {
            get 
            {
                // Null when analyzeInfo is null; otherwise whatever AnalyseTime holds, which may
                // itself be null.
                if (this.analyzeInfo != null)
                {
                    return this.analyzeInfo.AnalyseTime;
                }
                else
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// Gets the value of AnalyzeInfo
        /// </summary>
        /// <typeparam name="TAnalyzeInfo">AnalyzeInfo</typeparam>
        /// <returns>TAnalyzeInfo</returns>
        public override TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
        {
            // The as cast gives null instead of throwing when analyzeInfo is null or cannot be
            // viewed as TAnalyzeInfo.
            return this.analyzeInfo as TAnalyzeInfo;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Shows only the sample ID, formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture, "AnalyzerThirdPartyScanningResult(SampleID={0})",
                                                               this.sampleInfo.SampleID);
        }
    }
}
