namespace Quavito.Hematology.CommonTypes
{
	using System;

	/// <summary>
	/// lis qc result.
	/// </summary>
	public class LisQCResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LisQCResult"/> class.
		/// </summary>
		public LisQCResult()
		{
			// The default constructor leaves no part null. It creates fresh info objects, sets the
			// Default channel and leaves auto flow off.
			this.qualityInfo = new QualityInfo();
			this.channel = CountChannelType.Default;
			this.resultInfo = new QCResultInfo();
			this.userIdentifier = new QCUserIdentifier();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LisQCResult"/> class.
		/// </summary>
		/// <param name="srcQulaityInfo">The source quality info.</param>
		/// <param name="srcChannel">The source channel.</param>
		/// <param name="srcResultInfo">The source result info.</param>
		/// <param name="srcUserIdentifier">The source user identifier.</param>
		/// <param name="srcAutoFlow">if set to <c>true</c> [source auto flow].</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown if <paramref name="srcQulaityInfo"/>, <paramref name="srcResultInfo"/>
		/// or <paramref name="srcUserIdentifier"/> is null.
		/// </exception>
		public LisQCResult(
			QualityInfo srcQulaityInfo,
			CountChannelType srcChannel,
			QCResultInfo srcResultInfo,
			QCUserIdentifier srcUserIdentifier,
			bool srcAutoFlow)
		{
			if (null == srcQulaityInfo)
			{
				throw new ArgumentNullException("QualityInfo");
			}

			if (null == srcResultInfo)
			{
				throw new ArgumentNullException("srcResultInfo");
			}

			if (null == srcUserIdentifier)
			{
				throw new ArgumentNullException("srcUserIdentifier");
			}

			// Stores the results of Clone() rather than the caller's references. Channel and auto
			// flow are value types and are copied directly.
			this.qualityInfo = (QualityInfo)srcQulaityInfo.Clone();
			this.channel = srcChannel;
			this.resultInfo = (QCResultInfo)srcResultInfo.Clone();
			this.userIdentifier = (QCUserIdentifier)srcUserIdentifier.Clone();
			this.isAutoFlow = srcAutoFlow;
		}

		/// <summary>
		/// Setters store whatever is passed, including null. Only the constructors guard against
		/// null.
		/// </summary>
		private QualityInfo qualityInfo;

		/// <summary>
		/// Gets or sets the quality info.
		/// </summary>
		/// <value>The quality info.</value>
		public QualityInfo QualityInfo
		{
			get { return this.qualityInfo; }
			set { this.qualityInfo = value; }
		}

		private CountChannelType channel;

		/// <summary>
		/// Gets or sets the channel.
		/// </summary>
		/// <value>The channel.</value>
		public CountChannelType Channel
		{
			get { return this.channel; }
			set { this.channel = value; }
		}

		private QCResultInfo resultInfo;

		/// <summary>
		/// Gets or sets the result info.
		/// </summary>
		/// <value>The result info.</value>
		public QCResultInfo ResultInfo
		{
			get { return this.resultInfo; }
			set { this.resultInfo = value; }
		}

		private QCUserIdentifier userIdentifier;

		/// <summary>
		/// Gets or sets the user identifier.
		/// </summary>
		/// <value>The user identifier.</value>
		public QCUserIdentifier UserIdentifier
		{
			get { return this.userIdentifier; }
			set { this.userIdentifier = value; }
		}

        /// <summary>
        /// No constructor sets this, so it always starts as a new default instance.
        /// </summary>
        private AnalyzerResultFormattingParam formattingParam = new AnalyzerResultFormattingParam();

		/// <summary>
		/// Gets or sets the formatting param.
		/// </summary>
		/// <value>The formatting param.</value>
        public AnalyzerResultFormattingParam FormattingParam
        {
            get { return this.formattingParam; }
            set { this.formattingParam = value; }
        }

		private bool isAutoFlow;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is auto flow.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is auto flow; otherwise, <c>false</c>.
		/// </value>
		public bool IsAutoFlow
		{
			get { return isAutoFlow; }
			set { isAutoFlow = value; }
		}

	}

}
