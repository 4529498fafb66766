/*
 * Maps a parameter version to its instrument type, using the ParaVersionAttribute on each
 * ParaVersion member. The table is read once, by reflection, when the class is first used.
 */
using System;
using System.Collections.Generic;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
	public class AnalyseInfoHelper
	{
		private AnalyseInfoHelper()
		{
			
		}
		private static readonly Dictionary<ParaVersion, ParaVersionAttribute> paraVersionAttributes = ReflectionHelper.ReadStaticAttributes<ParaVersion, ParaVersionAttribute>(typeof(ParaVersion));

		/// <summary>
		/// 根据参数版本获得机型信息
		/// </summary>
		public static InstrumentType GetsInstrumentType(ParaVersion version)
		{
			// Versions that carry no attribute are missing from the table and raise
			// InvalidOperationException.
			if (!paraVersionAttributes.ContainsKey(version))
			{
				throw new InvalidOperationException("No corresponding version info.");
			}

			return paraVersionAttributes[version].Instrument;
		}
	}
}
