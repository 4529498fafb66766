namespace Quavito.Hematology.CommonTypes
{
	using System;
	using System.Globalization;

	/// <summary>
	/// Describes the options used in lis logger.
	/// </summary>
	public class LisLoggerOptions
	{
		/// <summary>
		/// Gets the lis client options.
		/// </summary>
		/// <value>The lis client options.</value>
		public static LisLoggerOptions LisClientOptions
		{
			get
			{
				// Each get builds a new instance, so changing the returned options never alters
				// the preset. With the client preset, raw traffic is captured through Begin,
				// Append and End, but received results are not written.
				return new LisLoggerOptions
				{
					appendable = true,
					recordResult = false,
				};
			}
		}

		/// <summary>
		/// Gets the lis result receiving options.
		/// </summary>
		/// <value>The lis result receiving options.</value>
		public static LisLoggerOptions LisResultReceivingOptions
		{
			get
			{
				// Only RecordReceivedResult writes; Append does nothing.
				return new LisLoggerOptions
				{
					appendable = false,
					recordResult = true,
				};
			}
		}

		/// <summary>
		/// Gets the analyzer options.
		/// </summary>
		/// <value>The analyzer options.</value>
		public static LisLoggerOptions Phase1AnalyzerOptions
		{
			get
			{
				// Neither Append nor RecordReceivedResult writes. Begin and End still run, so each
				// file gets only the header and footer lines.
				return new LisLoggerOptions
				{
					appendable = false,
					recordResult = false,
				};
			}
		}

		/// <summary>
		/// Both flags default to false, the same as Phase1AnalyzerOptions.
		/// </summary>
		private bool appendable;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is appendable.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is appendable; otherwise, <c>false</c>.
		/// </value>
		public bool Appendable
		{
			get { return appendable; }
			set { appendable = value; }
		}

		private bool recordResult;

		/// <summary>
		/// Gets or sets a value indicating whether [record result].
		/// </summary>
		/// <value><c>true</c> if [record result]; otherwise, <c>false</c>.</value>
		public bool RecordResult
		{
			get { return recordResult; }
			set { recordResult = value; }
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			return string.Format(
				CultureInfo.CurrentCulture,
				"LisLoggerOptions(appendable={0}, recordResult={1})",
				appendable,
				recordResult);
		}
	}
}
