/*
 * Holds one CRP test result as four parts: sample info, parameters, alarm info and CRP analysis
 * info. It exposes them through the AnalyzerResultBase members. The parameterless constructor
 * starts with fresh empty instances of each part, while the four-argument constructor stores the
 * caller's instances by reference without copying them. AnalyzeTime, Tester and GetAnalyseInfo all
 * read through the analysis info. Because its setter accepts null, they give null or an empty
 * string in that case instead of throwing.
 */
using System;
using System.Globalization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Crp结果
    /// </summary>
    public class AnalyzerCrpResult : AnalyzerResultBase
    {
        /// <summary>
        /// 样本信息
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();

        /// <summary>
        /// 分析出来的参数
        /// </summary>
        private Parameters parameters = new Parameters();

        /// <summary>
        /// 异常报警信息
        /// </summary>
        private AbnormalAlarm alarm = new AbnormalAlarm();

        /// <summary>
        /// 分析信息
        /// </summary>
        private CrpAnalyseInfo analyzeInfo = new CrpAnalyseInfo();

        /// <summary>
        /// 初始化AnalyzerCrpResult实例。
        /// </summary>
        public AnalyzerCrpResult()
        {
        }

        /// <summary>
        /// 初始化AnalyzerCrpResult实例。
        /// </summary>
        public AnalyzerCrpResult(
            SampleInfo srcSampleInfo,
            Parameters srcParameters,
            AbnormalAlarm srcAlarm,
            CrpAnalyseInfo srcAnalyzeInfo)
        {
            // Each of the four parts is checked before any is assigned, so a null argument leaves
            // no partly filled object, and the exception names the parameter that was null.
            if (srcSampleInfo == null)
            {
                throw new ArgumentNullException("srcSampleInfo");
            }
            if (srcParameters == null)
            {
                throw new ArgumentNullException("srcParameters");
            }
            if (srcAlarm == null)
            {
                throw new ArgumentNullException("srcAlarm");
            }
            if (srcAnalyzeInfo == null)
            {
                throw new ArgumentNullException("srcAnalyzeInfo");
            }
            // The references are stored as given, so later changes the caller makes to these
            // objects show up in this result.
            this.sampleInfo = srcSampleInfo;
            this.parameters = srcParameters;
            this.alarm = srcAlarm;
            this.analyzeInfo = srcAnalyzeInfo;
        }

        /// <summary>
        /// 标本信息。
        /// </summary>
        public SampleInfo SampleInfo
        {
            get { return this.sampleInfo; }
            set { this.sampleInfo = value; }
        }

        /// <summary>
        /// 参数。
        /// </summary>
        public override Parameters Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }

        /// <summary>
        /// 报警信息。
        /// </summary>
        public AbnormalAlarm Alaram
        {
            get { return this.alarm; }
            set { this.alarm = value; }
        }

        /// <summary>
        /// CRP检测相关信息。
        /// </summary>
        public CrpAnalyseInfo AnalyzeInfo
        {
            get { return this.analyzeInfo; }
            set { this.analyzeInfo = value; }
        }
        /// <summary>
        /// 测试类型
        /// </summary>
        public override TestType TestType
        {
            // Fixed for this class, so a caller holding only an AnalyzerResultBase can tell a CRP
            // result from other test types.
            get { return TestType.Crp; }
        }

        /// <summary>
        /// 分析时间。
        /// </summary>
        public override DateTime? AnalyzeTime
        {
            get
            {
                // AnalyzeInfo can be set to null after construction, so in that case the time is
                // null rather than an exception.
                if (analyzeInfo != null)
                {
                    return analyzeInfo.AnalyseTime;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 操作者。
        /// </summary>
        public override string Tester
        {
            get
            {
                // With no analysis info the tester is string.Empty, unlike AnalyzeTime, which
                // gives null.
                if (analyzeInfo == null)
                {
                    return string.Empty;
                }
                else
                {
                    return analyzeInfo.Tester;
                }
            }
        }

        /// <summary>
        /// 用于从结果对应的分析获取试信息并转型到目标类型。
        /// </summary>
        public override TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
        {
            // The as cast yields null when the stored info is null or is not a TAnalyzeInfo. For
            // example, GetAnalyseInfo<CrpAnalyseInfo>() returns the stored instance, while a
            // request for an unrelated class returns null.
            return analyzeInfo as TAnalyzeInfo;
        }

        /// <summary>
        /// 重载ToString方法。
        /// </summary>
        public override string ToString()
        {
            // Each part is formatted through its own ToString under the current culture, and a
            // null part prints as an empty slot.
            return string.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerCrpResult(sampleInfo={0}, parameters={1}, alarm={2}, analyzeInfo={3})",
                this.sampleInfo, this.parameters, this.alarm, this.analyzeInfo
                );
        }
    }
}
