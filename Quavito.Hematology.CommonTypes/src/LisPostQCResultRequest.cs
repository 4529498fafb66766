namespace Quavito.Hematology.CommonTypes
{
	using System;
	using System.Globalization;

	/// <summary>
	/// Describes the lis post qc result request.
	/// </summary>
	public class LisPostQCResultRequest :
		LisRequestBase,
		ICloneable,
		IEquatable<LisPostQCResultRequest>
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="LisPostQCResultRequest"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="requestTime">The request time.</param>
		/// <param name="srcMajorIdentifier">The source major identifier.</param>
		/// <param name="srcMinorIdentifier">The source minor identifier.</param>
		/// <param name="srcQCType">Type of the source QC.</param>
        /// <param name="srcChannel">The source channel.</param>
		/// <exception cref="ArgumentNullException">srcMajorIdentifier
		/// or srcMinorIdentifier.</exception>
		public LisPostQCResultRequest(
			string identifier,
			DateTime requestTime,
			string srcMajorIdentifier,
			string srcMinorIdentifier,
			QCType srcQCType,
			CountChannelType srcChannel)
			: base(identifier, requestTime)
		{
			// Empty strings are rejected as well as null. The base constructor has already checked
			// the identifier, so that error is raised first.
			if (string.IsNullOrEmpty(srcMajorIdentifier))
			{
				throw new ArgumentNullException("srcMajorIdentifier");
			}

			if (string.IsNullOrEmpty(srcMinorIdentifier))
			{
				throw new ArgumentNullException("srcMinorIdentifier");
			}

			resultMajorIdentifier = srcMajorIdentifier;
			resultMinorIdentifier = srcMinorIdentifier;
			channel = srcChannel;
			qcType = srcQCType;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LisPostQCResultRequest"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="requestTime">The request time.</param>
		/// <param name="srcMajorIdentifier">The source major identifier.</param>
		/// <param name="srcMinorIdentifier">The source minor identifier.</param>
		/// <param name="srcChannel">The source channel.</param>
		public LisPostQCResultRequest(
			string identifier,
			DateTime requestTime,
			string srcMajorIdentifier,
			string srcMinorIdentifier,
			CountChannelType srcChannel)
			: this(identifier, requestTime, srcMajorIdentifier, srcMinorIdentifier, QCType.LJ, srcChannel)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LisPostQCResultRequest"/> class.
		/// </summary>
		/// <param name="src">The source.</param>
		/// <exception cref="ArgumentNullException">srcMajorIdentifier
		/// or srcMinorIdentifier.</exception>
		public LisPostQCResultRequest(LisPostQCResultRequest src)
			: base(src)
		{
			if (null == src)
			{
				throw new ArgumentNullException("src");
			}

			// Identity and content are kept, but the base copy constructor resets delay and the
			// retry budget.
			resultMajorIdentifier = src.resultMajorIdentifier;
			resultMinorIdentifier = src.resultMinorIdentifier;
			channel = src.channel;
			qcType = src.qcType;
		}
		#endregion

		#region Public Properties
		private string resultMajorIdentifier = string.Empty;

		/// <summary>
		/// Gets or sets the result major identifier.
		/// </summary>
		/// <value>The result major identifier.</value>
		public string ResultMajorIdentifier
		{
			get { return resultMajorIdentifier; }
			set { resultMajorIdentifier = value; }
		}

		private string resultMinorIdentifier = string.Empty;

		/// <summary>
		/// Gets or sets the result minor identifier.
		/// </summary>
		/// <value>The result minor identifier.</value>
		public string ResultMinorIdentifier
		{
			get { return resultMinorIdentifier; }
			set { resultMinorIdentifier = value; }
		}

		/// <summary>
		/// The shorter constructor defaults this to QCType.LJ.
		/// </summary>
		private QCType qcType;

		/// <summary>
		/// Gets or sets the type of the QC.
		/// </summary>
		/// <value>The type of the QC.</value>
		public QCType QCType
		{
			get { return qcType; }
			set { qcType = value; }
		}

		private CountChannelType channel;

		/// <summary>
		/// Gets or sets the channel.
		/// </summary>
		/// <value>The channel.</value>
		public CountChannelType Channel
		{
			get { return channel; }
			set { channel = value; }
		}
		#endregion

		#region Operators
		/// <summary>
		/// Implements the operator ==.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(LisPostQCResultRequest obj1, LisPostQCResultRequest obj2)
		{
			// Chosen only when both operands are statically typed as LisPostQCResultRequest.
			return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// Implements the operator !=.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(LisPostQCResultRequest obj1, LisPostQCResultRequest obj2)
		{
			return !(obj1 == obj2);
		}
		#endregion

		#region Public Functions

		/// <summary>
		/// Determines whether [is conent equal] [the specified other].
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is request content equal.</returns>
		public override bool IsConentEqual(ILisRequest other)
		{
			// Any other request type, including LisPostResultRequest, casts to null and compares
			// unequal.
			return IsConentEqual(other as LisPostQCResultRequest);
		}

		/// <summary>
		/// Determines whether [is conent equal] [the specified other].
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is request content equal.</returns>
		public bool IsConentEqual(LisPostQCResultRequest other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			// Compares content only. Identifier and request time are not compared, so two posts of
			// the same QC result at different times are content-equal.
			return resultMajorIdentifier == other.resultMajorIdentifier
				&& resultMinorIdentifier == other.resultMinorIdentifier
				&& qcType == other.qcType
				&& channel == other.channel;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The instance of clone.</returns>
		public object Clone()
		{
			// Built by the copy constructor, so the clone is Equals to this instance but starts
			// with a full retry budget.
			return new LisPostQCResultRequest(this);
		}

		/// <summary>
		/// Determines whether the specified other is equal to this instance.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is equal.</returns>
		public bool Equals(LisPostQCResultRequest other)
		{
			// Equal only when both identity and content match.
			return base.Equals(other) && IsConentEqual(other);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>Value indicating whether two object are equal.</returns>
		public override bool Equals(object obj)
		{
			return Equals(obj as LisPostQCResultRequest);
		}

		/// <summary>
		/// Returns the hash code.
		/// </summary>
		/// <returns>The hashcode.</returns>
		public override int GetHashCode()
		{
			// Matches the base hash. Equal instances share requestTime, so this agrees with the
			// stricter Equals.
			return base.GetHashCode();
		}

		#endregion

		#region Overridden Methods
		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			return string.Format(
				CultureInfo.CurrentCulture,
				"LisPostQCResultRequest(base={0}, resultMajorIdentifier={1}, resultMinorIdentifier={2}, channel={3}, qcType={4})",
				base.ToString(),
				resultMajorIdentifier,
				resultMinorIdentifier,
				channel,
				qcType);
		}
		#endregion
	}
}
