namespace Quavito.Hematology.CommonTypes
{
	using System;
	using System.Globalization;

	/// <summary>
	/// Base class of lis request.
	/// </summary>
	public class LisRequestBase : ILisRequest, IEquatable<LisRequestBase>
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LisRequestBase"/> class.
		/// </summary>
		/// <param name="srcIdentifier">The source identifier.</param>
		/// <param name="srcRequestTime">The source request time.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="srcIdentifier"/> is null.</exception>
		public LisRequestBase(string srcIdentifier, DateTime srcRequestTime)
		{
			// Empty identifiers are rejected too, with ArgumentNullException.
			if (string.IsNullOrEmpty(srcIdentifier))
			{
				throw new ArgumentNullException("srcIdentifier");
			}

			identifier = srcIdentifier;
			requestTime = srcRequestTime;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LisRequestBase"/> class.
		/// </summary>
		/// <param name="src">The source.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="src"/> is null.</exception>
		public LisRequestBase(LisRequestBase src)
		{
			if (src == null)
			{
				throw new ArgumentNullException("src");
			}

			// Only identity is copied. Delay resets to 0 and the retry budget resets to 5.
			identifier = src.identifier;
			requestTime = src.requestTime;
		}

		#endregion

		#region Public Properties

		private int delay;

		/// <summary>
		/// Gets or sets the delay.
		/// </summary>
		/// <value>The delay.</value>
		public int Delay
		{
			get { return delay; }
			set { delay = value; }
		}

		/// <summary>
		/// Retry budget: TryTransmit stays true for five NotifyTryTransmit calls and is false after
		/// that. The count keeps falling below zero and TryTransmit stays false.
		/// </summary>
		private int tryTransmitCount = 5;

		/// <summary>
		/// Gets a value indicating whether this instance is trying transmit.
		/// </summary>
		/// <value><c>true</c> if this instance is trying transmit; otherwise, <c>false</c>.</value>
		public bool TryTransmit
		{
			get { return tryTransmitCount > 0; }
		}

		private string identifier = string.Empty;

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string Identifier
		{
			get { return identifier; }
			set { identifier = value; }
		}

		private DateTime requestTime = DateTime.MinValue;

		/// <summary>
		/// Gets or sets the request time.
		/// </summary>
		/// <value>The request time.</value>
		public DateTime RequestTime
		{
			get { return requestTime; }
			set { requestTime = value; }
		}
		#endregion

		#region Operators

		/// <summary>
		/// Implements the operator ==.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(LisRequestBase obj1, LisRequestBase obj2)
		{
			// Operators bind by static type, so two derived requests held in LisRequestBase
			// variables are compared by this operator.
			return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// Implements the operator !=.
		/// </summary>
		/// <param name="obj1">The obj1.</param>
		/// <param name="obj2">The obj2.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(LisRequestBase obj1, LisRequestBase obj2)
		{
			return !(obj1 == obj2);
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Notifies the try transmit.
		/// </summary>
		public void NotifyTryTransmit()
		{
			tryTransmitCount--;
		}

		/// <summary>
		/// Determines whether [is conent equal] [the specified other].
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is request content equal.</returns>
		public virtual bool IsConentEqual(ILisRequest other)
		{
			// The base type holds no content, so a plain LisRequestBase is never content-equal to
			// anything.
			return false;
		}

		/// <summary>
		/// Determines whether the specified other is equal to this instance.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>Is equal.</returns>
		public bool Equals(LisRequestBase other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			// Identity is the identifier together with the request time. Delay and retry count are
			// ignored.
			return (identifier == other.identifier)
				&& (requestTime == other.requestTime);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
		/// <returns>Value indicating whether two object are equal.</returns>
		public override bool Equals(object obj)
		{
			return Equals(obj as LisRequestBase);
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// Uses only requestTime, which equal instances always share, so the hash stays
			// consistent with Equals in every derived class.
			return requestTime.GetHashCode();
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Returns the formatted string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Format(
				CultureInfo.CurrentCulture,
				"LisRequestBase.ToString(delay={0}, identifier={1}, requestTime={2},tryTransmitCount={3})",
				delay,
				identifier,
				requestTime,
				tryTransmitCount);
		}
		#endregion
	}
}
