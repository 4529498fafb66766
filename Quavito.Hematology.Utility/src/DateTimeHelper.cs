using System;
using System.Globalization;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Every member returns Kind = Unspecified. SpecifyKind changes only that flag and never the
    /// ticks, so the clock value stays local time.
    /// </summary>
    public class DateTimeHelper
	{
		private DateTimeHelper()
		{ }

		/// <summary>
		/// Wraps the DateTime.Now, set kind to Unspecified.
		/// </summary>
		public static DateTime Now
		{
			get
			{
				// ToUniversalTime treats Unspecified as local, so conversions still match
				// DateTime.Now.
				return DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
			}
		}

		/// <summary>
		/// Wraps the DateTime.Today. set kind to Unspecified.
		/// </summary>
		public static DateTime Today
		{
			get
			{
				return DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
			}
		}

		/// <summary>
		/// Wraps the DateTime.Parse(string). set kind to Unspecified.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static DateTime Parse(string s)
		{
			// DateTime.Parse converts a string with an offset or a trailing Z to local time before
			// the kind is cleared, so the original offset is not kept.
			DateTime val = DateTime.Parse(s);
			return DateTime.SpecifyKind(val, DateTimeKind.Unspecified);
		}

		/// <summary>
		/// Wraps the DateTime.Parse(string, IFormatProvider). set kind to Unspecified.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="provider"></param>
		/// <returns></returns>
		public static DateTime Parse(string s, IFormatProvider provider)
		{
			DateTime val = DateTime.Parse(s, provider);
			return DateTime.SpecifyKind(val, DateTimeKind.Unspecified);
		}

		/// <summary>
		/// Wraps the DateTime.TryParse(string, out DateTime). set kind to Unspecified.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		public static bool TryParse(string s, out DateTime result)
		{
			bool success = DateTime.TryParse(s, out result);
			// On failure, result stays DateTime.MinValue as TryParse set it.
			if (success)
			{
				result = DateTime.SpecifyKind(result, DateTimeKind.Unspecified);
			}
			return success;
		}

		/// <summary>
		/// Wraps the DateTime.TryParseExact(string,string, IFormatProvider, DateTimeStyles, out DateTime). set kind to Unspecified.
		/// </summary>
		/// <param name="s"></param>
		/// <param name="format"></param>
		/// <param name="provider"></param>
		/// <param name="style"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		public static bool TryParseExact(string s, string format, IFormatProvider provider, DateTimeStyles style, out DateTime result)
		{
			bool success = DateTime.TryParseExact(s, format, provider, style, out result);
			if (success)
			{
				result = DateTime.SpecifyKind(result, DateTimeKind.Unspecified);
			}
			return success;
		}
	}
}
