/*
 * Holds one HbA1c result as five parts: analysis info, sample info, parameters, alarm and graph
 * data. It fits these parts to the AnalyzerResultBase contract. The test type is fixed. Time and
 * tester are read from the analysis info, and GetAnalyseInfo hands that info out by type, which
 * the base class uses for AnalyzeMode and BloodMode. The parameterless constructor starts each
 * part as a new empty object. The five-argument constructor rejects nulls, but the property
 * setters accept null, and the time and tester getters allow for that.
 */
using System;
using System.Globalization;
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 表示糖化（HbA1c）检测的结果数据
    /// </summary>
    public class AnalyzerA1cResult : AnalyzerResultBase
    {
        /// <summary>
        /// Each part starts as an empty instance, so a result built with the parameterless
        /// constructor shows no null part until a setter assigns one.
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();
        private Parameters parameters = new Parameters();
        private AbnormalAlarm alarm = new AbnormalAlarm();
        private GraphData graphData = new GraphData();
        private AnalyseInfo analyzeInfo = new AnalyseInfo();

        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalyzerA1cResult()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcAnalyseInfo"></param>
        /// <param name="srcSampleInfo"></param>
        /// <param name="srcParameters"></param>
        /// <param name="srcAlarm"></param>
        /// <param name="srcGraphData"></param>
        /// <exception cref="ArgumentException">
        /// <para>srcAnalyzeInfo 为空，抛出异常</para>
        /// <para>srcSampleInfo 为空，抛出异常</para>
        /// <para>srcParameters 为空，抛出异常</para>
        /// <para>srcAlarm 为空，抛出异常</para>
        /// <para>srcGraphData 为空，抛出异常</para>
        /// </exception>
        public AnalyzerA1cResult(AnalyseInfo srcAnalyseInfo, SampleInfo srcSampleInfo, Parameters srcParameters, AbnormalAlarm srcAlarm, GraphData srcGraphData)
        {
            // The checks run in parameter order, so when several arguments are null the exception
            // names the first one. No field is assigned unless all five pass.
            if (srcAnalyseInfo == null)
            {
                throw new ArgumentNullException("srcAnalyseInfo");
            }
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
            if (srcGraphData == null)
            {
                throw new ArgumentNullException("srcGraphData");
            }

            analyzeInfo = srcAnalyseInfo;
            sampleInfo = srcSampleInfo;
            parameters = srcParameters;
            alarm = srcAlarm;
            graphData = srcGraphData;
        }

        /// <summary>
        /// A1c 结果的检测信息
        /// </summary>
        public AnalyseInfo AnalyseInfo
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
        /// A1c 结果的标本信息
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
        /// A1c 结果的 Parameter 指标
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
        /// A1c 结果的异常报警信息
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
        /// A1c 结果的图形数据
        /// </summary>
        public GraphData GraphData
        {
            get
            {
                return graphData;
            }
            set
            {
                graphData = value;
            }
        }

        /// <summary>
        /// A1c 结果的检测项目类型，值为 <c>TestType.HbA1c</c>
        /// </summary>
        public override TestType TestType
        {
            // Always HbA1c, whatever the parts hold, so callers can branch on the type without
            // looking inside.
            get { return TestType.HbA1c; }
        }

        /// <summary>
        /// A1c 结果的检测时间
        /// </summary>
        public override DateTime? AnalyzeTime
        {
            // Null when the analysis info has been set to null; otherwise the info's AnalyseTime.
            get { return analyzeInfo == null ? null : analyzeInfo.AnalyseTime; }
        }

        /// <summary>
        /// A1c 结果的检测者名称
        /// </summary>
        public override string Tester
        {
            // An empty string, not null, stands in for the tester when there is no analysis info.
            get { return analyzeInfo == null ? string.Empty : analyzeInfo.Tester; }
        }

        /// <summary>
        /// 如果结果类型为 <typeparamref name="TAnalyzeInfo"/> 类型，获取 <typeparamref name="TAnalyzeInfo"/>类型的检测信息。
        /// 如结果类型不为 <typeparamref name="TAnalyzeInfo"/>，返回 <c>null</c>
        /// </summary>
        public override TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
        {
            // The as cast returns null both when the info is null and when it is not of the
            // requested type. The base class asks for AnalyseInfoBase to read the mode values.
            return analyzeInfo as TAnalyzeInfo;
        }

        /// <summary>
        /// 返回 <see cref="AnalyzerA1cResult"/> 的字符串表示
        /// </summary>
        public override string ToString()
        {
            // Formats with the current culture and prints only the sample, parameters and alarm.
            // Two results that differ only in analysis info or graph data print the same.
            return string.Format(CultureInfo.CurrentCulture,
                          "AnalyzerA1cResult(sampleInfo={0}, parameters={1}, alarm={2})",
                          sampleInfo, parameters, alarm);
        }
    }
}
