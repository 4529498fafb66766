/*
 * Carries the analysis settings of one sample. The base part holds the instrument type, blood
 * mode, sample mode and analysis mode, and this type adds the parameter version. Clone goes
 * through the copy constructor. Equality is the base comparison plus the parameter version.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.CommonTypes
{
	[DataContract(Namespace = "http://quavito.labxpert.com/")]
	public class AnalyseInfo : AnalyseInfoBase, IEquatable<AnalyseInfo>
	{
		private ParaVersion paraVersion;
		/// <summary>
		/// Defaults to the BC6800ParaV1 version, None for each enum setting and an empty analysis
		/// mode.
		/// </summary>
		public AnalyseInfo()
		{
			ParaVersion = ParaVersion.BC6800ParaV1;
			InstrumentType = InstrumentType.None;
			BloodMode = BloodMode.None;
			SampleMode = SampleMode.None;   
			AnalyseMode = string.Empty;
		}

		/// <summary>
		/// The base copy runs first; only after that is a null source rejected with
		/// ArgumentNullException.
		/// </summary>
		public AnalyseInfo(AnalyseInfo src)
			: base(src)
		{
			if (null == src)
			{
				throw new ArgumentNullException("src");
			}
			InstrumentType = src.InstrumentType;
			ParaVersion = src.ParaVersion;
			BloodMode = src.BloodMode;
			SampleMode = src.SampleMode;		
			AnalyseMode = src.AnalyseMode;
		}

		[DataMember]
		public ParaVersion ParaVersion 
		{ 
			get { return paraVersion; } 
			set { paraVersion = value; } 
		}
	
		#region Equality Members

		public static bool operator ==(AnalyseInfo obj1, AnalyseInfo obj2)
		{
			return ObjectHelper.Equals<AnalyseInfo>(obj1, obj2);
		}

		public static bool operator !=(AnalyseInfo obj1, AnalyseInfo obj2)
		{
			return !ObjectHelper.Equals<AnalyseInfo>(obj1, obj2);
		}
		#endregion
		public override object Clone()
		{
			return new AnalyseInfo(this);
		}

		public bool Equals(AnalyseInfo other)
		{
			if (object.ReferenceEquals(other, null))
			{
				return false;
			}

			return base.Equals(other) && paraVersion == other.paraVersion;
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as AnalyseInfo);
		}

		/// <summary>
		/// Only the base part feeds the hash, so values that differ only in ParaVersion share a
		/// hash; Equals still tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "AnalyseInfo({0}, ParaVersion={1})", base.ToString(), ParaVersion);
		}
	}
}
