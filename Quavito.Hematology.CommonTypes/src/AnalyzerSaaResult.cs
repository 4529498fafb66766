/*
 * Holds one SAA result as four parts: sample info, parameters, alarm and analysis info, with no
 * graph data. It fits these parts to the AnalyzerResultBase contract. The test type is fixed. Time
 * and tester come from the analysis info, and GetAnalyseInfo hands that info out by type for the
 * base class's mode properties. The analysis info is the last constructor argument, and it is
 * exposed as AnalyzeInfo.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 表示感染规（SAA）检测的结果数据
    /// </summary>
    public class AnalyzerSaaResult : AnalyzerResultBase
    {
        /// <summary>
        /// Each part starts empty, so a result built with the parameterless constructor has no null
        /// parts until a setter assigns null.
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();
        private Parameters parameters = new Parameters();
        private AbnormalAlarm alarm = new AbnormalAlarm();
        private AnalyseInfo analyzeInfo = new AnalyseInfo();

        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalyzerSaaResult()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcSampleInfo"></param>
        /// <param name="srcParameters"></param>
        /// <param name="srcAlarm"></param>
        /// <param name="srcAnalyzeInfo"></param>
        /// <exception cref="ArgumentException">
        /// <para>srcSampleInfo 为空，抛出异常</para>
        /// <para>srcParameters 为空，抛出异常</para>
        /// <para>srcAlarm 为空，抛出异常</para>
        /// <para>srcAnalyzeInfo 为空，抛出异常</para>
        /// </exception>
        public AnalyzerSaaResult(SampleInfo srcSampleInfo, Parameters srcParameters, AbnormalAlarm srcAlarm, AnalyseInfo srcAnalyzeInfo)
        {
            // Arguments are checked in order: sample, parameters, alarm, analysis info. Nothing is
            // stored until all four are non-null.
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

            sampleInfo = srcSampleInfo;
            parameters = srcParameters;
            alarm = srcAlarm;
            analyzeInfo = srcAnalyzeInfo;
        }

        /// <summary>
        /// SAA 结果的标本信息
        /// </summary>
        public SampleInfo SampleInfo
        {
            get
            {
                return sampleInfo;
            }
            set
            {
                sampleInfo = value;
            }
        }

        /// <summary>
        /// SAA 结果的 Parameter 指标
        /// </summary>
        public override Parameters Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = value;
            }
        }

        /// <summary>
        ///SAA 结果的异常报警信息
        /// </summary>
        public AbnormalAlarm Alaram
        {
            get
            {
                return alarm;
            }
            set
            {
                alarm = value;
            }
        }

        /// <summary>
        /// SAA 结果的检测信息
        /// </summary>
        public AnalyseInfo AnalyzeInfo
        {
            get
            {
                return analyzeInfo;
            }
            set
            {
                analyzeInfo = value;
            }
        }

        /// <summary>
        /// SAA 结果的检测项目类型，值为 <c>TestType.SAA</c>
        /// </summary>
        public override TestType TestType
        {
            // Fixed to SAA no matter what the parts contain.
            get { return TestType.SAA; }
        }

        /// <summary>
        /// SAA 结果的检测时间
        /// </summary>
        public override DateTime? AnalyzeTime
        {
            // Null when the analysis info is null; otherwise the info's AnalyseTime.
            get { return analyzeInfo == null ? null : analyzeInfo.AnalyseTime; }
        }

        /// <summary>
        /// SAA 结果的检测者名称
        /// </summary>
        public override string Tester
        {
            // Falls back to an empty string, not null, when there is no analysis info.
            get { return analyzeInfo == null ? string.Empty : analyzeInfo.Tester; }
        }

        /// <summary>
        /// 如果结果类型为 <typeparamref name="TAnalyzeInfo"/> 类型，获取 <typeparamref name="TAnalyzeInfo"/>类型的检测信息。
        /// 如结果类型不为 <typeparamref name="TAnalyzeInfo"/>，返回 <c>null</c>
        /// </summary>
        public override TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
        {
            // Returns null when the info is missing or is not an instance of the requested type.
            return analyzeInfo as TAnalyzeInfo;
        }

        /// <summary>
        /// 返回 <see cref="AnalyzerSaaResult"/> 的字符串表示
        /// </summary>
        public override string ToString()
        {
            // Unlike the HbA1c result, this string includes the analysis info as a fourth value.
            // It is formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture,
                          "AnalyzerSaaResult(sampleInfo={0}, parameters={1}, alarm={2}, analyzeInfo={3})",
                          sampleInfo, parameters, alarm, analyzeInfo);
        }
    }
}
