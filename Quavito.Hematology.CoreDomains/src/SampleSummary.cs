/*
 * Builds one summary row for a sample from an ISample. At construction it copies the sample,
 * patient and emergency fields, wraps each report and test in ReportSummary and TestSummary, and
 * records the rack and tube of the latest test. Effective reports are the reports whose type has
 * at least one test or one remaining analysis-mode group. They are computed lazily, and every
 * change to reports, tests or remaining groups replaces the Lazy so the next read recomputes them.
 * Most query methods first resolve a report-type list through CheckReportTypesValid, where null or
 * empty means every effective type. They then ask whether any resolved type's effective report
 * meets a state, transmit, print or TAT rule. Filter helpers return MeetFilterResult values to a
 * querier, and equality and hashing go through SampleSummaryEqualityComparer.
 */
namespace Quavito.Hematology.CoreDomains
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Utility;

    #endregion

    /// <summary>
    /// SampleSummary类，用于实现样本询问器的每一行的数据，基本真值数据
    /// </summary>
    public class SampleSummary : ISampleSummary
    {
        #region inner variable

        /// <summary>
        /// 样本类
        /// </summary>
        private ISample sample;

        /// <summary>
        /// Rack的简要信息类
        /// </summary>
        private RackSummary rackSummary;

        /// <summary>
        /// 样本类型
        /// </summary>
        private ItemType itemType;

        /// <summary>
        /// 样本报警提示信息
        /// </summary>
        private AbnormalAlertType sampleAlertFlags;

        /// <summary>
        /// 样本无效
        /// </summary>
        private bool isInvalid;

        /// <summary>
        /// 样本为直接传输的QC:保留属性剔出查询工作，但保留处理过的结果
        /// </summary>
        private bool isDirectTransmitQC;

        /// <summary>
        /// 样本为微量通道检测样本，微量样本只有一条HGB结果，但工作单上该样本不算一条reexam测试
        /// </summary>
        private bool isMicroChecked;

        /// <summary>
        /// 样本为危急值样本
        /// </summary>
        private bool isDanger;

        /// <summary>
        /// 最新的测试简要信息
        /// </summary>
        private TestSummary lastestTest;

        /// <summary>
        /// 最新的测试所在Rack的ID信息
        /// </summary>
        private int? lastestTestRackID;

        /// <summary>
        /// 最新测试所在的Tube的ID信息
        /// </summary>
        private int? lastestTestTubeID;

        /// <summary>
        /// 样本报告的打印状态
        /// </summary>
        private SamplePrintState samplePrintState;

        /// <summary>
        /// 样本标识
        /// </summary>
        private string identifier = string.Empty;

        /// <summary>
        /// 样本创建时间
        /// </summary>
        private DateTime createTime = DateTime.MinValue;

        /// <summary>
        /// 病员编号
        /// </summary>
        private string patientID = string.Empty;

        /// <summary>
        /// 样本编号
        /// </summary>
        private string sampleID = string.Empty;

        /// <summary>
        /// 序列号
        /// </summary>
        private string serialNo = string.Empty;

        /// <summary>
        /// 用于比较的序列号
        /// </summary>
        private string comparableSerialNo = string.Empty;

        /// <summary>
        /// 病员姓名
        /// </summary>
        private string patientName = string.Empty;

        /// <summary>
        /// 病员姓名后缀
        /// </summary>
        private string patientLastName = string.Empty;

        /// <summary>
        /// 样本包含的报告
        /// </summary>
        private List<ReportSummary> reports = new List<ReportSummary>();

        /// <summary>
        /// 惰性计算的有效报告
        /// </summary>
        private Lazy<List<ReportSummary>> lazyEffectiveReports = new Lazy<List<ReportSummary>>();

        /// <summary>
        /// 样本的紧急状态
        /// </summary>
        private string emergencyState = "";

        /// <summary>
        /// 样本包含的测试
        /// </summary>
        private List<TestSummary> tests = new List<TestSummary>();

        /// <summary>
        /// 最新测试所在的Rack标识
        /// </summary>
        private string lastestTestRackIdentifier = string.Empty;

        /// <summary>
        /// 剩余的测试模式
        /// </summary>
        private List<AnalyzeModeGroup> remainTestTypes = new List<AnalyzeModeGroup>();

        /// <summary>
        /// 样本所属仪器名称
        /// </summary>
        private string instrumentName = string.Empty;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the SampleSummary class.
        /// </summary>
        public SampleSummary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SampleSummary class.
        /// </summary>
        /// <param name="sample">样本真值类</param>
        public SampleSummary(ISample sample)
        {
            // A null sample is rejected at once, before any of its members are read, so a
            // half-built summary is never produced.
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            // SampleInfo and PatientInfo are each read once and then used for many fields; the
            // constructor dereferences both without checking, so both must be present on the
            // sample.
            var sampleInfo = sample.SampleInfo;
            var patientInfo = sample.PatientInfo;
            this.sample = sample;
            identifier = sample.Identifier;
            createTime = sampleInfo.CreateTime;
            sampleID = sampleInfo.SampleID;
            itemType = sampleInfo.ItemType;
            // This assigns through the SerialNo property rather than the field, so
            // comparableSerialNo is derived in the same step; writing serialNo directly would
            // leave ComparableSerialNo empty.
            SerialNo = sampleInfo.SerialNumber;
            patientName = patientInfo.PatientName;
            patientLastName = patientInfo.PatientLastName;
            isInvalid = sample.IsInvalid;
            isMicroChecked = sample.IsMicroChecked;
            isDanger = sample.IsDanger;
            emergencyState = sampleInfo.EmergencyState;
            patientID = patientInfo.PatientID;
            isDirectTransmitQC = sample.IsDirectTransmitQC;
            sampleAlertFlags = sample.SampleAlertFlags;
            samplePrintState = sample.SamplePrintState;
            // AnimalType and OwnerName are auto-properties. They are filled here and filled again
            // whenever the Sample property is assigned, so both paths keep them in step with
            // PatientInfo.
            AnimalType = patientInfo.AnimalType;
            OwnerName = patientInfo.OwnerName;
            // When RemainTestItems is null or empty, remainTestTypes keeps its initial empty list.
            // Otherwise the text is parsed into mode groups, which later drive effectiveness,
            // transmit state and the uncomplete checks.
            if (!string.IsNullOrEmpty(sample.RemainTestItems))
            {
                remainTestTypes =
                    AnalyzeModeWords.GetGroups(sample.RemainTestItems).ToList();
            }

            // New ReportSummary and TestSummary wrappers are built here, one for each report and
            // each test of the sample, so later changes to these lists do not touch the sample's
            // own collections.
            reports = sample.Reports.Select(r => new ReportSummary(r)).ToList();
            tests = sample.Tests.Select(t => new TestSummary(t)).ToList();
            // Each test is passed to UpdateLastInfo in list order, so lastestTest ends as
            // whichever test TestSummary.GetLater keeps across the whole sequence, and rack and
            // tube come from the latest test that had a tube.
            foreach (var t in tests)
            {
                UpdateLastInfo(t);
            }

            // The Lazy must be recreated only after tests and remainTestTypes are filled, because
            // its filter reads both. Without this line the field initializer's Lazy would be used;
            // having no factory, it yields a new empty list, so EffectiveReports would always be
            // empty.
            lazyEffectiveReports = UpdateLazyEffectiveReport();
            // The instrument name is computed last because it depends on the full tests list built
            // above.
            instrumentName = UpdateInstrumentName();
        }

        #endregion

        #region public properties

        /// <summary>
        /// 样本领域类，通过实现引用计数机制，方便在SampleManager中
        /// 实现各种查询机制
        /// </summary>
        public ISample Sample
        {
            get
            {
                return sample;
            }

            set
            {
                // The setter stores the new sample but refreshes only AnimalType and OwnerName
                // from it. Identifier, IDs, names and flags keep their earlier values, and a null
                // value leaves the two properties unchanged.
                sample = value;
                if (sample != null)
                {
                    AnimalType = sample.PatientInfo.AnimalType;
                    OwnerName = sample.PatientInfo.OwnerName;
                }
            }
        }

        /// <summary>
        /// Gets or sets estate info of sample rack
        /// </summary>
        public RackSummary RackSummary
        {
            get
            {
                return rackSummary;
            }

            set
            {
                rackSummary = value;
            }
        }

        /// <summary>
        /// 样本的表示，由CreateTime和SampleID联合决定
        /// </summary>
        public string Identifier
        {
            get
            {
                return identifier;
            }

            set
            {
                identifier = value;
            }
        }

        /// <summary>
        /// 样本图标的创建时间，可作为工作时刻的区分
        /// </summary>
        public DateTime CreateTime
        {
            get
            {
                return createTime;
            }

            set
            {
                createTime = value;
            }
        }

        /// <summary>
        /// 病员编号
        /// </summary>
        public string PatientID
        {
            get
            {
                return patientID;
            }

            set
            {
                patientID = value;
            }
        }

        /// <summary>
        /// 样本编号，是user input的类型，也可以由连续号机制产生，
        /// 但同一小时内必须是唯一的
        /// </summary>
        public string SampleID
        {
            get
            {
                return sampleID;
            }

            set
            {
                sampleID = value;
            }
        }

        /// <summary>
        /// 样本类型，SampleID和SerialNo均能获取，
        /// </summary>
        public ItemType ItemType
        {
            get
            {
                return itemType;
            }

            set
            {
                itemType = value;
            }
        }

        /// <summary>
        /// 序列号，可以是来自LIST/HIS的序列号，也有可能自动产生，需要与SampleID共同操作
        /// SampleID可以为空，需要重新产生，当SerialNo不可用的时候
        /// </summary>
        public string SerialNo
        {
            get
            {
                return serialNo;
            }

            set
            {
                serialNo = value;
                // Because ComparableSerialNo has no setter, this is the only place
                // comparableSerialNo is updated; it is recalculated on every assignment, including
                // the one in the constructor.
                comparableSerialNo = SampleInfo.ToComparableSerialNo(value);
            }
        }

        /// <summary>
        /// 为SerialNo用于排序次序时的比较序列号，当SerialNo以数字形式出现时，
        /// ComparableSerialNo为SerialNo自动补0至26位后的字符串，如果不是以数字形式出现时，
        /// 则ComparableSerialNo为SerialNo，用于比较大小用途
        /// </summary>
        public string ComparableSerialNo
        {
            get
            {
                return comparableSerialNo;
            }
        }

        /// <summary>
        /// 报警信息的总体提示状态，直接接收自lower
        /// </summary>
        public AbnormalAlertType SampleAlertFlags
        {
            get
            {
                return sampleAlertFlags;
            }

            set
            {
                sampleAlertFlags = value;
            }
        }

        /// <summary>
        /// 病员姓名
        /// </summary>
        public string PatientName
        {
            get
            {
                return patientName;
            }

            set
            {
                patientName = value;
            }
        }

        /// <summary>
        /// 病员姓名后缀
        /// </summary>
        public string PatientLastName
        {
            get
            {
                return patientLastName;
            }

            set
            {
                patientLastName = value;
            }
        }

        /// <summary>
        /// 宠物类型，默认为空，
        /// </summary>
        public string AnimalType { get; set; }

        /// <summary>
        /// 宠物主人姓名，默认为空
        /// </summary>
        public string OwnerName { get; set; }

        /// <summary>
        /// 有效的报告单是指的那些用户可见和可执行操作的
        /// </summary>
        public List<ReportSummary> EffectiveReports
        {
            get
            {
                // The first read after the Lazy is replaced runs the effectiveness filter over
                // reports; later reads return the same list instance until AddTestSummary, Reports
                // or RemainTestTypes builds a new Lazy.
                return lazyEffectiveReports.Value;
            }
        }

        /// <summary>
        /// 该样本包含的各个类型的报告，至于该报告是否是用户可见可执行的，
        /// 不在此确定，请使用EffectiveReports
        /// </summary>
        public List<ReportSummary> Reports
        {
            get
            {
                return reports;
            }

            internal set
            {
                // The internal setter swaps the report list and rebuilds the Lazy so
                // EffectiveReports filters the new list; the TransmitState of the new reports is
                // not recalculated here.
                reports = value;
                lazyEffectiveReports = UpdateLazyEffectiveReport();
            }
        }

        /// <summary>
        /// 是否无效
        /// </summary>
        public bool IsInvalid
        {
            get
            {
                return isInvalid;
            }

            set
            {
                isInvalid = value;
            }
        }

        /// <summary>
        /// 用户可无效
        /// </summary>
        public bool IsUserAccessableInvalid
        {
            get
            {
                // True only for an invalid sample that has at least one effective report and none
                // in UnCompletedAudited. An invalid sample with reports in Reported and
                // UnCompletedAudited gives false, and an invalid sample with no effective reports
                // also gives false.
                if (IsInvalid)
                {
                    if (EffectiveReports.Count > 0)
                    {
                        return EffectiveReports.All(
                        r =>
                        r.State != SampleState.UnCompletedAudited);
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// 直接传输的QC，默认为false
        /// </summary>
        public bool IsDirectTransmitQC
        {
            get
            {
                return isDirectTransmitQC;
            }

            set
            {
                isDirectTransmitQC = value;
            }
        }

        /// <summary>
        /// 样本的紧急状态
        /// </summary>
        public string EmergencyState
        {
            get
            {
                return emergencyState;
            }

            set
            {
                emergencyState = value;
            }
        }

        /// <summary>
        /// 是否为本底样本
        /// </summary>
        public bool IsBackground
        {
            get
            {
                return SampleDataHelper.IsBackground(sampleID);
            }
        }

        /// <summary>
        /// 最近的测试简要信息，用户rerun等时方便结果填写窗口的切换
        /// </summary>
        public TestSummary LastestTest
        {
            get
            {
                return lastestTest;
            }
        }

        /// <summary>
        /// 最近测试的仪器序列号
        /// </summary>
        public string LastestTestInstrumentSerialNo
        {
            get
            {
                var lt = lastestTest;
                // The field is copied to a local before the null check and read, so the check and
                // the read use the same reference.
                return lt != null ? lt.InstrumentSerialNo : string.Empty;
            }
        }

        /// <summary>
        /// 最近测试所在的RackID
        /// </summary>
        public int? LastestTestRackID
        {
            get
            {
                return lastestTestRackID;
            }
        }

        /// <summary>
        /// 最近测试的样本tube号
        /// </summary>
        public int? LastestTestTubeID
        {
            get
            {
                return lastestTestTubeID;
            }
        }

        /// <summary>
        /// 最近所在的Rack标识，用于判断样本前后是否在同一roke上
        /// </summary>
        public string LastestTestRackIdentifier
        {
            get
            {
                // The field can be null because UpdateLastInfo copies it from a test's
                // RackIdentifier; callers such as OnceOnTube always get a string back.
                if (lastestTestRackIdentifier == null)
                {
                    return string.Empty;
                }

                return lastestTestRackIdentifier;
            }
        }

        /// <summary>
        /// 某个样本报告是否用户可用
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>用户可访问的</returns>
        public bool IsNormallyUserAccessable(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            // Null or empty reportTypes resolve to the types of all effective reports, so with no
            // filter the question becomes whether any effective report passes.
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // An invalid sample always gives false. Otherwise each resolved type looks up its
            // first effective report; a type without one counts as not matching, and
            // SampleStateHelper.IsUserAccessable judges the state of those found.
            return !IsInvalid && validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                return SampleStateHelper.IsUserAccessable(report.State);
            });
        }

        /// <summary>
        /// 需要人工审核
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否需要人工审核</returns>
        public bool NeedManualAudit(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            // The next three queries share this shape: resolve the types, return false for an
            // invalid sample, and pass when any found report's state satisfies the
            // SampleStateHelper predicate.
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // This reads the isInvalid field, while IsNormallyUserAccessable reads the IsInvalid
            // property; both hold the same value.
            return !isInvalid && validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                return SampleStateHelper.NeedManualAudit(report.State);
            });
        }

        /// <summary>
        /// 在等待编辑
        /// </summary>
        /// <param name="reportTypes">报告类型列表</param>
        /// <returns>是否是等待编辑</returns>
        public bool WaitReport(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // The pattern is the same as above, with SampleStateHelper.IsWaitingForReport deciding
            // each report state.
            return !isInvalid && validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                return SampleStateHelper.IsWaitingForReport(report.State);
            });
        }

        /// <summary>
        /// 医院信息系统通讯状态为成功
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否联通</returns>
        public bool IsCommunicateOk(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // This check ignores isInvalid. A report counts as communicated when its state is
            // Reported or UnCompletedReported, or when its TransmitState is OK, whatever its
            // state.
            return validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                var state = report.State;
                return state == SampleState.Reported
                    || state == SampleState.UnCompletedReported
                    || (report.TransmitState == TransmitState.OK);
            });
        }

        /// <summary>
        /// 医院信息系统尚未通讯
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否未通讯</returns>
        public bool IsNotCommunicate(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            return validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                var state = report.State;
                // A report counts as not communicated only when it is in neither reported state
                // and its TransmitState is None. A Reported report with transmit None is therefore
                // OK here and not 'not communicated', and a Failed transmit meets neither
                // condition.
                return state != SampleState.Reported
                    && state != SampleState.UnCompletedReported
                    && (report.TransmitState == TransmitState.None);
            });
        }

        /// <summary>
        /// 通讯失败
        /// </summary>
        /// <param name="reportTypes">判断条件：报告单类型</param>
        /// <returns>是否通讯失败</returns>
        public bool IsCommunicateFail(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            return validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                // Only TransmitState is examined, so a Reported report with a Failed transmit
                // satisfies both IsCommunicateOk and IsCommunicateFail for the same type.
                return report.TransmitState == TransmitState.Failed;
            });
        }

        /// <summary>
        /// 是否匹配目标状态
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="targetReportState">目标状态</param>
        /// <returns>是否匹配目标状态</returns>
        public bool IsMatchTargetReportState(List<ReportType> reportTypes, SampleState targetReportState)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // An exact state match on the first effective report of any resolved type, and never
            // true for an invalid sample.
            return !isInvalid && validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                return report.State == targetReportState;
            });
        }

        /// <summary>
        /// 是否匹配目标状态
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否匹配目标状态</returns>
        public bool IsMatchUnCompleteState(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // Two conditions must both hold: some resolved type has an uncomplete report, and some
            // test of the resolved types has an AnalyzeTime. A sample whose uncomplete report has
            // only unanalysed tests is therefore excluded.
            return !isInvalid && validReportTypes.Any(type =>
            {
                return IsUncompleteReport(type);
            })
            && IsExistReportCanHandle(validReportTypes);
        }


        /// <summary>
        /// A report is uncomplete when its state is UnCompleted, or when it is UnCompletedAudited
        /// while analysis-mode groups mapped to its type still remain. An UnCompletedAudited report
        /// with nothing remaining is not uncomplete.
        /// </summary>
        private bool IsUncompleteReport(ReportType type)
        {
            var report =
                EffectiveReports.FirstOrDefault(r => r.Type == type);
            if (null == report)
            {
                return false;
            }

            return report.State == SampleState.UnCompleted
                || (report.State == SampleState.UnCompletedAudited && HasRemainItems(type));
        }

        /// <summary>
        /// 样本是否匹配打印状态
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="targetReportPrintState">打印状态</param>
        /// <returns>是否匹配</returns>
        public bool IsMatchTargetReportPrintState(List<ReportType> reportTypes, SamplePrintState targetReportPrintState)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // The report's own PrintState is compared, not the sample-level samplePrintState
            // field, and an invalid sample never matches.
            return !isInvalid && validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                return report.PrintState == targetReportPrintState;
            });
        }

        /// <summary>
        /// 依据委托判断函数确定是否匹配目标类型
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="matchJudger">判断样本报告是否匹配的委托函数</param>
        /// <returns>样本是否匹配报告</returns>
        public bool IsMatchTargetState(List<ReportType> reportTypes, Func<ReportSummary, bool> matchJudger)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // The caller's judger receives the first effective report of each resolved type;
            // isInvalid is not consulted, so the judger decides for invalid samples too.
            return validReportTypes.Any(type =>
            {
                var report =
                    EffectiveReports.FirstOrDefault(r => r.Type == type);
                if (null == report)
                {
                    return false;
                }

                return matchJudger(report);
            });
        }

        /// <summary>
        /// 是否微量通道样本：IDA特有，只用Hgb进行的检测
        /// </summary>
        public bool IsMicroChecked
        {
            get
            {
                return isMicroChecked;
            }

            set
            {
                isMicroChecked = value;
            }
        }

        /// <summary>
        /// 是否为包含危急值的样本
        /// </summary>
        public bool IsDanger
        {
            get
            {
                return isDanger;
            }

            set
            {
                isDanger = value;
            }
        }

        /// <summary>
        /// 样本是否为经过再次重新检测的样本
        /// </summary>
        public bool HasBloodRoutineReexam
        {
            get
            {
                // Counts BloodRoutine tests and returns as soon as a second one is seen; one test
                // or none gives false. The result equals HasReexam(TestType.BloodRoutine).
                int cnt = 0;
                foreach (var test in tests)
                {
                    if (test.Type == TestType.BloodRoutine)
                    {
                        cnt++;
                        if (cnt > 1)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 剩余 模式 的类型，需要依赖Lower而提供的信息
        /// </summary>
        public List<AnalyzeModeGroup> RemainTestTypes
        {
            get
            {
                return remainTestTypes;
            }

            set
            {
                // The new list is stored first because UpdateTransmitState reads remainTestTypes;
                // every report, effective or not, then gets a new TransmitState.
                remainTestTypes = value;
                reports.ForEach(
                    r =>
                    {
                        r.TransmitState = UpdateTransmitState(r.Type);
                    });

                // The Lazy is rebuilt because a report type can become effective, or stop being
                // effective, through its remaining groups alone.
                lazyEffectiveReports = UpdateLazyEffectiveReport();
            }
        }

        /// <summary>
        /// 所有的仪器名称列表
        /// </summary>
        public List<string> AllInstrumentSerialNo
        {
            get
            {
                // Only tests with an AnalyzeTime count, and duplicates are removed. The list is
                // rebuilt on every read, so each loop pass in MeetIvdFilter queries the tests
                // again.
                return
                    tests.Where(t => t.AnalyzeTime.HasValue).Select(t => t.InstrumentSerialNo).Distinct().ToList();
            }
        }

        /// <summary>
        /// 获取所有采用过的分析模式
        /// </summary>
        public List<string> AllAnalyzedMode
        {
            get
            {
                // These three lists are not deduplicated: one entry per analysed test, in
                // test-list order, so a repeated mode appears once for each test that used it.
                return tests.Where(t => t.AnalyzeTime.HasValue).Select(t => t.AnalyzeMode).ToList();
            }
        }

        /// <summary>
        /// 获取所有采用过的血液模式
        /// </summary>
        public List<BloodMode> AllBloodMode
        {
            get
            {
                return
                    tests.Where(t => t.AnalyzeTime.HasValue).Select(t => t.BloodMode).ToList();
            }
        }

        /// <summary>
        /// 获取所有采用过的样本模式
        /// </summary>
        public List<SampleMode> AllSampleMode
        {
            get
            {
                return tests.Where(t => t.AnalyzeTime.HasValue).Select(t => t.SampleMode).ToList();
            }
        }

        /// <summary>
        /// 样本报告的打印状态
        /// </summary>
        public SamplePrintState SamplePrintState
        {
            get
            {
                return samplePrintState;
            }

            set
            {
                samplePrintState = value;
            }
        }

        /// <summary>
        /// Gets or sets Sample belong to which instrument
        /// </summary>
        public string InstrumentName
        {
            get
            {
                return instrumentName;
            }

            set
            {
                instrumentName = value;
            }
        }

        #endregion

        #region static

        /// <summary>
        /// 方法重载==
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator ==(SampleSummary obj1, SampleSummary obj2)
        {
            // Both operators delegate to ObjectHelper.Equals, whereas Equals(object) and
            // Equals(ISampleSummary) go through SampleSummaryEqualityComparer.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 方法重载!=
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>比较结果</returns>
        public static bool operator !=(SampleSummary obj1, SampleSummary obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判断一个样本是不是危急值未处理的样本
        /// </summary>
        /// <param name="sample">样本汇总信息类</param>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否是危急值报告</returns>
        public static bool IsUnhandleDangerSample(SampleSummary sample, List<ReportType> reportTypes)
        {
            // The static methods here forward to the instance methods of the same name so they can
            // be used as predicates on a SampleSummary; each requires a non-null sample.
            return sample.IsUnhandleDangerSample(reportTypes);
        }

        /// <summary>
        /// 判断一个样本是不是STAT样本
        /// </summary>
        /// <param name="sample">样本汇总信息类</param>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否是</returns>
        public static bool IsUnhandleSTATSample(SampleSummary sample, List<ReportType> reportTypes)
        {
            return sample.IsUnhandleSTATSample();
        }

        /// <summary>
        /// 判断一个样本是不是ASAP样本
        /// </summary>
        /// <param name="sample">样本汇总信息类</param>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否是</returns>
        public static bool IsUnhandleASAPSample(SampleSummary sample, List<ReportType> reportTypes)
        {
            return sample.IsUnhandleASAPSample();
        }

        /// <summary>
        /// 判断一个样本是不是TAT失败的样本
        /// </summary>
        /// <param name="sample">样本汇总信息类</param>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否是TAT失败样本</returns>
        public static bool IsUnhandleTATFailSample(SampleSummary sample, List<ReportType> reportTypes)
        {
            return sample.IsUnhandleTATFailSample(reportTypes);
        }

        /// <summary>
        /// 判断一个样本是不是TAT警告的样本
        /// </summary>
        /// <param name="sample">样本汇总信息类</param>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否是TAT警告样本</returns>
        public static bool IsTATWarningSample(SampleSummary sample, List<ReportType> reportTypes)
        {
            return sample.IsTATWarningSample(reportTypes);
        }

        /// <summary>
        /// 判断一个样本是不是TAT校验中的样本
        /// </summary>
        /// <param name="sample">样本汇总信息类</param>
        /// <returns>是否是TAT校验中样本</returns>
        public static bool IsTATCheckingSample(SampleSummary sample)
        {
            return sample.IsTATCheckingSample();
        }

        #endregion

        /// <summary>
        /// 根据Report类型获取对应的测试列表
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>汇总的测试列表</returns>
        public IEnumerable<TestSummary> GetReportTypesTests(List<ReportType> reportTypes)
        {
            // 如果哪个都没设，则默认全部
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            // When reportTypes is null or empty, the resolved set is a deferred query over
            // EffectiveReports; tests whose ReportType is not in it are skipped.
            CheckReportTypesValid(reportTypes, out validReportTypes);
            // The result is a deferred LINQ query. It is evaluated when enumerated, so tests added
            // afterwards through AddTestSummary are seen by an enumeration that starts later.
            return tests.Where(test => validReportTypes.Contains(test.ReportType));
        }

        /// <summary>
        /// 判断样本是否是在这个血液模式下执行的
        /// 过滤后只包含有 InfoGetTime 非空的测试信息
        /// </summary>
        /// <param name="reportTypes">报告类型枚举列表，不能为空</param>
        /// <param name="bloodMode">血液模式</param>
        /// <returns>样本是否包含给定血液模式</returns>
        public bool HasBloodMode(List<ReportType> reportTypes, BloodMode bloodMode)
        {
            // Only tests with an AnalyzeTime value are considered, so a test that was registered
            // but not yet analysed does not make its blood mode match.
            return GetReportTypesTests(reportTypes).Where(t => t.AnalyzeTime.HasValue).Select(t => t.BloodMode).Contains(bloodMode);
        }

        /// <summary>
        /// 判断样本是否是在这个样本模式下执行的
        /// 过滤后只包含有 InfoGetTime 非空的测试信息
        /// </summary>
        /// <param name="reportTypes">报告类型枚举列表，不能为空</param>
        /// <param name="sampleMode">样本模式</param>
        /// <returns>样本是否包含给定样本模式</returns>
        public bool HasSampleMode(List<ReportType> reportTypes, SampleMode sampleMode)
        {
            // Same as HasBloodMode, except that the test's SampleMode is compared.
            return GetReportTypesTests(reportTypes).Where(t => t.AnalyzeTime.HasValue).Select(t => t.SampleMode).Contains(sampleMode);
        }

        /// <summary>
        /// 判断样本是否是在这个分析模式下执行的
        /// 过滤后只包含有 InfoGetTime 非空的测试信息
        /// </summary>
        /// <param name="reportTypes">报告类型枚举列表，不能为空</param>
        /// <param name="analyzeMode">分析模式</param>
        /// <returns>样本是否包含给定分析模式</returns>
        public bool HasAnalyzeMode(List<ReportType> reportTypes, string analyzeMode)
        {
            // Same as HasBloodMode, except that the test's AnalyzeMode string is compared with an
            // ordinal, case-sensitive match.
            return GetReportTypesTests(reportTypes).Where(t => t.AnalyzeTime.HasValue).Select(t => t.AnalyzeMode).Contains(analyzeMode);
        }

        #region other public methods

        /// <summary>
        /// Check whether the compared object is equal to the current object
        /// </summary>
        /// <param name="other">Object to compare</param>
        /// <returns>True        equal
        /// False        not</returns>
        public bool Equals(ISampleSummary other)
        {
            // All equality for this type is decided by the shared comparer, and GetHashCode uses
            // the same comparer so hashed collections stay consistent with Equals.
            return SampleSummaryEqualityComparer.Instance.Equals(this, other);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current Object
        /// </summary>
        /// <param name="obj">与当前对象比较的对象</param>
        /// <returns>如果指定的对象等于当前对象，则为 true，否则为 false。</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an ISampleSummary becomes null through the as-cast and is
            // passed on to the comparer as null.
            return Equals(obj as ISampleSummary);
        }

        /// <summary>
        /// Serves as a hash function for a particular type，适用于哈希表
        /// </summary>
        /// <returns>A hash code for the current</returns>
        public override int GetHashCode()
        {
            // SampleInfoHash 重写，防止“GetHashCode”与“Equals”不兼容的方式向 ObjectCoreDomains.Sample.SampleSummary 添加“Equals”
            return SampleSummaryEqualityComparer.Instance.GetHashCode(this);
        }

        /// <summary>
        /// 将样本的信息打印出来
        /// </summary>
        /// <returns>样本信息的字符串形式</returns>
        public override string ToString()
        {
            // Joining EffectiveReports forces the Lazy to evaluate. Each effective report appears
            // through its own ToString, separated by '+', and createTime is formatted with the
            // current culture.
            return string.Format(CultureInfo.CurrentCulture, "SampleSummary(" + "identifier={0}"
                + ", createTime={1}, sampleID={2}, itemType={3}"
                + ", EffectiveReportStates={4}, isInvalid={5}"
                + "， PatientID={6}" + "， IsDirectTransmitQC={7}"
                + ", SampleAlertFlags={8}"
                + ", RackSummary={9})", identifier, createTime, sampleID,
                itemType, string.Join("+", EffectiveReports), isInvalid,
                patientID, isDirectTransmitQC, sampleAlertFlags, rackSummary);
        }

        /// <summary>
        /// 判断是否包含有同类型的测试再次重新检测
        /// </summary>
        /// <param name="testType">测试类型</param>
        /// <returns>是否含有</returns>
        public bool HasReexam(TestType testType)
        {
            // A test type counts as re-examined when it occurs more than once. For tests
            // [BloodRoutine, Crp, BloodRoutine] and BloodRoutine, the count reaches 2 on the third
            // element and the method returns true.
            int cnt = 0;
            foreach (var test in tests)
            {
                if (test.Type == testType)
                {
                    cnt++;
                    if (cnt > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 判断是否包含报告单类型的Reexam测试
        /// </summary>
        /// <param name="report">报告单类型</param>
        /// <returns>是否含有报告单类型相应的再次重新检测测试</returns>
        public bool HasReexam(ReportType report)
        {
            // Each test type that the report type maps to through GetTests is checked, and the
            // first type with a repeat ends the search.
            foreach (var test in report.GetTests())
            {
                if (HasReexam(test))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否满足Reexam的过滤条件
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否满足</returns>
        public bool MeetReexamFilterCondition(List<ReportType> reportTypes)
        {
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // Because && binds tighter than ||, this reads: valid sample AND ((BloodRoutine is a
            // resolved type AND its report has a repeated test) OR (BloodRoutine is a resolved
            // type AND Crp has a repeated test)). Without BloodRoutine among the resolved types,
            // the result is always false.
            return !IsInvalid && (validReportTypes.Contains(ReportType.BloodRoutine)
                && HasReexam(ReportType.BloodRoutine)
                || (validReportTypes.Contains(ReportType.BloodRoutine)
                && HasReexam(TestType.Crp))
                );
        }

        /// <summary>
        /// 是否符合IVD的过滤条件
        /// </summary>
        /// <param name="instrumentSerialNos">仪器序列号</param>
        /// <returns>是否满足</returns>
        public bool MeetIvdFilter(IList<string> instrumentSerialNos)
        {
            // A null list means no instrument filter and lets every sample through, while an empty
            // list lets none through.
            if (instrumentSerialNos == null)
            {
                return true;
            }

            if (instrumentSerialNos.Count == 0)
            {
                return false;
            }

            // Null or empty serial numbers are skipped. The flag becomes true once any listed
            // serial matches an instrument of an analysed test, so a list holding only empty
            // strings gives false.
            bool hasUnSpecifiedInstrumentSerialNo = false;
            foreach (var instrumentSerialNo in instrumentSerialNos)
            {
                if (string.IsNullOrEmpty(instrumentSerialNo))
                {
                    continue;
                }

                hasUnSpecifiedInstrumentSerialNo = hasUnSpecifiedInstrumentSerialNo
                    || AllInstrumentSerialNo.Contains(instrumentSerialNo);
            }

            return hasUnSpecifiedInstrumentSerialNo;
        }

        /// <summary>
        /// 是否满足报告类型过滤条件
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="currentWorkDay">当前工作日</param>
        /// <returns>是否满足</returns>
        public bool MeetReportTypeFilter(IList<ReportType> reportTypes, Pair<DateTime, DateTime> currentWorkDay)
        {
            // The report types are resolved first, because both the handled check and the final
            // type match below use the same resolved set.
            IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
            CheckReportTypesValid(reportTypes, out validReportTypes);

            // A sample created outside the given work day passes only if it is still unhandled.
            // For example, a sample created the day before with all reports Reported and nothing
            // remaining is dropped here.
            if (!IsTodaySummary(currentWorkDay)
                && !IsUnHandledSampleSummary(validReportTypes))
            {
                return false;
            }

            // The sample must also have an effective report for at least one resolved type; the
            // effective types are listed again for each type tested.
            return validReportTypes.Any(type =>
            {
                return EffectiveReports.Select(n => n.Type).ToList().Contains(type);
            });
        }
        #endregion

        #region private method
        private bool IsTodaySummary(Pair<DateTime, DateTime> currentWorkDay)
        {
            // The work day is half-open: a CreateTime equal to First is inside, and one equal to
            // Second belongs to the next day.
            return CreateTime >= currentWorkDay.First && CreateTime < currentWorkDay.Second;
        }

        private bool IsUnHandledSampleSummary(IEnumerable<ReportType> validReportTypes)
        {
            // An invalid sample always counts as unhandled, so it survives the work-day check in
            // MeetReportTypeFilter.
            if (IsInvalid)
            {
                return true;
            }

            // A valid sample counts as unhandled only when some report still waits and some test
            // of the resolved types has already been analysed.
            return IsWaitForHandle(validReportTypes)
                && IsExistReportCanHandle(validReportTypes);
        }

        private bool IsWaitForHandle(IEnumerable<ReportType> validReportTypes)
        {
            bool isWaitForHandleSample = false;
            // All reports are scanned, not just the effective ones. A report waits when its state
            // is WaitManualAudit, WaitMicroCheckAudit or UnCompleted, or when analysis-mode groups
            // remain for its type.
            foreach (var report in Reports)
            {
                if (validReportTypes.Contains(report.Type))
                {
                    isWaitForHandleSample = isWaitForHandleSample
                        || report.State == SampleState.WaitManualAudit
                        || report.State == SampleState.WaitMicroCheckAudit
                        || report.State == SampleState.UnCompleted
                        || HasRemainItems(report.Type);
                }
            }

            return isWaitForHandleSample;
        }

        private bool HasRemainItems(ReportType reportType)
        {
            // A remaining group counts for a report type only when ReportTypeHelper maps that type
            // to a group list containing it; types missing from the map never have remaining
            // items.
            return RemainTestTypes.Any(mode => ReportTypeHelper.ReportTypeAnalyzeModeGroupses.ContainsKey(reportType)
                && ReportTypeHelper.ReportTypeAnalyzeModeGroupses[reportType].Contains(mode));
        }

        private bool IsExistReportCanHandle(IEnumerable<ReportType> validReportTypes)
        {
            // True when at least one test of a resolved report type has an AnalyzeTime, meaning
            // some result has already been analysed.
            return tests.Where(test => validReportTypes.Contains(test.ReportType)).Any(t => t.AnalyzeTime.HasValue);
        }

        /// <summary>
        /// 是否满足测试过滤条件
        /// </summary>
        /// <param name="rackInfo">样架信息</param>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>是否满足</returns>
        internal MeetFilterResult MeetRangInfo(RackInfo rackInfo, List<ReportType> reportTypes)
        {
            // Decides whether any analysed test of the resolved report types lies on the racks
            // described by rackInfo; the answer is True or False, never Pass.
            bool meetCondition = false;

            {
                IEnumerable<Quavito.Hematology.CommonTypes.ReportType> validReportTypes = null;
                CheckReportTypesValid(reportTypes, out validReportTypes);

                // For an open rack, an analysed test with no RackID is enough to return True at
                // once, without looking at the rack ranges.
                if (rackInfo.IsOpenRack)
                {
                    meetCondition =
                        meetCondition
                        || tests.Where(test => validReportTypes.Contains(test.ReportType)).Any(
                            t => t.AnalyzeTime.HasValue && !t.RackID.HasValue);

                    if (meetCondition)
                    {
                        return MeetFilterResult.True;
                    }
                }

                var rackRanges = rackInfo.RackRanges;

                if (rackRanges != null)
                {
                    // The ranges are used only when every entry is non-null; a list containing a
                    // null entry skips the range check entirely, and the result is False unless
                    // the open-rack check already passed.
                    if (rackRanges.TrueForAll(r => null != r))
                    {
                        foreach (var rackRange in rackRanges)
                        {
                            if (null == rackRange)
                            {
                                continue;
                            }

                            // Each range asks whether some analysed test's RackID lies inside it,
                            // and the loop stops at the first range that matches.
                            meetCondition =
                                meetCondition
                                || 
                                tests.Where(test => validReportTypes.Contains(test.ReportType)).Any(
                                    t => t.AnalyzeTime.HasValue && rackRange.IsInRangRack(t.RackID));
                            if (meetCondition)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (!meetCondition)
            {
                return MeetFilterResult.False;
            }

            return MeetFilterResult.True;
        }

        /// <summary>
        /// 是否符合用户可操作样本条件的过滤
        /// </summary>
        /// <param name="tabType">当前tab类型</param>
        /// <param name="expression">过滤条件字典</param>
        /// <param name="condition">当前条件</param>
        /// <returns>是否符合</returns>
        internal MeetFilterResult MeetNormallyUserAccessableSample(SampleTabType tabType, Dictionary<SampleTabType, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> expression, SampleTabSpecification condition)
        {
            // 只有用户需要的最近的Test的结果
            if (expression == null)
            {
                // A null dictionary means no tab filter is configured, so Pass is returned and the
                // sample is not filtered here.
                return MeetFilterResult.Pass;
            }

            bool meetCondition = false;
            // A tab with no entry in the dictionary rejects the sample rather than letting it
            // pass.
            if (!expression.ContainsKey(tabType))
            {
                return MeetFilterResult.False;
            }

            // The dictionary's judger for this tab receives this summary and the current tab
            // specification and decides the result.
            meetCondition = expression[tabType](this, condition);
            if (!meetCondition)
            {
                return MeetFilterResult.False;
            }

            return MeetFilterResult.True;
        }

        /// <summary>
        /// 是否符合单一过滤条件的过滤
        /// </summary>
        /// <typeparam name="T">单一过滤条件的类型</typeparam>
        /// <param name="item">单一过滤变量</param>
        /// <param name="defaultValue">过滤条件的默认值</param>
        /// <param name="expression">过滤条件字典</param>
        /// <param name="condition">当前条件</param>
        /// <returns>是否符合</returns>
        internal MeetFilterResult MeetSingleEnumFilterSampleTab<T>(T item, T defaultValue, Dictionary<T, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> expression, SampleTabSpecification condition)
        {
            // An item equal to the default value means the filter is not set, so Pass is returned
            // before the dictionary is even examined.
            if (defaultValue.Equals(item))
            {
                return MeetFilterResult.Pass;
            }

            if (expression == null)
            {
                return MeetFilterResult.Pass;
            }

            bool meetCondition = false;
            if (!expression.ContainsKey(item))
            {
                // A non-default item with no judger in the dictionary rejects the sample.
                return MeetFilterResult.False;
            }

            meetCondition = expression[item](this, condition);
            if (!meetCondition)
            {
                return MeetFilterResult.False;
            }

            return MeetFilterResult.True;
        }

        internal MeetFilterResult MeetMoreFilterSampleTab<T>(List<T> items, Dictionary<T, Func<SampleSummary, ISampleQuerierFilterCondition, bool>> expression, SampleTabSpecification condition)
        {
            // A null item list or a null dictionary means no filter, so Pass is returned; an empty
            // list falls through and returns False.
            if (items == null)
            {
                return MeetFilterResult.Pass;
            }

            if (expression == null)
            {
                return MeetFilterResult.Pass;
            }

            bool meetCondition = false;
            // The item results are ORed together: items without a judger are skipped, and because
            // |= does not short-circuit, every judger runs even after one has matched.
            foreach (var item in items)
            {
                if (expression.ContainsKey(item))
                {
                    meetCondition |= expression[item](this, condition);
                }
            }

            if (!meetCondition)
            {
                return MeetFilterResult.False;
            }

            return MeetFilterResult.True;
        }
        #endregion

        #region public methods

        /// <summary>
        /// 判定是否是指定时间指定编号，指定类型的样本
        /// </summary>
        /// <param name="day">被判定的工作日</param>
        /// <param name="specifiedSampleId">样本Number</param>
        /// <param name="specifiedItemType">样本类型</param>
        /// <returns>是否相符</returns>
        public bool IsIdentified(WorkDay day, string specifiedSampleId, ItemType specifiedItemType)
        {
            // Both arguments are required; an empty sample ID is rejected with
            // ArgumentNullException, the same as a null one.
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }

            if (string.IsNullOrEmpty(specifiedSampleId))
            {
                throw new ArgumentNullException("specifiedSampleId");
            }

            // All three must hold: the work day contains the creation time, the sample ID matches
            // exactly and case-sensitively, and the item type is equal.
            return
                (day.Contains(createTime)
                && (sampleID == specifiedSampleId)
                && (specifiedItemType == itemType));
        }

        /// <summary>
        /// 判断一个样本是不是STAT样本
        /// </summary>
        /// <returns>是否为STAT样本</returns>
        public bool IsUnhandleSTATSample()
        {
            // emergencyState is compared exactly and case-sensitively with the literal, and a STAT
            // sample stops counting once any effective report's state counts as audited.
            bool isSTAT = emergencyState == "STAT";
            return isSTAT && !HasAuditedOrReported();
        }

        /// <summary>
        /// 判断一个样本是不是Asap样本
        /// </summary>
        /// <returns>是否为Asap样本</returns>
        public bool IsUnhandleASAPSample()
        {
            // The same rule as IsUnhandleSTATSample, applied to the other literal.
            bool isASAP = emergencyState == "ASAP";
            return isASAP && !HasAuditedOrReported();
        }

        /// <summary>
        /// 判断一个样本是不是危急值未处理的样本
        /// </summary>
        /// <param name="reportTypes">报告单类型</param>
        /// <returns>是否是</returns>
        public bool IsUnhandleDangerSample(List<ReportType> reportTypes)
        {
            // reportTypes is used as given, not resolved through CheckReportTypesValid, so an
            // empty list gives false. Danger counts only while no effective report has an audited
            // state.
            bool isDangerSample = reportTypes.Any(type => IsDangerReportType(type));
            if (!isDangerSample)
            {
                return false;
            }

            bool hasAuditedOrReported = HasAuditedOrReported();
            return !hasAuditedOrReported;
        }

        /// <summary>
        /// 是否为危急值报告单
        /// </summary>
        /// <param name="reportType">报告单类型</param>
        /// <returns>是否为危急值</returns>
        public bool IsDangerReportType(ReportType reportType)
        {
            // isDanger applies to the whole sample; the report type only decides, through
            // ConcernDanger, whether danger matters for it.
            if (!reportType.ConcernDanger())
            {
                return false;
            }

            return isDanger;
        }

        /// <summary>
        /// 判断一个样本是不是TAT失败的样本
        /// </summary>
        /// <param name="reportTypes">报告单的类型</param>
        /// <returns>是否是TAT失败样本</returns>
        public bool IsUnhandleTATFailSample(List<ReportType> reportTypes)
        {
            bool isTatFailSample = reportTypes.Any(type => IsTATFailReportType(type));
            if (!isTatFailSample)
            {
                return false;
            }

            // TAT failure stays unhandled until some effective report is Reported or
            // UnCompletedReported. An audited but unreported report still leaves it unhandled,
            // unlike the danger and STAT checks.
            bool hasAuditedOrReported = EffectiveReports.Any(
                r =>
                r.State == SampleState.Reported
                || r.State == SampleState.UnCompletedReported);
            return !hasAuditedOrReported;
        }

        /// <summary>
        /// 是否TAT失败的报告单
        /// </summary>
        /// <param name="reportType">报告类型</param>
        /// <returns>是否是</returns>
        public bool IsTATFailReportType(ReportType reportType)
        {
            // Report types that do not concern TAT are rejected before any report is looked up.
            if (!reportType.ConcernTat())
            {
                return false;
            }

            // The first effective report with this type decides; if there is none, the result is
            // false.
            foreach (var reportSummary in EffectiveReports)
            {
                if (reportSummary.Type == reportType)
                {
                    return (reportSummary.TATState == TATState.Fail);
                }
            }

            return false;
        }

        /// <summary>
        /// 判断样本是否为TAT警告的样本
        /// </summary>
        /// <param name="reportTypes">报告单的类型</param>
        /// <returns>是否是TAT警告样本</returns>
        public bool IsTATWarningSample(List<ReportType> reportTypes)
        {
            // A warning has no handled state: the sample counts as long as any listed type has an
            // effective report in TATState.Warning.
            bool isTatFailSample = reportTypes.Any(type => IsTATWarningReportType(type));
            return isTatFailSample;
        }

        /// <summary>
        /// 判断报告单是否为TAT警告的报告单
        /// </summary>
        /// <param name="reportType">报告单的类型</param>
        /// <returns>是否为TAT警告报告单</returns>
        public bool IsTATWarningReportType(ReportType reportType)
        {
            // The same lookup as IsTATFailReportType, but matching TATState.Warning.
            if (!reportType.ConcernTat())
            {
                return false;
            }

            foreach (var reportSummary in EffectiveReports)
            {
                if (reportSummary.Type == reportType)
                {
                    return (reportSummary.TATState == TATState.Warning);
                }
            }

            return false;
        }

        /// <summary>
        /// 判断样本是否处于TAT校验中
        /// </summary>
        /// <returns>是否处于TAT校验中</returns>
        public bool IsTATCheckingSample()
        {
            // Every effective report is checked without any report-type filter; Warning counts as
            // still checking, as well as Running.
            return EffectiveReports.Any(r => r.TATState == TATState.Running || r.TATState == TATState.Warning);
        }

        /// <summary>
        /// 是否为紧急样本
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>布尔值 true 为紧急样本</returns>
        public bool IsUrgentSample(List<ReportType> reportTypes)
        {
            // The checks run in this order and stop at the first true one, so the TAT and
            // emergency checks run only when the earlier ones fail.
            return this.IsUnhandleDangerSample(reportTypes)
                || this.IsUnhandleTATFailSample(reportTypes)
                || this.IsTATWarningSample(reportTypes)
                || this.IsUnhandleSTATSample()
                || this.IsUnhandleASAPSample();
        }

        /// <summary>
        /// Check whether there is a sample on a specific rack
        /// </summary>
        /// <param name="rackIdentifier">特定 Identifier</param>
        /// <returns>oncerOnRack</returns>
        public bool OnceOnRack(string rackIdentifier)
        {
            // Every test the sample has had is checked, not just the latest, so a sample that has
            // ever been on the rack matches; an empty identifier gives false.
            return !string.IsNullOrEmpty(rackIdentifier)
                && tests.Any(t => t.RackIdentifier == rackIdentifier);
        }

        /// <summary>
        /// Check whether there is a sample on a specific tube of specific rack
        /// </summary>
        /// <param name="rackIdentifier">特定 Identifier</param>
        /// <param name="tubeId">Tube Id</param>
        /// <returns>oncerOnTube</returns>
        public bool OnceOnTube(string rackIdentifier, int? tubeId)
        {
            // Unlike OnceOnRack, only the latest recorded position is compared. Both rack
            // identifiers and both tube IDs must be present, and then both values must be equal.
            var lastRackIdentifier = LastestTestRackIdentifier;
            var lastTubeId = LastestTestTubeID;
            if (string.IsNullOrEmpty(rackIdentifier) || string.IsNullOrEmpty(lastRackIdentifier) || !tubeId.HasValue || !lastTubeId.HasValue)
            {
                return false;
            }

            return (tubeId == lastTubeId) && (rackIdentifier == lastRackIdentifier);
        }

        /// <summary>
        /// 增加新的test
        /// </summary>
        /// <param name="test">新增的结果</param>
        public void AddTestSummary(TestSummary test)
        {
            // A null test is ignored. Otherwise the order matters: store the test, update the
            // latest-position fields, recompute every report's TransmitState from the new tests,
            // then rebuild the Lazy because the new test can make its report type effective, and
            // finally reselect the instrument name.
            if (test != null)
            {
                tests.Add(test);
                UpdateLastInfo(test);
                reports.ForEach(
                    r =>
                    {
                        r.TransmitState = UpdateTransmitState(r.Type);
                    });
                lazyEffectiveReports = UpdateLazyEffectiveReport();
                instrumentName = UpdateInstrumentName();
            }
        }

        /// <summary>
        /// Gets 最早的测试时间
        /// </summary>
        /// <param name="srcIdentifier">特定来源：Rack</param>
        /// <returns>结果在特定来源处的最早测试时间</returns>
        public DateTime? GetEarliestTestTime(string srcIdentifier)
        {
            // An empty rack identifier gives null, and so does a rack with no tests.
            if (string.IsNullOrEmpty(srcIdentifier))
            {
                return null;
            }

            DateTime? result = null;

            // 在特定来源处下的所有测试
            var tsList = tests.FindAll(t => t.RackIdentifier == srcIdentifier).ToList();
            foreach (var t in tsList)
            {
                // result starts as null and is replaced whenever the comparer, given
                // DateTime.Compare, ranks it after the test's AnalyzeTime, so the earliest time
                // the comparer orders is kept.
                if (ObjectHelper.CompareNullableNullNoprior(result, t.AnalyzeTime, DateTime.Compare) > 0)
                {
                    result = t.AnalyzeTime;
                }
            }

            return result;
        }

        /// <summary>
        /// 增加关联环境
        /// </summary>
        /// <param name="rackSummary">Rack简要信息类</param>
        public void RelateRackSummary(RackSummary rackSummary)
        {
            // A null argument is ignored, so this method cannot clear the relation; the
            // RackSummary setter accepts null.
            if (rackSummary != null)
            {
                this.RackSummary = rackSummary;
            }
        }

        /// <summary>
        /// 判断是否满足查询条件
        /// </summary>
        /// <param name="condition">过滤条件</param>
        /// <returns>是否符合过滤条件</returns>
        public bool IsMatchConditon(Quavito.Hematology.CommonTypes.DBQueryCondition condition)
        {
            // A null condition matches nothing.
            if (null == condition)
            {
                return false;
            }

            // Each condition field takes part only when it is non-empty, and one substring hit is
            // enough. AnimalType and OwnerName are read from Sample.PatientInfo, not from this
            // summary's properties.
            if ((!string.IsNullOrEmpty(condition.SampleID)) && IgnoreCaseContains(SampleID, condition.SampleID)
                || ((!string.IsNullOrEmpty(condition.SerialNumber))
                    && IgnoreCaseContains(SerialNo, condition.SerialNumber))
                || ((!string.IsNullOrEmpty(condition.PatientID)) && IgnoreCaseContains(PatientID, condition.PatientID))
                || ((!string.IsNullOrEmpty(condition.PatientName))
                    && IgnoreCaseContains(PatientName, condition.PatientName))
                || ((!string.IsNullOrEmpty(condition.AnimalType))
                    && IgnoreCaseContains(this.Sample.PatientInfo.AnimalType, condition.AnimalType))
                || ((!string.IsNullOrEmpty(condition.OwnerName))
                    && IgnoreCaseContains(this.Sample.PatientInfo.OwnerName, condition.OwnerName))
                || ((!string.IsNullOrEmpty(condition.PatientLastName))
                    && IgnoreCaseContains(PatientLastName, condition.PatientLastName)))
            {
                return true;
            }

            // When no field above matched, the sample's own IsMatchCondition decides, if a sample
            // is attached.
            if (this.Sample != null)
            {
                if (this.Sample.IsMatchCondition(condition))
                {
                    return true;
                }
            }

            return false;
        }


        #region private methods

        /// <summary>
        /// SubString
        /// </summary>
        /// <param name="str">查询源字符串</param>
        /// <param name="target">目标字符串</param>
        /// <returns>布尔值「true」则为包含</returns>
        public static bool IgnoreCaseContains(string str, string target)
        {
            // A null on either side gives false. Both strings are upper-cased with the current
            // culture before Contains, so 'ab12' contains 'B1'; an empty target matches any
            // non-null string.
            if (str == null || target == null)
            {
                return false;
            }

            return str.ToUpper().Contains(target.ToUpper());
        }

        /// <summary>
        /// Gets how many test for the target report
        /// </summary>
        /// <param name="isTestSupportDispatch">指定是否仅查询支持调度的</param>
        /// <returns>Mapps reportType To TestSummary</returns>
        public Dictionary<ReportType, TestSummary> GetLatestTestSummary(bool? isTestSupportDispatch)
        {
            // The report types are taken from the tests themselves, each appearing once, so a
            // report type without tests never gets an entry.
            List<ReportType> types = tests.Select(p => p.Type.GetReport()).Distinct().ToList();

            var testDic = new Dictionary<ReportType, TestSummary>();
            foreach (ReportType reportType in types)
            {
                // Tests of this report type are kept; when isTestSupportDispatch has a value, only
                // tests whose instrument type's IsSupportDispatch equals it are kept.
                // TestInfoAccessHelper.GetLatest then picks one of them, using AnalyzeTime as the
                // time.
                TestSummary latestTest =
                    TestInfoAccessHelper.GetLatest(tests.Where(
                        p =>
                        {
                            if (p.Type.GetReport() == reportType)
                            {
                                if (!isTestSupportDispatch.HasValue)
                                {
                                    return true;
                                }

                                return p.InstrumentType.IsSupportDispatch() == isTestSupportDispatch.Value;
                            }
                            else
                            {
                                return false;
                            }
                        }), p => false, p => p == null ? (DateTime?)null : p.AnalyzeTime, p => p);

                // Only non-null picks are stored, so a report type whose tests were all filtered
                // out is left out of the dictionary.
                if (latestTest != null)
                {
                    testDic[reportType] = latestTest;
                }
            }

            return testDic;
        }

        /// <summary>
        /// 判断是否审核或再打印过
        /// </summary>
        /// <returns>是否审核或再打印</returns>
        private bool HasAuditedOrReported()
        {
            // Any effective report whose state counts as audited through IsAudited marks the
            // sample as handled for the danger, STAT and ASAP checks.
            bool hasAuditedOrReported = EffectiveReports.Any(
                r =>
                r.State.IsAudited());

            return hasAuditedOrReported;
        }

        /// <summary>
        /// 判断并更新测试信息的函数
        /// </summary>
        /// <param name="ts">TestSummary</param>
        private void UpdateLastInfo(TestSummary ts)
        {
            // GetLater picks between the current latest and the new test. The rack and tube fields
            // change only when the later test has a TubeID: after a test on rack A tube 3 and a
            // later test with no tube, LastestTest is the second test while the position still
            // reads A and 3.
            lastestTest = TestSummary.GetLater(lastestTest, ts);
            if (lastestTest.TubeID != null)
            {
                lastestTestRackIdentifier = lastestTest.RackIdentifier;
                lastestTestRackID = lastestTest.RackID;
                lastestTestTubeID = lastestTest.TubeID;
            }
        }

        /// <summary>
        /// 医院信息系统的传输结果状态更新函数
        /// </summary>
        /// <param name="reportType">报告类型</param>
        /// <returns>传输结果状态枚举类型</returns>
        private TransmitState UpdateTransmitState(ReportType reportType)
        {
            // Only matched or main tests of this report type contribute their TransmitState, and
            // they are combined with the remaining groups of the same report type.
            List<TransmitState> transmitStates =
                FilterTransmitTests(tests).Where(t => t.Type.GetReport() == reportType).Select(l => l.TransmitState).ToList();

            var remainingTestTypeForSame =
                remainTestTypes.Where(g => g.GetReport() == reportType);

            // TransmitStateHelper merges the per-test states and the remaining groups into the
            // single state stored on the report.
            return TransmitStateHelper.GetTransmitState(transmitStates, remainingTestTypeForSame);
        }

        /// <summary>
        /// 只查询包含修改模式，工作模式，再测模式，打印再测模式
        /// </summary>
        /// <param name="tests"> tests </param>
        /// <returns>过滤类型后的list </returns>
        private List<TestSummary> FilterTransmitTests(IEnumerable<TestSummary> tests)
        {
            // A null input gives null, and null entries are dropped before the state filter runs.
            if (tests == null)
            {
                return null;
            }

            return
                tests.Where(test => test != null)
                    .Where(test => test.State == ResultType.Matched || test.Type.IsMainTest())
                    .ToList();
        }

        /// <summary>
        /// 更新有效报告
        /// </summary>
        /// <returns>惰性有效报告List</returns>
        private Lazy<List<ReportSummary>> UpdateLazyEffectiveReport()
        {
            // The closure reads the reports field when Value is first read, not when the Lazy is
            // created, so the filter sees the list and tests current at that moment.
            return new Lazy<List<ReportSummary>>(
                () =>
                reports.Where(r => IsReportStateEffective(r.Type)).ToList());
        }

        /// <summary>
        /// 获取有效的报告类型，未指定时为所有有效报告的类型
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <param name="validReportTypes">有效的报告类型</param>
        private void CheckReportTypesValid(IEnumerable<ReportType> reportTypes, out IEnumerable<ReportType> validReportTypes)
        {
            // reportTypes.Count() enumerates the input once. When it is null or empty, the result
            // is a deferred Select over EffectiveReports, evaluated each time the caller
            // enumerates it.
            validReportTypes =
                (reportTypes == null || reportTypes.Count() == 0)
                    ? (EffectiveReports.Select(r => r.Type))
                    : reportTypes;
        }

        /// <summary>
        /// 某个样本报告状态是否有效
        /// </summary>
        /// <param name="reportType">报告类型</param>
        /// <returns>报告状态是否有效</returns>
        private bool IsReportStateEffective(ReportType reportType)
        {
            // A report type is effective when some test maps to it through GetReport, or some
            // remaining group does; a report whose tests and groups are all gone drops out.
            return
                (tests.Any(t => t.Type.GetReport() == reportType)
                || remainTestTypes.Any(g => g.GetReport() == reportType));
        }

        /// <summary>
        /// 更新仪器名称的函数
        /// </summary>
        /// <returns>新的仪器名称，没有名称时为仪器序列号</returns>
        public string UpdateInstrumentName()
        {
            // The name comes from the first matching test in list order, not from the one analysed
            // last, and is empty when nothing is selected.
            string instrumentInfo = string.Empty;
            TestSummary selectedTestResult = null;
            // A candidate must be a BloodRoutine test in Matched state with an AnalyzeTime.
            TestSummary lastBloodTestResult = tests.FirstOrDefault(t => t.Type == TestType.BloodRoutine && t.State == ResultType.Matched && t.AnalyzeTime.HasValue); // 血常规测试结果
            TestSummary lastReticTestResult = tests.FirstOrDefault(t => t.Type == TestType.BloodRoutine && t.State == ResultType.Matched && t.AnalyzeTime.HasValue);
            // The fallback candidate is the first matched, analysed test of type Unknown.
            TestSummary lastOPTestResult = tests.FirstOrDefault(t => t.Type == TestType.Unknown && t.State == ResultType.Matched && t.AnalyzeTime.HasValue);

            // The earlier candidates are chosen only when they carry an instrument name or serial
            // number; otherwise selection falls through to the next branch.
            if (null != lastBloodTestResult
                && (!string.IsNullOrEmpty(lastBloodTestResult.InstrumentName) || !string.IsNullOrEmpty(lastBloodTestResult.InstrumentSerialNo)))
            {
                selectedTestResult = lastBloodTestResult;
            }
            else if (null != lastReticTestResult
                && (!string.IsNullOrEmpty(lastReticTestResult.InstrumentName) || !string.IsNullOrEmpty(lastReticTestResult.InstrumentSerialNo)))
            {
                selectedTestResult = lastReticTestResult;
            }
            else
            {
                // The last branch takes the fallback test even when it has neither a name nor a
                // serial, or null when there is no such test.
                selectedTestResult = lastOPTestResult;
            }

            if (null != selectedTestResult)
            {
               // The instrument name is preferred, with the serial number used when the name is
               // empty; both can be empty, which leaves the result empty.
               instrumentInfo = string.IsNullOrEmpty(selectedTestResult.InstrumentName) ? selectedTestResult.InstrumentSerialNo : selectedTestResult.InstrumentName;
            }

            return instrumentInfo;
        }
        #endregion
        #endregion
    }
}
