namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// LisSerialNoUsageHelper
	/// </summary>
	/// <since>3.2.0.0</since>
	public static class LisSerialNoUsageHelper
	{
		/// <summary>
		/// Upgrades the specified usage.
		/// </summary>
		/// <param name="usage">The usage.</param>
		/// <param name="response">The response.</param>
		/// <returns>The upgraded value.</returns>
		public static LisSerialNoUsage Upgrade(this LisSerialNoUsage usage, AnalyzerResponse response)
		{
			// A missing or failed response leaves the usage unchanged.
			bool canUpgrade = response != null && response.IsOk;
			if (!canUpgrade)
			{
				return usage;
			}

			// Assumes that an OK response always carries SampleInfo.
			var si = response.SampleInfo;
			bool existSerialNumber = ! string.IsNullOrEmpty(si.SerialNumber);

			// Usage only moves towards Use. Use stays Use, NoUse upgrades when a serial number is
			// present, and Unknown resolves to Use or NoUse.
			switch (usage)
			{
				case LisSerialNoUsage.Use:
					return LisSerialNoUsage.Use;

				case LisSerialNoUsage.NoUse:
					return existSerialNumber ? LisSerialNoUsage.Use : usage;
					
				case LisSerialNoUsage.Unknown:
					return existSerialNumber ? LisSerialNoUsage.Use : LisSerialNoUsage.NoUse;

				default:
					return usage;
			}
		}

		/// <summary>
		/// Determines whether [is using serial no] [the specified usage].
		/// </summary>
		/// <param name="usage">The usage.</param>
		/// <returns><c>true</c> if [is using serial no] [the specified usage]; otherwise, <c>false</c>.</returns>
		public static bool IsUsingSerialNo(this LisSerialNoUsage usage)
		{
			return usage == LisSerialNoUsage.Use;
		}
	}
}
