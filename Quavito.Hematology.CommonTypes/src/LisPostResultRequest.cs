namespace Quavito.Hematology.CommonTypes
{
	using Quavito.Hematology.Utility;
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	/// <summary>
	/// Describes the lis result request.
	/// </summary>
	public class LisPostResultRequest :
		LisRequestBase,
		ICloneable,
		IEquatable<LisPostResultRequest>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LisPostResultRequest"/> class.
		/// </summary>
		/// <param name="identifier">The request identifier.</param>
		/// <param name="requestTime">The request time.</param>
		/// <param name="srcResultMajorIdentifier">result file path.</param>
		/// <param name="srcResultMinorIdentifiers">The source minor identifier.</param>
		/// <param name="srcReportType">Type of the source report.</param>
		/// <param name="srcIsDirectTransmit">if set to <c>true</c> [is direct transmit].</param>
		/// <param name="srcIsValidated">if set to <c>true</c> [is validated].</param>
		/// <exception cref="ArgumentNullException">srcMajorIdentifier
		/// or srcResultMinorIdentifies.
		/// </exception>
		public LisPostResultRequest(
			string identifier,
			DateTime requestTime,
			string srcResultMajorIdentifier,
			List<string> srcResultMinorIdentifiers,
			ReportType srcReportType,
			bool srcIsDirectTransmit,
			bool srcIsValidated)
			: base(identifier, requestTime)
		{
			// Only the major identifier must be non-empty. An empty minor list is accepted, but a
			// null one is not.
			if (string.IsNullOrEmpty(srcResultMajorIdentifier))
			{
				throw new ArgumentNullException("srcResultMajorIdentifier");
			}

			if (srcResultMinorIdentifiers == null)
			{
				throw new ArgumentNullException("srcResultMinorIdentifiers");
			}

			resultMajorIdentifier = srcResultMajorIdentifier;
			// Copied, so later changes to the caller's list do not reach this request.
			resultMinorIdentifiers = new List<string>(srcResultMinorIdentifiers);

			reportType = srcReportType;
			isDirectTransmit = srcIsDirectTransmit;
			isValidated = srcIsValidated;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LisPostResultRequest"/> class.
		/// </summary>
		/// <param name="src">The source.</param>
		/// <exception cref="ArgumentNullException">srcMajorIdentifier
		/// or srcResultMinorIdentifies.
		/// </exception>
		public LisPostResultRequest(LisPostResultRequest src)
			: base(src)
		{
			if (src == null)
			{
				throw new ArgumentNullException("src");
			}

			resultMajorIdentifier = src.resultMajorIdentifier;
			// A fresh list again, so a clone and its source never share minor identifiers.
			resultMinorIdentifiers = new List<string>(src.resultMinorIdentifiers);
			reportType = src.reportType;
			isDirectTransmit = src.isDirectTransmit;
			// CommRes is not copied, so a clone starts with an empty list.
			isValidated = src.isValidated;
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

		private List<string> resultMinorIdentifiers = new List<string>();

		/// <summary>
		/// Gets or sets the result minor identifiers.
		/// </summary>
		/// <value>The result minor identifiers.</value>
		public List<string> ResultMinorIdentifiers
		{
			// Returns and stores the live list, so edits through this property do change the
			// request, unlike the constructor inputs.
			get { return resultMinorIdentifiers; }
			set { resultMinorIdentifiers = value; }
		}

		private ReportType reportType;

		/// <summary>
		/// Gets or sets the type of the report.
		/// </summary>
		/// <value>The type of the report.</value>
		public ReportType ReportType
		{
			get { return reportType; }
			set { reportType = value; }
		}

		private bool isDirectTransmit;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is direct transmit.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is direct transmit; otherwise, <c>false</c>.
		/// </value>
		public bool IsDirectTransmit
		{
			get { return isDirectTransmit; }
			set { isDirectTransmit = value; }
		}

		private bool isValidated;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is validated.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is validated; otherwise, <c>false</c>.
		/// </value>
		public bool IsValidated
		{
			get { return isValidated; }
			set { isValidated = value; }
		}

		/// <summary>
		/// Not part of equality, cloning or ToString.
		/// </summary>
		private List<bool> commRes = new List<bool>();

		/// <summary>
		/// Gets or sets a value indicating whether this instance is successful comm ack.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is successful comm ack; otherwise, <c>false</c>.
		/// </value>
		public List<bool> CommRes
		{
			get { return commRes; }
			set { commRes = value; }
		}
		#endregion

		#region Operators
		/// <summary>
		/// Implements the operator ==.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(LisPostResultRequest obj1, LisPostResultRequest obj2)
		{
			return ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// Implements the operator !=.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(LisPostResultRequest obj1, LisPostResultRequest obj2)
		{
			return !(obj1 == obj2);
		}
		#endregion

		#region Public Functions

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>An instance of clone.</returns>
		public object Clone()
		{
			return new LisPostResultRequest(this);
		}

		/// <summary>
		/// Determines whether [is conent equal] [the specified other].
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is request content equal.</returns>
		public override bool IsConentEqual(ILisRequest other)
		{
			// Forwards to IsConentEquals. Any other request type casts to null and compares
			// unequal.
			return IsConentEquals(other as LisPostResultRequest);
		}

		/// <summary>
		/// Determines whether [is conent equal] [the specified other].
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is request equal.</returns>
		public bool IsConentEquals(LisPostResultRequest other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			// Compares content only. Request identifier, request time and CommRes are ignored.
			return resultMajorIdentifier == other.resultMajorIdentifier
				&& CollectionAdditory.UniqueCollectionEquals(resultMinorIdentifiers, other.resultMinorIdentifiers)
				&& reportType == other.reportType
				&& isDirectTransmit == other.isDirectTransmit
				&& isValidated == other.isValidated;
		}

		/// <summary>
		/// Determines whether the specified other is equal to this instance.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is equal.</returns>
		public bool Equals(LisPostResultRequest other)
		{
			// Equal only when both identity and content match.
			return base.Equals(other) && IsConentEquals(other);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>Value indicating whether two object are equal.</returns>
		public override bool Equals(object obj)
		{
			return Equals(obj as LisPostResultRequest);
		}

		/// <summary>
		/// Returns the hash code.
		/// </summary>
		/// <returns>The hashcode.</returns>
		public override int GetHashCode()
		{
			// Uses the base hash on requestTime. This is consistent with Equals because equal
			// instances share that time.
			return base.GetHashCode();
		}
		#endregion

		#region Internal Functions

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			// Minor identifiers are joined with commas, e.g. a list of "R1" and "R2" prints as
			// "R1,R2".
			return string.Format(
				CultureInfo.CurrentCulture,
				"LisPostResultRequest(base={0}, resultMajorIdentifier={1}, resultMinorIdentifier={2}, reportType={3}, isDirectTransmit={4}, isValidated={5})",
				base.ToString(),
				resultMajorIdentifier,
				string.Join(",", resultMinorIdentifiers.ToArray()),
				reportType,
				isDirectTransmit,
				isValidated);
		}

		#endregion
	}
}
