/*
 * Holds one quality-control result: the quality info, a map from count channel to QCResultInfo,
 * and the formatting parameters. One constructor takes a single result and a parameter set. It
 * clones the result, attaches the parameters to the clone and stores it under the Default channel.
 * Another stores one result under a caller-chosen channel. The last adopts a whole channel map.
 * All three reject null arguments, while the public setters replace any part without checks.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// 仪器质控结果数据类
    /// </summary>
    public class AnalyzerQCResult
    {
        private QualityInfo qualityInfo;

        private Dictionary<CountChannelType, QCResultInfo> tests;
        
        /// <summary>
        /// Field initializers run before every constructor body. The parameterless constructor and
        /// the channel constructor never assign this field, so they keep this fresh instance.
        /// </summary>
        private AnalyzerResultFormattingParam formattingParam = new AnalyzerResultFormattingParam();
     
        /// <summary>
        /// 构造函数
        /// </summary>
        public AnalyzerQCResult()
        {
            qualityInfo = new QualityInfo();
            tests = new Dictionary<CountChannelType, QCResultInfo>();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcQualityInfo">质控信息</param>
        /// <param name="srcQCResultInfo">质控结果信息</param>
        /// <param name="srcParameters">测试参数列表</param>
        /// <param name="srcFormattingParam">结果处理参数</param>
        public AnalyzerQCResult(QualityInfo srcQualityInfo, QCResultInfo srcQCResultInfo, Parameters srcParameters, AnalyzerResultFormattingParam srcFormattingParam)
        {
            if (srcQualityInfo == null)
            {
                throw new ArgumentNullException("srcQualityInfo");
            }

            if (srcQCResultInfo == null)
            {
                throw new ArgumentNullException("srcQCResultInfo");
            }

            if (srcParameters == null)
            {
                throw new ArgumentNullException("srcParameters");
            }

            if (srcFormattingParam == null)
            {
                throw new ArgumentNullException("srcFormattingParam");
            }

            this.qualityInfo = srcQualityInfo;

            // The clone is made so that setting TestParameters on the next line changes the copy
            // and leaves the caller's srcQCResultInfo untouched.
            QCResultInfo qCResultInfo = (QCResultInfo)srcQCResultInfo.Clone();
            qCResultInfo.TestParameters = srcParameters;

            this.tests = new Dictionary<CountChannelType, QCResultInfo>();
            // This overload always files its single result under CountChannelType.Default.
            this.tests.Add(CountChannelType.Default, qCResultInfo);

            this.formattingParam = srcFormattingParam;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcQualityInfo">质控信息</param>
        /// <param name="srcQCResultInfo">质控结果信息</param>
        /// <param name="channel">通道类型</param>
        public AnalyzerQCResult(QualityInfo srcQualityInfo, QCResultInfo srcQCResultInfo, CountChannelType channel)
        {
            if (srcQualityInfo == null)
            {
                throw new ArgumentNullException("srcQualityInfo");
            }

            if (srcQCResultInfo == null)
            {
                throw new ArgumentNullException("srcQCResultInfo");
            }

            this.qualityInfo = srcQualityInfo;
            
            this.tests = new Dictionary<CountChannelType, QCResultInfo>();
            // Unlike the overload above, the result is stored without cloning, so later changes to
            // srcQCResultInfo show through Tests. formattingParam keeps its initializer value
            // here.
            this.tests.Add(channel, srcQCResultInfo);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcQualityInfo">质控信息</param>
        /// <param name="srcTests">多通道质控结果信息数组</param>
        /// <param name="srcFormattingParam">结果处理参数</param>
        public AnalyzerQCResult(QualityInfo srcQualityInfo, Dictionary<CountChannelType, QCResultInfo> srcTests, AnalyzerResultFormattingParam srcFormattingParam)
        {
            if (srcQualityInfo == null)
            {
                throw new ArgumentNullException("srcQualityInfo");
            }

            if (srcTests == null)
            {
                throw new ArgumentNullException("srcTests");
            }

            if (srcFormattingParam == null)
            {
                throw new ArgumentNullException("srcFormattingParam");
            }

            this.qualityInfo = srcQualityInfo;
            // The dictionary is kept by reference, not copied, so the caller and this object share
            // the same map.
            this.tests = srcTests;
            this.formattingParam = srcFormattingParam;
        }

        /// <summary>
        /// 质控信息数据
        /// </summary>
        public QualityInfo QualityInfo
        {
            set 
            {
                this.qualityInfo = value;
            }
            get
            {
                return this.qualityInfo;
            }
        }

        /// <summary>
        /// 多通道质控结果信息数组
        /// </summary>
        public Dictionary<CountChannelType, QCResultInfo> Tests
        {
            // The setters do no null checks, unlike the constructors, so Tests or the other parts
            // can be set to null after construction.
            set
            {
                this.tests = value;
            }
            get
            {
                return this.tests;
            }
        }

        /// <summary>
        /// 结果处理参数
        /// </summary>
        public AnalyzerResultFormattingParam FormattingParam
        {
            set
            {
                this.formattingParam = value;
            }
            get
            {
                return this.formattingParam;
            }
        }
    }
}
