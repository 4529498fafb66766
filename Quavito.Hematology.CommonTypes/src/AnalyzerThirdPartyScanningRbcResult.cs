using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// 仪器扫描RBC结果
	/// </summary>
	public class AnalyzerThirdPartyScanningRbcResult : AnalyzerThirdPartyScanningResultBase
	{
		/// <summary>
		/// 基础信息(扫描直方图-需求修改).
		/// </summary>
		private ThirdPartyScanningRBCMophologyBasicInfo basicInfo = new ThirdPartyScanningRBCMophologyBasicInfo();

		/// <summary>
		/// 基础信息(扫描直方图-需求修改)..Get or set.
		/// </summary>
		public ThirdPartyScanningRBCMophologyBasicInfo BasicInfo
		{
			// Basic info and the morphology list both start as new empty objects, so a fresh
			// result never returns null until a caller assigns null.
			get { return this.basicInfo; }
			set { this.basicInfo = value; }
		}

		/// <summary>
		/// 形态.
		/// </summary>
		private List<ThirdPartyScanningMophology> mophologies = new List<ThirdPartyScanningMophology>();

		/// <summary>
		/// 形态..Get or set.
		/// </summary>
		public List<ThirdPartyScanningMophology> Mophologies
		{
			get { return this.mophologies; }
			set { this.mophologies = value; }
		}
	}
}
