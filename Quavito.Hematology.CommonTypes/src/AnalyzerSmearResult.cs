using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 推片分析结果
    /// </summary>
    [Serializable]
    public class AnalyzerSmearResult : AnalyzerResultBase
    {
        #region PrivateField

        /// <summary>
        /// 推片采样信息
        /// </summary>
        private SampleInfo sampleInfo = new SampleInfo();

        /// <summary>
        /// 推片分析信息
        /// </summary>
        private SmearResult result;

        /// <summary>
        /// 推片项目来源
        /// </summary>
        private ItemSource itemSource;

        /// <summary>
        /// 推片分析信息
        /// </summary>
        private SmearAnalyseInfo analyzeInfo = new SmearAnalyseInfo();

        #endregion

        /// <summary>
        /// Initializes the AnalyzerSmearResult
        /// </summary>
        public AnalyzerSmearResult() { }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AnalyzerSmearResult class.
        /// </summary>
        /// <param name="srcSampleInfo">The source sample info</param>
        /// <param name="srcAnalyzeInfo">The source analyze info</param> 
        /// <exception cref="ArgumentNullException">srcSampleInfo or srcAnalyzeInfo is null</exception>
        /// <param name="srcResult">The source result data</param>
        public AnalyzerSmearResult(SampleInfo srcSampleInfo, SmearResult srcResult, SmearAnalyseInfo srcAnalyzeInfo)
        {
            // A null result is accepted. Only the sample info and the analyse info are required.
            if (srcSampleInfo == null)
            {
                throw new ArgumentNullException("srcSampleInfo");
            }

            if (srcAnalyzeInfo == null)
            {
                throw new ArgumentNullException("srcAnalyzeInfo");
            }

            this.sampleInfo = srcSampleInfo;
            this.result = srcResult;            
            this.analyzeInfo = srcAnalyzeInfo;
            // This overload always records ItemSource.Default. The four-argument overload records
            // any other source.
            this.itemSource = ItemSource.Default;
        }

        /// <summary>
        /// Initializes a new instance of the AnalyzerSmearResult class.
        /// </summary>
        /// <param name="srcSampleInfo">The source sample info</param>
        /// <param name="srcAnalyzeInfo">The source analyze info</param>
        /// <param name="srcResult">The source result data</param>
        /// <param name="srcItemSource">The item source</param>
        /// <exception cref="ArgumentNullException">srcSampleInfo or srcAnalyzeInfo is null</exception>
        public AnalyzerSmearResult(SampleInfo srcSampleInfo, SmearResult srcResult, SmearAnalyseInfo srcAnalyzeInfo, ItemSource srcItemSource)
        {
            // Applies the same null checks as the three-argument overload. The item source is
            // taken as given.
            if (srcSampleInfo == null)
            {
                throw new ArgumentNullException("srcSampleInfo");
            }

            if (srcAnalyzeInfo == null)
            {
                throw new ArgumentNullException("srcAnalyzeInfo");
            }

            this.sampleInfo = srcSampleInfo;
            this.result = srcResult;
            this.analyzeInfo = srcAnalyzeInfo;
            this.itemSource = srcItemSource;            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the sampleInfo of this instance.
        /// </summary>
        public SampleInfo SampleInfo
        {
            get { return this.sampleInfo; }
            set { this.sampleInfo = value; }
        }

        /// <summary>
        /// Gets or sets the result of this instance.
        /// </summary>
        public SmearResult Result
        {
            // May be null, since the constructors accept a null result and the parameterless
            // constructor never sets it.
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// Gets or sets the item source of this instance
        /// </summary>
        public ItemSource ItemSource
        {
            // After the parameterless constructor this holds the enum's zero value until it is
            // set.
            get { return this.itemSource; }
            set { this.itemSource = value; }
        }

        /// <summary>
        /// Gets or sets the AnalyzeInfo of this instance.
        /// </summary>
        public SmearAnalyseInfo AnalyzeInfo
        {
            get { return this.analyzeInfo; }
            set { this.analyzeInfo = value; }
        }

        #endregion

        #region Override Properties

        /// <summary>
        /// Gets the value of TestType.
        /// </summary>
        public override TestType TestType
        {
            // A fixed value, so every instance reports TestType.Smear.
            get { return TestType.Smear; }
        }

        /// <summary>
        /// Gets the value of AnalyzeTime.
        /// </summary>
        public override DateTime? AnalyzeTime
        {
            get 
            {
                // Null when AnalyzeInfo has been set to null.
                if (this.analyzeInfo == null)
                {
                    return null;
                }
                else
                {
                    return this.analyzeInfo.AnalyseTime;
                }
            }
        }

        /// <summary>
        /// Gets the value of Tester.
        /// </summary>
        public override string Tester
        {
            get 
            {
                if (this.analyzeInfo == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Empty when AnalyzeInfo has been set to null.
                    return this.analyzeInfo.Tester;
                }
            }
        }

        /// <summary>
        /// Gets the source of the analyze.
        /// </summary>
        public override ItemSource Source
        {
            // Returns the same field as ItemSource, so setting ItemSource also changes Source.
            get { return this.itemSource; }
        }

        /// <summary>
        /// Gets or sets Parameters
        /// </summary>
        public override Parameters Parameters
        {
            // A smear result carries no parameters. The getter always returns null and assigned
            // values are discarded, so code that reads Parameters through the base type must
            // handle null.
            get { return null; }
            set { return; }
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Gets the value of AnalyzeInfo
        /// </summary>
        /// <typeparam name="TAnalyzeInfo">AnalyzeInfo</typeparam>
        /// <returns>TAnalyzeInfo</returns>
        public override TAnalyzeInfo GetAnalyseInfo<TAnalyzeInfo>()
        {
            // Null when AnalyzeInfo is not a TAnalyzeInfo, or when it is null.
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
            return string.Format(
                CultureInfo.CurrentCulture,
                "AnalyzerSmearResult(sampleInfo={0}, result={1}, analyzeInfo={2},itemSource={3})", this.sampleInfo, this.result, this.analyzeInfo, this.itemSource);
        }

        #endregion
    }
}
